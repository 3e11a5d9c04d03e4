using UnityEngine;

/// <summary>
/// The recruitable hero heads of the recruit page (Choose_general_UI); marks the chosen head.
/// </summary>
public class ChooseGeneral_list : MonoBehaviour
{
	public Transform choose;

	public void Set_Head_Choose(Transform tran)
	{
		if (tran == choose)
			return;
		tran.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "head_choose1";
		if (choose != null)
			choose.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "head_choose0";
		choose = tran;
	}
}
