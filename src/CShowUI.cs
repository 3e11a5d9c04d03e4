using UnityEngine;

class CShowUI : CShowBase
{

    #region UI指引
    public void show(GameObject o)
    {
    }

    /// <summary>
    /// 指定对象效果
    /// </summary>
    /// <param name="o"></param>
    public void showEffectScale(GameObject o)
    {
    }

    /// <summary>
    /// 指引贴图移动
    /// </summary>
    /// <param name="o">gameobject</param>
    /// <param name="_duration">时间</param>
    /// <param name="_from">起始位置</param>
    /// <param name="_to">目标位置</param>
    public void showEffectPositionX(GameObject o, float _duration, Vector3 _from,Vector3 _to)
    {
        // Reuses one TweenPosition per object, so a later call replaces the previous from, to and
        // duration.
        TweenPosition tp_ = o.GetComponent<TweenPosition>();

        if( tp_ == null)
        {
            tp_ = o.AddComponent<TweenPosition>();
        }

        tp_.duration = _duration;
        tp_.from = _from;
        tp_.to = _to;
        // Enabling starts the tween; values set while it runs take effect from the current
        // progress.
        tp_.enabled = true;
    }

    /// <summary>
    /// 指引贴图移动 y
    /// </summary>
    /// <param name="o"></param>
    /// <param name="_duration"></param>
    /// <param name="_from"></param>
    /// <param name="_to"></param>
    public void showEffectPositionY(GameObject o, float _duration, Vector3 _from, Vector3 _to)
    {
        // Same as the X version; the axis comes only from the from and to vectors given.
        TweenPosition tp_ = o.GetComponent<TweenPosition>();

        if (tp_ == null)
        {
            tp_ = o.AddComponent<TweenPosition>();
        }

        tp_.duration = _duration;
        tp_.from = _from;
        tp_.to = _to;
        tp_.enabled = true;
    }
    /// <summary>
    /// 文本效果
    /// </summary>
    /// <param name="o"></param>
    /// <param name="_charsPerSecond"></param>
    public void showTypeWriteEffect(GameObject o,int _charsPerSecond)
    {
        // One TypewriterEffect per object; a second call only changes the speed and re-enables it.
        TypewriterEffect te_= o.GetComponent<TypewriterEffect>();
        if( te_ == null)
        {
            te_ = o.AddComponent<TypewriterEffect>();
        }

        te_.charsPerSecond = _charsPerSecond;
        te_.enabled = true;
    }
    #endregion
}
