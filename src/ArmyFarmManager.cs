/*
 * Runs a farm screen whose fields, seed bag and member list are all rebuilt from server replies.
 * Start asks for the player's own farm data. SetInfo turns each server entry into a FieldInfo
 * through SetSingleField, then a coroutine lays the fields out one per frame, using an interactive
 * layout for the own farm or a view-only layout for another player's farm. Player actions send
 * requests that carry a 1-based farmIndex, and the reply handlers re-parse only the entries they
 * were given. BuyPanel confirmation is shared by gold field opening, speed-up and seed buying,
 * told apart by which pending value is not -1. The seed bag and member panels slide in and out
 * with tweens, and lisToList remembers a pending switch from one panel to the other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmyFarmManager : MonoBehaviour {

    /// <summary>
    /// One Transform per field slot, matched by position to the server's farmList. Field[0].parent
    /// is the container that SetFieldMove slides and that harvest effects are parented under.
    /// </summary>
    [SerializeField]
    private Transform[] Field;
    [SerializeField]
    private Transform BuyPanel;
    [SerializeField]
    private Transform MemberPanel;
    [SerializeField]
    private Transform SeedBag;
    /// <summary>
    /// Holds one row per seed type. Child 0 is the template that extra rows are cloned from, and
    /// SetSeedbag reuses children 0 and 1 without checking that they exist.
    /// </summary>
    [SerializeField]
    private Transform SeedBagList;
    /// <summary>
    /// Templates that GetPlantEff clones for floating reward icons: getFruit for tool type 3,
    /// getSeed for tool type 6.
    /// </summary>
    [SerializeField]
    private Transform getFruit;
    [SerializeField]
    private Transform getSeed;
    [SerializeField]
    private Transform waterEff;
    /// <summary>
    /// Set from the server's isFirstEnter flag. While it is true, the first GrowEff run to finish
    /// clears it and advances the FarmGuide child once.
    /// </summary>
    public bool firstIn = false;

    /// <summary>
    /// Rebuilt to the size of farmList on every SetInfo. The reply handlers overwrite single
    /// entries in it by 0-based index.
    /// </summary>
    private FieldInfo[] fieldInfo ;
    /// <summary>
    /// Prices put into the buy hint when seed 0 (cost_assets) or seed 3 (cost_reputation) is
    /// dragged with no stock left.
    /// </summary>
    private int cost_assets;
    private int cost_reputation;
    /// <summary>
    /// Static flags and level copied from each SetInfo reply so other classes can read them.
    /// </summary>
    public static bool isOpenShenNong = false;
    public static bool isOpenHighVessel = false;
   
    /// <summary>
    /// ChooseTran is the member row shown with the "head_choose" background. ChooseTranTemp is the
    /// row waiting to be highlighted; SetMemberListChoose applies it and then clears it.
    /// </summary>
    public Transform ChooseTran;
    public Transform ChooseTranTemp;
    /// <summary>
    /// Friend ids saved by SetVisit so that later HelpMember calls go to the same friend.
    /// </summary>
    private int userIdtemp;
    private int serverIdtemp;
    /// <summary>
    /// Plant request held back while BuyPanel asks the player to buy the seed. ConfirmGrow(true)
    /// sends it.
    /// </summary>
    private int myseedId;
    private int growfieldId;
    /// <summary>
    /// True while the own farm is shown. SetList refuses to open panels when it is false.
    /// </summary>
    public static bool IsselfUI = true;

    /// <summary>
    /// Set by SetGrow just before a field is re-rendered, so the growing case plays GrowEff instead
    /// of showing the timer at once. GrowEff resets it to false.
    /// </summary>
    private bool newGrow = false;
    private Transform ChooseList = null;
    private bool bagopen = false;
    private bool memberopen = false;
    /// <summary>
    /// Three container positions: [0] with no panel open, [1] with the seed bag open, [2] with the
    /// member list open. SetFieldMove picks pairs from these.
    /// </summary>
    [SerializeField]
    private Vector3[] FieldMovePos;
    private static Dictionary<string, int> ru = null;
    private static Dictionary<string, int> rv = null;
    public static int dingOpenLevel = 4;
    /// <summary>
    /// Sprite names for the field ground: field_off for locked states, field_on for opened ones.
    /// </summary>
    private string field_off = "field0";
    private string field_on = "field1";
    /// <summary>
    /// Indexed by FarmTreeInfo.type. A suffix "0" marks a growing tree and "1" a harvested one, so
    /// type 1 growing gives "itemtree0".
    /// </summary>
    private string[] growingTreeName = new string[] { "cointree", "itemtree" };
    /// <summary>
    /// Field index waiting for speed-up confirmation, or -1 for none. openFieldNumTemp does the
    /// same for gold opening. ConfirmGrow checks openFieldNumTemp before this one.
    /// </summary>
    private int speeduptemp = -1;
    public int openFieldNumTemp = -1;

    /// <summary>
    /// Client-side view of one server farm entry, built by SetSingleField. treestate holds the
    /// mapped plantCondition (0, 1 or 2). growtime holds the seconds left, which go to the water
    /// timer.
    /// </summary>
    private struct FieldInfo
    {
        public FieldState fielstate;
        public int treeid;
        public int treestate;
        public int growtime;
        public string StateWarmming;
    }

    /// <summary>
    /// The numeric values match no server code directly; SetSingleField maps farmCondition and
    /// plantCondition onto them.
    /// </summary>
    public enum FieldState
    {
        NotOpen_army = 0,
        NotOpenMoney = 1,
        ActivateNotOpenMoney = 2,
        Open_NoPlant = 3,
        Open_PlantGrowing = 4,
        Open_PlantMature = 5,
        Open_PlantGeted = 6
    }
	void Start () 
    {
        // Queues the first member row, the player's own row, as the row to highlight, then
        // requests the own farm data.
        ChooseTranTemp = MemberPanel.FindChild("general_list").GetChild(0);
        _System.netWorld.SendQuestionScenceInfo("LegionFarm.getMyLegionInfo", false ,true);
	}
    /// <summary>
    /// Applies a full farm reply. self picks the interactive layout (true) or the view-only layout
    /// (false), and the choice is also stored in IsselfUI for SetList.
    /// </summary>
    public void SetInfo(Sfs2X.Entities.Data.ISFSObject result,bool self = true)
    {
        cost_assets = result.GetInt("assetsSeedCost");
        cost_reputation = result.GetInt("reputationSeedCost");
        Sfs2X.Entities.Data.ISFSArray farmArray = result.GetSFSArray("farmList");
        int count = farmArray.Count;
        isOpenShenNong = result.GetBool("isOpenShenNong");
        ArmyFarmManager.dingOpenLevel = result.GetInt("ShenNongOpenLevel");
        isOpenHighVessel = result.GetBool("isOpenGaoJiLianYao");
        fieldInfo = new FieldInfo[count];
        IsselfUI = self;
        firstIn = result.GetBool("isFirstEnter");
        // The guide is created as a child named "FarmGuide" under this object; GrowEff looks it up
        // by that name later.
        if (firstIn)
        {
            UIManager.CreateAssestUnique("UI/ArmyGroup/FarmGuide", "FarmGuide", transform, GameLayer.UI);
        }
        // The layout runs as a coroutine, so fieldInfo is only fully filled a few frames after
        // SetInfo returns.
        if (!self)
        {
            
            StartCoroutine( setotherfield(farmArray));
        }
        else
        {
            
            StartCoroutine( setselffield(farmArray));
          
        }
        // Runs right away, not after the coroutine, so the pending highlight is applied while the
        // fields are still being laid out.
        SetMemberListChoose();
        
    }
    /// <summary>
    /// Lays out another player's farm one field per frame, with the loading indicator on for the
    /// whole loop. Field must have at least farmList.Count entries. Slots past that count are left
    /// as they were.
    /// </summary>
    IEnumerator setotherfield(Sfs2X.Entities.Data.ISFSArray farmList)
    {
        _System.netWorld.SetLoading(true);
        int count = farmList.Count;
        fieldInfo = new FieldInfo[count];
        for (int i = 0; i < count; i++)
        {
            Sfs2X.Entities.Data.ISFSObject field = farmList.GetSFSObject(i);
            FieldInfo fieldinfo = SetSingleField(field);
            fieldInfo[i] = fieldinfo;
            SetOtherfFieldState(i, fieldinfo);
            
            yield return new WaitForEndOfFrame();
        }
        _System.netWorld.SetLoading(false);
       
    }
    /// <summary>
    /// Same loop as setotherfield, but each field gets the interactive SetSelfFieldState layout.
    /// </summary>
    IEnumerator setselffield(Sfs2X.Entities.Data.ISFSArray farmList)
    {
        _System.netWorld.SetLoading(true);
        int count = farmList.Count;
        fieldInfo = new FieldInfo[count];
        for (int i = 0; i < count; i++)
        {
            Sfs2X.Entities.Data.ISFSObject field = farmList.GetSFSObject(i);
            FieldInfo fieldinfo = SetSingleField(field);
            fieldInfo[i] = fieldinfo;
            SetSelfFieldState(i, fieldinfo);
            
            yield return new WaitForEndOfFrame();
        }
        _System.netWorld.SetLoading(false);
    }
    /// <summary>
    /// Maps one server entry onto FieldInfo. Example: farmCondition 1, plantId 7 and plantCondition
    /// 2 give treestate 1 and Open_PlantGeted. Values not listed leave the defaults, treestate 0
    /// and fielstate NotOpen_army.
    /// </summary>
    private FieldInfo SetSingleField(Sfs2X.Entities.Data.ISFSObject field)
    {
        int farmCondition = field.GetInt("farmCondition");
        string StateWarmming = field.GetUtfString("farmConditionDesc");
        int plantId = field.GetInt("plantId");
        int plantCondition = field.GetInt("plantCondition");
        int GrowLeftTime = field.GetInt("growLeftTime");
        FieldInfo fieldinfo = new FieldInfo();
        fieldinfo.treeid = plantId;
        fieldinfo.growtime =  GrowLeftTime;
        fieldinfo.StateWarmming = StateWarmming;
        // plantCondition 0 and 1 both give treestate 0, 2 gives 1, and 3 gives 2. Only treestate 1
        // and 2 add buttons when the field is drawn.
        switch (plantCondition)
        {
            case 0:
            case 1:
                fieldinfo.treestate = 0;
                break;
            case 2:
                fieldinfo.treestate = 1;
                break;
            case 3:
                fieldinfo.treestate = 2;
                break;
        }
        switch (farmCondition)
        {
            case 1:
                // A plantId of -1 marks an opened field with nothing planted, whatever
                // plantCondition says.
                if (plantId == -1)
                {
                    fieldinfo.fielstate = FieldState.Open_NoPlant;
                }
                else
                {
                    // For a planted field: 0 means growing, 1 means mature, and 2 or 3 mean
                    // already harvested. Here treestate decides which follow-up button appears.
                    switch (plantCondition)
                    {
                        case 0:
                            fieldinfo.fielstate = FieldState.Open_PlantGrowing;
                            break;
                        case 1:
                            fieldinfo.fielstate = FieldState.Open_PlantMature;
                            break;
                        case 2:
                        case 3:
                            fieldinfo.fielstate = FieldState.Open_PlantGeted;
                            break;
                    }
                }
                break;
            case 2:
            case 3:
                fieldinfo.fielstate = FieldState.NotOpen_army;
                break;
            case 4:
                fieldinfo.fielstate = FieldState.ActivateNotOpenMoney;
                break;
            case 5:
                fieldinfo.fielstate = FieldState.NotOpenMoney;
                break;
        }
        return fieldinfo;

    }
    /// <summary>
    /// Draws one field of the own farm. The whole "event" subtree is hidden first, and each case
    /// then shows only its own parts. Of all the cases, only Open_NoPlant leaves the field sprite's
    /// collider enabled.
    /// </summary>
    private void SetSelfFieldState(int num, FieldInfo fieldinfo)
    {
      
        FieldState state = fieldinfo.fielstate;
        Transform field = Field[num];
        UISprite Field_Info = field.FindChild("field").GetComponent<UISprite>();
        // Gives the field's drag component its 1-based field number, the same numbering the
        // server's farmIndex uses.
        Field_Info.GetComponent<ArmyFarmDrag>().numid = num + 1;
        UISystemManager.uiManager.set_enable(field.FindChild("event"), false);
        switch (state)
        {
            case FieldState.NotOpen_army:
                Field_Info.spriteName = field_off;
                Field_Info.GetComponent<BoxCollider>().enabled = false;
                UISprite cost = field.FindChild("event").FindChild("cost").GetComponent<UISprite>();
                cost.spriteName = "costarmy";
                cost.enabled = true;
                cost.GetComponent<BoxCollider>().enabled = true;
                cost.GetComponent<ArmyFarmClick>().SetWarmtip(fieldinfo.StateWarmming);
                // goldopen tells the shared cost click handler which kind of opening this is:
                // false for the "costarmy" cost, true for the "costmoney" cost below.
                cost.GetComponent<ArmyFarmClick>().goldopen = false;
                Field_Info.enabled = true;
                break;
            case FieldState.NotOpenMoney:
                Field_Info.spriteName = field_off;
                Field_Info.GetComponent<BoxCollider>().enabled = false;
                Field_Info.enabled = true;
                break;
            case FieldState.ActivateNotOpenMoney:
                Field_Info.spriteName = field_off;
                Field_Info.GetComponent<BoxCollider>().enabled = false;
                cost = field.FindChild("event").FindChild("cost").GetComponent<UISprite>();
                cost.spriteName = "costmoney";
                cost.enabled = true;
                cost.GetComponent<BoxCollider>().enabled = true;
                cost.GetComponent<ArmyFarmClick>().SetWarmtip(fieldinfo.StateWarmming);
                cost.GetComponent<ArmyFarmClick>().goldopen = true;
                Field_Info.enabled = true;
                break;
            case FieldState.Open_NoPlant:
                Field_Info.spriteName = field_on;
                Field_Info.GetComponent<BoxCollider>().enabled = true;
                Field_Info.enabled = true;
                break;
            case FieldState.Open_PlantGrowing:
                Field_Info.spriteName = field_on;
                Field_Info.GetComponent<BoxCollider>().enabled = false;
                UISprite treesprite = field.FindChild("event").FindChild("tree").FindChild("tree").GetComponent<UISprite>();
                // Looks up the planted tree type, so fieldinfo.treeid must be a key in
                // farmTreeInfo; -1 never reaches this case.
                FarmTreeInfo treeid = _System.dateBase.farmTreeInfo[fieldinfo.treeid];
                // A fresh planting animates the seed and the tree first. Otherwise the speed-up
                // timer and time label are shown straight away with the remaining grow time.
                if (newGrow)
                {
                    // Resets the tree scale so the tree's TweenScale in GrowEff grows it from its
                    // start value.
                    treesprite.transform.localScale = Vector3.one;
                    StartCoroutine(GrowEff(treeid, treesprite.transform.parent,fieldinfo.growtime));
                }
                else
                {
                    Transform watertran = treesprite.transform.parent.FindChild("speedup");
                    watertran.GetComponent<ArmyFarmClick>().SetWaterCD(fieldinfo.growtime); 
                    UISystemManager.uiManager.set_enable(watertran, true);
                    treesprite.transform.parent.FindChild("time").GetComponent<UILabel>().enabled = true;
                }
                treesprite.spriteName = growingTreeName[treeid.type] + "0";
                treesprite.enabled = true;
                 treesprite.GetComponent<BoxCollider>().enabled = true;
                Field_Info.enabled = true;
                break;
            case FieldState.Open_PlantMature: 
                Field_Info.spriteName = field_on;
                Field_Info.GetComponent<BoxCollider>().enabled = false;
                treesprite = field.FindChild("event").FindChild("tree").FindChild("tree").GetComponent<UISprite>();
                treeid = _System.dateBase.farmTreeInfo[fieldinfo.treeid];
                treesprite.spriteName = treeid.treeicon;
                treesprite.enabled = true;
                treesprite.GetComponent<BoxCollider>().enabled = true;
                    // The harvest pickup icon is shown with its scale tween running, and its
                    // collider is enabled so it can be clicked.
                    UISprite fruit = field.FindChild("event").FindChild("get").GetComponent<UISprite>();
                    fruit.enabled = true;
                    TweenScale fruitp = fruit.GetComponent<TweenScale>();
                    fruitp.enabled = true;
                    fruit.GetComponent<BoxCollider>().enabled = true;
                Field_Info.enabled = true;
                break;
            case FieldState.Open_PlantGeted:
                Field_Info.spriteName = field_on;
                Field_Info.GetComponent<BoxCollider>().enabled = false;
                treesprite = field.FindChild("event").FindChild("tree").FindChild("tree").GetComponent<UISprite>();
                treeid = _System.dateBase.farmTreeInfo[fieldinfo.treeid];
                treesprite.spriteName = growingTreeName[treeid.type] + "1";
                treesprite.enabled = true;
                UISprite Field_Help = field.FindChild("event").FindChild("help").GetComponent<UISprite>();
                UISprite Field_Clear = field.FindChild("event").FindChild("btn_clear").GetComponent<UISprite>();
                UISprite Field_Speed = field.FindChild("event").FindChild("btn_help").GetComponent<UISprite>();
                Field_Info.enabled = true;
                // treestate 1 shows the speed and clear buttons, treestate 2 shows only the help
                // icon, and treestate 0 adds nothing.
                switch (fieldinfo.treestate)
                {
                    case 1:
                        Field_Speed.enabled = true;
                        Field_Speed.GetComponent<BoxCollider>().enabled = true;
                        Field_Clear.enabled = true;
                        Field_Clear.GetComponent<BoxCollider>().enabled = true;
                        break;
                    case 2:
                        Field_Help.enabled =true;
                        Field_Help.GetComponent<BoxCollider>().enabled = true;
                        break;
                    default:
                        break;
                }
                break;
          
        }
    }
    /// <summary>
    /// Plays the planting animation for one field. Each stage waits for the one before it: one
    /// frame, then the seed icon with its position and color tweens, then one second and the tree
    /// scale tween, then another second and the timer with the remaining growtime. newGrow is
    /// cleared at the start, so later re-renders show the timer directly.
    /// </summary>
    IEnumerator GrowEff(FarmTreeInfo treeinfo,Transform tree,int growtime)
    {
        newGrow = false;
        yield return new WaitForEndOfFrame();
        Transform seed = tree.FindChild("seed");
        UISprite seedicon = seed.GetComponent<UISprite>();
        seedicon.enabled = true;
        seedicon.spriteName = treeinfo.seedicon;
        TweenPosition tl = seed.GetComponent<TweenPosition>();
        // The position tween is reset only when it is not already running, so a second call does
        // not jump it back to the start. The color tween is always restarted.
        if (!tl.enabled)
        {
            tl.Reset();
            tl.enabled = true;
        }
        TweenColor tc = seed.GetComponent<TweenColor>();
        tc.Reset();
        tc.enabled = true;
        yield return new WaitForSeconds(1.0f);
        TweenScale tree_tl = tree.FindChild("tree").GetComponent<TweenScale>();
        if (!tree_tl.enabled)
        {
            tree_tl.Reset();
            tree_tl.enabled = true;
        }
        yield return new WaitForSeconds(1.0f);
        Transform watertran = tree.FindChild("speedup");
        watertran.GetComponent<ArmyFarmClick>().SetWaterCD(growtime); 
        UISystemManager.uiManager.set_enable(watertran, true);
        tree.FindChild("time").GetComponent<UILabel>().enabled = true;
        // Only the first animation after a first entry advances the guide, because firstIn is
        // cleared here.
        if (firstIn)
        {
            firstIn = false;
            if (transform.FindChild("FarmGuide") != null)
            {
                transform.FindChild("FarmGuide").SendMessage("NextStrongGuide");
            }
         
          
        }
    
     
    }
   
    /// <summary>
    /// Draws one field of another player's farm in view-only form. Every field collider stays off,
    /// the water timer is closed, and the cost sprites show without colliders. A harvested field
    /// with treestate 2 is the only case with an interactive part.
    /// </summary>
    private void SetOtherfFieldState(int num, FieldInfo fieldinfo)
    {
        FieldState state = fieldinfo.fielstate;
        Transform field = Field[num];
        UISprite Field_Info = field.FindChild("field").GetComponent<UISprite>();
        Field_Info.GetComponent<ArmyFarmDrag>().numid = num + 1;
        UISystemManager.uiManager.set_enable(field.FindChild("event"), false);
        Transform watertran = field.FindChild("event").FindChild("tree").FindChild("speedup");
        // Stops any water countdown left over from an earlier layout of this slot.
        watertran.GetComponent<ArmyFarmClick>().CloseWaterTime(); 
        switch (state)
        {
            case FieldState.NotOpen_army:
                Field_Info.spriteName = field_off;
                Field_Info.GetComponent<BoxCollider>().enabled = false;
                UISprite cost = field.FindChild("event").FindChild("cost").GetComponent<UISprite>();
                cost.spriteName = "costarmy";
                cost.enabled = true;
               
                break;
            case FieldState.NotOpenMoney:
                Field_Info.spriteName = field_off;
                Field_Info.GetComponent<BoxCollider>().enabled = false;
                break;
            case FieldState.ActivateNotOpenMoney:
                Field_Info.spriteName = field_off;
                Field_Info.GetComponent<BoxCollider>().enabled = false;
                cost = field.FindChild("event").FindChild("cost").GetComponent<UISprite>();
                cost.spriteName = "costmoney";
                cost.enabled = true;
                break;
            case FieldState.Open_NoPlant:
                Field_Info.spriteName = field_on;
                Field_Info.GetComponent<BoxCollider>().enabled = false;
                
                break;
            case FieldState.Open_PlantGrowing:
                Field_Info.spriteName = field_on;
                Field_Info.GetComponent<BoxCollider>().enabled = false;
                UISprite treesprite = field.FindChild("event").FindChild("tree").FindChild("tree").GetComponent<UISprite>();
                FarmTreeInfo treeid = _System.dateBase.farmTreeInfo[fieldinfo.treeid];
                treesprite.spriteName = growingTreeName[treeid.type] + "0";
                treesprite.enabled = true;
               
                break;
            case FieldState.Open_PlantMature:
                Field_Info.spriteName = field_on;
                Field_Info.GetComponent<BoxCollider>().enabled = false;
                treesprite = field.FindChild("event").FindChild("tree").FindChild("tree").GetComponent<UISprite>();
                treeid = _System.dateBase.farmTreeInfo[fieldinfo.treeid];
                treesprite.spriteName = treeid.treeicon;
                treesprite.enabled = true;
               
                break;
            case FieldState.Open_PlantGeted:
                Field_Info.spriteName = field_on;
                Field_Info.GetComponent<BoxCollider>().enabled = false;
                treesprite = field.FindChild("event").FindChild("tree").FindChild("tree").GetComponent<UISprite>();
                treeid = _System.dateBase.farmTreeInfo[fieldinfo.treeid];
                treesprite.spriteName = growingTreeName[treeid.type] + "1";
                treesprite.enabled = true;
                UISprite Field_Help = field.FindChild("event").FindChild("help").GetComponent<UISprite>();
                switch (fieldinfo.treestate)
                {
                    case 2:
                        Field_Help.enabled = true;
                        Field_Help.GetComponent<BoxCollider>().enabled = true;
                        break;
                    default:
                        break;
                }
                break;
           
        }
    }
    /// <summary>
    /// Fills the seed bag from "toolList", one row per seed. Rows 0 and 1 are always reused. Later
    /// rows reuse an existing child or clone child 0 when there are too few. change is false when a
    /// plant or harvest reply refreshes the bag, so the panel does not slide.
    /// </summary>
    public void SetSeedbag(Sfs2X.Entities.Data.ISFSObject result,bool change = true)
    {
        Sfs2X.Entities.Data.ISFSArray seedArray = result.GetSFSArray("toolList");
        int num = seedArray.Count;
        int bagnum = SeedBagList.childCount;
        Debug.Log(num + "~~" + bagnum);
        for (int i = 0; i < num; i++)
        {
            Transform  tmp;
            Sfs2X.Entities.Data.ISFSObject seed = seedArray.GetSFSObject(i);
            if (i > 1)
            {
                if (bagnum > i)
                {
                    tmp = SeedBagList.GetChild(i);
                }
                else
                {
                    GameObject tmpobj = Instantiate(SeedBagList.GetChild(0).gameObject) as GameObject;
                    tmp = tmpobj.transform;
                    tmp.parent = SeedBagList;
                    tmp.localScale = Vector3.one;
                    tmp.localPosition = Vector3.zero;
                }
            }
            else
            {
                tmp = SeedBagList.GetChild(i);
            }
            // The seed row's drag component carries the seed id (subType) and its count. GrowPlant
            // later receives these as seedId and seednum.
            ArmyFarmDrag numid = tmp.FindChild("seed").GetComponent<ArmyFarmDrag>();
            numid.numid = seed.GetInt("subType");
            numid.seedNum = seed.GetInt("count");
            FarmTreeInfo farmTreeinfo = _System.dateBase.farmTreeInfo[numid.numid];
            tmp.FindChild("seed").GetComponent<UISprite>().spriteName = farmTreeinfo.seedicon;
            tmp.FindChild("quality").GetComponent<UISprite>().spriteName = "quality" + farmTreeinfo.quality;
            tmp.FindChild("name").GetComponent<UILabel>().text = farmTreeinfo.seedname;
            UILabel num_tmp = tmp.FindChild("num").GetComponent<UILabel>();
            // With a count of 0 the row shows the buy hint text and no number. Dragging it then
            // leads to GrowPlant's buy branch for seeds 0 and 3.
            if (numid.seedNum == 0)
            {
                tmp.FindChild("empty").GetComponent<UILabel>().text = string.Format("[ff2222]{0}",MutliLanguage.GetText("legion_farm_text_drag_to_buy"));
                num_tmp.text = string.Empty;
            }
            else
            {
                tmp.FindChild("empty").GetComponent<UILabel>().text = string.Empty;
                     num_tmp.text = numid.seedNum.ToString();
            }
        }
        // Removes surplus rows from the end. With 5 rows and 3 seeds, i = 5 and 4 destroy children
        // 4 and 3.
        for (int i = bagnum; i > num; i-- )
        {
            Destroy(SeedBagList.GetChild(i - 1).gameObject);
        }
        SeedBagList.GetComponent<UIGrid>().Reposition();
        bagopen = true;
        // A switch from the member list was requested in SetList, so both panels slide and the
        // container moves from position [2] to [1]. It returns before the change check.
        if (lisToList == "memberopen_bagopen")
        {
           
            SetListMove(SeedBag);
            SetListMove(MemberPanel);
            SetFieldMove("memberopen_bagopen");
            bagopen = true;
            memberopen = false;
            return;
        }
        // Slides the bag in and moves the fields to position [1]. Repeated refreshes pass change =
        // false.
        if (change)
        {

            SetListMove(SeedBag);
            SetFieldMove("bagopen");
        }
    }
    /// <summary>
    /// Fills the member list from "friendList". Row 0 always shows the player's own data, with
    /// userId -2 and no help icon. Rows 1..n are friends, so 3 friends give num = 4. Surplus rows
    /// are destroyed from the end, as in SetSeedbag.
    /// </summary>
    public void SetMemberList(Sfs2X.Entities.Data.ISFSObject result, bool change = true)
    {
        Debug.Log("setList");
        Transform tmpList = MemberPanel.FindChild("general_list");
        Transform tmp1 = tmpList.GetChild(0);
        Sfs2X.Entities.Data.ISFSArray memberArray = result.GetSFSArray("friendList");
        int num = memberArray.Count + 1;
        Debug.Log(num);
        int listnum = tmpList.childCount;
        for (int i = 0; i < num; i++)
        {
            Transform tmp;
            if (i > 0)
            {
                // Friend i sits at memberArray index i - 1 because row 0 is taken by the player.
                Sfs2X.Entities.Data.ISFSObject memberinfo = memberArray.GetSFSObject(i - 1);
                if (listnum > i)
                {
                    tmp = tmpList.GetChild(i);
                }
                else
                {
                    GameObject tmpobj = Instantiate(tmp1.gameObject) as GameObject;
                    tmp = tmpobj.transform;
                    tmp.parent = tmpList;
                    tmp.localScale = Vector3.one;
                    tmp.localPosition = Vector3.zero;
                }
                ArmyFarmClick tmpid = tmp.GetComponent<ArmyFarmClick>();
                tmpid.SetUserId(memberinfo.GetInt("userId"));
                tmpid.SetServerId(memberinfo.GetInt("serverId"));
                UISprite headimg = tmp.FindChild("head").FindChild("head").GetComponent<UISprite>();
                headimg.spriteName = _System.pubElemt.GetHeadName(System.Convert.ToInt32(memberinfo.GetUtfString("avataid")));
                int level = memberinfo.GetInt("level");
                UILabel lv = tmp.FindChild("level").GetComponent<UILabel>();
               lv.text = "Lv" + level;
                tmp.FindChild("name").GetComponent<UILabel>().text = memberinfo.GetUtfString("userRoleName");
                bool help = memberinfo.GetBool("helpAble");
                UISprite tmphelp = tmp.FindChild("help").GetComponent<UISprite>();
                // Every friend row is reset to the plain background, which clears the
                // "head_choose" highlight from a reused row. Row 0 keeps its background.
                tmp.FindChild("Background").GetComponent<UISlicedSprite>().spriteName ="head_bg";
                Debug.Log(help);
                // The help icon shows only for friends the server marks as helpAble.
                if (help)
                {
                    tmphelp.enabled = true;
                }
                else
                {
                    tmphelp.enabled = false;
                }
            }
            else
            {
                tmp = tmp1;
                ArmyFarmClick tmpid = tmp.GetComponent<ArmyFarmClick>();
                tmpid.SetUserId(-2);
                UISprite headimg = tmp.FindChild("head").FindChild("head").GetComponent<UISprite>();
                CMainData selfdate = _System.gamedate.GetMainDate();
                headimg.spriteName = _System.pubElemt.GetHeadName(selfdate.avataId);
                int level = selfdate.level;
                UILabel lv = tmp.FindChild("level").GetComponent<UILabel>();
                lv.text = "Lv" + level;
                tmp.FindChild("name").GetComponent<UILabel>().text = selfdate.userRoleName;
                UISprite tmphelp = tmp.FindChild("help").GetComponent<UISprite>();
                tmphelp.enabled = false;
               
            }

        }
        for (int i = listnum; i > num; i--)
        {
            Destroy(tmpList.GetChild(i - 1).gameObject);
        }
        tmpList.GetComponent<UIGrid>().Reposition();
        memberopen = true;
        // A switch from the seed bag is pending, so both panels slide and the fields move from
        // position [1] to [2].
        if (lisToList == "bagopen_memberopen")
        {

            SetListMove(SeedBag);
            SetListMove(MemberPanel);
            SetFieldMove("bagopen_memberopen");
            bagopen = false;
            memberopen = true;
            return;
        }
        if (change)
        {
            SetListMove(MemberPanel);
            SetFieldMove("memberopen");
        }
    }
    /// <summary>
    /// Moves the highlight from ChooseTran to the queued row and clears the queue. Nothing changes
    /// when no row is queued.
    /// </summary>
    private void SetMemberListChoose()
    {
        if (ChooseTranTemp != null)
        {
            if (ChooseTran != null)
            {
                ChooseTran.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "head_bg";
            }
            ChooseTranTemp.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "head_choose";
            ChooseTran = ChooseTranTemp;
            ChooseTranTemp = null;
        }
        

    }
    /// <summary>
    /// Asks the server to re-send one field, by 1-based index, when its countdown ends.
    /// </summary>
    public void GrowingTimeOver(int fieldNum)
    {
        Sfs2X.Entities.Data.ISFSObject data = new Sfs2X.Entities.Data.SFSObject();
        data.PutInt("farmIndex",fieldNum);
        _System.netWorld.Sendqestion("LegionFarm.refreshFarmIndex", data,false);
    }
    /// <summary>
    /// Saves the field being opened and shows the price text. ConfirmGrow(true) then calls
    /// GoldOpenField, and ConfirmGrow(false) drops the saved field.
    /// </summary>
    public void GoldOpenFieldWarm(string warm,int fieldnum)
    {
        BuyPanel.FindChild("info").GetComponent<UILabel>().text = warm;
        openFieldNumTemp = fieldnum;
        UISystemManager.uiManager.set_enable(BuyPanel, true);
    }
    /// <summary>
    /// Sends a harvest request for one 1-based field; the reply is handled by SetGetPlant.
    /// </summary>
    public void GetPlant(int fieldnum)
    {
        Sfs2X.Entities.Data.ISFSObject data = new Sfs2X.Entities.Data.SFSObject();
        data.PutInt("farmIndex",fieldnum);
        Debug.Log(fieldnum);
        _System.netWorld.Sendqestion("LegionFarm.harvest", data,false);
    }
    public void ClearPlant(int fieldnum)
    {
        Sfs2X.Entities.Data.ISFSObject data = new Sfs2X.Entities.Data.SFSObject();
        data.PutInt("farmIndex", fieldnum);
        _System.netWorld.Sendqestion("LegionFarm.removePlant", data,false);
    }
    public void HelpPlant(int fieldnum)
    {
        Sfs2X.Entities.Data.ISFSObject data = new Sfs2X.Entities.Data.SFSObject();
        data.PutInt("farmIndex", fieldnum);
        _System.netWorld.Sendqestion("LegionFarm.askForHelp", data,false);
    }
    /// <summary>
    /// Saves the field and asks for the speed-up price. SetSpeedUpInfo shows that price, and
    /// ConfirmGrow(true) then sends SpeedUp for the saved field.
    /// </summary>
    public void GetSpeedInfo(int fieldnum)
    {
        speeduptemp = fieldnum;
      Debug.Log("in");
        Sfs2X.Entities.Data.ISFSObject data = new Sfs2X.Entities.Data.SFSObject();
        data.PutInt("farmIndex", fieldnum);
        _System.netWorld.Sendqestion("LegionFarm.getSpeedUpCost", data, false);
    }
    /// <summary>
    /// Uses the field saved by GetSpeedInfo and then clears it, so one confirmation sends at most
    /// one request.
    /// </summary>
    private void SpeedUp()
    {
        Sfs2X.Entities.Data.ISFSObject data = new Sfs2X.Entities.Data.SFSObject();
        data.PutInt("farmIndex", speeduptemp);
        _System.netWorld.Sendqestion("LegionFarm.speedUp", data, false);
        speeduptemp = -1;
    }
    /// <summary>
    /// Sends the field saved by GoldOpenFieldWarm and resets it to -1 afterwards.
    /// </summary>
    public void GoldOpenField()
    {
        Sfs2X.Entities.Data.ISFSObject data = new Sfs2X.Entities.Data.SFSObject();
        Debug.Log("openFieldNumTemp=" + openFieldNumTemp);
        data.PutInt("farmIndex", openFieldNumTemp);
        _System.netWorld.Sendqestion("LegionFarm.expandFarm", data,false);
        openFieldNumTemp = -1;
    }
    /// <summary>
    /// Saves the friend ids before sending, so that HelpMember calls after this visit go to this
    /// friend.
    /// </summary>
    public void SetVisit(int userId,int serverId)
    {
        Sfs2X.Entities.Data.ISFSObject data = new Sfs2X.Entities.Data.SFSObject();
        data.PutInt("friendUserId", userId);
        userIdtemp = userId;
        serverIdtemp = serverId;
         data.PutInt("friendServerId", serverId);
         _System.netWorld.Sendqestion("LegionFarm.getFriendLegionInfo", data, false);
    }
    /// <summary>
    /// Aims at the friend from the most recent SetVisit; the reply is handled by SetHelpFriend.
    /// </summary>
    public void HelpMember(int fieldId)
    {
        Sfs2X.Entities.Data.ISFSObject data = new Sfs2X.Entities.Data.SFSObject();
        data.PutInt("friendUserId", userIdtemp);
        data.PutInt("friendServerId", serverIdtemp);
        data.PutInt("farmIndex", fieldId);
        Debug.Log("friendIndex=" + fieldId);
        _System.netWorld.Sendqestion("LegionFarm.helpLegionFriend", data,false);
    }
   
    /// <summary>
    /// Applies a field-opening reply. The 1-based index is turned into a 0-based one, that entry is
    /// redrawn, and the next entry is redrawn too when it exists. farmIndex 3 redraws entries 2 and
    /// 3.
    /// </summary>
    public void ExpandFarm(Sfs2X.Entities.Data.ISFSObject result)
    {
        openFieldNumTemp = -1;
      int farmId =  result.GetInt("farmIndex");
      Sfs2X.Entities.Data.ISFSArray farmArray = result.GetSFSObject("farmData").GetSFSArray("farmList"); 
     
      farmId--;
      FieldInfo fieldinfo = SetSingleField(farmArray.GetSFSObject(farmId));
      fieldInfo[farmId] = fieldinfo;
        SetSelfFieldState(farmId, fieldinfo);
      farmId++;
      if (farmId < farmArray.Count)
      {
      fieldinfo = SetSingleField(farmArray.GetSFSObject(farmId));
      fieldInfo[farmId] = fieldinfo;
      SetSelfFieldState(farmId, fieldinfo);
      }
    }
    /// <summary>
    /// Re-parses and redraws the single 1-based field named in the reply. farmIndex 1 updates entry
    /// 0.
    /// </summary>
    public void SetChangeFarm(Sfs2X.Entities.Data.ISFSObject result)
    {
        int farmId = result.GetInt("farmIndex");
        Debug.Log(farmId);
        Debug.Log(result.ContainsKey("farmData"));
        Sfs2X.Entities.Data.ISFSArray farmArray = result.GetSFSObject("farmData").GetSFSArray("farmList");
        Debug.Log(farmArray.Count);
        farmId--;
        FieldInfo fieldinfo = SetSingleField(farmArray.GetSFSObject(farmId));
        fieldInfo[farmId] = fieldinfo;
        SetSelfFieldState(farmId, fieldinfo);
    }
    /// <summary>
    /// Handles a seed dropped on a field. Seeds 0 and 3 with no stock open BuyPanel, priced with
    /// cost_assets or cost_reputation, and hold the plant request until confirmation. Any other
    /// case sends the plant request at once.
    /// </summary>
    public void GrowPlant(int seedId, int seednum, int fieldId)
    {
        if (seedId == 0 && seednum <= 0)
        {
            // Both other pending values are cleared, so ConfirmGrow falls through to the plant
            // branch.
            speeduptemp = -1;
            openFieldNumTemp = -1;
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add("color", "[ff2222]");
            args.Add("jianghun", string.Empty + cost_assets);
            args.Add("seedName", _System.dateBase.farmTreeInfo[seedId].seedname);
            BuyPanel.FindChild("info").GetComponent<UILabel>().text = MutliLanguage.GetText("legion_farm_text_use_jianghun_buy_hint",args);
            UISystemManager.uiManager.set_enable(BuyPanel, true);
            myseedId = seedId;
            growfieldId = fieldId;
            return;
        }
        if (seedId == 3 && seednum <= 0)
        {
            speeduptemp = -1;
            openFieldNumTemp = -1;
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add("color", "[ff2222]");
            args.Add("jianghun", string.Empty + cost_reputation);
            args.Add("seedName", _System.dateBase.farmTreeInfo[seedId].seedname);
            BuyPanel.FindChild("info").GetComponent<UILabel>().text = MutliLanguage.GetText("legion_farm_text_use_jianghun_buy_hint", args);
            UISystemManager.uiManager.set_enable(BuyPanel, true);
            myseedId = seedId;
            growfieldId = fieldId;
            return;
        }
        Sfs2X.Entities.Data.ISFSObject data = new Sfs2X.Entities.Data.SFSObject();
        data.PutInt("plantId", seedId);
        data.PutInt("farmIndex", fieldId);
        Debug.Log(seedId + "_____" + fieldId);
        _System.netWorld.Sendqestion("LegionFarm.plant", data,false);
    }
    /// <summary>
    /// Resolves BuyPanel. A pending gold opening goes first, then a pending speed-up, then a held
    /// plant request. type false cancels whichever is pending; a cancelled plant keeps myseedId and
    /// growfieldId, but they are only sent after a new confirmation.
    /// </summary>
    private void ConfirmGrow(bool type = false)
    {
        UISystemManager.uiManager.set_enable(BuyPanel, false);
        if (openFieldNumTemp != -1)
        {
            if (!type)
            {
                openFieldNumTemp = -1;
                return;
            }
            GoldOpenField();
            return;
        }
        if (speeduptemp != -1)
        {
            if (!type)
            {
                speeduptemp = -1;
                return;
            }
            SpeedUp();
            return;
        }
        if (!type)
        {
            return;
        }
        Sfs2X.Entities.Data.ISFSObject data = new Sfs2X.Entities.Data.SFSObject();
        data.PutInt("plantId", myseedId);
        data.PutInt("farmIndex", growfieldId);
        Debug.Log(myseedId + "_____" + growfieldId);
        _System.netWorld.Sendqestion("LegionFarm.plant", data, false);
    }
    /// <summary>
    /// newGrow has to be set before SetChangeFarm so the redraw of the growing field plays GrowEff.
    /// </summary>
    public void SetGrow(Sfs2X.Entities.Data.ISFSObject result)
    {
        newGrow = true;
        SetChangeFarm(result);
        // The same reply also carries the seed list; the bag is refreshed in place only when it is
        // open.
        if (bagopen)
        {
            SetSeedbag(result,false);
        }
    }
    /// <summary>
    /// Applies a harvest reply: a reward message, a sound and the flying reward icons at the
    /// field's position, then a redraw of that field and, when the bag is open, a refresh of the
    /// bag.
    /// </summary>
    public void SetGetPlant(Sfs2X.Entities.Data.ISFSObject result)
    {
        string msg = result.GetUtfString("getRewardDesc");
        UISystemManager.uiManager.Load_Tx_Warming(msg,1);
        int farmId = result.GetInt("farmIndex");
        farmId--;
        _System.music_manager.Play_effect(music_name.littlegood);
        Sfs2X.Entities.Data.ISFSArray fruitList = result.GetSFSArray("getSeedToolIndexNameList");
        StartCoroutine(GetPlantEff(fruitList, farmId));
        Sfs2X.Entities.Data.ISFSArray farmArray = result.GetSFSObject("farmData").GetSFSArray("farmList");
        FieldInfo fieldinfo = SetSingleField(farmArray.GetSFSObject(farmId));
        fieldInfo[farmId] = fieldinfo;
        SetSelfFieldState(farmId, fieldinfo);
        if (bagopen)
        {
            SetSeedbag(result,false);
        }
    }
    /// <summary>
    /// Spawns one icon per reward name, one per frame. Tool type 3 rises 80 units at the field.
    /// Tool type 6 flies to the fixed point (-510, 29). Other types make no icon. Each icon is
    /// destroyed after 1.5 seconds.
    /// </summary>
    IEnumerator GetPlantEff(Sfs2X.Entities.Data.ISFSArray list,int farmIndex)
    {
        int count = list.Count;
        Vector3 farmpos = Field[farmIndex].localPosition;
        for (int i = 0; i < count; i++)
        {
            string index = list.GetUtfString(i);
            Tools tool = _System.dateBase.toolinfo[index];
            if (tool.type == 3)
            {
                GameObject fruit = Instantiate(getFruit.gameObject) as GameObject;
                Transform tran = fruit.transform;
                tran.parent = Field[0].parent;
                tran.localPosition = farmpos;
                tran.localScale = getFruit.localScale;
                Debug.Log(_System.dateBase.toolinfo[index].tu_name);
                tran.GetComponent<UISprite>().spriteName = tool.tu_name;
                TweenPosition fruitp = tran.GetComponent<TweenPosition>();
                fruitp.from = new Vector3(tran.localPosition.x, tran.localPosition.y, -4);
                fruitp.to = new Vector3(fruitp.from.x, fruitp.from.y + 80, -4);
                fruitp.enabled = true;
                tran.GetComponent<TweenColor>().enabled = true;
                StartCoroutine(destoryself(tran, 1.5f));
            }
            else if (tool.type == 6)
            {
                GameObject fruit = Instantiate(getSeed.gameObject) as GameObject;
                Transform tran = fruit.transform;
                tran.parent = Field[0].parent;
                tran.localPosition = farmpos;
                // Changing the parent keeps the world position, so the local position becomes
                // relative to this object, and the tween starts from that recomputed point.
                tran.parent = transform;
                tran.localScale = getFruit.localScale;
               tran.GetComponent<UISprite>().spriteName = tool.tu_name;
                TweenPosition fruitp = tran.GetComponent<TweenPosition>();
                fruitp.from = new Vector3(tran.localPosition.x, tran.localPosition.y, -4);
                fruitp.to = new Vector3(-510, 29, -4);
                fruitp.enabled = true;
                tran.GetComponent<TweenColor>().enabled = true;
                StartCoroutine(destoryself(tran, 1.5f));
            }
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// Waits the given number of seconds, then destroys the object.
    /// </summary>
    IEnumerator destoryself(Transform tran, float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(tran.gameObject);
       
    }
    /// <summary>
    /// Toggles the member list or the seed bag. When the other panel is open, it records a combined
    /// switch in lisToList and requests the new list, and the reply handler moves both panels.
    /// Otherwise it either requests the list (which opens it) or closes the open panel at once.
    /// </summary>
    private void SetList(string name)
    {
        if (!IsselfUI)
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_farm_text_operation_error_not_in_own_farm"),2);
            return;
        }
        switch (name)
        {
            case "memberlist":
                if (bagopen)
                {
                    lisToList = "bagopen_memberopen";
                    _System.netWorld.SendQuestionScenceInfo("LegionFarm.getLegionFriendList", false,true);
                    return;
                }
                if (memberopen == false )
                {
                    ChooseList = MemberPanel;
                    _System.netWorld.SendQuestionScenceInfo("LegionFarm.getLegionFriendList", false, true);
                }
                else
                {
                    SetListMove(MemberPanel);
                    SetFieldMove("memberclose");
                    memberopen = false;
                }
                break;
            case "btnseedbag":
                if (memberopen)
                {
                    lisToList = "memberopen_bagopen";
                    _System.netWorld.SendQuestionScenceInfo("LegionFarm.getSeedList", false, true);
                    return;
                }
                if (bagopen == false)
                {
                    ChooseList = SeedBag;
                    _System.netWorld.SendQuestionScenceInfo("LegionFarm.getSeedList", false, true);
                }
                else
                {
                    SetListMove(SeedBag);
                    SetFieldMove("bagclose");
                    bagopen = false;
                }
                break;
        }
    }
    /// <summary>
    /// Reverses the panel's slide by swapping from.x and to.x before each run: 0→300 becomes 300→0
    /// on the next call. A call made while the tween is running is ignored, so the direction stays
    /// in step with the visible state.
    /// </summary>
    private void SetListMove(Transform tran)
    {
        TweenPosition tp = tran.GetComponent<TweenPosition>();
        if (tp.enabled)
        {
            return;
        }
        float posx = tp.from.x;
        tp.from.x = tp.to.x;
        tp.to.x = posx;
        tp.Reset();
        tp.enabled = true;
    }
    /// <summary>
    /// Pending combined panel switch ("bagopen_memberopen" or "memberopen_bagopen"), or empty.
    /// SetFieldMove clears it only when it starts a new tween.
    /// </summary>
    private string lisToList = string.Empty;
    /// <summary>
    /// Sets the container's tween endpoints from FieldMovePos for the named transition. If the
    /// tween is still running, the endpoints are changed but the tween is not restarted.
    /// </summary>
    private void SetFieldMove(string type)
    {
        TweenPosition tp = Field[0].parent.GetComponent<TweenPosition>();
        switch (type)
        {
            case "bagopen":
                tp.from = FieldMovePos[0];
                tp.to = FieldMovePos[1];
                break;
            case "bagclose":
                tp.from = FieldMovePos[1];
                tp.to = FieldMovePos[0];
                break;
            case "memberopen":
                tp.from = FieldMovePos[0];
                tp.to = FieldMovePos[2];
                break;
            case "memberclose":
                tp.from = FieldMovePos[2];
                tp.to = FieldMovePos[0];
                break;
            case "bagopen_memberopen":
                tp.from = FieldMovePos[1];
                tp.to = FieldMovePos[2];
                break;
            case "memberopen_bagopen":
                tp.from = FieldMovePos[2];
                tp.to = FieldMovePos[1];
                break;

        }
        if (tp.enabled)
        {
            return;
        }
        tp.Reset();
        tp.enabled = true;

        lisToList = string.Empty;
    }
    /// <summary>
    /// Shows the gold price of the speed-up saved by GetSpeedInfo. The BuyPanel answer then goes
    /// through ConfirmGrow.
    /// </summary>
    public void SetSpeedUpInfo(Sfs2X.Entities.Data.ISFSObject result)
    {
        Debug.Log("in0");
        int cosg = result.GetInt("costGold");
        Dictionary<string, string> costParams = new Dictionary<string, string>();
        costParams.Add("gold", string.Empty + cosg);
        BuyPanel.FindChild("info").GetComponent<UILabel>().text = MutliLanguage.GetText("legion_farm_text_use_speed_up_hint", costParams);
        UISystemManager.uiManager.set_enable(BuyPanel, true);
    }
    /// <summary>
    /// Applies a reply to helping a friend. It matches SetGetPlant but redraws the field with the
    /// view-only layout, because a friend's farm is on screen.
    /// </summary>
    public void SetHelpFriend(Sfs2X.Entities.Data.ISFSObject result)
    {
        int farmId = result.GetInt("farmIndex");
          farmId--;
          Sfs2X.Entities.Data.ISFSArray fruitList = result.GetSFSArray("getSeedToolIndexNameList");
          StartCoroutine(GetPlantEff(fruitList, farmId));
          string msg = result.GetUtfString("getRewardDesc");
          UISystemManager.uiManager.Load_Tx_Warming(msg, 1);
          _System.music_manager.Play_effect(music_name.littlegood);
          Sfs2X.Entities.Data.ISFSArray farmArray = result.GetSFSObject("farmData").GetSFSArray("farmList");
          Debug.Log(farmArray.Count);
          FieldInfo fieldinfo = SetSingleField(farmArray.GetSFSObject(farmId));
          fieldInfo[farmId] = fieldinfo;
          SetOtherfFieldState(farmId, fieldinfo);
    }
  
}
