/*
 * Rescales UI objects so that layouts designed for a 960 by 640 screen fill the actual screen.
 * Start turns the screen size into a scale factor for each axis. SetAdaptive maps a UI name to one
 * routine. That routine fetches the panel from UISystemManager.uiManager and writes the factor
 * into the localScale of the panel or of named children below it. Each routine stops at the first
 * object it cannot find, so children after a missing one keep their old scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class Adaptive : MonoBehaviour {

    /// <summary>
    /// Scale written into every adapted transform. The z axis is never changed and stays 1, and
    /// until Start runs all three axes are 1.
    /// </summary>
    private Vector3 size = Vector3.one;

	// Use this for initialization

    static Dictionary<string, int> vs;
    
	/// <summary>
	/// A 1920 by 1280 screen gives x = 2 and y = 2, while a 1136 by 640 screen gives x ≈ 1.18 and y
	/// = 1, so width and height can stretch by different amounts.
	/// </summary>
	void Start () {

        size.x = Screen.width / 960f;
        size.y = Screen.height / 640f;
	}
	/// <summary>
	/// The name must match one of the case labels exactly, including letter case; any other name
	/// falls through to default and changes nothing.
	/// </summary>
	public void SetAdaptive(string _name)
	{
        switch(_name)
        {
            case "Duplicate":
                SetDuplicate();
                break;
            case "ZhengjiUI":
                SetZhengjiUI();
                break;
            case "InnerCity":
                SetInnerCity();
                break;
            case "DJT":
                SetDJT();
                break;
            case "Choose_general_UI":
                SetChoose_general_UI();
                break;
            case "LianHun_UI":
                SetLianHun_UI();
                break;
            case "Chuancheng_UI":
                SetChuancheng_UI();
                break;
            case "chuancheng_general_list":
                Setchuancheng_general_list();
                break;
            case "Main_UI":
                SetMainUI();
                break;
            case "BattlerUI":
                SetBattlerUI();
                break;
            case "BattleReward":
                    SetBattleReward();
                    break;
            default:
                break;


     }
	}



    /// <summary>
    /// The battle reward and battler windows are scaled at their root transform rather than at a
    /// child panel.
    /// </summary>
    void SetBattleReward()
    {
        BattleRewardManager BattleReward = UISystemManager.uiManager.battleReward;
        if (BattleReward == null)
        {
            Debug.LogError("u is null");
            return;
        }
        BattleReward.transform.localScale = size;
    }

	void SetBattlerUI()
	{
		BattlerUI Battler = UISystemManager.uiManager.battlerUI;
		if (Battler == null)
		{
			Debug.LogError("u is null");
			return;
		}
		
		Battler.transform.localScale = size;
	}

    void SetDuplicate()
    {
        Duplicate dup = UISystemManager.uiManager.duplicate;
        if (dup == null)
        {
            Debug.Log("dup is null");
            return;
        }
       // The info child is scaled first; if it is missing, the method returns before the
       // background's Panel is touched.
       Transform info= dup.GetDuplicateChild(dup.info);
        if (info==null)
        {
            Debug.Log("i is null");
            return;
        }
        info.localScale = size;
        Transform d = dup.GetDuplicateChild(dup.duplicateBG);
        if (d==null)
        {
            Debug.Log("d is null");
            return;
        }
        // Only the Panel child of the background is scaled, not the background itself.
        d.FindChild("Panel").localScale = size;
    }

    /// <summary>
    /// Uses the same Duplicate lookup as SetDuplicate and SetZhengjiUI; the three differ only in
    /// which child name is passed to GetDuplicateChild.
    /// </summary>
    void SetInnerCity()
    {
        Duplicate dup = UISystemManager.uiManager.duplicate;
        if (dup == null)
        {
            Debug.Log("dup is null");
            return;
        }
        Transform i = dup.GetDuplicateChild(dup.strInnerCity);
        if (i == null)
        {
            Debug.Log("i is null");
            return;
        }
        i.localScale = size;
    }

    void SetZhengjiUI()
    {
        Duplicate dup = UISystemManager.uiManager.duplicate;
        if (dup == null)
        {
            Debug.Log("dup is null");
            return;
        }
        Transform i = dup.GetDuplicateChild(dup.ZhengjiUI);
        if (i == null)
        {
            Debug.Log("i is null");
            return;
        }
        i.localScale = size;
    }

    /// <summary>
    /// Scales the Main_UI child of the DJT window, then repeats the Panel and general_list steps of
    /// SetChoose_general_UI. If Main_UI is missing, the choose panel is left unscaled as well.
    /// </summary>
    void SetDJT()
    {
        DJTManeger u = UISystemManager.uiManager.djtUI;

        Transform t = u.transform.FindChild("Main_UI");
        if (t == null)
        {
            return;
        }
        t.localScale = size;

        Transform choose = u.GetChildChoose();
        if (choose == null)
        {
            return;
        }
        Transform panel = choose.FindChild("Panel");
        panel.localScale = size;
        Transform g = choose.FindChild("general_list");
        // Only the first child of general_list is scaled; later children keep their scale.
        g.GetChild(0).localScale = size;
    }

    void SetChoose_general_UI()
    {
        DJTManeger u = UISystemManager.uiManager.djtUI;
        Transform choose = u.GetChildChoose();
        if (choose == null)
        {
            return;
        }
        Transform panel = choose.FindChild("Panel");
        panel.localScale = size;
        Transform g = choose.FindChild("general_list");
        g.GetChild(0).localScale = size;
    }

    /// <summary>
    /// Same pattern as the choose panel, applied to the LianHun child: its Panel and the first
    /// child of its general_list.
    /// </summary>
    void SetLianHun_UI()
    {
        DJTManeger u = UISystemManager.uiManager.djtUI;
        Transform lianhun = u.GetChildLianHun();
        if (lianhun == null)
        {
            return;
        }
        Transform panel = lianhun.FindChild("Panel");
        panel.localScale = size;
        Transform g = lianhun.FindChild("general_list");
        g.GetChild(0).localScale = size;
    }

    /// <summary>
    /// Only the Panel child is scaled here, with nothing under a general_list.
    /// </summary>
    void SetChuancheng_UI()
    {
        DJTManeger u = UISystemManager.uiManager.djtUI;
        Transform ch = u.GetChildChuancheng();
        if (ch == null)
        {
            return;
        }
        Transform panel = ch.FindChild("Panel");
        panel.localScale = size;
    }

    /// <summary>
    /// The list root is found by the name held in u.ChuanchengList. Then the Panel under
    /// _recordscense and the first child of list/Panel are scaled.
    /// </summary>
    void Setchuancheng_general_list()
    {
        DJTManeger u = UISystemManager.uiManager.djtUI;
        Transform  trans = u.transform.FindChild(u.ChuanchengList) ;
        if (trans == null)
        {
            return;
        }
        Transform panel = trans.FindChild("_recordscense").FindChild("Panel");
        panel.localScale = size;
        Transform list = trans.FindChild("list").FindChild("Panel");
        list.GetChild(0).localScale = size;
    }

    void SetMainUI()
    {
        // The main info view is scaled at its root transform.
        UISystemManager.uiManager.mainInfo.transform.localScale = size;
    }

}
