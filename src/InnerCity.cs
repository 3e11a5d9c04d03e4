/*
 * Fills a city's stage-select panel. SetCityInfo reads the city's level list from
 * `_System.dateBase.duplicate`. It marks each enemy slot as passed, locked or current by comparing
 * its 1-based index with `curfight`, shows star scores, and picks a default enemy whose name and
 * description fill the side labels. It must run before `SetEnemyInfo(int)` and the per-slot
 * helpers, because they read `ChengID`, `curfight` and `scores`, which it sets. The static
 * `ChengID` and `ChooseID` carry the chosen city and enemy to InnerCityClick for its server
 * requests. The master display and a typed confirm box decide which request `ConfirmBoxOk` sends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class InnerCity : MonoBehaviour {

    [SerializeField]
    private UILabel ChengName;

    [SerializeField]
    private UILabel Name;

    [SerializeField]
    private UILabel Des;

    [SerializeField]
    private List<Transform> enemy;

    [SerializeField]
    private Transform atk_btn;

    [SerializeField]
    private Transform con_atk_btn;

    [SerializeField]
    private Transform full_reward;

    [SerializeField]
    private Transform active_show;

    public UISprite attack;

    public UISprite m_masterSprite;
    public UILabel m_masterLabel;
    public UISprite m_masterBg;
    public BoxCollider m_masterCollider;

    /// <summary>
    /// Static, so InnerCityClick and other instances read the city last set by SetCityInfo.
    /// </summary>
    public static int ChengID;
    /// <summary>
    /// 1-based index of the enemy that can be challenged now. For example, with 3, slots 0 and 1
    /// show as passed, slot 2 is revealed by the coroutine, and slots 3 and up stay hidden. With 8,
    /// every slot counts as passed.
    /// </summary>
    public int curfight;
    /// <summary>
    /// Star count per slot, indexed by slot position. A slot at or past its length keeps whatever
    /// star sprites it already had.
    /// </summary>
    private int[] scores;
    public static int ChooseID; //选择挑战目标

    /// <summary>
    /// Advanced by MasterBlink every 0.3 seconds and reduced modulo 2 before each use, so it never
    /// grows past 2.
    /// </summary>
    private int m_masterBlinkValue;

    /// <summary>
    /// Stays -1 until ShowConfirmBox sets it. ConfirmBoxOk acts only on 1 or 2.
    /// </summary>
    private int m_confirmBoxType = -1;



    public void SetCityInfo(int _chengID, int _curfight, int[] scores, string master) {
        Debug.Log(_curfight);
        ChengID = _chengID;

        this.curfight = _curfight;
        // Indexed by city id. The first entry supplies the city title, and entry i supplies slot
        // i.
        List<DuplicateInfo> levels = _System.dateBase.duplicate[_chengID];
        ChengName.text = levels[0].dupName;
		if(UISystemManager.uiManager.duplicate.activeid != 0) {
			active_show.GetComponent<UIPanel>().enabled = true;
		}


        this.scores = scores;
        // Slots beyond the level count are left exactly as they were.
        for (int i = 0; i < this.enemy.Count; i++) {
			if(i < levels.Count) {
	            if (curfight > i + 1) {
	                SetEnemyInfo(this.enemy[i], true, i);
	            } else if (curfight < (i + 1)) {
	                SetEnemyInfo(this.enemy[i], false, i);
	            } else if (curfight == (i + 1)) {
	                // The current slot is revealed over time rather than at once. Its marker moves
	                // only when the coroutine ends.
	                StartCoroutine(SetEqualToEnemyInfo(this.enemy[i], i));
	            }

	            Transform Head = this.enemy[i].FindChild("Head");

	            Head.GetComponent<UISprite>().spriteName = levels[i].pointHead;            
	            UISprite tool = this.enemy[i].FindChild("tool").GetComponent<UISprite>();

	            // Only city 2 overrides tool icons, by slot pairs: 0–1, 2–3, 4–5, then slot 6
	            // alone. Other cities keep the prefab sprites.
	            if (_chengID == 2) {
	                switch (i) {
	                    case 0:
	                    case 1:
	                        tool.spriteName = "icon_jia";
	                        break;
	                    case 2:
	                    case 3:
	                        tool.spriteName = "icon_lian";
	                        break;
	                    case 4:
	                    case 5:
	                        tool.spriteName = "icon_jie";
	                        break;
	                    case 6:
	                        tool.spriteName = "icon_arom";
	                        break;
	                }
	            }
	        }
        }
        // Runs only once `curfight` is past 6 and an active id is set. Ids 1 and 2 each pick a
        // boss head, a reward prefix and a label. The item sprites are that prefix plus "1" to
        // "3". Any other nonzero id leaves these children untouched.
        if (_curfight > 6 && UISystemManager.uiManager.duplicate.activeid != 0) {
            Transform reward = active_show.FindChild("diaoluo");
            string qian = string.Empty;
            if (UISystemManager.uiManager.duplicate.activeid == 1) 
			{
				active_show.FindChild("Head").FindChild("Head").GetComponent<UISprite>().spriteName = "assets_boss";
                qian = "yinliangdai";
	            reward.FindChild("item1").GetComponent<UISprite>().spriteName = qian + "1";
	            reward.FindChild("item2").GetComponent<UISprite>().spriteName = qian + "2";
	            reward.FindChild("item3").GetComponent<UISprite>().spriteName = qian + "3";
	            reward.FindChild("name").GetComponent<UILabel>().text = "[00CC00]" + MutliLanguage.GetText("duplicate_text_yingui_reward");
                UISystemManager.uiManager.set_enable(active_show.FindChild("Head"), true);
                UISystemManager.uiManager.set_enable(reward, true);
            } 
			else if (UISystemManager.uiManager.duplicate.activeid == 2) 
			{
				active_show.FindChild("Head").FindChild("Head").GetComponent<UISprite>().spriteName = "reputation_boss";
                qian = "yinxin";
	            reward.FindChild("item1").GetComponent<UISprite>().spriteName = qian + "1";
	            reward.FindChild("item2").GetComponent<UISprite>().spriteName = qian + "2";
	            reward.FindChild("item3").GetComponent<UISprite>().spriteName = qian + "3";
	            reward.FindChild("name").GetComponent<UILabel>().text = "[00CC00]" + MutliLanguage.GetText("duplicate_text_jingui_reward");
                UISystemManager.uiManager.set_enable(active_show.FindChild("Head"), true);
                UISystemManager.uiManager.set_enable(reward, true);
            }

        }


        // With every stage passed, enemy 7 is selected, the marker is placed on slot index 6, and
        // the master block is shown. Other values go through the clamp in `SetEnemyInfo(int)`, so
        // 0 or 9 also selects 7.
        if (curfight == 8) {
            SetEnemyInfo(7);
            this.enemy[6].GetComponent<InnerCityClick>().set_choose();
            SetMaster(master);
        }
        else {
            SetEnemyInfo(curfight);//默认指向当前挑战城市
        }
        UISystemManager.uiManager.set_enable(atk_btn, true);
        UISystemManager.uiManager.set_enable(con_atk_btn, true);
        // The reward button is hidden first and then shown again only while `score_reward.status`
        // is 0.
        this.close_full_reward();

        if (UISystemManager.uiManager.duplicate.score_reward.status == 0) {
            UISystemManager.uiManager.set_enable(full_reward, true, false);
        }
    }

    public void close_full_reward() {
        UISystemManager.uiManager.set_enable(full_reward, false);
    }

    /// <summary>
    /// 设置敌人
    /// </summary>
    private void SetEnemyInfo(Transform _enemy, bool isShow, int pos) {
        _enemy.GetComponent<BoxCollider>().enabled = isShow;
        Transform Head = _enemy.FindChild("Head");
        Transform jiantou = _enemy.FindChild("jiantou");
        Transform kuang = _enemy.FindChild("kuang");
        Transform score = _enemy.FindChild("score");
        UISprite tool = _enemy.FindChild("tool").GetComponent<UISprite>();
        List<UISprite> scoreSprite = new List<UISprite>();
        scoreSprite.Add(score.FindChild("1").GetComponent<UISprite>());
        scoreSprite.Add(score.FindChild("2").GetComponent<UISprite>());
        scoreSprite.Add(score.FindChild("3").GetComponent<UISprite>());

        if (Head != null) {
            Head.GetComponent<UISprite>().enabled = isShow;
            if(ChengID < 3) {
                tool.enabled = isShow;
            }

        }

        if (jiantou != null) {
            jiantou.GetComponent<UISprite>().enabled = isShow;
        }

        if (kuang != null) {
            UISprite sprite = kuang.GetComponent<UISprite>();
            sprite.color = new Color(1, 1, 1);
            sprite.enabled = isShow;
        }

        for (int i = 0; i < scoreSprite.Count; i++) {
            scoreSprite[i].enabled = isShow;
        }

        if(isShow && pos < scores.Length) {
            int svalue = scores[pos];
            int i = 0;
            for(; i < svalue && i < 3; i++) {
                scoreSprite[i].spriteName = "icon_star0";
            }

            for(; i < 3; i++) {
                scoreSprite[i].spriteName = "icon_star1";
            }
        }

    }

    /// <summary>
    /// Reveals the current slot in two steps: the arrow after `time`, then the head, tool and frame
    /// after another `time`. That totals 0.4 seconds, or none when `curfight` is 1. Without an
    /// arrow child only one wait happens. Stars are filled as in `SetEnemyInfo`, and finally the
    /// selection marker moves here.
    /// </summary>
    private IEnumerator SetEqualToEnemyInfo(Transform _enemy, int pos) {
        _enemy.GetComponent<BoxCollider>().enabled = true;
        Transform head = _enemy.FindChild("Head");
        Transform jiantou = _enemy.FindChild("jiantou");
        Transform kuang = _enemy.FindChild("kuang");
        Transform score = _enemy.FindChild("score");
        UISprite tool = _enemy.FindChild("tool").GetComponent<UISprite>();

        List<UISprite> scoreSprite = new List<UISprite>();
        scoreSprite.Add(score.FindChild("1").GetComponent<UISprite>());
        scoreSprite.Add(score.FindChild("2").GetComponent<UISprite>());
        scoreSprite.Add(score.FindChild("3").GetComponent<UISprite>());

        float time = 0.2f;

        if(curfight == 1) {
            time = 0;
        }

        if(jiantou != null) {
            yield return new WaitForSeconds(time);
            jiantou.GetComponent<UISprite>().enabled = true;
        }

        yield return new WaitForSeconds(time);
        if (head != null) {
            head.GetComponent<UISprite>().enabled = true;
            if(ChengID < 3) {
                tool.enabled = true;
            }

        }

        if (kuang != null) {
            UISprite sprite = kuang.GetComponent<UISprite>();
            sprite.enabled = true;
        }


        if(pos < scores.Length) {
            int svalue = scores[pos];
            int i = 0;
            while(i < svalue && i < 3) {
                scoreSprite[i].spriteName = "icon_star0";
                ++i;
            }

            while(i < 3) {
                scoreSprite[i].spriteName = "icon_star1";
                ++i;
            }
        }

        // Runs after the waits, so it overrides any marker placement made meanwhile by
        // SetCityInfo's default selection.
        _enemy.GetComponent<InnerCityClick>().set_choose();


    }

    /// <summary>
    /// Takes a 1-based enemy id and clamps it to 1..7, so out-of-range ids fall to 7. It stores the
    /// id in `ChooseID`, reads `levels[id - 1]` (id 3 reads `levels[2]`), and publishes the head
    /// sprite on the UI manager for other screens. It then sets the attack button state. The city's
    /// level list must hold at least that many entries.
    /// </summary>
    public void SetEnemyInfo(int _enemyId) {
        if(_enemyId < 1 || _enemyId > 7) { _enemyId = 7; }
        ChooseID = _enemyId;
        List<DuplicateInfo> levels = _System.dateBase.duplicate[ChengID];

        UISystemManager.uiManager.enemy_head = levels[_enemyId - 1].pointHead;
        this.Name.text = levels[_enemyId - 1].pointName;
        this.Des.text = levels[_enemyId - 1].pointDes;
        this.SetAttackType(_enemyId);
    }



    /// <summary>
    /// Enemies at or below `curfight` get btn_yellow0. Later enemies get btn_yellow1, and the
    /// collider on the attack sprite's parent is switched off. Nothing here turns that collider
    /// back on.
    /// </summary>
    private void SetAttackType(int _curfight) {
        if (_curfight <= curfight) {
            attack.spriteName = "btn_yellow0";
        }
        else {
            attack.spriteName = "btn_yellow1";
            attack.transform.parent.GetComponent<BoxCollider>().enabled = false;
        }
    }
    /// <summary>
    /// Runs before SetCityInfo. It hides two entries on the duplicate screen and removes the
    /// con_atk child when `conbattle_show` is false.
    /// </summary>
    void Awake() {
        UISystemManager.uiManager.duplicate.ShowHeroDungeonsEntry(false);
        UISystemManager.uiManager.duplicate.ShowHeroQuestEntry(false);
        if (!UISystemManager.uiManager.duplicate.conbattle_show) {
            transform.FindChild("con_atk").gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// A null or empty name shows the no-master sprite and localized text and starts the blinking
    /// background. Any other name is shown as given. Each empty-name call starts another blink
    /// coroutine.
    /// </summary>
    public void SetMaster(string name) {
        m_masterSprite.enabled = true;
        m_masterBg.enabled = true;
        m_masterCollider.enabled = true;
        if(name == null || name == string.Empty) {
            m_masterSprite.spriteName = "icon_no_master"; 
            m_masterLabel.text = MutliLanguage.GetText("duplicate_text_get_the_empty_city");
            StartCoroutine(MasterBlink());
        } else {
            m_masterSprite.spriteName = "icon_in_master";
            m_masterLabel.text = name;
        }
    }

    /// <summary>
    /// Alternates the background between the two sprites every 0.3 seconds by starting a new copy
    /// of itself after each wait. It stops only when Unity stops this component's coroutines.
    /// </summary>
    IEnumerator MasterBlink() {
        m_masterBlinkValue = m_masterBlinkValue % 2;
        string[] blinkSprite = {
            "btn_master0",
            "btn_master1"
        };
        m_masterBg.spriteName = blinkSprite[m_masterBlinkValue];
        yield return new WaitForSeconds(0.3f);
        m_masterBlinkValue++;
        StartCoroutine(MasterBlink());
    }

    public void OpenMasterInfo() {
        UIManager.CreateAssestUnique("UI/Duplicate/MasterInfo", string.Empty, transform, GameLayer.UI);
    }

    /// <summary>
    /// Type 1 shows the second hint text and any other type shows the first. The type is kept for
    /// ConfirmBoxOk, and the box is moved to the Tip layer so it draws above the panel.
    /// </summary>
    public void ShowConfirmBox(int type) {
        m_confirmBoxType = type;
        Transform confirmBox = UIManager.CreateAssestUnique("UI/Duplicate/MasterConfirmBox", string.Empty, transform, GameLayer.UI);
        string content = MutliLanguage.GetText("duplicate_text_give_up_challenge_hint_1");
        if(type == 1) {
            content = MutliLanguage.GetText("duplicate_text_give_up_challenge_hint_2");
        }
        confirmBox.FindChild("tips_1").GetComponent<UILabel>().text
            = content;
        UISystemManager.uiManager.setlayer(confirmBox, GameLayer.Tip);
    }

    /// <summary>
    /// Both branches send `Duplicate.ClickChengID` with `giveupOwn` set to true. Type 1 asks for
    /// master info again. Type 2 first tears down the shown role model, turns off the battle
    /// camera, sets the return screen and shows the loading UI, and only then sends the attack
    /// request.
    /// </summary>
    public void ConfirmBoxOk() {
        if(m_confirmBoxType == 1) {
            SFSObject _obj = new SFSObject();
            _obj.PutInt("mainId", Duplicate.ClickChengID);
            _obj.PutBool("giveupOwn", true);
            _System.netWorld.Sendqestion("Dungeons.getMasterInfo", _obj);
        } else if(m_confirmBoxType == 2) {
            _System.battle.showRole.DestroyShoeRoleMod();
            _System.Instance.SetBattleCamera(false);
            UISystemManager.uiManager.jump_ui = "fuben";
            UISystemManager.uiManager.GetLoadUI(UISystemManager.uiManager.transform, "Loading_atk", false);
            SFSObject _obj = new SFSObject();
            _obj.PutInt("mainId", Duplicate.ClickChengID);
            _obj.PutBool("giveupOwn", true);
            _System.netWorld.Sendqestion("Dungeons.attackMaster", _obj);
        }
    }

}
