/*
 * Only holds scene references, mostly in numbered pairs, to labels, sprites and transforms for a
 * battle display; it has no logic of its own.
 */
using UnityEngine;

public class BattleInfo : MonoBehaviour {

	public UILabel Name01;
	public UILabel Name02;
	
	public UILabel speed1;
	public UILabel speed2;
	
	public UILabel Level01;
	public UILabel Level02;

	public Transform buffList;
	public Transform buffList2;

	public UILabel round;

	public GameObject objClose;

	public Transform c_blue1;
	public Transform c_blue2;
	public Transform c_blue3;
	
	public UISprite speedUp;

	public UISprite head1;
	public UISprite head2;
}
