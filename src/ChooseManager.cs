/*
 * Drives the role-creation screen: on Start it asks the server for the selectable roles, stores
 * the reply and picks a random portrait, then lets clicks swap the portrait, description and
 * random name until the player confirms. Server replies reach OnExtensionResponse through the
 * SmartFox events that FixedUpdate pumps each physics step. ChooseCount is the shared 1-based role
 * number that NameType sets and that indexes both desc_info and the server's role list when
 * QueGoToGame builds the create request. A successful create reply starts scene loading in
 * StartGame; a non-empty responseMsg shows a tip and re-enables the start button through
 * ChooseRoleEvent.isOK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Core;

public class ChooseManager : MonoBehaviour
{
	[SerializeField]
	private UISprite RoleName;
	[SerializeField]
	private UISprite Role;
	[SerializeField]
	private UISprite Role2;
	[SerializeField]
	private UISprite NameBg;
	[SerializeField]
	private UILabel NameDes;
	[SerializeField]
	private UILabel Des;
	[SerializeField]
	private UISprite Choose;
	[SerializeField]
	private UILabel Name;
	
	[SerializeField]
	private ChooseRoleEvent[] heads;
	
	/// <summary>
	/// Selected role number, 1 to 4 as assigned by NameType; subtracting one gives the index into
	/// desc_info and the server role list.
	/// </summary>
	int ChooseCount = 1;
	/// <summary>
	/// Local x positions used by the tweens: right and left are the far ends the sprites move to or
	/// from, and the _in values are where each sprite rests.
	/// </summary>
	int right = 300;
	int _inRole = -231;
	int _inName = -226;
	int _inBg = -210;
	
	int left = -800;
	
	/// <summary>
	/// Reply to User.createUserRoleInfo; stays null until it arrives, and QueGoToGame refuses to
	/// send while it is null.
	/// </summary>
	ISFSObject _result;
	bool isCreateRoleSucces;
	
	/// <summary>
	/// Filled from the server list in list order, so slot i holds the description for role number
	/// i+1.
	/// </summary>
	public string[] desc_info = new string[4];
	
	string[] firstname = new string[]{"司馬", "歐陽", "端木", "上官", "獨孤", "夏侯", "尉遲", "赫連", "皇甫", "公孫", "慕容", "長孫", "宇文", 
		"司徒", "軒轅", "百里", "呼延", "令狐", "諸葛", "南宮", "東方", "西門", "李", "王", "張", "劉", "陳", "楊", "趙", "黃", "周", "胡", "林", 
		"梁", "宋", "鄭", "唐", "馮", "董", "程", "曹", "袁", "許", "沈", "曾", "彭", "呂", "蔣", "蔡", "魏", "葉", 
		"杜", "夏", "汪", "田", "方", "石", "熊", "白", "秦", "江", "孟", "龍", "萬", "段", "雷", "武", "喬", "洪", "魯", "葛", 
		"柳", "岳", "梅", "辛", "耿", "關", "苗", "童", "項", "裴", "鮑", "霍", "甘", "景", "包", "柯", "阮", "華", "滕", "穆", "燕", "敖", "冷", "卓", "花", "藍", "楚", "荊"};
	
	/// <summary>
	/// Pools for the optional middle character; each pair's second array supplies the final
	/// character of the generated name.
	/// </summary>
	string[] secndman0 = new string[]{"峰", "不", "近", "千", "萬", "百", "億", "一", "求", "笑", "雙", "凌", "伯", "仲", "叔", "震", "飛", "曉", "昌",
		 "霸", "沖", "志", "留", "九", "子", "立", "小", "云", "文", "安", "博", "才", "光", "弘", "華", "清", "燦", "俊", "凱", "樂", "良", "明", "健", "輝"
			, "天", "星", "永", "英", "真", "修", "義", "嘉", "成", "傲", "欣", "逸", "飄", "凌", "青", "火", "森", "杰", "思", "智", "辰", "元", "夕", "蒼", "勁", "巨", "瀟", "邪", "塵", "吹", "軻", "峰"};
	string[] secndman1 = new string[]{"敗", "悔", "南", "寶", "仞", "刀", "斐", "德", "云", "天", "仁", "岳", "宵", "忌", "爵", "權", "敏", "陽", "狂", "冠", 
		"康", "平", "強", "凡", "邦", "福", "歌", "國", "和", "康", "瀾", "民", "寧", "然", "順", "翔", "晏", "宜", "易", "志", "雄", "佑", "斌", "河", "元", 
		"墨", "松", "林", "之", "翔", "竹", "宇", "軒", "榮", "哲", "風", "霜", "山", "炎", "罡", "盛", "睿", "達", "洪", "武", 
		"耀", "磊", "寒", "冰", "瀟", "痕", "空"};
	
	string[] secndwoman0 = new string[]{"思", "冰", "夜", "癡", "依", "小", "香", "綠", "映", "含", "曼", "春", "醉", "之", 
		"新", "雨", "天", "如", "若", "涵", "亦", "采", "冬", "安", "芷", "綺", "雅", "飛", "又", "寒", "憶", "曉", "樂",
			 "笑", "妙", "元", "碧", "翠", "初", "懷", "幻", "慕", "秋", "語", "覓", "幼", "靈", "傲", "冷", "沛", "念", "水", 
			 "紫", "惜", "詩", "青", "雁", "盼", "爾", "以", "雪", "夏", "凝", "丹", "迎", "宛", "夢", "憐", "聽", "巧", "靜", "采", "凌", "芊", "琪"};
	string[] secndwoman1 = new string[]{"煙", "琴", "藍", "夢", "丹", "柳", "萍", "寒", "霜", "白", "絲", "真", "露", "云", "芙", "容", "香",
		 "荷", "風", "兒", "雪", "巧", "蕾", "芹", "靈", "卉", "夏", "嵐", "蓉", "萱", "珍", "彤", "蕊", "曼", "蘭", "晴", "珊", "青", "春", "玉", "瑤", 
		 "文", "雙", "竹", "凝", "桃", "菡", "綠", "梅", "旋", "之", "蝶", "蓮", "薇", "翠", "槐", "秋", "雁", "夜", "芊",
		"冬", "菲", "琪"};
	
	/// <summary>
	/// Either "man" or "woman"; set by NameType and read by RangName to choose which given-name
	/// pools to use.
	/// </summary>
	string sexal = "man";
	
	/// <summary>
	/// Keyed by role number as a string ("1", "2", ...), which SetRoleDes relies on.
	/// </summary>
	private Dictionary<string , CChooseCreateRoleInfo> RoleInfo = new Dictionary<string , CChooseCreateRoleInfo> ();
	
	[SerializeField]
	private string MainScence;
	
	SmartFox smartFox;

	public UISprite choose_head;

	/// <summary>
	/// Runs before Start, so the listener is registered before Start sends the first request;
	/// RangName fills a name at once using the default man pools.
	/// </summary>
	private void Awake ()
	{
		smartFox = SmartFoxConnection.Connection;
		RangName();
		
		if (smartFox != null)
		{
			smartFox.AddEventListener (SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		}
		
		if (!_System.LanguageNomalType)
		{
			// With the language flag off the reroll button is hidden, matching RangName, which
			// then generates nothing.
			transform.FindChild("Rang").gameObject.SetActiveRecursively(false);
		}
	}
	
	private void FixedUpdate ()
	{
		if (smartFox == null)
		{
			return;
		}
		
		// ProcessEvents dispatches queued SmartFox events, so OnExtensionResponse is called from
		// here on the main thread.
		smartFox.ProcessEvents ();
	}
	
	
	private void UnregisterSFSSceneCallbacks()
	{
		// Removes every listener on the shared connection, not only the one added in Awake.
		smartFox.RemoveAllEventListeners();
	}
	
	void Start ()
	{
		if (smartFox != null)
		{
			SendQuestionChooseInfo("User.createUserRoleInfo",null);
		}
	}
	
	
	static ChooseManager instance;
	public static ChooseManager Instance
	{
		get
		{
			if (instance == null)
			{
				// Lazily looks up the component on the GameObject named ChooseRole and caches it
				// for later calls.
				instance = GameObject.Find("ChooseRole").GetComponent<ChooseManager>();
			}
			return instance;
		}
	}
	
	private void SendQuestionChooseInfo (string value , SFSObject _obj)
	{
		if (_obj == null)
		{
			SmartFoxConnection.SendExtensionMessage (value);
		}
		else
		{
			SmartFoxConnection.SendExtensionMessage (value , _obj);
		}
	}
	
	/// <summary>
	/// Shows the text as a one-button tip on the UI manager's ShowTip component.
	/// </summary>
	public void SeverMessage(string _message)
	{
		Transform _tr =UISystemManager.uiManager.transform;
		ShowTip _tip =_tr.GetComponent<ShowTip>();
		ClickTip.tipType = TipType.tip;
		_tip.InitTip(_message,_tr, eShowTipType.one);
	}

	private void OnExtensionResponse (BaseEvent evt)
	{
		// Replies are ignored unless the UI manager has a ChooseRole child.
		if(!UISystemManager.uiManager.transform.FindChild("ChooseRole"))
		{
			return;
		}
		string cmd = (string)evt.Params ["cmd"];
		Debug.Log(cmd);
		SFSObject _params = (SFSObject)evt.Params ["params"];
		string info = _params.GetUtfString("responseMsg");
		// A non-empty responseMsg ends handling for every command: the tip is shown, loading
		// stops, and isOK lets StartGo send again.
		if (info != string.Empty && info != null)
		{
			SeverMessage(info);
			UISwitchLoading.StopLoading();
			ChooseRoleEvent.isOK = true;
			return;
		}
		switch (cmd)
		{
		// Command replies are wrapped: the inner cmd and its result both sit inside params.
		case "commandRequest":
			ISFSObject result = _params.GetSFSObject("result");
			string _cmd = _params.GetUtfString("cmd");
			Debug.Log(_cmd);
			switch (_cmd)
			{
			case "User.createUserRoleInfo":
			{
				// Kept for QueGoToGame, which reads avataId, occType and gender from the same
				// list.
				_result = result;
				ISFSArray list = result.GetSFSArray("list");
				for (int i = 0; i < list.Count; i++)
				{
					ISFSObject _npcinfo = list.GetSFSObject(i);
					desc_info[i] = _npcinfo.GetUtfString("occDesc");
				}
				Des.text = desc_info[0];
				// Marks loading done, then clicks a random head, which runs
				// ChooseRoleEvent.OnClick and so change_choose for that role.
				LoadRes.isLoadingComplete = true;
				random_choose();
				break;
			}
			case "User.createUserRole":
			{
				Debug.Log("info__" + result.GetKeys().Length);
				foreach (string s in result.GetKeys())
				{
					if (s != string.Empty)
					{
						Debug.Log(s);
					}
				}
				// The scene load starts only when result carries success set to true; either way
				// isOK is reset so the start button works again.
				if (result.ContainsKey("success") && result.GetBool("success"))
				{
					StartCoroutine(StartGame());
				}
				ChooseRoleEvent.isOK = true;
				break;
			}
			}
			break;
		}
	}
	
	void random_choose()
	{
		// Unity's integer Random.Range excludes its upper bound, so this picks heads index 0, 1 or
		// 2.
		int num = UnityEngine.Random.Range(0,3);
		heads[num].OnClick();
	}
	
	/// <summary>
	/// Sets the description of role id only when 1 &lt;= id &lt;= RoleInfo.Count; any other id
	/// leaves Des unchanged.
	/// </summary>
	private void SetRoleDes(int id)
	{
		for (int i = 0 ; i < RoleInfo.Count ; i ++)
		{
			if(id == i + 1)
			{
				Des.text = RoleInfo[(i + 1).ToString()].Des;
			}
		}
	}

	/// <summary>
	/// Loops the portrait from its resting x out to the right, and the name sprite and its
	/// background out to the left.
	/// </summary>
	void RoleStartMove()
	{
		TweenPosition t = Role.GetComponent<TweenPosition>();
		t.enabled = true;
		t.style = UITweener.Style.Loop;
		t.from.x = _inRole;
		t.to.x = right;

		TweenPosition t2 = RoleName.GetComponent<TweenPosition>();
		t2.enabled = true;
		t2.style = UITweener.Style.Loop;
		t2.from.x = _inName;
		t2.to.x = left;
		
		TweenPosition t3 = NameBg.GetComponent<TweenPosition>();
		t3.enabled = true;
		t3.style = UITweener.Style.Loop;
		t3.from.x = _inBg;
		t3.to.x = left;
	}
	
	/// <summary>
	/// Plays once: each sprite comes back from the opposite end to its resting x.
	/// </summary>
	void RoleEndMove()
	{
		TweenPosition t = Role.GetComponent<TweenPosition>();
		t.style = UITweener.Style.Once;
		t.enabled = true;
		t.from.x = left;
		t.to.x = _inRole;
		
		TweenPosition t2 = RoleName.GetComponent<TweenPosition>();
		t2.enabled = true;
		t2.style = UITweener.Style.Once;
		t2.from.x = right;
		t2.to.x = _inName;
		
		TweenPosition t3 = NameBg.GetComponent<TweenPosition>();
		t3.enabled = true;
		t3.style = UITweener.Style.Once;
		t3.from.x = right;
		t3.to.x = _inBg;
	}
	
	/// <summary>
	/// Raises all three alphas by 0.2 every 0.05 s, about five steps, by restarting itself; once
	/// Role reaches 1 all three drop back to 0.
	/// </summary>
	IEnumerator SetStartAlpha ()
	{
		yield return new WaitForSeconds(0.05f);
		Role.alpha += 0.2f;
		RoleName.alpha += 0.2f;
		NameBg.alpha += 0.2f;
		if(Role.alpha < 1.0f)
		{
			StartCoroutine(SetStartAlpha());
		}
		else
		{
			Role.alpha = 0.0f;
			RoleName.alpha = 0.0f;
			NameBg.alpha = 0.0f;
		}
	}
	
	/// <summary>
	/// Same fade as SetStartAlpha, but at the end it flashes Role black for 0.05 s, then restores
	/// white and full opacity on all three.
	/// </summary>
	IEnumerator SetEndAlpha ()
	{
		yield return new WaitForSeconds(0.05f);
		Role.alpha += 0.2f;
		RoleName.alpha += 0.2f;
		NameBg.alpha += 0.2f;
		if(Role.alpha < 1.0f)
		{
			StartCoroutine(SetEndAlpha());
		}
		else
		{
			Role.color = new Color(0.0f,0.0f,0.0f);
			yield return new WaitForSeconds(0.05f);
			Role.color = Color.white;
			Role.alpha = 1.0f;
			RoleName.alpha = 1.0f;
			NameBg.alpha = 1.0f;
		}
		
	}
	
	/// <summary>
	/// Maps a local position to a role number on a 0.5 by 0.4 grid, with Convert.ToInt32 rounding
	/// to the nearest integer: (1.0, 0) gives x 2, y 0 and returns 3, while (1.0, 0.4) gives y 1
	/// and returns 1; other rows return 1.
	/// </summary>
	int GetChooseCount (Vector3 _pos)
	{
		int x = Convert.ToInt32(_pos.x / 0.5f);
		int y = Convert.ToInt32(_pos.y / 0.4f);
		int _num = 1;
		switch (y)
		{
		case 0:
			_num = x + 2 - 1;
			break;
		case 1:
			_num = x - 1;
			break;
		default:
			break;
		}
		return _num;
	}
	
	/// <summary>
	/// Full switch as a coroutine: nothing happens if the sprite is already shown; otherwise the
	/// frame moves to _pos, the old portrait fades and loops out for _time seconds, then the new
	/// one plays in.
	/// </summary>
	public IEnumerator SetRole(string _name , Vector3 _pos , float _time)
	{
		if(_name == Role.spriteName)
		{
			yield break;
		}
		
		_pos.z=-1f;
		Choose.transform.localPosition = _pos;
		ChooseCount = NameType(_name);
		Role.alpha = 0.0f;
		RoleName.alpha = 0.0f;
		NameBg.alpha = 0.0f;
		StartCoroutine(SetStartAlpha());
		RoleStartMove();
		yield return new WaitForSeconds(_time);
		RoleEndMove();
		StartCoroutine(SetEndAlpha());
		Role.spriteName = _name;
		// Replaces the _tx name sprite that NameType just set with the plain one for this path.
		switch(_name)
		{
		case "jk":
		case "jk_n":
			RoleName.spriteName = "jianke";
			break;
		case "js":
		case "js_n":
			RoleName.spriteName = "junshi";
			break;
		}
		// Rerolls the name after NameType may have switched sexal.
		RangName();
		Des.text = desc_info[ChooseCount-1];
	}
	
	/// <summary>
	/// Quick switch used by head clicks: updates number, name, description and the frame highlight,
	/// loads the picked sprite into Role2 and animates the swap with change_show.
	/// </summary>
	public void change_choose(string name , Transform tran)
	{
		if(name == Role.spriteName)
		{
			return;
		}
		ChooseCount = NameType(name);
		RangName();
		Des.text = desc_info[ChooseCount-1];
		Role2.spriteName = name;
		choose_head.enabled = false;
		choose_head = tran.GetComponent<UISprite>();
		choose_head.enabled = true;
		Choose.transform.localPosition = tran.localPosition;
		StartCoroutine(change_show());
	}

	IEnumerator change_show()
	{
		TweenPosition t = Role.GetComponent<TweenPosition>();
		Vector3 pos = Role.transform.localPosition;
		// If the sprite is not at its tween's start, the ends are swapped so the tween plays from
		// where the sprite currently is.
		if(pos != t.from)
		{
			Vector3 temp = t.to;
			t.to = t.from;
			t.from = temp;
		}
		TweenPosition t2 = Role2.GetComponent<TweenPosition>();
		pos = Role2.transform.localPosition;
		if(pos != t2.from)
		{
			Vector3 temp = t2.to;
			t2.to = t2.from;
			t2.from = temp;
		}
		Role.depth = 2;
		Role2.depth = 1;
		// Each tween runs as Loop for 0.1 s and is then set back to Once.
		t2.style = UITweener.Style.Loop;
		t.style = UITweener.Style.Loop;
		t.enabled = true;
		t2.enabled = true;
		yield return new WaitForSeconds(0.1f);
		t2.style = UITweener.Style.Once;
		t.style = UITweener.Style.Once;
	}
	
	void change_role()
	{
		// Swaps the two portrait references so Role and Role2 trade places.
		UISprite temp = Role;
		Role = Role2;
		Role2 = temp;
	}
	
	/// <summary>
	/// jk and js are numbers 1 and 2 with sexal man, jk_n and js_n are 3 and 4 with woman; each
	/// also sets the _tx name sprite. Any other name returns 0 and changes nothing.
	/// </summary>
	int NameType(string name)
	{
		int _num = 0;
		switch(name)
		{
		case "jk":
			_num = 1;
			sexal = "man";
			RoleName.spriteName = "jianke_tx";
			return _num;
		case "jk_n":
			_num = 3;
			sexal = "woman";
			RoleName.spriteName = "jianke_tx";
			return _num;
		case "js":
			_num = 2;
			sexal = "man";
			RoleName.spriteName = "junshi_tx";
			return _num;
		case "js_n":
			_num = 4;
			sexal = "woman";
			RoleName.spriteName = "junshi_tx";
			return _num;
		}
		return _num;
	}
	
	public void RangName()
	{
		if(!_System.LanguageNomalType)
		{
			// With the language flag off, this only caps the input at 12 characters and keeps the
			// current text.
			Name.transform.parent.GetComponent<UIInput>().maxChars = 12;
			return;
		}
		string[] _first;
		string[] _secnd;
		string _name = string.Empty;
		if(sexal == "man")
		{
			_first = secndman0;
			_secnd = secndman1;
		}
		else
		{
			_first = secndwoman0;
			_secnd = secndwoman1;
		}
		// Integer Random.Range excludes its max, so the index runs from 0 to Length-2 here.
		int _sel = UnityEngine.Random.Range(0 , firstname.Length - 1);
		_name += firstname[_sel];
		// Range(0,9) yields 0 to 8, so values 5 to 8, four of nine, add a middle character from
		// _first.
		_sel = UnityEngine.Random.Range(0,9);
		if(_sel > 4)
		{
			_sel = UnityEngine.Random.Range(0 , _first.Length - 1);
			_name += _first[_sel];
		}
		_sel = UnityEngine.Random.Range(0 , _secnd.Length - 1);
		_name += _secnd[_sel];
		
		Name.text = _name;
	}
	
	public void QueGoToGame()
	{
		// Needs _result from the role-info reply; ChooseCount-1 then selects the matching list
		// entry whose avataId, occType and gender are copied into the create request.
		if (_result == null)
		{
			UISystemManager.uiManager.transform.GetComponent<ShowTip>().InitTip("連接服務器失敗" , transform , eShowTipType.one);
			ChooseRoleEvent.isOK = true;
			return;
		}
		SFSObject sfso = new SFSObject();
		sfso.PutUtfString("userRoleName" , Name.text);
		int id = ChooseCount - 1;
		ISFSObject npc_info = _result.GetSFSArray("list").GetSFSObject(id);
		string avataId = npc_info.GetUtfString("avataId");
		int occType = npc_info.GetInt("occType");
		int sex = npc_info.GetInt("gender");
		sfso.PutUtfString("avataId" , avataId);
		sfso.PutInt("occupationType" , occType);
		sfso.PutInt("gender" , sex);
		sfso.PutInt("channel" , (int)SdkInit.g_loginType);
		sfso.PutUtfString("phoneInfo" , SdkInit.g_phoneInfo);
		sfso.PutInt ("chooseServerId" , SdkInit.g_serverChoosed);
		
		// versionIdentify is added only for this game type.
		if (FanTiCreateAndLogin.GameType == FanTiGameType.Selsaren_Liubei)
		{
			sfso.PutUtfString("versionIdentify" , "2");
		}
		UISwitchLoading.g_bNotCloseOnce = 2;
		UISwitchLoading.StartLoading();

		SendQuestionChooseInfo("User.createUserRole",sfso);
	}
	
	IEnumerator StartGame()
	{
		Debug.Log("startGame");
		// Waits for LoadScencManager to finish before calling LoadMain.
		yield return StartCoroutine(_System.loadRes.LoadScencManager());

		_System.loadRes.LoadMain();
	}
	
	IEnumerator LoadLastStory()
	{
		// Calls LoadMain first and starts LoadScencManager without waiting for it.
		_System.loadRes.LoadMain();
		StartCoroutine (_System.loadRes.LoadScencManager());

		yield break;
	}
}
