/*
 * Sell dialog for the bag item currently selected. Start finds its labels, reads the item from
 * bagUI, shows the name hint and defaults the count to everything owned. AddCount and MinusCount
 * wrap the count in countLabel between 1 and the owned amount, and it is mirrored into
 * CountValidCheck. ClickYes checks the range, sends Tool.sell and closes the dialog.
 */
using UnityEngine;
using System;
using Sfs2X.Entities.Data;

public class SellComfirmDlg : MonoBehaviour
{
    string m_toolIndexName = null;
    int m_count = 0;
    int m_price = 0;
    int m_myToolId = 0;

    Transform panelTran = null;
    UILabel tipsLabel = null;
    UILabel countLabel = null;
    UILabel coinLabel = null;
    CountValidCheck checkScript = null;
    UIInput countInput = null;

    // Use this for initialization
    void Start()
    {
        panelTran = transform.FindChild("Panel");        
        tipsLabel = panelTran.FindChild("Tips").GetComponent<UILabel>();
        countLabel = panelTran.FindChild("Count").FindChild("Label").GetComponent<UILabel>();
        countInput = panelTran.FindChild("Count").GetComponent<UIInput>();
        checkScript = panelTran.FindChild("Count").GetComponent<CountValidCheck>();
        coinLabel = panelTran.FindChild("Coin").GetComponent<UILabel>();
        // Order matters: checkScript must be found before GetDataFromParent sets its max, and the
        // item must be read before UpdateShowData looks it up.
        GetDataFromParent();
        UpdateShowData();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// GetDataFromParent in Start overwrites these three fields.
    /// </summary>
    public void SetData(string toolIndexName,int count,int myToolId)
    {
        m_toolIndexName = toolIndexName;
        m_count = count;
        m_myToolId = myToolId;
    }

    void GetDataFromParent()
    {
        BagManager.GoodsInfo item = UISystemManager.uiManager.bagUI.GetCurSelectInfo();
        m_toolIndexName = item.toolIndexName;
        m_count = item.count;
        m_myToolId = item.myToolId;       
        // Caps typed counts at the owned amount.
        checkScript.SetMaxCount(m_count);
    }

    public void UpdateShowData()
    {
        Tools _tool = _System.dateBase.toolinfo[m_toolIndexName];

        //提示窗口显示品质 颜色 和 名称
        string color = _System.pubElemt.GetCol()[(0) + (_tool.quality - 1)];
        string textName = _tool.name;
        string text = MutliLanguage.GetText("bag_text_sell_hint", "[ff3380] " + textName);        

        //设置单价数据
        m_price = (int)_tool.price;
        //显示提示信息
        tipsLabel.text = text;
        // The count starts at the whole owned stack.
        countLabel.text = string.Empty + m_count;
        checkScript.SetCount(string.Empty + m_count);
        coinLabel.text = string.Empty + (int)m_count*_tool.price;
    }

    /// <summary>
    /// Wraps from the owned amount back to 1, then refreshes the coin total.
    /// </summary>
    public void AddCount()
    {
        int count = Convert.ToInt32(countLabel.text);
        if (count < m_count)
        {
            count += 1;
        }
        else
        {
            count = 1;
        }
        countLabel.text = "" + count;
        checkScript.SetCount(string.Empty + count);
        UpdateCoin();
    }

    public void MinusCount()
    {
        int count = Convert.ToInt32(countLabel.text);
        if (count > 1)
        {
            count -= 1;
        }
        else
        {
            count = m_count;
        }
        countLabel.text = "" + count;
        checkScript.SetCount(string.Empty + count);
        UpdateCoin();
    }
    /// <summary>
    /// The total is count times m_price, the unit price truncated to an int; e.g. 3 at 25 gives 75.
    /// </summary>
    public void UpdateCoin()
    {
        int count = Convert.ToInt32(countLabel.text);
        coinLabel.text = string.Empty + (int)count * m_price;
    }

    /// <summary>
    /// Receives UpdateCoinParam from the CountValidCheck on Panel/Count, whose grandparent is this
    /// object, carrying the validated or restored count as text.
    /// </summary>
    public void UpdateCoinParam(string count)
    {
        int data = Convert.ToInt32(count);
        coinLabel.text = string.Empty + (int)data * m_price;
    }

    public void ClickYes()
    {
        int count = Convert.ToInt32(countLabel.text); //出售数量
        // A count outside 1..m_count gets an error box and leaves the dialog open.
        if (count > m_count || count < 1)
        {
            UISystemManager.uiManager.MessageBox(transform, MutliLanguage.GetText("bag_text_sell_error_wrong_num"), -1f);           
            return;
        }        
        //调用出售请求
        SFSObject obj = new SFSObject();
        obj.PutInt("myToolId", m_myToolId);
        obj.PutInt("count", count);
        // bagUI learns the sold count before the request goes out, and the dialog is destroyed
        // without waiting for a reply.
        UISystemManager.uiManager.bagUI.SetSellData(count);
        _System.netWorld.Sendqestion("Tool.sell", obj, false);

        //销毁界面
        UISystemManager.uiManager.DestroyResources(gameObject);
    }
}
