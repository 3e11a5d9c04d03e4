/*
 * Animates the icon that flies from a talent row to its attribute icon after a point is added,
 * then notifies the panel. PlayAddPointEffect plays a sound, creates the PointAddEffect prefab
 * under the given parent, sets its path and sprite, and stores the receiver. Once move runs, the
 * tweens chain by name: a 2 to 1 shrink calls scale2 (1 to 1.5), which calls scale3 (1.5 to 1),
 * which calls end.
 */
using System.Collections;
using UnityEngine;

public class RideUIEffect : MonoBehaviour {
	[SerializeField]
	private UISprite sprite;
	
	public GameObject receiver;
	public string eventHandler;
	
	/// <summary>
	/// 
	/// </summary>
	/// <param name='tranParent'> background's transform</param>
	public static void PlayAddPointEffect(Transform tranParent, Vector3 from, Vector3 to, string spiteName,GameObject receiver = null,string eventHandler = ""){
        _System.music_manager.Play_effect(music_name.littlegood, 1, music_name.none);
		// Both points are converted into the parent's local space. The start is lowered by 60
		// units and set to z 0.
		Vector3 pos1 = tranParent.InverseTransformPoint(from);//local position
		pos1.y -= 60;
		pos1.z = 0;
		Vector3 pos2 = tranParent.InverseTransformPoint(to);
		GameObject pointAddEffect = Resources.Load("UI/SYNEVAN/PointAddEffect") as GameObject;
		GameObject effect = Instantiate(pointAddEffect) as GameObject;
		effect.transform.parent = tranParent;
		effect.transform.localPosition = pos1;
		effect.transform.localScale = pointAddEffect.transform.localScale;
		effect.GetComponent<TweenPosition>().from = pos1;
		effect.GetComponent<TweenPosition>().to = pos2;
		effect.GetComponent<TweenScale>().enabled = true;
		// Sets the serialized sprite on the new copy, so the prefab must carry a RideUIEffect.
		effect.GetComponent<RideUIEffect>().sprite.spriteName = spiteName;
		effect.GetComponent<RideUIEffect>().receiver = receiver;
		effect.GetComponent<RideUIEffect>().eventHandler = eventHandler;
	}
	
	public void move(){
		this.GetComponent<TweenPosition>().enabled = true;
		StartCoroutine(scale());
	}
	
	IEnumerator scale(){
		this.GetComponent<TweenScale>().from = new Vector3(2,2,1);
		this.GetComponent<TweenScale>().to = new Vector3(1,1,1);
		this.GetComponent<TweenScale>().eventReceiver = this.gameObject;
		this.GetComponent<TweenScale>().callWhenFinished = "scale2";
		this.GetComponent<TweenScale>().duration = 0.5f;
		this.GetComponent<TweenScale>().method = UITweener.Method.Linear;
		this.GetComponent<TweenScale>().factor = 0;
		this.GetComponent<TweenScale>().enabled = true;
		yield break;
	}
	
	public void scale2(){
		Debug.Log("scale2!!!");
		StartCoroutine(Scale2Routine());
	}
	
	private IEnumerator Scale2Routine(){
		this.GetComponent<TweenScale>().from = new Vector3(1,1,1);
		this.GetComponent<TweenScale>().to = new Vector3(1.5f,1.5f,1);
		this.GetComponent<TweenScale>().eventReceiver = this.gameObject;
		this.GetComponent<TweenScale>().callWhenFinished = "scale3";
		this.GetComponent<TweenScale>().duration = .2f;
		this.GetComponent<TweenScale>().method = UITweener.Method.BounceIn;
		this.GetComponent<TweenScale>().factor = 0;
		this.GetComponent<TweenScale>().enabled = true;
		yield break;
	}
	
	public void scale3(){
		StartCoroutine(Scale3Routine());
	}
	
	private IEnumerator Scale3Routine(){
		this.GetComponent<TweenScale>().from = new Vector3(1.5f,1.5f,1);
		this.GetComponent<TweenScale>().to = new Vector3(1f,1f,1);
		this.GetComponent<TweenScale>().factor = 0;
		this.GetComponent<TweenScale>().duration = .2f;
		this.GetComponent<TweenScale>().method = UITweener.Method.BounceOut;
		this.GetComponent<TweenScale>().callWhenFinished = "end";
		this.GetComponent<TweenScale>().enabled = true;
		yield break;
	}
	
	public void end(){
		if(receiver != null && eventHandler.Length > 0){
			// Sends no argument and ignores a missing handler. The effect object is destroyed in
			// every case.
			receiver.SendMessage(eventHandler,null,SendMessageOptions.DontRequireReceiver);//parameter1 need obj param but obj param is null
		}
		Destroy(this.gameObject);
	}
}
