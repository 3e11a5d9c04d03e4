/*
 * Handles clicks for every button on the city panel and its popups by switching on the clicked
 * object's name. Named buttons send server requests over `_System.netWorld`, open or close panels,
 * or show a warning. Any other name is read as a 1-based enemy slot number: the click moves the
 * sibling "choose" marker and passes the number to the InnerCity on the grandparent. City and
 * enemy ids come from InnerCity's static `ChengID` and `ChooseID`, so SetCityInfo must have run
 * first.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class InnerCityClick : MonoBehaviour {
    public static UISprite u;
    private static Dictionary<string, int> ss;

    /// <summary>
    /// Receives the UI click message. The object's name decides the action, so renaming a button
    /// changes what it does.
    /// </summary>
    public void OnClick() {
        switch (transform.name) {
            case "Attack":
                UISystemManager.uiManager.jump_ui = "fuben";
                SetAttackType();
                break;
            case "con_atk":
                this.Set_con_battle();
                break;
            case "zhengji":
                ClickZhengJi();
                break;
            case "buy_ration":
                BuyRation();
                break;
            case "Master":
                SFSObject _obj = new SFSObject();
                _obj.PutInt("mainId", Duplicate.ClickChengID);
                _System.netWorld.Sendqestion("Dungeons.getMasterInfo", _obj);
                break;
            case "full_reward" :
                UISystemManager.uiManager.GetLoadUI("Duplicate", transform.parent.parent, "inner_full_reward");
                break;
            case "close":
                Destroy(transform.parent.gameObject);
                break;
            case "get_reward":
                SFSObject _o = new SFSObject();
                _o.PutInt("id", InnerCity.ChengID);
                _System.netWorld.Sendqestion("Dungeons.getScoreReward", _o);
                // Sends the reward request for the current city and then destroys the popup that
                // holds this button.
                Destroy(transform.parent.gameObject);
                break;
            // Enemy slots must be named with digits. `Convert.ToInt32` throws on any other
            // unmatched name, and the grandparent must carry InnerCity. The marker moves before
            // the labels update.
            default:
                var innerCity = transform.parent.parent.GetComponent<InnerCity>();
                set_choose();
                int _enemyID = System.Convert.ToInt32(transform.name);
                innerCity.SetEnemyInfo(_enemyID);
                break;
        }
    }

    /// <summary>
    /// Moves the sibling "choose" marker onto this slot and shows its first two child sprites. Slot
    /// "7" enlarges the marker to 1.6. Other slots reset it to 1 only when it is currently 1.6, so
    /// any other scale is kept.
    /// </summary>
    public void set_choose() {
        Transform choose = transform.parent.FindChild("choose");
        choose.localPosition = transform.localPosition;

        if(transform.name == "7") {
            choose.localScale = new Vector3(1.6f, 1.6f, 1);
        } else {
            if(choose.localScale.x == 1.6f) {
                choose.localScale = new Vector3(1, 1, 1);
            }
        }

        choose.GetChild(0).GetComponent<UISprite>().enabled = true;
        choose.GetChild(1).GetComponent<UISprite>().enabled = true;
    }

    /// <summary>
    /// Refuses while the manager's `InnerCity_ChengID` is not -1 or when `curRation` is 0 or below.
    /// Otherwise it shows loading and sends the chosen city and enemy. The keys here are lowercase,
    /// unlike those in Set_con_battle, and each must stay as written.
    /// </summary>
    private void SetAttackType() {
        Debug.Log(UISystemManager.uiManager.InnerCity_ChengID);
        if (UISystemManager.uiManager.InnerCity_ChengID != -1) {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("duplicate_text_saodang_error_saodanging"), 2);
            return;
        }

        if (UISystemManager.uiManager.duplicate.curRation <= 0) {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("duplicate_text_fight_error_no_junliang"), 2);
            return;
        }

        UISwitchLoading.StartLoading();

        SFSObject _obj = new SFSObject();
        _obj.PutInt("mainid", InnerCity.ChengID);
        _obj.PutInt("subid", InnerCity.ChooseID);
        _System.netWorld.SetLoading(true, true);
        _System.netWorld.Sendqestion("Dungeons.attackStrongHold", _obj);
    }

    /// <summary>
    /// Blocked only when `InnerCity_ChengID` is set to a different city, so the same city or -1 may
    /// proceed.
    /// </summary>
    private void Set_con_battle() {
        if (UISystemManager.uiManager.InnerCity_ChengID != -1 && InnerCity.ChengID != UISystemManager.uiManager.InnerCity_ChengID) {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("duplicate_text_saodang_error_saodanging"), 2);
            return;
        }

        SFSObject _obj = new SFSObject();
        _obj.PutInt("mainId", InnerCity.ChengID);
        _obj.PutInt("subId", InnerCity.ChooseID);
        _System.netWorld.Sendqestion("Dungeons.getStrongHoldClearPage", _obj, true);

    }

    /// <summary>
    /// Refuses while the parent's DuInfo cooldown is above 0. Otherwise it opens the panel and
    /// requests its data.
    /// </summary>
    private void ClickZhengJi() {
        if (transform.parent.GetComponent<DuInfo>().GetCoolTime() > 0) {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("duplicate_text_buy_junliang_error_incd"), 2);
            return;
        }

        var Duplicate = UISystemManager.uiManager.duplicate;
        UISystemManager.uiManager.GetLoadUI("Duplicate", Duplicate.transform, "ZhengjiUI");
        _System.netWorld.SendQuestionScenceInfo("Dungeons.getLevyRequest", false, true);
    }

    /// <summary>
    /// Gated by the VIP buy flag. The current `buyRationCost` is inserted into the localized hint
    /// through the "price" key.
    /// </summary>
    private void BuyRation() {
        if(GameDate.vippower.buy_ration) {
            Duplicate Duplicate = UISystemManager.uiManager.duplicate;
            Transform NewBuyRation = UIManager.CreateAssestUnique("UI/Duplicate/BuyRation", 
                string.Empty, Duplicate.transform, GameLayer.UI);
            Dictionary<string,string> pa = new Dictionary<string, string> ();
            pa.Add("price" , "" + Duplicate.buyRationCost);
            NewBuyRation.FindChild("info").GetComponent<UILabel>().text =
                MutliLanguage.GetText("duplicate_text_buy_junliang_hint", pa);
        } else {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("duplicate_text_buy_junliang_needvip"), 2);
        }
    }
}
