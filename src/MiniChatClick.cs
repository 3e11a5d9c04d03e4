/*
 * Forwards a click on an object named send to its target's SendChat.
 */
using UnityEngine;

public class MiniChatClick : MonoBehaviour {
	[SerializeField]
	private Transform Moth;

	void OnClick()
	{
		string name = this.transform.name;
		switch (name) {
		case "send":
			Moth.SendMessage("SendChat");
			break;
		}

	}

}
