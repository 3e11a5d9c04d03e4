/*
 * Shows one step of a guided tutorial overlay. After a half-second delay it reads the current task
 * id and step number from UISystemManager.uiManager and picks, for that pair, an arrow position, a
 * hint text, a clickable button rectangle and the side the hint faces. Shared code then applies
 * that layout to the arrow, its text background and the button, and only at the very end switches
 * on the arrow background sprite and the button collider. set_battle_x places a second collider,
 * battle_x, for a fixed set of step numbers. clear_seting switches the text, sprite and both
 * colliders back off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Lives on the tutorial overlay object. Every public Transform and the label are scene references,
/// and set_pos dereferences them without checks, so any step that touches an unassigned one throws
/// inside the coroutine.
/// </summary>
public class freshman_instrustion : MonoBehaviour
{

    /// <summary>
    /// Moved to the per-step target position on every shown step; its rotation and sprite are never
    /// changed here.
    /// </summary>
    public Transform arrow;
    /// <summary>
    /// Holds the hint text background. Its width is recomputed from the label's text on every step.
    /// Its UISlicedSprite is the visibility switch for the whole hint, enabled at the end of
    /// set_pos and disabled by clear_seting. Its TweenPosition target x is flipped with the facing
    /// side.
    /// </summary>
    public Transform arrow_bg;
    /// <summary>
    /// Mirrored horizontally by a -1 x scale when face is true, and moved to the matching side of
    /// the arrow at plus or minus 21.5 units.
    /// </summary>
    public Transform tx_bg;
    /// <summary>
    /// Hint label. Its text is set inside each step case before the shared layout code, because the
    /// arrow background width is derived from relativeSize after the text changes.
    /// </summary>
    public UILabel tx;
    /// <summary>
    /// Only touched by steps 78 and 79 of task 20008. Step 78 narrows and shifts it, and step 79
    /// puts back the full 960 by 640 size at the origin.
    /// </summary>
    public Transform bg;
    /// <summary>
    /// Clickable region for the step. Its local position and scale come from b_pos and scal, and
    /// its BoxCollider is enabled only after both are applied.
    /// </summary>
    public Transform button;
    /// <summary>
    /// Separate collider placed by set_battle_x at a step-specific position. Its collider is
    /// enabled there and disabled only by clear_seting.
    /// </summary>
    public Transform battle_x;
    public Transform hand_instruction;
    /// <summary>
    /// Hand sprite whose UISprite and TweenPosition are switched on in step 78 and off in step 79.
    /// No other step changes it, so it stays visible until step 79 runs on this object.
    /// </summary>
    public Transform hand_instruction_sp;

    public float click_wait;


    static Dictionary<string, int> abt;
    /// <summary>
    /// Starts the layout coroutine as soon as the object is awakened. The step number is read here,
    /// at Awake time, while the task id is read later inside the coroutine after its delay.
    /// </summary>
    void Awake()
    {
        StartCoroutine(set_pos(UISystemManager.uiManager.tips_step));
    }
    /// <summary>
    /// Puts the overlay on the Tip layer. This runs before the coroutine's half-second wait ends,
    /// so the layer is already set when the arrow first appears.
    /// </summary>
    void Start()
    {
        UISystemManager.uiManager.setlayer(transform, GameLayer.Tip);
    }
    /// <summary>
    /// Chooses a layout for (taskid, step) and applies it. Each task id owns a consecutive block of
    /// step numbers plus, for some tasks, one or more steps numbered 150 to 155. A step that does
    /// not belong to the current task leaves pos, scal and b_pos at zero. The shared code then
    /// still runs, placing the arrow at the origin with a zero-size button, keeping the previous
    /// text and facing side. An unknown task id ends the coroutine before anything is shown or
    /// enabled.
    /// </summary>
    public IEnumerator set_pos(int step)
    {
        // WaitForSeconds runs on scaled time, so a Time.timeScale of zero stalls the hint
        // indefinitely. The task id is read after this wait, so a change to it during the wait is
        // picked up, but a change to tips_step is not.
        yield return new WaitForSeconds(0.5f);
        string taskid = UISystemManager.uiManager.taskid;
        // All three start as zero vectors. This is what an unmatched step number falls through
        // with.
        Vector3 pos = new Vector3(), scal = new Vector3(), b_pos = new Vector3();
        // Exact, case-sensitive string comparison. Any other id, including null, goes to the
        // default branch and shows nothing.
        switch (taskid)
        {
            // Task 20001 covers steps 8 to 12.
            case "20001":
                #region 20001
                switch (step)
                {
                    // The task-view step at arrow (-273, -160), with a 120 by 120 button at (-416,
                    // -164) and face true, opens every task. It reappears unchanged as steps 13,
                    // 20, 30, 51, 57, 66, 74, 83, 90, 99, 108 and 116.
                    case 8:
                        pos = new Vector3(-273f, -160f, 0);
                        scal = new Vector3(120f, 120f);
                        b_pos = new Vector3(-416f, -164f, -1);
                        tx.text = "點擊查看\n任務";
                        // In most cases face is true when the button's x is less than the arrow's
                        // x, as here with -416 against -273, and false when it is greater. A new
                        // step should keep that pairing so the mirrored text background sits on
                        // the button's side.
                        face = true;
                        break;
                    // Close-button layout at arrow (260, 270) with a 100 by 100 button at (427,
                    // 270). Steps 21, 52, 67, 75, 109 and 117 repeat it exactly.
                    case 9:
                        pos = new Vector3(260f, 270f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 270f, -1);
                        face = false;
                        tx.text = "點擊退出";
                        break;
                    // Arrow (185, 27) with a 193 by 214 button at (59, 47). The same values are
                    // used by steps 15, 76 and 110.
                    case 10:
                        pos = new Vector3(185f, 27f, 0f);
                        scal = new Vector3(193f, 214f);
                        b_pos = new Vector3(59f, 47f, -1);
                        tx.text = "點擊進入\n官邸";
                        face = true;
                        break;
                    // Full-overlay step: the button is scaled to 960 by 640 at the origin, the
                    // same size bg is given when restored in step 79, so a click almost anywhere
                    // hits it. The arrow still sits at (158, -147). Steps 18, 27, 48, 55, 63, 72,
                    // 81, 88, 96, 105, 113 and 123 use the same values.
                    case 11:
                        pos = new Vector3(158f, -147f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        tx.text = "點擊任意\n位置退出";
                        face = true;
                        break;
                    // Return layout at arrow (260, 274) and button (427, 271). It is a few units
                    // off step 9's close layout. Steps 19, 56, 73, 82, 89, 115 and 124 repeat it.
                    case 12:
                        pos = new Vector3(260f, 274f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 271f, -1);
                        face = false;
                        tx.text = "點擊返回\n主城";
                        break;
                }
                #endregion
                break;
            // Task 20002 covers steps 13 to 19.
            case "20002":
                #region 20002
                switch (step)
                {

                    case 13:
                        pos = new Vector3(-273f, -160f, 0);
                        scal = new Vector3(120f, 120f);
                        b_pos = new Vector3(-416f, -164f, -1);
                        tx.text = "點擊查看\n任務";
                        face = true;
                        break;
                    // Bottom-left layout with fractional coordinates and a 240 by 100 button.
                    // Shared with steps 31, 58, 84, 91 and 100. Its one-line short text gives the
                    // narrowest arrow background of the common layouts.
                    case 14:
                        pos = new Vector3(-418.03f, -257.8f, 0);
                        scal = new Vector3(240f, 100f);
                        b_pos = new Vector3(-203.6f, -250.2f, -1);
                        tx.text = "點擊";
                        face = false;
                        break;
                    case 15:
                        pos = new Vector3(185f, 27f, 0f);
                        scal = new Vector3(193f, 214f);
                        b_pos = new Vector3(59f, 47f, -1);
                        tx.text = "點擊進入\n官邸";
                        face = true;
                        break;
                    // Same arrow, button and facing as step 85 of task 20009.
                    case 16:
                        pos = new Vector3(185f, 38f, 0f);
                        scal = new Vector3(150f, 98f);
                        b_pos = new Vector3(404f, 41.5f, -1);
                        tx.text = "點擊查看\n武將";
                        face = false;
                        break;
                    // Same layout and text as step 87. This is one of the few non-full-screen
                    // steps with face true and the button to the left of the arrow.
                    case 17:
                        pos = new Vector3(-29f, -160f, 0f);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(-186f, -155f, -1);
                        tx.text = "雙擊裝備\n進行穿/卸";
                        face = true;
                        break;

                    case 18:
                        pos = new Vector3(158f, -147f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        tx.text = "點擊任意\n位置退出";
                        face = true;
                        break;
                    case 19:
                        pos = new Vector3(260f, 274f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 271f, -1);
                        face = false;
                        tx.text = "點擊返回\n主城";
                        break;
                }
                #endregion
                break;
            // Task 20003 covers steps 20 to 29 and walks through one battle: enter the stage,
            // select an enemy, start, then exit.
            case "20003":

                #region 20003
                switch (step)
                {
                    case 20:
                        pos = new Vector3(-273f, -160f, 0);
                        scal = new Vector3(120f, 120f);
                        b_pos = new Vector3(-416f, -164f, -1);
                        tx.text = "點擊查看\n任務";
                        face = true;
                        break;
                    case 21:
                        pos = new Vector3(260f, 270f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 270f, -1);
                        face = false;
                        tx.text = "點擊退出";
                        break;
                    // Only step using arrow (157, 42) with a 200 by 200 button.
                    case 22:
                        pos = new Vector3(157f, 42f, 0);
                        scal = new Vector3(200f, 200f);
                        b_pos = new Vector3(373f, 59f, -1);
                        face = false;
                        tx.text = "點擊城門\n進入副本";
                        break;
                    // Stage-entry layout reused by steps 32 and 59. Steps 92 and 101 use a
                    // different position for the same text.
                    case 23:
                        pos = new Vector3(-247f, -208.58f, 0f);
                        scal = new Vector3(150f, 150f);
                        b_pos = new Vector3(-406f, -176f, -1);
                        face = true;
                        tx.text = "點擊進入\n關卡";
                        break;
                    // Enemy-select layout reused by step 93. Step 102 uses the lower position
                    // (-160, -57) instead.
                    case 24:
                        pos = new Vector3(-160f, 135f, 0f);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(-326f, 134f, -1);
                        face = true;
                        tx.text = "點擊選中\n敵軍";
                        break;
                    // Battle-start layout at arrow (184, -257), button (365, -257). Every step
                    // that uses it, namely 25, 34, 37, 40, 43, 46, 61, 94 and 103, is also a step
                    // for which set_battle_x places battle_x at (347, -263). set_pos itself does
                    // not call set_battle_x here.
                    case 25:
                        pos = new Vector3(184f, -257f, 0f);
                        // The y component is an int literal, which converts implicitly to float in
                        // the Vector3 constructor.
                        scal = new Vector3(150f, 100);
                        b_pos = new Vector3(365f, -257f, -1);
                        face = false;
                        tx.text = "點擊開始\n戰斗";
                        break;
                    // Battle-exit layout at arrow (27, -195), with a 130 by 60 button at (191,
                    // -187). Steps 35, 38, 41, 44, 47, 62, 95 and 104 repeat it.
                    case 26:
                        pos = new Vector3(27f, -195f, 0f);
                        scal = new Vector3(130f, 60f);
                        b_pos = new Vector3(191f, -187f, -1);
                        face = false;
                        tx.text = "點擊退出\n戰斗";
                        break;
                    case 27:
                        pos = new Vector3(158f, -147f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        tx.text = "點擊任意\n位置退出";
                        face = true;
                        break;
                    // Steps 28 and 29 produce the identical layout, so either number shows the
                    // same hint. The same doubled pair appears as 49/50, 64/65, 97/98 and 106/107.
                    case 28:
                        pos = new Vector3(245f, 265f, 0);
                        scal = new Vector3(100f, 80f);
                        b_pos = new Vector3(394f, 266f, -1);
                        tx.text = "點擊退回\n主城";
                        face = false;
                        break;
                    case 29:
                        pos = new Vector3(245f, 265f, 0);
                        scal = new Vector3(100f, 80f);
                        b_pos = new Vector3(394f, 266f, -1);
                        tx.text = "點擊退回\n主城";
                        face = false;
                        break;
                }
                #endregion
                break;
            // Task 20004 covers steps 30 to 50. After stage entry it runs five select/start/exit
            // triples, at 33-35, 36-38, 39-41, 42-44 and 45-47. Only the enemy position changes
            // between triples: (-160, -57), (33, -57), (33, 135), (217, 135) and (217, -57).
            case "20004":

                #region 20004
                switch (step)
                {
                    case 30:
                        pos = new Vector3(-273f, -160f, 0);
                        scal = new Vector3(120f, 120f);
                        b_pos = new Vector3(-416f, -164f, -1);
                        tx.text = "點擊查看\n任務";
                        face = true;
                        break;
                    case 31:
                        pos = new Vector3(-418.03f, -257.8f, 0);
                        scal = new Vector3(240f, 100f);
                        b_pos = new Vector3(-203.6f, -250.2f, -1);
                        tx.text = "點擊";
                        face = false;
                        break;

                    case 32:
                        pos = new Vector3(-247f, -208.58f, 0f);
                        scal = new Vector3(150f, 150f);
                        b_pos = new Vector3(-406f, -176f, -1);
                        face = true;
                        tx.text = "點擊進入\n關卡";
                        break;
                    // The button sits left of the enemy arrow by roughly 160 units in every triple
                    // of this task, for example -160 to -326, 33 to -126 and 217 to 59, so face is
                    // true for all of them.
                    case 33:
                        pos = new Vector3(-160f, -57f, 0f);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(-326f, -55f, -1);
                        face = true;
                        tx.text = "點擊選中\n敵軍";
                        break;
                    case 34:
                        pos = new Vector3(184f, -257f, 0f);
                        scal = new Vector3(150f, 100);
                        b_pos = new Vector3(365f, -257f, -1);
                        face = false;
                        tx.text = "點擊開始\n戰斗";
                        break;
                    case 35:
                        pos = new Vector3(27f, -195f, 0f);
                        scal = new Vector3(130f, 60f);
                        b_pos = new Vector3(191f, -187f, -1);
                        face = false;
                        tx.text = "點擊退出\n戰斗";
                        break;
                    case 36:
                        pos = new Vector3(33f, -57f, 0f);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(-126f, -55f, -1);
                        face = true;
                        tx.text = "點擊選中\n敵軍";
                        break;
                    case 37:
                        pos = new Vector3(184f, -257f, 0f);
                        scal = new Vector3(150f, 100);
                        b_pos = new Vector3(365f, -257f, -1);
                        face = false;
                        tx.text = "點擊開始\n戰斗";
                        break;
                    case 38:
                        pos = new Vector3(27f, -195f, 0f);
                        scal = new Vector3(130f, 60f);
                        b_pos = new Vector3(191f, -187f, -1);
                        face = false;
                        tx.text = "點擊退出\n戰斗";
                        break;
                    case 39:
                        pos = new Vector3(33f, 135f, 0f);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(-126f, 135f, -1);
                        face = true;
                        tx.text = "點擊選中\n敵軍";
                        break;
                    case 40:
                        pos = new Vector3(184f, -257f, 0f);
                        scal = new Vector3(150f, 100);
                        b_pos = new Vector3(365f, -257f, -1);
                        face = false;
                        tx.text = "點擊開始\n戰斗";
                        break;
                    case 41:
                        pos = new Vector3(27f, -195f, 0f);
                        scal = new Vector3(130f, 60f);
                        b_pos = new Vector3(191f, -187f, -1);
                        face = false;
                        tx.text = "點擊退出\n戰斗";
                        break;
                    case 42:
                        pos = new Vector3(217f, 135f, 0f);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(59f, 135f, -1);
                        face = true;
                        tx.text = "點擊選中\n敵軍";
                        break;
                    case 43:
                        pos = new Vector3(184f, -257f, 0f);
                        scal = new Vector3(150f, 100);
                        b_pos = new Vector3(365f, -257f, -1);
                        face = false;
                        tx.text = "點擊開始\n戰斗";
                        break;
                    case 44:
                        pos = new Vector3(27f, -195f, 0f);
                        scal = new Vector3(130f, 60f);
                        b_pos = new Vector3(191f, -187f, -1);
                        face = false;
                        tx.text = "點擊退出\n戰斗";
                        break;
                    case 45:
                        pos = new Vector3(217f, -57f, 0f);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(59f, -55f, -1);
                        face = true;
                        tx.text = "點擊選中\n敵軍";
                        break;
                    case 46:
                        pos = new Vector3(184f, -257f, 0f);
                        scal = new Vector3(150f, 100);
                        b_pos = new Vector3(365f, -257f, -1);
                        face = false;
                        tx.text = "點擊開始\n戰斗";
                        break;
                    case 47:
                        pos = new Vector3(27f, -195f, 0f);
                        scal = new Vector3(130f, 60f);
                        b_pos = new Vector3(191f, -187f, -1);
                        face = false;
                        tx.text = "點擊退出\n戰斗";
                        break;
                    case 48:
                        pos = new Vector3(158f, -147f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        tx.text = "點擊任意\n位置退出";
                        face = true;
                        break;
                    case 49:
                        pos = new Vector3(245f, 265f, 0);
                        scal = new Vector3(100f, 80f);
                        b_pos = new Vector3(394f, 266f, -1);
                        tx.text = "點擊退回\n主城";
                        face = false;
                        break;
                    case 50:
                        pos = new Vector3(245f, 265f, 0);
                        scal = new Vector3(100f, 80f);
                        b_pos = new Vector3(394f, 266f, -1);
                        tx.text = "點擊退回\n主城";
                        face = false;
                        break;
                }
                #endregion
                break;
            // Task 20005 covers steps 51 to 56 plus step 150.
            case "20005":

                #region 20005
                switch (step)
                {
                    case 51:
                        pos = new Vector3(-273f, -160f, 0);
                        scal = new Vector3(120f, 120f);
                        b_pos = new Vector3(-416f, -164f, -1);
                        tx.text = "點擊查看\n任務";
                        face = true;
                        break;
                    case 52:
                        pos = new Vector3(260f, 270f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 270f, -1);
                        face = false;
                        tx.text = "點擊退出";
                        break;
                    // Only step using this arrow and button pair.
                    case 53:
                        pos = new Vector3(22f, -180f, 0);
                        scal = new Vector3(200f, 200f);
                        b_pos = new Vector3(273f, -126f, -1);
                        face = false;
                        tx.text = "點擊進入\n神兵坊";
                        break;
                    // Wide 180 by 80 button at (-59, -238), to the right of the arrow at (-272,
                    // -241), so face is false.
                    case 54:
                        pos = new Vector3(-272f, -241f, 0);
                        scal = new Vector3(180f, 80f);
                        b_pos = new Vector3(-59f, -238f, -1);
                        face = false;
                        tx.text = "點擊三次\n強化升級";
                        break;
                    case 55:
                        pos = new Vector3(158f, -147f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        tx.text = "點擊任意\n位置退出";
                        face = true;
                        break;
                    case 56:
                        pos = new Vector3(260f, 274f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 271f, -1);
                        face = false;
                        tx.text = "點擊返回\n主城";
                        break;
                    // Step 150 sits outside the task's 51 to 56 run. It uses a full 960 by 640
                    // button like the full-overlay steps, but with the arrow at (154, -241) and
                    // face false. Steps 151, 152, 153 and 155 follow the same shape.
                    case 150:
                        pos = new Vector3(154f, -241f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        face = false;
                        tx.text = "點擊馬上\n強化裝備";
                        break;
                }
                #endregion
                break;

            // Task 20006 covers steps 57 to 65.
            case "20006":

                #region 20006
                switch (step)
                {
                    case 57:
                        pos = new Vector3(-273f, -160f, 0);
                        scal = new Vector3(120f, 120f);
                        b_pos = new Vector3(-416f, -164f, -1);
                        tx.text = "點擊查看\n任務";
                        face = true;
                        break;
                    case 58:
                        pos = new Vector3(-418.03f, -257.8f, 0);
                        scal = new Vector3(240f, 100f);
                        b_pos = new Vector3(-203.6f, -250.2f, -1);
                        tx.text = "點擊";
                        face = false;
                        break;

                    case 59:
                        pos = new Vector3(-247f, -208.58f, 0f);
                        scal = new Vector3(150f, 150f);
                        b_pos = new Vector3(-406f, -176f, -1);
                        face = true;
                        tx.text = "點擊進入\n關卡";
                        break;
                    // Unlike the other enemy-select steps, the button here is to the right of the
                    // arrow, so face is false.
                    case 60:
                        pos = new Vector3(74f, -50f, 0f);
                        scal = new Vector3(150f, 150f);
                        b_pos = new Vector3(265f, -50f, -1);
                        face = false;
                        tx.text = "點擊選中\n敵軍";
                        break;
                    case 61:
                        pos = new Vector3(184f, -257f, 0f);
                        scal = new Vector3(150f, 100);
                        b_pos = new Vector3(365f, -257f, -1);
                        face = false;
                        tx.text = "點擊開始\n戰斗";
                        break;
                    case 62:
                        pos = new Vector3(27f, -195f, 0f);
                        scal = new Vector3(130f, 60f);
                        b_pos = new Vector3(191f, -187f, -1);
                        face = false;
                        tx.text = "點擊退出\n戰斗";
                        break;

                    case 63:
                        pos = new Vector3(158f, -147f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        tx.text = "點擊任意\n位置退出";
                        face = true;
                        break;
                    case 64:
                        pos = new Vector3(245f, 265f, 0);
                        scal = new Vector3(100f, 80f);
                        b_pos = new Vector3(394f, 266f, -1);
                        tx.text = "點擊退回\n主城";
                        face = false;
                        break;
                    case 65:
                        pos = new Vector3(245f, 265f, 0);
                        scal = new Vector3(100f, 80f);
                        b_pos = new Vector3(394f, 266f, -1);
                        tx.text = "點擊退回\n主城";
                        face = false;
                        break;
                }
                #endregion
                break;
            // Task 20007 covers steps 66 to 73 plus step 151.
            case "20007":

                #region 20007
                switch (step)
                {
                    case 66:
                        pos = new Vector3(-273f, -160f, 0);
                        scal = new Vector3(120f, 120f);
                        b_pos = new Vector3(-416f, -164f, -1);
                        tx.text = "點擊查看\n任務";
                        face = true;
                        break;
                    case 67:
                        pos = new Vector3(260f, 270f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 270f, -1);
                        face = false;
                        tx.text = "點擊退出";
                        break;
                    // Same layout as step 118 of task 20013.
                    case 68:
                        pos = new Vector3(4f, 190f, 0);
                        scal = new Vector3(150f, 150f);
                        b_pos = new Vector3(213f, 179f, -1);
                        face = false;
                        tx.text = "點擊進入\n點將臺";
                        break;
                    case 69:
                        pos = new Vector3(32f, -24.5f, 0f);
                        scal = new Vector3(161f, 80f);
                        b_pos = new Vector3(229f, -22f, -1);
                        face = false;
                        tx.text = "點擊查看\n武將";
                        break;


                    case 70:
                        pos = new Vector3(-220f, -258f, 0);
                        scal = new Vector3(150f, 74f);
                        b_pos = new Vector3(5f, -254f, -1);
                        face = false;
                        tx.text = "點擊確定\n招募";
                        break;
                    // Confirm layout at arrow (-218, -85). Step 80 differs only by a 180 instead
                    // of 179 button width.
                    case 71:
                        pos = new Vector3(-218f, -85f, 0);
                        scal = new Vector3(179f, 70f);
                        b_pos = new Vector3(1f, -80f, -1);
                        face = false;
                        tx.text = "點擊確定";
                        break;
                    case 72:
                        pos = new Vector3(158f, -147f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        tx.text = "點擊任意\n位置退出";
                        face = true;
                        break;
                    case 73:
                        pos = new Vector3(260f, 274f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 271f, -1);
                        face = false;
                        tx.text = "點擊返回\n主城";
                        break;
                    case 151:
                        pos = new Vector3(154f, -241f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        face = false;
                        tx.text = "點擊馬上\n招募武將";
                        break;
                }
                #endregion
                break;
            // Task 20008 covers steps 74 to 82. It is the only task whose steps change bg and the
            // hand sprite.
            case "20008":
                #region 20008
                switch (step)
                {
                    case 74:
                        pos = new Vector3(-273f, -160f, 0);
                        scal = new Vector3(120f, 120f);
                        b_pos = new Vector3(-416f, -164f, -1);
                        tx.text = "點擊查看\n任務";
                        face = true;
                        break;
                    case 75:
                        pos = new Vector3(260f, 270f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 270f, -1);
                        face = false;
                        tx.text = "點擊退出";
                        break;
                    case 76:
                        pos = new Vector3(185f, 27f, 0f);
                        scal = new Vector3(193f, 214f);
                        b_pos = new Vector3(59f, 47f, -1);
                        tx.text = "點擊進入\n官邸";
                        face = true;
                        break;
                    case 77:
                        pos = new Vector3(185f, -72f, 0f);
                        scal = new Vector3(150f, 98f);
                        b_pos = new Vector3(404f, -69f, -1);
                        tx.text = "點擊進入\n布陣";
                        face = false;
                        break;
                    // Drag step: bg is narrowed to a 226-wide strip moved right to x 366.7, and
                    // the hand sprite and its tween are switched on. Both changes outlast this
                    // call and stay until step 79 undoes them.
                    case 78:
                        bg.localPosition = new Vector3(366.7f, 0f, 0f);
                        bg.localScale = new Vector3(226f, 640f, 1f);
                        pos = new Vector3(-108f, -154f, 0f);
                        tx.text = "將武將拖\n入九宮格";
                        hand_instruction_sp.GetComponent<UISprite>().enabled = true;
                        hand_instruction_sp.GetComponent<TweenPosition>().enabled = true;
                        b_pos = new Vector3(185.94f, -270.4f, -1);
                        scal = new Vector3(220f, 100f);
                        face = false;
                        break;
                    // Restores bg to 960 by 640 at the origin and hides the hand sprite again. If
                    // step 78 ran but 79 never does on this object, the narrowed bg and the hand
                    // remain.
                    case 79:
                        bg.localPosition = new Vector3(0f, 0f, 0);
                        bg.localScale = new Vector3(960f, 640f, 1f);
                        pos = new Vector3(-32f, -267f, 0f);
                        tx.text = "將武保存\n陣型";
                        hand_instruction_sp.GetComponent<UISprite>().enabled = false;
                        hand_instruction_sp.GetComponent<TweenPosition>().enabled = false;
                        scal = new Vector3(200f, 70f);
                        // This b_pos keeps z at 0, where the other steps use -1.
                        b_pos = new Vector3(203f, -262f, 0);
                        face = false;
                        break;

                    case 80:
                        pos = new Vector3(-218f, -85f, 0);
                        scal = new Vector3(180f, 70f);
                        b_pos = new Vector3(1f, -80f, -1);
                        face = false;
                        tx.text = "點擊確定";
                        break;
                    case 81:
                        pos = new Vector3(158f, -147f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        tx.text = "點擊任意\n位置退出";
                        face = true;
                        break;
                    case 82:
                        pos = new Vector3(260f, 274f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 271f, -1);
                        face = false;
                        tx.text = "點擊返回\n主城";
                        break;
                }
                #endregion
                break;
            // Task 20009 covers steps 83 to 89.
            case "20009":
                #region 20009
                switch (step)
                {
                    case 83:
                        pos = new Vector3(-273f, -160f, 0);
                        scal = new Vector3(120f, 120f);
                        b_pos = new Vector3(-416f, -164f, -1);
                        tx.text = "點擊查看\n任務";
                        face = true;
                        break;
                    case 84:
                        pos = new Vector3(-418.03f, -257.8f, 0);
                        scal = new Vector3(240f, 100f);
                        b_pos = new Vector3(-203.6f, -250.2f, -1);
                        tx.text = "點擊";
                        face = false;
                        break;
                    case 85:
                        pos = new Vector3(185f, 38f, 0f);
                        scal = new Vector3(150f, 98f);
                        b_pos = new Vector3(404f, 41.5f, -1);
                        tx.text = "點擊查看\n武將";
                        face = false;
                        break;
                    // Only step with this arrow and button pair.
                    case 86:
                        pos = new Vector3(22f, 67f, 0f);
                        scal = new Vector3(150f, 98f);
                        b_pos = new Vector3(228f, 65f, -1);
                        tx.text = "點擊選擇\n武將";
                        face = false;
                        break;

                    case 87:
                        pos = new Vector3(-29f, -160f, 0f);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(-186f, -155f, -1);
                        tx.text = "雙擊裝備\n進行穿/卸";
                        face = true;
                        break;


                    case 88:
                        pos = new Vector3(158f, -147f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        tx.text = "點擊任意\n位置退出";
                        face = true;
                        break;
                    case 89:
                        pos = new Vector3(260f, 274f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 271f, -1);
                        face = false;
                        tx.text = "點擊返回\n主城";
                        break;
                }
                #endregion
                break;
            // Task 20010 covers steps 90 to 98. It follows the single-battle pattern of task
            // 20003, with the stage entry moved to (-130, -52).
            case "20010":
                #region 20010
                switch (step)
                {
                    case 90:
                        pos = new Vector3(-273f, -160f, 0);
                        scal = new Vector3(120f, 120f);
                        b_pos = new Vector3(-416f, -164f, -1);
                        tx.text = "點擊查看\n任務";
                        face = true;
                        break;
                    case 91:
                        pos = new Vector3(-418.03f, -257.8f, 0);
                        scal = new Vector3(240f, 100f);
                        b_pos = new Vector3(-203.6f, -250.2f, -1);
                        tx.text = "點擊";
                        face = false;
                        break;
                    case 92:
                        pos = new Vector3(-130f, -52f, 0f);
                        scal = new Vector3(150f, 150f);
                        b_pos = new Vector3(-290, -33f, -1);
                        face = true;
                        tx.text = "點擊進入\n關卡";
                        break;
                    case 93:
                        pos = new Vector3(-160f, 135f, 0f);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(-326f, 134f, -1);
                        face = true;
                        tx.text = "點擊選中\n敵軍";
                        break;
                    case 94:
                        pos = new Vector3(184f, -257f, 0f);
                        scal = new Vector3(150f, 100);
                        b_pos = new Vector3(365f, -257f, -1);
                        face = false;
                        tx.text = "點擊開始\n戰斗";
                        break;
                    case 95:
                        pos = new Vector3(27f, -195f, 0f);
                        scal = new Vector3(130f, 60f);
                        b_pos = new Vector3(191f, -187f, -1);
                        face = false;
                        tx.text = "點擊退出\n戰斗";
                        break;
                    case 96:
                        pos = new Vector3(158f, -147f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        tx.text = "點擊任意\n位置退出";
                        face = true;
                        break;
                    case 97:
                        pos = new Vector3(245f, 265f, 0);
                        scal = new Vector3(100f, 80f);
                        b_pos = new Vector3(394f, 266f, -1);
                        tx.text = "點擊退回\n主城";
                        face = false;
                        break;
                    case 98:
                        pos = new Vector3(245f, 265f, 0);
                        scal = new Vector3(100f, 80f);
                        b_pos = new Vector3(394f, 266f, -1);
                        tx.text = "點擊退回\n主城";
                        face = false;
                        break;
                }
                #endregion
                break;
            // Task 20011 covers steps 99 to 107. It matches task 20010 except that enemy selection
            // in step 102 uses the lower position (-160, -57).
            case "20011":
                #region 20011
                switch (step)
                {
                    case 99:
                        pos = new Vector3(-273f, -160f, 0);
                        scal = new Vector3(120f, 120f);
                        b_pos = new Vector3(-416f, -164f, -1);
                        tx.text = "點擊查看\n任務";
                        face = true;
                        break;
                    case 100:
                        pos = new Vector3(-418.03f, -257.8f, 0);
                        scal = new Vector3(240f, 100f);
                        b_pos = new Vector3(-203.6f, -250.2f, -1);
                        tx.text = "點擊";
                        face = false;
                        break;
                    case 101:
                        pos = new Vector3(-130f, -52f, 0f);
                        scal = new Vector3(150f, 150f);
                        b_pos = new Vector3(-290, -33f, -1);
                        face = true;
                        tx.text = "點擊進入\n關卡";
                        break;
                    case 102:
                        pos = new Vector3(-160f, -57f, 0f);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(-326f, -55f, -1);
                        face = true;
                        tx.text = "點擊選中\n敵軍";
                        break;
                    case 103:
                        pos = new Vector3(184f, -257f, 0f);
                        scal = new Vector3(150f, 100);
                        b_pos = new Vector3(365f, -257f, -1);
                        face = false;
                        tx.text = "點擊開始\n戰斗";
                        break;
                    case 104:
                        pos = new Vector3(27f, -195f, 0f);
                        scal = new Vector3(130f, 60f);
                        b_pos = new Vector3(191f, -187f, -1);
                        face = false;
                        tx.text = "點擊退出\n戰斗";
                        break;
                    case 105:
                        pos = new Vector3(158f, -147f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        tx.text = "點擊任意\n位置退出";
                        face = true;
                        break;
                    case 106:
                        pos = new Vector3(245f, 265f, 0);
                        scal = new Vector3(100f, 80f);
                        b_pos = new Vector3(394f, 266f, -1);
                        tx.text = "點擊退回\n主城";
                        face = false;
                        break;
                    case 107:
                        pos = new Vector3(245f, 265f, 0);
                        scal = new Vector3(100f, 80f);
                        b_pos = new Vector3(394f, 266f, -1);
                        tx.text = "點擊退回\n主城";
                        face = false;
                        break;
                }
                #endregion
                break;
            // Task 20012 covers steps 108 to 115 plus step 152.
            case "20012":
                #region 20012
                switch (step)
                {
                    case 108:
                        pos = new Vector3(-273f, -160f, 0);
                        scal = new Vector3(120f, 120f);
                        b_pos = new Vector3(-416f, -164f, -1);
                        tx.text = "點擊查看\n任務";
                        face = true;
                        break;
                    case 109:
                        pos = new Vector3(260f, 270f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 270f, -1);
                        face = false;
                        tx.text = "點擊退出";
                        break;
                    case 110:
                        pos = new Vector3(185f, 27f, 0f);
                        scal = new Vector3(193f, 214f);
                        b_pos = new Vector3(59f, 47f, -1);
                        tx.text = "點擊進入\n官邸";
                        face = true;
                        break;
                    case 111:
                        pos = new Vector3(30f, 118f, 0f);
                        scal = new Vector3(150f, 60f);
                        b_pos = new Vector3(225f, 117f, -1);
                        tx.text = "點擊查看\n官職";
                        face = false;
                        break;
                    case 112:
                        pos = new Vector3(85f, -180f, 0f);
                        scal = new Vector3(120f, 80f);
                        b_pos = new Vector3(313f, -180f, -1);
                        tx.text = "點擊升級\n官職";
                        face = false;
                        break;
                    case 113:
                        pos = new Vector3(158f, -147f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        tx.text = "點擊任意\n位置退出";
                        face = true;
                        break;
                    // Smallest button of the file, 60 by 60, placed right of the arrow.
                    case 114:
                        pos = new Vector3(212f, 200f, 0f);
                        scal = new Vector3(60f, 60f);
                        b_pos = new Vector3(379f, 206f, -1);
                        tx.text = "點擊退出";
                        face = false;
                        break;
                    case 115:
                        pos = new Vector3(260f, 274f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 271f, -1);
                        face = false;
                        tx.text = "點擊返回\n主城";
                        break;
                    case 152:
                        pos = new Vector3(154f, -241f, 0);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        face = false;
                        tx.text = "點擊馬上\n升官";
                        break;
                }
                #endregion
                break;
            // Task 20013 covers steps 116 to 124 plus steps 153, 154 and 155.
            case "20013":
                #region 20013
                switch (step)
                {
                    case 116:
                        pos = new Vector3(-273f, -160f, 0);
                        scal = new Vector3(120f, 120f);
                        b_pos = new Vector3(-416f, -164f, -1);
                        tx.text = "點擊查看\n任務";
                        face = true;
                        break;
                    case 117:
                        pos = new Vector3(260f, 270f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 270f, -1);
                        face = false;
                        tx.text = "點擊退出";
                        break;
                    case 118:
                        pos = new Vector3(4f, 190f, 0);
                        scal = new Vector3(150f, 150f);
                        b_pos = new Vector3(213f, 179f, -1);
                        face = false;
                        tx.text = "點擊進入\n點將臺";
                        break;
                    case 119:
                        pos = new Vector3(230f, 43f, 0f);
                        scal = new Vector3(150f, 98f);
                        b_pos = new Vector3(404f, 45f, -1);
                        tx.text = "點擊進入\n煉魂";
                        face = false;
                        break;
                    case 120:
                        pos = new Vector3(32f, 55f, 0f);
                        scal = new Vector3(173f, 100f);
                        b_pos = new Vector3(223f, 59f, -1);
                        tx.text = "點擊選擇\n武將";
                        face = false;
                        break;
                    case 121:
                        pos = new Vector3(-224f, -255f, 0f);
                        scal = new Vector3(147f, 80f);
                        b_pos = new Vector3(-16f, -255f, -1);
                        face = false;
                        tx.text = "點擊開始\n煉魂";
                        break;
                    // Besides the normal layout, this step makes sure battle_x is active. It calls
                    // set_battle_x only while battle_x's collider is still off, so repeated
                    // entries do not re-place it.
                    case 122:
                        pos = new Vector3(198f, -259f, 0);
                        scal = new Vector3(151f, 80f);
                        b_pos = new Vector3(-15f, -257f, -1);
                        face = true;
                        tx.text = "點擊選擇\n替換/保持";
                        // set_battle_x switches on layout for tips_step 121 or 122 read from the
                        // manager at call time, not for this step argument. If the manager has
                        // moved on to another step, set_battle_x may do nothing.
                        if (!battle_x.GetComponent<BoxCollider>().enabled)
                        {
                            set_battle_x();
                        }
                        break;
                    case 123:
                        pos = new Vector3(158f, -147f, 0f);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        tx.text = "點擊任意\n位置退出";
                        face = true;
                        break;
                    case 124:
                        pos = new Vector3(260f, 274f, 0);
                        scal = new Vector3(100f, 100f);
                        b_pos = new Vector3(427f, 271f, -1);
                        face = false;
                        tx.text = "點擊返回\n主城";
                        break;
                    case 153:
                        pos = new Vector3(154f, -241f, 0);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        face = false;
                        tx.text = "點擊馬上\n煉魂";
                        break;
                    // Small 65 by 65 button near the upper edge, with the arrow at (138, 278.7).
                    case 154:
                        pos = new Vector3(138f, 278.7f, 0);
                        scal = new Vector3(65f, 65f);
                        b_pos = new Vector3(274.8f, 281.9f, -1);
                        face = false;
                        tx.text = "點擊查看\n規則說明";
                        break;
                    // Full-screen button like step 153, with only the text differing.
                    case 155:
                        pos = new Vector3(154f, -241f, 0);
                        scal = new Vector3(960f, 640f);
                        b_pos = new Vector3(0, 0, -1);
                        face = false;
                        tx.text = "點擊任意\n位置返回";
                        break;
                }
                #endregion
                break;
            // Unknown task id: the coroutine ends here, so no text, sprite or collider is touched
            // and the overlay keeps whatever state it had.
            default:
                yield break;
        }

        // Shared layout, reached for every known task id even when the step matched no case. face
        // decides which side the text background sits on.
        if (!face)
        {
            tx_bg.localScale = new Vector3(1f, 1f, 1f);
            tx_bg.localPosition = new Vector3(21.5f, 0f, 0);
            // TweenPosition.to is a field, so this writes straight into the tween's target. The 30
            // and -30 values match the mirrored side of the text background.
            arrow_bg.GetComponent<TweenPosition>().to.x = 30;
        }
        else
        {

            tx_bg.localScale = new Vector3(-1f, 1f, 1f);
            tx_bg.localPosition = new Vector3(-21.5f, 0f, 0);
            arrow_bg.GetComponent<TweenPosition>().to.x = -30;
        }
        // Placed after the facing choice, although the order between the two does not matter since
        // they touch different transforms.
        arrow.localPosition = pos;

        // Width comes from the label's relative text width: relativeSize.x of 4 gives 4 * 32 + 73
        // = 201. The 73 keeps room for the arrow even with empty text. This depends on tx.text
        // having already been set in the step case above. The z scale is 0.
        arrow_bg.localScale = new Vector3(tx.relativeSize.x * 32 + 73, 100, 0);
        button.localPosition = b_pos;
        // The button's size comes only from its scale, so the collider's hit area follows scal.
        button.localScale = scal;

        // Enabled last so the hint never shows or accepts clicks with a half-applied layout.
        // Nothing in set_pos turns these off again; clear_seting does that.
        arrow_bg.GetComponent<UISlicedSprite>().enabled = true;
        button.GetComponent<BoxCollider>().enabled = true;
    }
    /// <summary>
    /// Places and enables battle_x for specific tutorial steps, keyed on the manager's current
    /// tips_step. Any other step leaves battle_x untouched, including its collider state.
    /// </summary>
    public void set_battle_x()
    {

        int tips_step = UISystemManager.uiManager.tips_step;
        string taskid = UISystemManager.uiManager.taskid;
        switch (tips_step)
        {
            // Steps 34, 37, 40 and 43, the battle-start steps of task 20004's first four triples,
            // put battle_x at (347, -263) near the start button's (365, -257).
            case 34:
            case 37:
            case 40:
            case 43:
                battle_x.localPosition = new Vector3(347f, -263, -1);
                battle_x.GetComponent<BoxCollider>().enabled = true;
                break;
            // Same placement as the group above, for the other battle-start steps 25, 46, 61, 94
            // and 103. Neither group sets a scale, so battle_x keeps its previous scale, including
            // the 154 by 80 set by a step 121 or 122 call.
            case 25:
            case 46:
            case 61:
            case 94:
            case 103:
                battle_x.localPosition = new Vector3(347f, -263, -1);
                battle_x.GetComponent<BoxCollider>().enabled = true;
                break;
            // Only branch that also sets a scale. set_pos reaches it through step 122; step 121 is
            // handled here for callers that invoke this directly.
            case 121:
            case 122:
                battle_x.localPosition = new Vector3(-312f, -256f, -1);
                battle_x.localScale = new Vector3(154f, 80f, 0f);
                battle_x.GetComponent<BoxCollider>().enabled = true;
                break;
        }
    }
    /// <summary>
    /// Undoes what the end of set_pos enables: empties the label, hides the arrow background and
    /// disables both colliders. Positions, scales, bg, the hand sprite and face are left as they
    /// are, so the next set_pos call overwrites them.
    /// </summary>
    public void clear_seting()
    {

        // With empty text, the next width calculation starts from only the 73-unit base until a
        // step sets new text.
        tx.text = string.Empty;
        arrow_bg.GetComponent<UISlicedSprite>().enabled = false;
        button.GetComponent<BoxCollider>().enabled = false;
        // Disabling this collider is what lets step 122 call set_battle_x again on a later run.
        battle_x.GetComponent<BoxCollider>().enabled = false;

    }

    /// <summary>
    /// Starts true and is rewritten by every matched step. It is not reset on an unmatched step, so
    /// the previous side carries over in that case.
    /// </summary>
    bool face = true;
}
