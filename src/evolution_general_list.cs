/*
 * Fills the hero list of the first evolution screen. Start requests "hero.getHeroList", and
 * SetList builds one row per hero from the template row copy under listp, then lets UIGrid
 * reposition the rows.
 */
using UnityEngine;
using System.Collections.Generic;


//進化第一界面武将列表脚本
public class Evolution_general_list : MonoBehaviour
{
	[SerializeField]
	private Transform listp ;
    [SerializeField]
	private Transform copy;


    void Start()
    {
        _System.netWorld.SendQuestionScenceInfo ("hero.getHeroList",false, true);
    }

	public void SetList (Dictionary<int,CHero> list)
    {
        Debug.Log("in"+ list.Count)  ;
        if (list.Count > 0)
        {
            // The first hero reuses the template itself. Each later hero gets a clone parented to
            // listp, with the template's position and unit scale, and the grid rearranges them.
            int ii = 0;
            Transform temp = copy;
            foreach (int key in list.Keys)
            {
                if (ii > 0)
                {

                    GameObject tempobj = Instantiate(copy.gameObject) as GameObject;
                    temp = tempobj.transform;
                    temp.parent = listp;
                    temp.localPosition = copy.localPosition;
                    temp.localScale = Vector3.one;
                }
                else
                {
                    UISystemManager.uiManager.set_enable(copy, true, true);
                }

                CHero info = list[key];

                // Key 0 is the player's own character: its head comes from the avatar id and its
                // name from the "hero_name_own" text. Other keys index roleInfo.
                if(key != 0)
                {
                    temp.FindChild("head").FindChild("general").GetComponent<UISprite>().spriteName =  _System.dateBase.roleInfo[key].headName;
                    temp.FindChild("name").GetComponent<UILabel>().text = _System.pubElemt.GetQuali_Color(info.quality) + info.name;
                }
                else
                {
                    temp.FindChild("head").FindChild("general").GetComponent<UISprite>().spriteName =  _System.pubElemt.GetHeadName(_System.gamedate.GetMainDate().avataId);
                    temp.FindChild("name").GetComponent<UILabel>().text = _System.pubElemt.GetQuali_Color(info.quality) + MutliLanguage.GetText("hero_name_own");
                }


				// Example: level 12 shows "Lv12". The "ChuZhan" mark shows only when inWar is
				// true.
				temp.FindChild("level").GetComponent<UILabel>().text = "Lv" + info.level;

				UISprite sprite = temp.FindChild("ChuZhan").GetComponent<UISprite>();

				temp.FindChild("xian").GetComponent<UISprite>().enabled = true;
				if (info.inWar == false)
				{
					sprite.enabled = false;
				}
				else
				{
       
					sprite.enabled = true;
				}

                // The row's click handler receives the hero key, quality and skill.
                HeroEvolutionClick heroclick = temp.GetComponent<HeroEvolutionClick>();
                heroclick.id = key;
                heroclick.SetQuality(info.quality);
				heroclick.SetSkillId(info.skill);
                ii++;
            }

            listp.GetComponent<UIGrid>().Reposition();
        }
        else
        {
            // An empty dictionary hides the template row.
            UISystemManager.uiManager.set_enable(copy, false, true);
        }
    }	
}
