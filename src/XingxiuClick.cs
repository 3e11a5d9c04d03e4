using UnityEngine;

/// <summary>
/// Taps on the constellation page (XingXiu_UI): a star node shows its bonus window, the
/// "huanhua" button switches to the previewed wing tier. id is the node index or the tier.
/// </summary>
public class XingxiuClick : MonoBehaviour
{
	public int id = -1;

	void OnClick()
	{
		XingXiu_UI xingxiu = UISystemManager.uiManager.gdUI.get_xingxiu();
		if (transform.name == "huanhua")
			xingxiu.Set_Huanhua(id);
		else if (id != -1)
			xingxiu.Show_window(id);
	}
}
