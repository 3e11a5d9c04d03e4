/*
 * Releases battle graphics when this object is destroyed and balances a shared reference count:
 * Awake increments it under this component's name, and OnDestroy decrements it, calling
 * UpdateSystem.RecycleAll only when that call returns true. Teardown then resets the team's fight
 * status.
 */
using UnityEngine;
using EasyMotion2D;

public class BattleResourceRecycle : MonoBehaviour
{
	private Texture2D clearTexture;

	void Awake()
	{
		exchange_thread.reference_amount_increase("BattleResourceRecycle");
	}

	void OnDestroy()
	{
		debug.Log("battle resource recycle");
		Destroy(clearTexture);
		
		// Destroys the main texture of every sprite renderer found under the Player and Enemy
		// children.
		SpriteRenderer[] roleTrans = transform.FindChild("Player").GetComponentsInChildren<SpriteRenderer>();
		SpriteRenderer[] enemyTrans = transform.FindChild("Enemy").GetComponentsInChildren<SpriteRenderer>();

		foreach(SpriteRenderer roleTran in roleTrans)
		{
			Destroy(roleTran.material.mainTexture);
		}
		
		foreach(SpriteRenderer enemyTran in enemyTrans)
		{
			Destroy(enemyTran.material.mainTexture);
		}   
		
		debug.Log("battle resource recycle end");     

		if(exchange_thread.reference_amount_decrease(false))
            UpdateSystem.RecycleAll();

		UISystemManager.uiManager.myTeam.ResetTeamFightStatus();

		if(GameObject.Find("CreateRole") != null)
		{
			CreateRole.AniTest = false;
		}
	}

	[ContextMenu("ShowRecoverMemory")]
	public void ShowRecoverMemory()
	{
		UISystemManager.uiManager.myTeam.ResetTeamFightStatus();
	}
}
