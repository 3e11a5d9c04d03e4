using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The accounts logged in on this device, newest first, kept in PlayerPrefs for the login screen.
/// </summary>
public class accountlist : MonoBehaviour
{
    const string SaveKey = "account_list";

    static List<string> GetAccounts()
    {
        List<string> accounts = new List<string>();
        string saved = PlayerPrefs.GetString(SaveKey);
        if (saved != string.Empty)
        {
            accounts.AddRange(saved.Split(','));
        }
        return accounts;
    }

    public void save_account(string account)
    {
        List<string> accounts = GetAccounts();
        accounts.Remove(account);
        accounts.Insert(0, account);
        PlayerPrefs.SetString(SaveKey, string.Join(",", accounts.ToArray()));
    }

    /// <summary>
    /// Keeps the account that has just logged in (SdkInit.g_userName) when remember is true.
    /// </summary>
    public void save_account(bool remember)
    {
        if (remember)
        {
            save_account(SdkInit.g_userName);
        }
    }
}
