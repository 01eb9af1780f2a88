// Stand-in for Unity's UI, event-system and event types (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events). The components keep their state and fire their events; nothing is drawn.
// Clicks and drags reach them through EngineHost.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private List<Action> listeners = new List<Action>();

        public void AddListener(Action call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (Action call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private List<Action<T0>> listeners = new List<Action<T0>>();

        public void AddListener(Action<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg)
        {
            foreach (Action<T0> call in listeners.ToArray())
            {
                call(arg);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class UIBehaviour : MonoBehaviour
    {
        public bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        /// <summary>
        /// Empty here; Unity's SetNativeSize resizes the RectTransform to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable)
            {
                onClick.Invoke();
            }
        }

        /// <summary>
        /// A clone starts with no listeners here; Unity's Instantiate keeps persistent listeners
        /// set in the editor and drops only those added by AddListener.
        /// </summary>
        internal override void OnCloned()
        {
            onClick = new ButtonClickedEvent();
        }
    }

    // Setting isOn fires onValueChanged when the value changes; a click flips it. In a group, a
    // toggle turned on turns the group's other active toggles off, and the last one on stays on
    // (Unity's ToggleGroup with allowSwitchOff left off).
    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : Events.UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        private bool _isOn;

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn != value)
                {
                    _isOn = value;
                    if (group != null && group.IsActive() && IsActive())
                    {
                        // Only toggles under the group's object are found here; Unity's
                        // ToggleGroup counts every toggle registered to it, wherever that toggle
                        // sits.
                        List<Toggle> others = group.GetComponentsInChildren<Toggle>().Where(t => t != this && t.group == group && t.IsActive()).ToList();
                        if (_isOn || !others.Any(t => t.isOn))
                        {
                            _isOn = true;
                            others.ForEach(t => t.isOn = false);
                        }
                    }
                    onValueChanged.Invoke(_isOn);
                }
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable)
            {
                isOn = !isOn;
            }
        }

        internal override void OnCloned()
        {
            onValueChanged = new ToggleEvent();
        }
    }

    // The value stays within minValue and maxValue.
    public class Slider : Selectable
    {
        private float _value;
        private float _minValue;
        private float _maxValue = 1f;

        public float value
        {
            get { return _value; }
            // Setting value fires no event here; Unity's Slider invokes onValueChanged when the
            // value changes.
            set { _value = Mathf.Clamp(value, _minValue, _maxValue); }
        }

        public float minValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                this.value = _value;
            }
        }

        public float maxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                this.value = _value;
            }
        }
    }

    public class GridLayoutGroup : UIBehaviour
    {
    }

    public class ToggleGroup : UIBehaviour
    {
    }
}
