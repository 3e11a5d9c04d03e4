/*
 * Turns a SmartFoxServer task list into task records and shows them in two panels: a list of rows
 * and a detail view. GetTask keeps type-2 tasks and then type-3 tasks under keys 0, 1, 2 and so
 * on. It then starts set_info, which builds one row per task by cloning "task0" and selects the
 * first task. SetTaskInfo remembers the highlighted row in taskid, so it can clear its check mark
 * next time. It then rebuilds the reward slots, cloning them from "reward_tool0". SetWeakGuide
 * keeps checking taskid to move the guide arrow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class TaskManager : MonoBehaviour {

	public Transform task_list;
	public UILabel task_info;
    [SerializeField]
    private UITexture warmming;

	public Transform target_list;
	public UILabel target0;

	public Transform reward_list;
	public UILabel reward0;
	public Transform reward_tool;

    [SerializeField]
    private List<UIAtlas> atlas;

	public UIAtlas atl_item,cailiao,baoshi;

	/// <summary>
	/// One parsed task. target0 and reward0 hold the ready-made display strings, with NGUI colour
	/// tags, built in GetTask.
	/// </summary>
	private class task
	{
		public int taskId;
		public string TaskSerialNum;
		public int taskType;
		public string taskName;
		public int taskState;
		public string taskDesc;
		public finishCondition[] target;
		public finishReward[] reward;

		/// <summary>
		/// Only tool rewards are stored in reward, packed at the front. The array is sized to all
		/// rewards, so the slots past this count stay null.
		/// </summary>
		public int tool_reward_count;

		public string task_amt;

		public string target0 =string.Empty;
		public string reward0 = string.Empty;
	}
	public class finishCondition
	{
		public string desc;
		public int requireCount;
		public int finishedCount;
	}
	/// <summary>
	/// Holds one tool reward; toolindexName is the key into toolinfo that gives the icon sprite.
	/// </summary>
	public class finishReward
	{
		public string type;
		public string key;
		public int value;
		public string toolindexName;
		public int tooltype;
	}

	
	/// <summary>
	/// The keys run from 0 to Count-1 and double as the row index "task"+i.
	/// </summary>
	private Dictionary<int,task>  tasklist=new Dictionary<int, task>();
	public string amt = string.Empty;
	/// <summary>
	/// Index of the highlighted row, or -1 for none. _Taskid mirrors it in a static field.
	/// </summary>
	public int taskid = -1;
	public static int _Taskid = -1;
	void Start () {
        StartCoroutine(SetWeakGuide());
        taskid =-1;
	}

	private void delete_label(Transform _tran)
	{
		int count= _tran.GetChildCount();
		for (int i=0; i<count; i++) {
			UILabel _label = _tran.GetChild(i).GetComponent<UILabel>();
			if (_label.text == string.Empty) {
				break;			
			}
			_label.text = string.Empty;
		}
	}
	/// <summary>
	/// Hides icon, name and frame on the template slot "reward_tool0" and destroys every other
	/// slot. This way SetTaskInfo always starts from one hidden slot.
	/// </summary>
	private void reset_tool () {
		Transform reward_list=transform.FindChild("reward_tool_list");
		int rlc=reward_list.GetChildCount();

		for (int i=0; i<rlc; i++) {
			Transform reward_t=reward_list.GetChild(i);
			if(reward_t.name=="reward_tool0"){
				UISprite icon=reward_t.FindChild("icon").GetComponent<UISprite>();
				UILabel name=reward_t.FindChild("name").GetComponent<UILabel>();
                UISprite kuang = reward_t.FindChild("kuang").GetComponent<UISprite>();
                kuang.enabled = false;
				icon.enabled=false;
				name.enabled=false;
			}
		else
		{
				UISystemManager.uiManager.DestroyResources(reward_t.gameObject);
			
			}
		}
	}
	//将数据保存进字典
	public void GetTask (ISFSObject result) {		
		// If the "list" key is missing, the error is logged and the previous tasklist stays shown.
		if(!result.ContainsKey("list"))
		{
			Debug.LogError("任務出錯,沒有這個=list=字段");
			return ;						
		}
		// Tasks are first keyed by their position in the response: tasklist_m holds type 2,
		// tasklist_y holds type 3, and tasklist_g receives the merged, renumbered result.
		Dictionary<int,task>  tasklist_m=new Dictionary<int, task>();
		Dictionary<int,task>  tasklist_y=new Dictionary<int, task>();
		Dictionary<int,task>  tasklist_g=new Dictionary<int, task>();

		ISFSArray m_i_array= result.GetSFSArray("list");

		int length = m_i_array.Count;
		for (int num=0; num<length; num++) {
			ISFSObject m_a_task= m_i_array.GetSFSObject(num);
			task tas_m = new task();
			tas_m.taskId=m_a_task.GetInt("taskId");
			tas_m.TaskSerialNum=m_a_task.GetUtfString("TaskSerialNum");
			tas_m.taskType=m_a_task.GetInt("taskType");
			tas_m.taskName=m_a_task.GetUtfString("taskName");
			tas_m.taskState=m_a_task.GetInt("taskState");
			tas_m.taskDesc=m_a_task.GetUtfString("taskDesc");
			ISFSObject task_par=m_a_task.GetSFSObject("otherParam");
			// The "target" value inside otherParam becomes amt when the task is selected.
			tas_m.task_amt =task_par.GetUtfString("target");


			ISFSArray array_task_finishCondition=m_a_task.GetSFSArray("finishCondition");
			int arraylength=array_task_finishCondition.Count;
			tas_m.target=new  finishCondition[arraylength];
			for(int i = 0; i < arraylength; i++ )
			{
				ISFSObject task_finishCondition=array_task_finishCondition.GetSFSObject(i);
				tas_m.target[i] =new finishCondition();
				tas_m.target[i].desc=task_finishCondition.GetUtfString("desc");
				tas_m.target[i].requireCount=task_finishCondition.GetInt("requireCount");
				tas_m.target[i].finishedCount=task_finishCondition.GetInt("finishedCount");

				// Conditions are joined with five spaces. A condition whose finished count equals
				// its required count is shown green, otherwise red, and each ends by switching
				// back to black, for example "Kill([ff2222]3/5[000000])".
				if (i > 0) {
					tas_m.target0 += "     ";
				}
				if(tas_m.target[i].finishedCount == tas_m.target[i].requireCount)
				{
					tas_m.target0+=tas_m.target[i].desc+"([00CC00]"+tas_m.target[i].finishedCount+"/"+tas_m.target[i].requireCount+"[000000])";
				}
				else
				{
					tas_m.target0+=tas_m.target[i].desc+"([ff2222]"+tas_m.target[i].finishedCount+"/"+tas_m.target[i].requireCount+"[000000])";
				}
			}
			
			ISFSArray array_task_finishReward=m_a_task.GetSFSArray("finishReward");
			int arraylength_reward=array_task_finishReward.Count;
			tas_m.reward=new  finishReward[arraylength_reward];
			int rewardindex=0;
			for(int i = 0; i < arraylength_reward; i++ )
			{
				ISFSObject task_finishReward=array_task_finishReward.GetSFSObject(i);
				// Tool rewards go into the reward array; every other type is written into the text
				// of reward0.
				if(task_finishReward.GetUtfString("type")=="tool")
				{
					tas_m.reward[rewardindex] =new finishReward();
					tas_m.reward[rewardindex].type=task_finishReward.GetUtfString("type");
					tas_m.reward[rewardindex].key=task_finishReward.GetUtfString("key");
					tas_m.reward[rewardindex].value=task_finishReward.GetInt("value");
					tas_m.reward[rewardindex].toolindexName=task_finishReward.GetUtfString("indexName");
					tas_m.reward[rewardindex].tooltype=task_finishReward.GetInt("toolType");
					rewardindex++;
				}
				else
				{
				
					// The separator uses i, the index among all rewards, tools included. For
					// rewards gold, exp, tool and gem, the result is "gold: 100     exp: 50", then
					// a line break, then "gem: 5".
					if (i > 0) {
						if(i==3){
							tas_m.reward0 += "\n";
						}
						else{
							tas_m.reward0 += "     ";
						}
					}
					tas_m.reward0 =tas_m.reward0+task_finishReward.GetUtfString("key")+": "+task_finishReward.GetInt("value");	
				}
			
		}
			tas_m.tool_reward_count=rewardindex;
			// Tasks of any type other than 2 or 3 are dropped here.
			if (tas_m.taskType==2) {
				tasklist_m.Add(num,tas_m);
			}
			else if (tas_m.taskType==3)
			{
				tasklist_y.Add(num,tas_m);
			}
	}
		// All type-2 tasks come before type-3 tasks, renumbered from 0 in the order Values gives
		// them, so the keys match the row names.
		int len_m=tasklist_m.Count;
		int len_y=tasklist_y.Count;
		int new_index=0;
		if (len_m>0) {
			foreach(task task_temp in tasklist_m.Values){
				if(task_temp==null)continue;
				tasklist_g.Add(new_index++,task_temp);					
			}
		}
		if (len_y>0) {
			foreach(task task_temp in tasklist_y.Values){
				if(task_temp==null)continue;
				tasklist_g.Add(new_index++,task_temp);					
			}
		}
		
		tasklist = tasklist_g;
		StartCoroutine(set_info());
	 
		
	}
	/// <summary>
	/// Yielding the bool waits one frame after the rows are built before selecting. SetTaskInfo(0)
	/// needs tasklist to hold key 0.
	/// </summary>
	IEnumerator  set_info () {
		yield return  SetTaskList();
		SetTaskInfo(0);
	}

	//设置任务列表
	bool SetTaskList () {

		// Row i>0 is cloned from "task0" under the same parent with the same local transform, and
		// named "task"+i so that FindChild can find it afterwards. UIGrid then lays the rows out.
		int len=tasklist.Count;
		Transform task_lis=null;
		for (int i=0;i<len ;i++) {		
			task task_el=tasklist[i];
			if(i>0)
			{
				task_lis=task_list.FindChild("task0");
				GameObject newtask_list=Instantiate(task_lis.gameObject) as GameObject;
				newtask_list.name="task"+i;
				newtask_list.transform.parent=task_lis.parent;
				newtask_list.transform.localPosition=task_lis.localPosition;
				newtask_list.transform.localRotation=task_lis.localRotation;
				newtask_list.transform.localScale=task_lis.localScale;

				}
			

			task_lis=task_list.FindChild("task"+i);
			UILabel task_type=task_lis.FindChild("task_type").GetComponent<UILabel>();
			UILabel task=task_lis.FindChild("task").GetComponent<UILabel>();
			UISlicedSprite kuang=task_lis.FindChild("Background").GetComponent<UISlicedSprite>();
			task_type.enabled=true;
			task.enabled=true;
			kuang.enabled=true;
			if(task_el.taskType==2)
			{
				task_type.text="[00CC00]"+MutliLanguage.GetText("taskbat_tip1");
			}
			if(task_el.taskType==3)
			{
				task_type.text="[00aeef]"+MutliLanguage.GetText("taskbat_tip2");
			}
			task.text=task_el.taskName;

			task_lis.GetComponent<TaskClick>().SetId(i);
		}

		task_list.GetComponent<UIGrid> ().Reposition();
		return true;
	}

	/// <summary>
	/// Clears the previous row's check mark, checks row num, and then rebuilds the detail labels
	/// and reward slots from tasklist[num].
	/// </summary>
	public void SetTaskInfo(int num){

		if (taskid != -1) {
			UISprite check_m = task_list.FindChild("task" + taskid).FindChild ("Checkmark").GetComponent<UISprite> ();
			check_m.enabled = false;		
		}
		UISprite check = task_list.FindChild ("task" + num).FindChild ("Checkmark").GetComponent<UISprite> ();
		check.enabled = true;
		
		target0.text = string.Empty;
		reward0.text = string.Empty;
		
		reset_tool ();
		
		_Taskid = num;
		taskid = num;
		task task_el = tasklist[num];
		amt=tasklist[num].task_amt;
		task_info.text = task_el.taskDesc;
		int count_tar= task_el.target.Length;

		target0.text =task_el.target0;

		int count_tool_re= task_el.tool_reward_count;
		// The first tool uses the template slot. Each later tool is cloned from the slot made just
		// before it, so three tools give reward_tool0, reward_tool1 and reward_tool2.
		bool diyige=true;
		Transform reward_tool_list=reward_tool.FindChild("reward_tool0");
		//数量文字
		reward0.text=task_el.reward0;
		//道具
		for (int i=0; i<count_tool_re; i++) {
						
			if(reward_tool_list.name=="reward_tool0"&&diyige)
			{
				diyige=false;
			}
			else
			{
				GameObject newlist=Instantiate(reward_tool_list.gameObject) as GameObject;
				newlist.name="reward_tool"+i;
				newlist.transform.parent=reward_tool_list.parent;
				newlist.transform.localPosition=reward_tool_list.localPosition;
				newlist.transform.localRotation=reward_tool_list.localRotation;
				newlist.transform.localScale=reward_tool_list.localScale;
				reward_tool_list=newlist.transform;
			}
			UISprite icon=reward_tool_list.FindChild("icon").GetComponent<UISprite>();
			UILabel name=reward_tool_list.FindChild("name").GetComponent<UILabel>();
			UISprite kuang=reward_tool_list.FindChild("kuang").GetComponent<UISprite>();
			kuang.enabled=true;
			name.enabled=true;
			// The sprite name comes from toolinfo. The icon uses the first atlas in the list that
			// has that sprite, and keeps its current atlas if none does.
			string tutemp=_System.dateBase.toolinfo[task_el.reward[i].toolindexName].tu_name;
            foreach (UIAtlas a in atlas)
            {
                if (a.GetSprite(tutemp) != null)
                {
                    icon.atlas = a;
                    break;
                }
            }
			icon.spriteName=tutemp;
			icon.enabled=true;
			name.text=task_el.reward[i].key;
			reward_tool.GetComponent<UIGrid>().Reposition();
		}
	}

    /// <summary>
    /// Maps a task id to a tips_step value. Unknown ids leave tips_step unchanged, but the id is
    /// still stored in uiManager.taskid.
    /// </summary>
    private void freshman_task(string _taskid)
    {
        Debug.Log(_taskid);
        switch (_taskid)
        {
            case "20001":
                UISystemManager.uiManager.tips_step = 9;
                break;
            case "20002":
                UISystemManager.uiManager.tips_step = 14;
                break;
            case "20003":
                UISystemManager.uiManager.tips_step = 21;
                break;
            case "20004":
                UISystemManager.uiManager.tips_step = 31;
                break;
            case "20005":
                UISystemManager.uiManager.tips_step = 52;
                break;
            case "20006":
                UISystemManager.uiManager.tips_step = 58;
                break;
            case "20007":
                UISystemManager.uiManager.tips_step = 67;
                break;
            case "20008":
                UISystemManager.uiManager.tips_step = 75;
                break;
            case "20009":
                UISystemManager.uiManager.tips_step = 84;
                break;
            case "20010":
                UISystemManager.uiManager.tips_step = 91;
                break;
            case "20011":
                UISystemManager.uiManager.tips_step = 100;
                break;
            case "20012":
                UISystemManager.uiManager.tips_step = 109;
                break;
            case "20013":
                UISystemManager.uiManager.tips_step = 117;
                PlayerPrefs.SetInt("tips_step", 116);
                break;
        }


            UISystemManager.uiManager.taskid = _taskid;
       
	}
	
	private void Click_daytask () {
        _System.netWorld.SendQuestionScenceInfo("Task.getDailyTaskList", true, true);
	}

    /// <summary>
    /// Runs only for new players while the weak guide is on. After each 0.5-second wait it places
    /// or hides the arrow and restarts itself, and the loop ends when the "WeakGuide" object is
    /// missing or either flag is off.
    /// </summary>
    IEnumerator SetWeakGuide()
    {
        if (!WeakGuide.isWeakGuide)
        {
            yield break;
        }
        if (!GameDate.isNewPlay)
        {
            yield break;
        }
        yield return new WaitForSeconds(0.5f);
        Transform weak = UISystemManager.uiManager.transform.FindChild("WeakGuide");
        if (weak == null)
        {
            yield break;
        }
        WeakGuide weakguide = weak.GetComponent<WeakGuide>();

        // Only while row 0 is selected does the arrow point left at "goon". setps keeps SetArrow
        // from being called again while it is already shown.
        if (taskid != 0)
        {
            weakguide.SetArrowEnable(false);
            setps = -1;
        }
        else
        {
            if (setps != 0)
            {
                setps = 0;
                weakguide.SetArrow(transform.FindChild("goon").position, weakguide.strDes[1], eArrowType.left);
            }
        }
        
        StartCoroutine(SetWeakGuide());

        yield break;
    }

    /// <summary>
    /// -1 means the arrow is hidden, and 0 means it points at "goon".
    /// </summary>
    private int setps = -1;
}
