/*
 * Handles clicks on the lucky tree panel by switching on the clicked object's name and sending the
 * matching server request through `_System.netWorld`. It shares state with the panel controller
 * (`lucktree`). `ClickFriendID` stores the chosen friend in `save_firendid`, and `ClickGround` and
 * `VisitFriend` read it back later. The one-key water toggle likewise sets `water_all`, which
 * changes which watering request `ClickGround` sends. Any name not listed is treated as a numeric
 * user id.
 */
using System;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Controllers;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Exceptions;
using Sfs2X.Requests;
using UnityEngine;

public class LuckyTreeClick : MonoBehaviour {

    static Dictionary<string, int> yx;

    void OnClick()
    {
        switch(transform.name)
        {
            case "close": ClickClose(); break;  //关闭
            case "LuckyFruit": ClickLuckyFruit(); break; //幸运果
            case "Ground": ClickGround(); break; //浇水
            case "btn": ClickBtn(); break; //领取
            case "btnRecord": ClickBtnRecord(); break;
            case "wenzi_jintianjiaoshui": Clickjintianjiaoshui(); break;//领取记录
            case "help": break;//幸运树说明
            case "NOFriendBtn": ClickNOFriendBtn();break; //无好友点击
            case "visit": VisitFriend(); break; //前往好友
				case "onekey_water": Set_Onekey_water();break;//一键浇水
            default : ClickFriendID(); break; //点击不同好友
        }
    }
		/// <summary>
		/// The sprite's visibility is both the on-screen state of the toggle and the source of
		/// `water_all`, so the two stay in step.
		/// </summary>
		private void Set_Onekey_water()
		{
			UISprite water_all_on = transform.GetComponent<UISprite>();
			if(!water_all_on.enabled)
			{
				water_all_on.enabled = true;
				_System.uiManager.lucktree.water_all = true;
			}
			else
			{
				water_all_on.enabled = false;
				_System.uiManager.lucktree.water_all = false;
			}
		}
    #region 无好友点击
    void ClickNOFriendBtn()
    {
        _System.netWorld.SendQuestionScenceInfo("Friend.getFriendList", true);
    }
    #endregion
    #region 幸运树说明
    void ClickLuckyTree()
    {
        _System.uiManager.lucktree.SetLuckyTreeExplain();
    }
    #endregion
    void Clickjintianjiaoshui()
    {
        _System.uiManager.lucktree.SetRecord();
    }
    #region 领取与记录按钮
    /// <summary>
    /// The fruit is only claimed if the panel reports one is available, but the popup is closed
    /// either way.
    /// </summary>
    void ClickBtn()
    {
			if(_System.uiManager.lucktree.isHaveLuckyFruit)
			_System.netWorld.SendQuestionScenceInfo("LuckyTree.getRuyiguo",false);
			_System.uiManager.DestroyResources(transform.parent.gameObject);
    }
    void ClickBtnRecord()
    {
        _System.uiManager.DestroyResources(transform.parent.gameObject);
    }
    #endregion

    //关闭幸运树界面
    void ClickClose()
    {
			_System.netWorld.SendQuestionScenceInfo("User.mainData", true);
    }
    //点击幸运的果子,更换提示信息
    void ClickLuckyFruit()
    {
        _System.uiManager.lucktree.SetLuckyTreeReward();
    }

    void ClickGround()
    {
        //刷新，入口不同，繁殖浇水接口将有所不同
				int friendId = 	_System.uiManager.lucktree.save_firendid;
				// Your own tree is watered without parameters. A friend's tree uses either the
				// one-key request or a single-tree request carrying the last friend id chosen in
				// `ClickFriendID`.
				if(UISystemManager.uiManager.lucktree.type == LuckyTreeMainType.self)
				{
					_System.netWorld.SendQuestionScenceInfo("LuckyTree.waterTree",false);
				}
        else
        {
					if(_System.uiManager.lucktree.water_all)
						_System.netWorld.SendQuestionScenceInfo("LuckyTree.OneKeyWaterTree",false);
					else
					{
						SFSObject param = new SFSObject();
						param.PutInt("userId", friendId);
						_System.netWorld.Sendqestion("LuckyTree.waterTree", param, false);
					}
        }
    }
    /// <summary>
    /// Reaches here for any unlisted name; `Convert.ToInt32` throws a `FormatException` if the name
    /// is not numeric.
    /// </summary>
    void ClickFriendID()
    {
        VisitManager.BasicInfo info = new VisitManager.BasicInfo();
				CFriendInfo[] obs = _System.uiManager.lucktree.GetFriendListInfo();
				// An id of -1 means your own tree. It is checked before the friend list is
				// searched, so it is requested even when the list is empty.
				if(System.Convert.ToInt32(name) == -1)
				{
					//点击自己
					_System.uiManager.lucktree.choose_num = -1;	
					_System.netWorld.SendQuestionScenceInfo("LuckyTree.getLuckyTreeMainInfo", false);
					return;
				}
				// A match stores the friend's id for later watering and visiting. If no friend has
				// that id, nothing is sent.
				for(int i = 0; i < obs.Length; ++i)
				{
					if(obs[i].userId == System.Convert.ToInt32(name))
					{
						//点击别人
						int friendId = obs[i].userId;
						_System.uiManager.lucktree.save_firendid = friendId;
						_System.uiManager.lucktree.choose_num = friendId;
						SFSObject param = new SFSObject();
						param.PutInt("userId",friendId);
						_System.netWorld.Sendqestion("LuckyTree.getLuckyTreeMainInfoOther", param, false);
						return;
					}
				}
    }
    /// <summary>
    /// Uses the friend chosen last in `ClickFriendID`. The visit request is sent first, then the
    /// boss is cleared and that friend's tree is requested.
    /// </summary>
    void VisitFriend()
    {
        VisitManager.BasicInfo info = new VisitManager.BasicInfo();
				CFriendInfo[] obs = _System.uiManager.lucktree.GetFriendListInfo();
			for(int i = 0; i < obs.Length; ++i)
			{
				if(obs[i].userId == _System.uiManager.lucktree.save_firendid)
				{
					SFSObject param = new SFSObject();
					param.PutInt("friendRoleId",obs[i].userRoleId);
					param.PutInt("friendUserId",obs[i].userId);
					_System.netWorld.Sendqestion("Friend.visitFriend", param);
					_System.scence.DestroyBoss();
					_System.scence.Resoure.RequestOtherLuckyTree(obs[i].userId);
					return;
				}
			}
    }
}
