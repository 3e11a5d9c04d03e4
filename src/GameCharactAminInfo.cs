using UnityEngine;

/// <summary>
/// One animation state of a fighter model: the state name ("Idle", "Magic1", ...) and the
/// EasyMotion2D clip played for it.
/// </summary>
[System.Serializable]
public class GameCharactAminInfo
{
	public string stateName;
	public EasyMotion2D.SpriteAnimationClip clip;
}
