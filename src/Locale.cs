/*
 * Keeps, in static state, every language's texts parsed from a JSON asset, plus the one table in
 * use. Init fills the tables and selects the current language's table. ChangeLanguage selects
 * another table and then runs the registered callbacks so that listeners can refresh. GetProperty
 * and every text property below read from the table in use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Texts from Resources/locale.json: one table per Language name. A missing key gives the key back.
public class Locale
{
    /// <summary>
    /// Maps a language name such as "ENGLISH" to that language's table; it stays empty until Init.
    /// </summary>
    private static Dictionary<string, object> _tables = new Dictionary<string, object>();
    /// <summary>
    /// The table in use; it starts empty, so GetProperty called before Init returns each key
    /// unchanged.
    /// </summary>
    private static Dictionary<string, object> _table = new Dictionary<string, object>();
    /// <summary>
    /// Init selects the table of this language, which is ENGLISH unless ChangeLanguage ran first.
    /// </summary>
    private static Language _currentLang = Language.ENGLISH;
    /// <summary>
    /// Run by ChangeLanguage after the table has switched; AddLanguageCallback keeps each delegate
    /// only once.
    /// </summary>
    private static List<Action> languageCallbacks = new List<Action>();

    /// <summary>
    /// Parses the asset's text and reselects the current language's table; a second Init replaces
    /// all the tables.
    /// </summary>
    public static void Init(TextAsset asset)
    {
        // The root must be a JSON object, since the as cast turns anything else into null.
        _tables = MiniJSON.Json.Deserialize(asset.text) as Dictionary<string, object>;
        SetTable(_currentLang);
    }

    public static Language currentLang
    {
        get { return _currentLang; }
    }

    /// <summary>
    /// The table is switched first, so a callback that reads a text property already gets the new
    /// language. Callbacks run even when lang equals the current language.
    /// </summary>
    public static void ChangeLanguage(Language lang)
    {
        SetTable(lang);
        // A copy, since a callback may add or remove callbacks.
        List<Action> callbacks = new List<Action>(languageCallbacks);
        for (int i = 0; i < callbacks.Count; i++)
        {
            callbacks[i]();
        }
    }

    /// <summary>
    /// Looks up the table by the enum's name, so Language.RUSSIAN reads the "RUSSIAN" entry. That
    /// entry must be a JSON object for the cast to succeed.
    /// </summary>
    private static void SetTable(Language lang)
    {
        _currentLang = lang;
        object table;
        _tables.TryGetValue(lang.ToString(), out table);
        _table = (Dictionary<string, object>)table;
    }

    public static void AddLanguageCallback(Action callback)
    {
        // Delegate equality compares target and method, so adding the same method of the same
        // object twice keeps a single entry.
        if (!languageCallbacks.Contains(callback))
        {
            languageCallbacks.Add(callback);
        }
    }

    public static void RemoveLanguageCallback(Action callback)
    {
        // Removes one matching entry; a callback that was never added is ignored.
        languageCallbacks.Remove(callback);
    }

    /// <summary>
    /// A value that is not a JSON string, such as a number, makes the string cast throw.
    /// </summary>
    public static string GetProperty(string key)
    {
        object value;
        if (_table.TryGetValue(key, out value))
        {
            return (string)value;
        }
        return key;
    }

    public static string GetCityLabel(int id)
    {
        // Builds the key from the id, so id 3 reads "city_3_name".
        return GetProperty("city_" + id + "_name");
    }

    #region TEXTS
    /// <summary>
    /// Each property below reads the key of its own name on every get, with nothing cached, so
    /// after ChangeLanguage it returns the new language's text.
    /// </summary>
    public static string category_ring_stove_description
    {
        get { return GetProperty("category_ring_stove_description"); }
    }

    public static string category_ring_stove_name
    {
        get { return GetProperty("category_ring_stove_name"); }
    }

    public static string city_buy_confirm_label
    {
        get { return GetProperty("city_buy_confirm_label"); }
    }

    public static string city_buy_confirm_text
    {
        get { return GetProperty("city_buy_confirm_text"); }
    }

    public static string city_panel_dough_price_label
    {
        get { return GetProperty("city_panel_dough_price_label"); }
    }

    public static string city_panel_license_btn_label
    {
        get { return GetProperty("city_panel_license_btn_label"); }
    }

    public static string city_panel_no_license
    {
        get { return GetProperty("city_panel_no_license"); }
    }

    public static string city_panel_pan_profit_label
    {
        get { return GetProperty("city_panel_pan_profit_label"); }
    }

    public static string city_panel_shop_btn_label
    {
        get { return GetProperty("city_panel_shop_btn_label"); }
    }

    public static string confirm_button_cancel
    {
        get { return GetProperty("confirm_button_cancel"); }
    }

    public static string confirm_button_no
    {
        get { return GetProperty("confirm_button_no"); }
    }

    public static string confirm_button_ok
    {
        get { return GetProperty("confirm_button_ok"); }
    }

    public static string confirm_button_yes
    {
        get { return GetProperty("confirm_button_yes"); }
    }

    public static string currency_sign
    {
        get { return GetProperty("currency_sign"); }
    }

    public static string electricity_btn_label
    {
        get { return GetProperty("electricity_btn_label"); }
    }

    public static string end_game_panel_bad_label
    {
        get { return GetProperty("end_game_panel_bad_label"); }
    }

    public static string end_game_panel_good_label
    {
        get { return GetProperty("end_game_panel_good_label"); }
    }

    public static string end_game_panel_ingrediendts_label
    {
        get { return GetProperty("end_game_panel_ingrediendts_label"); }
    }

    public static string end_game_panel_normal_label
    {
        get { return GetProperty("end_game_panel_normal_label"); }
    }

    public static string end_game_panel_penalty_label
    {
        get { return GetProperty("end_game_panel_penalty_label"); }
    }

    public static string end_game_panel_perfect_label
    {
        get { return GetProperty("end_game_panel_perfect_label"); }
    }

    public static string end_game_panel_profit_label
    {
        get { return GetProperty("end_game_panel_profit_label"); }
    }

    public static string end_game_panel_start_btn_label
    {
        get { return GetProperty("end_game_panel_start_btn_label"); }
    }

    public static string end_game_panel_terrible_label
    {
        get { return GetProperty("end_game_panel_terrible_label"); }
    }

    public static string end_game_panel_trashed_label
    {
        get { return GetProperty("end_game_panel_trashed_label"); }
    }

    public static string exit_panel_text
    {
        get { return GetProperty("exit_panel_text"); }
    }

    public static string exit_panel_title
    {
        get { return GetProperty("exit_panel_title"); }
    }

    public static string new_day_label
    {
        get { return GetProperty("new_day_label"); }
    }

    public static string pause_panel_continue_label
    {
        get { return GetProperty("pause_panel_continue_label"); }
    }

    public static string pause_panel_exit_label
    {
        get { return GetProperty("pause_panel_exit_label"); }
    }

    public static string pause_panel_title
    {
        get { return GetProperty("pause_panel_title"); }
    }

    public static string play_btn_label
    {
        get { return GetProperty("play_btn_label"); }
    }

    public static string quest_reward_label
    {
        get { return GetProperty("quest_reward_label"); }
    }

    public static string quest_status_completed
    {
        get { return GetProperty("quest_status_completed"); }
    }

    public static string quest_status_incompleted
    {
        get { return GetProperty("quest_status_incompleted"); }
    }

    public static string quit_panel_text
    {
        get { return GetProperty("quit_panel_text"); }
    }

    public static string quit_panel_title
    {
        get { return GetProperty("quit_panel_title"); }
    }

    public static string shop_buy_btn_label
    {
        get { return GetProperty("shop_buy_btn_label"); }
    }

    public static string shop_panel_label
    {
        get { return GetProperty("shop_panel_label"); }
    }

    public static string tutorial_btn_ok_label
    {
        get { return GetProperty("tutorial_btn_ok_label"); }
    }

    public static string tutorial_tooltip_label
    {
        get { return GetProperty("tutorial_tooltip_label"); }
    }
    #endregion TEXTS
}
