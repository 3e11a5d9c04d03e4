/*
 * Displays the hero challenge stage panel: star totals, a countdown to the next reward and buff
 * levels, the hero choices, active buffs and a skip-battle toggle. Set_ui fills the panel from a
 * server result, and Set_choose marks one hero as chosen. The static fields outlive any one panel.
 * choose_num keeps the chosen hero, chooseSkipType keeps the skip preference that Set_ui applies,
 * and SkipBatlle holds the skip value in effect for the current stage.
 */
using UnityEngine;

public class Hero_ChallengeStage : MonoBehaviour {
	[SerializeField]
	private UILabel star;
	[SerializeField]
	private UILabel left_star;
	[SerializeField]
	private UILabel rewards;
	[SerializeField]
	private Transform buff;
	[SerializeField]
	private Transform hero;
	[SerializeField]
	private UILabel info;
	[SerializeField]
	private Transform stage;
	public int choose_type = 0;
	[SerializeField]
	private Transform[] heros;
	[SerializeField]
	private Transform out_battle;
	[SerializeField]
	private UISprite[] roundicon;
	[SerializeField]
	private UISprite gou;

	public static int choose_num = 1;
	public static bool SkipBatlle = false;
	public static bool chooseSkipType = true;
	//跳战斗按钮状态保存
	private bool canSkipBattle;

	static System.Collections.Generic.Dictionary<string , int> tc = new System.Collections.Generic.Dictionary<string, int>
	{
		{"Attack",1},
		{"CritRate",4},
		{"Defense",3},
		{"Droprate",8},
		{"GoldenHit",10},
		{"HitPoint",2},
		{"Hitrate",5},
		{"Reputationrate",9},
		{"ShieldHit",12},
		{"dodgeRate",6},
		{"hurtAdd",14},
		{"resistCrit",7}
	};

	/// <summary>
	/// Keeps the skip button hidden until Set_ui learns whether skipping is allowed. The language
	/// type decides which round icons show; the non-default case also shifts the stage number.
	/// </summary>
	void Awake(){
		out_battle.gameObject.SetActiveRecursively (false);
		if (_System.LanguageNomalType)
		{
			roundicon[0].enabled = true;
			roundicon[1].enabled = true;
		}else
		{
			roundicon[2].enabled = true;
			stage.localPosition = new Vector3(32.27f , 248 , 0);
		}
	}

	//面板数据传入
	public void Set_ui(Sfs2X.Entities.Data.ISFSObject result){
		int tstar = result.GetInt ("totalStar");
		int lefts = result.GetInt ("leftStar");
		int reward = result.GetInt ("nextRewLevel");
		int buff = result.GetInt ("nextBuffLevel");
		int cur_stage = result.GetInt ("currentLevel");

		//是否开放跳战斗按钮
		canSkipBattle = result.GetBool("jumpAvailable");

		// When the server allows skipping, the button is shown and the remembered preference sets
		// both SkipBatlle and the tick; otherwise SkipBatlle is forced to false.
		if (canSkipBattle)
		{
			out_battle.gameObject.SetActiveRecursively (true);
			if (chooseSkipType)
			{
				SkipBatlle = true;
				gou.enabled = true;
			}
			else
			{
				SkipBatlle = false;
				gou.enabled = false;
			}
		}else
		{
			out_battle.gameObject.SetActiveRecursively (false);
			SkipBatlle = false;
		}

		Set_stage (cur_stage);

		star.text = tstar.ToString ();
		left_star.text = lefts.ToString ();
		// Fills the param1 and param2 placeholders of the localized countdown text, each prefixed
		// with a green colour tag.
		System.Collections.Generic.Dictionary<string , string> keyss = new System.Collections.Generic.Dictionary<string, string>();
		keyss.Add ("param1" , "[00CC00]" + reward);
		keyss.Add ("param2" , "[00CC00]" + buff);
		rewards.text = MutliLanguage.GetText ("hero_quest_text_count_down" , keyss);

		// heroList is keyed "1", "2" and so on, and each key maps to child "Hero" + key under
		// hero. The description is stored on Hero_ChallengeClick so that Set_choose can show it
		// later.
		Sfs2X.Entities.Data.ISFSObject heros = result.GetSFSObject ("heroList");
		int len = heros.Size ();
		for (int i = 0; i < len; i++) {
			string num = (i + 1).ToString();
			Sfs2X.Entities.Data.ISFSObject key = heros.GetSFSObject( num );
			Transform temp = this.hero.FindChild("Hero" + num);
			Hero_ChallengeClick Class = temp.GetComponent<Hero_ChallengeClick>();
			Class.info = key.GetUtfString("desc");
			Class.id = i + 1;
			temp.FindChild("star").GetComponent<UILabel>().text = key.GetInt("reward").ToString();
			temp.FindChild("num").GetComponent<UILabel>().text = key.GetInt("monsterCount").ToString();
			UITexture mod = temp.FindChild("mod").GetComponent<UITexture>();
			// The portrait is loaded from Resources under "General_show/" plus the head name.
			mod.material.mainTexture = Resources.Load("General_show/" + key.GetUtfString("head").ToString()) as Texture2D;
			mod.enabled = true;
		}

		int time = 0;
		Sfs2X.Entities.Data.ISFSObject buffss = result.GetSFSObject ("buffList");
		// Only buffs with a positive value take a slot. time counts filled slots, so buffs pack in
		// order into buff's children. Keys with no case in the switch keep the slot's previous
		// icon.
		foreach( string key in buffss.GetKeys() )
		{
			float value = buffss.GetFloat( key );
			if( value > 0 )
			{
				Transform temp = this.buff.GetChild( time ),
						atribility = temp.FindChild("atribility"),
						icon = temp.FindChild("icon");
				UILabel num = temp.FindChild("vlue").GetComponent<UILabel>(),
					atri = temp.FindChild("atribility").GetComponent<UILabel>();
				UISprite _icon = icon.GetComponent<UISprite>();
				string text = MutliLanguage.getEffectValueNameShrot( key ) + "+";
				atri.text = text;
				switch(key)
				{
				case "attack" :
					_icon.spriteName = "icon_atk";
					break;
				case "critRate" :
					_icon.spriteName = "icon_critrate";
					break;
				case "defense" :
					_icon.spriteName = "icon_def";
					break;
				case "hitRate" :
					_icon.spriteName = "icon_hitrare";
					break;
				case "hitPoint" :
					_icon.spriteName = "icon_life";
					break;
				case "dodgeRate" :
					_icon.spriteName = "icon_miss";
					break;
				case "hurtAdd" :
					_icon.spriteName = "icon_hurt";
					break;
				}
				_icon.enabled = true;
				// The value is a fraction shown as a percentage; for example, 0.5 becomes "50%".
				num.text = value * 100 + "%";
				time++;
			}
			// Re-applies the saved hero choice by clicking the child of hero at choose_num; this
			// runs once per key in buffList, so an empty buffList triggers no click.
			hero.GetChild(choose_num).GetComponent<Hero_ChallengeClick>().OnClick();
		}
	}

	/// <summary>
	/// Sets three digit sprites. Hundreds and tens change only when nonzero, while the units digit
	/// is always set; for 105, num1 becomes "num1", num2 keeps its old sprite and num3 becomes
	/// "num5".
	/// </summary>
	private void Set_stage(int num){
		if( num / 100 > 0 )
			stage.FindChild("num1").GetComponent<UISprite>().spriteName = "num" + num / 100 ;
		if( num % 100 / 10 > 0 )
			stage.FindChild("num2").GetComponent<UISprite>().spriteName = "num" + num % 100 / 10 ;
		if( num % 10 > -1 )
			stage.FindChild("num3").GetComponent<UISprite>().spriteName = "num" + num % 10 ;
	}

	/// <summary>
	/// num is a 0-based index into heros, while choose_type stores it 1-based. All three heroes
	/// stop their scale tween and return to normal size before the chosen one's tween is enabled.
	/// </summary>
	public void Set_choose(int num){
		choose_num = num;
		for (int i = 0; i < 3; i++) {
			heros[i].GetComponent<TweenScale>().enabled = false;
			heros[i].localScale = Vector3.one;
		}
		choose_type = num + 1;
		info.text = heros [num].GetComponent<Hero_ChallengeClick> ().info;
		heros [num].GetComponent<TweenScale> ().enabled = true;
	}

}
