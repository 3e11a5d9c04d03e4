/*
 * Fills the shared MutliLanguage.languageMap from a CSV text asset, using the language stored in
 * MutliLanguage.LANGUAGE_CODE. It then has MutliLanguage pass the matching texture suffix to other
 * systems. It reads the field directly, so the language code must be set before this runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    [SerializeField]
    private LanguageInfo[] langTex;
    void Awake()
    {
    }
    public void SetLanguageDictionary()
    {
        TextAsset languages = Instantiate(Resources.Load("Date/Language")) as TextAsset;
        Debug.Log(MutliLanguage.languageMap.Count);
        TextAsset t = languages;
        // Each parsed row supplies one key. Only the ENGLISH and CHINESE_TW cases below write to
        // the map, so any other code, including NOT_SET, leaves the map as it was.
        langTex = CsvImporter.Parser<LanguageInfo>(t.bytes);
        Dictionary<string, string> dict = new Dictionary<string, string>();
        switch (MutliLanguage.LANGUAGE_CODE)
        {
            case USER_LANGUAGE.ENGLISH:
                foreach (LanguageInfo l in langTex)
                {
                    // Existing keys are overwritten, so calling this again after a language change
                    // replaces the texts in place.
                    if (MutliLanguage.languageMap.ContainsKey(l.key))
                    {
                        MutliLanguage.languageMap[l.key] = l.English;
                    }
                    else
                    {
                        MutliLanguage.languageMap.Add(l.key, l.English);
                    }
                }
                break;
            case USER_LANGUAGE.CHINESE_TW:
                foreach (LanguageInfo l in langTex)
                {
                    if (MutliLanguage.languageMap.ContainsKey(l.key))
                    {
                        MutliLanguage.languageMap[l.key] = l.Chinese;
                    }
                    else
                    {
                        MutliLanguage.languageMap.Add(l.key, l.Chinese);
                    }
                }
                break;
        }
        Debug.Log(MutliLanguage.languageMap.Count);
        MutliLanguage.ChangeLanguagePathSetting();
    }
}
