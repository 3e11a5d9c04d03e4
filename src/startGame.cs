/*
 * Loads asset bundles by name from a folder under Application.dataPath with WWW: Start caches the
 * guide textures one after another, and releasing A in Update instantiates the "about" building
 * under the BuildingManager with the show effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class startGame : MonoBehaviour{
	string[] buildingList ={
		"Scence","ground","tree","residence"
	};
	
	
	Dictionary<string,Texture> list=new Dictionary<string,Texture>();
	
	
	
	string[] uiList={
		"guideTexture0",
		"guideTexture1",
	};
	// Use this for initialization
	 IEnumerator Start () {
		
		
		for(int i=0;i<uiList.Length;i++)
		{
			yield return StartCoroutine(LoadUI(null,uiList[i]));
			
		}
		
		
	
	}
	IEnumerator LoadBuilding(Transform _parent,string _name)
	{
		// The two-argument form loads without the show effect.
		yield return StartCoroutine(LoadBuilding(_parent,_name,false));	
	}
	
	IEnumerator LoadBuilding(Transform _parent,string _name,bool _isPlayEffect)
	{
		
	
		
		string url = "file://" + Application.dataPath + "/BuildingManager/Building/"+_name+".unity3d";
	
		Debug.Log(url);
	
	WWW  ww=new WWW(url);
	
	
	yield return ww;
	
	GameObject o_=Instantiate(ww.assetBundle.mainAsset) as GameObject;
	
	o_.name=ww.assetBundle.mainAsset.name;
		o_.transform.parent=_parent;
		o_.layer=10;
		if(_isPlayEffect)
		{
			
			CShowBuilding effect_=new CShowBuilding();
			effect_.showEffectScale(o_);	
			
		}
	}
	void Play()
	{
			
			
		}
	
	
	
	IEnumerator LoadUI(Transform _parent,string _name)
	{
		
	
		
		string url = "file://" + Application.dataPath + "/BuildingManager/Building/"+_name+".unity3d";
	
		Debug.Log(url);
	
		WWW  ww=new WWW(url);
	
	
		yield return ww;
	
	
	
	// Only the first texture loaded for a name is kept.
	if(!list.ContainsKey(_name))
	{
		list.Add(_name,ww.assetBundle.mainAsset as Texture);
	}
	
	
		
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyUp (KeyCode.A)) {
			Debug.Log("LAY");
		
				StartCoroutine(LoadBuilding (ScenceManager.Building.transform, "about",true));
			

		}

	}

}
