using UnityEngine;

/// <summary>
/// VIP login treasure window: Main_Info opens it once a run, on the first main data that offers
/// the treasure; it asks for the treasure (User.getVipLoginTreasureInfo) and shows the server's
/// message. Its btn_viplogin_get and close buttons are mainClick's.
/// </summary>
public class VipLogin_UI : MonoBehaviour
{
	public static bool shown;

	[SerializeField]
	private UILabel info;

	void Start()
	{
		shown = true;
		_System.netWorld.SendQuestionScenceInfo("User.getVipLoginTreasureInfo", false, true);
	}

	public void SetInfo(string msg)
	{
		info.text = msg;
	}
}
