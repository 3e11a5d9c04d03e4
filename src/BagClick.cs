/*
 * Routes clicks on bag UI objects by the clicked object's name. Item names go to the bag UI with
 * the parent's name; other names call the parent BagManager, message or close the grandparent
 * dialog, or toggle the one-key flag.
 */
using UnityEngine;

public class BagClick : MonoBehaviour {
	private void OnClick()
	{
		string n = transform.name;
        // The prefix is checked before the switch, so any name containing it is handled as an
        // item.
        if (n.Contains(BagManager.ITEM_PRE))
        {
            UISystemManager.uiManager.bagUI.ClickItem(transform.name, transform.parent.name);
        }
        else
        {
            switch (n)
            {
                case "Sell_Btn":
                    transform.parent.GetComponent<BagManager>().ClickSell();
                    break;
                case "Use_Btn":
                    transform.parent.GetComponent<BagManager>().ClickUse(false);
                    break;
                case "Yes":
                    // SendMessage requires a receiver by default, so a grandparent with no
                    // matching method logs an error.
                    transform.parent.parent.SendMessage("ClickYes");
                    break;
                case "No":
                    UISystemManager.uiManager.DestroyResources(transform.parent.parent.gameObject);
                    break;
                case "Right":
                    transform.parent.parent.SendMessage("AddCount");
                    break;
                case "Left":
                    transform.parent.parent.SendMessage("MinusCount");
                    break;
				case "Compound_Btn":
					transform.parent.GetComponent<BagManager>().ClickCompound();
					break;
				case "Close":
					transform.parent.parent.GetComponent<CompoundConfirmDlg>().Close();
					break;
				case "ConfirmCompound":
					transform.parent.parent.GetComponent<CompoundConfirmDlg>().ConfirmCompound();
					break;
				case "heroCompound":
					UISystemManager.uiManager.bagUI.HeroCompound();
					// The bag UI runs the compound before the parent panel is destroyed.
					GameObject.Destroy(transform.parent.gameObject);
					break;
				case "CloseHero":
					GameObject.Destroy(transform.parent.gameObject);
					break;
				case "gou":
					SetGou();
					break;
            }
        }

	}
	/// <summary>
	/// Keeps the sprite's visibility and bagUI.onekey equal, so a shown check means one-key is on.
	/// </summary>
	private void SetGou()
	{
		UISprite sprite = transform.GetComponent<UISprite>();
		if(sprite.enabled == true)
		{
			sprite.enabled = false;
			UISystemManager.uiManager.bagUI.onekey = false;
		}
		else
		{
			sprite.enabled = true;
			UISystemManager.uiManager.bagUI.onekey = true;
		}
	}
}
