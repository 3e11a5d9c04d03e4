/*
 * Holds lookup tables set in the inspector and hands out entries by index or name. The tables
 * cover quality names and colors, city, head and country names, role data and currency icons. Most
 * lookups by id are one-based; the position and damage offsets are zero-based. Awake replaces the
 * quality names with localized texts, and Start fixes the five quality colors.
 */
using System;
using UnityEngine;

public class PublicElement : MonoBehaviour
{

    [SerializeField]
    private string[] col;
    [SerializeField]
    private string[] qualityName;
    //城池
    [SerializeField]
    private string[] city;
    [SerializeField]
    private string[] roleHeadName;
    [SerializeField]
    private int[] rolePosLater;
    [SerializeField]
    private string[] roleCountryName;
    [SerializeField]
    private string[] monbers;
    [SerializeField]
    private string[] MonPaths;
    [SerializeField]
    private string[] RolePathCity;
    [SerializeField]
    private string[] RoleType;
    [SerializeField]
    private string[] RoleCity;
    //货币
    [SerializeField]
    private string[] CurrencyIcon;
    [SerializeField]
    private string[] IconCurrency;
    [SerializeField]
    private int[] DamgePosXPlay;
    [SerializeField]
    private int[] DamgePosXEmeny;
    #region 属性
    public string[] GetCol()
    {
        return col;
    }
    #endregion
    void Awake()
    {
        if (!_System.LanguageNomalType)
        {
            // Happens only when _System.LanguageNomalType is false; the five comm_quality keys are
            // then looked up through MutliLanguage.
            qualityName = new string[] { MutliLanguage.GetText("comm_quality0"), MutliLanguage.GetText("comm_quality1"), MutliLanguage.GetText("comm_quality2"), MutliLanguage.GetText("comm_quality3"), MutliLanguage.GetText("comm_quality4") };
        }
    }
    void Start()
    {
        // Overwrites the first five entries, so col needs at least five elements in the inspector.
        // The values are NGUI color tags that color the text after them.
        col[0] = "[6C6C6C]";
        col[1] = "[00CC00]";
        col[2] = "[00aeef]";
        col[3] = "[dd23ff]";
        col[4] = "[FF5A00]";
    }
    public string GetToolQualityColor(int quality)
    {
        // Quality is one-based: quality 1 gives col[0].
        return col[quality - 1];
    }
    public string[] GetQualyName()
    {
        return qualityName;
    }
    public string GetQualiCol(int _count)
    {
        // Expects a count from 1 up to the number of quality names. For example, 3 returns
        // [00aeef] followed by qualityName[2]; a larger count returns an empty string.
        if (_count <= qualityName.Length)
        {
            string name = qualityName[_count - 1];
            string _col = col[_count - 1];
            return _col + name;
        }
        else
        {
            return string.Empty;
        }
    }
    public string GetQuali_Color(int _count)
    {
        if (_count - 1 < qualityName.Length)
        {
            string _col = col[_count - 1];
            return _col;
        }
        else
        {
            return string.Empty;
        }
    }
    public string GetCity(int _city)
    {
        if (_city <= 0 || _city > city.Length)
        {
            return string.Empty;
        }
        return city[_city - 1];
    }
    public string GetHeadName(int _index)
    {

        if (_index <= 0 || _index > roleHeadName.Length)
        {
            return string.Empty;
        }
        return roleHeadName[_index - 1];
    }
    public int GetRoleLater(int _pos)
    {
        return rolePosLater[_pos];
    }
    public string GetCountryName(int _index)
    {
        if (_index <= 0 || _index > roleCountryName.Length)
        {
            // Out-of-range indexes fall back to the first country name instead of an empty string.
            return roleCountryName[0];
        }
        return roleCountryName[_index - 1];
    }
    public string[] GetMonbers()
    {
        return monbers;
    }
    public string[] GetMonP()
    {
        return MonPaths;
    }
    public string[] GetRolePathCity()
    {
        return RolePathCity;
    }
    public string[] GetRoleType()
    {
        return RoleType;
    }
    public string GetRoleCity(int _city)
    {
        // The valid range here is fixed at 1 to 3, whatever the array length; any other value
        // falls back to RoleCity[0].
        if (_city <= 0 || _city > 3)
        {
            return RoleCity[0];
        }
        return RoleCity[_city - 1];
    }

    public string GetCurrencyIcon(string _name)
    {
        for (int i = 0; i < IconCurrency.Length; i++)
        {
            // Matches by substring across two parallel arrays: the first IconCurrency entry that
            // contains the name picks the icon at the same index. For example, with entries gold
            // and diamond, gold returns CurrencyIcon[0].
            if (IconCurrency[i].Contains(_name))
            {
                return CurrencyIcon[i];
            }
        }
        return string.Empty;
    }

    public int GetDamgePosPlay(int count)
    {
        return DamgePosXPlay[count];
    }
    public int GetDamgePosXEmeny(int count)
    {
        return DamgePosXEmeny[count];
    }
}
