/*
 * Backs a paged inventory panel. It requests one item category from the server and turns each
 * returned record into a GoodsInfo, or an EquipInfo for type 2, held in bagList. It then lays the
 * items out over page objects cloned from the first page, 21 cells per page. A cell's page and
 * slot come from its bagList index, and ClickItem reverses that mapping from the Page_N and item_N
 * object names, so bagList order, CELL_COUNT_PER_PAGE and that naming must agree. Selecting a cell
 * fills the detail labels and enables the sell, use and compound controls; those actions snapshot
 * curSelected and send a request, and the matching callbacks adjust counts in place or request the
 * list again. Start resolves the labels and transforms that most other members use, so it must run
 * before them.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

/// <summary>
/// 背包管理器
/// </summary>
public class BagManager : MonoBehaviour {
	/// <summary>
	/// 装备格物品实例
	/// </summary>
	public class GoodsInfo
	{
		/// <summary>
		/// 物品tool名
		/// </summary>
		public string toolIndexName;

		/// <summary>
		/// 类型
		/// </summary>
		public int type;

		/// <summary>
		/// 数量
		/// </summary>
		public int count;

		/// <summary>
		/// 物品唯一id
		/// </summary>
		public int myToolId;
        /// <summary>
        /// 存在
        /// </summary>
		public bool exist;

		/// <summary>该物品可以使用</summary>
		public bool canUse;
		/// <summary>该物品可以合成</summary>
		public bool canCompound;

		public GoodsInfo()
		{
		}
	}

	/// <summary>
	/// 装备实例
	/// </summary>
	public class EquipInfo : GoodsInfo
	{
		/// <summary>
		/// 等级
		/// </summary>
		public int level;
		/// <summary>
		/// 封魔数
		/// </summary>
		public int fengmo;
		
		/// <summary>
		/// 觉醒等级类型
		/// </summary>
		public int awakenLevel;

		/// <summary>
		/// 觉醒等级强化类型
		/// </summary>
		public int awakenStrengthenLevel;

		/// <summary>
		/// 觉醒等级字符
		/// </summary>
		public string awakenLevelDesc;

		/// <summary>
		/// 已镶嵌宝石Index
		/// </summary>
		public ArrayList jewlList = new ArrayList();

		/// <summary>装备属性</summary>
		public Dictionary<string, double> attrs = new Dictionary<string, double>();


		/// <summary>额外属性</summary>
		public Dictionary<string, double> externalValues = new Dictionary<string, double>();


	}

	/// <summary>
	/// 装备栏贴图
	/// </summary>
	public UIAtlas EQUIP_ATLAS;
	/// <summary>
	/// 道具栏贴图
	/// </summary>
	public UIAtlas TOOL_ATLAS;
	/// <summary>
	/// 材料栏贴图
	/// </summary>
	public UIAtlas MATERIAL_ATLAS;
    
    /// <summary>
    /// Atlas used for cell icons when the current category is ToolType.jewel; UpdateShowData
    /// chooses among the four atlases by type.
    /// </summary>
    public UIAtlas JEWL_ATLAS;


	/// <summary>
	/// 物品名字文本名
	/// </summary>
	public string DESC_NAME = "Name";
	/// <summary>
	/// 物品等级文本名
	/// </summary>
	public string Desc_level = "level";
	
	/// <summary>
	/// 物品觉醒类型描述文本名
	/// </summary>
	public string AWAKEN_LEVEL= "Awakenlevel";
	/// <summary>
	/// 装备属性文本名
	/// </summary>
	public string DESC_ATTR = "Attribute";
	/// <summary>
	/// 物品描述文本名
	/// </summary>
	public string DESC_DESC = "Description";
	/// <summary>
	/// 物品图标名
	/// </summary>
	public string CELL_ICON = "icon";
	/// <summary>
	/// 物品数量
	/// </summary>
	public string CELL_COUNT = "count";
	/// <summary>
	/// 叶名
	/// </summary>
	public string PAGE_PAGE = "UI/Bag/Page";
	/// <summary>
	/// 选项框名
	/// </summary>
	public string LIST = "List";
	/// <summary>
	/// 每页名
	/// </summary>
	public string PAGES = "Pages";
	/// <summary>
	/// 前缀页名
	/// </summary>
	public string PAGE_PRE = "Page_";
	/// <summary>
	/// 选择框名
	/// </summary>
	public string ITEM_SELECTED_EDGE = "Item_Selected_Edge";
	/// <summary>
	/// 物品前缀
	/// </summary>
	public static string ITEM_PRE = "item_";
	/// <summary>
	/// 当前页数
	/// </summary>
	public string PAGE_NUM = "PageNum";

	/// <summary>
	/// 使用按钮碰撞体
	/// </summary>
	public BoxCollider m_UseBtnCollider;
	/// <summary>
	/// 使用按钮图片
	/// </summary>
	public UISlicedSprite m_UseBtnBg;
	/// <summary>
	/// 使用按钮名称
	/// </summary>
	public UILabel m_UseLabel;
	/// <summary>
	/// 合成按钮碰撞体
	/// </summary>
	public BoxCollider m_compoundBtnCollider;
	/// <summary>
	/// 合成按钮图片
	/// </summary>
	public UISlicedSprite m_compoundBtnBg;
	/// <summary>
	/// 合成按钮名称
	/// </summary>
	public UILabel m_compoundBtnLabel;

	/// <summary>
	/// Container of the one-key option. It is shown and hidden together with the use button, and
	/// its gou child sprite is hidden when onekey is false.
	/// </summary>
	[SerializeField]
	private Transform onekeygou;

	/// <summary>
	/// Cells per page. UpdateShowData, ClickItem and UpdateCellCount all convert between a bagList
	/// index and a page/cell pair with this value, so it must equal the number of cells in each
	/// page object.
	/// </summary>
	public int CELL_COUNT_PER_PAGE = 21;
	/// <summary>
	/// Localized sub-type labels, resolved once when the component is created. Slot 0 is empty, so
	/// the labels start at index 1.
	/// </summary>
	private string[] EquipSubTyp = new string[] { 
		string.Empty, 
		MutliLanguage.GetText("comm_equipment_type_jian"),
		MutliLanguage.GetText("comm_equipment_type_dao"),
		MutliLanguage.GetText("comm_equipment_type_dadao"),
		MutliLanguage.GetText("comm_equipment_type_qiang"),
		MutliLanguage.GetText("comm_equipment_type_shan"),
		MutliLanguage.GetText("comm_equipment_type_quantao"),
		MutliLanguage.GetText("comm_equipment_type_gong"),
		MutliLanguage.GetText("comm_equipment_type_hujia"),
		MutliLanguage.GetText("comm_equipment_type_hujia2"),
		MutliLanguage.GetText("comm_equipment_type_xianglian"),
		MutliLanguage.GetText("comm_equipment_type_shoushi")
	};
	/// <summary>
	/// Lists which attribute keys are read from an equipment record and how they print. Type 0 is
	/// rounded to a whole number; type 1 is treated as a fraction and shown as a percentage with
	/// one decimal, so 0.125 becomes 12.5%. Keys not listed here are never read.
	/// </summary>
	public Dictionary<string, int> ATTR_KEY_TYPE = new Dictionary<string,int>() { 
		{"hitPoint",0},
		{"attack",0},
		{"defense",0},
		{"power",0},
		{"command",0},
		{"intelligence",0},
		{"fight",0},
		{"hitRate",1},
		{"critRate",1},
		{"dodgeRate",1},
		{"hurtAdd",1},
		{"hurtAvoidance",1},
		{"fight_speed",1},
		{"firstAttack",1},
		{"critHurt",1},
		{"resist",1},
	};

	/// <summary>
	/// Items of the current category in server order. An entry's index fixes its page and cell.
	/// Used-up entries stay in the list with exist set to false, so later indices do not shift.
	/// </summary>
	private ArrayList bagList = new ArrayList();
	private Dictionary<int, int> bagMap = new Dictionary<int,int>();
	/// <summary>
	/// Category being shown. SetUnitData overwrites it with each record's type, so after a load it
	/// holds the last record's type; it stays unchanged when the list is empty.
	/// </summary>
	private ToolType type = ToolType.tool; //默认道具
	/// <summary>
	/// bagList index of the selected cell, or -1 when nothing is selected.
	/// </summary>
	private int curSelected = -1;
	/// <summary>
	/// sellSelect, useSelect and compoundSelect copy curSelected when a request starts, so the
	/// callbacks act on the entry that was selected at that time.
	/// </summary>
	private int sellCount;
	private int sellSelect;
	private int useSelect;
	/// <summary>
	/// Number of page objects under pagesTransform. Start reads it from the hierarchy; AddPage and
	/// the trimming in UpdateShowData keep it in step.
	/// </summary>
	private int pageCount = 1;
	private int compoundSelect;

	private UILabel nameLabel;
	private UILabel levelLabel;
	private UILabel awakenlevelLabel;
	private UILabel attrLabel;

	private UILabel descLabel;

	private UILabel strength_tx;


	private Transform pagesTransform;
	private Transform listTransform;
	private Transform cellSelectedEdge;
	public static string SELL_BTN = "Sell_Btn";
	private	Transform sellBtnTransform;

	private UILabel pagenumLabel;

	/// <summary>
	/// myToolId of the item last sent for compounding, or 0 for none. After the list is reloaded,
	/// SetCellGoods uses it to reselect that item's cell.
	/// </summary>
	private int m_oldMyToolId;

	/// <summary>
	/// The numbers match the server's type field and the value GetBagList sends. Only 2 produces an
	/// EquipInfo.
	/// </summary>
	public enum ToolType
	{
		tool = 1,
		equitment =2,
		material =3,
		jewel=4
	}
	/// <summary>
	/// 初始化变量
	/// </summary>
	void Start () 
	{
		// Resolves the detail labels and list transforms by child name. ResetSelectedState, called
		// at the end, already depends on these references.
		nameLabel = transform.FindChild(DESC_NAME).GetComponent<UILabel>();
		strength_tx = transform.FindChild("ui").FindChild("strength").GetComponent<UILabel>();
		
		levelLabel = transform.FindChild(Desc_level).GetComponent<UILabel>();
		awakenlevelLabel = transform.FindChild(AWAKEN_LEVEL).GetComponent<UILabel>();
		attrLabel = transform.FindChild(DESC_ATTR).GetComponent<UILabel>();
		
		descLabel = transform.FindChild(DESC_DESC).GetComponent<UILabel>();

		pagenumLabel = transform.FindChild(PAGE_NUM).GetComponent<UILabel>();

		sellBtnTransform = transform.FindChild(SELL_BTN);

	
		listTransform = transform.FindChild(LIST);
		pagesTransform = listTransform.FindChild(PAGES);
		cellSelectedEdge = listTransform.FindChild(ITEM_SELECTED_EDGE);

		// Takes the existing page count from the scene, so UpdateShowData only adds or removes the
		// difference.
		pageCount = pagesTransform.GetChildCount();

		ResetSelectedState();
	}

	/// <summary>
	/// 从服务器构建list，获取服务器物品背包数据，对bagList清空后赋值
	/// </summary>
	/// <param name="result">Result.</param>
	public void SetDataFromSfs(ISFSObject result)
	{	
		// Clearing first makes a reply replace the previous category rather than append to it.
		ISFSArray list = result.GetSFSArray("list");
		bagList.Clear();
        foreach (ISFSObject unit in list)
        {
            SetUnitData(unit);
        }
	}

	/// <summary>
	/// 从后台数据构建单个物品并加入背包列表
	/// </summary>
	/// <param name="unit">Unit.</param>
	public void SetUnitData(ISFSObject unit)
	{
		// canUse and canCompound arrive as ints; any non-zero value means true.
		int type = unit.GetInt("type");
		string toolIndexName = unit.GetUtfString("toolIndexName");
		int count = unit.GetInt("count");
        int myToolId = unit.GetInt("myToolId");
		int canUse = unit.GetInt("canUse");
		GoodsInfo info = null;
        int canCompound = unit.GetInt("canCompound");
            // Type 2 records carry stats and become EquipInfo; every other type gets a plain
            // GoodsInfo.
            if (type == 2)
            {
                ISFSObject extValues = unit.GetSFSObject("externalValues");
                EquipInfo equip = new EquipInfo();
            
                // Base values come straight from the record. Extra values come from a nested
                // object per key that holds a number field.
                foreach(KeyValuePair<string,int> pair in ATTR_KEY_TYPE)
                {
                    if (unit.ContainsKey(pair.Key))
                    {
                        equip.attrs.Add(pair.Key, unit.GetDouble(pair.Key));
                    }
                
                    if (extValues != null && extValues.ContainsKey(pair.Key))
                    {
                        equip.externalValues.Add(pair.Key, extValues.GetSFSObject(pair.Key).GetDouble("number"));
                    }
                }

                // Inlaid stones are kept only as strings; SetFormatDescription uses just their
                // count.
                string[] jewlcipes = unit.GetUtfStringArray("jewls");
                foreach (string jewl in jewlcipes)
                {
                    equip.jewlList.Add(jewl);
                }

                equip.level = unit.GetInt("level");
                equip.fengmo = unit.GetInt("fengmo");
                equip.awakenLevelDesc = unit.GetUtfString("awakenLevelDesc");
                info = (GoodsInfo)equip;
            }
            else
            {
                info = new GoodsInfo();
            }
            info.count = count;
            info.toolIndexName = toolIndexName;
            info.type = type;
            info.myToolId = myToolId;
            info.exist = true;
            info.canUse = canUse==0?false:true;
            info.canCompound = canCompound==0?false:true;
            bagList.Add(info);
		this.type = (ToolType)type;
	}
	/// <summary>
	/// 更新物品列表，此时确定历史记录状态（上一个表格是哪个）
	/// </summary>
	public void UpdateShowData()
	{
		// Clears the previous selection and detail text before redrawing, since the same cell may
		// now hold a different item.
		ResetSelectedState();
		//显示结束后多余的叶片消除
		int wantedPage = bagList.Count / CELL_COUNT_PER_PAGE + 1;
		// wantedPage is count/21+1, so a full last page is followed by an empty one: 20 items need
		// 1 page, 21 need 2. Surplus pages are destroyed from the end, so the remaining ones keep
		// their Page_N names.
		while (pageCount > wantedPage)
		{
			UISystemManager.uiManager.DestroyResources(pagesTransform.GetChild(pageCount - 1).gameObject);
			pageCount--;
		}
		// New pages are cloned from the first page. AddPage raises pageCount, which ends this
		// loop.
		GameObject pageGameObject = pagesTransform.GetChild(0).gameObject;
		while (pageCount < wantedPage)
		{
			AddPage(pageGameObject);
		}
		// Tells the UIGrid to lay the pages out again after children were added or removed.
		pagesTransform.GetComponent<UIGrid>().repositionNow = true;
		
		UIAtlas atlas = null;
		// A type outside the four cases leaves atlas null.
		switch (type)
		{
		case ToolType.tool:
			atlas = TOOL_ATLAS;
			break;
		case ToolType.equitment:
			atlas = EQUIP_ATLAS;
			break;
		case ToolType.material:
			atlas = MATERIAL_ATLAS;
			break;
        case ToolType.jewel:
            atlas = JEWL_ATLAS;
            break;
		}
		
        //根据bagList遍历叶片，更新，遇到len/每页数量时
		int len = bagList.Count;
		
		int page = 0;// 页数
		int cell = 0;// 格数
		int posGoods = 0;// 物品
		// Selection defaults to cell 1 of page 1. SetCellGoods moves it when it meets the item
		// remembered in m_oldMyToolId.
		m_initShowCell = 1;
		m_initShowPage = 1;
		// Walks pages and their cells in order while taking items from index 0 up, so item i lands
		// on page i/21 and cell i%21, both counted from 0.
		for (page = 0; page < pageCount && posGoods < len; page++)
		{
			Transform cells = pagesTransform.GetChild(page);
			for (cell = 0; cell < cells.childCount && posGoods < len; posGoods++, cell++)
			{
				Transform cellTransform = cells.GetChild(cell);
				SetCellGoods(cell, cells, atlas, posGoods,page);
			}
		}
		
		//还有空余格子时
		int freeSpace = wantedPage * CELL_COUNT_PER_PAGE - bagList.Count;
		// Hides the unused tail of the last page. With 25 items, freeSpace is 2*21-25 = 17 and
		// posCellNotChange is 4, so cells 4 to 20 of page 2 are hidden. With 21 items,
		// posCellNotChange is 0 and the whole second page is blank.
		int posCellNotChange = CELL_COUNT_PER_PAGE - freeSpace;
		Transform lastPage = pagesTransform.GetChild(pageCount - 1);
		for (int restCell=posCellNotChange ; restCell < CELL_COUNT_PER_PAGE; restCell++)
		{
			Transform cellTransform = lastPage.GetChild(restCell);
			cellTransform.FindChild(CELL_ICON).GetComponent<UISprite>().enabled = false;
			cellTransform.FindChild(CELL_COUNT).GetComponent<UILabel>().enabled = false;
		}
		
		//显示当前页并复位页面位置
		SetCurPage(m_initShowPage);
		// Puts the pages back at x = 0 and keeps y and z.
		pagesTransform.localPosition = new Vector3(0,pagesTransform.localPosition.y,pagesTransform.localPosition.z);
		// Selects through ClickItem, which also fills the detail labels. With an empty bag, the
		// index check there fails and the selection is reset.
		ClickItem(ITEM_PRE + m_initShowCell, PAGE_PRE + m_initShowPage);
	}

	/// <summary>
	/// The 1-based page and cell to select after a redraw.
	/// </summary>
	int m_initShowPage;
	int m_initShowCell;
	/// <summary>
	/// 设置显示的物品信息
	/// </summary>
	/// <param name="cellIndex">显示叶片格子idx</param>
	/// <param name="cells">格子表</param>
	/// <param name="atlas">icon贴图</param>
	/// <param name="goodsIndex">选中的物品的idx</param>
	/// <param name="pagePos">选中的当前多少页</param>
	public void SetCellGoods( int cellIndex, Transform cells, UIAtlas atlas, int goodsIndex ,int pagePos)
	{
		
		Transform cellTransform = cells.GetChild(cellIndex);
		
		// The icon is enabled again here because it may have been hidden when this cell was blank
		// or emptied.
		UISprite icon = cellTransform.FindChild(CELL_ICON).GetComponent<UISprite>();
		icon.enabled = true;
		icon.atlas = atlas;
		
		GoodsInfo goods = (GoodsInfo)bagList[goodsIndex];
		// When this item matches the one last compounded, its cell and page, converted to 1-based
		// to match the object names, become the initial selection. Clearing m_oldMyToolId makes
		// only the first match count.
		if(goods.myToolId == m_oldMyToolId)
		{
			m_initShowCell = cellIndex + 1;
			m_initShowPage = pagePos + 1;
			m_oldMyToolId = 0;
		}
		// Static item data, looked up by toolIndexName, supplies the icon sprite name.
		Tools tolle = _System.dateBase.toolinfo[goods.toolIndexName];
		
		icon.spriteName = tolle.tu_name;
		icon.MakePixelPerfect();
		
		UILabel count = cellTransform.FindChild(CELL_COUNT).GetComponent<UILabel>();
		// The count label shows only for stacks above one.
		if (goods.count > 1)
		{
			count.enabled = true;
			count.text = string.Empty + goods.count;
		}
		else
		{
			count.enabled = false;
		}
	}

	/// <summary>
	/// 绘制页
	/// </summary>
	/// <returns>The page.</returns>
	/// <param name="pageGameObject">Page game object.</param>
	public Transform AddPage(GameObject pageGameObject)
	{
		// Names the clone Page_(pageCount+1) so it continues the numbering that ClickItem and
		// UpdateCellCount look up. It goes under pagesTransform at z -1, and pageCount is raised
		// here, not by callers.
		GameObject _go = Object.Instantiate(pageGameObject) as GameObject;
		_go.name = PAGE_PRE + (pageCount + 1);
		Transform trans = _go.transform;
		trans.parent = pagesTransform;
		trans.localScale = Vector3.one;
		trans.localPosition = new Vector3(0, 0, -1);
		pageCount++;
		return trans;
	}

	/// <summary>
	/// 从GoodsInfo中属性描述
	/// </summary>
	/// <param name="goods">Goods.</param>
	public void SetFormatDescription(GoodsInfo goods)
	{
		string name = string.Empty;
		string level = string.Empty;
		string attr = string.Empty;
		string description = string.Empty;
		string awakenlevel = string.Empty;


		Tools tools = _System.dateBase.toolinfo[goods.toolIndexName];
		// Colour tag chosen by quality, counted from 1: quality 1 uses GetCol()[0].
		string _color = _System.pubElemt.GetCol()[ 0 + (tools.quality-1)];
		
		ToolType type = (ToolType)goods.type;
		switch (type)
		{
		case ToolType.equitment:
				
			EquipInfo equipInfo = (EquipInfo)goods;
			
			name = _color + tools.fullName;
			strength_tx.enabled = true;
			level = "Lv"+(equipInfo.level)+" ";
			name +=" [000000]("+level+")";
			awakenlevel = "[FF5A00]"+equipInfo.awakenLevelDesc;
			// Each base attribute gets the localized base label, then is formatted per
			// ATTR_KEY_TYPE: 120 of type 0 shows +120, and 0.05 of type 1 shows +5.0%. The
			// [rrggbb] and [-] markers are label colour tags.
			foreach(KeyValuePair<string,double> pair in equipInfo.attrs)
			{
				string str = MutliLanguage.getEffectValueNameShrot(pair.Key);
				attr+="[c4730a]"+ MutliLanguage.GetText("bag_text_equipment_add_attr_basic");
				if (ATTR_KEY_TYPE[pair.Key] == 0)
				{
					attr=attr+"[000000] "+str+"[00aeef]+"+string.Format("{0:0}", pair.Value)+"[-]   ";
				}
				else if(ATTR_KEY_TYPE[pair.Key] == 1)
				{
					attr=attr+"[000000] "+str+"[00aeef]+"+string.Format("{0:0.0}%", pair.Value*100)+"[-]   ";
				}
			}
			
			// The fengmo count is always appended; the stone count appears only when at least one
			// stone is inlaid.
			attr += "[c4730a]" + MutliLanguage.GetText("bag_text_equipment_fengmo", "[000000]" + equipInfo.fengmo) + "   ";
			if (null != equipInfo.jewlList && equipInfo.jewlList.Count > 0)
			{
				attr += "[c4730a]" + MutliLanguage.GetText("bag_text_equipment_xiangqian_stone_count" ,"[000000]"+ equipInfo.jewlList.Count) + "   ";
			}
			attr += "[c4730a]" + MutliLanguage.GetText("bag_text_equipment_add_attr_external") + " ";
			// Extra attributes at zero or below are skipped, but their heading is added even when
			// nothing follows it.
			foreach(KeyValuePair<string,double> pair in equipInfo.externalValues)
			{	
				if(pair.Value>0)
				{
					 string str = MutliLanguage.getEffectValueNameShrot(pair.Key);
					
					if (ATTR_KEY_TYPE[pair.Key] == 0)
					{
						attr=attr+"[000000]"+str+"[00aeef]+"+string.Format("{0:0}", pair.Value)+"[-]   ";
					}
					else if(ATTR_KEY_TYPE[pair.Key] == 1)
					{
						attr=attr+"[000000]"+str+"[00aeef]+"+string.Format("{0:0.0}%", pair.Value*100)+"[-]   ";
					}
				}
			}
			description = tools.desc;
			break;
		// Non-equipment items put their description in the attribute label and leave the level,
		// awakening and description labels empty.
		default:
			name = _System.pubElemt.GetCol()[(tools.quality-1)] + tools.fullName;
			attr = tools.desc;
			break;
		}
		
		nameLabel.text = name;
		levelLabel.text = level;
		awakenlevelLabel.text = awakenlevel;
		attrLabel.text = attr;
		descLabel.text = description;


		// The use button's background, label and collider switch together, and the one-key
		// container follows the same state.
		if(goods.canUse ==true)
		{
			m_UseBtnBg.enabled = true;
			m_UseLabel.enabled = true;
			m_UseBtnCollider.enabled = true;
			
			UISystemManager.uiManager.set_enable(onekeygou,true,true);
			if(!onekey)
				onekeygou.FindChild("gou").GetComponent<UISprite>().enabled = false;
		}else
		{
			m_UseBtnBg.enabled = false;
			m_UseLabel.enabled = false;
			m_UseBtnCollider.enabled = false;
			
			UISystemManager.uiManager.set_enable(onekeygou,false,true);

		}

		m_compoundBtnCollider.enabled = goods.canCompound;
		m_compoundBtnBg.enabled = goods.canCompound;
		m_compoundBtnLabel.enabled = goods.canCompound;

		
	}
	/// <summary>
	/// Colours the text from the first plus sign onward: atk+5 becomes atk[00aeef]+5[-]. Null or
	/// empty input returns an empty string.
	/// </summary>
	private string sub_plus(string des)
	{
		if (des == string.Empty || des == null)
		{
			return string.Empty;
		}
		int pos = des.IndexOf("+");
		string result=des ;
		result = result.Insert(pos,"[00aeef]")+"[-]";
		return result;
	}
    //网络请求背包列表
	public static void GetBagList( ToolType type )
	{
		// Static, so the tab handlers and OnCompoundToolResponse can request a category without an
		// instance; it only sends Tool.getList with the category number.
		SFSObject parameter = new SFSObject();
		parameter.PutInt("type", (int)type);
		_System.netWorld.Sendqestion("Tool.getList", parameter);
	}
	/// <summary>
	/// 点击物品，更新数据，选择框UI指向物品
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="page">Page.</param>
	public void ClickItem(string name, string page)
	{
		// Recovers the 1-based cell and page numbers by stripping the item_ and Page_ prefixes
		// from the object names.
		int cell = System.Convert.ToInt32(name.Substring(ITEM_PRE.Length));
		int _page = System.Convert.ToInt32(page.Substring(PAGE_PRE.Length));

		// Inverse of the layout: item_3 on Page_2 gives (2-1)*21+3-1 = 23.
		int idxInBagList = (_page - 1) * CELL_COUNT_PER_PAGE + cell - 1;
		

		// Blank cells past the end of the list, and emptied entries with exist false, clear the
		// selection instead.
		if (idxInBagList < bagList.Count && ((BagManager.GoodsInfo)bagList[idxInBagList]).exist)
		{
			Transform pageTransform = pagesTransform.FindChild(PAGE_PRE + _page);
			if (pageTransform)
			{
				Transform cellTransform = pageTransform.FindChild(ITEM_PRE + cell);
				if (cellTransform)
				{
					// Moves the selection edge under the clicked cell at its centre.
					cellSelectedEdge.parent = cellTransform;
					cellSelectedEdge.localPosition = new Vector3(0, 0, 0);
					cellSelectedEdge.GetComponent<UISprite>().enabled = false;
					cellSelectedEdge.GetComponent<UISprite>().enabled = true;
					
					// Selling is enabled for any existing item, while use and compound depend on
					// the item's flags.
					sellBtnTransform.GetComponent<BoxCollider>().enabled = true;
					sellBtnTransform.FindChild("Background").GetComponent<UISprite>().enabled = true;
					SetFormatDescription((GoodsInfo)bagList[idxInBagList]);
					curSelected = idxInBagList;
				}
			}
		}
		else
		{
			ResetSelectedState();
		}
	}

	/// <summary>
	/// 根据UI存储的参数，触发GUI提示框
	/// </summary>
	public void ClickSell()
	{
		// Rejects a stale selection. The confirmation dialog is loaded from Resources and placed
		// under this panel at z -100 with unit scale.
		if(curSelected < 0 || curSelected >= bagList.Count) { ResetSelectedState(); return; }

		GameObject _dlgObj = Resources.Load("UI/Bag/SellConfirmDlg") as GameObject;
		GameObject _go = Object.Instantiate(_dlgObj) as GameObject;//在场上生成DLG
		_go.name = _dlgObj.name;
		Transform dlgTransform = _go.transform;
		dlgTransform.name = _dlgObj.name;
		dlgTransform.parent = transform;
		dlgTransform.localPosition = new Vector3(0, 0, -100);
		dlgTransform.localScale = Vector3.one;  
	}

    /// <summary>
    /// Sends a request to use one of the selected item and keeps its index in useSelect for
    /// OnDoneUse. ConfirmUseTool, the method named in OnDoneUse's confirmation box, calls this with
    /// true to add confirm.
    /// </summary>
    public void ClickUse(bool haveConfirm = false)
    {
        if (curSelected < 0 || curSelected >= bagList.Count) { ResetSelectedState(); return; }

        GoodsInfo info = ((GoodsInfo)bagList[curSelected]);
        SFSObject _obj = new SFSObject();
        Debug.Log(info.myToolId);
        _obj.PutInt("myToolId", info.myToolId);
        _obj.PutInt("useCount", 1);
        _obj.PutBool("oneKey",onekey);
		if(haveConfirm)
		{
			_obj.PutBool("confirm",haveConfirm);

		}
        useSelect = curSelected;

        _System.netWorld.Sendqestion("Tool.useTool", _obj);
    }

    /// <summary>
    /// 复位UI标记为未选中
    /// </summary>
	private void ResetSelectedState()
	{
		// Puts the selection edge back under the list, hidden, so it is no longer under a cell
		// that may be redrawn or destroyed.
		cellSelectedEdge.GetComponent<UISprite>().enabled = false;
		cellSelectedEdge.localPosition = Vector3.zero;
		cellSelectedEdge.parent = listTransform;

        strength_tx.enabled = false;
		levelLabel.text = string.Empty;
		nameLabel.text = string.Empty;
		attrLabel.text = string.Empty;
		descLabel.text = string.Empty;
		awakenlevelLabel.text = string.Empty;

		m_UseBtnBg.enabled = false;
		m_UseBtnCollider.enabled = false;
		m_UseLabel.enabled = false;

		m_compoundBtnBg.enabled = false;
		m_compoundBtnCollider.enabled = false;
		m_compoundBtnLabel.enabled = false;

		// Also hides the one-key container and marks nothing selected.
		UISystemManager.uiManager.set_enable(onekeygou,false,true);
		curSelected = -1;
	}

	/// <summary>
	/// 记录出售数量和出售的物品，结果在OnDoneSell中处理
	/// </summary>
	/// <param name="count">Count.</param>
	public void SetSellData( int count )
	{
		// Copies the selection now, so OnDoneSell still targets the same entry if curSelected
		// changes in between.
		sellCount = count;
		sellSelect = curSelected;
	}

	public void OnDoneSell()
	{
		// Subtracts the sold amount locally instead of reloading: 5 held and 2 sold leaves 3.
		// UpdateCellCount clears the cell only when the count reaches exactly 0.
		GoodsInfo info = ((GoodsInfo)bagList[sellSelect]);
		info.count -= sellCount;
		UpdateCellCount(sellSelect);
	}
    /// <summary>
    /// 使用物品的回调
    /// </summary>
    /// <param name="result"></param>
	public void OnDoneUse(ISFSObject result)
	{
		// A drugPrepTips reply leaves the count unchanged and opens a confirmation box that names
		// ConfirmUseTool.
		if(result.ContainsKey("drugPrepTips"))
		{
            Debug.Log("get drugPrepTips!!!");
			UIManager.ConfirmMessageBox(this.transform,result.GetUtfString("drugPrepTips"),"ConfirmUseTool",string.Empty);
		}
		else
		{
			GoodsInfo info = ((GoodsInfo)bagList[useSelect]);
			// A normal use removes one, or the whole stack when onekey is set, and then the cell
			// is updated in place.
			info.count--;
			if(onekey)
			{
				info.count =0;
			}
			UpdateCellCount(useSelect);
			
			// Any rndToolTips strings are shown as warnings, one by one.
			ISFSArray rndArr = result.GetSFSArray("rndToolTips");
			if(rndArr!=null){
				
				foreach(string item in rndArr)
				{
					UISystemManager.uiManager.Load_Tx_Warming(item,1);
				}
			}
		}
	}
	/// <summary>
	/// 使用后更新格子数量，不重新读取背包
	/// </summary>
	/// <param name="pos">Position.</param>
	private void UpdateCellCount( int pos )
	{
		// Converts an index to the 1-based names: index 23 gives Page_2 and item_3. The method
		// returns quietly if either object is missing.
		int _page = pos / CELL_COUNT_PER_PAGE + 1;
		int cell = pos % CELL_COUNT_PER_PAGE + 1;
		
		Transform _pageTransform = pagesTransform.FindChild(PAGE_PRE + _page);
		if (_pageTransform == null) return;
		Transform _cellTransform = _pageTransform.FindChild(ITEM_PRE + cell);
		if (_cellTransform == null) return;

		GoodsInfo info = (GoodsInfo)bagList[pos];
		// At zero the cell is hidden and exist is cleared, so ClickItem refuses it, while the
		// entry stays in bagList to keep later indices valid.
		if (info.count == 0)
		{
			_cellTransform.FindChild(CELL_ICON).GetComponent<UISprite>().enabled = false;
			_cellTransform.FindChild(CELL_COUNT).GetComponent<UILabel>().enabled = false;
			info.exist = false;
			ResetSelectedState();
		}
		else if (info.count == 1)
		{
			_cellTransform.FindChild(CELL_COUNT).GetComponent<UILabel>().enabled = false;
		}
		else
		{
			_cellTransform.FindChild(CELL_COUNT).GetComponent<UILabel>().text = string.Empty + info.count;	
		}
	}
	/// <summary>
	/// 设置当前页
	/// </summary>
	/// <param name="num">Number.</param>
	public void SetCurPage(int num){
		// Shows current/total, for example 1/3.
		pagenumLabel.text = num+"/"+pageCount;
	}
    /// <summary>
    /// 获得当前选择的物品信息
    /// </summary>
    /// <returns></returns>
	public GoodsInfo GetCurSelectInfo()
	{
        // Returns null when curSelected is -1 or past the end of the list.
        if (curSelected >= 0 && curSelected < bagList.Count)           
		    return (GoodsInfo)bagList[curSelected];
        else return null;
	}
    /// <summary>
    /// 点击子背包装备,到装备栏
    /// </summary>
	public void ClickTabEquipment()
	{
		// Each tab method only sends the list request for its category.
		GetBagList(ToolType.equitment);
	}
    /// <summary>
    /// 点击子背包材料,到材料栏
    /// </summary>
	public void ClickTabMaterial()
	{
		GetBagList(ToolType.material);
	}
    /// <summary>
    /// 点击子背包道具,到道具栏
    /// </summary>
	public void ClickProps()
	{
		GetBagList(ToolType.tool);
	}
    /// <summary>
    /// 子背包宝石
    /// </summary>
    public void ClickJewel() 
    {
        GetBagList(ToolType.jewel);
    }


	/// <summary>
	/// 获取合成请求的响应
	/// </summary>
	/// <param name="result">注册者的响应</param>
	public void OnGetCompoundInfoResponse(ISFSObject result)
	{
		// Creates the compound confirmation dialog under this panel and passes it the whole reply.
		Transform confirmTransform = UIManager.CreateAssestUnique("UI/Bag/CompoundConfirmDlg","",this.transform,GameLayer.UI);
		confirmTransform.GetComponent<CompoundConfirmDlg>().SetInfo(result);
	}

	/// <summary>
	/// 英雄合成，获取对英雄的描述
	/// </summary>
	/// <param name="result">Result.</param>
	public void Tool_getComppoundHeroCipe(ISFSObject result)
	{
		Transform trans = UIManager.CreateAssestUnique("UI/Activity/CompoundHeroP","",this.transform,GameLayer.UI);

		//设置数据
		bool isGodHero= result.GetBool("isGodHero");
		// heroName is an integer id. A regular hero's name comes from roleInfo; a god hero's comes
		// from heroSkill, and that case also retitles the panel.
		if(!isGodHero)
		{
			trans.FindChild("Target").FindChild("Name").GetComponent<UILabel>().text = (_System.pubElemt.GetQuali_Color(result.GetInt("quality")))+_System.dateBase.roleInfo[result.GetInt("heroName")].name;
		}else
		{
			trans.FindChild("Title").GetComponent<UILabel>().text = MutliLanguage.GetText("bag_text_combine_godHero_title");
			trans.FindChild("Target").FindChild("Label").GetComponent<UILabel>().text = MutliLanguage.GetText("bag_text_combine_godHero_hero_to_combine");
			Debug.Log(result.GetInt("heroName"));
			trans.FindChild("Target").FindChild("Name").GetComponent<UILabel>().text = _System.pubElemt.GetQuali_Color(result.GetInt("quality"))+_System.dateBase.heroSkill[result.GetInt("heroName")].heroname;
		}

		//设置材料信息
		trans.FindChild("Source").FindChild("Name").GetComponent<UILabel>().text =(result.GetInt("needCount"))+MutliLanguage.GetText("common_liangci_ge");
		trans.FindChild("OwnCount").FindChild("Name").GetComponent<UILabel>().text = result.GetInt("curCount")+MutliLanguage.GetText("common_liangci_ge");



	}

	/// <summary>
	/// 合成英雄的回调
	/// </summary>
	/// <param name="result">Result.</param>
	public void OnToolGetCompoundHeroInfoResponse(ISFSObject result)
	{
		// First closes any compound dialog and requests the current list again. It then shows a
		// success message, by heroId for regular heroes or by godHeroName passed as a template
		// parameter with the colour.
		OnCompoundToolResponse(result);
		bool isGodHero = result.GetBool("isGodHero");
		if(!isGodHero)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("bag_combine_hero_success", 
			                                                                _System.pubElemt.GetQuali_Color(result.GetInt("quality"))+_System.dateBase.roleInfo[result.GetInt("heroId")].name
			                                                                ),1);
		}else
		{
			 Dictionary<string,string> parameters = new Dictionary<string, string>();
			parameters.Add("color",_System.pubElemt.GetQuali_Color(result.GetInt("quality")));
			parameters.Add("heroName",result.GetUtfString("godHeroName"));
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("bag_combine_godhero_success",parameters ),1);
		}
	}
    /// <summary>
    /// 点击合成按钮，判断英雄和道具的合成，再分类处理
    /// </summary>
	public void ClickCompound()
	{
		// Rejects a stale selection. m_oldMyToolId is then set so the reloaded list selects this
		// item again.
		if(curSelected < 0 || curSelected >= bagList.Count) { ResetSelectedState(); return; }

		GoodsInfo info = ((GoodsInfo)bagList[curSelected]);
		Debug.Log(info.myToolId);
		SFSObject _obj = new SFSObject();
		_obj.PutInt("myToolId", info.myToolId);
		
		Debug.Log(info.myToolId);
		compoundSelect = curSelected;
		m_oldMyToolId = info.myToolId;
		// IsZq is checked before IsSp, and any other item goes to the generic compound-info
		// request.
		if(IsZq(info.toolIndexName))
		{
			Debug.Log(info.toolIndexName);
			_System.netWorld.Sendqestion("Tool.comppoundRelayMount",_obj);
		}else if( IsSp(info.toolIndexName) )
		{
			Debug.Log(info.toolIndexName);
			_System.netWorld.Sendqestion("Tool.getComppoundHeroCipe",_obj);
		}else{
			_System.netWorld.Sendqestion("Tool.getCompoundInfo",_obj);
		}
	}
    /// <summary>
    /// 点击合成按钮，关闭合成窗口，更新背包
    /// </summary>
    /// <param name="result"></param>
	public void OnCompoundToolResponse(ISFSObject result)
	{
		// Removes the confirmation dialog only if it is a direct child with that name. It then
		// requests the same category again so the list can be rebuilt with updated counts.
		Transform confirmTransform = transform.FindChild("CompoundConfirmDlg");
		if (confirmTransform != null)
		{
			Destroy(confirmTransform.gameObject);
		}

		//原位刷新tool
		switch(type){
		
		case ToolType.equitment:
			BagManager.GetBagList(ToolType.equitment);
			break;
		case ToolType.jewel: 
			BagManager.GetBagList(ToolType.jewel);
			break;
		case ToolType.material:
			BagManager.GetBagList(ToolType.material);
			break;
		case ToolType.tool:
			BagManager.GetBagList(ToolType.tool);
			break;
		}
		
	}
    /// <summary>
    /// 点击合成确定后调用合成物品
    /// </summary>
    /// <param name="count">Count.</param>
	public void ConfirmCompound(int count)
	{
		SFSObject _obj = new SFSObject();
		// Uses curSelected at confirm time, not compoundSelect, so the selection must still index
		// the intended entry.
		GoodsInfo info = ((GoodsInfo)bagList[curSelected]);
		_obj.PutInt("myToolId", info.myToolId);
		_obj.PutInt("count", count);
		
		_System.netWorld.Sendqestion("Tool.compoundTool",_obj);
	}
    /// <summary>
    /// 点击，合成英雄
    /// </summary>
	public void HeroCompound()
	{
		SFSObject _obj = new SFSObject();
		// Same requirement on curSelected; sends only the item id.
		GoodsInfo info = ((GoodsInfo)bagList[curSelected]);
		_obj.PutInt("myToolId", info.myToolId);
		_System.netWorld.Sendqestion("Tool.comppoundHeroCipe",_obj);
	}
	/// <summary>
	/// 判断道具是不是碎片
	/// </summary>
	/// <param name="toolindex">道具的名字</param>
	private bool IsSp(string toolindex)
	{
		// True only for the nine names listed; ClickCompound sends these to
		// Tool.getComppoundHeroCipe.
		switch(toolindex)
		{
		case "zhaoyunsp":
			return true;
		case "zhouyusp" :
			return true;
		case "guojiasp" :
			return true;
		case "zhugeliangsp" :
			return true;
		case "shenjiangsp" :
			return true;
		case "caocaosp":
			return true;
		case "liubeisp":
			return true;
		case "sunquansp":
			return true;
		case "simayisp":
			return true;
		default:
			return false;


		}

	}
    /// <summary>
    /// 判断是否为坐骑
    /// </summary>
    /// <param name="toolindex"></param>
    /// <returns></returns>
	private bool IsZq(string toolindex)
	{

		// True only for the two names listed; ClickCompound routes these to
		// Tool.comppoundRelayMount before the IsSp check.
		switch(toolindex)
		{
		case "binglangsuipian":
			return true;
		case "huolangsuipian":
			return true;
		default:
			return false;
		}


	}
	public void ConfirmUseTool()
	{
		// Sends the use again with confirm set.
		ClickUse(true);

	}
	/// <summary>
	/// When true, use requests carry oneKey=true and a successful use sets the local count to zero.
	/// </summary>
	public bool onekey=false;
}
