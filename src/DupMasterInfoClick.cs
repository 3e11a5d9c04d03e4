/*
 * Routes a click on a master-info button by its configured type. Battle and close go to
 * DupMasterInfo on the parent, hero items go to the DupMasterInfo three levels up, and confirm
 * buttons call InnerCity and remove the confirm box.
 */
using UnityEngine;

public class DupMasterInfoClick : MonoBehaviour
{
	public enum ClickType
	{
		none,
		battle,
		info_close,
		show_item,
		confirm_ok,
		confirm_cancel,
	}
	
	public ClickType m_type;
	
	void OnClick()
	{
		switch(m_type)
		{
		case ClickType.battle:
			transform.parent.GetComponent<DupMasterInfo>().Battle();
			break;
		case ClickType.info_close:
			transform.parent.GetComponent<DupMasterInfo>().Close();
			break;
		case ClickType.show_item:
			transform.parent.parent.parent.GetComponent<DupMasterInfo>().ClickItem(transform.name);
			break;
		case ClickType.confirm_ok:
			transform.parent.parent.GetComponent<InnerCity>().ConfirmBoxOk();
			Destroy(transform.parent.gameObject);
			break;
		case ClickType.confirm_cancel:
			Destroy(transform.parent.gameObject);
			break;
		}
	}
}
