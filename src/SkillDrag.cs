using UnityEngine;

/// <summary>
/// Drag and drop of god hero skills: a skill dragged from the skill list onto a battle skill slot
/// ("skill0".."skillN") is set to battle, one dragged from a slot back onto the list is taken off.
/// </summary>
public class SkillDrag : MonoBehaviour
{
	public int skillid;
	/// <summary>
	/// Static because the drag starts on one entry and drops on another.
	/// </summary>
	static SkillDrag dragFrom;

	/// <summary>
	/// List entries carry ShenJiangclick, battle slots do not.
	/// </summary>
	bool IsSlot
	{
		get { return GetComponent<ShenJiangclick>() == null; }
	}

	/// <summary>
	/// An empty slot keeps its old id but hides its sprite.
	/// </summary>
	bool HasSkill
	{
		get { return skillid != 0 && (!IsSlot || GetComponent<UISprite>().enabled); }
	}

	void OnPress(bool isPressed)
	{
		if (isPressed)
			dragFrom = null;
	}

	void OnDrag()
	{
		if (HasSkill)
			dragFrom = this;
	}

	void OnDrop()
	{
		if (dragFrom == null || dragFrom == this)
			return;
		ShenJiangManager manager = UISystemManager.uiManager.djtUI.godHero_ui();
		if (!dragFrom.IsSlot && IsSlot)
			manager.SetUsingSkill(false, dragFrom.skillid);
		else if (dragFrom.IsSlot && !IsSlot)
			manager.SetUsingSkill(true, dragFrom.skillid);
		dragFrom = null;
	}
}
