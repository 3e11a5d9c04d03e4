/*
 * Handles clicks in the levy popup. close just destroys the popup. Any other object name is parsed
 * as a levy id, sent as levyid with Dungeons.putLevyRequest, and then the popup is destroyed.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
public class zhengjiClick : MonoBehaviour 
{
	private void OnClick()
	{
		string objname = transform.name;
		switch (objname)
		{
		case "close":
			UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
			break;
		
		default:
			// The clicked object's name must be an integer, matching the way ZhenJI names its
			// slots.
			int id = System.Convert.ToInt32(transform.name);
			Sfs2X.Entities.Data.SFSObject data_zhengji = new Sfs2X.Entities.Data.SFSObject();
			data_zhengji.PutInt("levyid" , id);
			_System.netWorld.Sendqestion("Dungeons.putLevyRequest" , data_zhengji , false);
			UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
			break;
		}
	}
}
