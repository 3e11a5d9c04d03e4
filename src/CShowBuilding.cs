/*
 * Configures NGUI tweens on building objects; only showEffectScale has a body, giving a one-shot
 * 1.5-second bounce from zero up to the object's current scale.
 */
using UnityEngine;

class CShowBuilding : CShowBase
{

    #region 建造物指引
    public void show(GameObject o)
    {

    }
    /// <summary>
    /// 放大建筑物效果
    /// </summary>
    /// <param name="o"></param>
    public void showEffectScale(GameObject o)
    {
        TweenScale ts_ = o.GetComponent<TweenScale>();

        if (ts_ == null)
        {
            ts_ = o.AddComponent<TweenScale>();
        }
        ts_.method = UITweener.Method.BounceIn;
        ts_.style = UITweener.Style.Once;
        ts_.duration = 1.5f;
        ts_.from = Vector3.zero;
        // The target is read from localScale at call time; enabled is not set, so a reused
        // disabled TweenScale stays off while a newly added one starts enabled.
        ts_.to = o.transform.localScale;
    }
    /// <summary>
    /// 指引贴图移动
    /// </summary>
    /// <param name="o">gameobject</param>
    /// <param name="_duration">时间</param>
    /// <param name="_from">起始位置</param>
    /// <param name="_to">目标位置</param>
    public void showEffectPositionX(GameObject o, float _duration, Vector3 _from, Vector3 _to)
    { 

    }

    public void showEffectPositionY(GameObject o, float _duration, Vector3 _from, Vector3 _to)
    {

    }
    #endregion
}
