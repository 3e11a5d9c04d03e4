/*
 * Routes a click on the visit screen by the clicked object's name. Item buttons go to the visit UI
 * with their slot number. Named buttons leave the visit, forward the friend button, open the
 * comparison or send a one-key pick-up request, and unknown names do nothing.
 */
using System;
using UnityEngine;
using Sfs2X.Entities.Data;

public class VisitClick : MonoBehaviour
{


    void OnClick()
    {
        string GOname = this.transform.name;
        // Only the single character after item_ is parsed, so item_3 gives 3 but item_12 gives 1;
        // a non-digit there makes Convert.ToInt32 throw.
        if (GOname.IndexOf("item_") == 0)
        {
            int i = Convert.ToInt32(GOname.Substring("item_".Length, 1));
            UISystemManager.uiManager.visitUI.ClickItem(i);
            return;
        }
        switch (GOname)
        {
            // Leaving turns watering off, asks the server for main data, clears the visited
            // scene's model, items and any boss, then resets get status and restarts the camera.
            case "back":
                LuckyTreeScence.isWaterAble = false;
                _System.scence.scenceEffect.SetIsWater(false);
                _System.netWorld.SendQuestionScenceInfo("User.mainData", false, true);
                _System.battle.showRole.DestroyShoeRoleMod();
                _System.scence.Resoure.DestroyAllitem();
                //如果是boss
                if (_System.gamedate.isShowBoss(ScenceManager.accessfrienduserID, ScenceManager.accessfriendroleID))
                {
                    _System.scence.DestroyBoss();
                    if (UISystemManager.uiManager.bossInfoUI != null)
                    {
                        GameObject.Destroy(UISystemManager.uiManager.bossInfoUI.gameObject);
                    }
                }

                _System.scence.Resoure.ResetGetStatus(true);
                Camera simpleCamera = _System.Instance.ScenceCamera;
                simpleCamera.GetComponent<CameraMove>().StartCameraInit();
                break;
            case "friend":
                UISystemManager.uiManager.visitUI.ClickFriendBtn();
                break;
            // Same teardown of model, items and boss as back, but without the network or camera
            // steps, before requesting the comparison.
            case "ShowModel":
                _System.battle.showRole.DestroyShoeRoleMod();
                _System.scence.Resoure.DestroyAllitem();
                //如果是boss
                if (_System.gamedate.isShowBoss(ScenceManager.accessfrienduserID, ScenceManager.accessfriendroleID))
                {
                    _System.scence.DestroyBoss();
                    if (UISystemManager.uiManager.bossInfoUI != null)
                    {
                        GameObject.Destroy(UISystemManager.uiManager.bossInfoUI.gameObject);
                    }
                }
                UISystemManager.uiManager.visitUI.SendCompareRequest();
                break;
            case "onekey_get":
                // The request carries only the visited friend's user id.
                SFSObject sf_req = new SFSObject();
                sf_req.PutInt("userId", ScenceManager.accessfrienduserID);
                _System.netWorld.Sendqestion("LuckyTree.oneKeyPickUp", sf_req, false);
                break;
            default:
                break;
        }

    }
}
