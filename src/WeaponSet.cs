/*
 * Holds one inspector-assigned SpriteGroup, weaponGroup, with no behavior.
 */
using UnityEngine;
using LitJson;
using EasyMotion2D;
using System.Linq.Expressions;

public class WeaponSet : MonoBehaviour {

	public SpriteGroup weaponGroup;
}
