/*
 * On start, reads the duplicate's score reward and, for each of the four reward types with an
 * amount above 0, enables the matching slot in `rewards` and writes the amount into its label.
 * Types with zero or negative amounts keep their prefab state. `rewards` needs at least four
 * entries.
 */
using UnityEngine;

public class Inner_full_reward : MonoBehaviour {

    [SerializeField]
    private Transform[] rewards;

	void Start () {
        //0 - assets,1 - jianghun,2 - gold ,3 -reputation
        UIManager ui = UISystemManager.uiManager;
        scoreReward value = ui.duplicate.score_reward;
        if (value.asset > 0) {
            Transform reward = rewards[0];
            ui.set_enable(reward, true, false);
            reward.FindChild("Label").GetComponent<UILabel>().text = value.asset.ToString();
        }

        if (value.jianghun > 0) {
            Transform reward = rewards[1];
            ui.set_enable(reward, true, false);
            reward.FindChild("Label").GetComponent<UILabel>().text = value.jianghun.ToString();
        }

        if (value.gold > 0) {
            Transform reward = rewards[2];
            ui.set_enable(reward, true, false);
            reward.FindChild("Label").GetComponent<UILabel>().text = value.gold.ToString();
        }

        if (value.reputation > 0) {
            Transform reward = rewards[3];
            ui.set_enable(reward, true, false);
            reward.FindChild("Label").GetComponent<UILabel>().text = value.reputation.ToString();
        }

	}

}
