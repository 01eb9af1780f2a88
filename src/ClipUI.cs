/*
 * Base class for the UI wrappers. Init walks the direct children once and lets subclasses claim
 * them through OnChildParse. It then runs OnInit and registers Localize with Locale so that
 * Localize runs again whenever the language changes. Unity lifecycle messages are forwarded to
 * overridable hooks. The static AddComponent helpers fetch or add a component and initialize it if
 * it is a ClipUI, which is how nested wrappers get built recursively. The class also provides size
 * and visibility accessors, teardown for the object and its children, and a DOTween scale pulse
 * driven by highLight.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class ClipUI : MonoBehaviour
{
    public float blinkDuration = 1f;
    public float minBlinkScale = 0.9f;

    private RectTransform _rectTransform;
    protected bool inited;
    private bool _highLight;

    /// <summary>
    /// The inited flag turns repeat calls into no-ops, so AddComponent can be used on an already
    /// initialized object without its children being parsed twice.
    /// </summary>
    public void Init()
    {
        if (!inited)
        {
            inited = true;
            _rectTransform = transform.GetComponent<RectTransform>();

            // Children are parsed before OnInit, so subclass OnInit code can rely on fields set
            // during parsing.
            for (int i = 0; i < childCount; i++)
            {
                Transform child = children(i);
                ChildrenParseResult result = OnChildParse(child, i);
                switch (result)
                {
                    case ChildrenParseResult.CONTINUE:
                        break;
                    case ChildrenParseResult.BREAK:
                        break;
                }
            }

            OnInit();
            // Localize is registered before its first call; OnDestroy removes the same delegate.
            Locale.AddLanguageCallback(Localize);
            Localize();
        }
    }

    protected virtual ChildrenParseResult OnChildParse(Transform child, int index)
    {
        return ChildrenParseResult.SKIP;
    }

    protected void ParseChildrens(Transform child, Action<Transform> parseCallback)
    {
        for (int i = 0; i < child.childCount; i++)
        {
            parseCallback(child.GetChild(i));
        }
    }

    protected virtual void OnInit()
    {

    }

    void Awake()
    {
        OnAwake();
    }

    void Start()
    {
        OnStart();
    }

    public virtual void Localize()
    {
    }

    protected virtual void OnAwake()
    {
    }

    protected virtual void OnStart()
    {
    }

    /// <summary>
    /// Returns sizeDelta, which matches the on-screen size only when the anchors do not stretch.
    /// Before Init, rectTransform is null and 0 is returned.
    /// </summary>
    public float width
    {
        get
        {
            if (rectTransform == null)
            {
                return 0;
            }
            return rectTransform.sizeDelta.x;
        }
    }

    public float height
    {
        get
        {
            if (rectTransform == null)
            {
                return 0;
            }
            return rectTransform.sizeDelta.y;
        }
    }

    public RectTransform rectTransform
    {
        get { return _rectTransform; }
    }

    void Update()
    {
        OnUpdate();
    }

    protected virtual void OnUpdate()
    {
    }

    void LateUpdate()
    {
        OnLateUpdate();
    }

    protected virtual void OnLateUpdate()
    {
    }


    /// <summary>
    /// gameobject tree visibility
    /// </summary>
    public virtual bool visible
    {
        get { return gameObject.activeSelf; }
        set
        {
            gameObject.SetActive(value);
        }
    }

    public bool hierarchyVisible
    {
        get { return gameObject.activeInHierarchy; }
    }

    public Vector3 localScale
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    public int childCount
    {
        get { return transform.childCount; }
    }

    public Transform children(int index)
    {
        return transform.GetChild(index);
    }

    protected virtual void OnDestroy()
    {
        Locale.RemoveLanguageCallback(Localize);
    }

    /// <summary>
    /// Reuses an existing component of type T before adding a new one, so each call adds at most
    /// one component.
    /// </summary>
    public static T AddComponent<T>(GameObject gameObject) where T : Component
    {
        T component = gameObject.GetComponent<T>();
        if (component == null)
        {
            component = gameObject.AddComponent<T>();
        }
        if (component is ClipUI)
        {
            (component as ClipUI).Init();
        }
        return component;
    }

    public static T AddComponent<T>(Transform transform) where T : Component
    {
        T component = transform.gameObject.GetComponent<T>();
        if (component == null)
        {
            component = transform.gameObject.AddComponent<T>();
        }
        if (component is ClipUI)
        {
            (component as ClipUI).Init();
        }
        return component;
    }

    /// <summary>
    /// The OnDestroy hooks, including Locale deregistration, run immediately, while the GameObject
    /// itself is destroyed only after delay seconds.
    /// </summary>
    public void Destroy(float delay = 0)
    {
        OnDestroy();
        ClipUI[] childUIs = gameObject.GetComponentsInChildren<ClipUI>();
        for (int i = 0; i < childUIs.Length; i++)
        {
            childUIs[i].OnDestroy();
        }
        ClipUI[] UIs = gameObject.GetComponents<ClipUI>();
        for (int i = 0; i < UIs.Length; i++)
        {
            UIs[i].OnDestroy();
        }
        GameObject.Destroy(gameObject, delay);
    }

    public bool highLight
    {
        get { return _highLight; }
        set
        {
            if (_highLight != value)
            {
                _highLight = value;
                OnBlink();
            }
        }
    }

    /// <summary>
    /// Each pass shrinks to minBlinkScale over half of blinkDuration, then returns to full scale
    /// over the other half. On completion OnBlink runs again, so the pulse repeats until highLight
    /// becomes false. With the defaults, one cycle scales 1 to 0.9 and back to 1 over 1 second.
    /// </summary>
    protected void OnBlink()
    {
        if (highLight)
        {
            Sequence sequence = DOTween.Sequence();
            sequence.Append(transform.DOScale(new Vector3(minBlinkScale, minBlinkScale, minBlinkScale), blinkDuration / 2));
            sequence.Append(transform.DOScale(Vector3.one, blinkDuration / 2));
            sequence.OnComplete(OnBlink);
        }
    }
}
