/*
 * Fills the recruit-hero activity panel. Start requests its info, and the reply passed to SetInfo
 * sets the title, the date range and one head sprite and name per hero, using heads in the same
 * order as heroList.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class General_presentManager : MonoBehaviour {

	[SerializeField] private UILabel main_name;
	[SerializeField] private Transform[] heads;
	[SerializeField] private Transform btn_get;
	[SerializeField] private UILabel time;

	// Use this for initialization
	void Start () {
		_System.netWorld.SendQuestionScenceInfo("ActivityOpen.getActivityOpenRecruitHeroInfo",false,true);
	}

	public void SetInfo(ISFSObject result)
	{
		main_name.text = result.GetUtfString("activityName");
		ISFSArray list=result.GetSFSArray("heroList");
		string begin = result.GetUtfString("startTime");
		string end = result.GetUtfString("endTime");
		time.text = MutliLanguage.GetText("activity_text_huodongshijian") +begin + "~" + end;
		for(int i =0;i<list.Count;i++)
		{
			ISFSObject temp = list.GetSFSObject(i);
			int hero_Id = temp.GetInt("heroId");
			RoleInfo hero_info = _System.dateBase.roleInfo[hero_Id];
			Transform head_temp =heads[i];
			UISprite head_name = head_temp.FindChild("head").GetComponent<UISprite>();
			head_name.spriteName = hero_info.headName;
			head_name.enabled = true;
			head_temp.FindChild("name").GetComponent<UILabel>().text = "[00aeef]"+hero_info.name;
		}
		int _state = result.GetInt("state");
		// State 1 leaves the button usable; any other state greys it out and disables clicks, and
		// state 2 also relabels it as already claimed.
		if(_state !=1)
		{
			btn_get.GetComponent<BoxCollider>().enabled = false;
			btn_get.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "btn_grey";
		}
		if(_state==2)
		{
			btn_get.FindChild("Label").GetComponent<UILabel>().text = MutliLanguage.GetText("comm_btn_got");
		}
	}
}
