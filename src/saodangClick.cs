/*
 * Forwards clicks on the saodang screen's buttons to the SaoDang component, choosing by the
 * clicked object's name. It uses SendMessage, so SaoDang's private handlers are reached by method
 * name.
 */
using UnityEngine;

public class saodangClick : MonoBehaviour
{
	public SaoDang s;
	
	void Start () {}
	
	// Update is called once per frame
	void Update ()
	{}

	private void OnClick()
	{
		string name = transform.name;
		switch (name)
		{
		case "close":
			// Closing when the time has run out or no run is active clears the stored records and
			// resets the stored stronghold ids.
			if (SaoDang.times == 0 || !SaoDang.time_can_go )
			{
				UISystemManager.uiManager.saodang_list.Clear();  //情况记录
				//退出扫荡的同时恢复章节id
				UISystemManager.uiManager.InnerCity_ChengID = -1;
				UISystemManager.uiManager.InnerCity_ChooseID = -1;
			}
			// While a run is active, the dungeon page is requested from the server; otherwise
			// InstrRecordTransform is called.
			if (SaoDang.time_can_go)
			{
				_System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage", true,true);	
			}
			else
			{
				UISystemManager.uiManager.InstrRecordTransform();
			}
			break;
		case "common_saodang":
			s.SendMessage("comm_saodang");
			break;
		case "speed_up":
			s.SendMessage("speed_up_Click");

			break;
		case "quickly_saodang":
			s.SendMessage("saodang_all_Click");
			break;
		case "Stop":
			s.SendMessage("SaoDang_stop");
			break;
		}
	}
} 
