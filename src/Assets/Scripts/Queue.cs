/*
 * Shows queued messages one at a time, in red, in a text box (Messagebox, else
 * Canvas/Message/Text). The key list and text table are static, so every Queue component shares
 * one queue, and a key already queued keeps its first text and place. Start moves the session
 * queue into memory and empties it; after that, pop must be called each frame. When pop has run
 * timer_blank seconds while no message is showing, RefreshSecond reads the session queue again,
 * shows the oldest key, removes it from both queues, waits timer_flash seconds and clears the box;
 * BlankSecond then allows the next message.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 消息队列组件（Tips 的孪生版本）：Home、Marketing、Province 等场景的提示消息，
/// 按进入顺序逐条以红字显示在消息栏（默认 Canvas/Message/Text），显示 timer_flash 秒，空白 timer_blank 秒。
/// 消息来源：push / Enqueue（如 Message.MessageList），以及 DB.AddMessage 写入 session "MessageQueue" 的消息。
/// 调用方每帧调用 pop()。
/// </summary>
public class Queue : MonoBehaviour {

	//初始化读取Session的消息（DB.AddMessage 写入），到global Queue中
	public string _messagename = "MessageQueue";

	//显示消息的文本框；未指定时使用 Canvas/Message/Text
	public GameObject Messagebox;

	//现在是否结束了
	public bool processend = true;
	//显示空白时间
	public float timer_blank = 2;
	//显示内容时间
	public float timer_flash = 6;

	private float timer = 0f;

	//待显示的消息：键按进入顺序排列
	private static List<string> QueueKeys = new List<string>();
	private static Dictionary<string, string> QueueList = new Dictionary<string, string>();

	// Use this for initialization
	void Start () {
		string msgs = DB.Get_Session(this._messagename);
		if (msgs.Equals("0")) { msgs = ""; }

		//读取了以后立刻清空
		DB.Set_Session(this._messagename, "");

		// Session strings of four characters or fewer, such as the emptied "", are taken as
		// holding no messages.
		if (msgs.Length > 4) {
			//message to dict
			this.Enqueue(DB.Json2Dict(msgs));
		}
		timer = 0.0f;
	}

	public void Enqueue(Dictionary<string, string> msglist)
	{
		if (msglist == null) return;
		foreach (KeyValuePair<string, string> kvp in msglist) {
			Add(kvp.Key, kvp.Value);
		}
	}

	public void push(string key, string value)
	{
		Add(key, value);
	}

	public void pop()
	{
		timer += Time.deltaTime;
		if (timer >= timer_blank) {
			timer = 0f;
			// timer is reset even while a message is showing, so the blank time starts over on
			// every call in that state.
			if (this.processend) StartCoroutine(RefreshSecond(timer_flash));
		}
	}

	private static void Add(string key, string value)
	{
		if (key == null || key.Length == 0) return;
		// A duplicate key is ignored, not updated, unlike Message.Message_Add.
		if (!QueueList.ContainsKey(key)) {
			QueueList.Add(key, value == null ? "" : value);
			QueueKeys.Add(key);
		}
	}

	IEnumerator RefreshSecond(float waitTime)
	{
		//重新取一次queue
		string queue = DB.Get_Session(this._messagename);
		if (queue.Length > 4) {
			Enqueue(DB.Json2Dict(queue));
		}

		if (QueueKeys.Count > 0) {
			string firstkey = QueueKeys[0];
			string vv = QueueList[firstkey];
			processend = false;

			print("消息：" + firstkey + "=" + vv);
			string shown = "<color=#FF0000>" + vv + "</color>";
			Text box = MessageText();
			if (box != null) {
				box.text = shown;
			}

			//从session的队列和内存队列中移除
			if (queue.Length > 4) {
				DB.Set_Session(this._messagename, DelMessage(queue, firstkey));
			}
			QueueList.Remove(firstkey);
			QueueKeys.Remove(firstkey);

			// 暂停n秒：即消息内容显示时间
			yield return new WaitForSeconds(waitTime);

			//其他代码没有改写消息栏时才清空
			box = MessageText();
			// The box is cleared only if it still holds this message, so text written by other
			// code during the wait is kept.
			if (box != null && box.text == shown) {
				box.text = "";
			}
			StartCoroutine(BlankSecond(timer_blank));
		}
	}

	IEnumerator BlankSecond(float waitTime)
	{
		// 空白时间
		yield return new WaitForSeconds(waitTime);
		// Setting timer to timer_blank lets the very next pop reach the threshold and show the
		// next message without another blank gap.
		timer = timer_blank;	//空白时间已过：下一次 pop 即显示下一条
		processend = true;
	}

	private Text MessageText()
	{
		GameObject box = Messagebox;
		if (box == null) {
			box = GameObject.Find("Canvas/Message/Text");
		}
		if (box == null) return null;
		return box.GetComponent<Text>();
	}

	//session消息队列（DB.AddMessage 的格式 [{"key":"value"},...]）删除一个键
	private static string DelMessage(string queue, string key)
	{
		Dictionary<string, string> rest = DB.Json2Dict(queue);
		rest.Remove(key);
		string result = "";
		foreach (KeyValuePair<string, string> kvp in rest) {
			if (result.Length > 0) result += ",";
			result += "{\"" + kvp.Key + "\":\"" + kvp.Value + "\"}";
		}
		if (result.Length == 0) return "";
		return "[" + result + "]";
	}
}
