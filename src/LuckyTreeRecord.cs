/*
 * Builds a vertical stack of text labels under the child named "list" by cloning one template
 * UILabel. SetRecord makes one row per string and SetLuckyTreeExplain makes a single row with a
 * localized description; each then passes the template to DestroyResources.
 */
using UnityEngine;

public class LuckyTreeRecord : MonoBehaviour {

	[SerializeField]
	private UILabel child;

	/// <summary>
	/// Looked up once, when the component instance is created, not each time SetLuckyTreeExplain
	/// runs.
	/// </summary>
	private string explain = MutliLanguage.GetText("lucky_tree_text_desc");

	public void SetRecord(string[] list)
	{
		// Returns without creating anything if the template label is not assigned.
		if(child == null)
		{
			Debug.LogError("LuckyTreeRecord/SetRecord/child is null");
			return;
		}
		Vector3 pos = child.transform.localPosition;
		for(int i=0;i<list.Length;i++)
		{
			GameObject clone = (GameObject)GameObject.Instantiate(child.gameObject); 
			clone.transform.parent = gameObject.transform.FindChild("list");
			clone.transform.localPosition = pos;
			// Each row sits 65 units below the previous one: the template at y, the next at y-65,
			// the third at y-130.
			pos.y-=65;
			clone.transform.localScale = new Vector3(31, 31, 1);
			clone.transform.GetComponent<UILabel>().text = list[i];
			// Clones are named by index, so names are "0", "1", and so on.
			clone.name = i.ToString();

		}
		UISystemManager.uiManager.DestroyResources(this.child.transform.gameObject);
	}

	public void SetLuckyTreeExplain()
	{
		GameObject clone = (GameObject)GameObject.Instantiate(child.gameObject); 
		clone.transform.parent = gameObject.transform.FindChild("list");
		// Placed at the template's position with no offset, because only one row is made.
		clone.transform.localPosition = child.transform.localPosition;
		clone.transform.localScale = new Vector3(31, 31, 1);
		clone.transform.GetComponent<UILabel>().text = explain;
		UISystemManager.uiManager.DestroyResources(this.child.transform.gameObject);
	}
}
