/*
 * Two panel components fill UI elements from game data. ZhenJI copies each levy request's id,
 * ration and wait time onto slot transforms assigned in the Inspector, and names each slot by its
 * id. duplicateBGInfo caches its own transform in Awake and then looks up named children under its
 * "Panel" child. Its SetInfoComIn starts a texture animation on one child and then fills the
 * stronghold list on another.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
public class ZhenJI : MonoBehaviour 
{
	[SerializeField]
	private Transform[] N;

	public void SetZhengJiInfo(Duplicate.CLevyRequest[] _lrInfo)
	{
		// If there are more requests than slots, nothing is filled. With fewer requests, the extra
		// slots keep whatever they showed before.
		if(_lrInfo.Length <= N.Length)
		{
			for(int i = 0 ; i < _lrInfo.Length ; i++)
			{
				// The slot's name becomes the request id, the same name-to-integer convention that
				// zhengjiClick parses when sending a levy request.
				N[i].name = _lrInfo[i].id.ToString();
				N[i].FindChild ("Num").GetComponent<UILabel>().text = _lrInfo[i].ration.ToString();
				N[i].FindChild("Time").GetComponent<UILabel>().text = _lrInfo[i].waittime.ToString();
			}
		}
	}
}

public class duplicateBGInfo : MonoBehaviour
{
	/// <summary>
	/// This is set in Awake, and GetChild depends on it, so the public setters only work after
	/// Awake has run.
	/// </summary>
	private Transform onself;

	[SerializeField]
	private string atk;

	[SerializeField]
	private string list;
	
	/// <summary>
	/// atk and list are child names set in the Inspector, and both are looked up under the "Panel"
	/// child.
	/// </summary>
	private Transform GetChild(string _childName)
	{
		return onself.FindChild("Panel").FindChild(_childName);
	}
	
	private void SetTextureAnimation(float _time)
	{
		Transform Atk = GetChild (atk);
		if(Atk == null)
		{
			Debug.LogError("duplicateBGInfo/SetTextureAnimation()/_atk is null");
			return;
		}

		textureAnimation Tx = null;
		// An existing textureAnimation is reused, so repeated calls do not add a second component.
		if(Atk.GetComponent<textureAnimation>() == null)
		{
			Tx = Atk.gameObject.AddComponent<textureAnimation>();
		}
		else
		{
			Tx = Atk.GetComponent<textureAnimation>();
		}
		Tx.SetPlayTexture(_time);
	}

	public void SetAtkTexturePos(Vector3 _pos)
	{
		Transform Atk = GetChild (atk);
		if(Atk == null)
		{
			Debug.LogError("duplicateBGInfo/SetAtkTexturePos()/_atk is null");
			return;
		}
		Atk.GetComponent<UISprite>().enabled = true;
		Vector3 pos = _pos;
		// The marker is placed 32 units above the given position with z forced to -1; for example,
		// (100, 50, 0) becomes (100, 82, -1).
		pos.y += 32;
		pos.z = -1;
		Atk.localPosition = pos;
	}

	private void SetListChengChi(int[] _status, int[] _dungenons, int _curfight, Dictionary<int, string> masterMap)
	{
		Transform List = GetChild (list);
		if(List == null)
		{
			Debug.LogError("duplicateBGInfo/SetListChengChi()/_atk is null");
			return;
		}	
		
		DuplicateChengList DCL = List.GetComponent<DuplicateChengList>();
		DCL.InitChengList(_status, _dungenons, _curfight , masterMap);
	}

	/// <summary>
	/// The animation is started before the list is filled.
	/// </summary>
	public void SetInfoComIn(float _time, int[] _status, int[] _dungenons, int _curfight, Dictionary<int, string> masterMap)
	{
		SetTextureAnimation (_time);
		SetListChengChi(_status , _dungenons,_curfight , masterMap);
	}

	void Awake()
	{
		onself = transform;
	}
}
