/*
 * Looks up localized strings by key in languageMap and tracks the user's language, saving it in
 * PlayerPrefs under userLanguage. The language is resolved on first use, from the saved value or
 * else the system language. GetText turns a key into display text: it strips a colon marker, adds
 * a language suffix, looks the key up and fills placeholders. ChangeLanguagePathSetting passes the
 * suffix from GetTextureSuffix to other systems.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MutliLanguage
{
    public static Dictionary<string, string> languageMap = new Dictionary<string, string>();

    public static USER_LANGUAGE LANGUAGE_CODE = USER_LANGUAGE.NOT_SET;
    /// <summary>
    /// Attribute keys are built as comm_attr_ plus the value, with _long or _twoWord added for the
    /// longer and two-word forms.
    /// </summary>
    public static string getEffectValueNameShrot(string effectValue)
    {
        return GetText("comm_attr_" + effectValue);
    }
    public static string getEffectValueNameLong(string effectValue)
    {
        return GetText("comm_attr_" + effectValue+"_long");
    }
    public static string getEffectValueNameTwoWord(string effectValue)
    {
        return GetText("comm_attr_" + effectValue+"_twoWord");
    }
    public static USER_LANGUAGE getCurrentLanguage()
    {
        if (LANGUAGE_CODE == USER_LANGUAGE.NOT_SET)
        {
            // -1 marks that no choice is saved; the detected system language is then saved so
            // later runs reuse it.
            int code = PlayerPrefs.GetInt("userLanguage", -1);
            if (code == -1)
            {
                LANGUAGE_CODE = GetSystemLanguage();
                PlayerPrefs.SetInt("userLanguage", Convert.ToInt32(LANGUAGE_CODE));
            }
            else
            {
                LANGUAGE_CODE = (USER_LANGUAGE)code;
            }
        }

        return LANGUAGE_CODE;
    }
    public static void setCurrentLanguage(USER_LANGUAGE lan)
    {
        // Writes to PlayerPrefs only when the language actually changes; it does not reload
        // languageMap.
        if (lan != LANGUAGE_CODE)
        {
            LANGUAGE_CODE = lan;
            PlayerPrefs.SetInt("userLanguage", Convert.ToInt32(LANGUAGE_CODE));
        }
    }
    public static void setCurrentLanguage(string lan)
    {
        // Only "tw" selects Chinese; every other string, including null, selects English.
        switch (lan)
        {
            case "tw":
                setCurrentLanguage(USER_LANGUAGE.CHINESE_TW);
                break;
            default:
                setCurrentLanguage(USER_LANGUAGE.ENGLISH);
                break;
        }
    }
    public static string GetText(string src)
    {
        return GetText(src, new Dictionary<string, string>());
    }
    public static string GetText(string src, string replace)
    {
        Dictionary<string, string> p = new Dictionary<string, string>();
        // The single replacement fills the {#param} placeholder.
        p.Add("param", replace);
        return GetText(src, p);
    }

    public static string GetText(string src, Dictionary<string, string> replaceParam)
    {
        bool bNeedAppendColon = false;

        // Replace removes every occurrence of the marker, not only the trailing one.
        if (src.EndsWith("_withColon"))
        {
            src = src.Replace("_withColon", string.Empty);
            bNeedAppendColon = true;
        }

        string appendstr = string.Empty;
        USER_LANGUAGE lan = getCurrentLanguage();
        switch (lan)
        {
            case USER_LANGUAGE.CHINESE_TW:
                appendstr = string.Empty;
                break;
            case USER_LANGUAGE.CHINESE_SIMPLE:
                appendstr = "_chs_sim";
                break;
            case USER_LANGUAGE.ENGLISH:
                appendstr = string.Empty;
                break;
            default:
                break;
        }
        // Only simplified Chinese adds a suffix, so its texts live under separate keys such as
        // name_chs_sim.
        if (appendstr != string.Empty)
        {
            src += appendstr;
        }

        string res = string.Empty;
        if (languageMap.ContainsKey(src))
        {
            res = (string)languageMap[src];
        }
        else
        {
            // A missing key is returned as the text itself, including any suffix already added.
            res = src;
        }

        // Each {#key} placeholder is replaced by its value. For example, with the map text Level
        // {#param}, GetText("lvl_withColon", "5") gives Level 5:.
        if (replaceParam != null && replaceParam.Count >= 1)
        {
            foreach (string key in replaceParam.Keys)
            {
                string value = replaceParam[key];
                res = res.Replace("{#" + key + "}", value);
            }

        }

        if (bNeedAppendColon)
        {
            res += ":";
        }

        return res;
    }
    /// <summary>
    /// 根据语言获得替换纹理后缀
    /// </summary>
    public static string GetTextureSuffix()
    {
        string suffix = string.Empty;
        // Only English yields a suffix, en; both Chinese variants keep the empty default.
        switch (getCurrentLanguage())
        {
            case USER_LANGUAGE.CHINESE_SIMPLE:
                break;
            case USER_LANGUAGE.CHINESE_TW:
                break;
            case USER_LANGUAGE.ENGLISH:
                suffix = "en";
                break;
            default:
                break;
        }

        return suffix;
    }
    public static string GetCurrentLanguageName()
    {
        switch (getCurrentLanguage())
        {
            case USER_LANGUAGE.ENGLISH:
                return "en";
            case USER_LANGUAGE.CHINESE_TW:
                return "tw";
            default:
                return "en";
        }
    }
    public static USER_LANGUAGE GetSystemLanguage()
    {
        switch (Application.systemLanguage)
        {
            // Any Chinese system language maps to the traditional Chinese setting; every other
            // language falls back to English.
            case SystemLanguage.Chinese:
                {
                    return USER_LANGUAGE.CHINESE_TW;
                }
            default:
                {
                    return USER_LANGUAGE.ENGLISH;
                }
            case SystemLanguage.English:
                {
                    return USER_LANGUAGE.ENGLISH;
                }
        }
    }
    public static void ChangeLanguagePathSetting()
    {
        // Passes the current suffix to the building title, database and _System path settings in
        // one step.
        string suffix = GetTextureSuffix();
        NewBuildingTitle.SetTitlePath(suffix);
        DataBase.SetDatePath(suffix);
        _System.SetNomaltype(suffix);
    }
}
