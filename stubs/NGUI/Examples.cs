// Stand-in for NGUI 2.x example scripts (global namespace): TypewriterEffect and UIItemStorage (with the project's SetInitInfo). Called members only.
using UnityEngine;

/// <summary>
/// Reveals the label's (wrapped) text charsPerSecond characters a second on the virtual clock; '.', '!', '?'
/// and line breaks hold four times as long. Removes itself when the whole text shows.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 40;

    UILabel mLabel;
    string mText;
    int mOffset;
    float mNextChar;

    void Update()
    {
        if (mLabel == null)
        {
            mLabel = GetComponent<UILabel>();
            if (mLabel == null) { Destroy(this); return; }
            mText = mLabel.processedText;
        }
        if (mOffset < mText.Length)
        {
            if (mNextChar <= Time.time)
            {
                charsPerSecond = Mathf.Max(1, charsPerSecond);
                float delay = 1f / charsPerSecond;
                char c = mText[mOffset];
                if (c == '.' || c == '\n' || c == '!' || c == '?') delay *= 4f;
                mNextChar = Time.time + delay;
                mLabel.text = mText.Substring(0, ++mOffset);
            }
        }
        else Destroy(this);
    }
}

/// <summary>An item storage panel; SetInitInfo records the slot last chosen and its description.</summary>
public class UIItemStorage : MonoBehaviour
{
    public Transform selectedItem;
    public string itemInfo = "";

    public void SetInitInfo(Transform item, string info)
    {
        selectedItem = item;
        itemInfo = info;
    }
}
