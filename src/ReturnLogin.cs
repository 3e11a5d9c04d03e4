/*
 * Restores a settings panel's toggles from saved state when it wakes, and removes the panel on
 * request. Awake reads the stored music, sound and chat flags and the static sensor flag. For each
 * one that is on, it checks the "open" box and hides the "close" checkmark by setting its alpha to
 * 0. For music, sound and chat it also replays Set_click.OnClick, so the live volume or chat flag
 * matches the stored value. Screen clicks stay disabled while the panel exists; SetCloseSet turns
 * them back on and destroys the panel.
 */
using UnityEngine;
using System.Collections;

public class ReturnLogin : MonoBehaviour {
	public bool camer_close;//判斷是否讀取外部相機
	public Camera music_camera;

	[SerializeField]
	private Transform MusicOpen;
	[SerializeField]
	private Transform MusicClose;
	[SerializeField]
	private Transform SoundOpen;
    [SerializeField]
    private Transform SoundClose;
    [SerializeField]
    private Transform GroOpen;
    [SerializeField]
    private Transform GroClose;
    [SerializeField]
    private Transform ChatOpen;
    [SerializeField]
    private Transform ChatClose;

    void Awake()
    {
        // Set_click's music cases reach music_camera through this component on the button's
        // grandparent, so they rely on Awake having filled it first.
        music_camera = UISystemManager.Instance.GetComponent<UIComponentMoveManager>()._camera;
        // Only a stored value of exactly 1 selects the open box; a missing key reads as 0 and
        // leaves the prefab's checkbox defaults as they are.
        if (PlayerPrefs.GetFloat("music_volue") == 1)
        {
            MusicOpen.GetComponent<Set_click>().OnClick();
            MusicOpen.GetComponent<UICheckbox>().startsChecked = true;
            MusicClose.GetComponent<UICheckbox>().startsChecked = false;
            MusicOpen.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            MusicClose.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
        }
        if (PlayerPrefs.GetFloat("sound_volue") == 1)
        {
            SoundOpen.GetComponent<Set_click>().OnClick();
            SoundOpen.GetComponent<UICheckbox>().startsChecked = true;
            SoundClose.GetComponent<UICheckbox>().startsChecked = false;
            SoundOpen.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            SoundClose.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
        }
        if (PlayerPrefs.GetInt("ChatOpen") == 1)
        {
            ChatOpen.GetComponent<Set_click>().OnClick();
            ChatOpen.GetComponent<UICheckbox>().startsChecked = true;
            ChatClose.GetComponent<UICheckbox>().startsChecked = false;
            ChatOpen.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            ChatClose.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
        }
        // The sensor state comes from the static flag rather than PlayerPrefs, so no OnClick is
        // replayed; the flag already holds the value.
        if (CameraMove.isOpenSensor)
        {
            GroOpen.GetComponent<UICheckbox>().startsChecked = true;
            GroClose.GetComponent<UICheckbox>().startsChecked = false;
            GroOpen.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            GroClose.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
        }
        UIManager.isClickScreen = false;
    }

    void Start () {
        
	}
	
    /// <summary>
    /// Runs as a coroutine. After 0.1 s it resets NetWorld.OneType to 0, turns back on the screen
    /// clicks that Awake turned off, and destroys this panel.
    /// </summary>
    public IEnumerator SetCloseSet()
    {
        yield return new WaitForSeconds(0.1f);
        NetWorld.OneType = 0;
        UIManager.isClickScreen = true;
        Destroy(transform.gameObject);
    }
}
