/*
 * One row of the language CSV: a key with its Chinese and English text.
 */
using UnityEngine;

public class LanguageInfo
{
    [ColumnMapping(new string[] { "key" })]
    public string key;
    [ColumnMapping(new string[] { "Chinese" })]
    public string Chinese;
    [ColumnMapping(new string[] { "English" })]
    public string English;
}
