/*
 * Drives the formation screen by finding child objects whose names are held in string fields and
 * handing work to the `Buzhen_List`, `General_List` and `GenInfo` components on them.
 * `SetGeneraList` caches the owned heroes in `heroList`. `GetGenHave`, `SetChoosePos` and
 * `get_speed` all read that cache, so it must run before them. `SendMessage` reads each slot's
 * `RoleId` and sends the result to the server as "Palace.saveFormation".
 */
using UnityEngine;
using System.Collections.Generic;

public class BuZhenManager : MonoBehaviour {

	public enum ListType{
		genera,
		buzhen,
		plance
	}

	/// <summary>
	/// Name of the child holding `Buzhen_List`; `SetMaxWarCount`, `SetBuZhenList` and `SendMessage`
	/// look it up by this name.
	/// </summary>
	public string buzhen_generalList;

	public string general_list;

	public string general_info;

	public UILabel speed;

	public Transform drop_tran;

	public UILabel men_num;

	//已有英雄列表
	private Dictionary<int,CHero> heroList = new Dictionary<int, CHero>();

	/// <summary>
	/// 设置参战人数
	/// </summary>
	/// <param name="_maxWarCount">Max war count.</param>
	public void SetMaxWarCount(int _maxWarCount){
		Transform _getGrid=GetChild(buzhen_generalList);
		if(_getGrid==null){
			return ;
		}
		Buzhen_List _list=_getGrid.GetComponent<Buzhen_List>();
		_list.SetMaxWarCount(_maxWarCount);
	}

	/// <summary>
	/// 获取子对象
	/// </summary>
	/// <returns>The child.</returns>
	/// <param name="_name">Name.</param>
	public Transform GetChild(string _name)
	{
		// `FindChild` searches direct children only and returns null when none matches, which is
		// why callers test for null.
		return transform.FindChild (_name);
	}

	/// <summary>
	/// 设置布阵列表
	/// </summary>
	/// <param name="_pos">Position.</param>
	public void SetBuZhenList(int[] _pos)
	{
		Transform _getGrid=GetChild(buzhen_generalList);
		if(_getGrid==null){
			return ;
		}
		Buzhen_List _list=_getGrid.GetComponent<Buzhen_List>();
		_list.SetBuZhenList(_pos);
	}

    public void set_men_num(int num)
    {
        // The denominator is fixed at five, so three occupied slots show "3/5".
        men_num.text = num + "/5";
    }

    public void get_speed()
    {
        Transform _getGrid = transform.FindChild("buzhen_generalList");
        int t_speed = 0;
        int count = _getGrid.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform tran = _getGrid.GetChild(i);
            // An empty slot adds nothing to the team speed (a moved hero's old icon goes at the frame's end).
            if (tran.childCount < 1 || tran.GetComponent<BuZhenClick>().RoleId == -1)
                continue;
            // The first child of a slot is the head icon, and its name is the role id. It is
            // parsed back to find the hero in the list cached by `SetGeneraList`.
            CHero h= GetGenHave(System.Convert.ToInt32(tran.GetChild(0).name));
            // Team speed is the sum of `speed` plus `add_firstAttack`; heroes with (100, 10) and
            // (80, 0) give 190.
            t_speed += h.speed + h.add_firstAttack;
        }
        speed.text = MutliLanguage.GetText("palace_formation_label_team_firstattack",t_speed.ToString());
    }

	//设置武将列表
	public void SetGeneraList(Dictionary<int,CHero> _hero, int[] _pos){
        // The cache is stored before the grid check, so hero lookups still work when the list
        // child is missing.
        heroList = _hero;
		Transform _getGrid=GetChild(general_list);
		if(_getGrid==null){
			return ;
		}
		General_List _list=_getGrid.GetComponent<General_List>();
		_list.InitHaveRoleInfo(_hero,_pos);
		// The first entry's name is parsed as a hero id, so that hero's details show by default.
		SetChoosePos(_getGrid.GetChild(0).name);
    }

    public CHero GetGenHave(int _id)
    {
        // Matches on `hero.id` rather than on the dictionary key, and returns null when no hero
        // has that id.
        foreach (CHero hero in heroList.Values)
        {
            if (hero.id == _id)
            {
                return hero;
            }
        }
        return null;
    }

    /// <summary>
    /// 向服务器发送封装好的阵列数据
    /// </summary>
    public void SendMessage()
    {

		// The slot named i+1 fills index i, so the server gets `RoleId`s in slot order, with -1
		// where a slot is empty.
		int[] _roles=new int[9];
        Transform _grid = GetChild(buzhen_generalList);
        for (int i = 0; i < _grid.GetChildCount(); i++)
        {
            BuZhenClick click = _grid.FindChild((i + 1).ToString()).GetComponent<BuZhenClick>();
            _roles[i] = click.RoleId;
        }
		Sfs2X.Entities.Data.SFSObject obj=new Sfs2X.Entities.Data.SFSObject();
		obj.PutIntArray("Formation",_roles);
		_System.netWorld.Sendqestion("Palace.saveFormation",obj,false);
	}

	/// <summary>
	/// 设置选中信息位置
	/// </summary>
	public void SetChoosePos(string _id){
        // `Convert.ToInt32` throws on a non-numeric name; an id missing from `heroList` leaves the
        // info panel unchanged.
        int id = System.Convert.ToInt32(_id);
        if (!heroList.ContainsKey(id))
            return;
        Transform _getGrid = GetChild(general_info);
        if (_getGrid == null)
        {
            return;
        }
        GenInfo _list = _getGrid.GetComponent<GenInfo>();
        _list.SetGenInfo(heroList[id]);
    }


}
