/*
 * Turns clicks on task list entries and on the go-to button into actions. OnClick picks a branch
 * from the first four characters of the clicked object's name. A task entry shows its own task in
 * the shared task panel, using the id stored by SetId. The go-to button reads the target key of
 * the panel's current task and hands it to lets_go. lets_go maps each known key either to a local
 * screen jump or to a named server request; an empty or unlisted key does nothing.
 */
using UnityEngine;

public class TaskClick : MonoBehaviour {
    /// <summary>
    /// Stays -1 until SetId runs; OnClick compares it with the id the task panel currently shows.
    /// </summary>
    private int id = -1;
    private int kong;
    public DayTaskManager d_m;

    /// <summary>
    /// Stores the task this entry stands for, which a "task" click later passes to SetTaskInfo.
    /// </summary>
    public void SetId(int _id)
    {
        id = _id;
    }

    public int GetId()
    {
        return id;
    }

    /// <summary>
    /// 点击事件.
    /// </summary>
    public void OnClick() {
        string name = transform.name;
        // Only the prefix decides the branch, so every object named "task…" or "goon…" routes the
        // same way. A name shorter than four characters makes Substring throw
        // ArgumentOutOfRangeException.
        name = name.Substring(0, 4);
        switch (name) {

            case "task":
                // Clicking the entry whose task the panel already shows returns early, so the
                // panel is not filled again for the same task.
                if (id == UISystemManager.uiManager.taskUI.taskid) {
                    return;
                }
                UISystemManager.uiManager.taskUI.SetTaskInfo(id);
                break;

            case "goon":
                //点去完成button
                string _goon_amt = UISystemManager.uiManager.taskUI.amt;
                // The key is read from the task panel rather than from this object, so the button
                // acts on whichever task the panel last showed.
                lets_go(_goon_amt);
                break;
        }
    }


    private void lets_go(string amt) {
        // Logs the key before matching, so an unlisted key that silently does nothing can still be
        // seen in the log.
        Debug.Log(amt);
        // Matching is exact and case-sensitive, and no default case exists.
        switch (amt) {
            case "":
                break;
            case "target_palace_main":
                // Every screen jump in this switch passes jump_from.None as its origin.
                UISystemManager.uiManager.jump_to_ui(jump_type.GD_FL, jump_from.None);
                break;

            case "target_palace_hero":
                UISystemManager.uiManager.jump_to_ui(jump_type.GD_WJ, jump_from.None);
                break;

            case "target_palace_formation":
                UISystemManager.uiManager.jump_to_ui(jump_type.GD_BZ, jump_from.None);
                break;

            case "target_dungeons_main":
                string _cmd_dungeon = "Dungeons.getDungeonsPage";
                // Instead of jumping locally, some targets send a named server command through
                // SendQuestionScenceInfo, with both flags true in each such case.
                _System.netWorld.SendQuestionScenceInfo(_cmd_dungeon, true, true);
                break;

            case "target_blacksmith_main":
                UISystemManager.uiManager.jump_to_ui(jump_type.SBF_QH, jump_from.None);
                break;

            case "target_blacksmith_castmetal":
                //铸造
                UISystemManager.uiManager.jump_to_ui(jump_type.SBF_ZZ, jump_from.None);
                break;

            case "target_blacksmith_compoundjade":
                //合成玉石
                UISystemManager.uiManager.jump_to_ui(jump_type.YST_HC, jump_from.None);
                break;

            case "target_blacksmith_mountjade":
                //镶嵌玉石
                UISystemManager.uiManager.jump_to_ui(jump_type.YST_XQ, jump_from.None);
                break;

            case "target_relay_main":
                string _cmd_Relay = "Relay.showCaravan";
                _System.netWorld.SendQuestionScenceInfo(_cmd_Relay, true, true);
                break;

            case "target_relay_receive":
                //接待
                UISystemManager.uiManager.jump_to_ui(jump_type.YZ_JD, jump_from.None);
                break;

            case "target_challenge_main":
                string cmd_challenge = "Challenge.getChallengeRanking";
                _System.netWorld.SendQuestionScenceInfo(cmd_challenge, true, true);
                break;

            case "target_hero_main":
                string cmd_hero = "Hero.getRecruitHeroList";
                _System.netWorld.SendQuestionScenceInfo(cmd_hero, true, true);
                // The hall it opens shows the recruit page (tab 1), which the reply fills.
                UISystemManager.uiManager.djtUI.GetComponent<TabManager_h>().set_first(1);
                // Unlike the other request cases, this one also loads the Choose_general_UI screen
                // under the hall's transform right away, after setting its first tab.
                UISystemManager.uiManager.GetLoadUI("DJT", UISystemManager.uiManager.djtUI.transform, "Choose_general_UI", false);
                UISystemManager.uiManager.djtUI.DeleteObject();
                break;

            case "target_hero_lianhun":
                //炼魂
                UISystemManager.uiManager.jump_to_ui(jump_type.DJT_LH, jump_from.None);
                break;

            case "target_hero_heritage":
                //传承
                UISystemManager.uiManager.jump_to_ui(jump_type.DJT_CC, jump_from.None);
                break;

            case "target_legion_main":
                string cmd_legion = "Legion.isInLegion";
                _System.netWorld.SendQuestionScenceInfo(cmd_legion, true, true);
                break;

            case "target_friend_main":
                string cmd_friend = "Friend.getFriendList";
                _System.netWorld.SendQuestionScenceInfo(cmd_friend, true, true);
                break;

            case "target_xunbao_main":
                string _cmd_xunbao = "XunBao.showXunbao";
                _System.netWorld.SendQuestionScenceInfo(_cmd_xunbao, true, true);
                break;

            case "target_replay_smart_earn":
                //智能赚取
                string _cmd = "Relay.showCaravan";
                _System.netWorld.SendQuestionScenceInfo(_cmd, true, true);
                break;

            case "target_daily_activity":
                // The daily activity target jumps to the TASK screen rather than sending a
                // request.
                UISystemManager.uiManager.jump_to_ui(jump_type.TASK, jump_from.None);
                break;

            case "target_lucky_tree":
                //招财树
                UISystemManager.uiManager.jump_to_ui(jump_type.ZCS, jump_from.None);
                break;

            case "target_worldBoss_intro"://世界boss
                UISystemManager.uiManager.jump_to_ui(jump_type.ATV_WBOSS , jump_from.None);
                break;

            case "target_jade_intro"://玉石详情
                // Jumps to the same screen as target_blacksmith_mountjade.
                UISystemManager.uiManager.jump_to_ui(jump_type.YST_XQ, jump_from.None);
                break;

            case "target_hero_peiyang":
                //佣兵培养
                UISystemManager.uiManager.jump_to_ui(jump_type.DJT_PY, jump_from.None);
                break;

            case "target_blacksmith_fengmo":
                //锻造封魔
                UISystemManager.uiManager.jump_to_ui(jump_type.SBF_FM, jump_from.None);
                break;

            case "target_yst_dakong":
                //玉石打孔
                UISystemManager.uiManager.jump_to_ui(jump_type.YST_DK, jump_from.None);
                break;

            case "target_taskActivite_lottery":
                //黄道六星
                UISystemManager.uiManager.jump_to_ui(jump_type.HYD, jump_from.None);
                break;

            case "target_palace_constellation":
                //观斗星象
                UISystemManager.uiManager.jump_to_ui(jump_type.GD_XX, jump_from.None);
                break;

            case "target_searchhero_findhero":
                //寻将法阵
                UISystemManager.uiManager.jump_to_ui(jump_type.XJ_XJ, jump_from.None);
                break;

            case "target_searchhero_evolution":
                //精元化魂
                UISystemManager.uiManager.jump_to_ui(jump_type.XJ_SJ, jump_from.None);
                break;

            case "target_searchhero_combain":
                //玄机合魂
                UISystemManager.uiManager.jump_to_ui(jump_type.XJ_HH, jump_from.None);
                break;
        }
    }

}
