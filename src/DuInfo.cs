/*
 * Shows a dungeon's ration as current/max text and a fill bar, and counts down its remaining
 * cooldown on a label with a clock icon. The full-info SetJunLiang sets both max and cooldown; the
 * other overloads update only the current value against the last max, which is 150 until set. The
 * request overload also restarts the countdown and copies the ration to the parent's Duplicate.
 * The tips label is shown only while the bar is below full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DuInfo : MonoBehaviour
{
    [SerializeField]
    private UILabel cur;

    [SerializeField]
    private UILabel max;

    [SerializeField]
    private UILabel time;

    [SerializeField]
    private UISprite zhengji;

    [SerializeField]
    private UISprite clock;

    [SerializeField]
    public UILabel tips;

    [SerializeField]
    private UISlider bar;

    public UITexture gift_warmming;

    /// <summary>
    /// Seconds left as last set by SetJunLiang; the countdown does not lower it each tick and only
    /// writes the final value back.
    /// </summary>
    private int remaintime;

    private int _cur;

    private string local_tips = string.Empty;

    private int _max = 150;


    /// <summary>
    /// 获得副本剩余cd时间
    /// </summary>
    /// <returns></returns>
    public int GetCoolTime()
    {
        return remaintime;
    }

    public void SetJunLiang(Duplicate.CDuplicateInfo info)
    {
        cur.text = info.ration.ToString();
        max.text = "/" + info.maxration.ToString();

        _max = info.maxration;

        _cur = info.ration;
        local_tips = info.levyTips;
        remaintime = info.remaintime;
        // Both sides are cast to float to avoid integer division: 75 of 150 gives 0.5.
        bar.sliderValue = (float) _cur/(float) _max;

        if (bar.sliderValue >= 1.0f)
        {
            tips.enabled = false;
        }
        else
        {
            tips.enabled = true;
        }

        if (info.remaintime != 0)
        {
            time.enabled = true;
            clock.enabled = true;
            // Each tick starts a new coroutine, so stopping all first ends any earlier countdown
            // chain before a new one begins.
            StopAllCoroutines();
            StartCoroutine(SetTime(info.remaintime));
        }
        else
        {
            time.enabled = false;
            clock.enabled = false;
        }
    }

    public void SetJunLiang(Duplicate.CputLevyRequest p)
    {
        cur.text = p.ration.ToString();
        _cur = p.ration;

        bar.sliderValue = (float) _cur/(float) _max;

        if (bar.sliderValue >= 1.0f)
        {
            tips.enabled = false;
        }
        else
        {
            tips.enabled = true;
        }

        remaintime = p.remaintime;

        if (p.remaintime != 0)
        {
            time.enabled = true;
            clock.enabled = true;
            StopAllCoroutines();
            StartCoroutine(SetTime(p.remaintime));
        }
        else
        {
            time.enabled = false;
            clock.enabled = false;
        }

        Transform _button = transform.parent;
        Duplicate button = _button.GetComponent<Duplicate>();
        button.curRation = p.ration;
    }

    public void SetJunLiang(int curJunLiang)
    {
        cur.text = curJunLiang.ToString();
        _cur = curJunLiang;
        bar.sliderValue = (float)_cur / (float)_max;

        if (bar.sliderValue >= 1.0f)
        {
            tips.enabled = false;
        }
        else
        {
            tips.enabled = true;
        }
    }


/// <summary>
/// Shows h:m:s without padding, so 3725 gives 1:2:5, waits a second, then restarts itself with one
/// less; a call with 0 or less still shows and waits once before hiding the label and clock.
/// </summary>
private IEnumerator SetTime(int remaintime)
{
    int shi = remaintime/3600;
    float min = (remaintime%3600)/60;
    float miao = remaintime%60;
    time.text = shi.ToString() + ":" + min.ToString() + ":" + miao.ToString();
    yield return new WaitForSeconds(1.0f);
    int nextTime = remaintime - 1;
    if (remaintime <= 0)
    {
        this.remaintime = remaintime;
        this.time.enabled = false;
        clock.enabled = false;
        yield break;
    }

    StartCoroutine(SetTime(nextTime));
}
}
