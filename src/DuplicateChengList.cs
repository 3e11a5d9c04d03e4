using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The cities of the campaign map, children named by city id ("1", "2", ...) with a
/// DuplicateClick. Cities up to the one being fought (curfight) can be entered, a city with a
/// master shows the master's name, and the attack marker goes to the current city.
/// </summary>
public class DuplicateChengList : MonoBehaviour
{
	public void InitChengList(int[] status, int[] dungeons, int curfight, Dictionary<int, string> masterMap)
	{
		duplicateBGInfo bg = transform.parent.parent.GetComponent<duplicateBGInfo>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform city = transform.GetChild(i);
			int id = System.Convert.ToInt32(city.name);
			city.collider.enabled = id <= curfight;
			Transform master = city.FindChild("master");
			if (master != null)
				master.GetComponent<UILabel>().text = masterMap.ContainsKey(id) ? masterMap[id] : string.Empty;
			if (id == curfight)
				bg.SetAtkTexturePos(transform.localPosition + city.localPosition);
		}
	}
}
