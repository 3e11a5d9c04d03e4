/*
 * Fills a legion main panel from a CgetMyLegionInfo record, shows controls according to the
 * member's job, passes help and member lists to child components and sends an edited notice back
 * to the server. Child controls are found through GetChild using the serialized name strings, and
 * GetChild needs the transform cached in Awake. Notice editing takes two steps:
 * SetAnnouncementType records the current label text and raises a flag, and LateUpdate later sends
 * "Legion.modifyLegionNotice" once the input is not selected and the text no longer matches, then
 * clears the flag.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;


public class ActivitieUI : MonoBehaviour
{

	[SerializeField]
	private UILabel name;
	[SerializeField]
	private UILabel rank;
	[SerializeField]
	private UILabel Num;
	[SerializeField]
	private UILabel level;
	[SerializeField]
	private UIInput input;
	[SerializeField]
	private UISlider bar;
	[SerializeField]
	private UILabel experience; 
	[SerializeField]
	public UITexture js_warmming;
	[SerializeField]
	public UITexture yq_warmming;
	[SerializeField]
	public UITexture jtz_warmming;
	[SerializeField]
	public UITexture nz_warmming;
	[SerializeField]
	public UITexture zyz_warmming;
	[SerializeField]
	private UILabel _warm;

	/// <summary>
	/// Cached in Awake and used by GetChild, so GetChild throws a NullReferenceException if it is
	/// called before Awake has run.
	/// </summary>
	private Transform onself;

	/// <summary>
	/// Names or paths that GetChild resolves under this transform; each one must match a child in
	/// the prefab for its method to work.
	/// </summary>
	public string HelpUI;
	[SerializeField]
	private string Dissolution;
	[SerializeField]
	private string Transfer;
	[SerializeField]
	private string TransferUI;
	[SerializeField]
	private string ExitArmy;
	//设置公告
	private bool isSetAnnouncement;
	private string strAnnouncement;

	// 资源战中的构造物资源名称及图标
	public UILabel ResNameLabel;
	public UISprite ResIcon;
	private string icon_name="icon_resourcewar";
		
	void Awake ()
	{
		onself = transform;
	}
	public Transform GetChild (	string _childName	)
	{
		return onself.FindChild (_childName);
	}

	/// <summary>
	/// Logs and returns when the HelpUI child is missing; the HelpUIinfo component itself is not
	/// checked before use.
	/// </summary>
	public void SetHelpUIListInfo (	List<string> _up	)	//	SetHelpUIListInfo
	{
		Transform getHelpUI = GetChild (HelpUI);

	    if (getHelpUI == null)
		{
			Debug.LogError ("ActivitieUI/SetHelpUIListInfo()/h is null");
			return ;
		}

		HelpUIinfo s = getHelpUI.GetComponent<HelpUIinfo> ();
		s.SetListInfo (_up);
	}

	public enum JobName
	{
		members = 1,
		deputy = 2,
		scouts = 3
	}


	/// <summary>
	/// Writes every field of the panel on each call, but the Audit texture and the resource-war
	/// controls are only ever switched on here, so a later call with those flags false leaves them
	/// as they were.
	/// </summary>
	public void SetActiviteUIinfo (	CgetMyLegionInfo _info	)
	{

		name.text = _info.legionName;
		rank.text = _info.rankId.ToString ();
		Num.text = _info.ownMemberCount.ToString () + "/" + _info.maxMemberCount.ToString ();
		level.text = MutliLanguage.GetText("legion_main_text_legion_level") + _info.legionLevel.ToString ();
		input.label.text = _info.legionNotice;
		Dictionary<string,string> arg = new Dictionary<string, string> ();
		// The hint shows 70 minus the notice length, so a 25-character notice gives "45"; a notice
		// longer than 70 gives a negative count.
		arg.Add("wordcount", ""+(70-_info.legionNotice.Length));
		string _up = "[6C6C6C]" + MutliLanguage.GetText("legion_main_text_announce_can_input_hint", arg);
		js_warmming.enabled = _info.canOffer;
		yq_warmming.enabled =	_info.canJoinMoney;
		jtz_warmming.enabled = _info.canSignWar;
		nz_warmming.enabled = _info.hadtree;
		zyz_warmming.enabled = _info.canJoinResourceWar;
			
		// 资源战中的层级资源兑换是否开启
		if(_info.ResourceWarOpen)
		{
			OpenResourceChange();
		}
		
		if (_info.hadApply == true) 
		{
			UITexture tes = this.transform.parent.FindChild ("Audit").FindChild ("Texture").GetComponent<UITexture> ();
			tes.enabled = true;
		}
		_warm.text = _up;
		
		// Float division by zero does not throw, so this is safe to compute before the check; with
		// maxExperience 0 the result is discarded and the bar is shown full. With 300 of 1200
		// experience the slider gets 0.25 and the label reads "300/1200".
		float _hu = (float)_info.experience / (float)_info.maxExperience;

		if (_info.maxExperience == 0)
		{
			bar.sliderValue = 1;
			experience.text = MutliLanguage.GetText("legion_main_text_experience_bar_max");
		}
		else
		{
			bar.sliderValue = _hu;
			experience.text = _info.experience.ToString () + "/" + _info.maxExperience.ToString ();
		}
	}


	/// <summary>
	/// Job 3 shows the dissolve and transfer buttons and makes the notice input clickable by
	/// enabling its collider; jobs 1 and 2 show only the exit button; any other value changes
	/// nothing. Nothing is hidden here, so controls shown by an earlier call stay shown.
	/// </summary>
	public void SetMemberAuthority (	int _job	)
	{

		switch (_job) 
		{
		case 3:
		{
			Transform d_Dissolution = GetChild (Dissolution);
			UISystemManager.uiManager.set_enable (d_Dissolution, true);

			Transform t_Transfer = GetChild (Transfer);
			UISystemManager.uiManager.set_enable (t_Transfer, true);

			input.GetComponent<BoxCollider>().enabled = true;

		}
			break;
		case 1:
		case 2:
		{
			Transform h_exit = GetChild (ExitArmy);
			UISystemManager.uiManager.set_enable (h_exit, true);

		}
			break;
		}

	}


	/// <summary>
	/// No null check: throws if the TransferUI child or its TransferUIInfo component is missing.
	/// </summary>
	public void SetMemberList (	List<CgetLegionMemberList> _list	)
	{
		TransferUIInfo s = GetChild (TransferUI).GetComponent<TransferUIInfo> ();
		s.SetMemberList (_list);
	}

	/// <summary>
	/// Uses the same 70-character remaining-count hint as SetActiviteUIinfo.
	/// </summary>
	public void SetAnnouncement (string _des)
	{
		input.label.text = _des;
		Dictionary<string,string> arg = new Dictionary<string, string> ();
		arg.Add("wordcount", ""+(70-_des.Length));
		string _up = "[6C6C6C]" + MutliLanguage.GetText("legion_main_text_announce_can_input_hint", arg);
		_warm.text = _up;
	}

	/// <summary>
	/// Arms LateUpdate and stores the text at this moment as the baseline that decides whether
	/// anything changed.
	/// </summary>
	void SetAnnouncementType ()
	{
		isSetAnnouncement = true;
		strAnnouncement = input.label.text;
	}

	void LateUpdate ()
	{
		if (!isSetAnnouncement || input.selected)
			return;

		// The request is skipped while the current text with "|" appended equals the baseline; the
		// flag stays set, so this check repeats every frame until the text differs.
		if (input.label.text + "|" == strAnnouncement) {
			return;
		}

		Debug.Log (input.label.text);
		SFSObject tt = new SFSObject ();
		tt.PutUtfString ("notice", input.label.text);
		_System.netWorld.Sendqestion ("Legion.modifyLegionNotice", tt);
		isSetAnnouncement = false;
	}
	
	/// <summary>
	/// 开启层级资源兑换的界面更改提示和改变icon
	/// </summary>
	private void OpenResourceChange()
	{
		ResNameLabel.enabled = true;
		ResIcon.spriteName = icon_name;
		ResIcon.GetComponent<BoxCollider>().enabled=true; 
		ResIcon.MakePixelPerfect();
	}
}	
