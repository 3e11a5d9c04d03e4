/*
 * Shows a popup with a text line, an OK button and a second button called chance, set up through
 * InitInfo. In single mode, OK moves to x=0 and chance has its collider, button, sprite and label
 * disabled. In double mode, OK sits at x=105 and chance is enabled. A popup of scene type turns
 * screen clicks off. Pressing chance turns them back on, and either button asks PopUpsManager to
 * destroy the popup.
 */
using UnityEngine;
using System.Collections;

public class PopUps : MonoBehaviour {

	public enum EnType
	{
		doubleType,
		singleType
	}

	public enum EnScence
	{
		UI,
		Scenc
	}
	
	public enum ActionType
	{
		none,
		activityOpen,	       //活动开启
		activityClose	       //活动结束
	}

	private EnType type;
	private ActionType acType;
	[SerializeField]
	private Transform ok;
	[SerializeField]
	private Transform chance;
	[SerializeField]
	private UILabel strEx;
	[SerializeField]
	private string[] strExplain;

	private EnScence scenType = EnScence.Scenc;

	public void InitInfo(string okText, string chanceText, string strEx, EnType type, EnScence scType, ActionType acType)
	{
		this.strEx.text = strEx;
		this.type = type;
		scenType = scType;
		this.acType = acType;
		switch(type)
		{
		case EnType.singleType:
			ok.FindChild("Label").GetComponent<UILabel>().text = okText;
			ok.localPosition = new Vector3(0,-54f,-6f);
			// SetChanceState has no yield before its changes, so starting it applies them at once.
			StartCoroutine(SetChanceState(false));
			break;
		case EnType.doubleType:
			ok.FindChild("Label").GetComponent<UILabel>().text = okText;
			chance.FindChild("Label").GetComponent<UILabel>().text = chanceText;
			ok.localPosition = new Vector3(105,-54f,-6f);
			StartCoroutine(SetChanceState(true));
			break;
		}
		switch(scenType)
		{
		case EnScence.Scenc:
			UIManager.isClickScreen = false;
			break;
		}
	}

	void ClickOK()
	{
		ClickAction(true);
		UISystemManager.uiManager.GetComponent<PopUpsManager>().DeletePop();
	}

	void ClickChance()
	{
		ClickAction(false);
		UISystemManager.uiManager.GetComponent<PopUpsManager>().DeletePop();
	}

	void ClickAction(bool isSure)
	{
		if(!isSure)
		{
			switch(scenType)
			{
			case EnScence.Scenc:
				UIManager.isClickScreen = true;
				break;
			}
		}
		else
		{
			switch(acType)
			{
			case ActionType.activityOpen:
				break;
			case ActionType.activityClose:
				break;
			}
		}
	}

	IEnumerator SetChanceState(bool state)
	{
		chance.GetComponent<BoxCollider>().enabled = state;
		chance.GetComponent<UIImageButton>().enabled = state;
		chance.FindChild("Background").GetComponent<UISlicedSprite>().enabled = state;
		chance.FindChild("Label").GetComponent<UILabel>().enabled = state;
		yield break;
	}
}
