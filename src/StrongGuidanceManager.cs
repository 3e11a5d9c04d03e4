/*
 * Runs a forced, step-by-step tutorial over the game UI, with the static eType as its step
 * counter. Start hides the five guide objects, puts a full-screen blocking collider under this
 * object and starts a looping flash animation. It then maps newbieGuideStrongStageId to a first
 * step and waits for the main UI to appear. Each NextStrongGuide call runs the case for the
 * current eType and then increments it. A case may click a UI element in code, send a server
 * request, or place the pointer arrow, talk box, finger and backing image. Polling coroutines such
 * as FindTransform, find_mis and BuzhenNext retry until a named child exists, and BuzhenNext calls
 * NextStrongGuide again. The last step loads the weak guide and destroys this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Colliders built at run time are parented under this object and later found again by name among
/// its children, so its child list doubles as the store for the current step's click areas.
/// </summary>
public class StrongGuidanceManager : MonoBehaviour {

	/// <summary>
	/// Delete clears this when the forced guide ends, at the same moment it sets
	/// WeakGuide.isWeakGuide.
	/// </summary>
	public static bool isStrongGuide = false;
	/// <summary>
	/// Current tutorial step, static so it outlives this instance. NextStrongGuide reads it to
	/// choose a case and increments it afterwards, so the next call runs the following step.
	/// </summary>
	public static eStrongType eType = eStrongType.eStrong_0;

	[SerializeField] GameObject arrow;
	[SerializeField] GameObject NewBuildingTitle;                                               //新建筑标题
	[SerializeField] GameObject Fingers;                                                        //手指
	[SerializeField] GameObject title;
	[SerializeField] UIPanel arrow2;
	[SerializeField] UILabel mm_tex;
	[SerializeField] Vector3[] BuildingPos;                                                     //建筑坐标
	[SerializeField] Vector3 ComPos;                                                            //建筑坐标
	[SerializeField] Vector3 ComPos2;
	[SerializeField] Vector3 ComPos3;
	[SerializeField] Vector3[] mmpos;
	[SerializeField]
	Transform empty;
	[SerializeField]
	Transform arrow_task;
	[SerializeField] UITexture uiTexture;                                                       //闪光图片
	[SerializeField] Transform uibg;

	/// <summary>
	/// Integer copy of eType, written at the start of each NextStrongGuide call before the
	/// increment.
	/// </summary>
	public int step = 0;

	/// <summary>
	/// Holds the result of looking up the "mission_complate0" child during the steps that remove
	/// that popup.
	/// </summary>
	private Transform missComlate;

	/// <summary>
	/// Filled in Start in a fixed order: arrow, NewBuildingTitle, Fingers, title, uibg. Every
	/// bool[] passed to Show or FindTransform is indexed in this same order, so { true, false,
	/// false, false, true } shows only the arrow and uibg.
	/// </summary>
	private GameObject[] GuideObj = new GameObject[5];

	/// <summary>
	/// Field initializers run when the component is constructed, so every text is fetched once,
	/// before Start. Entries 0 to 28 hold keys tip0 to tip28, and entry 29 holds the strong_tip31
	/// key that SetsecondArrow shows.
	/// </summary>
	private string[] strText = new string[]{
		MutliLanguage.GetText("strong_tip0"),
		MutliLanguage.GetText("strong_tip1"),
		MutliLanguage.GetText("strong_tip2"),
		MutliLanguage.GetText("strong_tip3"),
		MutliLanguage.GetText("strong_tip4"),
		MutliLanguage.GetText("strong_tip5"),
		MutliLanguage.GetText("strong_tip6"),
		MutliLanguage.GetText("strong_tip7"),
		MutliLanguage.GetText("strong_tip8"),
		MutliLanguage.GetText("strong_tip9"),
		MutliLanguage.GetText("strong_tip10"),
		MutliLanguage.GetText("strong_tip11"),
		MutliLanguage.GetText("strong_tip12"),
		MutliLanguage.GetText("strong_tip13"),
		MutliLanguage.GetText("strong_tip14"),
		MutliLanguage.GetText("strong_tip15"),
		MutliLanguage.GetText("strong_tip16"),
		MutliLanguage.GetText("strong_tip17"),
		MutliLanguage.GetText("strong_tip18"),
		MutliLanguage.GetText("strong_tip19"),
		MutliLanguage.GetText("strong_tip20"),
		MutliLanguage.GetText("strong_tip21"),
		MutliLanguage.GetText("strong_tip22"),
		MutliLanguage.GetText("strong_tip23"),
		MutliLanguage.GetText("strong_tip24"),
		MutliLanguage.GetText("strong_tip25"),
		MutliLanguage.GetText("strong_tip26"),
		MutliLanguage.GetText("strong_tip27"),
		MutliLanguage.GetText("strong_tip28"),
		MutliLanguage.GetText("strong_tip31")
	};
	
	/// <summary>
	/// Talk-box texts passed to Set_mm by index. Steps 0, 2, 4, 5 and 47 use entries 0 to 4.
	/// </summary>
	private string[] mmTex = new string[]{
		MutliLanguage.GetText("mm_tex0"),
		MutliLanguage.GetText("mm_tex1"),
		MutliLanguage.GetText("mm_tex2"),
		MutliLanguage.GetText("mm_tex3"),
		MutliLanguage.GetText("mm_tex4"),
		MutliLanguage.GetText("mm_tex5"),
	};

	/// <summary>
	/// Titles passed to NewBuildingTitle.SetInform; steps 8, 15, 40 and 33 use entries 0, 1, 3 and
	/// 4.
	/// </summary>
	private string[] strBuilding = new string[]{
		MutliLanguage.GetText("building_tex0"),
		MutliLanguage.GetText("building_tex1"),
		MutliLanguage.GetText("building_tex2"),
		MutliLanguage.GetText("building_tex3"),
		MutliLanguage.GetText("building_tex4")
	};


	/// <summary>
	/// Name given to each collider built by CreateCollicon; DeleteStrongColl removes children by
	/// this name.
	/// </summary>
	private string addColl = "addColl";
	/// <summary>
	/// Keys are newbieGuideStrongStageId minus one; values are the step the guide starts from.
	/// </summary>
	private Dictionary<int, eStrongType> eStrongTypeList = new Dictionary<int, eStrongType>();
	/// <summary>
	/// Frames loaded by SetStrongShowEffect and cycled by PlayEffect.
	/// </summary>
	private List<Texture2D> listTexture = new List<Texture2D>();
	private Vector3 task_pos = new Vector3(-429.9f,-163.3233f,0f);
	/// <summary>
	/// Local position that step eStrong_2 hands to SetShowArrow_local. A left arrow there ends 130
	/// units further right, at x = -299.9.
	/// </summary>
	private Vector3 head_pos = new Vector3(-429.9f,269.8f,0f);


	//这个脚本上的碰撞是user的最下面的界面
	//The collision on this script is the bottom of the user interface
	void Start() {
		Debug.Log(strText);
		// The flash loop starts first and keeps running for this object's whole life.
		SetStrongShowEffect();
		// The shield stays in place until step eStrong_43 removes it for dragging, and step
		// eStrong_45 adds it back.
		CreateAllShield();			//屏蔽整个屏幕

		// The order of these five slots is the order every show/hide bool array relies on.
		GuideObj[0] = arrow;
		GuideObj[1] = this.NewBuildingTitle;
		GuideObj[2] = Fingers;
		GuideObj[3] = title;
		GuideObj[4] = uibg.gameObject;

		// All guide visuals start hidden; each step turns on only what it needs.
		for (int i = 0; i < GuideObj.Length; i++) {
			SetActive(GuideObj[i], false);
		}

        // Registers the start steps and launches StartGuide, which runs the first step once the
        // main UI exists.
        SetStrongGuideList();
		// The arrow panel is enabled only after 0.6 seconds, so the arrow cannot render before the
		// first step has placed it.
		StartCoroutine(Set_arrow());
	}

	/// <summary>
	/// Adds the scene's "Building" child offset to a building-relative point, projects it through
	/// the scene camera, and converts the result to offsets from screen centre in a 960 by 640
	/// space. Example: on a 1920 by 1080 screen, a point projecting to (1440, 540) gives (480, 0)
	/// from centre, then x = 480 / 1920 * 960 = 240 and y = 0.
	/// </summary>
	private Vector3 screenpos(Vector3 targetpos){
		Transform SceneBuilding = ScenceManager.Instation.transform;
		Vector3 pos = SceneBuilding.FindChild ("Building").localPosition;
		targetpos += pos;
		Vector3 to_ = new Vector3 ();
		Vector3 to1 = ScenceManager.Instation._camera.WorldToScreenPoint (targetpos);
		Debug.Log (to1);
		to_.x = to1.x - Screen.width/2;
		to_.y = to1.y - Screen.height/2;
		Debug.Log (to_);
		to_.x = to_.x/ Screen.width *960 ;
		to_.y = to_.y / Screen.height * 640;
		Debug.Log (to_);
		return to_;
	}

	/// <summary>
	/// Waits 0.6 seconds, then enables the arrow's UIPanel.
	/// </summary>
	IEnumerator Set_arrow(){
		yield return new WaitForSeconds (0.6f);
		arrow.GetComponent<UIPanel> ().enabled = true;
	}

    /// <summary>
    /// Stage id used to pick the starting step. At the default of -1 the lookup key becomes -2,
    /// which is not in the map, so StartGuide logs and stops without running any step.
    /// </summary>
    public static int newbieGuideStrongStageId = -1;
    //加载
    void SetStrongGuideList()
    {
		// Eight start points, keys 0 to 7. Example: a stage id of 3 gives key 2, and the guide
		// starts at eStrong_8.
		eStrongTypeList.Add(0, eStrongType.eStrong_0);              //亲卫/增加属性
		eStrongTypeList.Add(1, eStrongType.eStrong_4);              //江城解锁
		eStrongTypeList.Add(2, eStrongType.eStrong_8);              //洛水解锁
		eStrongTypeList.Add(3, eStrongType.eStrong_15);             //平原解锁
		eStrongTypeList.Add(4, eStrongType.eStrong_20);             //神界解锁
		eStrongTypeList.Add(5, eStrongType.eStrong_27);             //黑市解锁
		eStrongTypeList.Add(6, eStrongType.eStrong_34);             //神官解锁
		eStrongTypeList.Add(7, eStrongType.eStrong_40);             //八阵解锁

        Debug.Log(newbieGuideStrongStageId);
		// Only stage ids of 2 or more open the loading screen with g_bNotCloseOnce set to 2 first.
		if (newbieGuideStrongStageId > 1) {
			UISwitchLoading.g_bNotCloseOnce = 2;
			UISwitchLoading.StartLoading ();//  加载
		}

        // The key is the stage id minus one, matching the map filled above.
        StartCoroutine(StartGuide(newbieGuideStrongStageId-1));
    }
    
    /// <summary>
    /// 开始弹出教程
    /// </summary>
    IEnumerator StartGuide(int _key)
    {
        // An unknown key ends the coroutine with eType left unchanged, and nothing is shown.
        if (!eStrongTypeList.ContainsKey(_key))
        {
            Debug.Log("StrongGuide List is null");
            yield break;
        }
        // eType is set before the wait, so the first NextStrongGuide call runs exactly this step.
        eType = eStrongTypeList[_key];

        yield return new WaitForSeconds(0.1f);

        // Polls every 0.1 seconds by starting a fresh copy of itself, until a "Main_UI" child
        // exists under the UI manager.
        if (UISystemManager.uiManager.transform.FindChild("Main_UI"))
        {
            // Runs the first step once. Later steps come from further NextStrongGuide calls.
            NextStrongGuide ();
            yield break;
        }
        StartCoroutine(StartGuide(_key));
    }

   // 强制引导个步骤
    void NextStrongGuide()
    {
        // Records the step before the switch; eType itself is only incremented after the chosen
        // case runs.
        step = (int)eType;
        // Removes the click-area colliders made for the previous step before this step builds its
        // own.
        DeleteStrongColl();
        // Every step starts with all five guide objects hidden; the case or its coroutines turn on
        // what it needs.
        for (int i = 0; i < GuideObj.Length; i++)
        {
            SetActive(GuideObj[i], false);
        }

        // eStrong_38 and eStrong_39 have no case here. eStrong_37 sets eType to eStrong_39, and
        // the increment at the end turns that into eStrong_40, so the next call runs eStrong_40.
        switch (eType)
        {
            //------------亲卫------------
        case eStrongType.eStrong_0:
			// Shows the task arrow and the first talk-box text, with no continue marker and no
			// talk background.
			set_arrow_task(true);
                Set_mm(mmTex[0], false, false, 0f);
                Debug.Log("string0");
                break;
             case eStrongType.eStrong_1:
			set_arrow_task(false);
                 // Requests the task list, then waits for the task window's "Close" child and
                 // shows only the arrow and backing image there.
                 _System.netWorld.SendQuestionScenceInfo("Task.getTaskList", true, true);

                 StartCoroutine(FindTransform(UISystemManager.uiManager.taskUI, "taskUI", "Close", arrow.transform, eArrowType.right, strText[3], GuideObj, new bool[] { true, false, false, false, true }));
                    Debug.Log("string1");
                   break;
               case eStrongType.eStrong_2:
             
                // Refreshes main data, shows the second talk text and the second arrow, then after
                // 0.5 seconds points the main arrow at head_pos and shows the title and backing
                // image.
                _System.netWorld.SendQuestionScenceInfo("User.mainData", true, true);
				Set_mm(mmTex[1], false, false, 0f);
				set_arrow2(true);
				StartCoroutine(SetShowArrow_local(arrow.transform, head_pos, eArrowType.left, strText[0],0f,0.5f));
				StartCoroutine(Show(GuideObj, new bool[] { false, false, false, true, true }, 1f,0.5f));
                break;
			case eStrongType.eStrong_3:
				Debug.Log ("in");
				set_arrow2(false);
				// Opens the GD_WJ screen and polls each second for the mission popup before
				// pointing at it.
				UISystemManager.uiManager.jump_to_ui(jump_type.GD_WJ);
				StartCoroutine (find_mis());
				break;
            case eStrongType.eStrong_4:
				Debug.Log ("in");
                 // Both branches leave the same arrow, talk text and 7 by 8 arrow collider. They
                 // differ only in opening the screen versus clearing the mission popup and
                 // requesting the hero page.
                 if (UISystemManager.uiManager.gdUI == null)
                 {
                     UISystemManager.uiManager.jump_to_ui(jump_type.GD_WJ);
                     SetBuildingArrow(arrow.transform, ComPos2, eArrowType.left, strText[25]);
					Set_mm(mmTex[2], true,false,mmpos[0].y);
					SetArrowCollider(7f,8f);
                 }
                else
                {
					// If the mission popup already exists it is destroyed now; otherwise
					// for_close_mis polls every 0.5 seconds and destroys it once it appears. Steps
					// 7, 14, 19, 26, 32, 37 and 46 use the same pattern.
					missComlate = UISystemManager.uiManager.transform.FindChild("mission_complate0");
					if(missComlate != null){
						Destroy (missComlate.gameObject);
					}else{
						StartCoroutine(for_close_mis ());
					}


                    _System.netWorld.SendQuestionScenceInfo("Palace.getHeroPage", false, true);
                    SetBuildingArrow(arrow.transform, ComPos2, eArrowType.left, strText[25]);
					Set_mm(mmTex[2], true,false,mmpos[0].y);
					SetArrowCollider(7f,8f);
                }
                break;
            case eStrongType.eStrong_5:
                // Clicks the generals tab in code before pointing at the first role's equip slot,
                // so the target exists when FindTransform looks for it.
                UISystemManager.uiManager.gdUI.transform.FindChild("Main_UI/main/click_wujiang").GetComponent<TabItem_h>().OnClick();
					Set_mm(mmTex[3],false,false,mmpos[1].y);
                StartCoroutine(FindTransform(UISystemManager.uiManager.gdUI, "Ground", "General_UI/BB_list/Panel/RoleHead_b/equip", arrow.transform, eArrowType.left, strText[20], GuideObj, new bool[] { true, false, false, true, true }));
				// Shrinks the arrow's clickable box to 1.6 by 1.51 for the small equip slot.
				SetArrowCollider(1.6f, 1.51f);
				break;
            case eStrongType.eStrong_6:
				UISystemManager.uiManager.gdUI.transform.FindChild("General_UI/BB_list/Panel/RoleHead_b").GetComponent<GDClick>().OnClick();

				UISystemManager.uiManager.gdUI.transform.FindChild("General_UI/BB_list/Panel/RoleHead_b").GetComponent<GDClick>().OnClick();	
				// After the role clicks, waits for the mission popup and points at it.
				StartCoroutine (find_mis());

				break;
              
            case eStrongType.eStrong_7:
				missComlate = UISystemManager.uiManager.transform.FindChild("mission_complate0");
				if(missComlate != null){
					Destroy (missComlate.gameObject);
				}else{
					StartCoroutine(for_close_mis ());
				}
                // Points at the ground window's close button with only the arrow and backing image
                // shown.
                StartCoroutine(FindTransform(UISystemManager.uiManager.gdUI, "Ground", "Main_UI/close", arrow.transform, eArrowType.right, strText[3], GuideObj, new bool[] { true, false, false, false, true }));
				SetArrowCollider(1.6f, 1f);
                break;
      case eStrongType.eStrong_8:
				// Closes the ground window only if it is open, then shows the new-building title
				// for the first building.
				if (UISystemManager.uiManager.gdUI != null) {
					UISystemManager.uiManager.gdUI.close_show ();
				} 
				_System.netWorld.SendQuestionScenceInfo ("User.mainData", true, true);
                StartCoroutine(this.NewBuildingTitle.GetComponent<NewBuildingTitle>().SetInform(strBuilding[0], eBuildingName.eChengMeng));
                // The arrow takes the world position of the title's "Button", shifted 130 local
                // units right because it points left.
                SetShowArrow(arrow.transform, this.NewBuildingTitle.transform.FindChild("Button").position, eArrowType.left, strText[5]);
                StartCoroutine(Show(GuideObj, new bool[] { true, true, false, false, true }, 1f,0.1f));
                break;
            case eStrongType.eStrong_9:
                // Starts loading the "dungeons" building, and at the same time puts the arrow at
                // the building position stored in BuildingPos[1].
                StartCoroutine(ScenceManager.Building.LoadBuilding("dungeons"));
                SetBuildingArrow(arrow.transform, BuildingPos[1], eArrowType.right, strText[6]);
                StartCoroutine(Show(GuideObj, new bool[] { true, false, false, false, true }, 1f,0.1f));
                break;
                 case eStrongType.eStrong_10:
                _System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage", true, true);
                // Waits for the first dungeon list entry; FindTransform also disables the list
                // background's collider for this window.
                StartCoroutine(FindTransform(UISystemManager.uiManager.duplicate, "Duplicate", "duplicateBG/Panel/List/1", arrow.transform, eArrowType.left, strText[7], GuideObj, new bool[] { true, false, false, false, true }));
                break;
                 case eStrongType.eStrong_11:
                // Clicks the first entry in code, then waits for an "Attack" button whose collider
                // is enabled.
                UISystemManager.uiManager.duplicate.transform.FindChild("duplicateBG/Panel/List/1").GetComponent<DuplicateClick>().OnClick();
                StartCoroutine(FindTransform(UISystemManager.uiManager.duplicate, "Duplicate", "InnerCity/Attack", arrow.transform, eArrowType.right, strText[8], GuideObj, new bool[] { true, false, false, false, true }));
                break;
            case eStrongType.eStrong_12:
                UISystemManager.uiManager.duplicate.transform.FindChild("InnerCity/Attack").GetComponent<InnerCityClick>().OnClick();
                // Polls for the battle reward window and points at its OK button once it has been
                // up for 0.8 seconds.
                StartCoroutine(StrongGuide_BattleReward());
                break;
            case eStrongType.eStrong_13:
				// Presses OK through the coroutine on the reward window's UIClick, then waits for
				// the mission popup.
				StartCoroutine(UISystemManager.uiManager.battleReward.transform.FindChild("OK").GetComponent<UIClick>().ClickBattler("OK"));

				StartCoroutine (find_mis());
                break;
            case eStrongType.eStrong_14:
				missComlate = UISystemManager.uiManager.transform.FindChild("mission_complate0");
				if(missComlate != null){
					Destroy (missComlate.gameObject);
				}else{
					StartCoroutine(for_close_mis ());
				}
                // Points at the dungeon info "Back" button after clearing the mission popup.
                StartCoroutine(FindTransform(UISystemManager.uiManager.duplicate, "Duplicate", "Info/Back", arrow.transform, eArrowType.right, strText[9], GuideObj, new bool[] { true, false, false, false, true }));
				SetArrowCollider(1.6f, 1f);
                break;
            case eStrongType.eStrong_15:
				_System.netWorld.SendQuestionScenceInfo ("User.mainData", true, true);
				// Shows the second building's title and points at its button, as in step
				// eStrong_8.
				StartCoroutine (this.NewBuildingTitle.GetComponent<NewBuildingTitle> ().SetInform (strBuilding [1], eBuildingName.eSBF_QH));

                SetShowArrow(arrow.transform, this.NewBuildingTitle.transform.FindChild("Button").position, eArrowType.left, strText[5]);
                StartCoroutine(Show(GuideObj, new bool[] { true, true, false, false, true }, 1f,0.1f));
                break;
             case eStrongType.eStrong_16:
                // Loads the "blacksmith" building and points at BuildingPos[2].
                StartCoroutine(ScenceManager.Building.LoadBuilding("blacksmith"));
                SetBuildingArrow(arrow.transform, BuildingPos[2], eArrowType.right, strText[10]);
               StartCoroutine(Show(GuideObj, new bool[] { true, false, false, false, true }, 1f,0.1f));
                break;
                     case eStrongType.eStrong_17:
                _System.netWorld.SendQuestionScenceInfo("Blacksmith.getHeroList", true, true);
                // Requests the blacksmith hero list, then waits for the enhance button in the SBF
                // window.
                StartCoroutine(FindTransform(UISystemManager.uiManager.sbfUI, "SBF", "NQH_UI/btn_qh", arrow.transform, eArrowType.right, strText[11], GuideObj, new bool[] { true, false, false, false, true }));
                break;
             case eStrongType.eStrong_18:
                // Presses enhance in code, then waits for the mission popup.
                UISystemManager.uiManager.sbfUI.transform.FindChild("NQH_UI/btn_qh").GetComponent<NQHClick>().OnClick();

				StartCoroutine (find_mis());
                break;
            case eStrongType.eStrong_19:
				missComlate = UISystemManager.uiManager.transform.FindChild("mission_complate0");
				if(missComlate != null){
					Destroy (missComlate.gameObject);
				}else{
					StartCoroutine(for_close_mis ());
				}
                // Clears the mission popup and points at the SBF window's close button.
                StartCoroutine(FindTransform(UISystemManager.uiManager.sbfUI, "SBF", "Main_UI/close", arrow.transform, eArrowType.right, strText[9], GuideObj, new bool[] { true, false, false, false, true }));
				SetArrowCollider(1.6f, 1f);
                break;
            case eStrongType.eStrong_20:
				// Shows the loading screen, refreshes main data and shows only the task arrow;
				// every guide object stays hidden.
				UISwitchLoading.StartLoading ();
				_System.netWorld.SendQuestionScenceInfo ("User.mainData", true, true);
				set_arrow_task(true);
                break;
            case eStrongType.eStrong_21:
				set_arrow_task(false);
				_System.netWorld.SendQuestionScenceInfo("Task.getTaskList", true, true);
                // Points at the task window's "goon" button. Steps 22 to 26 then repeat the
                // dungeon sequence of steps 10 to 14.
                StartCoroutine(FindTransform(UISystemManager.uiManager.taskUI, "taskUI","goon", arrow.transform, eArrowType.left, strText[5], GuideObj, new bool[] { true, false, false, false, true }));
                break;
            case eStrongType.eStrong_22:
                // Pressing "goon" in code is expected to open the dungeon window, which
                // FindTransform then polls for.
                UISystemManager.uiManager.taskUI.transform.FindChild("goon").GetComponent<TaskClick>().OnClick();
                StartCoroutine(FindTransform(UISystemManager.uiManager.duplicate, "Duplicate", "duplicateBG/Panel/List/1", arrow.transform, eArrowType.left, strText[7], GuideObj, new bool[] { true, false, false, false, true }));
                break;
            case eStrongType.eStrong_23:
                UISystemManager.uiManager.duplicate.transform.FindChild("duplicateBG/Panel/List/1").GetComponent<DuplicateClick>().OnClick();
                StartCoroutine(FindTransform(UISystemManager.uiManager.duplicate, "Duplicate", "InnerCity/Attack", arrow.transform, eArrowType.right, strText[8], GuideObj, new bool[] { true, false, false, false, true }));
                break;
            case eStrongType.eStrong_24:
                UISystemManager.uiManager.duplicate.transform.FindChild("InnerCity/Attack").GetComponent<InnerCityClick>().OnClick();
                StartCoroutine(StrongGuide_BattleReward());
                break;
            case eStrongType.eStrong_25:
                StartCoroutine(UISystemManager.uiManager.battleReward.transform.FindChild("OK").GetComponent<UIClick>().ClickBattler("OK"));

				StartCoroutine (find_mis());
                break;
            case eStrongType.eStrong_26:
				missComlate = UISystemManager.uiManager.transform.FindChild("mission_complate0");
				if(missComlate != null){
					Destroy (missComlate.gameObject);
				}else{
					StartCoroutine(for_close_mis ());
				}
                StartCoroutine(FindTransform(UISystemManager.uiManager.duplicate, "Duplicate", "Info/Back", arrow.transform, eArrowType.right, strText[9], GuideObj, new bool[] { true, false, false, false, true }));
				SetArrowCollider(1.6f, 1f);
                break;
                         
                 case eStrongType.eStrong_27:
				_System.netWorld.SendQuestionScenceInfo ("User.mainData", true, true);
                // Hides all five guide objects again after 0.5 seconds and leaves only the task
                // arrow.
                StartCoroutine(Show(GuideObj, new bool[] { false, false,false,false,false }, 1f,0.5f));

                set_arrow_task(true);//arrow_task
                break;
            case eStrongType.eStrong_28:
				set_arrow_task(false);
                _System.netWorld.SendQuestionScenceInfo("Task.getTaskList", true, true);
                StartCoroutine(FindTransform(UISystemManager.uiManager.taskUI, "taskUI","goon", arrow.transform, eArrowType.left, strText[5], GuideObj, new bool[] { true, false, false, false, true }));
                break;
            case eStrongType.eStrong_29:
				_System.netWorld.SendQuestionScenceInfo("Palace.getPalacePage", true, true);
                // Requests the palace page, then waits for the Shengguan button inside the ground
                // window.
                StartCoroutine(FindTransform(UISystemManager.uiManager.gdUI, "Ground", "FengLu_UI/btn/Shengguan_UI", arrow.transform, eArrowType.right, strText[13], GuideObj, new bool[] { true, false, false, false, true }));
                break;
                 case eStrongType.eStrong_30:
                // Clicks the Shengguan tab, then points at the button inside the opened panel.
                UISystemManager.uiManager.gdUI.transform.FindChild("FengLu_UI/btn/Shengguan_UI").GetComponent<GDClick>().OnClick();
                StartCoroutine(FindTransform(UISystemManager.uiManager.gdUI, "Ground", "Shengguan_UI/_Shengguan_UI/Shengguan", arrow.transform, eArrowType.right, strText[14], GuideObj, new bool[] { true, false, false, false, true }));
                break;
                 case eStrongType.eStrong_31:
                // Presses that button in code and waits for the mission popup.
                UISystemManager.uiManager.gdUI.transform.FindChild("Shengguan_UI/_Shengguan_UI/Shengguan").GetComponent<GDClick>().OnClick();

				StartCoroutine (find_mis());
                break;
               case eStrongType.eStrong_32:
				missComlate = UISystemManager.uiManager.transform.FindChild("mission_complate0");
				if(missComlate != null){
					Destroy (missComlate.gameObject);
				}else{
					StartCoroutine(for_close_mis ());
				}
                // Clears the mission popup and points at the "black" child of the Shengguan panel.
                StartCoroutine(FindTransform(UISystemManager.uiManager.gdUI, "Ground", "Shengguan_UI/_Shengguan_UI/black", arrow.transform, eArrowType.right, strText[27], GuideObj, new bool[] { true, false, false, false, true }));
				SetArrowCollider(1.6f, 1f);
                break;
             case eStrongType.eStrong_33:
				_System.netWorld.SendQuestionScenceInfo ("User.mainData", true, true);
				// Shows the title for strBuilding[4] and points at its button.
				StartCoroutine (this.NewBuildingTitle.GetComponent<NewBuildingTitle> ().SetInform (strBuilding [4], eBuildingName.eXJ));
                SetShowArrow(arrow.transform, this.NewBuildingTitle.transform.FindChild("Button").position, eArrowType.left, strText[5]);
                StartCoroutine(Show(GuideObj, new bool[] { true, true, false, false, true }, 1f,0.1f));
                break;
                              case eStrongType.eStrong_34:
                // Turns on the findHero tool button before pointing at it, so FindTransform can
                // find it.
                UISystemManager.uiManager.mainInfo.transform.FindChild("tool/tool_h").FindChild("findHero").gameObject.SetActiveRecursively(true);
                StartCoroutine(FindTransform(UISystemManager.uiManager.mainInfo, "mainInfo","tool/tool_h/findHero", arrow.transform, eArrowType.left, strText[28], GuideObj, new bool[] { true, false, false, false, true }));
                break;
            case eStrongType.eStrong_35:
                // Jumps to the hero search screen, then waits for its common-search button.
                UISystemManager.uiManager.jump_to_ui(jump_type.XJ_XJ);            
                StartCoroutine(FindTransform(UISystemManager.uiManager.searchheroUI, "xunjiang", "FindHero/Panel/CommonFind/CommonFind", arrow.transform, eArrowType.left, strText[16], GuideObj, new bool[] { true, false, false, false, true }));
                break;
                       case eStrongType.eStrong_36:
                // Runs the common search in code, then waits for the mission popup.
                UISystemManager.uiManager.searchheroUI.findherimanager().FindMod("CommonFind");

				StartCoroutine (find_mis());
                break;
              case eStrongType.eStrong_37:
				missComlate = UISystemManager.uiManager.transform.FindChild("mission_complate0");
				if(missComlate != null){
					Destroy (missComlate.gameObject);
				}else{
					StartCoroutine(for_close_mis ());
				}
                // Points at the close button of the "New_hero" window. The forced eType change
                // below makes the next call skip eStrong_38 and eStrong_39.
                StartCoroutine(FindTransform(UISystemManager.uiManager.transform.FindChild("New_hero"), "New_hero", "hero/close", arrow.transform, eArrowType.right, strText[27], GuideObj, new bool[] { true, false, false, false, true }));
					eType = eStrongType.eStrong_39;
                break;
                         case eStrongType.eStrong_40:
				// Removes the new-hero window if it is still open before showing the next building
				// title.
				if (UISystemManager.uiManager.transform.FindChild ("New_hero")) {
					Destroy (UISystemManager.uiManager.transform.FindChild ("New_hero").gameObject);
				}

				_System.netWorld.SendQuestionScenceInfo ("User.mainData", true, true);
				StartCoroutine (this.NewBuildingTitle.GetComponent<NewBuildingTitle> ().SetInform (strBuilding [3], eBuildingName.eGD_BZ));
                SetShowArrow(arrow.transform, this.NewBuildingTitle.transform.FindChild("Button").position, eArrowType.left, strText[5]);
                StartCoroutine(Show(GuideObj, new bool[] { true, true, false, false, true }, 1f,0.1f));
                break;
             case eStrongType.eStrong_41:
                // Points at the building position stored in BuildingPos[0] from the left.
                SetBuildingArrow(arrow.transform, BuildingPos[0], eArrowType.left, strText[2]);
                StartCoroutine(Show(GuideObj, new bool[] { true, false, false, false, true }, 1f,0.1f));
                break;
             case eStrongType.eStrong_42:
				_System.netWorld.SendQuestionScenceInfo("Palace.getPalacePage", true, true);
                // Requests the palace page and waits for the formation tab in the ground window.
                StartCoroutine(FindTransform(UISystemManager.uiManager.gdUI, "Ground", "Main_UI/main/click_buzhen", arrow.transform, eArrowType.right, strText[17], GuideObj, new bool[] { true, false, false, false, true }));
                break;
                     case eStrongType.eStrong_43:
                // The full-screen shield is removed here so the player can drag generals in the
                // formation screen.
                DeleteAllShield();//把所有屏蔽删掉
                UISystemManager.uiManager.gdUI.transform.FindChild("Main_UI/main/click_buzhen").GetComponent<TabItem_h>().OnClick();
                Vector3 startPos = new Vector3(-292f, 120f, -1f);
                // The finger starts at (-292, 20, -1) and loops toward (278, -153, -1) at 5 units
                // per fixed update. That distance, about 596 units, takes about 120 steps.
                startPos.y = startPos.y - 100f;
                Vector3 endPos = new Vector3(278f, -153f, -1f);
                Fingers.transform.localPosition = startPos;
                StartCoroutine(StrongGuide_Fingers(Fingers, startPos, endPos, 5f));

                // Points at the formation slot "BuZhen_UI/buzhen/2" from the left.
                SetShowArrow(arrow.transform, UISystemManager.uiManager.gdUI.transform.FindChild("BuZhen_UI/buzhen/2").position, eArrowType.left, strText[18]);

                StartCoroutine(Show(GuideObj, new bool[] { true, false, true, false, true }, 1f,0.1f));
                // The arrow's own collider is turned off so it cannot take clicks during the drag.
                arrow.transform.FindChild("arrow").GetComponent<BoxCollider>().enabled = false;
                pos.Clear();
                scal.Clear();
                // Builds two click areas under this object: one on the Save button, sized from its
                // collider, and one over the generals tab, 210 by 610 before padding.
                pos.Add(UISystemManager.uiManager.gdUI.transform.FindChild("BuZhen_UI/Save").localPosition);
                scal.Add(UISystemManager.uiManager.gdUI.transform.FindChild("BuZhen_UI/Save").GetComponent<BoxCollider>().size);
                pos.Add(UISystemManager.uiManager.gdUI.transform.FindChild("Main_UI/main/click_wujiang").localPosition);
                scal.Add(new Vector3(210f, 610f, -1f));

                CreateCollicon(pos, scal);
                // BuzhenNext polls until two formation slots are filled and then calls
                // NextStrongGuide, which runs eStrong_44 because of the increment at the end of
                // this call.
                StartCoroutine(BuzhenNext());
                break;
            case eStrongType.eStrong_44:
                // Turns the arrow collider back on and points at Save. Only the generals-tab area
                // is rebuilt, because DeleteStrongColl removed both areas at the start of this
                // call.
                arrow.transform.FindChild("arrow").GetComponent<BoxCollider>().enabled = true;
                StartCoroutine(FindTransform(UISystemManager.uiManager.gdUI, "Ground", "BuZhen_UI/Save", arrow.transform, eArrowType.right, strText[21], GuideObj, new bool[] { true, false, false, false, true }));
                pos.Clear();
                scal.Clear();
                pos.Add(UISystemManager.uiManager.gdUI.transform.FindChild("Main_UI/main/click_wujiang").localPosition);
                scal.Add(new Vector3(210f, 610f, -1f));

                CreateCollicon(pos, scal);
                break;
            case eStrongType.eStrong_45:
                // Puts the full-screen shield back before saving the formation in code.
                CreateAllShield();
                UISystemManager.uiManager.gdUI.transform.FindChild("BuZhen_UI/Save").GetComponent<GDClick>().OnClick();

				StartCoroutine (find_mis());
                break;
            case eStrongType.eStrong_46:
				missComlate = UISystemManager.uiManager.transform.FindChild("mission_complate0");
				if(missComlate != null){
					Destroy (missComlate.gameObject);
				}else{
					StartCoroutine(for_close_mis ());
				}
                StartCoroutine(FindTransform(UISystemManager.uiManager.gdUI, "Ground", "Main_UI/close", arrow.transform, eArrowType.right, strText[3], GuideObj, new bool[] { true, false, false, false, true }));
				SetArrowCollider(1.6f, 1f);
                break;
             case eStrongType.eStrong_47:
				_System.netWorld.SendQuestionScenceInfo ("User.mainData", true, true);
				// Sets up the second arrow and shows talk text mmTex[4].
				SetsecondArrow ();
				Set_mm(mmTex[4], false,false,0f);
                break;
         case eStrongType.eStrong_48:
				// Hides the second arrow, then turns on the main screen's instruction and the
				// "empty" object.
				set_arrow2 (false);
				UISystemManager.uiManager.mainInfo.Set_man_instruct (true);
				UISystemManager.uiManager.set_enable (empty,true,true);
				                  break;
         case eStrongType.eStrong_49:
			// Final step: turns the instruction off, assigns a new task, loads the first-pay
			// window, returns to the main screen, shows "Gambling" and hands over to the weak
			// guide.
			UISystemManager.uiManager.set_enable (empty,false,true);
			UISystemManager.uiManager.mainInfo.Set_man_instruct (false);
			UISystemManager.uiManager.mainInfo.Set_newTask ();
			UISystemManager.uiManager.GetLoadWondows ("Common/FirstPay");
             UISystemManager.uiManager.jump_to_ui(jump_type.MAIN);
			 UISystemManager.uiManager.mainInfo.transform.FindChild("Gambling").gameObject.SetActiveRecursively(true);
             StartCoroutine(Delete());
             
         
               break;
        }
        // Enum arithmetic moves to the next step. Any coroutine started above that later calls
        // NextStrongGuide sees this new value.
        eType = eType + 1;
    }

	/// <summary>
	/// Polls every second by restarting itself. Once "mission_complate0" exists, it places the
	/// arrow at ComPos, shows only the arrow after 0.1 seconds and widens its collider to 7 by 8.
	/// </summary>
	private IEnumerator find_mis(){
		yield return new WaitForSeconds (1f);
		Transform tran = UISystemManager.uiManager.transform.FindChild("mission_complate0");
		if(tran != null){
			SetBuildingArrow(arrow.transform, ComPos, eArrowType.left, strText[22]);
			StartCoroutine(Show(GuideObj, new bool[] { true, false, false, false, false }, 2.5f,0.1f));
			SetArrowCollider(7f,8f);
		}else{
			StartCoroutine(find_mis ());
		}
	}

	/// <summary>
	/// Calls NextStrongGuide once per second through self-restarting coroutines, so each second
	/// advances one step. Nothing in this method stops the loop.
	/// </summary>
	private IEnumerator auto_go(){
		NextStrongGuide ();
		yield return new WaitForSeconds (1f);
		StartCoroutine(auto_go ());
	}

	//强引导结束的动画之类的
	private void set_arrow_task(bool type){
		UISystemManager.uiManager.set_enable(arrow_task,type);
	}

	/// <summary>
	/// Activates the talk box. An empty mmtx leaves the previous text. The continue marker and
	/// background are toggled, and the "talking" child is moved to height pos; step eStrong_4, for
	/// example, uses mmpos[0].y.
	/// </summary>
	private void Set_mm(string mmtx = "",bool show_contin = false,bool showbg = false,float pos = 0){
		Debug.Log("asdf");
		title.SetActiveRecursively (true);
		Transform Title = title.transform;
		if (mmtx != string.Empty) {
			mm_tex.text = mmtx;
		}
		UISystemManager.uiManager.set_enable (Title.FindChild ("talking/continute"), show_contin);
		UISystemManager.uiManager.set_enable (Title.FindChild ("bg"),showbg,true);
		Title.FindChild ("talking").localPosition = new Vector3 (0f, pos, 0f);
	}


//强制引导码数
    IEnumerator FindTransform(Object _transfrom, string _transformName, string _path, Transform _arrow, eArrowType _type, string _text)
    {
        yield return StartCoroutine(FindTransform(_transfrom, _transformName, _path, _arrow, _type, _text, null, null));
    }
    /// <summary>
    /// Resolves _transformName to a UI root, looks up _path under it, then places the arrow and
    /// applies _show to _obj. The passed _transfrom is overwritten, so only the name matters.
    /// Retries every 0.1 seconds only while isNull stays true. For most names that means the root
    /// is missing; for "Duplicate" it means the child is missing or is an Attack with its collider
    /// disabled. A root found without the child stops without retrying, and an unmatched name keeps
    /// retrying.
    /// </summary>
    IEnumerator FindTransform(Object _transfrom, string _transformName, string _path, Transform _arrow, eArrowType _type, string _text, GameObject[] _obj, bool[] _show)
    {
        Transform t_ = null;
        bool isNull = true;
        float posY_ = 0f;
        switch (_transformName)
        {
            case "mainInfo":
                _transfrom = UISystemManager.uiManager.mainInfo;
                if (_transfrom != null)
                {
                    isNull = false;
                    t_ = UISystemManager.uiManager.mainInfo.transform.FindChild(_path);
                }
                break;
            case "taskUI":
                _transfrom = UISystemManager.uiManager.taskUI;
                if (_transfrom != null)
                {
                    isNull = false;
                    t_ = UISystemManager.uiManager.taskUI.transform.FindChild(_path);
                }
                break;
            case "Ground":
                _transfrom = UISystemManager.uiManager.gdUI;
                if (_transfrom != null)
                {
                    isNull = false;
                    t_ = UISystemManager.uiManager.gdUI.transform.FindChild(_path);
                }
                break;
            case "Duplicate":
                _transfrom = UISystemManager.uiManager.duplicate;
                if (_transfrom != null)
                {
                    t_ = UISystemManager.uiManager.duplicate.transform.FindChild(_path);
                    if (t_ != null)
                    {
                        isNull = false;
                        // While the guide points into the dungeon window, the list background's
                        // collider is switched off.
                        UISystemManager.uiManager.duplicate.transform.FindChild("duplicateBG/Panel/BG").GetComponent<BoxCollider>().enabled = false;
                        if (t_.name == "Attack")
                        {
                            // An Attack button whose collider is disabled counts as not found, so
                            // polling continues until it becomes clickable.
                            if (!t_.GetComponent<BoxCollider>().enabled)
                            {
                                Debug.Log("===");
                                t_ = null;
                                isNull = true;
                            }
                        }
                    }
                }
                break;
            case "SBF":
                _transfrom = UISystemManager.uiManager.sbfUI;
                if (_transfrom != null)
                {
                    isNull = false;
                    t_ = UISystemManager.uiManager.sbfUI.transform.FindChild(_path);
                }
                break;
            case "DJT":
                _transfrom = UISystemManager.uiManager.djtUI;
                if (_transfrom != null)
                {
                    isNull = false;
                    t_ = UISystemManager.uiManager.djtUI.transform.FindChild(_path);
                    if (t_.name == "RoleHead")
                    {
                        // A "RoleHead" target in the DJT window puts the arrow 160 units lower
                        // through the _posY overload.
                        posY_ = -160f;
                    }
                }
                break;
            case "xunjiang":
                _transfrom = UISystemManager.uiManager.searchheroUI;
                if (_transfrom != null)
                {
                    isNull = false;
                    t_ = UISystemManager.uiManager.searchheroUI.transform.FindChild(_path);
                }
                break;
                   case "New_hero":
                // The new-hero window is found by name directly under the UI manager, not through
                // a stored reference.
                _transfrom = UISystemManager.uiManager.transform.FindChild("New_hero");
                if (_transfrom != null)
                {
                    isNull = false;
                    t_ = UISystemManager.uiManager.transform.FindChild("New_hero").transform.FindChild(_path);
                }
                break;
            
        }
       
        if (t_ == null)
        {
            yield return new WaitForSeconds(0.1f);
            if (isNull)
            {
                StartCoroutine(FindTransform(_transfrom, _transformName, _path, _arrow, _type, _text, _obj, _show));
            }
        }
        else
        {
            // eArrowType.none skips arrow placement but still applies the show flags.
            if (_type != eArrowType.none)
            {
                if (posY_ == 0f)
                {
                    SetShowArrow(_arrow, t_.position, _type, _text);
                }
                else
                {
                    SetShowArrow(_arrow, t_.position, _type, _text, posY_);
                }
            }
            // One fixed update passes between placing the arrow and toggling the guide objects, so
            // the arrow is already moved when it becomes visible.
            yield return new WaitForFixedUpdate();
            if (_obj != null)
            {
                for (int i = 0; i < _obj.Length; i++)
                {
                    // _show must have at least as many entries as _obj, because both arrays are
                    // read at the same index.
                    SetActive(_obj[i], _show[i]);
                }
            }
        }

    }
/// <summary>
/// Polls every 0.5 seconds by restarting itself until the mission popup exists, then destroys it.
/// </summary>
private IEnumerator for_close_mis(){
	Debug.Log ("close_in");
	yield return new WaitForSeconds (0.5f);
	Transform tran = UISystemManager.uiManager.transform.FindChild("mission_complate0");
	if(tran != null){
		Destroy (tran.gameObject);
	}else{
		StartCoroutine(for_close_mis ());
	}
}

	//需要用到的对话
    private void SetBuildingArrow(Transform _arrow, Vector3 _pos, eArrowType _type, string _text)
    {
        // Uses the position as a local position with no 130-unit shift, unlike SetShowArrow; the
        // arrow tip is placed at _pos.
        _arrow.localPosition = _pos;
        _arrow.gameObject.SetActiveRecursively(true);
		SetArrowDir(_arrow.FindChild("arrow"), uibg.transform, _type);

        SetShowArrowText(_arrow.FindChild("Label").gameObject, _text);
    }
//强引导设置箭头的方向以及自己手擦的碰撞箱的位置
    public void SetShowArrow(Transform _arrow, Vector3 _pos, eArrowType _type, string _text)
    {
        _arrow.position = _pos;
        Vector3 pos_ = _arrow.localPosition;
        pos_.z = 0;
        switch (_type)
        {
            case eArrowType.left:
                pos_.x = pos_.x + 130f;
                break;
            case eArrowType.right:
                pos_.x = pos_.x - 130f;
                break;
        }
        _arrow.localPosition = pos_;
		SetArrowDir(_arrow.FindChild("arrow"), uibg.transform, _type);
        SetShowArrowText(_arrow.FindChild("Label").gameObject, _text);
    }
/// <summary>
/// Same as above, plus a vertical offset of _posY applied after the horizontal shift, with z zeroed
/// afterwards.
/// </summary>
public void SetShowArrow(Transform _arrow, Vector3 _pos, eArrowType _type, string _text, float _posY)
    {
        _arrow.position = _pos;
        Vector3 pos_ = _arrow.localPosition;
        switch (_type)
        {
            case eArrowType.left:
                pos_.x = pos_.x + 130f;
                break;
            case eArrowType.right:
                pos_.x = pos_.x - 130f;
                break;
        }
        pos_.y = pos_.y + _posY;
        pos_.z = 0;
        _arrow.localPosition = pos_;
		SetArrowDir(_arrow.FindChild("arrow"), uibg.transform, _type);
        SetShowArrowText(_arrow.FindChild("Label").gameObject, _text);
    }
	/// <summary>
	/// Delayed variant that takes a local position; it waits wait_time before placing the arrow and
	/// setting its text.
	/// </summary>
	public IEnumerator SetShowArrow_local(Transform _arrow, Vector3 _pos, eArrowType _type, string _text,float _posY,float wait_time)
	{
		yield return new WaitForSeconds (wait_time);
		_arrow.localPosition = _pos;
		Vector3 pos_ = _arrow.localPosition;
		switch (_type)
		{
		case eArrowType.left:
			pos_.x = pos_.x + 130f;
			break;
		case eArrowType.right:
			pos_.x = pos_.x - 130f;
			break;
		}
		pos_.y = pos_.y + _posY;
		pos_.z = 0;
		_arrow.localPosition = pos_;
		SetArrowDir(_arrow.FindChild("arrow"), uibg.transform, _type);
		SetShowArrowText(_arrow.FindChild("Label").gameObject, _text);
	}
    private void SetShowArrowText(GameObject _label, string _text)
    {
        UILabel uiLabelOBj = _label.GetComponent<UILabel>();
        if (uiLabelOBj == null)
        {
            // Adds a UILabel if the "Label" child has none, so the text can always be set.
            uiLabelOBj = _label.AddComponent<UILabel>();
        }
        uiLabelOBj.text = _text;
    }
//设置自己手擦的碰撞箱
    private void SetArrowDir(Transform _arrow, Transform _collision, eArrowType _type)
    {
        Vector3 pos = _arrow.localScale;
        _collision.position = _arrow.position;
		Vector3 pos_ = _collision.localPosition;
        switch (_type)
        {
            case eArrowType.left:
                pos.x = -Mathf.Abs(pos.x);
				pos_.x = pos_.x - 130f;
                break;
            case eArrowType.right:
                pos.x = Mathf.Abs(pos.x);
				pos_.x = pos_.x + 130f;
                break;
        }
        _arrow.localScale = pos;
		_collision.localPosition = pos_;

		// The tween is read from the arrow field, not from _arrow, so it always moves the main
		// arrow root. It only bobs in the right place because each caller has already positioned
		// that root.
		TweenPosition tween = arrow.GetComponent<TweenPosition> ();
		tween.from = arrow.transform.localPosition;
		Vector3 to = arrow.transform.localPosition;
		to.x = to.x + 20f;
		tween.to = to;
    }
    private void SetActive(GameObject _o, bool _isShow)
    {
        // Sets the active state of the object and all of its children.
        _o.SetActiveRecursively(_isShow);
    }

    /// <summary>
    /// Polls every 0.5 seconds for the "BattleReward" window. Once found, it waits 0.8 seconds
    /// more, shows the arrow and backing image, and points at OK.
    /// </summary>
    IEnumerator StrongGuide_BattleReward()
    {
        yield return new WaitForSeconds(0.5f);
        Transform t_ = UISystemManager.uiManager.transform.FindChild("BattleReward");
        if (t_ == null)
        {
            StartCoroutine(StrongGuide_BattleReward());
        }
        else
        {
            yield return new WaitForSeconds(0.8f);
            SetActive(arrow, true);
			SetActive(uibg.transform.gameObject, true);
            SetShowArrow(arrow.transform, t_.FindChild("OK").position, eArrowType.right, strText[5]);
        }
    }

    /// <summary>
    /// Moves the object up to _changetime units toward _endPos each fixed update. Within 0.1 units
    /// of the end it snaps back to _startPos, so the loop repeats until this object is destroyed.
    /// </summary>
    IEnumerator StrongGuide_Fingers(GameObject _o, Vector3 _startPos, Vector3 _endPos, float _changetime)
    {
        yield return new WaitForFixedUpdate();
        _o.transform.localPosition = Vector3.MoveTowards(_o.transform.localPosition, _endPos, _changetime);
        if (Vector3.Distance(_o.transform.localPosition, _endPos) < 0.1f)
        {
            _o.transform.localPosition = _startPos;
        }
        StartCoroutine(StrongGuide_Fingers(_o, _startPos, _endPos, _changetime));
    }
	//黑色背景之类的溢出之类的
    IEnumerator Show(GameObject[] _obj,bool[] _show,float _time,float wait_time = 0.1f)
    {
		yield return new WaitForSeconds (wait_time);
		for (int i = 0; i < _obj.Length; i++) {
			if (_obj != null) {
				SetActive (_obj [i], _show [i]);
			} else {
				StartCoroutine (Show (_obj, _show, 0.5f,0.1f));
			}
		}
    }

    //按钮碰撞器
    List<Vector3> pos = new List<Vector3>();
    /// <summary>
    /// Scratch lists of collider positions and sizes, cleared and refilled by steps eStrong_43 and
    /// eStrong_44 before CreateCollicon.
    /// </summary>
    List<Vector3> scal = new List<Vector3>();
    /// <summary>
    /// Creates one child collider per entry, named addColl, on layer 11, at the given local
    /// position. The collider centre sits at z = -5 and its size is padded by 10 in x and y, so 210
    /// by 610 becomes 220 by 620.
    /// </summary>
    private void CreateCollicon(List<Vector3> _pos, List<Vector3> _collScal)
    {
        for (int i = 0; i < _pos.Count; i++)
        {
            GameObject o = new GameObject();
            o.name = addColl;
            o.layer = 11;
            o.transform.parent = this.transform;
            o.transform.localPosition = _pos[i];
            o.transform.localScale = Vector3.one;
            BoxCollider collider = o.AddComponent<BoxCollider>();
            collider.center = new Vector3(0, 0, -5);
            Vector3 pos_ = _collScal[i];
            pos_.x = pos_.x + 10f;
            pos_.y = pos_.y + 10;
            collider.size = pos_;
        }
    }
    //检查编组是否有上阵，如果上阵了武将，强制引导进入下一环节
    IEnumerator BuzhenNext()
    {
        yield return new WaitForSeconds(0.5f);
        Transform l_ = UISystemManager.uiManager.gdUI.transform.FindChild("BuZhen_UI/buzhen_generalList");
        int count = 0;//将列表下有几个武将
        for (int i = 0; i < l_.GetChildCount(); i++)
        {
            Transform tt_ = l_.GetChild(i);
            if (tt_.GetChildCount() > 0)
            {
                count++;
            }
        }
        if (count >= 2)
        {
            NextStrongGuide();
        }
        else
        {
            StartCoroutine(BuzhenNext());
        }

    }
    private void DeleteStrongColl()
    {
        // With five or fewer children nothing is removed. Destroy takes effect at the end of the
        // frame, so the child indices stay stable during the loop.
        int count = this.transform.GetChildCount();
        if (count <= 5)
        {
            return;
        }
        for (int i = 0; i < count; i++)
        {
            if (this.transform.GetChild(i).name == addColl)
            {
                Destroy(this.transform.GetChild(i).gameObject);
            }
        }
    }
    //屏蔽整个游戏，在强引导的时候使用，不然这个屏蔽框会盖住其他的窗口······
    private void CreateAllShield()
    {
        GameObject o = new GameObject();
		o.name = "allAllShield";
        o.layer = 11;
        o.transform.parent = this.transform;
        o.transform.localPosition = Vector3.zero;
        o.transform.localScale = Vector3.one;
        BoxCollider collider = o.AddComponent<BoxCollider>();
        collider.size = new Vector3(1024, 768, -5);
    }
    /// <summary>
    /// Removes only the first child named "allAllShield".
    /// </summary>
    private void DeleteAllShield()
    {
        for (int i = 0; i < this.transform.GetChildCount(); i++)
        {
            if (this.transform.GetChild(i).name == "allAllShield")
            {
                Destroy(this.transform.GetChild(i).gameObject);
                return;
            }
        }
    }
	//设置强制引导手指碰撞框，因为强制引导打败进洛水后结束时候凤陆宫上的提示会变成一个屏蔽框，顾将点击事件忽略，无法关闭提示，导致无法进行下一步的操作
	private void SetArrowCollider(float _w,float _h)
	{
		// Only the x and y of the arrow collider size change; z is kept.
		var _Collider = arrow.transform.FindChild("arrow").GetComponent<BoxCollider>();
		Vector3 v_ = _Collider.size;
		v_.x = _w;
		v_.y = _h;
		_Collider.size = v_;
	}

	/// <summary>
	/// Re-aims the second arrow's tween to bob between y = 154.6 and y = 174.6 at x = 150, keeping
	/// z. Places the arrow at the start point, sets its collider to 1 by 8 and its label to
	/// strText[29], then shows it.
	/// </summary>
	private void SetsecondArrow(){
		Transform _arrow = arrow2.transform;

		TweenPosition tp = _arrow.GetComponent<TweenPosition> ();

		Vector3 from_ = tp.from;
		tp.from = new Vector3 (150f,154.6f,from_.z);
		from_ = tp.to;
		tp.to = new Vector3 (150f,174.6f,from_.z);
		from_ = _arrow.localPosition;
		_arrow.localPosition = new Vector3(150f,154.6f,from_.z);

		//设置碰撞箱的大小以及回复数值
		var _Collider = _arrow.FindChild("arrow").GetComponent<BoxCollider>();
		Vector3 v_ = _Collider.size;
		v_.x = 1f;
		v_.y = 8f;
		_Collider.size = v_;

		_arrow.FindChild("Label").GetComponent<UILabel>().text = strText[29];

		set_arrow2(true);
	}
	/// <summary>
	/// Toggles the second arrow through the UI manager, passing the same flag for both options.
	/// </summary>
	private void set_arrow2(bool type){
		UISystemManager.uiManager.set_enable (arrow2.transform, type,type);
	}

    //删除游戏里的强制引导类和开始弱引导
    IEnumerator Delete()
    {
        BeginnersguideManager.LoadGuide(UISystemManager.uiManager.transform.gameObject, "WeakGuide");
        isStrongGuide = false;
        WeakGuide.isWeakGuide = true;
		UISystemManager.uiManager.mainInfo.StartWeakGuide();
            Destroy(this.transform.gameObject);
        yield break;
    }


    /// <summary>
    /// Loads frames "UI_Effect/R/R00" to "UI_Effect/R/R05". Frames that fail to load are skipped,
    /// so the list can hold fewer than six.
    /// </summary>
    private void SetStrongShowEffect()
    {
        for (int i = 0; i < 6; i++)
        {
            Texture2D tex2d_ = Resources.Load("UI_Effect/R/R0" + i) as Texture2D;
            if (tex2d_ != null)
            {
                listTexture.Add(tex2d_);
            }
        }
        StartCoroutine(PlayEffect(0));
    }
    /// <summary>
    /// Every 0.1 seconds shows frame _count, then wraps to 0 after the last frame. With six frames
    /// the sequence runs 0 to 5 and starts again, and each step runs in a freshly started
    /// coroutine.
    /// </summary>
    IEnumerator PlayEffect(int _count)
    {
        yield return new WaitForSeconds(0.1f);
        uiTexture.material.mainTexture = listTexture[_count];
        if (_count >= listTexture.Count - 1)
        {
            _count = 0;
        }
        else
        {
            _count += 1;
        }
        StartCoroutine(PlayEffect(_count));
    }
}
