/*
 * Shows a fading click marker: SetShowScenceEffect moves the sprite to the pointer and starts
 * PlayEffect, which every 0.1 s lowers alpha by 0.2 and shrinks the scale by 10%, rescheduling
 * itself until alpha reaches zero and then hides and resets the sprite.
 */
using UnityEngine;
using System.Collections;

public class ClickScenceEffect : MonoBehaviour
{
		private int XindexCount = 40;
		private int YindexCount = 50;
		private float apha = 1.0f;
		private Vector3 scale = Vector3.zero;
		public void SetShowScenceEffect ()
		{
				Vector3 pos = Input.mousePosition;

				int w = UISystemManager.Instance.GetComponent<UIComponentMoveManager> ().w;
				int h = UISystemManager.Instance.GetComponent<UIComponentMoveManager> ().h;


				pos.x -= Screen.width / 2f;
				// Maps pixels to UI units centred on the screen: on a 1280-wide screen with w 960,
				// mouse x 960 becomes (960-640)*0.75 = 240.
				pos.x *= ((float)w / Screen.width);
				pos.y -= Screen.height / 2f;
				pos.y *= ((float)h / Screen.height);

				transform.localPosition = pos;
				scale = transform.localScale;
				transform.GetComponent<UISprite> ().enabled = true;
				StartCoroutine (PlayEffect ());
		}


		IEnumerator PlayEffect ()
		{
				yield return new WaitForSeconds (0.1f);
				apha -= 0.2f;
				if (apha <= 0) {
						apha = 1.0f;
						transform.localScale = new Vector3 (225, 225, 0);
						GetComponent<UISprite> ().enabled = false;
						// The fade's end is also what clears ScenceManager.isTheResources.
						ScenceManager.isTheResources = false;
						yield break;
				}
				UISprite isp = GetComponent<UISprite> ();
				isp.color = new Color (isp.color.r, isp.color.g, isp.color.b, apha);

				scale = scale * 0.9f;
				transform.localScale = scale;

				StartCoroutine (PlayEffect ());

		}
}
