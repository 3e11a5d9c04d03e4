using UnityEngine;

/// <summary>
/// Hosting page of the relay (YZ).
/// </summary>
public class JiedaiUI : MonoBehaviour
{
	/// <summary>
	/// Called when a friend was received; NetWorld then asks for the list again.
	/// </summary>
	public void ShowRecvTips()
	{
	}
}
