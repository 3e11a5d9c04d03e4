/*
 * Serializable template with one GameObject field, mapped to a column with a path pattern.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseItemTemplate
{

	[ColumnMapping( "SpriteAnimation_", ImportParam = "SpriteAnimation/{0}")]
	public GameObject aninmation;//动画特效

}
