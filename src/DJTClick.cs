/*
 * Routes clicks on the buttons and hero heads of one UI area to actions chosen by the clicked
 * GameObject's name. It reaches the owning page components by climbing a fixed number of parent
 * transforms. Most actions build an SFSObject and send it with a command string through
 * _System.netWorld.Sendqestion. The heritage flow takes two steps: a "before" or "after" click
 * opens ChuanchengList and records the slot in the static sIndex, then a later "head" click reads
 * sIndex to fill beforeID or afterID on ChuanchengManager. The LianHunBtn and LiHunTB paths share
 * one 0.5 s throttle through click_wait on djtUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class DJTClick : MonoBehaviour {
    /// <summary>
    /// Static so that a head instance in the opened list can read the slot chosen by a different
    /// instance's before/after click; it stays set until the next before/after click.
    /// </summary>
    private static string sIndex;

    /// <summary>
    /// -1 means no hero is assigned, and ChooseRole ignores the click in that case.
    /// </summary>
    public int id = -1;
    public void SetId(int _id) {
        id = _id;
    }

    public int GetId() {
        return id;
    }

    /// <summary>
    /// Dispatch depends on the GameObject's name, so renaming a button in a prefab drops it to the
    /// default case, which does nothing; nothing at all runs while djtUI is null.
    /// </summary>
    public void OnClick() {
        string name = this.transform.name;
        if (UISystemManager.uiManager.djtUI != null) {
            switch (name) {
                case "buy_general":
                    SendBuyHero();
                    break;
                case "Baochi_btn":
                    LiHunTB(1);
                    break;
                case "LianHun_Btn":
                    LianHunBtn();
                    break;
                case "Tihuan_btn":
                    LiHunTB(0);
                    break;
                case "kaishichancheng":
                    SenStartChuancheng();
                    break;
                case "after":
                    ClickBeforeorAfter(name);
                    break;
                case "before":
                    ClickBeforeorAfter(name);
                    break;
                case "pay_in_jianghun":
                    SetLiHunType(TypeYuanWu.WuHun);
                    break;
                case "pay_in_monery":
                    SetLiHunType(TypeYuanWu.Monery);
                    break;
                case "pay_in_yuanbao":
                    SetLiHunType(TypeYuanWu.YuanBao);
                    break;
                case "RoleHead":
                    ChooseRole();
                    break;
                case "head":
                    ClickRole();
                    break;
                case "BG":
                    CloseChuanchengRoleList();
                    break;
                case "yes":
                    SenStartChuancheng(true);
                    break;
                case "no":
                    SenStartChuancheng(false);
                    break;
				case "Peiyang_Btn":
					PeiYang();
					break;
				case "ok":
                    // The "ok" button closes its parent object.
                    GameObject.Destroy(this.transform.parent.gameObject);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 购买武将
    /// </summary>
    void SendBuyHero() {
        // ChooseGeneralUI is expected three levels up; this instance's own id is overwritten with
        // the currently chosen hero id before sending.
        ChooseGeneralUI c = this.transform.parent.parent.parent.GetComponent<ChooseGeneralUI>();
        id = c.GetChooseID();
        SFSObject obj = new SFSObject();
        obj.PutInt("heroId", id);
        _System.netWorld.Sendqestion("hero.recruitHero", obj, false);
    }

    /// <summary>
    /// 选择武将头像
    /// </summary>
    void ChooseRole() {
        if (id == -1) return;
        // The page is identified by the name of the head's great-grandparent, while the head list
        // component sits on the grandparent; any other page name does nothing.
        if (this.transform.parent.parent.parent.name == "Choose_general_UI") {
            ChooseGeneral_list r = this.transform.parent.parent.GetComponent<ChooseGeneral_list>();
            if (r == null) {
                Debug.LogError("r is null");
                return;
            }
            r.Set_Head_Choose(this.transform);
            // The recruit page looks heroes up with GetChooseCHero, while the other two pages use
            // GetGenHave.
            var hero = UISystemManager.uiManager.djtUI.GetChooseCHero(id);
            var chooseui = this.transform.parent.parent.parent.GetComponent<ChooseGeneralUI>();
            chooseui.SetValue(hero);
        }
        else if (this.transform.parent.parent.parent.name == "LianHun_UI") {
            var hero = UISystemManager.uiManager.djtUI.GetGenHave(id);
            var lianhun = this.transform.parent.parent.parent.GetComponent<LianHun>();
            lianhun.SetValue(hero);
            this.transform.parent.parent.GetComponent<WJ_head_List>().Set_Head_Choose(this.transform);
            var re = UISystemManager.uiManager.djtUI.getchoosec_heroequip(id);
            UISystemManager.uiManager.djtUI.ShowRoleMod(re);
        }
		else if (this.transform.parent.parent.parent.name == "PeiYang_UI") {
				var hero = UISystemManager.uiManager.djtUI.GetGenHave(id);
				var page = this.transform.parent.parent.parent.GetComponent<PeiYang>();
				page.SetValue(hero);
				// Stored so that a later PeiYang button click sends this same hero in
				// Hero.fosterHero.
				page.peiyang_id = id;
				this.transform.parent.parent.GetComponent<WJ_head_List>().Set_Head_Choose(this.transform);
				var re = UISystemManager.uiManager.djtUI.getchoosec_heroequip(id);
				UISystemManager.uiManager.djtUI.ShowRoleMod(re);
				//发送协议
				SFSObject obj = new SFSObject();
				obj.PutInt("heroId", id);
				// Requested on every head selection on this page.
				_System.netWorld.Sendqestion("Hero.getHeroFosterInfo", obj, false);
			}
    }

    void LianHunBtn() {
        // Clicks within 0.5 s of the last accepted one are dropped; e.g. last accepted at 10.2 s
        // and a click at 10.6 s gives 0.4 < 0.5, so it returns.
        if (Time.time - UISystemManager.uiManager.djtUI.click_wait < 0.5f) return;
        UISystemManager.uiManager.djtUI.click_wait = Time.time;
        var lh = this.transform.parent.parent.parent.GetComponent<LianHun>();
        if (lh == null) {
            Debug.LogError("LianHun class no find");
            return;
        }
        int type = (int)lh.GetLiHunType();
        // When the type value is 2 and free_time is 0, a confirmation box naming "Gold_case" on
        // lh.transform is shown instead of calling Gold_case directly.
        if (type == 2 && lh.free_time == 0) {
            UISystemManager.uiManager.GoldUseMessageBox(lh.transform, "lianhun", 5, "Gold_case", MutliLanguage.GetText("lianhun_text_use_gold_hint"), 40);
        }
        else {
            lh.Gold_case();
        }
    }

    /// <summary>
    /// Both the LianHun page and the Chuancheng page are updated if present; the heritage request
    /// is re-sent with the new type only when both hero ids are already chosen.
    /// </summary>
    void SetLiHunType(TypeYuanWu _type) {
        var manager = UISystemManager.uiManager.djtUI;
        Transform c = manager.GetChildLianHun();
        if (c != null) {
            var lh = this.transform.parent.parent.parent.GetComponent<LianHun>();
            if (lh == null) {
                Debug.LogError("h is null");
                return;
            }
            lh.SetLiHunType(_type);
        }

        var c2 = manager.GetChildChuancheng();
        if (c2 != null) {
            var com = this.transform.parent.parent.parent.GetComponent<ChuanchengManager>();
            com.type = _type;
            if (com.beforeID != -1 && com.afterID != -1) {
                Sendheritage(com, "hero.heritage");
            }
        }
    }

    /// <summary>
    /// Baochi_btn passes 1 and Tihuan_btn passes 0; only action 1 also calls ShowType(true), and
    /// nothing is sent while chooseId is -1.
    /// </summary>
    void LiHunTB(int _action) {
        if (Time.time - UISystemManager.uiManager.djtUI.click_wait < 0.5f) return;
        UISystemManager.uiManager.djtUI.click_wait = Time.time;
        var l = this.transform.parent.parent.parent.GetComponent<LianHun>();
        if (l == null) {
            Debug.LogError("h is null");
            return;
        }
        if (l.chooseId == -1) return;
        SFSObject obj = new SFSObject();
        obj.PutInt("heroId", l.GetChooseId());
        obj.PutInt("action", _action);
        _System.netWorld.Sendqestion("hero.conFirmLianHun", obj, false);
        if (_action == 1) {
            l.ShowType(true);
        }
    }

    /// <summary>
    /// Loads the list prefab under djtUI and remembers which slot the next head click fills.
    /// </summary>
    void ClickBeforeorAfter(string _name) {
        DJTManeger m = UISystemManager.uiManager.djtUI;
        string prefabname = m.ChuanchengList;
        Transform g = UISystemManager.uiManager.djtUI.transform;
        UISystemManager.uiManager.GetLoadUI(g.name, g, prefabname, false);
        sIndex = _name;
        Transform c2 = m.GetChildChuancheng();
        var com = c2.GetComponent<ChuanchengManager>();
        if (sIndex == "before") {
            com.typeBA = TypeBeforeAf.be;
        }
        else if (sIndex == "after") {
            com.typeBA = TypeBeforeAf.af;
        }
    }

    void ClickRole() {
        DJTManeger m = UISystemManager.uiManager.djtUI;
        var c2 = m.GetChildChuancheng();
        var com = c2.GetComponent<ChuanchengManager>();

        // Picking a new before hero clears the after data and resets afterID to -1, so the after
        // hero must be chosen and checked again.
        if (sIndex == "before") {
            m.close_show();
            com.SetafterDateNull();
            var hero = m.GetGenHave(id);
            com.SetBeforeDate(hero);
            com.beforeID = id;
            com.afterID = -1;

        }
        else if (sIndex == "after") {
            // An after hero needs a before hero and may not have a higher level: before at level
            // 30 and a candidate at 35 returns early, leaving the list open; equal levels pass.
            if (com.beforeID == -1) return;
            var he = m.GetGenHave(com.beforeID);
            var h = m.GetGenHave(id);
            if (he.level < h.level) return;
            com.afterID = id;
            Sendheritage(com, "hero.heritage");
        }
        // Reached after a successful pick, and also when sIndex is null or holds neither name; the
        // early returns above leave the list open.
        string p = m.ChuanchengList;
        m.DeleteObject(p);
    }

    /// <summary>
    /// beforeID goes out as heritagedHeroId and afterID as heritageHeroId; the same payload serves
    /// both "hero.heritage" and "hero.confirmHeritage".
    /// </summary>
    void Sendheritage(ChuanchengManager c, string _name) {
        SFSObject obj = new SFSObject();
        obj.PutInt("heritagedHeroId", c.beforeID);
        obj.PutInt("heritageHeroId", c.afterID);
        obj.PutInt("type", (int)c.type);
        _System.netWorld.Sendqestion(_name, obj, false);
    }

    /// <summary>
    /// ChuanchengManager is two levels up; the warning UI is loaded only when both ids are set, and
    /// otherwise a hint is shown for 2.
    /// </summary>
    void SenStartChuancheng() {
        ChuanchengManager cc = this.transform.parent.parent.GetComponent<ChuanchengManager>();
        if (cc.afterID != -1 && cc.beforeID != -1) {
            cc.load_warm_ui();
        }
        else {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("chuancheng_text_error_hint_choose"), 2);
        }
    }

    /// <summary>
    /// Both answers destroy the prompt that holds this button; "yes" first sends the confirmation
    /// using the ids on the grandparent's ChuanchengManager.
    /// </summary>
    void SenStartChuancheng(bool chuan) {
        if (chuan == true) {
            ChuanchengManager c = this.transform.parent.parent.GetComponent<ChuanchengManager>();
            Sendheritage(c, "hero.confirmHeritage");
            GameObject.Destroy(this.transform.parent.gameObject);
        }
        else {
            GameObject.Destroy(this.transform.parent.gameObject);
        }
    }

    /// <summary>
    /// Closes the list without touching sIndex or the chosen ids.
    /// </summary>
    void CloseChuanchengRoleList() {
        DJTManeger m = UISystemManager.uiManager.djtUI;
        string prefabname = m.ChuanchengList;
        m.DeleteObject(prefabname);
    }

    /// <summary>
    /// PeiYang is two levels up here, and peiyang_id is whatever the last head selection on that
    /// page stored.
    /// </summary>
    void PeiYang() {
		PeiYang py = this.transform.parent.parent.GetComponent<PeiYang>();
		SFSObject o = new SFSObject();
		o.PutInt("heroId", py.peiyang_id);
		_System.netWorld.Sendqestion("Hero.fosterHero", o, false);
    }

	IEnumerator go_py(){
		yield return new WaitForSeconds(0.2f);
		PeiYang py = this.transform.parent.parent.GetComponent<PeiYang>();
		SFSObject o = new SFSObject();
		o.PutInt("heroId", py.peiyang_id);
		_System.netWorld.Sendqestion("Hero.fosterHero", o, false);
		StartCoroutine(go_py());
	}
}
