/*
 * Fills the compound dialog from a server reply and lets the player pick how many to compound,
 * from 1 up to the most the owned material allows. The count lives in countLabel and is mirrored
 * into CountValidCheck through SetCount, so a rejected typed value falls back to the last good
 * one. ConfirmCompound passes the label's count to the parent's BagManager.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class CompoundConfirmDlg : MonoBehaviour
{
    public UILabel m_labelTarget = null;
    public UILabel m_labelSource = null;
    public UILabel m_labelSourceCount = null;
    public UILabel m_labelTargetCount = null;
    public UILabel countLabel = null;
    public CountValidCheck checkScript = null;
    public UISlicedSprite m_btnCompound = null;
    public BoxCollider m_colliderBtnCompound = null;

    int m_perNeedCount = 0;
    int m_totalSourceCount = 0;
    int m_maxCount = 0;

    public void SetInfo(ISFSObject result)
    {
        string targetName = result.GetUtfString("targetToolIndexName");
        string sourceName = result.GetUtfString("myToolIndexName");

        // perCompoundNeed must be non-zero, since the maximum is myCount divided by it in whole
        // numbers: 7 owned at 3 each give 2.
        m_totalSourceCount = result.GetInt("myCount");
        m_perNeedCount = result.GetInt("perCompoundNeed");

        //设置目标工具名称
        Tools toolTarget = _System.dateBase.toolinfo[targetName];
        // Quality 1 maps to the first colour tag of GetCol, quality 2 to the second, and so on.
        string colorTa = _System.pubElemt.GetCol()[(0) + (toolTarget.quality - 1)];
        m_labelTarget.text = colorTa + toolTarget.fullName;

        //设置原材料名称和单次所需数量
        Tools toolSource = _System.dateBase.toolinfo[sourceName];
        colorTa = _System.pubElemt.GetCol()[(0) + (toolSource.quality - 1)];
        m_labelSource.text = colorTa + toolSource.fullName + " x" + m_perNeedCount;

        //设置原材料总数
        m_labelSourceCount.text = m_totalSourceCount + MutliLanguage.GetText("common_liangci_ge");

        //设置默认合成
        m_maxCount = m_totalSourceCount / m_perNeedCount;
        m_labelTargetCount.text = m_maxCount + MutliLanguage.GetText("common_liangci_ge");

        //设置合成数量
        countLabel.text = m_maxCount + "";

        // With nothing to compound, the button is greyed and its collider disabled; nothing in
        // this class turns it back on.
        if (m_maxCount == 0)
        {
            m_btnCompound.spriteName = "btn_gray";
            m_colliderBtnCompound.enabled = false;
        }
            
        checkScript.SetCount(string.Empty+m_maxCount);
        checkScript.SetMaxCount(m_maxCount);
    }

    /// <summary>
    /// Wraps from the maximum back to 1; e.g. with m_maxCount 5, 5 goes to 1.
    /// </summary>
    public void AddCount()
    {
        int count = System.Convert.ToInt32(countLabel.text);
        if (count < m_maxCount)
        {
            count += 1;
        }
        else {
            count = 1;
        }
        countLabel.text = "" + count;
        checkScript.SetCount(string.Empty+count);
    }

    /// <summary>
    /// Wraps from 1 up to the maximum.
    /// </summary>
    public void MinusCount()
    {
        int count = System.Convert.ToInt32(countLabel.text);
        if (count > 1)
        {
            count -= 1;
        }
        else
        {
            count = m_maxCount;
        }
        countLabel.text = "" + count;
        checkScript.SetCount(string.Empty + count);
    }

    public void Close()
    {
        Destroy(this.gameObject);
    }

    public void ConfirmCompound()
    {
        int count = System.Convert.ToInt32(countLabel.text);
        BagManager _BagManager = this.transform.parent.GetComponent<BagManager>();
        _BagManager.ConfirmCompound(count); //调用合成操作
    }

    /// <summary>
    /// Matches the UpdateCoinParam message that CountValidCheck sends; here it only copies the
    /// value into countLabel.
    /// </summary>
    public void UpdateCoinParam(string count)
    {
        countLabel.text = count;
    }
}
