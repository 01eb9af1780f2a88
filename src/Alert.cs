/*
 * Static access point for modal alerts: a one-button and a two-button panel are attached by
 * assigning their Transforms, then Show1Button or Show2Button copies title, text, labels and
 * callbacks into the matching panel and opens it. Each kind has a single shared panel, so a second
 * Show call overwrites the content and callbacks of the first. Remove closes whichever panels are
 * attached.
 */
using System;
using UnityEngine;

public class Alert
{
    public static Transform alert1ButtonUI {
        set {
            // Assigning wraps the Transform in a panel component, and this must happen before any
            // Show call.
            _alert1ButtonUI = ClipUI.AddComponent<Alert1ButtonUI>(value);
        }
    }
    
    public static Transform alert2ButtonUI {
        set {
            _alert2ButtonUI = ClipUI.AddComponent<Alert2ButtonUI>(value);
        }
    }
    
    private static Alert1ButtonUI _alert1ButtonUI;
    private static Alert2ButtonUI _alert2ButtonUI;
    
    public static void Show1Button(string title, string text, string okLabel = "OK", Action okCallback = null)
    {
        // With no panel attached, the call is dropped after a log message, so no alert appears and
        // no callback runs.
        if (_alert1ButtonUI == null)
        {
            Debug.Log("Alert has not been inited!");
            return;
        }

        _alert1ButtonUI.title = title;
        _alert1ButtonUI.text = text;
        _alert1ButtonUI.okBtnLabel = okLabel;
        _alert1ButtonUI.okCallback = okCallback;
        _alert1ButtonUI.Open();
    }

    public static void Show2Button(string title, string text, string okLabel=null, string cancelLabel=null, Action okCallback=null, Action cancelCallback=null)
    {
        if (_alert2ButtonUI == null)
        {
            Debug.Log("Alert has not been inited!");
            return;
        }

        _alert2ButtonUI.title = title;
        _alert2ButtonUI.text = text;
        // Labels default to null here, unlike the "OK" default of Show1Button.
        _alert2ButtonUI.okBtnLabel = okLabel;
        _alert2ButtonUI.okCallback = okCallback;
        _alert2ButtonUI.cancelBtnLabel = cancelLabel;
        _alert2ButtonUI.cancelCallback = cancelCallback;
        

        _alert2ButtonUI.Open();
    }

    public static void ShowGameExitAlert()
    {
        // No cancel callback is passed, so cancelling only closes the panel.
        Show2Button(Locale.exit_panel_title, Locale.exit_panel_text, Locale.confirm_button_ok, Locale.confirm_button_cancel, ClientDataVo.initUsetInterfaceCallback);
    }

    public static void Remove()
    {
        if (_alert1ButtonUI != null)
        {
            _alert1ButtonUI.Close();
        }

        if (_alert2ButtonUI != null)
        {
            _alert2ButtonUI.Close();
        }
    }

}
