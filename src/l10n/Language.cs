using System;
using UnityEngine;
using System.Globalization;
using UnityEngine.UI;

namespace l10n {
public static class Language
{

    public enum AppLanguage
    {
        en, // English
        cs, // Czech
        it, // Italian
        lt, // Lithuanian
        nl, // Dutch
        tr, // Turkish
    };

    static Language()
    {
         Debug.Log("LANGUAGE INIT");
    }

    /// <summary>
    /// The current language set.
    /// Getting the language will return the language enum corresponding to a
    /// "ActiveLanguage" string key stored in the PlayerPrefs.
    /// Setting the language will set the PlayerPrefs correctly and
    /// call Translator.LoadActiveLanguage to load the text data.
    /// </summary>
    public static AppLanguage ActiveLanguage
    {
        get
        {
            // Get system language
            var lan = GetSystemLanguage();
            var def = Enum.IsDefined(typeof(AppLanguage), lan) ? lan : "en";

            // Won't work until test screen shown - or if not multiple languages in build
            var ap = PlayerPrefs.GetString("ActiveLanguage", def);
            return LanguageString2Enum(ap);
        }
        set
        {
            // called with AppLanguage
            PlayerPrefs.SetString("ActiveLanguage", value.ToString());
            // This will force all text to reload into the new language
            Translator.LoadActiveLanguage();
        }
    }

    public static bool LanguageNotSet()
    {
        var current = PlayerPrefs.GetString("ActiveLanguage");
        return (current == string.Empty);
    }

    public static AppLanguage LanguageString2Enum(string name)
    {
        return (AppLanguage) Enum.Parse(typeof(AppLanguage), name, true);
    }

    // Deprecated
    public static Text UpdateLanguage(this Text value)
    {
        return value;
    }

    // From devdaily.com
    static string GetSystemLanguage()
    {
        // from http://www.lingoes.net/en/translator/langcode.htm
        var ci = CultureInfo.CurrentCulture;
        var CI = CultureInfo.GetCultures(CultureTypes.AllCultures);
        var CIS = string.Empty;
        foreach (var x in CI)
        {
            CIS += x.EnglishName + "\t" + x.TwoLetterISOLanguageName + "\t" + x.Name + "\t" + x.ThreeLetterISOLanguageName + "\t" + x.ThreeLetterWindowsLanguageName + "\t" + x.LCID + "\t" + x.DisplayName + "\t" + x.NativeName + "\n";
        }

        // Not supported yet (development not complete) - so only enter Majority
        // Chinese: "zh", "zh-TW", "zh-HK",
        // Chinese: "zh-Hant", "zh-Hans", "zh-Hans", "zh-CN",
        // Spanish: differ by country Spain(ES), Mexico (Mex), Latin America (419)
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Afrikaans:
                return "af";
            case SystemLanguage.Arabic:
                return "ar";
            case SystemLanguage.Basque:
                return "eu";
            case SystemLanguage.Belarusian:
                return "be";
            case SystemLanguage.Bulgarian:
                return "bg";
            case SystemLanguage.Catalan:
                return "ca";
              
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return "zh"; 

            case SystemLanguage.Czech:
                return "cs";
            case SystemLanguage.Danish:
                return "da";
            case SystemLanguage.Dutch:
                return "nl";

            case SystemLanguage.English:
                return "en";

            case SystemLanguage.Estonian:
                return "et";
            case SystemLanguage.Faroese:
                return "fo";
            case SystemLanguage.Finnish:
                return "fi";
            case SystemLanguage.French:
                return "fr";
            case SystemLanguage.German:
                return "de";
            case SystemLanguage.Greek:
                return "el";
            case SystemLanguage.Hebrew:
                return "he";
            case SystemLanguage.Hungarian:
                return "hu";
            case SystemLanguage.Icelandic:
                return "is";
            case SystemLanguage.Indonesian:
                return "id";
            case SystemLanguage.Italian:
                return "it";
            case SystemLanguage.Japanese:
                return "ja";
            case SystemLanguage.Korean:
                return "ko";
            case SystemLanguage.Latvian:
                return "lv";
            case SystemLanguage.Lithuanian:
                return "lt";
            case SystemLanguage.Norwegian:
                return "no";
            case SystemLanguage.Polish:
                return "pl";
            case SystemLanguage.Portuguese:
                return "pt";
            case SystemLanguage.Romanian:
                return "ro";
            case SystemLanguage.Russian:
                return "ru";
            case SystemLanguage.SerboCroatian:
                return "sh";
            case SystemLanguage.Slovak:
                return "sk";
            case SystemLanguage.Slovenian:
                return "sl";

            case SystemLanguage.Spanish:
                return "es";

            case SystemLanguage.Swedish:
                return "sv";
            case SystemLanguage.Thai:
                return "th";
            case SystemLanguage.Turkish:
                return "tr";
            case SystemLanguage.Ukrainian:
                return "uk";
            case SystemLanguage.Vietnamese:
                return "vi";
          
            case SystemLanguage.Unknown:
            default:
                return "en"; 
        }

    }
}
}
