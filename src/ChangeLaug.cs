/*
 * Gathers the text of every non-empty UILabel under the first child whose mutliLanguage flag is
 * off, and stores each label with its original text. Each text is also appended to AllString with
 * a "~" after it. Setting match writes the pieces of AllString back into the labels in collection
 * order, and setting rematch restores the saved originals. Update polls these flags every frame,
 * in edit mode too.
 */
using UnityEngine;
using System.Collections;
using System;


[AddComponentMenu ("ChangeLaug")]
[ExecuteInEditMode()]
public class ChangeLaug : MonoBehaviour
{
	
	public  int arraylegth;
	/// <summary>
	/// Setting this true runs a fresh collection pass on the next Update.
	/// </summary>
	public  bool repositionNow = false;
	public  bool match =false;
	[SerializeField]
	private  Transform  tran;
	[SerializeField]
	private UILabel[] labels;
	[SerializeField]
	private string[] strings;
	/// <summary>
	/// StartNum is the next free slot in labels and strings, and the count of labels collected.
	/// </summary>
	public int StartNum=0;
	public bool rematch=false;
	public string  AllString = string.Empty;

	void Update()
	{
		
		// The first child found becomes the root of the walk, and a collection pass is queued
		// once.
		if (tran == null&&transform.childCount>0) {
			tran = transform.GetChild(0);
			repositionNow=true;		
		}
		
		if (repositionNow) {
			// These resets are needed because DEb appends to AllString and fills slots from
			// StartNum, so a repeated pass would otherwise add to stale data.
			AllString=string.Empty;
			StartNum=0;
			
			// arraylegth is the starting size; the arrays grow while collecting if more labels
			// are found.
			labels = new UILabel[arraylegth];
			strings=new string[arraylegth];
			
			match=false;
			repositionNow=false;
			// DEb never yields a value, so the whole walk finishes inside this call, before the
			// null check below.
			StartCoroutine(DEb(tran));
		}
		// Nothing to match while the arrays are missing, empty or not filled yet.
		if (labels==null||labels.Length==0||labels[0]==null) {
			match=false;
		}
		
		if (match) {
		    Match_Event();
		}
		if (rematch) {
		    ReMatch();
		}
	}

	/// <summary>
	/// DEb walks the tree depth first, visiting the node itself before its children, so labels end
	/// up ordered parent first and then by child index.
	/// </summary>
	IEnumerator DEb(Transform transf)
	{
		if (transf == null) {
			yield break;
		}
		if (transf.GetComponent<UILabel>()!=null) {
			UILabel label=transf.GetComponent<UILabel>();
			
			if (label.text!=string.Empty&&!label.mutliLanguage) {
				// When the arrays are full they grow one slot at a time. For example, with
				// arraylegth 0 and three labels, they are resized to lengths 1, 2 and 3.
				if (StartNum>=labels.Length) {
					Array.Resize(ref labels, StartNum+1);
					Array.Resize(ref strings, StartNum+1);
				}
				labels[StartNum]=label;
				strings[StartNum]=label.text;
				
				AllString=AllString+label.text+"~";
    			Debug.Log(StartNum+"~~~"+transf.GetComponent<UILabel>().text);
				StartNum++;
			
			}
		}
		
		int t_count = transf.GetChildCount ();
		if (t_count > 0) {
			for (int i=0; i<t_count; i++) {
                Transform temp_i = transf.GetChild(i);
				StartCoroutine(DEb(temp_i));
			}
		
		}
	}
	
	void Match_Event()
	{
		int wasd = 0;
		Debug.Log(AllString);
		while (AllString!=string.Empty) {
			int q = 0;
			// Example: AllString "ab~cd~" gives a=2, so label 0 gets "ab" and the first three
			// characters are removed, leaving "cd~". Then label 1 gets "cd" and the string is
			// empty.
			int a=AllString.IndexOf("~");
			Debug.Log(a);
			if (a==-1) {
				match=false;
				break;
			}
			labels[wasd].text=AllString.Substring(q,a);	
			wasd++;
			AllString=AllString.Remove(q,a+1);
			Debug.Log(AllString);
		
		}
		match=false;
			Debug.Log(strings.ToString());
	}
	/// <summary>
	/// ReMatch stops at the first empty slot, so only the labels collected in the last pass are
	/// restored.
	/// </summary>
	void ReMatch()
	{
		for (int i=0; i<labels.Length; i++) {
			if (labels[i]==null) {
				break;			
			}
			labels[i].text=strings[i];
		
		}
		rematch=false;
	}	

}
