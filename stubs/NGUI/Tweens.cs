// Stand-in for NGUI 2.x (global namespace): tweens UITweener, TweenPosition, TweenScale, TweenColor. They run on the virtual clock. Called members only.
using UnityEngine;

/// <summary>
/// Runs factor from 0 to 1 over duration seconds (after delay), each frame in Update, and applies the
/// eased value through OnUpdate. Once: at the end eventReceiver gets callWhenFinished (with this tween),
/// then the tween turns itself off unless the receiver restarted it. Loop starts over; PingPong turns back.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool mStarted;
    float mStartTime;
    float mDuration;
    float mAmountPerDelta = 1f;
    float mFactor;

    /// <summary>Progress 0..1 (before easing).</summary>
    public float factor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

    float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f);
            }
            return mAmountPerDelta;
        }
    }

    void Start() { Update(); }

    void Update()
    {
        float delta = Time.deltaTime;
        float time = Time.time;
        if (!mStarted) { mStarted = true; mStartTime = time + delay; }
        if (time < mStartTime) return;

        mFactor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
            else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
        }

        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            // A receiver that reset factor (to start the next stage) keeps the tween running.
            if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f)) enabled = false;
        }
        else Sample(mFactor, false);
    }

    /// <summary>Back to the start: the delay counts again and the start value is applied at once.</summary>
    public void Reset()
    {
        mStarted = false;
        mFactor = mAmountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    void Sample(float f, bool isFinished)
    {
        float val = Mathf.Clamp01(f);
        switch (method)
        {
            case Method.EaseIn: val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val)); break;
            case Method.EaseOut: val = Mathf.Sin(0.5f * Mathf.PI * val); break;
            case Method.EaseInOut: val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI); break;
            case Method.BounceIn: val = Bounce(val); break;
            case Method.BounceOut: val = 1f - Bounce(1f - val); break;
        }
        OnUpdate(val, isFinished);
    }

    static float Bounce(float v)
    {
        if (v < 0.363636f) return 7.5685f * v * v;
        if (v < 0.727272f) { v -= 0.545454f; return 7.5625f * v * v + 0.75f; }
        if (v < 0.909090f) { v -= 0.818181f; return 7.5625f * v * v + 0.9375f; }
        v -= 0.9545454f;
        return 7.5625f * v * v + 0.984375f;
    }

    /// <summary>Applies the eased value (0 = from, 1 = to).</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);
}

/// <summary>Tweens the local position.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f, bool isFinished)
    {
        transform.localPosition = from * (1f - f) + to * f;
    }
}

/// <summary>Tweens the local scale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f, bool isFinished)
    {
        transform.localScale = from * (1f - f) + to * f;
    }
}

/// <summary>Tweens the colour of the widget on the same object.</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float f, bool isFinished)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = from * (1f - f) + to * f;
    }
}
