/*
 * Handles the close and go buttons of the new-equipment card. Both turn screen clicks back on and
 * destroy the card two levels above the button; go first shows a success notice.
 */
using UnityEngine;
using System.Collections.Generic;
public class Newequip_Click : MonoBehaviour {
		#region 默认方法
		private static Dictionary<string,int> ze;
		void OnClick()
		{
				string id = this.transform.name;
				switch (id)
				{
				case "close":
						UIManager.isClickScreen = true;
						Destroy (this.transform.parent.parent.gameObject); //Destroy这个是两个沿父物体 就是销毁2个父物体
						break;
				case "go":
			UIManager.isClickScreen = true;
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("equipscuess_tip") , 1);
						Destroy (this.transform.parent.parent.gameObject);
						break;
				}
		}
		#endregion
}
