/*
 * Fills the buff selection screen from a server reply: cleared level, total and remaining stars,
 * the purchasable buffs and the buffs already owned. Each purchasable buff goes into a slot named
 * dum1, dum2 and so on under choose_buff. That slot is then renamed dum and given id i+1, so its
 * Hero_ChallengeClick handles the purchase. less_star is public so that click can check the cost
 * against it. Owned buffs with a positive value fill the children of buff in order.
 */
using LitJson;
using UnityEngine;
using Sfs2X.Entities.Data;

public class Hero_ChallengeBuff : MonoBehaviour
{
    [SerializeField] private UILabel pass;
    [SerializeField]
    private UILabel star;
    [SerializeField]
    private UILabel leftstar;
    [SerializeField]
    private Transform choose_buff;
    [SerializeField]
    private Transform buff;
    public int less_star;

    public void Set_ui(ISFSObject result)
    {
        // The [00CC00] color tag is placed before the level number inside the text argument.
        pass.text = MutliLanguage.GetText("hero_quest_text_have_kill","[00CC00]" +result.GetInt("currentLevel"));
        star.text = result.GetInt("totalStar").ToString();
        less_star = result.GetInt("leftStar");
        leftstar.text = less_star.ToString();
        ISFSArray array=result.GetSFSArray("chooseBuffList");
        int count = array.Count;
  
       for (int i = 0; i < count; i++)
       {
           ISFSObject data=array.GetSFSObject(i);
           Transform dum = choose_buff.FindChild("dum" + (i + 1).ToString());
           // buffValue is a fraction, so 0.05 is shown as +5%.
           dum.FindChild("num").GetComponent<UILabel>().text ="+"+ data.GetFloat("buffValue")*100+"%";
           dum.FindChild("star").GetComponent<UILabel>().text = data.GetInt("cost").ToString();
           UISprite type=dum.FindChild("gu").FindChild("type").GetComponent<UISprite>();
           string typestr=data.GetUtfString("buffName");
           set_dum(type, typestr);
           dum.GetComponent<Hero_ChallengeClick>().id=i+1;
           // Renaming the slot to dum makes the click handler's name switch route it to buff
           // purchase.
           dum.name = "dum";
       }
        int num = 0;
        ISFSObject data1 = result.GetSFSObject("buffList");
        // num counts only positive entries, so zero-valued buffs leave no gap. buff needs a child
        // for every positive entry.
        foreach (string key in data1.GetKeys())
        {
            float vlue = data1.GetFloat(key);
            if (vlue > 0)
            {
                Transform dum = buff.GetChild(num);
                UILabel vluelb= dum.FindChild("vlue").GetComponent<UILabel>();
                UILabel atribility = dum.FindChild("atribility").GetComponent<UILabel>();
                UISprite type=dum.FindChild("icon").GetComponent<UISprite>();
                string keyVlue = MutliLanguage.getEffectValueNameShrot(key) + "+";
                atribility.text = keyVlue;
                // A key not listed here leaves the icon's previous sprite in place.
                switch (key)
                {
                    case "attack":
                        type.spriteName = "icon_atk";
                        break;
                        case "critRate":
                        type.spriteName = "icon_critrate";
                        break;
                        case "defense":
                        type.spriteName = "icon_def";
                        break;
                        case "hitRate":
                        type.spriteName = "icon_hitrare";
                        break;
                        case "hitPoint":
                        type.spriteName = "icon_life";
                        break;
                        case "dodgeRate":
                        type.spriteName = "icon_miss";
                        break;
                        case "hurtAdd":
                        type.spriteName = "icon_hurt";
                        break;
                }
                type.enabled = true;
                vluelb.text = vlue * 100 + "%";
                num++;
            }
        }
    }

    /// <summary>
    /// Maps a buff key to its sprite name; an unknown key yields an empty sprite name.
    /// MakePixelPerfect then resizes the sprite to its native size.
    /// </summary>
    void set_dum(UISprite u, string name)
    {
        string dumname = string.Empty;
        switch (name)
        {
            case "hitPoint":
                dumname = "life";
                break;
            case "attack":
                dumname = "atk";
                break;
            case "defense":
                dumname = "def";
                break;
            case "critRate":
                dumname = "critrate";
                break;
            case "dodgeRate":
                dumname = "miss";
                break;
            case "hitRate":
                dumname = "hitrare";
                break;
            case "hurtAdd":
                dumname = "hurt";
                break;

        }
        u.spriteName = dumname;
        u.enabled = true;
        u.MakePixelPerfect();

    }
}
