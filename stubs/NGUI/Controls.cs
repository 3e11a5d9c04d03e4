// Stand-in for NGUI 2.x (global namespace): controls UISlider, UIInput, UICheckbox, UIImageButton, UIButtonMessage, UISpriteAnimation. Called members only.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A slider or progress bar; sliderValue is kept in 0..1.</summary>
public class UISlider : MonoBehaviour
{
    [SerializeField] float rawValue = 1f;

    public float sliderValue
    {
        get { return rawValue; }
        set { rawValue = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// A text field shown through its label: the label shows the text, or the label's first text while the text is empty.
/// </summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int maxChars;

    string mText = "";
    string mDefaultText = "";
    bool mDoInit = true;
    bool mSelected;

    public string text
    {
        get { Init(); return mText; }
        set
        {
            Init();
            mText = value ?? "";
            if (label != null) label.text = mText.Length > 0 ? mText : mDefaultText;
        }
    }

    /// <summary>Whether the field has the keyboard focus.</summary>
    public bool selected
    {
        get { return mSelected; }
        set { Init(); mSelected = value; }
    }

    void Awake() { Init(); }

    void Init()
    {
        if (!mDoInit) return;
        mDoInit = false;
        if (label == null) label = GetComponentInChildren<UILabel>();
        if (label != null) mDefaultText = label.text;
    }
}

/// <summary>
/// A checkbox (or radio button when radioButtonRoot is set: checking one unchecks the others under that root).
/// A click toggles it; checkSprite shows the state by its alpha. startsChecked is applied in Start.
/// </summary>
public class UICheckbox : MonoBehaviour
{
    public static UICheckbox current;

    public UISprite checkSprite;
    public bool startsChecked = true;
    public Transform radioButtonRoot;

    bool mChecked = true;
    bool mStarted;

    public bool isChecked
    {
        get { return mChecked; }
        set { if (radioButtonRoot == null || value) Set(value); }
    }

    void Awake() { mChecked = startsChecked; }

    void Start()
    {
        mChecked = !startsChecked;
        mStarted = true;
        Set(startsChecked);
    }

    void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            mChecked = state;
            startsChecked = state;
            if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
            return;
        }
        if (mChecked == state) return;
        if (radioButtonRoot != null && state)
        {
            List<UICheckbox> all = new List<UICheckbox>();
            Collect(radioButtonRoot, all);
            foreach (UICheckbox cb in all) if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
        }
        mChecked = state;
        if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
        current = this;
    }

    static void Collect(Transform t, List<UICheckbox> list)
    {
        UICheckbox cb = t.GetComponent<UICheckbox>();
        if (cb != null) list.Add(cb);
        for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), list);
    }
}

/// <summary>A button that shows normalSprite or pressedSprite on its target sprite.</summary>
public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string pressedSprite;

    void Awake() { if (target == null) target = GetComponentInChildren<UISprite>(); }

    void OnEnable() { Show(normalSprite); }

    void OnPress(bool pressed) { if (enabled) Show(pressed ? pressedSprite : normalSprite); }

    void Show(string name)
    {
        if (target != null && !string.IsNullOrEmpty(name)) target.spriteName = name;
    }
}

/// <summary>On a click sends functionName to target (this object when none), with this object as the argument.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (enabled && !string.IsNullOrEmpty(functionName))
            (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>Plays the atlas sprites whose names start with namePrefix on this object's sprite, in name order.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;

    UISprite mSprite;
    List<string> mNames = new List<string>();
    float mDelta;
    int mIndex;

    void Start()
    {
        mSprite = GetComponent<UISprite>();
        mNames.Clear();
        if (mSprite != null && mSprite.atlas != null)
            foreach (UIAtlas.Sprite s in mSprite.atlas.spriteList)
                if (string.IsNullOrEmpty(namePrefix) || s.name.StartsWith(namePrefix)) mNames.Add(s.name);
        mNames.Sort(string.CompareOrdinal);
    }

    void Update()
    {
        if (mSprite == null || mNames.Count < 2 || framesPerSecond <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (rate < mDelta)
        {
            mDelta -= rate;
            if (++mIndex >= mNames.Count) { if (!loop) { enabled = false; return; } mIndex = 0; }
            mSprite.spriteName = mNames[mIndex];
        }
    }
}
