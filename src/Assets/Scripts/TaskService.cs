using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 任务树列表管理模块
/// </summary>
public class TaskService : MonoBehaviour {

	/// <summary>
	/// Both fields are static, so every instance shares them and they outlive scene loads.
	/// </summary>
	public static int count = 0;

	public static string taskstring;

	public static void ClearAll()
	{
		taskstring = "";
		count = 0;
		DB.Set_Session ("TaskList", "");
	}

	public static void AddTask(string tsk)
	{
		// Joining onto an empty or null string leaves a leading comma, which the next step drops.
		// For example, "" + "," + "A" gives ",A", which is stored as "A".
		taskstring = taskstring + "," + tsk;
		if (taskstring.Substring (0, 1).Equals (",")) {
			taskstring = taskstring.Substring (1, taskstring.Length - 1);
		}
		count++;
		DB.Set_Session ("TaskList", taskstring);
		print ("taskstring=" + taskstring);
	}

	/// <summary>
	/// 获取所有任务树，这里只能使用在HOME，因为里面包含了Total
	/// </summary>
	/// <returns>The task list.</returns>
	public static string GetTaskList()
	{
		return DB.Get_SessionDefault ("TaskList", taskstring);
	}

	/// <summary>
	/// 获取当前要执行的任务树， 注意this model old 方法，仅限自己使用用于在Menu后的GoToNext方法
	/// </summary>
	/// <returns>The task.</returns>
	public static string GetTask()
	{
		return "";
	}

	/// <summary>
	/// 删除目标任务。
	/// </summary>
	/// <param name="tsk">Tsk.</param>
	public static void DeleteTask(string tsk)
	{
		List<string> tasks = new List<string> (taskstring.Split (','));
		// count only drops when an entry was really removed. Remove takes just the first of any
		// duplicates.
		if (tasks.Remove (tsk)) count--;
		taskstring = string.Join (",", tasks.ToArray ());
		DB.Set_Session ("TaskList", taskstring);
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
}
