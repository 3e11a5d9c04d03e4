/*
 * Fills the popup card for a newly gained equipment item from a SmartFoxServer object. Set_Info
 * copies the item fields into a CitemInfo and has get_eqment_info fill every stat through
 * getnum_percent. It then paints the name in its quality colour, takes the icon from the tool
 * table and picks one stat line by subtype through get_bb_equip_type. Start blocks screen clicks
 * while the card is open, and Newequip_Click turns them back on when it destroys the card.
 */
using UnityEngine;


public class NewEquipment : MonoBehaviour
{
 #region 属性
		[SerializeField]
		private UISprite icon;
        [SerializeField]
        private UILabel name;
        [SerializeField]
        private UILabel value;
		#endregion

 #region 方法
		// Use this for initialization
		void Start ()
		{
				UIManager.isClickScreen = false;
		}
		public void Set_Info(Sfs2X.Entities.Data.ISFSObject o)
		{
				CitemInfo item = new CitemInfo ();
				item.toolIndexName = o.GetUtfString ("toolIndexName");
				item.name = o.GetUtfString ("name");
				item.quality = o.GetInt ("quality");
				item.subtype = o.GetInt ("subType");
				item.type = o.GetInt ("type");
				Sfs2X.Entities.Data.ISFSObject effect = o.GetSFSObject ("effectValues");
				get_eqment_info (item, effect);
				// GetQuali_Color returns a prefix that is put in front of the item name to colour
				// it.
				string qulitycolor = _System.pubElemt.GetQuali_Color (item.quality);
				name.text = qulitycolor + item.name.ToString ();
				Tools tool = _System.dateBase.toolinfo [item.toolIndexName];
				icon.spriteName = tool.tu_name;

				// Type 0 (subtype 12 or above) matches no case, so the value label keeps the text
				// it already had.
				int type = get_bb_equip_type (item);
				switch (type)
				{
				case 1:
					// [00aeef] is an NGUI colour tag that tints the bonus part of the label.
					value.text = MutliLanguage.GetText ("comm_attr_attack_long") +"[00aeef]+"+ item.attack.ToString ();
						break;
				case 2:
					value.text = MutliLanguage.GetText ("comm_attr_defense_long") + "[00aeef]+"+ item.defense.ToString ();
						break;
				case 3:
					value.text =MutliLanguage.GetText ("comm_attr_hitPoint_long")  +"[00aeef]+"+ item.life.ToString ();
						break;
				case 4:
					// fight_speed is shown as a fraction times 100: a stored value of 0.15 shows
					// as 15%.
					value.text = MutliLanguage.GetText ("comm_attr_fight_speed_long") + "[00aeef]+"+ (item.fight_speed * 100) + "%";
						break;
				}
		}
		/// <summary>
		/// Every stat is filled here, but Set_Info displays only attack, defense, life or
		/// fight_speed.
		/// </summary>
		private void get_eqment_info (CitemInfo item,Sfs2X.Entities.Data.ISFSObject effect)
		{
				item.life = getnum_percent (effect.GetSFSObject ("hitPoint"));
				item.attack = getnum_percent (effect.GetSFSObject ("attack"));
				item.defense = getnum_percent (effect.GetSFSObject ("defense"));
				item.power = getnum_percent (effect.GetSFSObject ("power"));
				item.command = getnum_percent (effect.GetSFSObject ("command"));
				item.intelligence = getnum_percent (effect.GetSFSObject ("intelligence"));
				item.hitrate = getnum_percent (effect.GetSFSObject ("hitRate"));
				item.critrate = getnum_percent (effect.GetSFSObject ("critRate"));
				item.dodgerate = getnum_percent (effect.GetSFSObject ("dodgeRate"));
				item.fight = getnum_percent (effect.GetSFSObject ("fight"));
				item.fight_speed = getnum_percent (effect.GetSFSObject ("fight_speed"));
				item.hurtadd = getnum_percent (effect.GetSFSObject ("hurtAdd"));
				item.hurtavoidance = getnum_percent (effect.GetSFSObject ("hurtAvoidance"));
		}
		/// <summary>
		/// Returns the flat number when it is non-zero, otherwise the percent, so a stat that has
		/// both shows the number. For example, number 0 and percent 0.1 give 0.1. A missing stat
		/// object gives 0.
		/// </summary>
		private double getnum_percent (Sfs2X.Entities.Data.ISFSObject o)
		{
				if (o == null) {
						return 0; 
				}
				if (o.GetDouble ("number") != 0) {
						return o.GetDouble ("number");
				} else if (o.GetDouble ("percent") != 0) {
						return o.GetDouble ("percent");
				}
				return 0;
		}
		/**
	 * 判断是否是 攻击 防御 生命 攻速装备
	 * */
		private int get_bb_equip_type (CitemInfo item)
		{
				// Subtypes below 8, negatives included, count as attack; 8 and 9 count as defense;
				// 10 as life; 11 as attack speed. Any other value gives 0.
				if (item.subtype < 8) {//攻击
						return 1;
				} else if (item.subtype < 10) {//防御
						return 2;
				} else if (item.subtype == 10) {//生命
						return 3;
				} else if (item.subtype == 11) {//攻速
						return 4;
				}
				return 0;
		}
		#endregion
}
