/*
 * Loads command entries from a CSV asset at Awake, indexes them by id and builds one button per
 * entry. The first entry reuses the copy template itself, and later entries are clones beside it
 * that each get their world text and des label. One extra clone named xingxiu is appended, which
 * SuperManClick matches by name. The grid under list's Panel child is then laid out.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


public class SuperManManager : MonoBehaviour {
		public TextAsset SuperManAsset;
		public SuperManInfo[] _SuperManInfo;
		public Dictionary<int,SuperManInfo> SuperManInfo = new Dictionary<int,SuperManInfo>();
		[SerializeField]
		private Transform list,copy;
		void Awake()
		{
			_SuperManInfo = CsvImporter.Parser<SuperManInfo>(SuperManAsset.bytes);
			Debug.Log(_SuperManInfo.Length);
			foreach(SuperManInfo data in _SuperManInfo)
			{
				// For a repeated id the dictionary keeps the first entry, though SetList still
				// shows every parsed row.
				if (this.SuperManInfo.ContainsKey (data.id)) 
				{
					continue;
				}
				
				this.SuperManInfo.Add(data.id,data);
			}

			SetList();
		}

		void SetList()
		{
			int length = _SuperManInfo.Length;
			Transform _tran = copy;
			for (int i = 0; i < length; i++) 
			{
				if(i != 0)
				{
					GameObject _copy1 = (GameObject)Instantiate(copy.gameObject);
					_tran = _copy1.transform;
					_tran.parent = copy.parent;
					// Clones take the template's position, and the grid's Reposition at the end
					// spreads them out.
					_tran.localPosition = copy.localPosition;
					_tran.localScale = copy.localScale;
				}
				_tran.GetComponent<SuperManClick>().world = _SuperManInfo[i].world;
				_tran.FindChild("name").GetComponent<UILabel>().text = _SuperManInfo[i].des;
			}

			GameObject _copy = (GameObject)Instantiate(copy.gameObject);
			_tran = _copy.transform;
			_tran.parent = copy.parent;
			_tran.localPosition = copy.localPosition;
			_tran.localScale = copy.localScale;
			_tran.FindChild("name").GetComponent<UILabel>().text = "開放星宿";
			_tran.name = "xingxiu";

			list.FindChild("Panel").GetComponent<UIGrid>().Reposition();
		}

		void Update()
		{

		}
}
