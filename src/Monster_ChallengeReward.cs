/*
 * Runs a challenge reward pick as a state sequence held in startEffType. setUI fills the slots
 * from the server result and marks the target slot. StartRewardEff (0 to 1) hides the list and
 * shuffles the slots, FinishEff (1 to 2) allows picking, and ChooseReward (2 to 3) swaps the
 * clicked slot with the target so the target reward appears where the player clicked, then
 * requests the reward. GetReward handles the reply, and CloseUI picks the next page request.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

public class Monster_ChallengeReward : MonoBehaviour
{
    [SerializeField]
    GameObject rewardList;
    [SerializeField]
    Transform[] rewardListChild;
    [SerializeField]
    GameObject rewardEff;
    [SerializeField]
    GameObject effbtn;
    [SerializeField]
    Transform conBtn;
    [SerializeField]
    UISlicedSprite light;
    [SerializeField]
    UISlicedSprite[] LightPos;

    /// <summary>
    /// The states are 0 idle, 1 shuffled, 2 waiting for a pick and 3 picked. Each public step
    /// checks this value, so repeated or out-of-order calls do nothing.
    /// </summary>
    int startEffType;
    Reward[] rewards;
    struct Reward
    {
        public int num;
        public string name;
        public string icon;
    }
    int target;
    Transform targetp;
    public bool getreward;
    void Awake()
    {
        rewardEff.SetActiveRecursively(false);
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void setUI(ISFSObject result)
    {
        // target indexes rewardListChild in its order before any shuffle.
        target = result.GetInt("target");
        Debug.Log(target);
        ISFSArray rs = result.GetSFSArray("rewards");

        Debug.Log(rs.Count);
        rewards = new Reward[rs.Count];

        // Each toolIndexName must exist in toolinfo, and the display name gets the quality color
        // prefix.
        for (int i = 0; i < rewards.Length; i++)
        {
            ISFSObject re = rs.GetSFSObject(i);
            Tools _tool = _System.dateBase.toolinfo[re.GetUtfString("toolIndexName")];
            rewards[i].name = _System.pubElemt.GetQuali_Color(_tool.quality) + _tool.name;
            rewards[i].icon = _tool.tu_name;
            rewards[i].num = re.GetInt("count");
        }
        // rewardListChild needs at least as many slots as there are rewards.
        for (int i = 0; i < rewards.Length; i++)
        {
            Transform child = rewardListChild[i];
            Reward _reward = rewards[i];
            child.FindChild("Label").GetComponent<UILabel>().text = _reward.name + "[-]x" + _reward.num;
            child.FindChild("item").FindChild("item").GetComponent<UISprite>().spriteName = _reward.icon;
        }
        // The Transform is kept rather than the index, so it still identifies the winning slot
        // after StartRewardEff reorders the array.
        targetp = rewardListChild[target];
        Debug.Log(targetp.name);
    }
    public void StartRewardEff()
    {
        if (startEffType != 0)
        {
            return;
        }
        startEffType = 1;
        rewardList.SetActiveRecursively(false);
        // Four slots are assumed here and in the shuffle below.
        for (int i = 0; i < 4; i++)
        {
            if (rewardListChild[i] != targetp)
            {
                UISystemManager.uiManager.set_enable(rewardListChild[i], false, true);
            }
        }
        effbtn.SetActiveRecursively(false);
        rewardEff.SetActiveRecursively(true);
        // Builds a random ordering of 0 to 3 by drawing until each index appears once, and a draw
        // already in array[0..ri-1] is retried. For example, draws 2, 2, 0, 3, 0, 1 give 2_0_3_1.
        // The loop ends once array[3] is filled.
        int[] array = new int[] { -1, -1, -1, -1 };
        Debug.Log(array);
        int ri = 0;
        while (array[3] == -1)
        {
            int num = Random.Range(0, 4);
            if (num == 4)
                num = 3;
            if (ri > 0)
            {
                bool isAdd = false;
                for (int i = 0; i < ri; i++)
                {
                    if (array[i] == num)
                    {
                        isAdd = true;
                        break;
                    }
                }
                if (!isAdd)
                    array[ri] = num;
                else
                    continue;
            }
            else
                array[ri] = num;
            ri++;
        }
        Debug.Log(array[0] + "_" + array[1] + "_" + array[2] + "_" + array[3]);
        Transform[] rewardListChild_OK = new Transform[4];
        // Slots are placed 240 units apart in shuffled order, so slot array[i] moves to x = 240*i.
        // With 2_0_3_1, slot 2 sits at 0 and slot 1 at 720. The array is then replaced so that
        // index i matches position i.
        for (int i = 0; i < 4; i++)
        {
            rewardListChild_OK[i] = rewardListChild[array[i]];
            rewardListChild_OK[i].localPosition = new Vector3(240 * i, 0, -1);
        }
        rewardListChild = rewardListChild_OK;
    }
    public void FinishEff()
    {
        if (startEffType != 1)
            return;
        startEffType = 2;
    }
    IEnumerator Setlight(int num)
    {
        yield return new WaitForSeconds(0.6f);
        LightPos[num].enabled = true;
        UISystemManager.uiManager.set_enable(conBtn, true, true);
    }
    public void ChooseReward(int num)
    {
        if (startEffType != 2)
            return;
        startEffType = 3;
        // num is a position after the shuffle, so swapping local positions puts targetp where the
        // player clicked.
        if (rewardListChild[num] != targetp)
        {
            Vector3 me = rewardListChild[num].localPosition;
            rewardListChild[num].localPosition = targetp.localPosition;
            targetp.localPosition = me;
        }
        // A new TweenScale is added on each pick. The target flips open horizontally from x scale
        // 0 after a 0.3 s delay, and Setlight lights LightPos[num] and enables conBtn 0.6 s later.
        TweenScale ts = targetp.gameObject.AddComponent<TweenScale>();
        ts.delay = 0.3f;
        ts.duration = 0.3f;
        targetp.localScale = new Vector3(0, 1, 1);
        ts.from = new Vector3(0, 1, 1);
        ts.to = new Vector3(1, 1, 1);
        StartCoroutine(Setlight(num));

        // The effect card at position num shrinks horizontally from 205 to 0 over 0.3 s.
        ts = rewardEff.transform.GetChild(num).gameObject.AddComponent<TweenScale>();
        ts.duration = 0.3f;
        ts.to = new Vector3(0, 279, 1);
        ts.from = new Vector3(205, 279, 1);

        rewardList.SetActiveRecursively(true);
        _System.netWorld.SendQuestionScenceInfo("BeastQuest.getReward", false, true);
    }
    public void GetReward()
    {
        _System.music_manager.Play_effect(music_name.goodthing, 1,music_name.none);
        getreward = true;
        string str = MutliLanguage.GetText("Monster_Challenge_Warmming1");
        UISystemManager.uiManager.Load_Tx_Warming(str, 1);
    }
    public void CloseUI()
    {
        // The follow-up request depends on whether GetReward has run.
        if (!getreward)
        {
            _System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage", true, true);

        }
        else
        {
            _System.netWorld.SendQuestionScenceInfo("BeastQuest.getMainData", false, true);
        }
    }
}
