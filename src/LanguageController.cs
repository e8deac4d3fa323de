/*
 * Picks a language code from the device's system language, applies it to SmartLocalization's
 * LanguageManager in Awake, and serves localized strings and textures through the static Instance,
 * which the last instance to wake overwrites. GetString and GetImage run detection themselves if
 * lang is still null.
 */
using SmartLocalization;
using UnityEngine;

public class LanguageController : MonoBehaviour
{
    public static LanguageController Instance;
    private string lang;

    void Awake()
    {
        Instance = this;
        CheckLanguage();

        if (lang != null)
        {
            LanguageManager.Instance.ChangeLanguage(lang);
        }
    }

    void Start()
    {

    }

    public string GetLanguage()
    {
        return lang;
    }

    private void CheckLanguage()
    {
        // SystemLanguage enum names are lowercased before matching, e.g. ChineseSimplified becomes
        // "chinesesimplified" and maps to "zh-CHS"; any language not listed falls back to "en".
        lang = Application.systemLanguage.ToString().ToLower();
        switch (lang)
        {
            case "russian": lang = "ru"; break;
            case "english": lang = "en"; break;
            case "french": lang = "fr"; break;
            case "german": lang = "de"; break;
            case "italian": lang = "it"; break;
            case "hungarian": lang = "hu"; break;
            case "japanese": lang = "ja"; break;
            case "koreana": lang = "ko"; break;
            case "korean": lang = "ko"; break;
            case "portuguese": lang = "pt"; break;
            case "spanish": lang = "es"; break;
            case "ukrainian": lang = "uk"; break;
            case "dutch": lang = "nl"; break;
            case "chinesetraditional": lang = "zh-CHT"; break;
            case "schinese": lang = "zh-CHS"; break;
            case "tchinese": lang = "zh-CHS"; break;
            case "chinese": lang = "zh-CHS"; break;
            case "chinesesimplified": lang = "zh-CHS"; break;
            case "arabic": lang = "ar"; break;
            case "czech": lang = "cs"; break;
            case "polish": lang = "pl"; break;
            case "turkish": lang = "tr"; break;
            case "vietnamese": lang = "vi"; break;
            default: lang = "en"; break;
        }
        HdoUtils.HdoDebugOut("TIMETRAP LanguageController : systemLanguage - " + Application.systemLanguage.ToString() + " | lang - " + lang);
    }

    public string GetString(string key)
    {
        if (lang == null)
        {
            CheckLanguage();

            if (lang != null)
            {
                LanguageManager.Instance.ChangeLanguage(lang);
            }
        }

        // Only debug builds turn a missing key into the literal "wrong key"; release builds go on
        // to GetTextValue.
        if (!LanguageManager.Instance.HasKey(key) && Debug.isDebugBuild)
        {
            Debug.LogWarning("Exeption: key " + key + " doesn't exists");
            return "wrong key";
        }

        string result = LanguageManager.Instance.GetTextValue(key);

        // A null or empty translation falls back to returning the key text itself.
        if (result == null || result.Equals(string.Empty))
        {
            return key;
        }
        // For Japanese and Chinese, the full-width comma becomes an ASCII comma plus space, and
        // the ideographic full stop and enumeration comma gain a trailing space, e.g. "A，B。C"
        // becomes "A, B。 C".
        if (lang.Equals("ja") || lang.Equals("zh-CHT") || lang.Equals("zh-CHS"))
        {
            result = result.Replace("，", ", ");
            result = result.Replace("。", "。 ");
            result = result.Replace("、", "、 ");
        }
        return result;
    }

    public Texture GetImage(string key)
    {
        if (lang == null)
        {
            CheckLanguage();

            if (lang != null)
            {
                LanguageManager.Instance.ChangeLanguage(lang);
            }
        }

        return LanguageManager.Instance.GetTexture(key);
    }
}
