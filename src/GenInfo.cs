/*
 * Shows the formation page's chosen hero in labels: its name tinted by its quality colour, its
 * level, and each stat as the base value plus its bonus.
 */
using UnityEngine;

/// <summary>
/// Details of the hero chosen on the formation page.
/// </summary>
public class GenInfo : MonoBehaviour
{
	[SerializeField]
	private UILabel heroName;
	[SerializeField]
	private UILabel level;
	[SerializeField]
	private UILabel hitPoint;
	[SerializeField]
	private UILabel attack;
	[SerializeField]
	private UILabel defense;
	[SerializeField]
	private UILabel speed;

	public void SetGenInfo(CHero hero)
	{
		// Quality counts from 1, so quality 3 takes GetCol()[2].
		string col = _System.pubElemt.GetCol()[hero.quality - 1];
		// Hero id 0 is the player's own hero, shown with a localized name instead of hero.name.
		heroName.text = col + (hero.id == 0 ? MutliLanguage.GetText("hero_name_own") : hero.name);
		level.text = "Lv" + hero.level;
		hitPoint.text = (hero.hitPoint + hero.add_hitPoint).ToString();
		attack.text = (hero.attack + hero.add_attack).ToString();
		defense.text = (hero.defense + hero.add_defense).ToString();
		speed.text = (hero.speed + hero.add_firstAttack).ToString();
	}
}
