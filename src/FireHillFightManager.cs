using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Fire mountain panel (UI/Duplicate/FireHillFight): asks for its page when it opens, shows the
/// mountain's level and heroes; its buttons (SendMessageToGameObject to OnButton) challenge the
/// mountain or close the panel.
/// </summary>
public class FireHillFightManager : MonoBehaviour
{
	[SerializeField]
	private UILabel level;
	[SerializeField]
	private Transform heroes;

	void Start()
	{
		_System.netWorld.SendQuestionScenceInfo("FiremountainWar.getFiremoutainWarInfo");
	}

	/// <summary>
	/// Reply of FiremountainWar.getFiremoutainWarInfo: the level, and a head, name and level per
	/// hero; slots beyond the list are hidden.
	/// </summary>
	public void SetHeroInfo(ISFSObject result)
	{
		level.text = "Lv " + result.GetInt("level");
		ISFSArray list = result.GetSFSArray("heroes");
		for (int i = 0; i < heroes.childCount; i++)
		{
			Transform item = heroes.GetChild(i);
			item.gameObject.SetActive(i < list.Size());
			if (i >= list.Size())
				continue;
			ISFSObject hero = list.GetSFSObject(i);
			item.FindChild("icon").GetComponent<UISprite>().spriteName = hero.GetUtfString("header");
			item.FindChild("name").GetComponent<UILabel>().text = hero.GetUtfString("name") + " Lv" + hero.GetInt("level");
		}
	}

	void OnButton(string button)
	{
		if (button == "Close")
			Destroy(gameObject);
		else
			_System.netWorld.SendQuestionScenceInfo("FiremountainWar.challenge");
	}
}
