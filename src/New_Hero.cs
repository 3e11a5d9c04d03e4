/*
 * Shows a card for a newly gained hero and steps through a static list of such heroes.
 * ShowNextHero walks sfsList and skips heroes whose PlayerPrefs flag is set for this account and
 * server. For the first hero still to show, it plays a sound and creates one card, which Set_ui
 * fills from the server object and the local role and skill tables. When the card is closed,
 * SetNoTips writes that flag and ShowNextHero runs again, so dismissed heroes are skipped from
 * then on.
 */
using UnityEngine;

public class New_Hero : MonoBehaviour {
	#region 属性
	[SerializeField]
	private UILabel name;
    [SerializeField]
    private UILabel info;
    [SerializeField]
    private UILabel skill_name;
    [SerializeField]
    private UILabel skill;
    [SerializeField]
    private UISprite icon;
	[SerializeField]
	private UITexture hero;
	[SerializeField]
	private UILabel life;
	[SerializeField]
	private UILabel atk;
	[SerializeField]
	private UILabel def;
    [SerializeField]
    private UISprite contry;
    [SerializeField]
    private UISprite tuijian;
    /// <summary>
    /// Counts card instances; Start increments it.
    /// </summary>
    public static int new_num ;
	/// <summary>
	/// Must be assigned before ShowNextHero is called; while it is null, no card is shown.
	/// </summary>
	public static Sfs2X.Entities.Data.ISFSArray sfsList;
	/// <summary>
	/// Stays -1 until Set_ui runs; SetNoTips builds its PlayerPrefs key from it.
	/// </summary>
	private int heroid = -1;
	#endregion	

	#region 方法
		public static void ShowNextHero()
	{
		string userAccount = _System.gamedate.GetMainDate().userAccount;
		if (sfsList != null)
		{
			for (int i=0;i < sfsList.Count; i++)
			{
				Sfs2X.Entities.Data.ISFSObject sfsObj = sfsList.GetSFSObject(i);
				int heroId = sfsObj.GetInt("heroId");
				// The key joins account, server, prefix and hero id. For example, account "a",
				// server 3 and hero 12 give "a3newHeroNotTip_12".
				if (PlayerPrefs.HasKey(userAccount + SdkInit.g_serverChoosed + g_prepHeroNotShow + heroId))
					continue;
				_System.music_manager.Play_effect(music_name.goodthing,1.0f,music_name.none);
				// Only one card opens per call; the break stops the loop, and the next hero
				// appears only when this card's close calls ShowNextHero again.
				Transform new_hero = UIManager.CreateAssestUnique("UI/New_hero", string.Empty, UISystemManager.uiManager.transform, GameLayer.UI);
				new_hero.GetComponent<New_Hero>().Set_ui(sfsObj, i);
				break;
			}
		}
	}
	public static string g_prepHeroNotShow = "newHeroNotTip_";
		// Use this for initialization
	void Start () {
				new_num++;
				UIManager.isClickScreen = false;
		}
		public void Set_ui(Sfs2X.Entities.Data.ISFSObject result,int num)
		{
				heroid=result.GetInt("heroId");
				// "f1" formats the growth value with one decimal, so 2.34 shows as "2.3".
				life.text="[00aeef]" + result.GetFloat("growthHitpoint").ToString("f1");
		atk.text="[00aeef]" + result.GetFloat("growthAttack").ToString("f1");
		def.text="[00aeef]" + result.GetFloat("growthDefense").ToString("f1");
				RoleInfo ri=_System.dateBase.roleInfo[heroid];
		Vector3 pos = this.transform.localPosition;
		this.transform.localPosition = new Vector3(pos.x,pos.y,pos.z);
		int quality = 1;
		contry.spriteName = ri.city.ToString();
				string qulitycolor = _System.pubElemt.GetQuali_Color(quality);
				name.text = qulitycolor+ri.name;
		info.text = ri.des;
		RoleInfo ro =_System.dateBase.roleInfo[heroid];
		// Skill info is keyed by hero id, while the description key is the role's skillId followed
		// by "_1".
		SkillInfo skill_info = _System.dateBase.skillInfo[heroid];
		skill_name.text = skill_info.skillName;
		skill.text = _System.dateBase.skillDes[ri.skillId + "_" + (1)].des;
		icon.spriteName = skill_info.texture;
		//圖片

		if (ri.tuijian == 1) {
			tuijian.enabled = true;
		} else {
			tuijian.enabled = false;
		}
		// Falls back to the no_show image when no portrait resource exists under General_show for
		// headName.
		if (Resources.Load ("General_show/"+ro.headName)) {
			set_show(hero,ro.headName);
		}else{
			set_show(hero,"no_show");
		}

		}

		private void set_show(UITexture uit,string name)
		{
			uit.material.mainTexture=Resources.Load ("General_show/"+name) as UnityEngine.Texture2D;
		}

		private string set_quality_icon(int quality)
		{
			string name = "icon_quality";
			name += quality.ToString();
			return name;
		}

		public void SetNoTips()
		{
			string userAccount = _System.gamedate.GetMainDate().userAccount;
			// PlayerPrefs persists across sessions, so ShowNextHero keeps skipping this hero for
			// this account and server after a restart too.
			PlayerPrefs.SetInt(userAccount + SdkInit.g_serverChoosed + g_prepHeroNotShow + heroid, 1);
		}

		public int GetHeroId()
		{
			return heroid;
		}
		#endregion
}
