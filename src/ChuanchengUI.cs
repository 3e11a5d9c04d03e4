/*
 * Start reads the ChuanchengManager reached through the parent's DJTManeger and passes its
 * beforeID, its typeBA and the owned heroes to ChuanchengRoleList. It then moves this object to
 * the Tip layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChuanchengUI : MonoBehaviour 
{
	[SerializeField]
	private ChuanchengRoleList Rolelist;

	void Awake () 
	{

	}

	void Start()
	{
		DJTManeger dtjmanager = transform.parent.GetComponent<DJTManeger>();
		ChuanchengManager crm = dtjmanager.GetChildChuancheng().GetComponent<ChuanchengManager>();
		int id = crm.beforeID;
		InitRoleList(dtjmanager.GetHaveHeroList(),id,crm.typeBA);
		UISystemManager.uiManager.setlayer(transform,GameLayer.Tip);
	}

	private void InitRoleList(Dictionary<int,CHero> _hero,int _id,TypeBeforeAf _type)
	{
		// A missing Rolelist reference skips building the list.
		if(Rolelist == null)
			return ;
		Rolelist.InitRoleDate(_hero,_id,_type);
	}

}
