using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The common player option box (UI/Common/Option_Box_Common), built by the Friend.getOptionInfo
/// reply from the data UIManager.OptionBox saved. Its buttons report through
/// SendMessageToGameObject to ClickOption with their own name.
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

	void ClickOption(string btnName)
	{
		SFSObject param = new SFSObject();
		switch (btnName)
		{
			case "Btn_Visit":
				param.PutInt("friendRoleId", m_data.roleId);
				param.PutInt("friendUserId", m_data.userId);
				_System.netWorld.Sendqestion("Friend.visitFriend", param, false);
				break;
			case "Btn_Add_Friend":
				param.PutInt("friendUserId", m_data.userId);
				param.PutInt("friendRoleId", m_data.roleId);
				_System.netWorld.Sendqestion("Friend.sendAddRequest", param, false);
				break;
			case "Btn_Delete":
				param.PutInt("friendUserId", m_data.userId);
				param.PutInt("friendRoleId", m_data.roleId);
				_System.netWorld.Sendqestion("Friend.deleteFriend", param, false);
				break;
			case "Btn_Chat":
				param.PutInt("userId", m_data.userId);
				param.PutInt("roleId", m_data.roleId);
				_System.netWorld.Sendqestion("Chat.getPrivateChatInfo", param, false);
				break;
		}
		// Every button, Close included, ends the box.
		UISystemManager.uiManager.OptionBoxSaveData = null;
		Destroy(gameObject);
	}
}
