using UnityEngine;

/// <summary>
/// The mail screen's friend chooser; its rows are named ITEM_PREP plus their index, as
/// MailManager.UpdateFriendList names them.
/// </summary>
public class FriendChooseUI : MonoBehaviour
{
    public const string ITEM_PREP = MailManager.ITEM_PREP;
}
