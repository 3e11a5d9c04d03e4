/*
 * Shows a loading overlay and watches it for a stalled connection. `UpdateLoading` reschedules
 * itself every half second, and after 15 seconds it opens the lost-connection window, clears
 * `NetWorld.msgSock` and removes the overlay. The static helpers open or destroy the attack
 * loading panels through the shared UI manager.
 */
using UnityEngine;
using System.Collections;

public class LoadingType : MonoBehaviour {

	[SerializeField]
	private string psth;
	[SerializeField]
	private string psth2;
	Transform onself;
	Transform onself2;
	float LoadingTime;
	float LoadingTime2;


	//重连消息
	[SerializeField]
    private string responseMsg;
	//最多:四个点
    private int MaxCount = 4;
	public void InitLoading(bool showNow = false)
	{
        // An existing "Loading" child makes this call do nothing, so repeated calls add no
        // duplicate overlay or extra timer.
        if (transform.FindChild("Loading") != null) return;
		GameObject load = (GameObject)Resources.Load(psth) as GameObject;
		GameObject instance = Instantiate(load) as GameObject;
		instance.transform.parent = transform;
		instance.transform.localScale = load.transform.localScale;
		instance.transform.localPosition = load.transform.localPosition;
		instance.transform.name = load.name;
        if (showNow) instance.GetComponent<Set_Layer>().SetShowNow();
        // The timeout only starts if the new child can be found again by the prefab's name.
        onself = transform.FindChild(load.name);
        if (onself == null) return;
        StartCoroutine(UpdateLoading(0));
        // The coroutine's first check comes after its 0.5-second wait, so setting the start time
        // after `StartCoroutine` still happens in time.
        LoadingTime = Time.time;
	}
	//攻击Loading效果
	public static void SetAtkLoadingAim()
	{
		UIManager ui = UISystemManager.uiManager;
		bool load = ui.GetLoadUI(ui.transform, "LoadingAnm");
		Debug.Log("openAnm");
	}
	public static void StopLoadingAim()
	{
		UIManager ui = UISystemManager.uiManager;
		if(ui.transform.FindChild("LoadingAnm") != null)
		{
			Destroy(ui.transform.FindChild("LoadingAnm").gameObject);
			Debug.Log("stopAnm");
		}
	}

	public static void AtkLoading()
	{
		UIManager ui = UISystemManager.uiManager;
		bool load = ui.GetLoadUI(ui.transform, "Loading_atk");
	}

	public void DeleteObject()
	{
        Transform tran = transform.FindChild("Loading");
        if (tran == null) return;
        UISystemManager.uiManager.DestroyResources(tran.gameObject);
	}

    #region 断线重连处理

    IEnumerator UpdateLoading(int _count)
    {
        UISprite icon = onself.GetComponent<UISprite>();

        yield return new WaitForSeconds(0.5f);

        _count++;
        // With `MaxCount` 4, the counter cycles 0, 1, 2, 3, 0.
        if (_count > MaxCount - 1) _count = 0;

        if (Time.time - LoadingTime > 15)
        {
            ClickTip.tipType = TipType.exit;
            if(!UISwitchLoading.g_bLoading)
                UISystemManager.uiManager.GetLoadWondows("Common/load_lost1", 0f, 0f);
            NetWorld.msgSock = false;
            LoadingTime = 0;
            DeleteObject();
            yield break;
        }

        // The chain of coroutines stops once `onself` is null. For Unity objects this includes
        // after the overlay has been destroyed.
        if (onself != null)
        {
            StartCoroutine(UpdateLoading(_count));
        }
    }

    #endregion
}
