using UnityEngine;

/// <summary>
/// The war lists' draggable panel: NGUI's UIDraggablePanel that tells its list (OnDragEndPoint,
/// ArmywarDragList and its twins) when a drag toward the end reaches the last row, unless the list
/// is still adding the next batch (IsLoading).
/// </summary>
public class UIDraggablePanel_Armywar : UIDraggablePanel
{
	public bool IsLoading;

	void OnDrag(Vector2 delta)
	{
		// The list keeps no scroll bounds: a drag upward (toward the end) reaches its last row.
		if (delta.y > 0 && !IsLoading)
		{
			SendMessage("OnDragEndPoint", SendMessageOptions.DontRequireReceiver);
		}
	}
}
