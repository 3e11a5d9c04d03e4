/*
 * Caches Unity resources by path: assets loaded from Resources are wrapped with a reference count,
 * and asset bundles are fetched with WWW from a local sdcard folder. GetLoadResult and Load create
 * entries in g_pathMapInternalRes. Reading res counts a use, and Unload releases one, removing the
 * entry when the count drops to zero. Bundles are kept per path in g_pathMapBundle and reused by
 * LoadAndInstGameObject, and DestroyResource empties the non-permanent maps. Access to the
 * internal resource map is guarded by locking the map itself.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class UpdateSystem : MonoBehaviour
{
	public class InternalRes
	{
		public string path;
		private UnityEngine.Object _res;
		/// <summary>
		/// Number of reads of res minus calls to DestoryRes; only the getter raises it, so a newly
		/// created entry starts at 0.
		/// </summary>
		public int reference;
		
		public InternalRes(string _path)
		{
			this.path = _path;
			this._res = Resources.Load(_path);
			this.reference = 0;
		}
		
		public UnityEngine.Object res
		{
			get
			{
				reference++;
				return _res;
			}
		}
		
		public void DestoryRes()
		{
			reference--;
			if(reference <= 0)
			{
				// Removes this entry from the shared map; Unload, the caller shown here, holds the
				// map's lock while this runs.
				UpdateSystem.g_pathMapInternalRes.Remove(path);
			}
		}
	}
	
	public class UpdateInfo
	{
		public string name;
		public string path;
		public string[] removeScrpits;
		public string[] addScripts;
	}

	public static Dictionary<string, UpdateInfo> g_pathMapInfo = new Dictionary<string, UpdateInfo>();
	public static Dictionary<string, AssetBundle> g_pathMapBundle = new Dictionary<string, AssetBundle>();
	public static Dictionary<string, UnityEngine.Object> g_pathMapObject = new Dictionary<string, UnityEngine.Object>();
	
	public static Dictionary<string, AssetBundle> g_pathMapBundlePermanent = new Dictionary<string, AssetBundle>();
	public static Dictionary<string, UnityEngine.Object> g_pathMapObjectPerment = new Dictionary<string, UnityEngine.Object>();
	
	public static Dictionary<string, InternalRes> g_pathMapInternalRes = new Dictionary<string, InternalRes>();
	
	public static Dictionary<string, bool> g_pathLock = new Dictionary<string, bool>();
	
	public static UnityEngine.Object GetLoadResult(string path)
	{
		lock (g_pathMapInternalRes)
		{
			if (!g_pathMapInternalRes.ContainsKey(path))
			{
				g_pathMapInternalRes[path] = new InternalRes(path);
			}
			// Goes through the counting getter, so each call needs a matching Unload before the
			// entry can be freed.
			return g_pathMapInternalRes[path].res;
		}
	}
	
	public static string GetRemotePath(string path)
	{
		// Leading slashes are trimmed so the join has a single separator: "/ui/a" becomes the
		// server plus "/ui/a".
		return SdkInit.g_updateServer + "/" + path.TrimStart(new char[]{'/'});
	}
	
	public static string GetAssetBundlePath(string path)
	{
		string fileName = string.Empty;
		string dir = string.Empty;
		if (path != null && path.LastIndexOf('/') != -1)
		{
			dir = path.Substring(0, path.LastIndexOf('/'));
			// The file name keeps its leading slash, which becomes the separator between dir and
			// name in the result.
			fileName = path.Substring(path.LastIndexOf('/'));
			
		}
		else
		{
			fileName = path;
			dir = string.Empty;
		}
		
		fileName = fileName.Replace(' ', '_');
		
		string retPath = string.Empty ;
		retPath = "file:///mnt/sdcard/selsaren/" + dir + fileName + ".unity3d";
		return retPath;
	}
	
	public static string GetFileSystemPath(string path)
	{
		string retPath = string.Empty;
		retPath = "/mnt/sdcard/selsaren/" + path;
		return retPath;
	}
	
	
	
	public static IEnumerator Load(string path, bool beDestory = true)
	{
		lock (g_pathMapInternalRes)
		{
			// Loads the asset up front without raising the reference count; nothing is awaited,
			// and the enumerator ends at once.
			if (!g_pathMapInternalRes.ContainsKey(path))
			{
				g_pathMapInternalRes[path] = new InternalRes(path);
			}
		}
		
		yield break;
	}
	
	public static IEnumerator LoadAndInstGameObject(string path, UnityEngine.Object intObj = null)
	{
		AssetBundle bundle = null;
		// A cached bundle is reused, so only the first call for a path waits on the download.
		if (g_pathMapBundle.ContainsKey(path))
		{
			bundle = g_pathMapBundle[path];
		}
		else
		{
			string loadPath = GetAssetBundlePath(path);
			Debug.Log(loadPath);
			
			WWW www = new WWW(loadPath);
			yield return www;
			bundle = www.assetBundle;
			g_pathMapBundle[path] = bundle;
		}
		
		GameObject resObj = bundle.mainAsset as GameObject;
		
		GameObject obj = GameObject.Instantiate(resObj) as GameObject;
		obj.name = resObj.name;
		obj.transform.localPosition = resObj.transform.localPosition;
		obj.transform.localScale = resObj.transform.localScale;
		if (intObj != null)
		{
			intObj = obj;
		}
	}
	
	public static void DestroyResource()
	{
		foreach(KeyValuePair<string, AssetBundle> kv in g_pathMapBundle)
		{
			Debug.Log("unload bundle " + kv.Key);
			// Unload(true) also frees the objects already loaded from the bundle.
			kv.Value.Unload(true);
			UnityEngine.Object.Destroy(kv.Value);
		}
		g_pathMapBundle.Clear();
		
		foreach(KeyValuePair<string, UnityEngine.Object> kv in g_pathMapObject)
		{
			if (kv.Value != null)
				UnityEngine.Object.DestroyImmediate(kv.Value, true);
		}
		g_pathMapObject.Clear();
		g_pathMapInternalRes.Clear();
		
		// Runs last so that assets left unreferenced by the clears above can be freed.
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Releases every resource loaded through this class (bundles, objects and the internal
	/// resource cache); the permanent maps are kept.
	/// </summary>
	public static void RecycleAll()
	{
		lock (g_pathMapInternalRes)
		{
			DestroyResource();
		}
	}
	
	public static void Unload(string path, bool mode=false)
	{
		lock (g_pathMapInternalRes)
		{
			if (g_pathMapInternalRes.ContainsKey(path))
			{
				g_pathMapInternalRes[path].DestoryRes();
			}
		}
	}
	
	public static bool  IsExternal(){
		
		return false;
	}
}
