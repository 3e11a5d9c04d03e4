/*
 * Shows two kinds of on-screen notices: a queued board under the "announcement1" child and a short
 * chat bubble under "announcement2". Set_ann1 shows a message at once, or queues it while the
 * board's panel is enabled. The coroutine ann1_play then steps the label upward at 4-second
 * intervals, and next_mes hides the board and replays the oldest queued message. Set_ann2 runs
 * only while the static chatOpen flag is set, sizes a background to the text and hides its panel
 * after 2.9 seconds. Awake has to run before either setter because it looks up both child
 * transforms.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 跑馬燈公告系統
/// </summary>
public class AnnouncementManager : MonoBehaviour {

	/// <summary>
	/// Static, so every instance shares it. Awake only ever sets it to true, when the stored
	/// "ChatOpen" value is 1.
	/// </summary>
	public  static bool chatOpen = false;//是否打开聊天

	private Transform ann1;
	private Transform ann2;
	private float ann1_speed = 2;		//跑馬燈的速度
	private int font_size = 24;	//字体大小
	private int announcementSize =26; //公告板字体大小的高度
	public UIPanel icon;
	private Transform _label;
	private float _size;

	ArrayList ann1_list = new ArrayList();		//公告版1中存储信息的数组

	private int _times = 0;			//跑馬燈次數

	private bool ann1_go = false;

	public  float newwait1=0;
	public  float newwait2=0;

	private void Awake () 
	{	
		int checkChatOpen;
		if(PlayerPrefs.HasKey("ChatOpen")){
			checkChatOpen = PlayerPrefs.GetInt("ChatOpen");
		}
		else{
			// On first run the key is missing, so 1 is stored and chat starts enabled.
			PlayerPrefs.SetInt("ChatOpen",1);
			checkChatOpen = 1;
		}
		if(checkChatOpen==1){
			chatOpen = true;
		}

		ann1 = this.transform.FindChild("announcement1");
		ann2 = this.transform.FindChild("announcement2");
	}

	[SerializeField] private UILabel Ann1_tex;
	public void Set_ann1(string mes)		//接受别的脚本传来的信息
	{
		UIPanel ann1_main = ann1.GetComponent<UIPanel>();
		Transform ann1_pos = Ann1_tex.transform;
		UILabel text = ann1_pos.GetComponent<UILabel>();

		// The enabled panel doubles as the busy flag. Messages that arrive meanwhile are appended
		// to ann1_list in arrival order.
		if(ann1_main.enabled)		//正在对话，储存信息
		{
			ann1_list.Add(mes);
		}
		else				//如果公告板上1 不是在显示的狀態则弹出公告板
		{
			ann1_main.enabled = true;
			text.text = mes;//显示文本
			icon.enabled = true;
			Ann1_tex.enabled = true;
			StartCoroutine(ann1_play(ann1_pos, 1));
		}


	}

	private IEnumerator  ann1_play(Transform label, int times)		//公告板1的信息播放
	{
		Vector3 pos = label.localPosition;
		
		// Line count of the label. The loop runs height-1 times, so a 3-line message moves twice,
		// 26 units each time. With the initial wait it stays 4+2*4 = 12 seconds.
		float height = label.GetComponent<UILabel>().relativeSize.y;

	
		
		_System.music_manager.Play_effect(music_name.ann, 1, music_name.none);
		
		yield return new WaitForSeconds(4);
		for(int i= 0; i < height -1; i++)
		{
			label.localPosition = new Vector3(pos.x, pos.y + announcementSize, pos.z);
			pos = label.localPosition;
			yield return new WaitForSeconds(4);
			
		}
		times--;
		if(times > 0)
		{
			// Back to the origin before the next pass so every pass scrolls from the same start.
			label.localPosition = new Vector3(0, 0, 0);//复位
			StartCoroutine(ann1_play(label,times));
		}
		else
		{
			next_mes();
		}
		
		
	}

	private void Change_Type()	//改变颜色速度曲线
	{
		ts1.style = UITweener.Style.Loop;
		ts1.enabled = true;
		ts1.style = UITweener.Style.Once;
	}

	private void ann1_play()
	{
		ann1_go = false;
		if(_label.localPosition.x > -300 - _size)
		{
			ann1_go = true;
		}
		else
		{
			_times --;
			if(_times>0)
			{
				ann1_go = true;
			}
			else
			{
				next_mes();
			}
		}
	}

	/// <summary>
	/// Hides the board before dequeuing, so the Set_ann1 call below sees a disabled panel and shows
	/// the message instead of queuing it again. Set_ann1 does not re-enter here before its first
	/// 4-second yield, so removing item 0 afterwards drops the message just shown.
	/// </summary>
	private void next_mes()
	{
		ann1.GetComponent<UIPanel>().enabled = false;
		icon.enabled = false;
		Ann1_tex.enabled = false;
		Ann1_tex.transform.localPosition = new Vector3(0,0,0);

		//如果存储的信息数量不为零
		if(ann1_list.Count > 0)
		{
			Set_ann1(ann1_list[0].ToString());
			ann1_list.RemoveAt(0);
		}
	}
	[SerializeField] private UILabel Ann2_tex;
	[SerializeField] private TweenColor ts1;
	

	public  void Set_ann2(string mes)
	{
		if(chatOpen==false){
			return;
		}
		// Restarts the auto-close timer so each new message gets the full 2.9 seconds. Stopping by
		// name works because close_mes is always started by its string name.
		StopCoroutine("close_mes");

		// Clears face sprites cloned for the previous message. Destroy takes effect at the end of
		// the frame, so childCount stays stable while this loop indexes the children.
		for(int i =0 ; i< ann2.childCount; i++)
		{
			GameObject dset = ann2.GetChild(i).gameObject;
			if(dset.name== "faceA(Clone)"){

				Destroy(dset);
			}
		}

		UIPanel ann2_main = ann2.GetComponent<UIPanel>();
		UILabel text = ann2.FindChild("Label").GetComponent<UILabel>();
		// A width of 0 disables wrapping, so relativeSize below measures the unwrapped text.
		text.lineWidth = 0;
		Transform back = ann2.FindChild("back");

		text.text=mes;

		// relativeSize is in font units: 6.5 × 24 is 156. Longer text wraps at 190 and anchors
		// top-left. Shorter text anchors top-right.
		if(text.relativeSize.x>6.5f)
		{
			text.lineWidth = 190;
			text.pivot = UIWidget.Pivot.TopLeft;
			
			text.transform.localPosition = new Vector3(-195.64f,-33,-1);
		}
		else
		{
			text.pivot = UIWidget.Pivot.TopRight;
			
			text.transform.localPosition = new Vector3(-13,-33,-1);
		}
		
		// Background grows with the text. A label of 4 × 1 units gives 4*24+25 = 121 by 1*24+20 =
		// 44.
		back.localScale = new Vector3(text.relativeSize.x * font_size + 25 ,text.relativeSize.y *font_size +20,1);

		ann2_main.enabled = true;
		_System.music_manager.Play_effect(music_name.notice, 1, music_name.none);
		//公告板自动关闭
		StartCoroutine("close_mes");
	}

	[SerializeField] UnityEngine.Transform facecopy;  //创建表情喷剂

	private float perline_y = -25;


	/// <summary>
	/// Takes the code after the last "/" in the text: the slash plus two characters. It swaps that
	/// code for four spaces and places a face clone at the matching spot. Each pass handles one
	/// code and starts the next pass, up to 5 in total.
	/// </summary>
	private IEnumerator CreatFace(Transform tran,UILabel tex,int times)
	{
		yield return new WaitForFixedUpdate();
		string texinfo = tex.text;
		if(texinfo.Contains("/"))
		{
			int index = texinfo.LastIndexOf("/");
			if(texinfo.Length<(index+3))
			{
				yield break;
			}
			string facenum = texinfo.Substring(index,3);
			Dictionary<string,faceInfo> fi = _System.dateBase.faceinfo;
			
			if(!fi.ContainsKey(facenum))
			{
				StartCoroutine(CreatFace(tran,tex,times));
				yield break;
			}

			tex.text = texinfo.Substring(0,index)+"    "+texinfo.Substring(index+3);

			UILabel texttest = tran.FindChild("textest").GetComponent<UILabel>();
			if(tex.lineWidth!=0){
				texttest.lineWidth = tex.lineWidth;
			}

			texttest.transform.localPosition = new Vector3(tex.transform.localPosition.x- texttest.relativeSize.x*texttest.transform.localScale.x/2,tex.transform.localPosition.y,tex.transform.localPosition.z);
			texttest.text = texinfo.Substring(texinfo.IndexOf("\n")+1,index - texinfo.IndexOf("\n")-1)+"  ";
			Vector2 creatpos = tran.FindChild("textest").GetComponent<UILabel>().relativeSize;

			GameObject o = Instantiate(facecopy.gameObject) as GameObject; //基于索取对象的克隆游戏对象
			
			Transform face = o.transform;
			face.parent = tran;
			Debug.Log(creatpos.y);
			if(creatpos.y==1)
			{
				face.localPosition = new Vector3(texttest.transform.localScale.x*creatpos.x-24,-45,0);
				Debug.Log(face.localPosition);
			}
			else
			{
				face.localPosition = new Vector3(texttest.transform.localScale.x*creatpos.x-24,-45 + perline_y,0);
				Debug.Log(face.localPosition);
			}
			
			
			face.localScale = facecopy.localScale;
			face.GetComponent<UISprite>().spriteName = facenum.Replace("/",string.Empty);

			times++;
			if(times>=5)
			{
				yield break;
			}
			StartCoroutine(CreatFace(tran,tex,times));
		}
		
	}
	
	/// <summary>
	/// 公告板自动关闭
	/// </summary>
	/// <returns></returns>
	private IEnumerator close_mes()
	{
		yield return new WaitForSeconds(2.9f);
		UIPanel main = ann2.GetComponent<UIPanel>();
		main.enabled = false;
	}

	/// <summary>
	/// type 1是公告板一 2是广播
	/// </summary>
	/// <param name="type"></param>
	/// <param name="mes"></param>
	/// <returns></returns>
	private IEnumerator later_mes(int type,string mes)
	{
		switch(type){
		case 1:
			// Each call uses the current delay and then shortens it for the next queued call, by
			// 20 for the board and 5 for the bubble.
			yield return new WaitForSeconds(newwait1);
			newwait1-=20;
			Set_ann1(mes);
			break;
		
		case 2:
			yield return new WaitForSeconds(newwait2);
			newwait2-=5;
			Set_ann2(mes);
			break;

		}
	}

	private float string_to_time(string mes)
	{
		float result = 0;
		int _length = mes.Length;
		Debug.Log(_length);
		// Under 30 characters maps to 20, anything longer to 50.
		if(_length<30)
		{
			result = 20;
		}
		else
		{
			result  = 50;
		}
		return(result);
	}

	public void set_monitor()
	{
		GameObject monitor = this.transform.FindChild("monitor").gameObject;
		// Toggles the "monitor" child and all its descendants between active and inactive.
		if(monitor.active)
		{
			monitor.SetActiveRecursively(false);
		}
		else
		{
			monitor.SetActiveRecursively(true);
		}
	}

}
