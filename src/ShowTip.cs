/*
 * Shows tip dialogs built from the TipOne or TipTwo prefab under a given parent. The InitTip
 * overloads choose the prefab by eShowTipType and pass it to a helper. Each helper instantiates
 * the prefab, parents it, places it in z by counting the same-named tips already under that
 * parent, and sets the message text. It moves the tip to a fixed z when a BigLoading object exists
 * or the text matches one of two set messages. The button variants also relabel the OK button and
 * rename it. TweenPosOK destroys the parent at y 400 and briefly nudges the object at y 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowTip : MonoBehaviour
{
    private int mask;

    public void SetLaskMask(int _mask)
    {
        mask = _mask;
    }
    /// <summary>
    /// Types other than one and Two show nothing. Type one also stops the loading indicator before
    /// showing its tip.
    /// </summary>
    public void InitTip(string _des, Transform _tran, eShowTipType _type)
    {
        switch (_type)
        {
            case eShowTipType.one:
                GameObject one = Resources.Load("UI/TipOne") as GameObject;
                UISwitchLoading.StopLoading();
                SetTipInfo(one, _tran, _des);
                break;
            case eShowTipType.Two:
                GameObject two = Resources.Load("UI/TipTwo") as GameObject;

                SetTipInfo(two, _tran, _des);
                break;
        }
    }

    public void InitTip(string _des, Transform _tran, eShowTipType _type, float scale)
    {
        switch (_type)
        {
            case eShowTipType.one:
                GameObject one = Resources.Load("UI/TipOne") as GameObject;
                UISwitchLoading.StopLoading();
                SetTipInfo(one, _tran, _des, scale);
                break;
            case eShowTipType.Two:
                GameObject two = Resources.Load("UI/TipTwo") as GameObject;

                SetTipInfo(two, _tran, _des, scale);
                break;
        }
    }

    /// <summary>
    /// This overload handles only one_des and Two, so a plain one shows nothing here. btn_case is
    /// used only by the Two path.
    /// </summary>
    public void InitTip(string _des, Transform _tran, eShowTipType _type, string btn_des, float scale, string btn_case = "")
    {
        if (_type == eShowTipType.one_des)
        {
            GameObject one = Resources.Load("UI/TipOne") as GameObject;
            SetLoadTipOne(one, _tran, _des, btn_des, scale);
        }
        else if (_type == eShowTipType.Two)
        {
            GameObject two = Resources.Load("UI/TipTwo") as GameObject;
            SetLoadTipTwo(two, _tran, _des, btn_des, scale, btn_case);
        }
    }

    private void SetTipInfo(GameObject obj, Transform _tran, string _des)
    {

        GameObject tip = Instantiate(obj) as GameObject;
        tip.transform.parent = _tran;

        // The new instance still has its clone name during this count, so only earlier tips that
        // were renamed to the prefab name add 5 each. With none, z is -461; with one earlier tip,
        // z is -466.
        int sort = 0;
        for (int i = 0; i < _tran.GetChildCount(); i++)
        {
            if (_tran.GetChild(i).name == obj.name)
            {
                sort += 5;
            }
        }

        tip.transform.localPosition = new Vector3(0, 0, -461 - sort);
        tip.transform.localScale = Vector3.one;
        // Renaming to the prefab name lets later calls count this tip when they stack.
        tip.name = obj.name;

        // The prefab needs a child path GameObject/Des; the message label is read from there.
        Transform tip_obj = tip.transform.FindChild("GameObject");
        Transform des = tip_obj.FindChild("Des");

        if (tip_obj == null)
        {
            Debug.Log("----find no Tip/Des--");
        }

        des.GetComponent<UILabel>().text = _des;
        ///當新的伺服器連不到時，顯示訊息位置
        if (UISystemManager.uiManager.transform.FindChild("BigLoading") || _des == "你確定要離開游戲" || _des == "連接伺服器超時，\n點擊確定將離開游戲？")
        {
            // This override replaces the stacked z, so every tip matching this condition lands at
            // the same depth whatever the count.
            tip.transform.localPosition = new Vector3(0, 0, -580);
        }

    }

    /// <summary>
    /// Same steps as the overload above. It also scales the message label, and the override depth
    /// here is -560 instead of -580.
    /// </summary>
    private void SetTipInfo(GameObject obj, Transform _tran, string _des, float scale)
    {

        GameObject tip = Instantiate(obj) as GameObject;
        tip.transform.parent = _tran;

        int sort = 0;
        for (int i = 0; i < _tran.GetChildCount(); i++)
        {
            if (_tran.GetChild(i).name == obj.name)
            {
                sort += 5;
            }
        }

        tip.transform.localPosition = new Vector3(0, 0, -461 - sort);
        tip.transform.localScale = Vector3.one;
        tip.name = obj.name;

        Transform tip_obj = tip.transform.FindChild("GameObject");
        Transform des = tip_obj.FindChild("Des");

        if (tip_obj == null)
        {
            Debug.Log("----find no Tip/Des--");
        }

        des.GetComponent<UILabel>().text = _des;
        // x and y take the given scale, and z is set to 0.
        des.transform.localScale = new Vector3(scale, scale, 0);


        ///當新的伺服器連不到時，顯示訊息位置
        if (UISystemManager.uiManager.transform.FindChild("BigLoading") || _des == "你確定要離開游戲" || _des == "連接伺服器超時，\n點擊確定將離開游戲？")
        {
            tip.transform.localPosition = new Vector3(0, 0, -560);
        }

    }

    /// <summary>
    /// After the shared setup, writes btn_des into OK/Des and renames OK to "Chance". The label is
    /// looked up before the rename, because the lookup needs the name "OK".
    /// </summary>
    private void SetLoadTipOne(GameObject obj, Transform _tran, string _des, string btn_des, float scale)
    {

        GameObject tip = Instantiate(obj) as GameObject;
        tip.transform.parent = _tran;

        int sort = 0;
        for (int i = 0; i < _tran.GetChildCount(); i++)
        {
            if (_tran.GetChild(i).name == obj.name)
            {
                sort += 5;
            }
        }

        tip.transform.localPosition = new Vector3(0, 0, -461 - sort);
        tip.transform.localScale = Vector3.one;
        tip.name = obj.name;

        Transform tip_obj = tip.transform.FindChild("GameObject");
        Transform des = tip_obj.FindChild("Des");

        if (tip_obj == null)
        {
            Debug.Log("----find no Tip/Des--");
        }

        des.GetComponent<UILabel>().text = _des;
        des.transform.localScale = new Vector3(scale, scale, 0);


        ///當新的伺服器連不到時，顯示訊息位置
        if (UISystemManager.uiManager.transform.FindChild("BigLoading") || _des == "你確定要離開游戲" || _des == "連接伺服器超時，\n點擊確定將離開游戲？")
        {
            tip.transform.localPosition = new Vector3(0, 0, -560);
        }

        //改名稱
        UILabel btn_Des = tip_obj.FindChild("OK").FindChild("Des").GetComponent<UILabel>();
        btn_Des.text = btn_des;
        tip_obj.FindChild("OK").name = "Chance";

    }

    /// <summary>
    /// Same as SetLoadTipOne, except the OK button takes the name btn_case when it is non-empty,
    /// and "Chance" otherwise.
    /// </summary>
    private void SetLoadTipTwo(GameObject obj, Transform _tran, string _des, string btn_des, float scale, string btn_case = "")
    {

        GameObject tip = Instantiate(obj) as GameObject;
        tip.transform.parent = _tran;

        int sort = 0;
        for (int i = 0; i < _tran.GetChildCount(); i++)
        {
            if (_tran.GetChild(i).name == obj.name)
            {
                sort += 5;
            }
        }

        tip.transform.localPosition = new Vector3(0, 0, -461 - sort);
        tip.transform.localScale = Vector3.one;
        tip.name = obj.name;

        Transform tip_obj = tip.transform.FindChild("GameObject");
        Transform des = tip_obj.FindChild("Des");

        if (tip_obj == null)
        {
            Debug.Log("----find no Tip/Des--");
        }

        des.GetComponent<UILabel>().text = _des;
        des.transform.localScale = new Vector3(scale, scale, 0);


        ///當新的伺服器連不到時，顯示訊息位置
        if (UISystemManager.uiManager.transform.FindChild("BigLoading") || _des == "你確定要離開游戲" || _des == "連接伺服器超時，\n點擊確定將離開游戲？")
        {
            tip.transform.localPosition = new Vector3(0, 0, -560);
        }

        //改名稱
        UILabel btn_Des = tip_obj.FindChild("OK").FindChild("Des").GetComponent<UILabel>();
        btn_Des.text = btn_des;
        // Any listener that tells buttons apart by name sees btn_case here, or "Chance" when
        // btn_case is empty.
        if (btn_case != string.Empty)
        {
            tip_obj.FindChild("OK").name = btn_case;
        }
        else
        {
            tip_obj.FindChild("OK").name = "Chance";
        }

    }


    /// <summary>
    /// Compares exact float positions: y 400 destroys the parent through the UI manager, y 0 starts
    /// UIBuffer, and any other y does nothing.
    /// </summary>
    private void TweenPosOK()
    {
        if (transform.localPosition.y == 400)
        {
            UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
        }
        //open
        else if (transform.localPosition.y == 0)
        {
            StartCoroutine(UIBuffer(transform));
        }
    }
    IEnumerator UIBuffer(Transform tran)
    {
        // Subtracting (0, -5, 0) raises y by 5, and adding it back after 0.1 s restores it.
        // Example: y goes from 0 to 5 and back to 0.
        tran.localPosition -= new Vector3(0, -5f, 0);
        yield return new WaitForSeconds(0.1f);
        tran.localPosition += new Vector3(0, -5f, 0);
    }

}
