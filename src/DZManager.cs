using UnityEngine;

/// <summary>
/// Cast confirmation (SBF/DZ_UI), opened by the cast button when the previewed cast has a cost:
/// shows that cost; "yes_dz" casts, "no_dz" goes to the campaign city the preview names (jump_id,
/// where the materials are found), "close_dz" closes.
/// </summary>
public class DZManager : MonoBehaviour
{
    /// <summary>
    /// City of the previewed cast's "jump"; -1 until a confirmation has opened.
    /// </summary>
    public static int jump_id = -1;

    [SerializeField]
    private UILabel cost;

    void Start()
    {
        ZZManager.ZZDate date = transform.parent.FindChild("ZZ_UI").GetComponent<ZZManager>().save_cailiao;
        jump_id = date.cailiao_id;
        cost.text = date.cost.ToString();
    }
}
