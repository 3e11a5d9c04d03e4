/*
 * Handles dragging jade between a list and an equipment's holes on the XQManager screen, and sends
 * Jade.mountJade requests. Pressing records the drag in a static flag shared by every instance.
 * OnDrag hands this slot's icon to the DragTextrue helper while the flag is set, and releasing
 * calls its parameterless SetAtlas. OnDrop checks the drag's start object and this object's name
 * to mount a listed jade into this hole, or to send -1 for a jade dragged out of a hole.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
public class yushi_click : MonoBehaviour {
    public DragTextrue drag;
    public int numid = -1;
	static bool mIsDragging = false;
    static Dictionary<string, int> zy = new Dictionary<string, int>{
        {"yushikuang",0},
    };
	/// <summary>
	/// The object named yushikuang never starts a drag, because its press is treated as a release.
	/// </summary>
	void OnPress(bool isPressed)
	{
		if(this.transform.name == "yushikuang")
		{
			isPressed = false;
		}
        mIsDragging = isPressed;
        if (!isPressed)
        {
            SetGenBat();
        }
        
	}
	void SetGenBat()
	{
        drag.SetAtlas();
	}
	void OnDrop()
	{
		// Drops do nothing until an equipment is selected, that is while equip_id is 0.
		if(UISystemManager.uiManager.ystUI.xq().equip_id != 0)
		{
            if (drag.GetStartTran().name != "yushikuang" && drag.GetStartTran().name != "baoshi")
			{
				if(this.transform.name =="yushikuang" || this.transform.name == "baoshi")
				{
					XQManager xq = UISystemManager.uiManager.ystUI.xq();
                    Dictionary<int, CitemInfo> _list = new Dictionary<int, CitemInfo>();
					_list = UISystemManager.uiManager.ystUI.get_numjewellist();
					int begin_count = 0;
					string bat_name = drag.GetStartTran().name;
					// List slots yushi1–yushi4 are offsets from xq.yushi_info_count. With
					// yushi_info_count 4 and a drag from yushi3, key 6 is used. Any other name
					// keeps offset 0.
					switch(bat_name)
					{
					case "yushi1":
						begin_count = 0;
						break;
					case "yushi2":
						begin_count = 1;
						break;
					case "yushi3":
						begin_count = 2;
						break;
					case "yushi4":
						begin_count = 3;
						break;
					}
					SFSObject sfsObject = new SFSObject();
					sfsObject.PutInt("myToolId_jade",_list[xq.yushi_info_count+begin_count].myToolId);
					sfsObject.PutInt("myToolId_equipment",xq.equip_id);
					// The hole id is this drop target's numid.
					sfsObject.PutInt("holeId",numid);
					sfsObject.PutInt("heroId",xq.hero_id);
					_System.netWorld.Sendqestion("Jade.mountJade",sfsObject);
					xq.warm_type = 1;
				}
			}
            // A drag out of a hole sends jade id -1 with the start object's hole id. Here the
            // XQManager is taken from this object's parent, not from ystUI.
            if (drag.GetStartTran().name == "baoshi")
            {
                if (this.transform.name != "baoshi")
                {
                    XQManager xq = this.transform.parent.GetComponent<XQManager>();
                    long money = _System.gamedate.GetMainDate().assets;
                    SFSObject sfsObject = new SFSObject();
                    sfsObject.PutInt("myToolId_jade", -1);
                    sfsObject.PutInt("myToolId_equipment", xq.equip_id);
                    sfsObject.PutInt("holeId", drag.GetStartTran().GetComponent<yushi_click>().numid);
                    sfsObject.PutInt("heroId", xq.hero_id);
                    _System.netWorld.Sendqestion("Jade.mountJade", sfsObject);
                    xq.warm_type = 2;
                }
            }
            
		}
	}
	void OnDrag()
	{
        if (mIsDragging)
        {
            if (UISystemManager.uiManager.ystUI.xq().equip_id != 0)
            {
                // Only a slot whose tx icon is showing can be dragged; its atlas and sprite name
                // are passed to the helper.
                if (!this.transform.FindChild("tx").GetComponent<UISprite>().enabled)
                {
                    return;
                }
                Transform tran = transform.FindChild("tx");
                UISprite sp = tran.GetComponent<UISprite>();
                drag.SetAtlas(transform, sp.atlas, sp.sprite.name);
            }
        }
	}

    void Awake()
    {
    }
}
