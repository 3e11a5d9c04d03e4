/*
 * Fills this object with every prefab found under the Resources path at Start, and on a scene
 * click casts a ray from the main camera through the pointer and asks UISystemManager to load the
 * UI named after the hit object.
 */
using UnityEngine;

public class FixedObjects : MonoBehaviour
{
		public ClickScence clickScence;
		[SerializeField]
		string path;
		private const string gd1 = "GD1";
		private const string gd2 = "GD2";
		private const string gd3 = "GD3";
		private const string gd4 = "GD4";
		private const string gd5 = "GD5";
		private const string gd6 = "GD6";
		private const string gd7 = "GD7";
		private const string gd8 = "GD8";
		public int dis = 200;
		private int layerMask = -2;


		// Use this for initialization
		void Start ()
		{
				InitFixedObjects ();

		}


		public void InitFixedObjects ()
		{
				Object[] os = Resources.LoadAll (path);

				for (int i = 0; i < os.Length; i++) {
						GameObject o = Instantiate (os [i]) as GameObject;
						o.transform.parent = transform;
						// Reusing the asset name drops the "(Clone)" suffix that Instantiate adds.
						o.transform.name = os [i].name;



				}
		}


		void OnClickScence (string name)
		{

				Debug.Log ("---name--" + transform.name);

				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

				RaycastHit hit;
				if (Physics.Raycast (ray, out hit, dis)) {

						UISystemManager.uiManager.GetLoadUI (hit.transform.name);

				}

		}


}
