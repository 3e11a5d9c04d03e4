/*
 * Shows a paged leaderboard for the hero challenge. On start it picks a page from the player's
 * level and passes it to Set_choose. Set_choose highlights that page's button and sends a
 * "HeroQuest.getRanking" request carrying the page number. Set_ui takes a ranking result and fills
 * up to ten rows, reusing or cloning the first row as a template and removing rows it does not
 * need. Reward text for rows ranked 1 to 3 is kept in boxs so that Set_windows can show it in a
 * popup, which a coroutine hides after two seconds.
 */
using UnityEngine;
using System.Collections;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Util;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class Hero_ChallengeRank : MonoBehaviour {
	[SerializeField]
	private UILabel myranking;
	[SerializeField]
	private Transform btn_list;
	[SerializeField]
	private Transform _list;

	private UISlicedSprite choose_btn;
	[SerializeField]
	private UISlicedSprite[] btns;

	[SerializeField]
	private Transform window;

	private Vector3 list_pos = new Vector3(-103.6f, 130.7f, 0);
	private float clip_pos = -156.5f;
	private int maxnum = 10;
	private string[] boxs = new string[3];

	void Start () {
		int leveldd = _System.gamedate.GetMainDate().level;
		send (leveldd);
	}

	/// <summary>
	/// Maps the player's level to a 1-based page: levels below 31 give page 1, otherwise (level -
	/// 21) / 10 + 1, so level 31 gives 2, 45 gives 3 and 59 gives 4; btns must hold a button for
	/// every page this can produce.
	/// </summary>
	private void send(int level){
		int i = 0;
		if( level < 31 ){
			i = 1;
		}
		else {
			i = (level - 21) / 10 + 1;  
		}
		Set_choose(i);
	}

	//选择显示第几页
	public void Set_choose(int num){
		// Pages are 1-based but btns is 0-based; choosing the page that is already selected
		// returns early, so no duplicate request is sent.
		int id = num - 1;
		UISlicedSprite _new_btn = btns[id];
		if (choose_btn == _new_btn) {
			return ;
		}
		// The previous button goes back to the "btn1" sprite and the new one gets "btn2"; on the
		// first call there is no previous button to reset.
		if(choose_btn != null){
			choose_btn.spriteName = "btn1";
			_new_btn.spriteName = "btn2";
		}
		else
		{
			_new_btn.spriteName = "btn2";
		}
		choose_btn = _new_btn;
		ISFSObject da = new SFSObject();
		da.PutInt("type" , num);
		_System.netWorld.Sendqestion ("HeroQuest.getRanking" , da , false);
	}

	public void Set_ui(ISFSObject result){
		ISFSArray rank = result.GetSFSArray("rankingList");
		int size = rank.Count;
		int my = result.GetInt ("myRanking");
		// A myRanking of 0 means the player is not on the list, so localized text replaces the
		// number.
		if (my == 0) 
		{
			//未上榜
			myranking.text = MutliLanguage.GetText("hero_quest_text_my_rank_out");
		}
		else
		{
			myranking.text = my.ToString();
		}

		// Resets the scroll position and clip range before repopulating, so each newly loaded page
		// starts at the top.
		_list.localPosition = list_pos;
		_list.GetComponent<UIPanel> ().clipRange = new Vector4 (0 , clip_pos , 0 ,423.2f);
		// Child 0 is the row template; it is always kept so that later pages can clone it.
		Transform temp = _list.GetChild ( 0 );
		for (int i = 0; i < maxnum; i++) 
		{
			// When the result has fewer than ten entries, the rows from index i onward are cleared
			// and the loop stops; with 3 entries, set_less runs with 3 and removes children 3 and
			// up.
			if( i + 1 > size ){
				set_less( _list , i);
				break;
			}

			ISFSObject key = rank.GetSFSObject( i );
			Transform temp2 = temp;
			if( i > 0 ){
				// A row is cloned from the template only when no child exists at index i;
				// otherwise the existing row is reused.
				if(i + 1 > _list.GetChildCount())
				{
					GameObject o = Instantiate( temp.gameObject ) as GameObject;
					o.transform.parent = temp.parent;
					o.transform.localScale = temp.localScale;
					o.transform.localPosition = temp.localPosition;
					temp2 = o.transform;
				}
				else
				{
					temp2 = _list.GetChild(i);
				}
			}

			//数值全归零
			Transform rank_ = temp2.FindChild("rank");
			// Removes everything under "rank", iterating backwards, before ImageNumber draws the
			// new rank.
			for(int k = rank_.GetChildCount() - 1; k > -1; k--)
				DestroyObject(rank_.GetChild(k).gameObject);

			ImageNumber num = temp2.FindChild("rank").GetComponent<ImageNumber>();
			num.enabled = true;
			int id = key.GetInt( "rank" );
			num.SetNum( id );
			UISprite box = temp2.FindChild("box").GetComponent<UISprite>();
			// Ranks above 3 hide the chest and its collider; ranks 1 to 3 use sprite "box" + (5 -
			// id), so rank 1 gets box4 and rank 3 gets box2, and their reward text is stored in
			// boxs at the row index.
			if( id > 3 )
			{
				box.enabled = false;
				box.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				box.spriteName = "box" + (5 - id);
				box.GetComponent<BoxCollider>().enabled = true;
				box.GetComponent<Hero_ChallengeClick>().id = id;
				boxs[i] = key.GetUtfString("rewString");
			}
			temp2.FindChild("name").GetComponent<UILabel>().text = key.GetUtfString("roleName");
			temp2.FindChild("level").GetComponent<UILabel>().text = "Lv" + key.GetInt("level");
			string legion = key.GetUtfString("legionName");
			UILabel legion_ = temp2.FindChild("legion").GetComponent<UILabel>();
			if(legion == string.Empty)
			{
				legion_.text = "-";
			}
			else
			{
				legion_.text = legion;
			}
			temp2.FindChild("maxStar").GetComponent<UILabel>().text = key.GetInt("maxStar").ToString();
			UISprite guo = temp2.FindChild("country").GetComponent<UISprite>();
			int country = key.GetInt("countryId");
			set_guo(guo , country);
			// Re-enables the first row, because set_less disables rather than destroys it when a
			// page is empty.
			if(i == 0)
				UISystemManager.uiManager.set_enable(temp2 , true , true);
		}
		// Cloned rows are placed at the template's position, so the grid is given a 74-unit row
		// height and then repositioned to lay them out.
		UIGrid _grid = _list.GetComponent<UIGrid>();
		_grid.cellHeight = 74;
		_grid.Reposition();
	}

	/// <summary>
	/// Row 0 is only disabled so the template survives; every later row from num onward is
	/// destroyed.
	/// </summary>
	private void set_less(Transform _list , int num){
		int len = _list.GetChildCount ();
		for (int i = num; i < len; i++) 
		{
			if( i == 0 )
				UISystemManager.uiManager.set_enable(_list.GetChild(i) , false , true);
			else
				DestroyObject( _list.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Country ids 1, 2 and 3 select the sprites shu, wei and wu; any other id leaves the current
	/// sprite unchanged.
	/// </summary>
	private void set_guo(UISprite guo , int i){
		if (i == 1) 
		{
			guo.spriteName  = "shu";
		}
		else if(i == 2)
		{
			guo.spriteName = "wei";
		}
		else if(i == 3)
		{
			guo.spriteName =  "wu";
		}
	}

	/// <summary>
	/// id is 1-based, so reward text is read from boxs[id - 1]. Stopping and restarting the
	/// coroutine makes a repeated click reset the two-second timer.
	/// </summary>
	public void Set_windows( int id ){
		UILabel info = window.FindChild ("Label").GetComponent<UILabel> ();
		info.text = boxs[id - 1];
		UISystemManager.uiManager.set_enable (window, true, false);
		StopCoroutine ("windows_go");
		StartCoroutine ("windows_go");
	}

	IEnumerator windows_go()
	{
		yield return new WaitForSeconds(2);
		UISystemManager.uiManager.set_enable (window, false, false);
	}
}
