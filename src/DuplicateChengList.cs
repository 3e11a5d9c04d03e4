using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The cities of the campaign map, children named by city id ("1", "2", ...) with a
/// DuplicateClick. dungeons lists the map's city ids and status, at the same index, each city's
/// state (1 = all its strongholds cleared, shown by its "pass" mark). A listed city up to the one
/// being fought (curfight) can be entered, a city with a master shows the master's name, and the
/// attack marker goes to the current city.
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
			int index = System.Array.IndexOf(dungeons, id);
			city.GetComponent<UISprite>().enabled = index >= 0;
			city.collider.enabled = index >= 0 && id <= curfight;
			city.FindChild("pass").GetComponent<UISprite>().enabled = index >= 0 && index < status.Length && status[index] == 1;
			city.FindChild("master").GetComponent<UILabel>().text = masterMap.ContainsKey(id) ? masterMap[id] : string.Empty;
			if (id == curfight)
				bg.SetAtkTexturePos(transform.localPosition + city.localPosition);
		}
	}
}
