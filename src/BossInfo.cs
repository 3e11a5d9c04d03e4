/*
 * Serializable record of boss data, each field tagged with the column name it maps from.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BossInfo
{
	[ColumnMapping("BossID")]
	public int ID;
	[ColumnMapping("name")]
	public string bossName;
	[ColumnMapping("mod")]
	public string modPath;
	[ColumnMapping("magic")]
	public string magic;
	[ColumnMapping ("target")] 
	public int target;
	[ColumnMapping("time")]
	public int time;
}
