/*
 * Spawns loot around a boss: BossInstanceDropItem walks ItemList and, for each entry, every
 * template in dropDownItemCount with the same toolIndexName, and InstanceItem clones that
 * template's Transform under the given parent at a random spot near the position Start cached,
 * then copies the entry's type, name and id onto its DropDownItemAttribute.
 */
using System.Collections.Generic;

using UnityEngine;
using System;
using LitJson;

public class BossDropItem : MonoBehaviour
{
	
	[Serializable]
	public class CDropItem
	{
		public Transform item;	
		public int id;
		public string toolIndexName;
		public DropItemType type;
	}
	public CDropItem[] dropDownItemCount;
	public List<CDropItem> ItemList;
	
	private Vector3 bossPos;
	[SerializeField]
	private float radius;
	
	// Use this for initialization
	void Start ()
	{
		// RangPos reads this cached value, so drops made before Start runs scatter around the
		// origin instead.
		bossPos= transform.localPosition;
	}
	private void InstanceItem(CDropItem c,Transform t,Transform _parent)
	{
		GameObject obj=Instantiate(t.gameObject) as GameObject;
		obj.transform.parent= _parent;
		obj.transform.localPosition= RangPos();
		obj.name="bossItem";
		DropDownItemAttribute dropdownAttribute=obj.transform.GetComponent<DropDownItemAttribute>();
		dropdownAttribute.item.type= c.type; 
		dropdownAttribute.item.indexName = c.toolIndexName;
		// The entry's id is what fills item.count.
		dropdownAttribute.item.count= c.id;

	}
	
	private Vector3 RangPos()
	{
		// With radius 2 and bossPos (1,0,3), x falls in -1..3 and z in 3..5, so drops spread on
		// one side along z only.
		return new Vector3(bossPos.x+UnityEngine.Random.Range(-radius,radius),bossPos.y,bossPos.z+UnityEngine.Random.Range(0,radius));
	}
	
	public bool BossInstanceDropItem(Transform _parent)
	{
		if (ItemList==null)
		{
			return false;	
		}
		foreach (var item in ItemList) {
			
			for (int i=0;i<dropDownItemCount.Length;i++)
			{
				if (item.toolIndexName!=dropDownItemCount[i].toolIndexName)
				{
					continue;
				}
				InstanceItem(item,dropDownItemCount[i].item,_parent);
				
			}
		}
		return true;
	}
	
	
}
