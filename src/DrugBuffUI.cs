/*
 * Shows a temporary list of buff messages, each with a countdown. OpenUI loads the prefab under
 * the main info UI. SetMessages then builds one row per message and turns each end timestamp into
 * seconds left. It starts two coroutines: one ticks every row down once a second, the other
 * destroys the whole panel after three seconds.
 */
using UnityEngine;
using System.Collections;

public class DrugBuffUI : MonoBehaviour 
{
	[SerializeField]
	GameObject itemResource;

	[SerializeField]
	UIGrid listGrid;

    [SerializeField]
    UISlicedSprite bg;

	UILabel[] timesLabel;
	int[] timesLeave;


    //参数，消息，时间戳
    public static void OpenUI(string[] msgs, int[] times)
    {
        if (UISystemManager.uiManager.mainInfo == null)
        {
            return;
        }

        // The instance takes the prefab's name, which is the last part of the resource path, so a
        // second call while a panel is open returns here.
        if (UISystemManager.uiManager.mainInfo.transform.FindChild("DrugBuffUI"))
        {
            return;
        }

        var res = Resources.Load("UI/Drug/DrugBuffUI") as GameObject;
        var go = Instantiate(res) as GameObject;
        go.name = res.name;
        go.transform.parent = UISystemManager.uiManager.mainInfo.transform;
        go.transform.localPosition = res.transform.localPosition;
        go.transform.localScale = res.transform.localScale;

        go.GetComponent<DrugBuffUI>().SetMessages(msgs, times);

    }

    public void SetMessages(string[] msgs, int[] times)
    {
        // 设置前置时间
        int curTime = _System.GetCurrentTime();
        //得到数组数量
        timesLabel = new UILabel[msgs.Length];
        timesLeave = new int[msgs.Length];

        // Rows stop at the shorter array. Label slots past that stay null, but their timesLeave
        // entries stay 0, so the countdown never touches them.
        for (int i = 0; i < msgs.Length && i < times.Length; i++)
        {
            GameObject obj = (GameObject)Instantiate(itemResource);
            obj.transform.parent = listGrid.transform;
            obj.transform.localPosition = itemResource.transform.localPosition;
            obj.transform.localScale = itemResource.transform.localScale;

            obj.transform.FindChild("text").GetComponent<UILabel>().text = msgs[i];

            // times holds end timestamps: an end of 1300 at current time 1000 gives 300 seconds,
            // shown as 05:00. Past timestamps clamp to 0.
            int leaveTime = times[i] - curTime;
            if (leaveTime < 0)
            {
                leaveTime = 0;
            }

            timesLabel[i] = obj.transform.FindChild("time").GetComponent<UILabel>();
            timesLeave[i] = leaveTime;
            obj.transform.FindChild("time").GetComponent<UILabel>().text = "[00aeef]" + int_to_time(leaveTime, false);
        }

        // The background height then grows 32 per message on a base of 50, so three messages give
        // 146. It uses msgs.Length even when times is shorter.
        listGrid.Reposition();

        //根据数量调整背景大小
        bg.transform.localScale = new Vector3(bg.transform.localScale.x, 50 + msgs.Length * 32, bg.transform.localScale.z);

        //协程负责减时间和删除自己
        StartCoroutine(TimeDownRoutine());
        StartCoroutine(TimeDownClose());
    }

    /// <summary>
    /// Each pass waits one second, decrements every nonzero row and starts a fresh copy of itself,
    /// so it repeats until the object is destroyed.
    /// </summary>
    IEnumerator TimeDownRoutine()
    {
        yield return new WaitForSeconds(1.0f);

        for (int i = 0; i < timesLeave.Length && i < timesLabel.Length; i++)
        {
            if (timesLeave[i] > 0)
            {
                timesLeave[i]--;
                timesLabel[i].text = "[00aeef]" + int_to_time(timesLeave[i], false);
            }
        }
        StartCoroutine(TimeDownRoutine());
    }

    IEnumerator TimeDownClose()
    {
        yield return new WaitForSeconds(3.0f);
        Destroy(gameObject);
    }

	/// <summary>
	/// Formats seconds. With hours false, 125 gives 02:05 and minutes are not capped at 60. With
	/// hours true, 3725 gives 01:02:05.
	/// </summary>
	private string int_to_time(int time, bool hours = true){
		string temp = string.Empty;

		int n = 0;
		int n1 = 0;
		if (hours) {
			n1 = time % 60;
			if (n1 < 10)
				temp = ":0" + n1.ToString ();
			else
				temp = ":" + n1.ToString ();
			n = (int)(time / 60);
			n1 = n % 60;
			if (n1 < 10) {
				temp = ":0" + n1.ToString () + temp;
			} else {
				temp = ":" + n1.ToString () + temp;
			}
				
			n = (int)(time / 3600);
			if (n < 10) {
				temp = "0" + n + temp;
			} else {
				temp = n + temp;
			}
		} else {
			n = (int)(time / 60 );
			if (n < 10) {
				temp = "0" + n.ToString ();
			} else {
				temp = n.ToString ();
			}
			n = time % 60;
			if (n < 10) {
				temp = temp + ":0" + n.ToString();
			} else {
				temp = temp + ":" + n.ToString();
			}
		}
		return temp;
	}
}
