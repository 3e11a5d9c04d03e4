/*
 * Drives the elite challenge stage screen. Set_ui fills it from a server reply: stage number,
 * description, hero formation, the enemy choices with their rewards, skip availability and a
 * new-hero badge. It then re-selects the last chosen enemy. The statics choose_type, choose_num,
 * SkipBatlle and chooseSkipType are shared with Elite_ChallengeClick, which reads them when
 * sending a fight. SetBuzhen builds the formation window from heroBuZhen and the chosen enemy's
 * formation, so Set_ui and Set_choose must run first; SendSaveBuzhen reads the slot ids back from
 * that window and sends them.
 */
using LitJson;
using UnityEngine;
using Sfs2X.Entities.Data;

public class Elite_ChallengeStage : MonoBehaviour
{
    /// <summary>
    /// chooseSkipType keeps the player's skip preference across visits. SkipBatlle is the value
    /// actually used for the next fight.
    /// </summary>
    public static bool chooseSkipType = true;
    /// <summary>
    /// choose_num is the 0-based index of the selected enemy and persists between visits.
    /// choose_type is that index plus one, and 0 before any choice.
    /// </summary>
    public static int choose_num = 1;
    [SerializeField]
     Transform stage;
    [SerializeField]
     UILabel info;
    [SerializeField]
     Transform []Heros;
    [SerializeField]
    UILabel reward;
    [SerializeField]
    Transform out_battle;
    [SerializeField]
    UISprite gou;
    [SerializeField]
    UISprite isNewHero;
    [SerializeField]
    UISprite[] roundicon;
    bool canSkipBattle;
    public static int choose_type;
    public static bool SkipBatlle;
    int[] heroBuZhen;
    int[][] monsterBuZhen;
    int[] chooseMBuZhen;
    bool newHero;

    void Awake()
    {
        // Which round icons show depends on the language mode; the other mode also moves the stage
        // number.
        if (_System.LanguageNomalType)
        {
            roundicon[0].enabled = true;
            roundicon[1].enabled = true;
        }
        else
        {
            roundicon[2].enabled = true;
            stage.localPosition = new Vector3(25.5f, 194.41f, 0);
        }
    }

	void Update ()
    {
	}
    public void Set_ui(ISFSObject result)
    {
        int all=result.GetInt("currentLevel");
        Set_stage(all);
        string str=result.GetUtfString("desc");
        heroBuZhen=result.GetIntArray("formation");

        info.text= str;
        ISFSObject enemylist = result.GetSFSObject("enemyList");
        int num = enemylist.Size();
        canSkipBattle = result.GetBool("jumpAvailable");
        // Skipping is offered only when the server allows it. Otherwise SkipBatlle is forced to
        // false, while the saved preference in chooseSkipType stays unchanged.
        if (canSkipBattle)
        {
            out_battle.gameObject.SetActiveRecursively(true);
            if (chooseSkipType)
            {
                SkipBatlle = true;
                gou.enabled = true;
            }
            else
            {
                SkipBatlle = false;
                gou.enabled = false;
            }
        }
        else
        {
            out_battle.gameObject.SetActiveRecursively(false);
            SkipBatlle = false;
        }
        newHero=result.GetBool("newHero");
        if(newHero)
        {
            isNewHero.enabled=true;
            isNewHero.GetComponent<TweenScale>().enabled=true;
        }
        else
        {
            isNewHero.enabled=false;
            isNewHero.GetComponent<TweenScale>().enabled=false;
        }
        // There is one formation array per enemy, and Heros needs at least as many entries as the
        // reply has enemies.
        monsterBuZhen=new int[num][];
        for(int i =0;i<num;i++)
        {

            // Enemies are keyed by strings starting at "1", while Heros and monsterBuZhen are
            // 0-based.
            ISFSObject obj = enemylist.GetSFSObject((i + 1).ToString());
            
            Transform heroinfor = Heros[i];
            UITexture item = heroinfor.FindChild("mod").GetComponent<UITexture>();
            item.material.mainTexture = Resources.Load( "General_show/"+obj.GetUtfString("head").ToString()) as Texture2D;
            item.enabled = true;
            heroinfor.FindChild("num").GetComponent<UILabel>().text = obj.GetInt("monsterCount").ToString();
            monsterBuZhen[i] = obj.GetIntArray("formation");
            
            ISFSArray tools = obj.GetSFSArray("rewards");


            int int2= tools.Count;
            
            // Rewards beyond the available item slots are dropped with a warning.
            for (int k = 0; k < int2; k++)
            {
                Transform tl = heroinfor.FindChild("item").FindChild("item" + k);
                if (tl == null)
                {
                    Debug.LogWarning("cant find item" + k);
                    break;
                }
                ISFSObject objt = tools.GetSFSObject(k);
                Tools to = _System.dateBase.toolinfo[objt.GetUtfString("toolIndexName")];
                tl.FindChild("icon").GetComponent<UISprite>().spriteName = to.tu_name;
                tl.FindChild("Label").GetComponent<UILabel>().text = objt.GetInt("toolCount").ToString();

                UISystemManager.uiManager.set_enable(tl, true, true);
            }
        }
        // Clicking the stored choice runs the same path as a player click: it selects the enemy
        // and sets choose_type. This works only if that entry carries an Elite_ChallengeClick and
        // is named Hero1, Hero2 or Hero3.
        Heros[choose_num].GetComponent<Elite_ChallengeClick>().OnClick();

    }

    /// <summary>
    /// Shows a number as up to three digit sprites; for example, 127 sets num1, num2 and num7. A
    /// zero hundreds or tens digit leaves that sprite as it was, while the units test passes for
    /// any non-negative number.
    /// </summary>
    void Set_stage(int num)
    {
        if ((num / 100) > 0)
        {
            stage.FindChild("num1").GetComponent<UISprite>().spriteName = "num" + (num/ 100).ToString();
        }
        if ((num %100/10) >0)
        {
            stage.FindChild("num2").GetComponent<UISprite>().spriteName = "num" + ((num % 100) / 10).ToString();
        }
        if (num%10 >-1)
        {
            stage.FindChild("num3").GetComponent<UISprite>().spriteName = "num" + (num%10).ToString();
        }

    }
    public void Set_choose(int num)
    {
        choose_num = num;
        chooseMBuZhen=monsterBuZhen[num];
        // All three entries are reset before the chosen one's pulse is enabled, so only one enemy
        // animates at a time.
        for (int i = 0; i < 3; i++)
        {
            Heros[i].GetComponent<TweenScale>().enabled = false;
            Heros[i].localScale = Vector3.one;
        }

        choose_type = num + 1;
        Heros[num].GetComponent<TweenScale>().enabled = true;
    }

    public void SetBuzhen()
    {
        // The window is created under this transform, where SendSaveBuzhen later finds it by the
        // name elitebuzhen.
        Transform buzhen = UIManager.CreateAssestUnique("UI/Elite_Challenge/elitebuzhen", "elitebuzhen", transform, GameLayer.UI);
        Transform herohead=buzhen.FindChild("herohead");

        int length=heroBuZhen.Length;
        bool boss=false;
        if(newHero)
        {
            isNewHero.enabled=false;
            isNewHero.GetComponent<TweenScale>().enabled=false;
        }
       for(int i=0;i<length;i++)
       {

           int number=heroBuZhen[i];
           Debug.Log(number);
            Transform join1 = herohead.FindChild(i.ToString());
            join1.GetComponent<Elite_ChallengeDrag>().numid=number;
            // numid is written even for -1, so empty slots stay empty in the drag logic and in the
            // saved formation.
            if (number == -1)
                continue;
            Debug.Log(number);
            boss=false;
            // Ids above 10000 carry a 10000 offset that marks the entry highlighted by the
            // animated join marker. For example, 10105 shows role 105 with the marker, and because
            // 105 is above 100 its head name gets the "ex" suffix.
            if (number > 10000)
            {

                boss=true;
                number-=10000;
                Transform join = buzhen.FindChild("join");
                join.localPosition = herohead.localPosition + join1.localPosition + new Vector3(0f, 0f, -1f);
                join.GetComponent<UISprite>().enabled = true;
                join.GetComponent<TweenScale>().enabled = true;
                join.GetComponent<TweenColor>().enabled = true;
            }
            UISprite ui = join1.GetComponent<UISprite>();
            // Id 0 shows the player's own avatar head instead of a roleInfo entry.
            if (number == 0)
            {                
                CMainData tmpMain=_System.gamedate.GetMainDate();
                ui.spriteName=_System.pubElemt.GetHeadName(tmpMain.avataId);
            }
            else
            {
            Debug.LogWarning(number);
            RoleInfo roleinfo=_System.dateBase.roleInfo[number];
            string strname = roleinfo.headName;
            if (boss&&number>100)
                    strname += "ex";
            ui.spriteName = strname;
            }
            ui.enabled = true;
        }
        // chooseMBuZhen stays null until Set_choose has run.
        length = chooseMBuZhen.Length;
        herohead = buzhen.FindChild("monsterhead");
        for (int i = 0; i < length; i++)
        {
            int number = chooseMBuZhen[i];
            Debug.Log(number);
            if (number == -1)
                continue;
            UISprite ui = herohead.FindChild(i.ToString()).GetComponent<UISprite>();
            MonsterInfo m = _System.dateBase.monster[number];
            ui.spriteName = m.head;
            ui.enabled = true;
        }

    }

    public void SendSaveBuzhen()
    {
        // Slot ids are read in child-name order from 0 to count-1, so each child of herohead must
        // be named by its index.
        Transform buzhenfile = transform.FindChild("elitebuzhen").FindChild("herohead");
        if (buzhenfile != null)
        {
            int[] roleid;
            int count = buzhenfile.childCount;

            roleid = new int[count];
            for (int i = 0; i < count; i++)
            {
                roleid[i] = buzhenfile.FindChild(i.ToString()).GetComponent<Elite_ChallengeDrag>().numid;
            }

            SFSObject sfs = new SFSObject();
            sfs.PutIntArray("formation", roleid);

            _System.netWorld.Sendqestion("EliteQuest.setFormation", sfs, false);
        }
    }

    /// <summary>
    /// Replaces the hero formation used by the next SetBuzhen.
    /// </summary>
    public void SetHeroBuzhen(int[] arry)
    {
        heroBuZhen=arry;
    }
}
