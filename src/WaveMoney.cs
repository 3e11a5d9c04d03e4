/*
 * Shows the legion money-tree panel: the participant slots with names and heads, the current and
 * maximum join counts, and a cooldown countdown. SetWaveMoney loads everything from one server
 * snapshot, after which the countdown ticks _time down once a second. When the countdown ends, or
 * when SetTime is called, the slots are hidden and the participation flag is cleared.
 * WaveMoneyClick reads the remaining time and that flag to gate joins and the speed-up offer.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WaveMoney : MonoBehaviour {
	[SerializeField] private List<Transform> list;
	[SerializeField] private UISprite effect;
	[SerializeField] private UILabel cur;
	[SerializeField] private UILabel max;
	[SerializeField] private UILabel time;
	[SerializeField] private Transform coolTime;
	private Transform onself;
	private int number;
	private int _time;
	/// <summary>
	/// Set when the current role appears among the participants; it is cleared only by SetTime or
	/// by the end of the countdown.
	/// </summary>
	private bool isParticipateWaveMoney;
	void Start () {
		onself = transform;
	}
	public void SetWaveMoney(CWaveMoney wave,bool _iseffect){
		SetListInfo(wave.info);
		SetCurCount(wave.joinMoneyTreeCount);
		SetMaxCount(wave.joinMoneyTreeMaxCount);
		_time = wave.cooldownLeaveTime;
		// Each call with a positive cooldown stops any running countdown chain and starts a new
		// one, so only one chain decrements the shared _time.
		if(_time > 0){
			SetCoolTimeButton(true);
			StopAllCoroutines();
			StartCoroutine(SetTimeIE(_time));
		}else{
			SetCoolTimeButton(false);
		}
		if(_iseffect){
			number = 0;
			UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_yq", 0, 0);
		}
	}
	public int GetCoolLeaveTime(){
		return _time;
	}
	public bool GetParticipateWaveMoney(){
		return isParticipateWaveMoney;
	}
	private void SetCurCount(int _cur){
		cur.text = _cur.ToString();
	}
	private void SetMaxCount(int _max){
		max.text = "/" + _max.ToString();
	}
	public void SetTime(){
		_time = 0;
		reset_list();
		isParticipateWaveMoney = false;
	}
	private void SetListInfo(List<WaveMoneyHeroInfo> _list){
		int myId = _System.gamedate.GetMainDate().userRoleId;
		for(int i = _list.Count,j = 0;j < i;j++){
			// When more participants arrive than there are slots, the method returns on the first
			// pass and fills none of them.
			if(i > list.Count){
				return;
			}
			Transform sj = list[j];
			UILabel sjName = sj.FindChild("name").GetComponent<UILabel>();
			UISprite sjSp = sj.FindChild("head").GetComponent<UISprite>();
			sjName.enabled = true;
			sjSp.enabled = true;
			// Each name is prefixed with a colour tag for the label.
			sjName.text = "[C4730A]"+_list[j].userRoleName;
			sjSp.spriteName = _System.pubElemt.GetHeadName(Convert.ToInt32(_list[j].avataId));
			if(myId == _list[j].userRoleId){
				isParticipateWaveMoney = true;
			}
		}
	}
	private void reset_list(){
		for(int i = list.Count,j = 0;j < i;j++){
			Transform sj = list[j];
			UILabel sjName = sj.FindChild("name").GetComponent<UILabel>();
			UISprite sjSp = sj.FindChild("head").GetComponent<UISprite>();
			sjName.enabled = false;
			sjSp.enabled = false;
		}
	}
	private IEnumerator SetTimeIE(int _coolTime){
		yield return new WaitForSeconds(1);
		// Waits before drawing, then decrements. The time is not zero-padded, so 3661 shows as
		// 1:1:1.
		time.text = (_time/3600).ToString() +":"+ (_time%3600/60).ToString() + ":" + (_time%60).ToString();
		_time--;
		if(_time > 0){
			// At zero, the countdown clears its label, hides the cooldown button, empties the
			// slots and allows joining again.
			StartCoroutine(SetTimeIE(_time));
		}else{
			time.text = string.Empty;
			SetCoolTimeButton(false);
			reset_list();
			isParticipateWaveMoney = false;
		}
	}
	private void SetCoolTimeButton(bool isShow){
		UISystemManager.uiManager.set_enable(coolTime,isShow,false);
	}
}
