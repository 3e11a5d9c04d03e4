/*
 * Runs on the confirmation box and on its yes and no buttons. Every instance copies xunbao_type
 * from the manager in Awake, so the yes button sends the type chosen when the box was created.
 * Only the root named queren(Clone) also fills the cost and count labels from the manager's
 * prices.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class xunbao_queren : MonoBehaviour {
    public int cost;
    public int type;
    public UILabel _cost,times;
    void Awake()
    {
        set_info();
    }
    private void set_info()
    {
        type = UISystemManager.uiManager.xunbaoUI.xunbao_type;
        if (transform.name == "queren(Clone)")
        {
            switch (type)
            {
                case 1:
                    cost= UISystemManager.uiManager.xunbaoUI.cost1;
                    times.text = "1";
                    break;
                case 2:
                    cost= UISystemManager.uiManager.xunbaoUI.cost12;
                    times.text = "12";
                    break;
                case 3:
                    cost = UISystemManager.uiManager.xunbaoUI.cost50;
                    times.text = "50";
                    break;
            }
            _cost.text = cost.ToString();
        }
    }
    /// <summary>
    /// 点击事件
    /// </summary>
    void OnClick()
    {
        switch (transform.name)
        {
            case "yes":
                //发送网络请求
                SFSObject _temp = new SFSObject();
                // The checkbox counts as ticked when its Checkmark TweenColor target alpha is 1;
                // ask=false is then sent and dontwarm is set.
                if (transform.parent.FindChild("dontwarming").FindChild("Checkmark").GetComponent<TweenColor>().to.a == 1)
                {
                    _temp.PutBool("ask", false);
                    UISystemManager.uiManager.xunbaoUI.dontwarm = true;
                }
                _temp.PutInt("type", type);
                _System.netWorld.Sendqestion("XunBao.xunbao", _temp);
                // Both buttons close the dialog by destroying their grandparent object.
                UISystemManager.uiManager.DestroyResources(transform.parent.parent.gameObject);
                break;
            case "no":
                UISystemManager.uiManager.DestroyResources(transform.parent.parent.gameObject);
                break;
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
