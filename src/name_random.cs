/*
 * Holds a gift_type code that starts as "DL" and that Gift_change replaces with one of three codes
 * at random.
 */
using UnityEngine;

public class name_random : MonoBehaviour
{
	public string gift_type;
	private int randomIndex;
	
	void Start ()
	{
		gift_type = "DL";
	}
	
	void Update ()
	{
	}
	
	void Gift_change ()
	{
		// Random.value can return 1, giving index 3, which matches no case and keeps the current
		// code.
		randomIndex = (int)(3f * Random.value);
		switch (randomIndex)
		{
		case 0:
			gift_type = "DL";
			break;
		case 1:
			gift_type = "HY";
			break;
		case 2:
			gift_type = "ZX";
			break;
		}
	}
}
