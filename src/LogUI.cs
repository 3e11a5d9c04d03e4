/*
 * Fills a log panel: InitLogInfo loads the record template when none is assigned, clones one row
 * per entry under list, and fills each row's time and description labels from showTime and
 * content.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;


public class LogUI : MonoBehaviour
{
	[SerializeField]
	private Transform list;
	[SerializeField]
	private Transform child;
	[SerializeField]
	private string time;
	[SerializeField]
	private string des;

	Transform onself;
	void Start()
	{
		onself=transform;
	}
	public void InitLogInfo(List<CgetLegionLogList> _list)
	{
		SetChild();
		if (list == null)
			return;
		int imax=_list.Count;
		Vector3 _v=child.localPosition;
		for (int i = 0; i < imax; i++)
		{
			GameObject o=Object.Instantiate(child.gameObject) as GameObject;
			o.transform.parent=list;
			o.transform.localScale=Vector3.one;
			// Rows start at the template's position and step 60 down each, so entry 2 sits 120
			// below entry 0.
			if (i>0)_v.y-=60;
			o.transform.localPosition=_v;
			Transform _time=o.transform.FindChild(time);
			_time.GetComponent<UILabel>().text=_list[i].showTime;
			Transform _des=o.transform.FindChild(des);
			_des.GetComponent<UILabel>().text=_list[i].content;
		}
	}

	void SetChild()
	{
		if (child != null) return;
		GameObject o = Resources.Load("UI/ArmyGroup/record") as GameObject;
		child = o.transform;
	}
}
