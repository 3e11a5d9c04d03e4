/*
 * Fills the result screen's labels once, when it starts, from the ResultData stored on the
 * manager. Legion and personal standings each show the top three names plus the player's own rank
 * and score. If no result has been stored yet, the labels keep their prefab text.
 */
using UnityEngine;

public class ArmywarResultUI : MonoBehaviour
{
    public UILabel m_labelArmyFirst;
    public UILabel m_labelArmySecond;
    public UILabel m_labelArmyThird;
    public UILabel m_labelArmyRank;
    public UILabel m_labelArmyScore;
    public UILabel m_labelPersonalFirst;
    public UILabel m_labelPersonalSecond;
    public UILabel m_labelPersonalThird;
    public UILabel m_labelPersonalyRank;
    public UILabel m_labelPersonalScore;
    // Use this for initialization
    void Start()
    {
        // Works only because HandleGetLegionWarResult sets the data before it creates this UI.
        ArmywarManager.ResultData data = UISystemManager.uiManager.armyWar.GetResultData();
        if (null != data)
        {
            m_labelArmyFirst.text = data.army.first;
            m_labelArmySecond.text = data.army.second;
            m_labelArmyThird.text = data.army.third;
            m_labelArmyRank.text = data.army.rank.ToString();
            m_labelArmyScore.text = data.army.score.ToString();

            m_labelPersonalFirst.text = data.me.first;
            m_labelPersonalSecond.text = data.me.second;
            m_labelPersonalThird.text = data.me.third;
            m_labelPersonalyRank.text = data.me.rank.ToString();
            m_labelPersonalScore.text = data.me.score.ToString();
        }
    }
}
