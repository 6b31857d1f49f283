/*
 * Game texts by key for the current language. The first call loads the language remembered in
 * PlayerPrefs; without one it takes the system language when the LocalizationSettings asset allows
 * it and the game has that language, and otherwise the asset's default. Each language is a
 * Resources/Languages text file with one KEY=value line per text. A key with no text reads as the
 * key itself. SwitchLanguage loads another language, remembers it and raises onLanguageChanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Language
{
    public static Action onLanguageChanged;

    private const string LANGUAGE_PREF = "Language";

    private static Dictionary<string, string> _texts;
    private static LanguageCode _currentLanguage;

    public static string Get(string key)
    {
        LoadIfNeeded();

        string text;
        return _texts.TryGetValue(key, out text) ? text : key;
    }

    public static void SwitchLanguage(LanguageCode code)
    {
        Load(code);
        PlayerPrefs.SetString(LANGUAGE_PREF, code.ToString());

        if (onLanguageChanged != null)
        {
            onLanguageChanged();
        }
    }

    public static LanguageCode CurrentLanguage()
    {
        LoadIfNeeded();
        return _currentLanguage;
    }

    private static void LoadIfNeeded()
    {
        if (_texts == null)
        {
            Load(StartLanguage());
        }
    }

    private static LanguageCode StartLanguage()
    {
        if (PlayerPrefs.HasKey(LANGUAGE_PREF))
        {
            return LocalizationSettings.GetLanguageEnum(PlayerPrefs.GetString(LANGUAGE_PREF));
        }

        LocalizationSettings settings = Resources.Load<LocalizationSettings>("Languages/LocalizationSettings");
        if (settings.useSystemLanguagePerDefault)
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.English:
                    return LanguageCode.EN;
                case SystemLanguage.Polish:
                    return LanguageCode.PL;
                case SystemLanguage.Thai:
                    return LanguageCode.TH;
            }
        }

        return LocalizationSettings.GetLanguageEnum(settings.defaultLangCode);
    }

    private static void Load(LanguageCode code)
    {
        Dictionary<string, string> texts = new Dictionary<string, string>();
        string file = Resources.Load<TextAsset>("Languages/" + code).text;

        foreach (string line in file.Split('\n'))
        {
            // Only the first '=' splits, so a text may hold more of them; lines without a key are
            // skipped.
            int split = line.IndexOf('=');
            if (split > 0)
            {
                texts[line.Substring(0, split)] = line.Substring(split + 1).TrimEnd('\r').UnescapeXML();
            }
        }

        _texts = texts;
        _currentLanguage = code;
    }
}
