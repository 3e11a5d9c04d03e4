using UnityEngine;

/// <summary>
/// Battle input on the battle object: while a report plays (SetInit(true) .. SetInit(false)) a tap
/// on a fighter's pickable Role opens the combat window with that fighter's blood, morale and
/// skill.
/// </summary>
public class BattleInputManager : MonoBehaviour
{
	[SerializeField]
	private string comBatPath = "UI/Public/" + UIManager._comBatName;
	[SerializeField]
	private float rayDistance = 10000f;

	private bool isInit;

	public void SetInit(bool init)
	{
		isInit = init;
	}

	void Update()
	{
		if (!isInit || !Input.GetMouseButtonDown(0))
			return;
		Ray ray = _System.Instance.BattlerCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (!Physics.Raycast(ray, out hit, rayDistance))
			return;
		CollisionComponent collision = hit.transform.GetComponent<CollisionComponent>();
		MyBattlerCharantBeHaviour fighter = hit.transform.GetComponent<MyBattlerCharantBeHaviour>();
		if (collision == null || collision.type != CollisionType.Pickup || fighter == null)
			return;
		ShowComBat(fighter);
	}

	/// <summary>
	/// Opens the combat window unless one is still shown (it closes itself after 2 seconds).
	/// </summary>
	void ShowComBat(MyBattlerCharantBeHaviour fighter)
	{
		UIManager ui = UISystemManager.uiManager;
		if (ui.combat != null)
			return;
		if (UIManager.CreateAssestUnique(comBatPath, UIManager._comBatName, ui.transform, GameLayer.Tip) == null)
			return;
		ui.combat.SetComBatInfo(GetRoleInfo(fighter));
	}

	CurrentBattleRoleInfo GetRoleInfo(MyBattlerCharantBeHaviour fighter)
	{
		MyActionInfo actionInfo = _System.battle.actionInfo;
		MyActionInfo.CBattlerRoleInfo side = fighter.isplayer ? actionInfo.attackRoleInfo : actionInfo.defenderRoleInfo;
		DataBase db = _System.dateBase;
		int id = fighter.hero.id;

		CurrentBattleRoleInfo info = new CurrentBattleRoleInfo();
		info.curBlood = fighter.curBlood;
		info.mxBlood = fighter.hero.maxhies;
		info.curMorale = (float)fighter.curfight;
		info.quality = fighter.hero.quality;
		info.level = fighter.hero.level;
		if (!fighter.isplayer && db.monster.ContainsKey(id) && StartBattart.pvType != 1 && StartBattart.pvType != 5)
		{
			info.name = db.monster[id].monsterName;
		}
		else if (id == 0)
		{
			info.name = side.roleInfo.name;
			info.country = side.roleInfo.country;
		}
		else if (db.roleInfo.ContainsKey(id))
		{
			info.name = db.roleInfo[id].name;
			info.country = db.roleInfo[id].city;
		}
		int skillID = fighter.GetSkillID(id);
		if (db.skillInfo.ContainsKey(skillID))
		{
			info.skillName = db.skillInfo[skillID].skillName;
			info.skillDes = db.skillInfo[skillID].des;
		}
		return info;
	}
}
