/*
 * Puts the object on the Tip layer when it wakes. `SetShowNow`, called from
 * `LoadingType.InitLoading` with `showNow`, turns off the three colour tweens and sets the colours
 * directly, so the overlay appears without a fade.
 */
using UnityEngine;

public class Set_Layer : MonoBehaviour {

    public UISprite icon;
    public UISprite loading;
    public UISprite bg;

	void Awake(){
        UISystemManager.uiManager.setlayer(transform, GameLayer.Tip);
	}

    public void SetShowNow()
    {
        icon.color = new Color(255f, 255f, 255f, 255f);
        icon.GetComponent<TweenColor>().enabled = false;
        loading.color = new Color(255f, 255f, 255f, 255f);
        loading.GetComponent<TweenColor>().enabled = false;
        bg.color = new Color(255f, 255f, 255f, 255f);
        bg.GetComponent<TweenColor>().enabled = false;
    }
}
