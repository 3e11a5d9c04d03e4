using UnityEngine;

/// <summary>
/// The war lists' draggable panel: NGUI's UIDraggablePanel plus IsLoading, which the list sets
/// while it adds the next batch of rows (ArmywarDragList.OnDragEndPoint and its twins).
/// </summary>
public class UIDraggablePanel_Armywar : UIDraggablePanel
{
	public bool IsLoading;
}
