/*
 * Shows queued messages one at a time in a popup box, alternating a display period with a blank
 * period. Messages come as JSON from the session entry named by _messagename, are turned into a
 * dictionary by DB.Json2Dict, and are merged into the static QueueList that every Tips instance
 * shares. Update calls pop each frame, and every timer_blank seconds pop starts RefreshSecond if
 * no message is in progress. RefreshSecond shows one entry and pauses the Province component on
 * the same object. BlankSecond then hides the box, resumes Province and reopens the cycle.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Tips : MonoBehaviour {

	private string udpmessage;

	//初始化读取Session的消息，到global Queue中
	public string _messagename;

	//定义提示框body
	public GameObject Tipsbox;

	//现在是否结束了
	public bool processend=true;
	//显示空白时间
	public float timer_blank = 2;
	//显示内容时间
	public float timer_flash = 6;
	// Use this for initialization
	void Start () {

		string msgs=DB.Get_Session(this._messagename);
		// A stored value of "0" counts as no messages.
		if(msgs.Equals("0")){msgs="";}

		//读取了以后立刻清空
		DB.Set_Session (this._messagename, "");  

		// Strings of four characters or fewer are treated as empty and are not parsed. The session
		// entry is already cleared at this point, so these messages now live only in QueueList.
		if(msgs.Length>4  ){
			//message to dict
			this.Enqueue(DB.Json2Dict(msgs));
		}
		timer=0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		pop();
	}
	
	public void Enqueue(Dictionary<string,string> msglist)
	{
		foreach (KeyValuePair<string, string> kvp in msglist){
			// A key already in the queue keeps its first text; later duplicates are dropped.
			if(!Tips.QueueList.ContainsKey(kvp.Key))
				Tips.QueueList.Add(kvp.Key,kvp.Value);
		}
		
	}
	
	public void push( string key,string value)
	{
		if(!Tips.QueueList.ContainsKey(key))
			Tips.QueueList.Add(key,value);
		Tipsbox.transform.SetAsLastSibling();
		Tipsbox.SetActive (true);
	}
	private float timer=0f;
	public void pop()
	{
		timer+=Time.deltaTime;
		if(timer>=timer_blank){
			timer=0f;
			// processend stays false from display until BlankSecond finishes. With timer_blank 2
			// and timer_flash 6, each message shows for 6 s, then 2 s blank, then up to 2 s until
			// the next pop tick.
			if(this.processend)StartCoroutine (RefreshSecond(timer_flash));
		}else if(timer>=0.0f){
		}
	}
	
	IEnumerator RefreshSecond(float waitTime)
	{	
		
		//重新取一次queue
		string queue = DB.Get_Session (this._messagename);
		if (queue.Length > 4) {
			Enqueue(DB.Json2Dict(queue));
		}



		string firstkey="";
		// Takes the first key with a non-empty name, in the dictionary's enumeration order.
		foreach(string key in Tips.QueueList.Keys){
			firstkey= key;
			if(firstkey.Length>0)break;
		}
		if(firstkey.Length>0){
			
			processend =false;
			if(Tips.QueueList.ContainsKey(firstkey)){
				if(Tips.QueueList[firstkey]!=null){
					
					base.GetComponent<Province>().pause=true;
					string vv=Tips.QueueList[firstkey].ToString();
					
					Tipsbox.transform.Find("TipTitle").GetComponent<Text>().text=firstkey;
					Tipsbox.transform.Find("TipDesc").GetComponent<Text>().text=vv;
					Tipsbox.SetActive (true);
					
				}
			}
			// Also drops the shown message from the session JSON, so the refetch at the top of the
			// next cycle does not queue it again.
			queue=Util.DelJsondata(queue,firstkey, Tips.QueueList[firstkey]);
			DB.Set_Session (this._messagename, queue);  
			Tips.QueueList.Remove(firstkey);
			// 暂停n秒：即消息内容显示时间
			yield return new WaitForSeconds (waitTime);  
			
			StartCoroutine (BlankSecond(timer_blank));  
			
		}
	}
	
	IEnumerator BlankSecond(float waitTime)
	{
		// 暂停后关掉控制框， 即空白时间
		yield return new WaitForSeconds(waitTime);
		Tipsbox.SetActive (false);
		base.GetComponent<Province> ().pause = false;
		timer = 0f;
		processend=true;
	}
	
	public void hide()
	{
		Tipsbox.SetActive (false);
		base.GetComponent<Province> ().pause = false;
		timer = 0f;
		// Calling pop right after resetting timer only adds this frame's delta, so the next
		// message waits for the normal blank interval.
		pop();

	}

	public static Dictionary<string,string> QueueList=new Dictionary<string,string>();
		
}
