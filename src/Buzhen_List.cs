/*
 * Manages a nine-slot formation grid whose children are named "1" to "9". Each slot carries a
 * `BuZhenClick` with a `RoleId` (-1 when empty) and may hold one head-icon child named by role id.
 * Role 0 means the player's own avatar, taken from main data; any other id indexes `roleInfo`.
 * `SetBuZhenList(int[])` builds the icons, then `Set_num_show` sends occupied slot numbers to
 * `gdUI.show_num` and refreshes the count label through `getinwar`. The overloads and the replace
 * methods move or swap heads. `ReplaceList` and `PublicRe` leave the overwritten icon name in
 * `ReId` for `GetReplaceID`.
 */
using UnityEngine;

public class Buzhen_List : MonoBehaviour {
	
	public UIAtlas head;

	//布阵列表
	public int[] BuZhenPos;

	//参战人数
	private int WarCount;

	//可显示参战人数
	public int MaxWarCount;

	//置换位置ID
	private string ReId;

	/// <summary>
	/// 获取布阵数量
	/// </summary>
	/// <returns>The in war count.</returns>
	public int GetInWarCount(){
		return WarCount;
	}

	/// <summary>
	/// 设置布阵可布阵数量
	/// </summary>
	/// <param name="max">Max.</param>
	public void SetMaxWarCount(int _maxWarCount){
		MaxWarCount = _maxWarCount;
	}

	// Use this for initialization
	void Start () {
	
	}

	public int inwarcount;

	void getinwar()
	{
		int num = 0;
		// The loop count is fixed at nine, and each slot is found by its name "1" to "9".
		for (int i = 0; i < 9; i++) {
			Transform parent=transform.FindChild((i+1).ToString());
			BuZhenClick _list=parent.GetComponent<BuZhenClick>();
			if(_list.RoleId != -1)
			{
				num ++;
			}
		}
		inwarcount = num;
		// Pushes the count to the manager's label, such as "4/5".
		UISystemManager.uiManager.gdUI.get_buzhen().set_men_num (inwarcount);
	}

	/// <summary>
	/// 参战人数是否已满
	/// </summary>
	/// <returns><c>true</c> 已满 <c>false</c> 未满.</returns>
	public bool GetIsFull()
	{
		// `WarCount` is recounted on every call, so `GetInWarCount` returns the value from the
		// last `GetIsFull`. With `MaxWarCount` 5, four filled slots give false and five give true.
		WarCount = 0;
		for (int i = 0; i < 9; i++) {
			Transform parent=transform.FindChild((i+1).ToString());
			BuZhenClick _list=parent.GetComponent<BuZhenClick>();
			if(_list.RoleId != -1)
			{
				WarCount ++;
			}
		}
		if(WarCount >= MaxWarCount){
			return true;
		}
		return false;
	}

	/// <summary>
	/// 设置布阵列表
	/// </summary>
	/// <param name="_pos">Position.</param>
	public void SetBuZhenList(int[] _pos)
	{
		BuZhenPos=_pos;
		// `_pos[i]` goes to slot i+1, and `CreateRole` skips -1 entries.
		for (int i=0;i<_pos.Length;i++)
		{
			CreateRole(_pos[i],i);
		}
		Set_num_show();
	}

	public void Set_num_show()
	{
		// Collects occupied slot numbers in order and pads the rest with -1, so slots 2 and 5
		// filled give {2,5,-1,-1,-1}.
		int[] t_pos=new int[5];
		int j=0;
		for (int i=0;i<9;i++)
		{
            // Reads the child at index i, not by name, so the children's order must match their
            // names "1" to "9".
            int t_num=transform.GetChild(i).GetComponent<BuZhenClick>().RoleId;
			if(t_num!=-1)
			{
                t_pos[j] = i + 1;
				j++;
			}
		}
		if( j<5)
		{
			for(;j<5;j++)
			t_pos[j]=-1;
		}
		UISystemManager.uiManager.gdUI.show_num (t_pos);
		getinwar ();
	}
	
	/// <summary>
	/// 创建头像
	/// </summary>
	/// <param name="_RoleId">Role identifier.</param>
	private void CreateRole(int _RoleId,int _parent)
	{
		if(_RoleId==-1){
			return ;
		}
		int roleid = _RoleId;
		GameObject _heroGo=new GameObject();

		_heroGo.layer=8;
		UISprite _sprite=_heroGo.AddComponent<UISprite>();
		_sprite.atlas = head;
		// Role 0 takes the player's avatar head; any other id must exist in `roleInfo`.
		if(_RoleId==0)
		{
			CMainData Mdate=_System.gamedate.GetMainDate();
			_sprite.spriteName = _System.pubElemt.GetHeadName(Mdate.avataId);

			_heroGo.transform.parent=GetChild(_parent);
			_heroGo.transform.localPosition=new Vector3(0,0,-1);
            _heroGo.transform.localScale = new Vector3(85, 85, 1);
            // The icon's name is the role id string; `get_speed` and `GetReplaceID` read it back.
            _heroGo.name = _RoleId.ToString();
        }
		else
		{
			RoleInfo _role=_System.dateBase.roleInfo[roleid];
            _sprite.spriteName = _role.headName;
			
			_heroGo.transform.parent=GetChild(_parent);
			_heroGo.transform.localPosition=new Vector3(0,0,-1);
            _heroGo.transform.localScale = new Vector3(85, 85, 1);
            _heroGo.name = _role.id.ToString();
        }

		// The click state lives on the slot, not the icon. If the slot has no `BuZhenClick`, the
		// icon stays but no id is recorded.
		BuZhenClick _buclick=_heroGo.transform.parent.GetComponent<BuZhenClick>();
		if(_buclick==null){
			return ;
		}
		_buclick.SetListType(BuZhenManager.ListType.buzhen);
		_buclick.Tex=_heroGo.name;
		_buclick.RoleId=_RoleId;


	}

	/// <summary>
	/// 获取指定位置
	/// </summary>
	/// <returns>The child.</returns>
	/// <param name="_index">Index.</param>
	private Transform GetChild(int _index)
	{
		return transform.FindChild((_index+1).ToString());
	}

	/// <summary>
	/// 布阵列表上位置置换
	/// </summary>
	public void SetBuZhenList(int _pos,int _parent)
	{
		// Only creates the icon; `CreateRole` sets `RoleId`, but markers and count are not
		// refreshed here.
		CreateRole(_pos,_parent);
	}

	/// <summary>
	/// 上阵列表下阵，置换位置
	/// </summary>
	public void SetBuZhenList(int _stparent, int _pos, int _parent)
	{
		// Fills the destination first, then destroys the icon under `_stparent`, marks that slot
		// empty and recounts the markers.
		CreateRole(_pos, _parent);
		Transform child = GetChild(_stparent);
		UISystemManager.uiManager.DestroyResources(child.GetChild(0).gameObject);
        BuZhenClick _buclick = child.GetComponent<BuZhenClick>();
        _buclick.RoleId = -1;
        _buclick.Tex = "-1";
        Set_num_show();
	}

	/// <summary>
	/// 布阵头像直接置换
	/// </summary>
	/// <param name="_id">Identifier.</param>
	/// <param name="_parent">Parent.</param>
	public void ReplaceList(int _id,int _parent)
	{
		// Expects the slot to already have an icon. It rewrites that icon's sprite and name in
		// place rather than creating a new one.
		Transform _child=GetChild(_parent);
		
		Transform _newTran=_child.GetChild(0);
		UISprite _new=_newTran.GetComponent<UISprite>();
		_new.atlas = head;

        if (_id==0)
		{
			CMainData Mdate=_System.gamedate.GetMainDate();
            _new.spriteName = _System.pubElemt.GetHeadName(Mdate.avataId);
		}
		else
		{
			RoleInfo _role=_System.dateBase.roleInfo[_id];
            _new.spriteName = _role.headName;
		}
		ReId=_newTran.name;
		_newTran.name=_id.ToString();
		
		
		BuZhenClick _buclick=_child.GetComponent<BuZhenClick>();
		if(_buclick==null){
			return ;
		}
		_buclick.SetListType(BuZhenManager.ListType.buzhen);
		_buclick.Tex=_id.ToString();
		_buclick.RoleId=_id;

	
	}

	/// <summary>
	/// 获取置换原有ID
	/// </summary>
	public string GetReplaceID()
	{
		return ReId;
	}

	/// <summary>
	/// 位置交换
	/// </summary>
	/// <param name="_startID">Start I.</param>
	/// <param name="_startParent">Start parent.</param>
	/// <param name="_endId">End identifier.</param>
	/// <param name="_endParent">End parent.</param>
	public void TwoReplaceList(int _startID,int _startParent,int _endId,int _endParent)
	{
		// Each slot keeps its icon object and takes the id given for it; callers swap heads by
		// passing each side the other's id.
		Transform _stParent=GetChild(_startParent);
		Transform _startTran=_stParent.GetChild(0);
		UISprite _start=_startTran.GetComponent<UISprite>();

		PublicRe(_startID,_start,_startTran,_stParent);



		Transform _edDarent=GetChild(_endParent);
		Transform _endTran=_edDarent.GetChild(0);
		UISprite _end=_endTran.GetComponent<UISprite>();

		PublicRe(_endId,_end,_endTran,_edDarent);
	}

	/// <summary>
	/// 通用处理
	/// </summary>
	private void PublicRe(int _startID, UISprite u,Transform Stran_,Transform _Stran)
	{
		// Same per-slot rewrite as `ReplaceList`: sprite from the avatar or `roleInfo`, old name
		// into `ReId`, then the new id into name, `Tex` and `RoleId`.
		u.atlas=head;
		if(_startID==0)
		{
			CMainData Mdate=_System.gamedate.GetMainDate();
            u.spriteName = _System.pubElemt.GetHeadName(Mdate.avataId);
		}
		else
		{
			RoleInfo _role=_System.dateBase.roleInfo[_startID];
            u.spriteName = _role.headName;
		}
		ReId=Stran_.name;
		Stran_.name=_startID.ToString();
		
		BuZhenClick _buclick=_Stran.GetComponent<BuZhenClick>();
		if(_buclick==null){
			return ;
		}
		_buclick.SetListType(BuZhenManager.ListType.buzhen);
		_buclick.Tex=_startID.ToString();
		_buclick.RoleId=_startID;
	}

}
