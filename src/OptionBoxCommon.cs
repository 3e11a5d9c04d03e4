using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The common player option box (UI/Common/Option_Box_Common), built by the Friend.getOptionInfo
/// reply from the data UIManager.OptionBox saved. Its buttons report their names to ClickOption
/// through SendMessageToGameObject.
/// </summary>
public class OptionBoxCommon : MonoBehaviour
{
	/// <summary>
	/// What the click that opened the box knew about the player.
	/// </summary>
	public class SaveData
	{
		public Transform parent;
		public string name;
		public int userId;
		public int roleId;
		public bool enableVisit;
	}

	/// <summary>
	/// show: a player who is not a friend (add friend is offered); friend: a friend (delete is
	/// offered).
	/// </summary>
	public enum OptionType
	{
		show,
		friend
	}

	[SerializeField]
	private UILabel nameLabel;
	[SerializeField]
	private Transform btnVisit;
	[SerializeField]
	private Transform btnAddFriend;
	[SerializeField]
	private Transform btnDelete;

	SaveData m_data;
	OptionType m_type;

	public void SetData(SaveData data, OptionType type)
	{
		m_data = data;
		m_type = type;
	}

	public void UpdateData()
	{
		nameLabel.text = m_data.name;
		UISystemManager.uiManager.set_enable(btnVisit, m_data.enableVisit, true);
		UISystemManager.uiManager.set_enable(btnAddFriend, m_type == OptionType.show, true);
		UISystemManager.uiManager.set_enable(btnDelete, m_type == OptionType.friend, true);
	}

	/// <summary>
	/// Each button sends the Friend command its name tells of, about the player the box is for; any
	/// button, Close included, ends the box.
	/// </summary>
	void ClickOption(string btnName)
	{
		SFSObject param = new SFSObject();
		param.PutInt("friendUserId", m_data.userId);
		param.PutInt("friendRoleId", m_data.roleId);
		switch (btnName)
		{
			case "Btn_Add_Friend":
				_System.netWorld.Sendqestion("Friend.sendAddRequest", param, false);
				break;
			case "Btn_Delete":
				_System.netWorld.Sendqestion("Friend.deleteFriend", param, false);
				break;
			case "Btn_Chat":
				_System.netWorld.Sendqestion("Friend.chatToUser", param, false);
				break;
			case "Btn_Visit":
				_System.netWorld.Sendqestion("Friend.visitFriend", param, false);
				break;
			case "Btn_Compare":
				_System.netWorld.Sendqestion("Friend.compareHero", param, false);
				break;
		}
		Destroy(gameObject);
	}
}
