/*
 * Spawns drop items for the lucky tree: each coroutine clones prefabs into m_parent at m_initPos
 * every 0.5 s and calls DropdownMove.AddForce, which reads the launch ranges back from this
 * component. Setting m_make runs the plain version once; the showList version picks prefabs by
 * toolIndexName through the map built in Start and switches LuckyTreeScence to PlayState and then
 * back to startState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GenerateDropDown : MonoBehaviour
{

		 
		[SerializeField]
		bool m_make;
		public int m_force;
		public GameObject[] m_res;
		public string[] m_resName;
		public GameObject m_parent;
		public Vector3 m_direction = Vector3.up;
		public Vector3 m_rangeBegin = new Vector3 (-1, 1, -1);
		public Vector3 m_rangeEnd = new Vector3 (-1, 1, 1);
		public int m_rangeForceBegin = 350;
		public int m_rangeForceEnd = 700;
		public Vector3 m_initPos = new Vector3 (12, 4, 0);
		public int m_times = 10;
		public int seed = 1;

		private Dictionary<string,GameObject> m_nameMapObj = new Dictionary<string, GameObject> ();


		// Use this for initialization
		void Start ()
		{
				// Pairs names with prefabs up to the shorter array; a repeated name keeps its last
				// prefab.
				for (int i = 0; i<m_resName.Length && i < m_res.Length; i++) {
						m_nameMapObj [m_resName [i]] = m_res [i];
				}
		}
		
		// Update is called once per frame
		void  Update ()
		{
				if (m_make) {
						StartCoroutine (GenerateRoutine ());
						m_make = false;
				}
		}
		
		IEnumerator GenerateRoutine ()
		{
				if (m_res == null || m_res.Length == 0) {
						yield break;
				}
				for (int i=0; i<m_times; i++) {
			
						// Cycles through m_res: with 3 prefabs and m_times 10 the order is
						// 0,1,2,0,1,2,0,1,2,0.
						GameObject o = Instantiate (m_res [i % m_res.Length]) as GameObject;
						o.transform.parent = m_parent.transform;
						o.transform.localScale = Vector3.one;
						o.transform.localPosition = m_initPos;
						o.GetComponent<DropdownMove> ().AddForce ();
						yield return new WaitForSeconds (0.5f);
				}
		}
		
		public IEnumerator GenerateRoutine (dropDownItem[] showList)
		{
				if (m_res == null || m_res.Length == 0) {
						yield break;
				}
				GetComponent<LuckyTreeScence> ().LuckyTreePlay (LuckyTreeStateType.PlayState);
				_System.scence.scenceEffect.PlayLuckyTreeEffect ();
				for (int i=0; i<m_times; i++) {
						// showList needs at least m_times entries; the index is not checked
						// against its length.
						dropDownItem item = showList [i];
						if (m_nameMapObj.ContainsKey (item.toolIndexName)) {
				
								GameObject o = Instantiate (m_nameMapObj [item.toolIndexName]) as GameObject;
								o.GetComponent<DropDownItemAttribute> ().item.indexName= item.toolIndexName;
								o.GetComponent<DropDownItemAttribute> ().item.count= item.count;
								o.name="item";
								o.transform.parent = m_parent.transform;
								o.transform.localScale = Vector3.one;
								o.transform.localPosition = m_initPos;
								o.GetComponent<DropdownMove> ().AddForce ();
								yield return new WaitForSeconds (0.5f);
						} else {
								// An unknown name skips the 0.5 s wait, so the next item follows
								// at once.
								Debug.Log ("have no resource of " + showList [i]);
						}
				}
				GetComponent<LuckyTreeScence> ().LuckyTreePlay (LuckyTreeStateType.startState);
		}
		
}
