/*
 * Fills the money activity panel from a server reply; Start renames the object to MoneyGo_UI, and
 * set_ui builds the icon and picture sprite names from the activity type, so type 3 gives icon3
 * and tex3.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class MoneyGoManager : MonoBehaviour {

	[SerializeField] UILabel title;
	[SerializeField] UISprite icon;
	[SerializeField] UILabel opentime;
	[SerializeField] UILabel contime;
	[SerializeField] UILabel rule;
	[SerializeField] UISprite tex;
	// Use this for initialization
	void Start () {
		transform.name = "MoneyGo_UI";
	}

	public void set_ui(ISFSObject result)
	{
		int type = result.GetInt("activitiesType");
		string name = result.GetUtfString("activityName");
		string optime = result.GetUtfString("activityTimeRange");
		string color_time = result.GetUtfString("activityLastTime");
		string _rule = result.GetUtfString("intro");
		title.text = name;
		opentime.text = optime;
		contime.text = color_time;
		rule.text = _rule;
		icon.spriteName = "icon"+type;
		tex.spriteName = "tex"+type;
		tex.enabled = true;
	}

}
