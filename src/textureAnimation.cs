using UnityEngine;
using System.Collections;

/// <summary>
/// Blinks the sprite on this object (the attack marker of the campaign map): every interval it
/// switches between full and half alpha.
/// </summary>
public class textureAnimation : MonoBehaviour
{
	private UISprite sprite;
	private float interval;

	/// <summary>
	/// Starts, or restarts with a new interval, the blinking.
	/// </summary>
	public void SetPlayTexture(float _time)
	{
		sprite = GetComponent<UISprite>();
		interval = _time;
		StopAllCoroutines();
		StartCoroutine(Play());
	}

	IEnumerator Play()
	{
		while (sprite != null)
		{
			sprite.alpha = 1f;
			yield return new WaitForSeconds(interval);
			sprite.alpha = 0.5f;
			yield return new WaitForSeconds(interval);
		}
	}
}
