/*
 * Handles clicks on chat-window buttons, choosing the action by the clicked object's name. Besides
 * the close, friend-list and colour buttons, it turns a face-grid cell into a two-digit face code
 * for the chat input. It also counts taps on noticelock in timed bursts that must follow keycode
 * before set_monitor is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class ChatClick : MonoBehaviour
{
    int stepcount = 0; //记录步数
    int codecount = 0; //记录正确的步数
    /// <summary>
    /// Taps expected in each burst, in order: two, two, then four.
    /// </summary>
    int[] keycode = { 2, 2, 4 };
    static Dictionary<string, int> xz;

    void OnClick()
    {
        string name = transform.name;

        switch (name)
        {
            case "close":
                Destroy(transform.parent.gameObject);
                break;

            case "choose_friend":

                UISystemManager.uiManager.GetLoadWondows("_Chat/ChooseList", transform.parent);
                _System.netWorld.SendQuestionScenceInfo("Chat.getChatFriendList", false, true);
                break;
            case "color0":
                UISystemManager.uiManager.chatUI.Set_color(0);
                break;
            case "color1":
                UISystemManager.uiManager.chatUI.Set_color(1);
                break;
            case "color2":
                UISystemManager.uiManager.chatUI.Set_color(2);
                break;
            case "color3":
                UISystemManager.uiManager.chatUI.Set_color(3);
                break;
            case "font_color":
                UISystemManager.uiManager.chatUI.Set_choose_color();
                break;
            case "click00":
                float cy = transform.localPosition.x;
                UIGrid _grid = transform.parent.GetComponent<UIGrid>();
                // The face number is the cell's column plus its row times maxPerLine, counted from
                // 1. For example, cellWidth 40, cellHeight 40, maxPerLine 7 and position (80, -40)
                // give 2 + 7 + 1 = 10.
                float dd = transform.localPosition.x / _grid.cellWidth + Mathf.Abs(transform.localPosition.y / _grid.cellHeight * _grid.maxPerLine) + 1;
                // Pads to two digits, so 5 becomes "05" and is sent as "/05".
                string number = dd >= 10 ? dd.ToString() : "0" + dd;
                Debug.Log(number);
                UISystemManager.uiManager.chatUI.SendMessage("ChooseFace", "/" + number);
                UISystemManager.uiManager.set_enable(transform.parent.parent, false, true);
                break;
            case "face":
                UISystemManager.uiManager.set_enable(transform.parent.FindChild("faceP"), true, true);
                break;
            case "faceback":
                UISystemManager.uiManager.set_enable(transform.parent, false, true);
                break;
            case "noticelock":
                CodeKepper();
                break;
            default:
                break;
        }
    }



    /// <summary>
    /// Each tap restarts the one-second timer, so a burst is judged only after a full second with
    /// no tap.
    /// </summary>
    void CodeKepper()
    {
        stepcount++;
        // CodeTimeRunner is started by name, which is what lets StopCoroutine with the same name
        // cancel the pending run.
        StopCoroutine("CodeTimeRunner");
        StartCoroutine("CodeTimeRunner");
    }
    IEnumerator CodeTimeRunner()
    {
        yield return new WaitForSeconds(1);
        Debug.Log(stepcount + "__" + codecount + "__" + keycode.Length);
        // A burst whose tap count matches the current step advances codecount. Any other count
        // restarts the sequence from the first step.
        if (stepcount == keycode[codecount])
        {
            codecount++;
            stepcount = 0;
            if (codecount == keycode.Length)
            {
                UISystemManager.uiManager.AnnouncementUI.set_monitor();
                stepcount = 0;
                codecount = 0;
            }
        }
        else
        {
            stepcount = 0;
            codecount = 0;
        }
    }

}
