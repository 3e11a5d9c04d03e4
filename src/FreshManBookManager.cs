using UnityEngine;

/// <summary>
/// The component of the beginner's book panel (freshman_book_new) that UIManager.freshman_bookUI
/// holds. The code calls none of its members.
/// </summary>
public class FreshManBookManager : MonoBehaviour
{
}
