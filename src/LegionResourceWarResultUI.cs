/*
 * Fills the result screen's labels once, when the screen starts, from the ResultData the war
 * manager built. It shows the top three legions and players plus this player's legion and personal
 * rank and score.
 */
using UnityEngine;

public class LegionResourceWarResultUI : MonoBehaviour
{

    public UILabel              m_labelArmyFirst;               // 获得第一军团名字
    public UILabel              m_labelArmySecond;              // 获得第二军团名字
    public UILabel              m_labelArmyThird;               // 获得第三军团名字
    public UILabel              m_labelArmyRank;                // 获得自己军团排名
    public UILabel              m_labelArmyScore;               // 获得单个军团积分

    public UILabel              m_labelPersonalFirst;           // 获得第第一个人的名字
    public UILabel              m_labelPersonalSecond;          // 获得第第二个人的名字
    public UILabel              m_labelPersonalThird;           // 获得第第三个人的名字
    public UILabel              m_labelPersonalyRank;           // 获得个人军团排名
    public UILabel              m_labelPersonalScore;           // 获得个人积分

    // Use this for initialization
    void Start()
    {
        LegionResourceWarManager.ResultData     data    = UISystemManager.uiManager.legionResourceWar.GetResultData();
        // With no result received yet, the labels keep their prefab text; rank and score are ints,
        // so a rank of 0 shows as "0".
        if (data != null)
        {
            Debug.Log("army first " + data.army.first + ", me " + data.me.first);
            m_labelArmyFirst.text           = data.army.first;
            m_labelArmySecond.text          = data.army.second;
            m_labelArmyThird.text           = data.army.third;
            m_labelArmyRank.text            = data.army.rank.ToString();
            m_labelArmyScore.text           = data.army.score.ToString();
            m_labelPersonalFirst.text       = data.me.first;
            m_labelPersonalSecond.text      = data.me.second;
            m_labelPersonalThird.text       = data.me.third;
            m_labelPersonalyRank.text       = data.me.rank.ToString();
            m_labelPersonalScore.text       = data.me.score.ToString();
        }
    }
}
