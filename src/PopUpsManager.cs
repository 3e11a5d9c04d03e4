/*
 * Creates the UI/PopUps prefab under this object at unit scale and z -50, keeping a reference to
 * the latest instance. DeletePop destroys that instance, or does nothing when there is none.
 */
using UnityEngine;
public class PopUpsManager : MonoBehaviour {
	
	private GameObject pop;
	public Transform InstancePopUps()
	{
		GameObject popRes = Resources.Load("UI/PopUps") as GameObject;
		if(popRes == null)
		{
			Debug.LogError("load InstancePopUps UI is null");
			return null;
		}
		pop = Instantiate(popRes) as GameObject;
		pop.transform.parent = transform;
		pop.transform.localScale = Vector3.one;
		pop.transform.localPosition = new Vector3(0,0,-50);
		popRes = null;
		return pop.transform;
	}

	public void DeletePop()
	{
		if(pop == null)
			return ;
		Destroy(pop);
	}
}
