/*
 * Shows one battle unit's name, skill, level, health and morale on a popup that removes itself two
 * seconds after it starts. SetComBatInfo clamps the health and morale values on the passed info
 * object itself before formatting the labels and scaling the two bars. It then picks the country
 * icon from a numeric code.
 */
using UnityEngine;
using System.Collections;

public class ComBat : MonoBehaviour {
    [SerializeField]
    private UILabel  name;
    [SerializeField]
    private UILabel skillName;
    [SerializeField]
    private UILabel level;
    [SerializeField]
    private UILabel t_blood;
    [SerializeField]
    private UILabel t_moral;
    [SerializeField]
    private UISlicedSprite blood ;
    [SerializeField]
    private UISlicedSprite moral;
    [SerializeField]
    private Vector3 bloodPos;
    [SerializeField]
    private Vector3 moralPos;
    [SerializeField]
    private UILabel skill_des;
    [SerializeField]
    private UISprite country;

    public void SetComBatInfo(CurrentBattleRoleInfo _info)
    {
        // The colour prefix comes from GetCol() indexed by quality - 1, so quality 1 uses entry 0
        // and quality must be at least 1.
        name.text = _System.pubElemt.GetCol()[_info.quality - 1] + _info.name;

        skillName.text = _info.skillName;

        skill_des.text = _info.skillDes;

        level.text = "LV" + _info.level.ToString();

        // Health is clamped into [0, mxBlood] so both the label and the bar fraction stay in
        // range.
        if (_info.curBlood > _info.mxBlood) _info.curBlood = _info.mxBlood;
        else if (_info.curBlood < 0) _info.curBlood = 0;
        string str = string.Empty;
        long mb = _info.mxBlood;
        // Large maximums are shown in whole millions by integer division: 2,500,000 becomes "2"
        // followed by the localized "mil_tip" text.
        if (mb > 999999)
        {
            str = mb / 1000000 + MutliLanguage.GetText("mil_tip");
        }
        else
            str = mb.ToString();
        t_blood.text = _info.curBlood + "/" + str;

        // Morale has a fixed ceiling of 150 and is shown without decimals.
        if (_info.curMorale > 150) _info.curMorale = 150;
        else if (_info.curMorale < 0) _info.curMorale = 0;
        t_moral.text = _info.curMorale.ToString("F0") + "/" + "150";

        // Each bar's x scale becomes its full width times the fill fraction. For example, 500 of
        // 1000 health gives half the stored x.
        bloodPos.x *= (float)_info.curBlood / _info.mxBlood;
        moralPos.x *= (float)_info.curMorale / 150;

        blood.transform.localScale = bloodPos;
        moral.transform.localScale = moralPos;

        switch (_info.country)
            {
                // Code 0 hides the icon and returns before the enable below. Codes 1 to 4 pick a
                // sprite. Any other code keeps the previous sprite but still shows it.
                case 0:
                    country.enabled = false;
                    return;
                case 1:
                    country.spriteName = "shu";
                    break;
                case 2:
                    country.spriteName = "wei";
                    break;
                case 3:
                    country.spriteName = "wu";
                    break;
                case 4:
                    country.spriteName = "zhong";
                    break;
            }
            country.enabled = true;

    }
    void Start()
    {
        StartCoroutine(DeleteItself());
    }

    IEnumerator DeleteItself()
    {
        yield return new WaitForSeconds(2f);
        Destroy(transform.gameObject);
    }
}
