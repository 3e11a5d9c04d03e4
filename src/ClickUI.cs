/*
 * Flips a shared static flag on every OnPress message the object receives.
 */
using UnityEngine;

public class ClickUI : MonoBehaviour {

	public static bool isClickUI = false;
	void OnPress(){
		isClickUI = !isClickUI;
	}
}
