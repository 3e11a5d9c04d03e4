/*
 * Closes the new-hero card, marks its hero as seen, then shows the next unseen hero.
 */
using UnityEngine;
using System.Collections.Generic;
public class Newhero_click : MonoBehaviour {
		#region 默认方法
		private static Dictionary<string,int> zf;
		void OnClick()
		{
				string id = this.transform.name;
				switch (id)
				{
				case "close":
						Destroy (this.transform.parent.parent.gameObject); 
					// Destroy only takes effect at the end of the frame, so the New_Hero component
					// can still be reached here.
					gameObject.transform.parent.parent.gameObject.GetComponent<New_Hero>().SetNoTips();
					New_Hero.ShowNextHero();
						break;
				}
		}
		#endregion
}
