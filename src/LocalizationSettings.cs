using System;
using UnityEngine;

[Serializable]
public class LocalizationSettings : ScriptableObject
{
    public string[] sheetTitles;
    public bool useSystemLanguagePerDefault = true;
    public string defaultLangCode = LanguageCode.EN.ToString();

    /// <summary>
    /// Gets the language enum from a langCode string.
    /// </summary>
    /// <returns>The langauge enum corresponding to the string</returns>
    /// <param name="langCode">Lang code.</param>
    public static LanguageCode GetLanguageEnum(string langCode)
    {
        langCode = langCode.ToUpper();
        foreach (LanguageCode code in Enum.GetValues(typeof(LanguageCode)))
        {
            if (code + string.Empty == langCode) return code;
        }

        Debug.LogError("ERORR: There is no language: [" + langCode + "]");
        return LanguageCode.EN;
    }
}
