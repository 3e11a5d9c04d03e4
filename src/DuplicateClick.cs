using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// A city of the campaign map (named by its city id): opens the city's stages (InnerCity) under
/// the campaign screen and asks for the city page.
/// </summary>
public class DuplicateClick : MonoBehaviour
{
	public void OnClick()
	{
		int id;
		if (!int.TryParse(transform.name, out id))
			return;
		Duplicate.ClickChengID = id;
		UIManager ui = UISystemManager.uiManager;
		ui.GetJumpLoadUI("Duplicate", ui.duplicate.transform, "InnerCity");
		SFSObject obj = new SFSObject();
		obj.PutInt("mainid", id);
		_System.netWorld.Sendqestion("Dungeons.getStrongHoldPage", obj, false);
	}
}
