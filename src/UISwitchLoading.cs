/*
 * Shows and hides a full-screen loading panel held by UISystemManager, and drives its progress bar
 * and runner marker with coroutines. StartBigLoading sets the shared g_bLoading flag, activates
 * the panel, arms a timeout and animates the bar to a random target. NextBar and OverBar push the
 * bar further, and StopBigLoading hides the panel and resets the bar. Every bar method returns at
 * once while g_bLoading is false, so they act only between a start and a stop.
 */
using UnityEngine;
using System.Collections;

public class UISwitchLoading : MonoBehaviour {
	#region
	public UISprite m_spriteRolling;
	private int m_rollCount;

	/// <summary>
	/// Close counter read by can_close: with a value of N, the first N-1 stop requests are ignored
	/// and the Nth closes the panel, while 0 lets every stop close it.
	/// </summary>
	public static int g_bNotCloseOnce = 0;

	[SerializeField] public UISlider bar;
	[SerializeField] private UILabel barLabel;
	[SerializeField] private Transform runner;
	public float m_changCd = 0.2f;
	/// <summary>
	/// Seconds TimeoutRoutine waits before it checks whether loading is still on.
	/// </summary>
	private float m_Timeout = 15.0f;
	#endregion
	
	public static bool g_bLoading = false;
	#region
	private void Start()
	{
	}

	public static bool StopLoading()
	{
		StopBigLoading();
		return true;
	}

	public static bool StartLoading()
	{
		return true;
	}
	
	/// <summary>
	/// Example: g_bNotCloseOnce = 2 returns false on the first call (2 to 1) and true on the second
	/// (1 to 0), leaving the counter at 0.
	/// </summary>
	private static bool can_close(){

		if(g_bNotCloseOnce == 0)
		{
			return true;
		}

		g_bNotCloseOnce--;
		
		if(g_bNotCloseOnce == 0)
		{
			return true;
		}

		return false;
	}

	public static bool StartBigLoading() 
	{
	
		// A second start while already loading is ignored, so the bar and timeout are not
		// restarted.
		if(g_bLoading)
			return true;

		g_bLoading = true;
	
		UISystemManager.uiManager.m_uiSwitchLoading.SetActiveRecursively(true);
		UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().StartTimeout();//超时检测

		// The int overload of Random.Range excludes 7, so the target is 0.5 or 0.6.
		float randdom_value = Random.Range(5, 7) / 10.0f;
		UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().BarGo(0, randdom_value);

		return true;
	}

	public static bool StopBigLoading()
	{	
		if(!can_close()){
			return true;
		}

		DestroyTipsBox();
		UISystemManager.uiManager.m_uiSwitchLoading.SetActiveRecursively(false);

		g_bLoading = false;

		UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().bar.sliderValue = 0.0f;
		UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().StopBarGo();

		return true;
	}

	public void BarGo(float start, float over)
	{
		if(!g_bLoading)
		{
			return;
		}
		
		// The bar never moves backwards: a start below the current value drops the whole request.
		if(start < bar.sliderValue)
		{
			return;
		}

		bar.sliderValue = start;
		barLabel.text = start * 100 + "%";

		StopBarGo();
		
		StartCoroutine(BarConGo(over));
	}

	public void NextBar()
	{
		if(!g_bLoading)
		{
			return;
		}
		
		bar.sliderValue = bar.sliderValue + 0.01f;
		barLabel.text = bar.sliderValue * 100 + "%";
		
		StopBarGo();
		
		// Example: at 0.40 the bar jumps to 0.41 and then animates toward 0.61.
		StartCoroutine(BarConGo(bar.sliderValue + 0.20f));		
	}

	public void OverBar()
	{
		if(!g_bLoading)
		{
			return;
		}
		
		bar.sliderValue = 0.91f;
		barLabel.text = bar.sliderValue * 100 + "%";

		StopBarGo();
		
		StartCoroutine(BarConGo(0.99f));
	}

	/// <summary>
	/// Adds 0.1 at each frame end and starts itself again until the value reaches over, so going
	/// from 0 to 0.5 takes five steps; the target is checked before stepping, so the last step can
	/// pass it.
	/// </summary>
	private IEnumerator BarConGo(float over)
	{
		if(bar.sliderValue >= over)
		{
			yield break;
		}

		yield return new WaitForEndOfFrame();

		bar.sliderValue = bar.sliderValue + 0.1f;
		barLabel.text = bar.sliderValue * 100 + "%";

		float pos_y = -112.0f;
		// Maps a bar value of 0..1 to an x position from -112 to 112, so 0.5 gives 0.
		pos_y = bar.sliderValue * 224 + pos_y;
		runner.localPosition = new Vector3(pos_y, -39.4f, -5);

		StartCoroutine(BarConGo(over));
	}

	public void StopBarGo()
	{
		StopCoroutine("BarConGo");
	}
	#endregion
	#region
	IEnumerator goRolling()
	{
		yield return new WaitForSeconds(m_changCd);
		m_rollCount ++;
		m_rollCount = m_rollCount % 4;
		m_spriteRolling.spriteName= string.Empty + m_rollCount;
		
		StartCoroutine("goRolling");
		
		yield break;
	}
	public void StartTimeout()
	{
		DestroyTipsBox();
		StartCoroutine("TimeoutRoutine");
	}

	/// <summary>
	/// If loading is still on after m_Timeout seconds, instantiates the BlackLoadingTipsBox prefab
	/// under this panel, keeping the prefab's local position and scale.
	/// </summary>
	private IEnumerator TimeoutRoutine()
	{
		yield return new WaitForSeconds(m_Timeout);
	
		Debug.Log("TimeoutRoutine 10!");

		if(g_bLoading){
			
			GameObject res = Resources.Load("UI/Common/BlackLoadingTipsBox") as GameObject;
			GameObject resobj = Instantiate(res) as GameObject;
			resobj.name = "BlackLoadingTipsBox";
			resobj.transform.parent = this.transform;
			resobj.transform.localPosition = res.transform.localPosition;
			resobj.transform.localScale = res.transform.localScale;
		}

		yield break;
	}

	public void OnReturnMainEvent()
	{
		DestroyTipsBox();
		
		_System.netWorld.SendQuestionScenceInfo("User.mainData", true, true);
	}

	public void OnRebootEvent()
	{
		DestroyTipsBox();

		_System.Exit();
	}

	public static void DestroyTipsBox()
	{

	}

	#endregion
}
