/*
 * Loads building prefabs through BeginnersguideManager, instantiates them as named children of
 * this object, and uses the same set of keys to unlock UI tools and flags. Start loads the three
 * starting buildings in turn and only then instantiates them. SetOpenBuild either stores the
 * server's key-to-string-list map and lets Create unlock just those keys, or lets CreateALL unlock
 * every known building and tool. isCreating is set on entry to SetOpenBuild and cleared at the end
 * of either coroutine. Both instantiate helpers skip a prefab whose name already exists as a
 * child.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using System;

public class BuildingManager : MonoBehaviour
{
	public bool isCreating;
	
	private string[] startBuilding;
	
	/// <summary>
	/// Keyed by the names in the server object, each holding that key's string array; a key already
	/// present keeps its first list.
	/// </summary>
	private Dictionary<string, ArrayList> BuildList;
	
	/// <summary>
	/// Create sorts keys by these lists: buildName keys become scene buildings, uiName keys go into
	/// Main_Info.strTool, obgjName keys only set flags, and a key in none of them is ignored.
	/// </summary>
	private ArrayList buildName;
	private ArrayList uiName;
	private ArrayList obgjName;

	public BuildingManager ()
	{
		startBuilding = new string[3];
		startBuilding [0] = "ground";
		startBuilding [1] = "tree";
		startBuilding [2] = "palace";
		
		BuildList = new Dictionary<string, ArrayList> ();
		
		ArrayList _list = new ArrayList ();
		_list.Add ("palace");
		_list.Add ("blacksmith");
		_list.Add ("challenge");
		_list.Add ("dungeons");
		_list.Add ("hero");
		_list.Add ("jade");
		_list.Add ("relay");
		_list.Add ("luckyTree");
		buildName = _list;	
		
		_list = new ArrayList ();
		_list.Add ("heroSoul");
		_list.Add ("bag");
		_list.Add ("chat");
		_list.Add ("friend");
		_list.Add ("legion");
		_list.Add ("mail");
		_list.Add ("treasure");
		uiName = _list;
		
		_list = new ArrayList ();
		
		_list.Add ("heroQuest");
		obgjName = _list;
	}

	IEnumerator Start ()
	{
		for (int i=0; i<startBuilding.Length; i++) {
			// Each load is awaited, so every loadList entry exists before the second loop reads
			// it.
			yield return StartCoroutine (BeginnersguideManager.Load ("Building/", startBuilding [i]));
		}
		for (int i=0; i<startBuilding.Length; i++) {
			string _name =startBuilding [i];
			InitationObject (BeginnersguideManager.loadList [_name]);
		}
	}
	
	private void InitationObject (GameObject _object)
	{
		if (_object == null) {
			return;
		}
		// Duplicate guard by name: a second call for "palace" finds the existing child and
		// returns.
		if (transform.FindChild (_object.name)) {
			return;
		}
		GameObject _obj =Instantiate (_object) as GameObject;
		_obj.transform.parent = transform;
		// Reparent first, then copy the prefab's local position and scale so placement is relative
		// to this object.
		_obj.transform.localPosition =_object.transform.localPosition;
		_obj.transform.localScale = _object.transform.localScale;
		_obj.name = _object.name;
	}
	
	private void InitationObjectEffect (GameObject _object)
	{
		if (_object == null) {
			return;
		}
		if (transform.FindChild (_object.name)) {
			return;
		}
		GameObject _obj =Instantiate (_object) as GameObject;
		_obj.transform.parent = transform;
		_obj.transform.localPosition =_object.transform.localPosition;
		_obj.transform.localScale = _object.transform.localScale;
		_obj.name = _object.name;
		
		// Same steps as InitationObject, plus the scale-in effect on the new child.
		CShowBuilding _effect_ = new CShowBuilding ();
		_effect_.showEffectScale (_obj);	
	}	

	public IEnumerator LoadBuilding (string _name)
	{
		yield return StartCoroutine (BeginnersguideManager.Load ("Building/", _name));
		// The scene effect runs as its own coroutine and is not awaited.
		StartCoroutine (ScenceManager.Instation.scenceEffect.LoadSingelEff (_name, true));
		InitationObjectEffect (BeginnersguideManager.loadList [_name]);		
		set_meshcol (_name);
	}

	public void set_meshcol (string name)
	{
		// Expects the child that InitationObjectEffect has just created under this name; the
		// off-then-on toggle re-enables its collider.
		MeshCollider _mesh_collider = transform.FindChild (name).GetComponent<MeshCollider> ();
		if (_mesh_collider != null) {
			_mesh_collider.enabled = false;
			_mesh_collider.enabled = true;
		}
	}

	IEnumerator LoadBuildingName (string _name)
	{
		yield return StartCoroutine (BeginnersguideManager.Load ("Building/", _name));
		InitationObject (BeginnersguideManager.loadList [_name]);
	}
	
	public void SetOpenBuild (ISFSObject _o, bool _isNewBird)
	{
		isCreating = true;
		if (_isNewBird) {
			// A null _o returns before any coroutine starts, so isCreating is not cleared on this
			// path.
			if (_o == null) {
				return;
			}
			foreach (string _key in _o.GetKeys()) {
				ArrayList _tempList = new ArrayList ();
	
				ISFSArray _tempArray = _o.GetSFSArray (_key);
				for (int i=0; i< _tempArray.Count; i++) {
	
					_tempList.Add (_tempArray.GetUtfString (i));
				}
				if (BuildList.ContainsKey (_key)) {
					continue;
				}
				BuildList.Add (_key, _tempList);
			}
			StartCoroutine (Create ());	
		} else {
			StartCoroutine (CreateALL ());
		}
	}
	
	IEnumerator Create ()
	{
			// Buildings load one at a time, each awaited before its effect and instance; UI keys
			// and flags are applied immediately.
			foreach (string key_ in BuildList.Keys) {
			if (buildName.Contains (key_)) {
				
					yield return StartCoroutine (BeginnersguideManager.Load ("Building/", key_));
					
					ScenceManager.Instation.scenceEffect.set_scence_eff (key_, true);
					InitationObject (BeginnersguideManager.loadList [key_]);
				
			} else if (uiName.Contains (key_)) {
				if (!Main_Info.strTool.Contains (key_)) {
					Main_Info.strTool.Add (key_);
				}
			} else if (obgjName.Contains (key_)) {
				if (key_ == "heroQuest") {
					Duplicate.hero_challenge_state = true;
				}
			}
		}
		// Refreshes the main UI only if it is already open under the UI manager.
		if (UISystemManager.uiManager.transform.FindChild ("Main_UI") != null) {
			UISystemManager.uiManager.mainInfo.SetShowMainUI ();
		}
		isCreating = false;
	}
	
	IEnumerator CreateALL ()
	{
		// Loads every buildName entry in order, then adds every uiName tool not already listed;
		// obgjName flags are not set on this path.
		for (int i=0; i< buildName.Count; i++) {
			string _name = buildName [i] as string;
			
			yield return StartCoroutine (BeginnersguideManager.Load ("Building/", _name));
			
			ScenceManager.Instation.scenceEffect.set_scence_eff (_name, true);
			InitationObject (BeginnersguideManager.loadList [_name]);
		}
		for (int i=0; i< uiName.Count; i++) {
			if (!Main_Info.strTool.Contains (uiName [i])) {
				Main_Info.strTool.Add (uiName [i]);
			}
		}
		isCreating = false;
	}	
}
