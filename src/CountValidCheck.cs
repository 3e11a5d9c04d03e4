/*
 * Checks a typed count when the input is submitted. Non-digits are stripped, and the rest must be
 * 1 to 9999 without a leading zero and no more than max. A valid value is kept as old, while an
 * invalid one puts old back into the label and input. Either way, the shown value goes to the
 * grandparent's UpdateCoinParam.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System;



/// <summary>
/// 数量校验类
/// </summary>
public class CountValidCheck : MonoBehaviour
{ 
    string old = null;
    UILabel countLabel = null;
    UIInput countInput = null;

    SellComfirmDlg confirmDlg = null;

    int max = 0;

    void Start()
    {
        countLabel = transform.FindChild("Label").GetComponent<UILabel>();
        countInput = transform.GetComponent<UIInput>();
    }

    void OnSubmit()
    {
        string data = countLabel.text;
        data = Regex.Replace(data, @"[^\d]*", string.Empty);  //去除非数字字符
        // e.g. "12a3" becomes "123" and passes this check, while "0" and "10000" fail it.
        if (!Regex.IsMatch(data, @"^[1-9][0-9]{0,3}$"))
        {
            countLabel.text = old;
            countInput.text = old;
            transform.parent.parent.SendMessage("UpdateCoinParam", old);
            return;
        }

        if (Convert.ToInt32(data) > max)
        {
            countLabel.text = old;
            countInput.text = old;
            transform.parent.parent.SendMessage("UpdateCoinParam", old);            
            return;
        }
        countLabel.text = data;        
        countInput.text = data;
        old = data;
        transform.parent.parent.SendMessage("UpdateCoinParam", data);
    }

    public void SetCount(string count)
    {
        old = count;        
    }

    public void SetMaxCount(int count)
    {
        max = count;
    }
}
