using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Keeps the reward of the last battle report until the reward screen (BattleRewardManager) has
/// shown it. It sits on the battle child of BattlerManager.
/// </summary>
public class BattleReward : MonoBehaviour
{
	public class CReward
	{
		public string[] goodsindex;
		public int[] goodscount;
		public int score;
		public int exp;
		public long asset;
		public int reputation;
		public int jianghun;
		public string specialDesc = string.Empty;
		public string rewardTips = string.Empty;
	}

	CReward m_reward;
	/// <summary>
	/// The battle's result; 1 is a win.
	/// </summary>
	int m_result;

	/// <summary>
	/// Reads the "reward" object of a battle report; items, special text and tips are optional.
	/// </summary>
	public void SetBattleReward(ISFSObject _result, int r)
	{
		m_result = r;
		m_reward = new CReward();
		if (_result == null)
			return;
		if (_result.ContainsKey("goodsindex"))
		{
			m_reward.goodsindex = _result.GetUtfStringArray("goodsindex");
			m_reward.goodscount = _result.GetIntArray("goodscount");
		}
		m_reward.score = _result.GetInt("score");
		m_reward.exp = _result.GetInt("exp");
		m_reward.asset = _result.GetLong("asset");
		m_reward.reputation = _result.GetInt("reputation");
		m_reward.jianghun = _result.GetInt("jianghun");
		if (_result.ContainsKey("specialDesc"))
			m_reward.specialDesc = _result.GetUtfString("specialDesc");
		if (_result.ContainsKey("rewardTips"))
			m_reward.rewardTips = _result.GetUtfString("rewardTips");
	}

	public CReward GetCReward()
	{
		return m_reward;
	}

	public int GetResult()
	{
		return m_result;
	}

	public void SetCRewardNull()
	{
		m_reward = null;
	}
}
