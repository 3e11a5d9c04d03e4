/*
 * Serializable building record whose fields map from the columns named in their attribute strings.
 */
using UnityEngine;
using System;

[Serializable]
public class BuildingInfo
{
	
	[ColumnMapping("BuildID")]
	public int id;//建筑物ID
	
	[ColumnMapping("名")]
	public string name;//名
	
	[ColumnMapping("建筑")]
	public string buildName;//建筑
	
	[ColumnMapping("等級")]
	public int level;//等級
}
