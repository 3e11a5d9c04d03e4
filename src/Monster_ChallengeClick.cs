/*
 * Handles clicks on beast challenge buttons by switching on the clicked GameObject's name.
 * Depending on the button, it sends a server request, forwards a choice to Monster_ChallengeStage
 * or Monster_ChallengeReward, or toggles the skip-battle tick. Those components are found at fixed
 * parent depths, so moving a button in the hierarchy breaks the lookup. Names not listed do
 * nothing.
 */
using UnityEngine;

public class Monster_ChallengeClick : MonoBehaviour {
	public string info;
	public int id;
	
	static System.Collections.Generic.Dictionary<string , int> te = new System.Collections.Generic.Dictionary<string, int>
	{
		{"Attack",1},
		{"HitPoint",2},
		{"Defense",3},
		{"Critrate",4},
		{"Hitrate",5},
		{"Dodgerate",6},
		{"Resistcrit",7},
		{"ReputationRate",9},
		{"Hurtadd",14},
		{"Health",18},
		{"Droprate",8},
		
		{"GoldenHit" , 10},
		{"ShieldHit" , 12}
	};
	
	public void OnClick(){
		switch (transform.name) {
		case "btn_go":
			_System.netWorld.SendQuestionScenceInfo("BeastQuest.startNewChallenge" , false , true);
			break;
		case "level1":
			SetChooseLevel(1);
			break;
		case "level2":
			SetChooseLevel(2);
			break;
		case "level3":
			SetChooseLevel(3);
			break;
		case "startBattle":
			startBattle();
			break;
		case "StartEff":
			transform.parent.GetComponent<Monster_ChallengeReward>().StartRewardEff();
			break;
		case "reward1":
			ChooseReward (0);
			break;
		case "reward2":
			ChooseReward (1);
			break;
		case "reward3":
			ChooseReward (2);
			break;
		case "reward4":
			ChooseReward (3);
			break;
		case "Rewardclose":
			_System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage" , true  , true);
			break;
		case "ConBtn":
			_System.netWorld.SendQuestionScenceInfo("BeastQuest.getMainData" , false , true);
			break;
		case "gou":
			Set_gou();
			break;
		case "close":
			//怪兽决斗关闭战斗界面，传无背景值
			Monster_ChallengeStage.monsterBattleBg = -1;
			_System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage" , true  , true);
			break;
		}
	}
	
	/// <summary>
	/// Level buttons must sit exactly three levels below the object that holds
	/// Monster_ChallengeStage.
	/// </summary>
	private void SetChooseLevel(int num){
		transform.parent.parent.parent.GetComponent<Monster_ChallengeStage> ().SetChooseLevel (num);
	}

	/// <summary>
	/// The start button must be a direct child of the stage component's object.
	/// </summary>
	private void startBattle(){
		transform.parent.GetComponent<Monster_ChallengeStage> ().StartBattle ();
	}

	private void FinishEff(){
		transform.parent.parent.GetComponent<Monster_ChallengeReward>().FinishEff();
	}

	/// <summary>
	/// Reward buttons reach Monster_ChallengeReward two levels up, while "StartEff" uses the direct
	/// parent.
	/// </summary>
	private void ChooseReward(int num){
		transform.parent.parent.GetComponent<Monster_ChallengeReward>().ChooseReward(num);
	}

	/// <summary>
	/// The tick sprite's visibility is the toggle state. The current SkipBatlle and the remembered
	/// chooseSkipType flip together, so the choice carries over to later stages.
	/// </summary>
	private void Set_gou(){
		UISprite gou = transform.GetComponent<UISprite> ();
		if (gou.enabled) {
			gou.enabled = false;
			Monster_ChallengeStage.SkipBatlle = false;
			Monster_ChallengeStage.chooseSkipType = false;
		}
		else
		{
			gou.enabled = true;
			Monster_ChallengeStage.SkipBatlle = true;
			Monster_ChallengeStage.chooseSkipType = true;
		}
	}
}
