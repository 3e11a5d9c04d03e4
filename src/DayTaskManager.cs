using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Daily task screen: lists the reply's tasks (Task.getDailyTaskList), each with its goals'
/// progress and a go button that jumps to the task's screen.
/// </summary>
public class DayTaskManager : MonoBehaviour
{
	[SerializeField]
	private Transform list;
	/// <summary>
	/// The row prefab, UI/_DayTask/day_item.
	/// </summary>
	[SerializeField]
	private GameObject item;

	public void SetInfo(ISFSObject result)
	{
		if (!result.ContainsKey("list"))
		{
			Debug.LogError("日常任務沒有=list=字段");
			return;
		}
		ISFSArray tasks = result.GetSFSArray("list");
		for (int i = 0; i < tasks.Count; i++)
		{
			ISFSObject task = tasks.GetSFSObject(i);
			Transform row = (Instantiate(item) as GameObject).transform;
			row.parent = list;
			row.name = "task" + i;
			row.FindChild("name").GetComponent<UILabel>().text = task.GetUtfString("taskName");
			ISFSArray goals = task.GetSFSArray("finishCondition");
			string progress = string.Empty;
			for (int j = 0; j < goals.Count; j++)
			{
				ISFSObject goal = goals.GetSFSObject(j);
				progress += (j > 0 ? "     " : "") + goal.GetUtfString("desc") + "(" + goal.GetInt("finishedCount") + "/" + goal.GetInt("requireCount") + ")";
			}
			row.FindChild("progress").GetComponent<UILabel>().text = progress;
			// The go button's SendMessageToGameObject hands its own name to its TaskClick.lets_go,
			// so the button is named after the task's target.
			row.FindChild("go").name = task.GetSFSObject("otherParam").GetUtfString("target");
		}
		list.GetComponent<UIGrid>().Reposition();
	}
}
