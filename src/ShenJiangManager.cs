/*
 * Drives the hero training screen. Start asks the server for the view, and replies come back
 * through the public Set* methods, which refresh cached state and NGUI widgets. SetUI has to run
 * before the other reply methods, because it builds godHeroList and skillTriggers and reads
 * multiCostcoount, and the later methods index into these. SetHeroInfo then fills haveGodSkill,
 * haveGodSkill_id and UsingSkill for the hero in NowGodId. Training, swallowing and slot changes
 * send requests keyed by NowGodId and teacherId, then wait for the matching reply method.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
using Sfs2X.Entities;

public class ShenJiangManager : MonoBehaviour
{
	// Use this for initialization

	void Start () 
	{
		// This is the only request sent at startup; the widgets stay unfilled until SetUI is
		// called with the view data.
		_System.netWorld.SendQuestionScenceInfo("GodHero.getGodHeroView", false, true);
	}
	
	/// <summary>
	/// -1 means no hero is in war yet. SetUI overwrites it from currentInWarGodId, and SetInWar
	/// moves it to NowGodId.
	/// </summary>
	int InWarGodId = -1; //已出阵战将的id
	/// <summary>
	/// Set from godHeroId on each SetHeroInfo call. It must be a key of godHeroList, and every
	/// request about the shown hero sends it.
	/// </summary>
	public int NowGodId = -1; //当前选择战将的id
	/// <summary>
	/// -1 means no hero has been chosen to be swallowed. SetTeacher sets it, SendEatSkill refuses
	/// to send while it is -1, and SetGodHero_swallowHero resets it.
	/// </summary>
	int teacherId = -1; //培养师傅的id
	
	/// <summary>
	/// 神将界面基础信息
	/// </summary>
	/// <param name="result">Result.</param>
	public void SetUI(ISFSObject result)
	{
		// Read before the hero loop below, so the matching hero can get inWar set to true.
		InWarGodId = result.GetInt("currentInWarGodId");
		// The target field is static, so this value is shared by every instance of this component.
		EatneedLevel = result.GetInt("swallowLevelRequire");
		// The bracketed prefix is an NGUI color tag that the label parses; the server text follows
		// it.
		peiyang_rule.text = "[6C6C6C]"+result.GetUtfString("fosterRule");//培养规则说明
		chuzhan_rule.text = "[6C6C6C]"+result.GetUtfString("skillRule");//战法出战说明
		
		shenjianglingCost = result.GetInt("shenjianglingCost"); //金币购买神将令的金币消耗
		multiCostcoount = result.GetInt("oneKeyFosterCount");
		// A discount of 0 leaves privilegeLabel as it was. For example, 0.5 fills in "50".
		privilegeCost = result.GetDouble("discount");
		if(privilegeCost != 0)
		{
			privilegeLabel.text = "[ff2222]" + MutliLanguage.GetText("godhero_text_onekey_discount",(privilegeCost*100).ToString());
		}
		
		EatSkillP.FindChild("info").GetComponent<UILabel>().text 
			= "[6C6C6C]"+result.GetUtfString("swallowRule"); //吞噬说明
		
		// Holds one trigger rate for each count of equipped skills, and SetUsingSkill reads entry
		// num-1. For example, 0.25 becomes (int)25.0, giving "25%".
		ISFSArray triggerRate = result.GetSFSArray("skillSuccess");
		int count = triggerRate.Count;
		skillTriggers = new string[count];
		for(int i = 0;i<count;i++)
		{
			skillTriggers[i] = (int)(triggerRate.GetDouble(i)*100)+"%";
		}
		
		ISFSArray heroList = result.GetSFSArray("heroList");
		
		count = heroList.Count;
		// Rebuilt on each SetUI call. Dictionary.Add throws if the server sends the same heroId
		// twice.
		godHeroList = new Dictionary<int, GodHero>();
		for(int i = 0;i<count;i++)
		{
			GodHero hero = new GodHero();
			ISFSObject heroObj = heroList.GetSFSObject(i); //拥有神将
			
			hero.id = heroObj.GetInt("heroId");
			hero.name = heroObj.GetUtfString("heroName");
			hero.level = heroObj.GetInt("heroLevel");
			Debug.Log (hero.id);
			// The heroSkill table is looked up by hero id here, and its picture is stored as the
			// head icon.
			hero.icon = _System.dateBase.heroSkill[hero.id].picture;
			if(hero.id == InWarGodId)
			{
				hero.inWar = true; //是否出阵
			}
			
			godHeroList.Add(hero.id,hero);
		}
		
		GodHeroHeadList head_list = HeroList.GetComponent<GodHeroHeadList>();
		head_list.Set_head_List(godHeroList);
		
		// The key is read exactly as spelled. SetHeroInfo can only run after godHeroList is filled
		// above, because it indexes that dictionary by godHeroId.
		ISFSObject fitstHeroInfo = result.GetSFSObject("fitstHeroInfo");
		SetHeroInfo(fitstHeroInfo);
	}

	/// <summary>
	/// 点击神将之后的神将界面
	/// </summary>
	/// <param name="heroObj">Hero object.</param>
	public void SetHeroInfo(ISFSObject heroObj)
	{		
		NowGodId = heroObj.GetInt("godHeroId");
		if(NowGodId == InWarGodId)
		{
			InWar.enabled = true;
		}
		else
		{
			InWar.enabled = false;
		}
		heroName.text = godHeroList[NowGodId].name;
		int nowLevel = heroObj.GetInt("godHeroLevel");
		// Keeps the cached level current, so the swallow panel in SetEatSkillP and SetTeacher
		// shows the fresh value.
		godHeroList[NowGodId].level = nowLevel;
		heroLevel.text = "Lv"+nowLevel;
		// choose is the selected head in the list. It can be null, and then only the main level
		// label changes.
		var forConsult = HeroList.GetComponent<GodHeroHeadList>().choose;
		if(forConsult != null)forConsult.FindChild("level").GetComponent<UILabel>().text = "Lv"+nowLevel;
		heroMarrage.text = heroObj.GetUtfString("relationSkillNames");
		heroHalo.text = heroObj.GetUtfString("godLightEffect");
		MarrageSkillP.FindChild("info").GetComponent<UILabel>().text 
			= heroObj.GetUtfString("relationSkills");
		
		int currentExperience = heroObj.GetInt("currentExperience");
		int maxExperience = heroObj.GetInt("maxExperience");
		// A maxExperience of 0 is treated as max level: the bar is shown full with the max-level
		// text, and no division happens. For example, 30 of 120 gives a slider value of 0.25.
		if(maxExperience != 0)
		{
			exp_bar.sliderValue = (float)currentExperience / (float)maxExperience;
			
			UILabel exp = exp_bar.transform.FindChild("Label").GetComponent<UILabel>();
			exp.text = MutliLanguage.GetText("godhero_text_upgrade_need_experience") + currentExperience +"/"+ maxExperience;
		}
		else
		{
			exp_bar.sliderValue = 1.0f;
			
			UILabel exp = exp_bar.transform.FindChild("Label").GetComponent<UILabel>();
			exp.text = MutliLanguage.GetText("godhero_text_godHero_is_max_level");
		}
		
		// These three values are cached for PeiYang and Set50Times, which decide cost and gold
		// prompts from them.
		needshenjiangling = heroObj.GetInt("costToolCount"); //培养需要的神将令数
		haveshenjiangling = heroObj.GetInt("ownToolCount"); //拥有的神将令数
		freeCount = heroObj.GetInt("freeCount");  //免费次数
		
		// A positive free count replaces the tool-cost text with the free-count text.
		if(freeCount > 0)
		{
			peiyang_cost.text = "[00CC00]" + MutliLanguage.GetText("godhero_text_free_foster_count", freeCount.ToString());
		}
		else
		{
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic.Add("color","[dd23ff]");
			dic.Add("owncount",haveshenjiangling.ToString());
			dic.Add("needcount",needshenjiangling.ToString());
			peiyang_cost.text = MutliLanguage.GetText("godhero_text_need_shenjiangling_count", dic);
		}
		
		
		// Batch mode stays on across reloads. The fresh single cost is multiplied again so the
		// stored and shown need match batch mode, and this text overwrites the free-count text
		// above.
		if(mulsp.enabled)
		{
			Debug.Log("asdfsadfsdaf");
			tempneedshenjiangling = needshenjiangling;
			needshenjiangling = needshenjiangling * multiCostcoount;
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic.Add("color","[dd23ff]");
			dic.Add("owncount",haveshenjiangling.ToString());
			dic.Add("needcount",needshenjiangling.ToString());
			peiyang_cost.text = MutliLanguage.GetText("godhero_text_need_shenjiangling_count", dic);
		}
		
		
		//show this hero all skill
		ISFSArray skilllist = heroObj.GetSFSArray("skillList"); 
		// The same skills are kept in two maps: by list position, which sets the display order in
		// SetHaveSkillTran, and by skill id, which serves clicks and equipped-slot level lookups.
		// A duplicate skillId makes Add throw.
		haveGodSkill = new Dictionary<int, GodSkill>();
		haveGodSkill_id = new Dictionary<int, GodSkill>();
		int count = skilllist.Count;
		for(int i=0;i<count;i++)
		{
			GodSkill skill = new GodSkill();
			ISFSObject skillObj = skilllist.GetSFSObject(i);
			
			skill.id = skillObj.GetInt("skillId");
			skill.name = skillObj.GetUtfString("skillName");
			skill.des = skillObj.GetUtfString("skillDesc");
			skill.level = skillObj.GetInt("skillLevel");
			
			haveGodSkill.Add(i,skill);
			haveGodSkill_id.Add(skill.id,skill);
		}
		// Starts a coroutine that rebuilds the skill items after a fixed-update wait, so it
		// finishes after this method returns.
		SetHaveSkill();
		
		//show already using skill
		UsingSkill = heroObj.GetSFSArray("currentUsingSkills");
		
		
		//show defalut skill
		ISFSObject defaultSkillInfo = heroObj.GetSFSObject("defaultSkillInfo");
		
		// This coroutine has no wait before its yield break, so it runs to the end inside this
		// StartCoroutine call.
		StartCoroutine(SetdefaultSkillInfo(defaultSkillInfo));
		// Loads the hero picture from Resources under General_show; the as casts give null if
		// nothing loads.
		HeroMode.material.mainTexture = Resources.Load("General_show/"+_System.dateBase.heroSkill[NowGodId].picture) as Texture2D as Texture;
		HeroMode.enabled = true;

		// Must come after haveGodSkill_id is rebuilt, because the slot levels are read from it.
		SetUsingSkill();
	}
	
	/// <summary>
	/// 养成后的神将界面
	/// </summary>
	/// <param name="heroObj">Hero object.</param>
	void SetPeiYangInfo(ISFSObject heroObj)
	{	
		// Handles training that did not level the hero up. Only halo, experience and cost are
		// refreshed, and name, skills and slots stay as they were.
		heroHalo.text = heroObj.GetUtfString("godLightEffect");
		
		int currentExperience = heroObj.GetInt("currentExperience");
		int maxExperience = heroObj.GetInt("maxExperience");
		exp_bar.sliderValue = (float)currentExperience / (float)maxExperience;

		exp_bar.transform.FindChild("Label").GetComponent<UILabel>().text = MutliLanguage.GetText("godhero_text_upgrade_need_experience") + currentExperience +"/"+ maxExperience;
		
		needshenjiangling = heroObj.GetInt("costToolCount"); //培养需要的神将令数
		haveshenjiangling = heroObj.GetInt("ownToolCount"); //拥有的神将令数
		freeCount = heroObj.GetInt("freeCount");  //免费次数
		
		if(freeCount > 0)
		{
			peiyang_cost.text = "[00CC00]" + MutliLanguage.GetText("godhero_text_free_foster_count", freeCount.ToString());
		}
		else
		{
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic.Add("color","[dd23ff]");
			dic.Add("owncount",haveshenjiangling.ToString());
			dic.Add("needcount",needshenjiangling.ToString());
			peiyang_cost.text = MutliLanguage.GetText("godhero_text_need_shenjiangling_count", dic);
		}
		
		
		// Same batch-mode reapplication as in SetHeroInfo, so Set50Times can later restore
		// tempneedshenjiangling.
		if(mulsp.enabled)
		{
			Debug.Log("asdfsadfsdaf");
			tempneedshenjiangling = needshenjiangling;
			needshenjiangling = needshenjiangling * multiCostcoount;
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic.Add("color","[dd23ff]");
			dic.Add("owncount",haveshenjiangling.ToString());
			dic.Add("needcount",needshenjiangling.ToString());
			peiyang_cost.text = MutliLanguage.GetText("godhero_text_need_shenjiangling_count", dic);
		}
	}
	
	/// <summary>
	/// 神将默认战法信息
	/// </summary>
	/// <returns>The defalut skill info.</returns>
	/// <param name="defaultSkillInfo">Default skill info.</param>
	IEnumerator SetdefaultSkillInfo(ISFSObject defaultSkillInfo)
	{
		UILabel skillName = SkillShowP.FindChild("name").GetComponent<UILabel>();
		UILabel heroName = SkillShowP.FindChild("generalname").GetComponent<UILabel>();
		skillName.text = defaultSkillInfo.GetUtfString("skillName");
		heroName.text = defaultSkillInfo.GetUtfString("ownerName");
		
		UILabel skill1 = SkillShowP.FindChild("skill1").GetComponent<UILabel>();
		skill1.text = defaultSkillInfo.GetUtfString("currentLevelSkillDesc");
		
		UILabel skill2 = SkillShowP.FindChild("skill2").GetComponent<UILabel>();
		UILabel needLevel = SkillShowP.FindChild("needLevel").GetComponent<UILabel>();
		// The icon comes from the local heroSkill table through the server's skillId; the text
		// comes straight from the reply.
		SkillShowP.FindChild("icon").GetComponent<UISprite>().spriteName = _System.dateBase.heroSkill[defaultSkillInfo.GetInt("skillId")].icon;
		
		// If nextLevelSkillDesc is missing, there is no further level, so both the next-level text
		// and the required level are cleared.
		if(defaultSkillInfo.ContainsKey("nextLevelSkillDesc"))
		{
			skill2.text = defaultSkillInfo.GetUtfString("nextLevelSkillDesc");
			needLevel.text = MutliLanguage.GetText("godhero_text_need_godhero_level",defaultSkillInfo.GetInt("upgrateLevel").ToString());
		}
		else
		{
			skill2.text = string.Empty;
			needLevel.text = string.Empty;
		}
		
		UISprite icon = SkillShowP.FindChild("icon").GetComponent<UISprite>();

		yield break;
	}

	/// <summary>
	/// 神将拥有(已激活)战法
	/// </summary>
	void SetHaveSkill()
	{
		StartCoroutine(SetHaveSkillTran());
	}

	IEnumerator SetHaveSkillTran()
	{
		// Child 0 is kept as the template and reused as the first item. Every other child is
		// destroyed, counting down to index 1.
		Transform copy = skillList.GetChild(0);
		int count = skillList.childCount;
		
		for(int i = count - 1; i > 0; i--)
		{
			Destroy(skillList.GetChild(i).gameObject);
		}
		// Destroy only takes effect at the end of the frame, so this wait keeps the old items out
		// of the grid before new ones are added and Reposition runs.
		yield return new WaitForFixedUpdate();
		
		// With no skills the loop does nothing, and the template keeps the ids it held before.
		count = haveGodSkill.Count;
		
		Transform tran = copy;
		copy.FindChild("icon").GetComponent<UISprite>().enabled = true;
		for(int i = 0;i<count;i++)
		{
			// Item 0 is the template itself. Later items are clones parented under skillList, with
			// scale and position reset after reparenting.
			if(i>0)
			{
				GameObject g = Instantiate(copy.gameObject) as GameObject;
				tran = g.transform;
				tran.parent = skillList;
				tran.localScale = Vector3.one;
				tran.localPosition = Vector3.zero;
			}
			
			GodSkill godskill = haveGodSkill[i];
			Debug.Log(godskill.id);
			Debug.Log(_System.dateBase.heroSkill[godskill.id].icon);
			tran.FindChild("icon").GetComponent<UISprite>().spriteName = _System.dateBase.heroSkill[godskill.id].icon;
			tran.FindChild("lv").GetComponent<UILabel>().text = "Lv"+godskill.level;
			tran.FindChild("skillchoose").GetComponent<UISprite>().enabled = false;
			// The click id is the key that SetChooseSkill uses in haveGodSkill_id; the drag id is
			// what slot assignment uses.
			tran.GetComponent<ShenJiangclick>().skillnum = godskill.id;
			tran.GetComponent<SkillDrag>().skillid = godskill.id;
			
		}
		skillList.GetComponent<UIGrid>().Reposition();
		// The first listed skill is selected by default once the list is rebuilt.
		SetChooseSkill(copy);
	}
	
	/// <summary>
	/// 点击神将拥有的(已激活)战法(神将界面)
	/// </summary>
	/// <param name="tran">Tran.</param>
	void SetSkill(Transform tran)
	{
		SetChooseSkill(tran);
	}
	
	/// <summary>
	/// 设置战法信息
	/// </summary>
	/// <param name="tran">Tran.</param>
	void SetChooseSkill(Transform tran)
	{
		// Clears every highlight first, so only the given item ends up marked.
		for(int i = 0;i < skillList.childCount;i++)
		{
			skillList.GetChild(i).FindChild("skillchoose").GetComponent<UISprite>().enabled = false;
		}
		
		ShenJiangclick shenjiangclick = tran.GetComponent<ShenJiangclick>();
		
		// skillnum must be a key of haveGodSkill_id, or the lookup throws.
		GodSkill skill = haveGodSkill_id[shenjiangclick.skillnum];
		
		skillInfo.text = skill.name + "\n"
			+ skill.des;
		
		tran.FindChild("skillchoose").GetComponent<UISprite>().enabled = true;
	}
	
	
	
	/// <summary>
	/// 设置默认出阵战法
	/// </summary>
	void SetUsingSkill()
	{
		// Counts the filled slots; this count picks the trigger rate below.
		int num = 0;
		for(int i = 0;i<UsingSkill.Count;i++)
		{
			// The slot sprites are named from zero but the level labels from one. For example, i =
			// 0 uses skill0 and lv1.
			Transform skillTran = Usingskill.FindChild("skill"+i);
			UISprite skill = skillTran.GetComponent<UISprite>();
			UILabel skilllv = Usingskill.FindChild("lv"+(i+1)).GetComponent<UILabel>();
			SkillDrag skillDrag = skillTran.GetComponent<SkillDrag>();
			
			int skillId = UsingSkill.GetInt(i);
			
			// A skill id of 0 marks an empty slot, which is hidden and has its level cleared.
			if(skillId != 0)
			{
				int id = UsingSkill.GetInt(i);
				num++;
				skill.spriteName = _System.dateBase.heroSkill[id].icon;
				skill.enabled = true;
				// An equipped skill id must also be in haveGodSkill_id, the skill list of the
				// current hero.
				skilllv.text = "Lv"+haveGodSkill_id[skillId].level;
				skillDrag.skillid = id;
			}
			else
			{
				skill.enabled = false;
				skilllv.text = string.Empty;
			}
		}
		
		// With no filled slots, the label keeps its old text. For example, two filled slots show
		// skillTriggers[1] with the color from GetQuali_Color(3).
		if(num > 0)
		{
			skillTrigger.text = MutliLanguage.GetText("godhero_text_skill_chufa_gailv")
				+ _System.pubElemt.GetQuali_Color(num+1) + " "
					+ skillTriggers[num-1];		
		}
	}
	
	/// <summary>
	/// 继承/结缘神将
	/// </summary>
	void ShowMarrageUI()
	{
		UISystemManager.uiManager.set_enable(MarrageSkillP,true,true);
	}
	
	/// <summary>
	/// 战法栏,展示战法
	/// </summary>
	void ShowSkillUI()
	{
		UISystemManager.uiManager.set_enable(SkillShowP,true,true);
	}
	
	/// <summary>
	/// 显示吞噬界面
	/// </summary>
	void SetEatSkillP()
	{
		// The current hero fills the student side, and the teacher side is blanked until
		// SetTeacher picks a hero.
		Transform tran = EatSkillP.FindChild("student");
		GodHero hero = godHeroList[NowGodId];
		tran.FindChild("name").GetComponent<UILabel>().text = "[dd23ff]"+hero.name+"[-] Lv"+hero.level;
		tran.FindChild("head").GetComponent<UISprite>().spriteName = hero.icon;
		
		tran = EatSkillP.FindChild("teacher");
		tran.FindChild("name").GetComponent<UILabel>().text = string.Empty;
		UISystemManager.uiManager.set_enable(EatSkillP,true,true);
		tran.FindChild("head").GetComponent<UISprite>().enabled = false;
	}
	
	/// <summary>
	/// 设置作为被吞噬神将
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SetTeacher(int id)
	{
		// Stored before the request, so both the rate reply and SendEatSkill use the same choice.
		teacherId = id;
		GodHero hero = godHeroList[id];
		Transform tran = EatSkillP.FindChild("teacher");
		tran.FindChild("name").GetComponent<UILabel>().text = "[dd23ff]"+hero.name+"[-] Lv"+hero.level;
		tran.FindChild("head").GetComponent<UISprite>().spriteName = hero.icon;
		tran.FindChild("head").GetComponent<UISprite>().enabled = true;
		
		ISFSObject obj = new SFSObject();
		obj.PutInt("primaryHeroId",teacherId);
		obj.PutInt("targetHeroId",NowGodId);
		// The rate comes back through SetGodHero_refreshSwallowSuccessRate.
		_System.netWorld.Sendqestion("GodHero.refreshSwallowSuccessRate",obj,false);
		
		// Removes the picker list that ShowEatSkillP created, finding it by name under this
		// transform.
		Destroy(base.transform.FindChild("EatSkillHead_list").gameObject);
	}
	
	/// <summary>
	/// 返回被吞噬成功率
	/// </summary>
	/// <param name="result">Result.</param>
	public void SetGodHero_refreshSwallowSuccessRate(ISFSObject result)
	{
		double rate = result.GetDouble("successRate");
		// For example, a rate of 0.25 shows "25%".
		EatSkillP.FindChild("successrate").GetComponent<UILabel>().text = MutliLanguage.GetText("godhero_text_tunshi_success_rate")+(int)(rate*100)+"%";	
	}
	
	/// <summary>
	/// 显示神将吞噬
	/// </summary>
	void ShowEatSkillP()
	{
		// Creates the picker under this transform with the name that SetTeacher later looks up and
		// destroys.
		Transform tran = UIManager.CreateAssestUnique("UI/DJT/EatSkillHead_list","EatSkillHead_list",transform,GameLayer.UI);
		
		tran.FindChild("_recordscense").FindChild("list").GetComponent<EatSkillRoleList>().SetList(godHeroList,NowGodId);
	}
	
	/// <summary>
	/// 设置神将培养一级培养 或50次培养
	/// </summary>
	void Set50Times()
	{
		// Toggles between single training and the batch mode. Turning it on keeps the single cost
		// in tempneedshenjiangling and multiplies the shown cost by multiCostcoount; turning it
		// off restores the kept value. For example, a single cost of 3 with a count of 50 shows
		// 150, and toggling back shows 3. If needshenjiangling is reloaded while batch mode is on,
		// tempneedshenjiangling takes the new single cost.
		if(!mulsp.enabled)
		{
			multitimes = true;
			mulsp.enabled = true;
			tempneedshenjiangling = needshenjiangling;
			needshenjiangling = needshenjiangling * multiCostcoount;
		}
		else
		{
			multitimes = false;
			mulsp.enabled = false;
			needshenjiangling = tempneedshenjiangling;
		}
		
		if(freeCount <= 0)
		{
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic.Add("color","[dd23ff]");
			dic.Add("owncount",haveshenjiangling.ToString());
			dic.Add("needcount",needshenjiangling.ToString());
			peiyang_cost.text = MutliLanguage.GetText("godhero_text_need_shenjiangling_count", dic);
		}
	}
	
	/// <summary>
	/// 判断神将令是否足够,自动消耗金币
	/// </summary>
	void PeiYang()
	{
		// The request is sent directly only when the free uses cover the whole need. For example,
		// a free count of 3 with a need of 1 sends at once, but a batch need of 150 falls through
		// to the tool check.
		if(freeCount > 0 && needshenjiangling <= freeCount)
		{
			SendPeiYang();
		}
		else
		{
			// If there are too few tools, a gold prompt whose confirm calls SendPeiYang is shown.
			// Single mode prices the whole need; batch mode prices the shortfall minus free uses.
			// For example, a need of 150, 40 owned, 2 free and a price of 10 asks for (110-2)*10 =
			// 1080.
			if(needshenjiangling > haveshenjiangling)
			{
				if(!multitimes)
					UISystemManager.uiManager.GoldUseMessageBox(transform,"GodPeiYang",shenjianglingCost*needshenjiangling,"SendPeiYang",MutliLanguage.GetText("godhero_text_use_gold_foster_1_hint"),40);
				else
					UISystemManager.uiManager.GoldUseMessageBox(transform,"GodPeiYang50",shenjianglingCost*((needshenjiangling - haveshenjiangling)-freeCount),"SendPeiYang",MutliLanguage.GetText("godhero_text_use_gold_foster_50_hint"),40);
			}
			else
			{
				SendPeiYang();
			}
		}
	}
	
	/// <summary>
	///  培养神将
	/// </summary>
	void SendPeiYang()
	{
		ISFSObject obj = new SFSObject();
		obj.PutInt("godHeroId",NowGodId);
		// multitimes tells the server whether this is one training or batch training.
		obj.PutBool("oneKey50",multitimes);
		_System.netWorld.Sendqestion("GodHero.foster",obj,false);
	}
	
	/// <summary>
	/// 返回神将培养结果
	/// </summary>
	/// <param name="result">Result.</param>
	public void SetPeiYang(ISFSObject result)
	{
		if(result.ContainsKey("fosterResultMessage"))
		{
			UISystemManager.uiManager.Load_Tx_Warming(result.GetUtfString("fosterResultMessage"),1);
		}
		
		// A level-up reloads the whole hero through SetHeroInfo; otherwise SetPeiYangInfo
		// refreshes only the progress.
		bool isLevelup = result.GetBool("isUpgrate");
		ISFSObject heroInfo = result.GetSFSObject("refreshGodHeroInfo");
		int randomEvent = result.GetInt("randomEvent"); //暴击
		
		UISystemManager.uiManager.djtUI.resetmoney();
		// Events 1 and 2 each open their own window, and any other value shows nothing.
		switch(randomEvent)
		{
		case 1:
			UISystemManager.uiManager.GetLoadWondows("DJT/critType1",0,0);
			break;
		case 2:
			UISystemManager.uiManager.GetLoadWondows("DJT/critType2",0,0);
			_System.music_manager.Play_effect(music_name.littlegood,1f,music_name.none);
			break;
		}
		
		if(isLevelup) 
		{
			SetHeroInfo(heroInfo);//升级后重新设置基础信息
			UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_up2",-86.5f,123.4f);
			UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_up2",-160.3f,165.3f);
			
			// The new-skill popup and the skillId, preSkillLevel and newSkillLevel fields are read
			// only when newRelationSkill is present.
			if(result.ContainsKey("newRelationSkill"))
			{
				int skillid = result.GetInt("skillId");
				HeroSkillInfo skill = _System.dateBase.heroSkill[skillid];
				int nowleveled = result.GetInt("preSkillLevel");
				int nextleveled = result.GetInt("newSkillLevel");
				string skillName = result.GetUtfString("newRelationSkill");
				
				// Both icons get the same skill icon, and the two labels show the level before and
				// after.
				Transform tran = UIManager.CreateAssestUnique("UI/DJT/New_GodSkill","New_GodSkill",transform,GameLayer.UI);
				UISprite icon = tran.FindChild("icon1").GetComponent<UISprite>();
				icon.spriteName = skill.icon;
				icon.enabled = true;
				icon = tran.FindChild("icon2").GetComponent<UISprite>();
				tran.FindChild("icon2").GetComponent<UISprite>().spriteName = skill.icon;
				tran.FindChild("icon2").GetComponent<UISprite>().enabled = true;
				tran.FindChild("nowLevel").GetComponent<UILabel>().text = "[00aeef]Lv"+nowleveled;
				tran.FindChild("nextLevel").GetComponent<UILabel>().text = "[00aeef]Lv"+nextleveled;
				tran.FindChild("marrageskill").GetComponent<UILabel>().text = "[00aeef]"+skillName;
			}
			
			_System.music_manager.Play_effect(music_name.levelup,1f,music_name.none);
		}
		else SetPeiYangInfo(heroInfo);//未升级以进度条动画表现
	}
	
	/// <summary>
	///  吞噬界面.结扣被吞噬神将
	/// </summary>
	void SendEatSkill()
	{
		// -1 means no hero has been chosen to be swallowed, so a warning is shown instead of a
		// request.
		if(teacherId != -1)
		{
			ISFSObject obj = new SFSObject();
			obj.PutInt("primaryHeroId",teacherId);
			obj.PutInt("targetHeroId",NowGodId);
			Debug.Log(teacherId+"__"+NowGodId);
			_System.netWorld.Sendqestion("GodHero.swallowHero",obj,false);
		}
		else
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("godhero_text_please_choose_beitunshi_godHero"),2);
		}
	}
	
	/// <summary>
	/// Stays 30 until SetUI overwrites it from swallowLevelRequire.
	/// </summary>
	static int EatneedLevel = 30;
	
	/// <summary>
	/// 被吞噬神将相关信息
	/// </summary>
	/// <param name="result">Result.</param>
	public void SetGodHero_swallowHero(ISFSObject result)
	{
		// Closes the swallow panel before the result is checked, so it closes on success and on
		// failure alike.
		UISystemManager.uiManager.set_enable(EatSkillP,false,true);
		bool isTunshi = result.GetBool("swallowResult");
		int teacherlv = result.GetInt("primaryHeroLevel");
		//点击的神将刷新等级
		Transform hero_list = HeroList.FindChild("Panel");
		int count = hero_list.childCount;
		for(int i = 0;i<count;i++)
		{
			// The chosen hero's level is updated whether or not the swallow succeeded, and its
			// head label is found through ShenJiangclick.heroId.
			godHeroList[teacherId].level = teacherlv; //记录 level
			Transform hero = hero_list.GetChild(i);
			if(hero.GetComponent<ShenJiangclick>().heroId == teacherId)
			{
				hero.FindChild("level").GetComponent<UILabel>().text = "Lv"+teacherlv;
			}
		}

		if(!isTunshi)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("godhero_text_tunshi_failed"),2);
		}
		else
		{
			// On success the target hero is reloaded in full from the reply.
			ISFSObject tagetHeroInfo = result.GetSFSObject("targetHeroInfo");
			SetHeroInfo(tagetHeroInfo);
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("godhero_text_tunshi_success"),1);
		}
		// Reset so the next swallow needs a fresh choice through SetTeacher.
		teacherId = -1;
	}
	
	/// <summary>
	/// 添加/卸下 战法
	/// </summary>
	/// <param name="skillid">Skill.</param>
	public void SetUsingSkill(bool isRemove ,int skillid)
	{
		// This overload only sends the request. The reply reaches SetGodHero_setInwarSkill, which
		// redraws through the parameterless SetUsingSkill.
		ISFSObject obj = new SFSObject();
		obj.PutInt("godHeroId",NowGodId);
		obj.PutInt("skillId",skillid);
		obj.PutBool("isRemove",isRemove);
		_System.netWorld.Sendqestion("GodHero.setInwarSkill",obj,false);
	}
	
	/// <summary>
	/// 返回当前使用战法
	/// </summary>
	/// <param name="result">Result.</param>
	public void SetGodHero_setInwarSkill(ISFSObject result)
	{
		// The server's slot array replaces the local one completely before the slots are redrawn.
		UsingSkill = result.GetSFSArray("refreshUsingSkills");
		SetUsingSkill();
	}
	
	/// <summary>
	/// 神将出阵
	/// </summary>
	void SendInWar()
	{
		// Checks the cached inWar flag first, so no request is sent for the hero already in war.
		if(godHeroList[NowGodId].inWar)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("godhero_text_error_hint_godhero_is_in_war"),2);
		}
		else
		{
			ISFSObject obj = new SFSObject();
			obj.PutInt("godHeroId",NowGodId);
			_System.netWorld.Sendqestion("GodHero.setInwarGodHero",obj,false);
		}
	}
	
	/// <summary>
	/// 返回已出阵神将
	/// </summary>
	/// <param name="result">Result.</param>
	public void SetInWar(ISFSObject result)
	{
		// The reply is applied to NowGodId, so it assumes the selection has not changed since the
		// request. preInwarGodHeroId must be a key of godHeroList.
		int preInwarGodHeroId = result.GetInt("preInwarGodHeroId");
		InWarGodId = NowGodId;
		godHeroList[preInwarGodHeroId].inWar = false;
		godHeroList[NowGodId].inWar = true;
		
		Transform hero_list = HeroList.FindChild("Panel");
		
		InWar.enabled = true;
		// Reset followed by enable replays the scale tween from its start.
		InWar.GetComponent<TweenScale>().Reset();
		InWar.GetComponent<TweenScale>().enabled = true;
		int count = hero_list.childCount;
		// Heads are matched by ShenJiangclick.heroId: the new hero's inwar marker is shown and the
		// previous one's is hidden.
		for(int i = 0;i<count;i++)
		{
			Transform hero = hero_list.GetChild(i);
			if(hero.GetComponent<ShenJiangclick>().heroId == NowGodId)
			{
				hero.FindChild("inwar").GetComponent<UISprite>().enabled = true;
			}
			if(hero.GetComponent<ShenJiangclick>().heroId == preInwarGodHeroId)
			{
				hero.FindChild("inwar").GetComponent<UISprite>().enabled = false;
			}
		}
		UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("godhero_text_set_in_war_success"),1);
	}
	
	/// <summary>
	/// Holds one formatted rate for each count of equipped skills, filled in SetUI.
	/// </summary>
	string[] skillTriggers;
	/// <summary>
	/// 0 means there is no discount, and the discount label is left as it was.
	/// </summary>
	double privilegeCost = 0.0;
	int haveshenjiangling = -1; //拥有神将令
	int needshenjiangling = -1; //消耗神将令
	int shenjianglingCost = -1;
	/// <summary>
	/// Sent to the server as oneKey50 and used by PeiYang to choose the gold formula.
	/// </summary>
	bool multitimes = false;//是否培养50次
	/// <summary>
	/// Multiplier for batch cost. It is 50 until SetUI reads oneKeyFosterCount.
	/// </summary>
	int multiCostcoount = 50;
	/// <summary>
	/// Holds the single-training cost while batch mode is on, so Set50Times can restore it.
	/// </summary>
	int tempneedshenjiangling = -1;
	/// <summary>
	/// -1 until the first hero data arrives; PeiYang treats values of 0 or below as no free uses.
	/// </summary>
	int freeCount = -1;
	
	[SerializeField]
	UILabel heroName,heroLevel,heroHalo,heroMarrage,skillInfo;
	
	[SerializeField]
	Transform skillList;
	
	[SerializeField]
	UISprite InWar;//已出阵图标
	
	[SerializeField]
	UITexture HeroMode;
	
	[SerializeField]
	UILabel peiyang_rule,peiyang_cost;
	
	[SerializeField]
	UISlider exp_bar;
	
	/// <summary>
	/// Whether this sprite is enabled also serves as the batch-mode flag that SetHeroInfo and
	/// SetPeiYangInfo check.
	/// </summary>
	[SerializeField]
	UISprite mulsp;
	
	[SerializeField]
	UILabel privilegeLabel;
	
	[SerializeField]
	UILabel chuzhan_rule;
	[SerializeField]
	Transform Usingskill;
	[SerializeField]
	UILabel skillTrigger;
	
	[SerializeField]
	Transform EatSkillP,MarrageSkillP,SkillShowP;
	
	[SerializeField]
	Transform HeroList;
	
	/// <summary>
	/// Keyed by hero id and rebuilt in SetUI; the other handlers look up and update entries in
	/// place.
	/// </summary>
	Dictionary<int,GodHero> godHeroList;
	ISFSArray UsingSkill;
	/// <summary>
	/// Keyed by list position 0..n-1, in server order, for SetHaveSkillTran.
	/// </summary>
	Dictionary<int,GodSkill> haveGodSkill;
	Dictionary<int,GodSkill> haveGodSkill_id; //skill id , GodSkill;
}

/// <summary>
/// One owned hero in godHeroList. inWar comes from currentInWarGodId and changes only in SetInWar.
/// </summary>
public class GodHero
{
	public int id;//神将id
	public string name;//神将名字
	public string icon;//头像
	public int level;//神将等级
	
	public bool inWar;//是否是已出阵
}

/// <summary>
/// One skill of the shown hero, stored in both haveGodSkill and haveGodSkill_id.
/// </summary>
class GodSkill
{
	public int id;//神将技能id
	public string name;
	public string des;//技能描述
	public int level;//技能等级
}
