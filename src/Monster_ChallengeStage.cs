/*
 * Shows a monster challenge stage from a server result: name, description, stage digits, model
 * texture, boss mark, a skip-battle toggle, and three difficulty tiers with drop lists. Static
 * fields carry choices between openings. chooseLevel and chooseSkipType are reapplied each time
 * setUI runs, SkipBatlle holds the current skip choice that StartBattle reads, and monsterBattleBg
 * records the model's background index. SetChooseLevel highlights one tier and fills rewardList
 * from that tier's array.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class Monster_ChallengeStage : MonoBehaviour
{
    [SerializeField]
    UISprite bossMark;
    [SerializeField]
    UILabel Monstername;
    [SerializeField]
    UILabel info;
    [SerializeField]
    UITexture mod;
    [SerializeField]
    Transform rewardList;
    [SerializeField]
    UISprite[] levelicon;

    [SerializeField]
    Transform stage;
    [SerializeField]
    Transform out_battle;
    [SerializeField]
    UISprite[] roundicon;

    [SerializeField]
    UISprite gou;


    /// <summary>
    /// 跳過戰鬥
    /// </summary>
    public static bool SkipBatlle;

    bool canSkipBattle;
    public static bool chooseSkipType = true;
    public static int chooseLevel = 1;
    ISFSArray rewardlist1;
    ISFSArray rewardlist2;
    ISFSArray rewardlist3;
    public static int monsterBattleBg = -1;
    void Awake()
    {
        out_battle.gameObject.SetActiveRecursively(false);
        // The layout follows the language flag. One mode shows the first two round icons, and the
        // other shows the third icon and moves the stage number.
        if (_System.LanguageNomalType)
        {
            roundicon[0].enabled = true;
            roundicon[1].enabled = true;
        }
        else
        {
            roundicon[2].enabled = true;
            stage.localPosition = new Vector3(206f, 197f, 0);
        }
    }
    public void setUI(ISFSObject result)
    {
        Monstername.text = "[dd23ff]" + result.GetUtfString("name");//name
        info.text = result.GetUtfString("desc");//內容說明
        int lv = result.GetInt("level");
        Set_stage(lv);
        string modname = result.GetUtfString("show");
        // Maps the model name to a background index from 0 to 4. Any other name leaves
        // monsterBattleBg at its previous value.
        switch (modname)
        {
            case "HUILANG":
                monsterBattleBg = 0;
                break;
            case "GUANGLANG":
                monsterBattleBg = 1;
                break;
            case "ANLANG":
                monsterBattleBg = 2;
                break;
            case "BINGLANG":
                monsterBattleBg = 3;
                break;
            case "HUOLANG":
                monsterBattleBg = 4;
                break;
        }
        // The same name also selects the texture under "UI/Monster_Challenge/" in Resources.
        mod.material.mainTexture = Resources.Load("UI/Monster_Challenge/" + modname) as Texture2D;
        mod.enabled = true;
        //決定模型動畫
        TweenPosition tp = mod.GetComponent<TweenPosition>();
        // A boss shown while SkipBatlle is already set and the model tween is idle gets a static
        // mark. Otherwise the mark starts as transparent red, and its color and scale tweens play.
        if (result.GetBool("isBoss"))
        {
            if (SkipBatlle && !tp.enabled)
            {
                bossMark.MakePixelPerfect();
                bossMark.enabled = true;
            }
            else
            {
                bossMark.color = new Color32(255, 0, 0, 0);
                bossMark.enabled = true;
                bossMark.GetComponent<TweenColor>().enabled = true;
                bossMark.GetComponent<TweenScale>().enabled = true;
            }
        }
        else
            bossMark.enabled = false;
        Debug.LogWarning(result.ContainsKey("jumpAvailable")+ "__" + result.GetBool("jumpAvailable"));
        // When skipping is offered, the checkmark and SkipBatlle follow chooseSkipType. Otherwise
        // the toggle is hidden and SkipBatlle is cleared.
        canSkipBattle = result.GetBool("jumpAvailable");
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
        // 第一層
        rewardlist1 = result.GetSFSArray("dropdown1");
        // 第二層
        rewardlist2 = result.GetSFSArray("dropdown2");
        // 第三層
        rewardlist3 = result.GetSFSArray("dropdown3");
        // Reapplies the last chosen tier, so the three tier arrays must be read before this call.
        SetChooseLevel(chooseLevel);
    }
    /// <summary>
    /// Splits num into hundreds, tens and units, so 123 sets num1, num2 and num3 to "num1", "num2"
    /// and "num3". A zero hundreds or tens digit leaves that sprite as it was, so 7 sets only num3
    /// to "num7".
    /// </summary>
    void Set_stage(int num)
    {
        if(num / 100 >0)
        {
            stage.FindChild("num1").GetComponent<UISprite>().spriteName = "num" + num / 100;
        }
        if(num % 100 / 10> 0)
        {
            stage.FindChild("num2").GetComponent<UISprite>().spriteName = "num" + num % 100 / 10;
        }
        if(num % 10 > -1)
        {
            stage.FindChild("num3").GetComponent<UISprite>().spriteName = "num" + num % 10;
        }
    }
    /// <summary>
    ///初始
    /// </summary>
    void SetChooseReward(int choosenum)
    {
        ISFSArray rewardAry;
        // Choices 1 and 2 pick their tiers, and any other value, including 3, uses dropdown3.
        switch (choosenum)
        {
            case 1:
                rewardAry = rewardlist1;
                break;
            case 2:
                rewardAry = rewardlist2;
                break;
            default:
                rewardAry = rewardlist3;
                break;
        }
        int size = rewardAry.Count;
        // rewardList needs at least as many children as the tier has rewards; extra children are
        // hidden.
        for (int i = 0; i < size; i++)
        {
            Transform _child = rewardList.GetChild(i);
            UISprite icon = _child.FindChild("icon").GetComponent<UISprite>();
            ISFSObject reward = rewardAry.GetSFSObject(i);
            Tools tool = _System.dateBase.toolinfo[reward.GetUtfString("toolIndexName")];
            icon.spriteName = tool.tu_name;
            UILabel name = _child.FindChild("name").GetComponent<UILabel>();
            UILabel count = _child.FindChild("count").GetComponent<UILabel>();
            count.text = "" + reward.GetInt("count");
            name.text = _System.pubElemt.GetQuali_Color(tool.quality) + tool.name;
            UISystemManager.uiManager.set_enable(rewardList.GetChild(i),true,true);
        }
        // Hides the slots beyond the tier's reward count.
        for (int i = size; i < rewardList.childCount; i++)
        {
            UISystemManager.uiManager.set_enable(rewardList.GetChild(i),false,true);
        }
        // Places the list under the chosen tier: x is the icon's parent x plus that parent's
        // parent x, while y and z are fixed. choosenum is 1-based, so it must be 1 to 3.
        rewardList.localPosition = new Vector3(levelicon[choosenum-1].transform.parent.localPosition.x+levelicon[choosenum-1].transform.parent.parent.localPosition.x, -119f,-2f);
    }
    public void SetChooseLevel(int num)
    {
        chooseLevel = num;
        // Dims all three tiers with the "an" sprite and stops their pulse before highlighting one.
        // For example, num 2 sets levelicon[1] to "level1" and enables its parent's TweenScale.
        for (int i = 0; i < 3; i++)
        {
            levelicon[i].spriteName = "level" + i + "an";
            Transform _parent = levelicon[i].transform.parent;
            _parent.GetComponent<TweenScale>().enabled = false;
            _parent.localScale = Vector3.one;
        }
        levelicon[num - 1].spriteName = "level" + (num - 1);
        levelicon[num - 1].transform.parent.GetComponent<TweenScale>().enabled = true;
        SetChooseReward(num);
    }

    public void StartBattle()
    {
        if (chooseLevel < 1)
        {
            UISystemManager.uiManager.Load_Tx_Warming("請先選擇一個挑戰難度", 2);
            return;
        }
        SFSObject q = new SFSObject();
        string sendkey = "HeroQuest.challenge";
        // Both requests send the tier as "type" and differ only in the command name, and
        // SkipBatlle picks the one without a fight record.
        if (SkipBatlle)
        {
            sendkey = "BeastQuest.challengeWithoutFightRecord";
            q.PutInt("type", chooseLevel);
            _System.netWorld.Sendqestion(sendkey, q, false);
        }
        else
        {
            sendkey = "BeastQuest.challenge";
            q.PutInt("type", chooseLevel);
            _System.netWorld.Sendqestion(sendkey, q, false);
        }
    }

}
