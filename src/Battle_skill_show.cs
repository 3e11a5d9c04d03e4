/*
 * Shows a short skill cut-in: a portrait or boss texture on uit, a background chosen by quality on
 * black, and the skill name spread over the _name labels with their scale tweens. Each texture
 * that loads is recorded in _resList so that DestroyResource can unload it. The object destroys
 * itself three seconds after Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Battle_skill_show : MonoBehaviour
{
	
	public UITexture uit;
	public UITexture black;
	public UILabel[] _name;
	public bool _face; //True for left
	
	private List<Object> _resList = new List<Object>();
	
	public void find_texture(int id,bool type , int sex, int typeHero , int quality)
	{
		// The background is set before the portrait. With id 0 the path is sex followed by
		// typeHero, so sex 1 and typeHero 2 load General_show/12.
		SetBlack("skill"+quality);
		if(id == 0)
		{
			var _o = Resources.Load("General_show/"+ sex + typeHero);
			_resList.Add(_o);
			uit.material.mainTexture = _o as Texture;
		}
		else
		{
			// If roleInfo has no entry for id, the name stays empty.
			string res_name = string.Empty;
			
			if(_System.dateBase.roleInfo.ContainsKey(id) == true){
				RoleInfo roleinfo = _System.dateBase.roleInfo[id];
				res_name = roleinfo.headName;
			}
			if(_System.netWorld.GetDefendInfo().type == 2 || _System.netWorld.GetDefendInfo().type == 6 || _System.netWorld.GetDefendInfo().type == 7 )
			//pvp
			{
				// When type is false and the monster entry has a skillshow name, that texture is
				// used instead of the head portrait and the method returns.
				if(type == false && _System.dateBase.monster[id].skillshow != string.Empty)
				{
					res_name = _System.dateBase.monster[id].skillshow;
					var _o = Resources.Load("General_show/"+ res_name);
					Texture2D t = _o as Texture2D;
					if(t != null)
					{
						_resList.Add(_o);
						uit.material.mainTexture = t;
					}
					else
					{
						Debug.Log("General_show/" + res_name + "=null");
					}
					return ;
				}
			}
			
			for(int i=1;i<5;i++)
			{
				var _o = Resources.Load("General_show/"+ res_name);
				Texture2D t = _o as Texture2D;
				if(t != null)
				{
					_resList.Add(_o);
					uit.material.mainTexture = t;
				}
			}
		}
	}
	//技能出现
	public void set_skill_name(string name)
	{
		// With LanguageNomalType false, the whole name goes into _name[0], moved to x 673 and
		// pivoted right when _face is false. Otherwise each character gets its own label: two
		// letters use slots 5 and 6, three use 0, 4 and 3, and four use 0 to 3. Other lengths show
		// nothing. _name needs at least seven labels.
		if(_System.LanguageNomalType == false)
		{
			if(_face == false)
			{
				_name[0].transform.parent.localPosition=new Vector3(673,-46,0);
				_name[0].pivot = UIWidget.Pivot.Right;
			}
			_name[0].text = name;
			_name[0].GetComponent<TweenScale>().enabled = true;
			return ;
		}
		int count = name.Length;
		if(_face == false)
		{
			_name[0].transform.parent.localPosition=new Vector3(293,-46,0);
		}
		if (count == 2)
		{
			_name[5].text=name.Substring(0,1);
			_name[6].text=name.Substring(1,1);
			_name[5].GetComponent<TweenScale>().enabled = true;
			_name[6].GetComponent<TweenScale>().enabled = true;
		}
		if (count == 4)
		{
			for(int i = 0 ;i<4;i++)
			{
				_name[i].text=name.Substring(i,1);
				_name[i].GetComponent<TweenScale>().enabled = true;
			}
		}
		if (count == 3)
		{
			_name[0].text=name.Substring(0,1);
			_name[4].text=name.Substring(1,1);
			_name[3].text=name.Substring(2,1);
			_name[0].GetComponent<TweenScale>().enabled = true;
			_name[4].GetComponent<TweenScale>().enabled = true;
			_name[3].GetComponent<TweenScale>().enabled = true;
		}
	}
	public void Set_godskill_name(string name)
	{
		if(_System.LanguageNomalType == false)
		{
			_name[0].text = name;
			return ;
		}
		
		
		// One label per character, with no tween, so name can be no longer than _name.
		for(int i = 0 ;i<name.Length;i++)
		{
			_name[i].text=name.Substring(i,1);
		}
	}
	public void DestroyResource()
	{
		// Entries are set to null rather than removed, so the list count stays the same.
		for(int i = 0; i < _resList.Count ; i++)
		{
			Resources.UnloadAsset(_resList[i]);
			_resList[i] = null;
		}
	}
	public void SetPicture(string name)
	{
		var _o = Resources.Load("General_show/" + name);//boss图片
		Texture2D t = _o as Texture2D;
		if(t != null)
		{
			_resList.Add(_o);
			uit.material.mainTexture = t;
			// Resizes the widget to the texture's pixel size.
			uit.MakePixelPerfect ();
		}
	}
	public void SetBlack(string name)
	{
		var _o = Resources.Load("General_skill/" + name);
		Texture2D t = _o as Texture2D;
		if(t != null)
		{
			_resList.Add(_o);
		}
		// Assigned even when the load failed, which clears the background texture.
		black.material.mainTexture = t;	
	}
	void Awake()
	{
		// Starts the timer that destroys the object; its content must be set within three seconds.
		StartCoroutine(Destoryself());
	}
	private IEnumerator Destoryself()
	{
		yield return new WaitForSeconds (3);
		Destroy(transform.gameObject);
	}
}
