/*
 * Handles the money-tree panel's buttons. Joining is blocked with a warning while the cooldown
 * runs or after the player has joined. The cooldown button offers a paid speed-up through a
 * confirmation tip, and closing refreshes legion info first.
 */
using UnityEngine;

public class WaveMoneyClick : MonoBehaviour {

	void OnClick () {
		switch (transform.name) {
		case "button":
			SetButton ();
			break;
		case "Close":
			SetClose ();
			break;
		case "effect":
			SetChoose ();
			break;
		} 
	}
	private void SetButton(){
		Transform trans = UISystemManager.uiManager.transform;
		int _time = transform.parent.parent.GetComponent<WaveMoney>().GetCoolLeaveTime();
		// There is nothing to speed up when no cooldown remains.
		if(_time <= 0){
			return ;
		}
		// The price follows whole hours left: under 1 hour costs 10, then 20, 30 and 40 up to 3
		// hours. For example, 5400 seconds is 1 hour and costs 20.
		int price = _time/3600;
		switch(price){
		case 0:
			price = 10;
			break;
		case 1:
			price = 20;
			break;
		case 2:
			price = 30;
			break;
		case 3:
			price = 40;
			break;
		}
		ShowTip st = trans.GetComponent<ShowTip>();
		string str = "你確定花費"+price.ToString()+"元寶來取消冷卻";
		ClickTip.tipType = TipType.message;
		ClickTip.message = "Legion.accelerateLegionMoneyTreeCooldownTime";
		st.InitTip(str,trans,eShowTipType.Two);
	}
	private void SetChoose() {
		WaveMoney wm = transform.parent.GetComponent<WaveMoney>();
		// Joining is refused while the cooldown runs, and also when this player is already among
		// the participants.
		if(wm.GetCoolLeaveTime() > 0){
			UISystemManager.uiManager.Load_Tx_Warming("軍團搖錢冷卻中",2);
			return;
		}
		if(wm.GetParticipateWaveMoney()){
			UISystemManager.uiManager.Load_Tx_Warming("你已參與了本次搖錢",2);
			return;
		}
		_System.netWorld.SendQuestionScenceInfo("Legion.joinMoneyTree",false,true);
	}
	private void SetClose(){
		_System.netWorld.SendQuestionScenceInfo("Legion.getMyLegionInfo",false,true);
		Destroy(transform.parent.gameObject);
	}
}
