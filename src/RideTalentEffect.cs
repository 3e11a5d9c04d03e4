using UnityEngine;

/// <summary>
/// Level-up effect of the mount talent list: every talent row pops from 1.2 times its size back
/// to its own size.
/// </summary>
public class RideTalentEffect : MonoBehaviour
{
	[SerializeField]
	private float duration = 0.3f;
	private Vector3[] baseScale;

	public void Play()
	{
		if (baseScale == null || baseScale.Length != transform.childCount)
		{
			baseScale = new Vector3[transform.childCount];
			for (int i = 0; i < baseScale.Length; i++)
				baseScale[i] = transform.GetChild(i).localScale;
		}
		for (int i = 0; i < baseScale.Length; i++)
		{
			Transform row = transform.GetChild(i);
			TweenScale tween = row.GetComponent<TweenScale>();
			if (tween == null)
				tween = row.gameObject.AddComponent<TweenScale>();
			tween.from = baseScale[i] * 1.2f;
			tween.to = baseScale[i];
			tween.duration = duration;
			tween.style = UITweener.Style.Once;
			tween.Reset();
			tween.enabled = true;
		}
	}
}
