/// <summary>
/// Music entry names; none sits at zero, so an unset music_name field holds none.
/// </summary>
public enum music_name
{
	none,
	battle,
	main,
	choose,
	story,
	battle_boss,
	battle_pvp,
	levelup,
	hurt_s,
	coin,
	recover,
	skillplay,
	miss,
	win,
	knock,
	ann,
	goodthing,
	littlegood,
	wrong,
	xiangqian,
	equip,
	godskill,
	rotate,
	joinbattle,
	boss_atk,
	notice,
	Evolution
}
