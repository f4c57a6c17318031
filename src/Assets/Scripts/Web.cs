/*
 * Sends form posts and GET requests to the game server through a single Web component, then turns
 * each reply into DB session values, UI text changes and follow-up requests. The static entry
 * points (PostData, GetData, GetWebData, PostWebData, PostTask, LoadResource, Get_KeyData,
 * YunDebug) first make sure an instance exists, creating a "WebBrowser" GameObject if needed, and
 * then start a coroutine on it. Request coroutines post their fields, wait for the reply, parse
 * its XML and pass the text to ParsingXml, ParsingXml2 or ParsingTaskXml. From there
 * AfterQuery_new dispatches by method name. Several branches start new requests, so a single reply
 * can set off a chain such as Set_DecValue, then Get_DecQuery, then decision values. Callers share
 * the static form_parameters dictionary, and replydeccode is handed from each reply to its
 * handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Diagnostics;
using LitJson;
using System;
using System.Xml;
using System.Security.Cryptography;



/// <summary>
/// Singleton component: every static helper runs its coroutines on the instance held in
/// localInstance.
/// </summary>
public class Web : MonoBehaviour {
	bool isdone;	
	/// <summary>
	/// Set by Awake for the first instance, or directly by a static entry point that had to create
	/// the component itself.
	/// </summary>
	private static Web localInstance;
	public static Web web
	{
		get { return localInstance; }
	}

	/// <summary>
	/// Cleared by every static entry point and set to true at the end of DoTask, ServerRequest and
	/// ServerRequest2, but only if parsing did not throw first.
	/// </summary>
	public static bool isComplete = false;
	/// <summary>
	/// Reset to zero by each static entry point.
	/// </summary>
	public static float elapsedTime = 0f;
	public static float waitTime = 2f;
	/// <summary>
	/// Shared request fields: callers Clear it, Add their fields, then pass it on. The request
	/// coroutines copy it into a WWWForm before their first yield, and StartCoroutine runs that
	/// part synchronously, so it can be refilled right after the call returns, as After_Set_Dec
	/// does.
	/// </summary>
	public static Dictionary<string,string> form_parameters = new Dictionary<string,string>();		
	public static Dictionary<string,string> D_TaskProcess = new Dictionary<string,string>();	
	public static string wwwresult="";
	public string FileName="";
	public bool getwebdone=false;
	private string  webdata="";
	/// <summary>
	/// Assigned in ServerRequest2 only after the reply arrives and just before that reply is
	/// parsed, so the Set_DecValue and Get_DecQuery branches read the code of the request being
	/// answered.
	/// </summary>
	private string replydeccode="";//回复所属请求送出的决策编码（回复到来时选中的按钮可能已经变了）
	private HomeModel model;
	/// <summary>
	/// Picked by each entry point; ParsingTaskXml is the only parser that branches on it.
	/// </summary>
	private enum Click_Type{SUBMIT,QUERY};

	/// <summary>
	/// Keeps the first instance and destroys the GameObject of any later duplicate, so only one
	/// component answers the static calls.
	/// </summary>
	void Awake() 
	{
		wwwresult="";		
		isComplete=false;
		if (localInstance != null && localInstance != this)
		{
			Destroy(this.gameObject);
		}
		else
		{
			localInstance = this;
		}
	}

	// Use this for initialization
	void Start () {
		isdone=false;
		getwebdone=false;		
		LoadResourceCnt=0;
		LoadResourceOK=false;
		CheckBalanceCnt=0;
		CheckBalanceOK=false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	//-----------处理xml文件，读入web----------
	public static int LoadResourceCnt =0;
	/// <summary>
	/// Becomes true once LoadURLFile has finished six times.
	/// </summary>
	public static bool LoadResourceOK =false;
	public static int CheckBalanceCnt =0;
	public static bool CheckBalanceOK =false;
	
	/// <summary>
	/// Downloads FileName from DB.WebDownloadUrl() and stores the text in the session under the
	/// file name itself. On a download error it stops before counting. An empty FileName skips the
	/// download but still counts as one load.
	/// </summary>
	private IEnumerator LoadURLFile(string FileName){
		print("更新配置文件"+FileName+"成功！");
		
		string FullFileName="";
			
		if(!FileName.Equals("")){
			FullFileName=DB.WebDownloadUrl()+FileName;
			print("sPath="+FullFileName);			
			WWW www;
			www = new WWW( FullFileName );  		
			yield return www;
			
			print("ParseXml FullFileName ="+FullFileName);
			if(!string.IsNullOrEmpty(www.error)){
				print("更新配置文件"+FileName+"失败："+www.error);
				yield break;
			}
			DB.Set_Session(FileName,www.text);
		}
		

		print(FileName+"xml:="+DB.Get_Session(FileName));
		System.DateTime currentTime = System.DateTime.Now;
		currentTime = currentTime.ToUniversalTime();
		Debug.Log("xml 装载成功！"+ currentTime.ToString());
		LoadResourceCnt +=1;
		// Uses >= so that loads beyond the sixth keep the flag true; for example, six successful
		// files give count 6 and set LoadResourceOK.
		if(LoadResourceCnt>=6){
			LoadResourceOK=true;
		}
	}
	
	/// <summary>
	/// Posts the shared form_parameters to WebServerUrl()/Method and passes the reply to
	/// ParsingTaskXml, together with the page task id that identifies which task string to update.
	/// </summary>
	private IEnumerator DoTask(Click_Type _type,string Method,string pagetaskid)
	{
		getwebdone=false;
		string canshu="";
		WWWForm form = new WWWForm();		
		foreach(KeyValuePair<string, string> kvp in form_parameters )
		{
			form.AddField(kvp.Key,kvp.Value);
		    // canshu only collects "key:value" pairs for the log line below.
		    canshu+=","+kvp.Key+":"+kvp.Value;
		}	
		


		string url = "www.baidu.com";
		url=DB.WebServerUrl() +"/"+Method;
		print("url:="+url+" para["+canshu+"]");
		WWW w = new WWW(url, form);  
		yield return w;		
		
		if (w.isDone)
		{
			// A null error or an empty error string counts as success and the body is parsed; any
			// error text is only logged.
			if(w.error != null){
				if (w.error.Length>0){
					print("异常："+url+"  \r\n["+w.error+"|\r\n"+w.text+"]");
				}else if(w.error.Trim().Length==0){
					ParsingTaskXml(w.text,_type,Method,pagetaskid);				
				}
			}else{
				print("返回:"+url+" 结果["+w.text+"]");
				ParsingTaskXml(w.text,_type,Method,pagetaskid);
			}
		}
		
		isComplete = true;   
	}	
		
	/// <summary>
	/// Like ServerRequest, but it posts the dictionary the caller passes in and routes the reply
	/// through ParsingXml2. The deccode field is read up front because that dictionary may be
	/// cleared and refilled before the reply comes back.
	/// </summary>
	private IEnumerator ServerRequest2(Click_Type _type,string Method,Dictionary<string, string> _form_parameters)
	{
		
		getwebdone=false;
		string canshu="";
		string deccode=_form_parameters.ContainsKey("deccode") ? _form_parameters["deccode"] : "";
		WWWForm form = new WWWForm();		
		foreach(KeyValuePair<string, string> kvp in _form_parameters )
		{
			form.AddField(kvp.Key,kvp.Value);
		    canshu+=","+kvp.Key+":"+kvp.Value;
		}	
		


		string url = "www.baidu.com";
		url=DB.WebServerUrl() +"/"+Method;
		WWW w = new WWW(url, form);  
		yield return w;		
		// Set after the yield so that, with several requests in flight, each reply overwrites
		// replydeccode with its own code just before its handlers run synchronously.
		replydeccode=deccode;
		
		if (w.isDone)
		{
			if(w.error != null){
				if (w.error.Length>0){
					print("异常："+url+"  \r\n["+w.error+"|\r\n"+w.text+"]");
				}else if(w.error.Trim().Length==0){
					ParsingXml2(w.text,_type,Method);				
				}
			}else{
				ParsingXml2(w.text,_type,Method);
			}
		}
		
		isComplete = true;   
	}

	/// <summary>
	/// Posts the static form_parameters to WebServerUrl()/Method and routes the reply through
	/// ParsingXml. Used by PostData and GetData.
	/// </summary>
	private IEnumerator ServerRequest(Click_Type _type,string Method)
	{
		
		getwebdone=false;
		string canshu="";
		WWWForm form = new WWWForm();		
		foreach(KeyValuePair<string, string> kvp in form_parameters )
		{
			form.AddField(kvp.Key,kvp.Value);
		    canshu+=","+kvp.Key+":"+kvp.Value;
		}	

		string url = "www.baidu.com";
		url=DB.WebServerUrl() +"/"+Method;
		WWW w = new WWW(url, form);  
		yield return w;		
		
		if (w.isDone)
		{
			if(w.error != null){
				if (w.error.Length>0){
					print("异常："+url+"  \r\n["+w.error+"|\r\n"+w.text+"]");
					// Only a failed Get_Ping marks the service as disconnected and writes the
					// network-failure tip to Canvas/Background/Text_Tips; errors from other
					// methods are only logged.
					if (Method.Equals("Get_Ping")){
						DB.ServiceConnect=false;
						print("ping baidu fail，网络连接失败！");
						
						if (!DB.ServiceConnect){
							GameObject.Find("Canvas/Background/Text_Tips").GetComponent<Text>().text="网络连接失败，请检查网络！";							
						}
					}
				}else if(w.error.Trim().Length==0){
					print("返回:"+url+" 参数:"+canshu+" 结果["+w.text+"]");
					ParsingXml(w.text,_type,Method);				
				}
			}else{
				ParsingXml(w.text,_type,Method);
			}
		}
		
		isComplete = true;   
	}
	
	/// <summary>
	/// Handles task submissions. The reply's text, compared case-insensitively as "true" or
	/// "false", replaces every occurrence of Method in the session string "pagetaskid_&lt;id&gt;"
	/// with TRUE or FALSE. Example: session "Set_A,Set_B", Method "Set_A", reply "true" gives
	/// "TRUE,Set_B". For QUERY the session is left unchanged.
	/// </summary>
	private void ParsingTaskXml(string _xml,Click_Type _type,string Method,string pagetaskid)
	{
		
		string XmlData = _xml;
		XmlData = XmlData.Replace(" ","");
		XmlData = XmlData.Replace(" />","/>");
		XmlDocument xml = new XmlDocument();
		// LoadXml throws on malformed text, and an exception ends the calling coroutine before
		// isComplete is set.
		xml.LoadXml(_xml);

		string path;
		path = "/";
		// The "/" path selects the document node, so InnerText is all text content of the reply
		// joined together.
		XmlNode nodesAll = xml.SelectSingleNode(path);

		// A reply whose text contains "version" is not treated as a result at all.
		if(nodesAll.InnerText.IndexOf("version")<0){
			string	innerText=nodesAll.InnerText;
			if (innerText==null){
				innerText="";
			}
			
			if(_type==Click_Type.SUBMIT){

			if(innerText.ToUpper().Equals("True".ToUpper())){				
				DB.Set_Session("pagetaskid_"+pagetaskid, DB.Get_SessionDefault("pagetaskid_"+pagetaskid,"").Replace(Method,"TRUE"));				
			}else if(innerText.ToUpper().Equals("False".ToUpper())){
				DB.Set_Session("pagetaskid_"+pagetaskid, DB.Get_SessionDefault("pagetaskid_"+pagetaskid,"").Replace(Method,"FALSE"));	
			}else {if (innerText.Trim().Length>0){
				getwebdone=true;
				}				
			}
			getwebdone=true;
			}
			getwebdone=true;						
		}
		getwebdone=true;  	
	}

	// 增加更改后回调
	public void After_Set_TaskDone(){
		form_parameters.Clear();
		form_parameters.Add("gameuid", DB.gameuid());
		form_parameters.Add("useruid", DB.useruid());		
		form_parameters.Add("iyear",DB.GateYear());		
		Web.GetWebData("Get_TaskList",form_parameters);	
	}

	/// <summary>
	/// Get_Sales has no dedicated branch, so its reply ends up in the default branch of
	/// AfterQuery_new.
	/// </summary>
	public void After_Set_Sales(){
		form_parameters.Clear();
		form_parameters.Add("gameuid", DB.gameuid());
		form_parameters.Add("useruid", DB.useruid());		
		form_parameters.Add("iyear",DB.GateYear());		
		Web.GetWebData("Get_Sales",form_parameters);	
		WSIO.WSR_DecValues();
	}

	/// <summary>
	/// Writes the journal only while the report panel's title matches the journal title. Commas
	/// become line breaks and pipes become double tabs; for example, "a|1,b|2" is shown as "a\t\t1"
	/// and "b\t\t2" on separate lines.
	/// </summary>
	public void After_Get_BankJournal(string v){
		print("After_Get_BankJournal@web");
		//银行资金记录
		string Text_title="";		
		if(GameObject.Find("Canvas/Report/Text_title")!=null){
			Text_title=GameObject.Find("Canvas/Report/Text_title").GetComponent<Text>().text;	
		}			
		
		if (Text_title.Equals("资金流水账")){
			v=v.Replace(",","\r\n");
			v=v.Replace("|","\t\t");					
			if(GameObject.Find("Canvas/Report/Scroll View/Viewport/Content/Text_List")!=null){
				GameObject.Find("Canvas/Report/Scroll View/Viewport/Content/Text_List").GetComponent<Text>().text=v;							
			}							
		}			
	}

	/// <summary>
	/// Same formatting as After_Get_BankJournal, but checks a different title and writes to
	/// Canvas/Report/Text_List.
	/// </summary>
	public void After_Get_DecLog(string v){
		//部门决策记录
		string Text_title="";		
		if(GameObject.Find("Canvas/Report/Text_title")!=null){
			Text_title=GameObject.Find("Canvas/Report/Text_title").GetComponent<Text>().text;	
		}			
		
		if (Text_title.Equals("决策记录")){
			v=v.Replace(",","\r\n");
			v=v.Replace("|","\t\t");					
			if(GameObject.Find("Canvas/Report/Text_List")!=null){
				GameObject.Find("Canvas/Report/Text_List").GetComponent<Text>().text=v;							
			}							
		}			
	}
	
	//查询科目余额
	public void After_Get_GLBalance(string v){
		print("存储科目余额:"+v);
		
		string [] vs; 
		vs=v.Split(',');
		for (int i=0;i<vs.Length;i++){
			string tmpcode;
			string tmpvalue;		
			tmpcode=vs[i].Split(':')[0];			
			tmpvalue=vs[i].Split(':')[1];
			DB.Set_CodeBalance(tmpcode,tmpvalue);
			
			float jkye=DB.Get_SessionFloat("GL_1002");
			if (jkye>0){
				DB.bLost=false;
			}else{
				DB.bLost=true;
			}						
		}
		DB.Set_Session("LoadingCheck_Balance","1");
	}
	
    /// <summary>
    /// Same "code:value" comma format as After_Get_GLBalance, stored through
    /// DB.Set_ResourceBalance.
    /// </summary>
    public void After_Get_ResourceBalances(string v){
		string [] vs; 
		vs=v.Split(',');
		for (int i=0;i<vs.Length;i++){
			string tmpcode;
			string tmpvalue;		
			tmpcode=vs[i].Split(':')[0];			
			tmpvalue=vs[i].Split(':')[1];
			DB.Set_ResourceBalance(tmpcode,tmpvalue);	
		}
	}
	//查询科目发生额
	public void After_Get_GLChange(string v){
		print("存储科目发生额:"+v);
		
		string [] vs; 
		vs=v.Split(',');
		for (int i=0;i<vs.Length;i++){
			string tmpcode;
			string tmpvalue;		
			tmpcode=vs[i].Split(':')[0];			
			tmpvalue=vs[i].Split(':')[1];
			DB.Set_CodeChange(tmpcode,tmpvalue);
		}
	}

	//查询部门策略
	public void After_Get_DeptPolicy(string v){
		string tmpkey="";
		if(v.Length>60){
			tmpkey=v.Substring(10,Math.Min(60,v.Length-10));
			tmpkey=tmpkey.IndexOf(",")>0 ? tmpkey.Substring(0,tmpkey.IndexOf(",")-1) : "";
			tmpkey=tmpkey.Replace("\"","");
			tmpkey=tmpkey.Trim();
		}
		
		if (v.Length>0){
			print("已经获得部门策略："+tmpkey+"Policy="+v);
			DB.Set_Session(tmpkey+"Policy",v);
		}
		
	}

	/// <summary>
	/// Strips "Set_" from the decision name and posts it to Set_DecLog. It overwrites the shared
	/// form_parameters, so anything the caller had put there is lost. The Set_DecLog reply only
	/// reaches the default branch, which refreshes the session.
	/// </summary>
	public static void LogDec(string dec,string value){

		dec=dec.Replace("Set_","");
		form_parameters.Clear();
		form_parameters.Add("gameuid", DB.gameuid());
		form_parameters.Add("useruid", DB.useruid());		
		form_parameters.Add("iyear",DB.GateYear());
		form_parameters.Add("dec",dec);
		form_parameters.Add("value",value);
		Web.GetWebData("Set_DecLog",form_parameters);	
	}

	/// <summary>
	/// Requests the current close-year from the server, then reads v as a number: greater than 0
	/// continues the game, otherwise bLost is set and the bankruptcy message is written. Text that
	/// is not numeric makes float.Parse throw.
	/// </summary>
	public void After_Closeyear(string v){
		//本月余额，决定进入新年度了
		form_parameters.Clear();
		form_parameters.Add("gameuid", DB.gameuid());
		form_parameters.Add("useruid", DB.useruid());		
		Web.GetWebData("Get_Closeyear",form_parameters);			

		string returnvalue=v;						
		if (returnvalue.Length==0){
			returnvalue="0";
		}
		if (returnvalue.Equals("")){
			returnvalue="0";
		}		
		if(float.Parse(returnvalue) >0){
			print("准备进入下一个年度！");
			DB.bLost=false;
		}else{
			DB.bLost=true;
			if(GameObject.Find("Canvas/Tab3/Text_Alert")!=null){
				GameObject.Find("Canvas/Tab3/Text_Alert").GetComponent<Text>().text="<color=#FF0000>资金链断裂，你已经破产了！</color>";			
			}
			
			if(GameObject.Find("Canvas/Message/Text")!=null){												
				GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text="<color=#FF0000>资金链断裂，你已经破产了！</color>";
			}
		}					
	}

	//包括年度决策的回调数据，如销售的业务指标
	public void After_Get_DecValues(string v){				
		JsonData data = new JsonData();
		print("decvalues="+v);
			
		try{
			data = JsonMapper.ToObject(v);

			DB.Set_Session("Sales1",data["Sales1"].ToString());			
			DB.Set_Session("Sales2",data["Sales2"].ToString());
			DB.Set_Session("Sales3",data["Sales3"].ToString());
			DB.Set_Session("Shop",data["Shop"].ToString());
			DB.Set_Session("Shop1",data["Shop1"].ToString());
			DB.Set_Session("Shop2",data["Shop2"].ToString());
			DB.Set_Session("Shop3",data["Shop3"].ToString());
			DB.Set_Session("Make1",data["Make1"].ToString());
			DB.Set_Session("Make2",data["Make2"].ToString());
			DB.Set_Session("Make3",data["Make3"].ToString());
			DB.Set_Session("Price1",data["Price1"].ToString());
			DB.Set_Session("Price2",data["Price2"].ToString());
			DB.Set_Session("Price3",data["Price3"].ToString());					

			if (v.ToUpper().IndexOf("RentPlant".ToUpper())>0){
				DB.Set_Session("RentPlant",data["RentPlant"].ToString());
			}
			
			if (v.ToUpper().IndexOf("PurchasePlant".ToUpper())>0){
				DB.Set_Session("PurchasePlant",data["PurchasePlant"].ToString());
			}
			
			if (v.ToUpper().IndexOf("Plantquantity".ToUpper())>0){
				DB.Set_Session("Plantquantity",data["Plantquantity"].ToString());
			}

			if (v.ToUpper().IndexOf("Salary".ToUpper())>0){
				DB.Set_Session("Salary",data["Salary"].ToString());
			}
			
			if (v.ToUpper().IndexOf("Performance".ToUpper())>0){
				DB.Set_Session("Performance",data["Performance"].ToString());
			}


			// The trailing quote in these searches keeps a key from matching longer keys that
			// share its prefix; for example, "GL_1501\"" does not match "GL_150101".
			if (v.ToUpper().IndexOf("GL_1002\"".ToUpper())>0){
				DB.Set_Session("GL_1002",data["GL_1002"].ToString());
			}
			
			if (v.IndexOf("GL_1131\"")>0){
				DB.Set_Session("GL_1131",data["GL_1131"].ToString());
			}


			if (v.IndexOf("GL_1211")>0){
				DB.Set_Session("GL_1211",data["GL_1211"].ToString());
			}
			
			if (v.IndexOf("GL_1243\"")>0){			
				DB.Set_Session("GL_1243",data["GL_1243"].ToString());
			}
			
			if (v.IndexOf("GL_1501\"")>0){
				DB.Set_Session("GL_1501",data["GL_1501"].ToString());
			}

			if (v.IndexOf("GL_150101\"")>0){
				DB.Set_Session("GL_150101",data["GL_150101"].ToString());
			}

			if (v.IndexOf("GL_150102\"")>0){
				DB.Set_Session("GL_150102",data["GL_150102"].ToString());
			}

			if (v.IndexOf("GL_2121\"")>0){
				DB.Set_Session("GL_2121",data["GL_2121"].ToString());
			}
			
			if (v.IndexOf("GL_3101\"")>0){
				DB.Set_Session("GL_3101",data["GL_3101"].ToString());
			}

			if (v.IndexOf("GL_3131\"")>0){
				DB.Set_Session("GL_3131",data["GL_3131"].ToString());
			}

			if (v.IndexOf("GL_4101\"")>0){
				DB.Set_Session("GL_4101",data["GL_4101"].ToString());
			}			
			
			if (v.IndexOf("GL_4105\"")>0){
				DB.Set_Session("GL_4105",data["GL_4105"].ToString());
			}
			
			if (v.IndexOf("GL_5101\"")>0){
				DB.Set_Session("GL_5101",data["GL_5101"].ToString());
			}
			if (v.IndexOf("GL_5501\"")>0){
				DB.Set_Session("GL_5501",data["GL_5501"].ToString());
			}
			if (v.IndexOf("GL_5502\"")>0){
				DB.Set_Session("GL_5502",data["GL_5502"].ToString());
			}
			if (v.IndexOf("GL_5503\"")>0){
				DB.Set_Session("GL_5503",data["GL_5503"].ToString());
			}
			
			DB.Set_Session("Research1",data["Research1"].ToString());
			DB.Set_Session("Research2",data["Research2"].ToString());
			DB.Set_Session("Research3",data["Research3"].ToString());


			DB.Set_Session("Device1quantity",data["Device1quantity"].ToString());
			DB.Set_Session("Device2quantity",data["Device2quantity"].ToString());
			DB.Set_Session("Device3quantity",data["Device3quantity"].ToString());
			DB.Set_Session("PurchaseDevice1",data["PurchaseDevice1"].ToString());
			DB.Set_Session("PurchaseDevice2",data["PurchaseDevice2"].ToString());
			DB.Set_Session("PurchaseDevice3",data["PurchaseDevice3"].ToString());
			DB.Set_Session("RentDevice1",data["RentDevice1"].ToString());
			DB.Set_Session("RentDevice2",data["RentDevice2"].ToString());
			DB.Set_Session("RentDevice3",data["RentDevice3"].ToString());
			
			DB.Set_Session("cutprice",data["cutprice"].ToString());
			DB.Set_Session("DM",data["DM"].ToString());
			DB.Set_Session("NewsPaper",data["NewsPaper"].ToString());
			DB.Set_Session("TV",data["TV"].ToString());
			DB.Set_Session("BUS",data["BUS"].ToString());
			DB.Set_Session("Baidu",data["Baidu"].ToString());
			DB.Set_Session("Youku",data["Youku"].ToString());
			DB.Set_Session("EShop",data["EShop"].ToString());
			DB.Set_Session("Taobao",data["Taobao"].ToString());
			DB.Set_Session("Agent",data["Agent"].ToString());
			// Server keys prefixed with "max" are stored under different session names here:
			// maxOpportunity1 as Opportunity1, maxupt1 as upt1, and maxbidlistcount as
			// bidlistcount.
			DB.Set_Session("Opportunity1",data["maxOpportunity1"].ToString());			
			DB.Set_Session("upt1",data["maxupt1"].ToString());
			
			DB.Set_Session("maxsales1",data["maxsales1"].ToString());			
			DB.Set_Session("bidlistcount",data["maxbidlistcount"].ToString());									
			
			DB.Set_Session("userlevel",data["userlevel"].ToString());
			DB.Set_Session("income",data["income"].ToString());							
			
			
			// Runs after every key above has been stored, so the saved year snapshot includes this
			// reply.
			DB.SaveYearSession(DB.GateYear());
			
			// LastSetClick is written by the Set_DecValue branch. Before this runs, that branch
			// calls PostOk and the Get_DecQuery branch calls GetOk on a ControlGroup for the same
			// code. Only when the status string reads "1,1,0" is the group refreshed, cleared and
			// its tips shown, after which LastSetClick is emptied so the step runs once.
			string tmpkey=DB.Get_Session("LastSetClick");			
			if(tmpkey==null){
				tmpkey="";
			}	
			if (tmpkey.Length>0){
				ControlGroup cg =new ControlGroup(tmpkey);			
				if(cg.GetStatus().Equals("1,1,0")){
					cg.RefreshOk();
					cg.Clear();
					//提交成功后弹出数据反馈
					print("最新单数:"+Dept4P.get_max_customers());		
					print("弹窗消息提醒！"+tmpkey);					
					Dept4P.ClickTips(tmpkey);															
					DB.Set_Session("LastSetClick","");					
					print(tmpkey+" 决策进展：post 1,get 1,refresh 1");
				}	
			}					
		}
		catch(Exception ex){
			print("报错报错报错报错报错报错报错报错报错报错报错报错报错报错原因："+v);
			Console.WriteLine("{0} Exception caught.", ex);
		}															
	}

	//POST后回调查询
	public void After_Set_Dec(string Method){	
		if (!Method.Equals("Set_DecLog")){
			Web.LogDec(Method,"");
		}
		Web.GetWebData(Method.Replace("Set_","Get_"),form_parameters);	
		form_parameters.Clear();
		form_parameters.Add("gameuid", DB.gameuid());
		form_parameters.Add("useruid", DB.useruid());		
		form_parameters.Add("iyear",DB.GateYear());
		form_parameters.Add("ccode","1002");			
		Web.GetWebData("Get_GLBalance",form_parameters);			
		
	}
	
	/// <summary>
	/// Walks the document node's top-level children. An XML declaration's InnerText contains
	/// "version", so it is skipped, and the root element's text goes to AfterQuery_new.
	/// </summary>
	private void ParsingXml(string _xml,Click_Type _type,string Method)
	{
		
		
		string XmlData = _xml;
		XmlData = XmlData.Replace(" ","");
		XmlData = XmlData.Replace(" />","/>");
		XmlDocument xml = new XmlDocument();
		
		xml.LoadXml(_xml);

		string path;
		path = "/";
		XmlNode nodesAll = xml.SelectSingleNode(path);
		
		foreach(XmlNode node in nodesAll) 
		{
			if(node.InnerText.IndexOf("version")<0){
			string	innerText=node.InnerText;
			if (innerText==null){
				innerText="";
			}			
			
			AfterQuery_new(Method,innerText);					
			getwebdone=true;
			getwebdone=true;
			}
			getwebdone=true;
		}
		getwebdone=true;    				
		
	}
	
	/// <summary>
	/// Unlike ParsingXml, this passes the whole document's text to the view hook, the report hook
	/// and AfterQuery_new, in that order. The Click_Type is not read here, so GetWebData and
	/// PostWebData replies are handled the same way.
	/// </summary>
	private void ParsingXml2(string _xml,Click_Type _type,string Method)
	{
		
		
		string XmlData = _xml;
		XmlData = XmlData.Replace(" ","");
		XmlData = XmlData.Replace(" />","/>");
		XmlDocument xml = new XmlDocument();
		
		xml.LoadXml(_xml);

		string path;
		path = "/";
		XmlNode nodesAll = xml.SelectSingleNode(path);
		string tmpInnerText=nodesAll.InnerText;;
		AfterQuery_Report(Method,tmpInnerText);
		AfterQuery(Method,tmpInnerText);
		AfterQuery_new(Method,tmpInnerText);
		getwebdone=true;    				
		getwebdone=true;
		getwebdone=true;
	}
		
	/// <summary>
	/// Empty virtual hook that ParsingXml2 calls with every reply before the model handling; a
	/// derived class can override it.
	/// </summary>
	public virtual void AfterQuery(string Method,string v){
	//视图回调
	}
	
	/// <summary>
	/// Dispatches on the server method name for replies from ServerRequest and ServerRequest2.
	/// Branches store values in DB sessions, update UI objects found by path, or start follow-up
	/// requests whose replies come back here.
	/// </summary>
	public void AfterQuery_new(string Method,string v){
	//模型数据回调
		switch(Method){
		//增加任务进度回调
				case "Set_TaskDone": 
					After_Set_TaskDone();					
					break;	
				case "Set_Sales": 
					After_Set_Sales();					
					break;

				case "Game_New": 									
					// GameObject.Find returns null when the object is absent, so this branch, and
					// the login branches below, need the named Text object in the current scene.
					GameObject.Find("Canvas/Background/Text_Status").GetComponent<Text>().text="您已经成功新开一局游戏，马上退出重进游戏！";
					// Reloading loads the "Loading" scene after a 5-second delay, so the status
					// text stays visible until then.
					Invoke("Reloading",5);
					break;	
				case "Set_Session":					
					After_Set_Dec(Method);
					break;	

				case "Set_Closeyear":
					After_Closeyear(v);										
					break;	
				// Stores the year three times: as Closeyear, under a key with the game uid, and as
				// GateYear, which later requests send as iyear.
				case "Get_Closeyear":
					if (v.Length>0){
						DB.Set_Session("Closeyear",v);
						
						DB.Set_Session("Closeyear@"+DB.Get_GameUid(),v);
						DB.Set_Session("GateYear",v);	
					}					
					break;	

				case "User_Add": 
					DB.Set_Session("username",v);
					print("验证通过！");
					GameObject.Find("Canvas/Background/Text_Tips").GetComponent<Text>().text="";							
					Application.LoadLevel("Home");
					break;			
				case "User_Add2": 			
					DB.Set_Session("username",v);
					print("验证通过！");
					GameObject.Find("Canvas/Background/Text_Tips").GetComponent<Text>().text="";							
					Application.LoadLevel("Home");
					break;		
				// Asks for the company list again with only useruid. PostData reads the static
				// dictionary before it returns.
				case "Del_Company": 			
					form_parameters.Clear();
					form_parameters.Add("useruid", DB.useruid());										
					
					PostData("Get_Companys");
					break;									
				// Expects space-separated fields: name, phone number, team. For example, "u1 p1
				// t1" sets username u1, phonenumber p1 and teamname t1; fewer than three fields
				// throws at the index. Double spaces are reduced once beforehand.
				case "User_Query":			
					v=v.Replace("  "," ");
					if (v.Trim().Length>0){
					//用户姓名|手机号码|队伍名称						
					string tmpusername =v.Split(' ')[0];
					string tmpphonenumber =v.Split(' ')[1];
					string tmpteamname =v.Split(' ')[2];
					DB.Set_Session("username",tmpusername);
					DB.Set_Session("phonenumber",tmpphonenumber);
					DB.Set_Session("teamname",tmpteamname);
					string LessonName=DB.Get_SessionDefault("LessonName","");
						
					if (GameObject.Find("Canvas/Top/Userinformation/Text")){
						GameObject.Find("Canvas/Top/Userinformation/Text").GetComponent<Text>().text=DB.Get_SessionDefault("username","")+" "+DB.Get_SessionCompany();														
					}	
					
					if (GameObject.Find("Canvas/Top/Userinformation/Text_TeamUser")){
						GameObject.Find("Canvas/Top/Userinformation/Text_TeamUser").GetComponent<Text>().text=LessonName+DB.Get_SessionDefault("teamname","");								
					}
					}					
					break;	

				// Expects at least four pipe-separated fields. For example, "c1|t1|r1|2" sets
				// teamname t1, role r1, and both iyear and GateYear to 2; the company field is
				// read but not stored.
				case "Get_Game":					
					if(v.Length>0){
						//公司uid|队伍名称|用户角色|年度		
						string tmpcompany="";
						string tmpteamname="";
						string tmprole="";						
						string tmpiyear="";
						if(v.Split('|').Length!=0){
							tmpcompany =v.Split('|')[0];
							tmpteamname =v.Split('|')[1];
							tmprole =v.Split('|')[2];							
							tmpiyear =v.Split('|')[3];							
							
							DB.Set_Session("teamname",tmpteamname);
							DB.Set_Session("role",tmprole);
							DB.Set_Session("iyear",tmpiyear);
							DB.Set_Session("GateYear",tmpiyear);															
						}
					}
					break;
				// Same four-field format as Get_Game, but it stores company, teamname and role and
				// leaves the year unchanged.
				case "Get_UserInformation":					
					if(v.Length>0){
						//公司uid|队伍名称|用户角色|年度
						string tmpcompany="";
						string tmpteamname="";
						string tmprole="";
						string tmpiyear="";
						if(v.Split('|').Length!=0){
							tmpcompany =v.Split('|')[0];
							tmpteamname =v.Split('|')[1];
							tmprole =v.Split('|')[2];	
							tmpiyear =v.Split('|')[3];	
							
							DB.Set_Session("company",tmpcompany);	
							DB.Set_Session("teamname",tmpteamname);
							DB.Set_Session("role",tmprole);							
						}
					}
					break;					
				// A non-empty reply means login succeeded and is read as
				// first|useruid|username|iyear. The previous newmenu is saved as oldmenu, newmenu
				// is set to Home, and the Desktop scene is loaded. An empty reply shows the
				// failure tip.
				case "User_CheckPassword":				
					if (v.Length>0){
                        print("验证通过！");	
						GameObject.Find("Canvas/Background/Text_Tips").GetComponent<Text>().text="";
						string tmpfirst ="";
						string tmpuseruid ="";
						string l_username="";
						string tmpiyear="";
						
						if(v.Split('|').Length!=0){
                            tmpfirst =v.Split('|')[0];	
                            tmpuseruid =v.Split('|')[1];	
                            l_username =v.Split('|')[2];	
                            tmpiyear =v.Split('|')[3];							
							DB.Set_Session("useruid",tmpuseruid);
							DB.Set_Session("username",l_username);
							DB.Set_Session("iyear",tmpiyear);
                            DB.Set_Session("GateYear",tmpiyear);
						}
						
						string newmenu=DB.Get_SessionDefault("newmenu","Home");
						DB.Set_Session("oldmenu",newmenu);
						DB.Set_Session("newmenu","Home");
						Application.LoadLevel("Desktop");
                    }else if (v.Trim().Length==0){
                        print("验证未能通过！");
                        GameObject.Find("Canvas/Background/Text_Tips").GetComponent<Text>().text="验证未能通过";
                    }
					break;
				// Stores each "code:value" pair, then applies the bankruptcy rule only to code
				// 1002. An empty value is stored as is but counts as 0 for the check. Example:
				// "1002:-5,1122:3" sets bLost and shows the bankruptcy message, while "1002:7"
				// clears bLost.
				case "Get_GLBalance":
					if(v.Length>0){
		
					string [] vs; 
					vs=v.Split(',');
					for (int i=0;i<vs.Length;i++){
						string tmpcode;
						string tmpvalue;		
						tmpcode=vs[i].Split(':')[0];			
						tmpvalue=vs[i].Split(':')[1];
						DB.Set_CodeBalance(tmpcode,tmpvalue);

						if(tmpvalue.Length==0){
							tmpvalue="0";
						}
						if (tmpvalue.Equals("")){
							tmpvalue="0";
						}
						if(tmpcode.Equals("1002") && float.Parse(tmpvalue) <=0){
							DB.bLost=true;
							if(GameObject.Find("Canvas/Tab3/Text_Alert")!=null){
								GameObject.Find("Canvas/Tab3/Text_Alert").GetComponent<Text>().text="<color=#FF0000>资金链断裂，你已经破产了！</color>";			
							}
							
							if(GameObject.Find("Canvas/Message/Text")!=null){												
								GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text="<color=#FF0000>资金链断裂，你已经破产了！</color>";
							}								
						}else if(tmpcode.Equals("1002")){
							DB.bLost=false;
						}					
					}
					DB.Set_Session("LoadingCheck_Balance","1");
					}
					break;		
				
				case "Get_ResourceBalances":
				//部门资源余额
					if(v.Length>0){
					string [] vs; 
					vs=v.Split(',');
					for (int i=0;i<vs.Length;i++){
						string tmpcode;
						string tmpvalue;		
						tmpcode=vs[i].Split(':')[0];			
						tmpvalue=vs[i].Split(':')[1];
						DB.Set_ResourceBalance(tmpcode,tmpvalue);	
						}
					}
					break;
				// Format is "label:year|code:value|code:value...", and a pipe must appear after
				// index 0. Each value is stored as code@year, and also under the plain code when
				// year equals DB.GateYear(). Example: "y:3|Sales1:10" with GateYear 3 stores both
				// Sales1@3 and Sales1 as 10. Empty segments, such as after a trailing pipe, are
				// skipped.
				case "Get_ItemBalance":					
					
						
						if(v.Length>0){
							if(v.Length>0){
							if(v.IndexOf("|")>0){
							string [] vcustomer;							
							vcustomer=v.Split('|');
							string tmpyear;		
							tmpyear=vcustomer[0].Split(':')[1];
													
							for (int j=1;j<vcustomer.Length;j++){
								if (vcustomer[j].Length>0){
								string tmpcode;
								string tmpvalue;		
								tmpcode=vcustomer[j].Split(':')[0];			
								tmpvalue=vcustomer[j].Split(':')[1];								
								
								DB.Set_Session(tmpcode+"@"+tmpyear,tmpvalue);								
								//维护当年的年度的数值
								if (tmpyear.Equals(DB.GateYear())){
									DB.Set_Session(tmpcode,tmpvalue);
								}
								
								}
							}								
							}
							}
						}
						
					break;	
				case "Get_TaskList":
					if (v.Length>0){
						DB.Set_Session("TaskList",v);
					}
					break;
					
				case "Get_CompetitivePower":
					if (v.Length>0){
						print("竞争力="+v);
						DB.Set_Session("ResourceCompetitivePower",v);
					}
					break;	
				case "Get_CompetitivePower1":
					if (v.Length>0){
						print("竞争力1="+v);
						DB.Set_Session("ResourceCompetitivePower1",v);
					}
					break;	
				case "Get_CompetitivePower2":
					if (v.Length>0){
						print("竞争力2="+v);
						DB.Set_Session("ResourceCompetitivePower2",v);
					}
					break;					
				case "Get_CompetitivePower3":
					if (v.Length>0){
						print("竞争力3="+v);
						DB.Set_Session("ResourceCompetitivePower3",v);
					}
					break;	
					
				case "Get_DeptPolicy":
					if (v.Length>0){
					string tmpkey="";
					if(v.Length>60){
						tmpkey=v.Substring(10,Math.Min(60,v.Length-10));
						tmpkey=tmpkey.IndexOf(",")>0 ? tmpkey.Substring(0,tmpkey.IndexOf(",")-1) : "";
						tmpkey=tmpkey.Replace("\"","");
						tmpkey=tmpkey.Trim();
					}
					
					if (v.Length>0){						
						DB.Set_Session(tmpkey+"Policy",v);
					}	
					}
					break;	

				
				case "Get_Question2":				
					if(v.Length>0){
					// Every square bracket is removed, including any inside string values, so that
					// a one-element JSON array parses as a single object. The whole text is then
					// stored under that object's questionuid.
					v=v.Replace("[","");
					v=v.Replace("]","");					
						JsonData data = new JsonData();
						data = JsonMapper.ToObject(v);
						DB.Set_Session(data["questionuid"].ToString(),v);						
					
					}
					
					break;	

				case "Get_Shop1":					
				if (v.Length>0){
						if(v.Equals("0")){
							print("shop1 value===0 ?");				
						}													
						DB.Set_Session("Shop1",v);	
						DB.Set_Session("Shop1@"+DB.GateYear(),v);	
						// Takes conditions_limit1 of the first decision parsed from dept_sl.xml,
						// computes it through DB.CalculatLimit, and stores it as maxshopsales1;
						// int.Parse throws if the result is not integer text.
						DB.Set_Session("maxshopsales1",int.Parse(DB.CalculatLimit(DepartmentModel.ParseDepartmentDecision("dept_sl.xml")[0].conditions_limit1)).ToString());
				}
					
				break;
				
				// Runs only with a non-empty reply and a known replydeccode; the break leaves the
				// switch early otherwise. The tab index taken from the code chooses the parameter
				// string: 3 for advertising, 2 for channel types, otherwise the quoted ids and
				// year, such as " 'g','u',2". The Get_DecQuery sent at the end carries deccode, so
				// its reply finds the same code in replydeccode.
				case "Set_DecValue":				
				//部门决策记录，包括个性化决策和定量决策（研发有其他的设计）		
					if(v.Length>0){																										
						//1-查询部门决策值（送出时的决策编码）							
						if (replydeccode.Length==0){
							break;
						}
						string deccode=replydeccode;												
						
						int tabindex=int.Parse(Util.Get_TabIndexFromDec(deccode));
						
						print("决策按钮xyz是:"+deccode);						
						DB.Set_Session("LastSetClick",deccode);				
						
						ControlGroup cg =new ControlGroup(deccode);
						
						cg.PostOk();														
						WSIO.WSR_BidsList12();				
						
						form_parameters.Clear();
						form_parameters.Add("deccode", deccode);
						string tmp_parameters="";
						
						//广告、渠道独立决策
						if(tabindex==3){
							tmp_parameters=DB.Get_parameters_Advert();
						}else if(tabindex==2){
							tmp_parameters=DB.Get_parameters_ChanelTypes();						
						}else{
							tmp_parameters=" '"+ DB.gameuid() + "','" + DB.useruid() + "'," + DB.GateYear();
						}
						
						form_parameters.Add("parameters",tmp_parameters);						
						Web.GetWebData("Get_DecQuery",form_parameters);														
					}
					break;	

				// Stores the queried decision under the decision code itself, marks the group's
				// get step with GetOk, and recalculates session data with DB.RefreshSession before
				// requesting decision values and bids again.
				case "Get_DecQuery":					
				//部门决策记录，包括个性化决策和定量决策（研发有其他的设计）		
					if(v.Length>0){
						if (replydeccode.Length>0){
												
						string tmpValue2=replydeccode;							
						
							
						print("当前的决策xxxxxx是:"+ tmpValue2);	
						if (tmpValue2!=null){
							if(tmpValue2.Trim().Length>0){
								DB.Set_Session(tmpValue2,v);
							}
						}

						
						ControlGroup cg =new ControlGroup(tmpValue2);
						cg.GetOk();
						
						print("按照公式刷新下存储数据");
						
						DB.RefreshSession();								
						
						//业务办公室定值决策：Get_DecValues
						WSIO.WSR_DecValues();	
						WSIO.WSR_BidsList12();
						}						
					}
					break;	
				case "Get_DecValues":					
					if(v.Length>0){
						After_Get_DecValues(v);
						}
					break;		
				case "Get_BidsList2":					
					if(v.Length>0){
						DB.Set_Session("BidsList2",v);				

					}
					break;
				// Any other Get_ method stores its reply under its uppercased suffix and under
				// that suffix plus the year; for example, Get_Sales with GateYear 3 writes SALES
				// and SALES@3. RefreshSession runs for every unmatched method, Set_ methods
				// included.
				default:
				if (Method.ToUpper().StartsWith("GET_")){
					string subno=Method.Substring(4,Method.Length-4);
					DB.Set_Session(subno.ToUpper(),v);
					DB.Set_Session(subno.ToUpper()+"@"+DB.GateYear(),v);
				}
				DB.RefreshSession();
				break;
		}
	}
	
	public virtual void AfterQuery_Report(string Method,string v){
	//视图回调
	}
	
	/// <summary>
	/// Posts an item/value pair to Get_Debug with a new GUID as useruid for each call, and ignores
	/// the reply. An empty item sends nothing.
	/// </summary>
	private IEnumerator IYunDebug(string item,string value){
		if(item.Equals("")){
			yield break;
		}
		
		getwebdone=false;
		WWWForm form = new WWWForm();
		form.AddField("gameuid", DB.gameuid());
		// 模拟下唯一性-产生不同用户
		form.AddField("useruid", System.Guid.NewGuid().ToString());
		form.AddField("item", item);
		form.AddField("value", value);
		string url = "www.baidu.com";
		url=DB.WebServerUrl() +"/Get_Debug";
		WWW w = new WWW(url, form);  
		yield return w;		
	}
	
	
	
	private  IEnumerator WaitSeconds(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);   
	}
	
	/// <summary>
	/// Like PostData, but it goes through DoTask, so the reply updates the task string of the given
	/// page instead of reaching AfterQuery_new.
	/// </summary>
	public static void PostTask(string pagetaskid,string Method)
	{
		elapsedTime = 0f;
		isComplete = false;
		print("test get");
		// AddComponent runs Awake on the new component, which already stores it in localInstance;
		// the assignment below sets the same reference.
		if (web == null)
		{
			Debug.Log("Script not attached to anything");
			GameObject webobject = new GameObject("WebBrowser");
			localInstance = webobject.AddComponent<Web>();
			Debug.Log("Automatically Attached Script to a GameObject");
		}

		web.StartCoroutine(web.DoTask(Click_Type.SUBMIT,Method,pagetaskid));
	}
	
	/// <summary>
	/// Sends the current contents of the static form_parameters; callers must fill the dictionary
	/// before calling.
	/// </summary>
	public static void PostData(string Method)
	{
		elapsedTime = 0f;
		isComplete = false;
		
		if (web == null)
		{
			Debug.Log(Method+"  Script not attached to anything");
			GameObject webobject = new GameObject("WebBrowser");
			localInstance = webobject.AddComponent<Web>();
			Debug.Log("Automatically Attached Script to a GameObject");
		}		
		
		web.StartCoroutine(web.ServerRequest(Click_Type.SUBMIT,Method));
	}
	
	/// <summary>
	/// Sends the given dictionary through ServerRequest2, so replies go through ParsingXml2 and
	/// replydeccode.
	/// </summary>
	public static void GetWebData(string Method,Dictionary<string,string>  _form_parameters)
	{
		elapsedTime = 0f;
		isComplete = false;
		if (web == null)
		{
			Debug.Log("Script not attached to anything");
			GameObject webobject = new GameObject("WebBrowser");
			localInstance = webobject.AddComponent<Web>();
			Debug.Log("Automatically Attached Script to a GameObject");
		}				
		web.StartCoroutine(web. ServerRequest2(Click_Type.QUERY,Method,_form_parameters));
	}
	
	public static void PostWebData(string Method,Dictionary<string,string>  _form_parameters){
		elapsedTime = 0f;
		isComplete = false;
		print("test get");
		if (web == null)
		{
			Debug.Log("Script not attached to anything");
			GameObject webobject = new GameObject("WebBrowser");
			localInstance = webobject.AddComponent<Web>();
			Debug.Log("Automatically Attached Script to a GameObject");
		}			
		web.StartCoroutine(web.ServerRequest2(Click_Type.SUBMIT,Method,_form_parameters));
	}
	
	public static void GetData(string Method)
	{
		elapsedTime = 0f;
		isComplete = false;
		if (web == null)
			{
				
				GameObject webobject = new GameObject("WebBrowser");
				localInstance = webobject.AddComponent<Web>();
				Debug.Log("Automatically Attached Script to a GameObject");
			}

		web.StartCoroutine(web.ServerRequest(Click_Type.QUERY,Method));
	}

	//取得Web数据
	public static void Get_KeyData(string webapi,string keycode,string invokeprocedure)
	{
		elapsedTime = 0f;
		isComplete = false;
		if (web == null)
		{
			
			GameObject webobject = new GameObject("WebBrowser");
			localInstance = webobject.AddComponent<Web>();
			Debug.Log("Automatically Attached Script to a GameObject");
		}

		web.StartCoroutine(web.IEGetData(webapi,keycode));
		
	}
	/// <summary>
	/// Calls webconfig.Get_ServerUrl()/webapi.ashx with gameuid, useruid and the period as iyear in
	/// the query string. Only a network error is logged; an HTTP error status is not a network
	/// error, so its body is still stored and AfterGetData runs.
	/// </summary>
	private IEnumerator IEGetData(string webapi,string keycode)
	{
		using (UnityWebRequest www = new UnityWebRequest())
		{
			www.url = webconfig.Get_ServerUrl()+"/"+webapi+".ashx";
			www.url = www.url+"?gameuid="+ DB.gameuid()+"&useruid="+DB.useruid()+"&iyear="+DB.GatePeriod();
			www.method="GET";
            www.downloadHandler = new DownloadHandlerBuffer();
            yield return www.Send();
    
            if(www.isNetworkError) {
                Debug.Log(www.error);
            }
            else {
				Debug.Log(keycode+":="+www.downloadHandler.text);
				DB.Set_Session(keycode, www.downloadHandler.text);
                AfterGetData(webapi,keycode);
            }
		}
	}
	
	/// <summary>
	/// Get_User parses the session value "User", whatever key the data was stored under. In the
	/// default branch, Substring(0,4) throws for a method name shorter than four characters;
	/// otherwise the session is recalculated.
	/// </summary>
	public static void AfterGetData(string Method,string KeyCode)
	{
		switch(Method){
			case "Get_User":								
				print("解析数据，跟踪....");					
				string tmpjson=DB.Get_Session("User");
				JsonData data = new JsonData();
				data = JsonMapper.ToObject(tmpjson);				
				break;
				
			case "Set_TaskDone": 
				
				break;			
				
			default:				
				if (Method.Substring(0,4).ToUpper().Equals("GET_")){
					string subno=Method.Substring(4,Method.Length-4);
				}										
				DB.RefreshSession();				
				break;
		}
	}
	
	
	/// <summary>
	/// Each call adds one count toward the six that set LoadResourceOK.
	/// </summary>
	public static void LoadResource(string Filename)
	{
		//加载配置文件
		elapsedTime = 0f;
		isComplete = false;
		print("test get");
		if (web == null)
		{
			Debug.Log("Script not attached to anything");
			GameObject webobject = new GameObject("WebBrowser");
			localInstance = webobject.AddComponent<Web>();
			Debug.Log("Automatically Attached Script to a GameObject");
		}

		web.StartCoroutine(web.LoadURLFile(Filename));
	}

	
	/// <summary>
	/// Sends the named session value as a debug item. A null name becomes empty, and IYunDebug then
	/// sends nothing.
	/// </summary>
	public static void YunDebug(string sessionname)
	{
		
		if(sessionname==null){
			sessionname="";
		}	
		
		string item=sessionname;
		string value=DB.Get_SessionDefault(sessionname,"");						
		elapsedTime = 0f;
		isComplete = false;
		if (web == null)
		{
			Debug.Log("Script not attached to anything");
			GameObject webobject = new GameObject("WebBrowser");
			localInstance = webobject.AddComponent<Web>();
			Debug.Log("Automatically Attached Script to a GameObject");
		}

		web.StartCoroutine(web.IYunDebug(item,value));
	}
	
	/// <summary>
	/// Sends value under a fixed item label, so it is always posted.
	/// </summary>
	public static void YunDebug2(string value)
	{
		
		
		
		string item="跟踪：";
		
		elapsedTime = 0f;
		isComplete = false;
		if (web == null)
		{
			Debug.Log("Script not attached to anything");
			GameObject webobject = new GameObject("WebBrowser");
			localInstance = webobject.AddComponent<Web>();
			Debug.Log("Automatically Attached Script to a GameObject");
		}

		web.StartCoroutine(web.IYunDebug(item,value));
	}

	private  void Reloading(){
		Application.LoadLevel("Loading");
	}
	
	/// <summary>
	/// Logs a menu visit through Set_UserLog, sending the period rather than the year as iyear. The
	/// reply only reaches the default branch of AfterQuery_new.
	/// </summary>
	public static void UserlLog(string menu)
	{
		form_parameters.Clear();
		
		form_parameters.Add("gameuid", DB.gameuid());
		form_parameters.Add("useruid", DB.useruid());		
		form_parameters.Add("iyear",DB.GatePeriod());		
		form_parameters.Add("menu",menu);		
		PostData("Set_UserLog");	
	}		
}
