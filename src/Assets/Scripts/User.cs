/*
 * Backs the user settings screen and the note view, talking to the server in two ways. Start fills
 * team, user and phone fields from the session. UpdateUserInformation saves the edits to the
 * session, posts them through Web and loads the "Setting" scene. UserQuery and UserCheck send
 * requests through the inherited GetWebData, and their replies come back through the AfterQuery
 * override. CreateNewUser instead posts the static form_parameters itself in the PostHandler
 * coroutine. ParsingXml then reads the XML reply and passes text nodes to SetView, which writes
 * note text into the Note canvas.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class User : WebPage{

	public GameObject DialogBox;

	/// <summary>
	/// Set false when PostHandler starts and true once the reply has been parsed or an error has
	/// been logged.
	/// </summary>
	private bool isGetDone = false;

	private string   DecName = "";
	
	/// <summary>
	/// Selects which of Qry_Method and Exec_Method PostHandler appends to the server URL.
	/// </summary>
	private enum Click_Type{
		SUBMIT,
		QUERY,
	};

	private string Exec_Method = "";
	private string Qry_Method = "";
	/// <summary>
	/// Static, so every User instance shares it; each request clears it before adding its own
	/// fields.
	/// </summary>
	public static Dictionary<string, string> form_parameters = new Dictionary<string, string>();

	private string value="0";
	private string maxsecond = "10";

	/// <summary>
	/// Keyed by the one-based note position "1" to "4"; a position already present keeps its first
	/// text.
	/// </summary>
	private Dictionary<string,string> NoteList=new Dictionary<string,string>();

	 /// <summary>
	 /// if everything is all right to submit, it'll set false
	 /// </summary>
	public bool submitok = true;

	private string phonenumber=""; 
	private string password="";
	private string phoneuid="";

	private int noteindex = 0;

	// Use this for initialization
	void Start () {
		string number=DB.Get_Phonenumber();

		// A stored number equal to this fixed value is replaced by a prompt to log out and log
		// back in.
		if (number.Equals ("12345678901"))
		{
			number="请退出并重新登录";
		}
		string TeamName=DB.Get_SessionStr("teamname");
		GameObject.Find ("Canvas/Background/Text_Teamname").GetComponent<InputField>().text=TeamName;

		string UserName=DB.Get_SessionStr("username");
		GameObject.Find ("Canvas/Background/Text_Username").GetComponent<InputField>().text=UserName;
		GameObject.Find ("Canvas/Background/Text_Phone").GetComponent<Text>().text="手机号:"+number;
	}
	
	// Update is called once per frame
	void Update () {
		
	}




	/// <summary>
	/// The role is always sent as the fixed value below. Session values are written before the
	/// post, and the lines after LoadLevel still run because the scene switch happens at the end of
	/// the frame.
	/// </summary>
	public void UpdateUserInformation(){
		string TeamName=GameObject.Find ("Canvas/Background/Text_Teamname").GetComponent<InputField>().text;
		string UserName=GameObject.Find ("Canvas/Background/Text_Username").GetComponent<InputField>().text;
		string userrole="总经理";
		DB.Set_Session ("teamname", TeamName);
		DB.Set_Session ("username", UserName);
		// Uses Web's own parameter dictionary, not User.form_parameters.
		Web.form_parameters.Clear();
		Web.form_parameters.Add("gameuid", 	 DB.gameuid());
		Web.form_parameters.Add("useruid", 	 DB.useruid());
		Web.form_parameters.Add("teamname", TeamName);
		Web.form_parameters.Add("username", UserName);
		Web.form_parameters.Add("role", userrole);
		Web.PostData("Set_UserInformation");

		DB.Set_Session ("username", UserName);
		Web.UserlLog ("Setting");
		Application.LoadLevel ("Setting");
		//保存页面信息，菜单返回的时候恢复
		string oldmenu= DB.Get_SessionDefault ("oldmenu","Home");
		DB.Set_Session ("newmenu", oldmenu);
	}



	/// <summary>
	/// 提交
	/// </summary>
	public void CreateNewUser() 
	{
		this.submitok=false;
		// default value
		this.Exec_Method = "Get_Notes";
		this.Qry_Method = "Get_Notes";

		User.form_parameters.Clear();
		
		User.form_parameters.Add("gameuid", 	 DB.gameuid());
		User.form_parameters.Add("useruid",		 DB.useruid());

		User.form_parameters.Add("phonenumber",phonenumber);
		User.form_parameters.Add("password",password);
		User.form_parameters.Add("phoneuid",phoneuid);

		StartCoroutine(PostHandler(Click_Type.QUERY));
	}
	
	public void UserQuery()
	{
		print ("继承，精简版的 查询userquery");

		form_parameters.Clear();
		form_parameters.Add("cuseruid", 	DB.useruid());
		GetWebData("User_Query",form_parameters);
	}
	/// <summary>
	/// 检查当前DB用户是否正确
	/// </summary>
	public void UserCheck()
	{
		string gameuid= DB.gameuid();
		string useruid= DB.useruid();
		form_parameters.Clear();
		form_parameters.Add("gameuid", gameuid);
		form_parameters.Add("useruid", useruid);
		GetWebData("Get_UserCheck",form_parameters);
	}

	public override void AfterQuery(string Method, string v)
	{
		// Expects "name phone team" separated by spaces. Double spaces are collapsed once and
		// empty pieces are removed, so "Ann  138 TeamA" still yields three fields. A name
		// containing a space shifts the later fields, and fewer than three pieces leaves
		// everything unchanged.
		if (Method.Equals ("User_Query")) {
			v=v.Replace("  "," ");
			string[] us=v.Split(new char[]{' '},System.StringSplitOptions.RemoveEmptyEntries);
			if (us.Length<3) return;
			string Uname=us[0];
			string Uphone=us[1];
			string Tname=us[2];
			DB.Set_Session("username",Uname);
			DB.Set_Session("phonenumber",Uphone);
			DB.Set_Session("teamname",Tname);
		
			
			GameObject.Find ("Canvas/Background/Text_Teamname").GetComponent<InputField>().text=Tname;
			GameObject.Find ("Canvas/Background/Text_Username").GetComponent<InputField>().text=Uname;
			GameObject.Find ("Canvas/Background/Text_Phone").GetComponent<Text>().text=Uphone;
			
			print ("AfterQuery当前用户的昵称是："+v);
			
		} else if (Method.Equals ("Get_UserCheck")) {
			// Only the exact reply "1" clears the quit flag; any other text sets it.
			if (v.Equals("1")) {
				DB.BQuit = false;
			}else
			{
				DB.BQuit=true;
			}
		}
	}



	
	private IEnumerator PostHandler(Click_Type _type) 
	{	
		isGetDone = false;
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, string> kvp in form_parameters) {
			
			
			form.AddField(kvp.Key, kvp.Value);
			
			// Every field is logged except the password value, which is masked.
			print ("参数 " + kvp.Key + ":" + (kvp.Key.Equals("password") ? "******" : kvp.Value));
			
		}
		string url = "www.baidu.com";
		if (_type == Click_Type.QUERY) {
			url = DB.WebServerUrl() + "/" + Qry_Method;
		} else if (_type == Click_Type.SUBMIT) {
			url = DB.WebServerUrl() + "/" + Exec_Method;
		}
		
		print ("url:=" + url);		
		WWW w = new WWW(url, form);

		yield return w;
		// A null or empty error string counts as success and goes to parsing. Only a non-empty
		// error is logged and ends the request without parsing.
		if (w.isDone) {
			if(w.error != null){
				if (w.error.Length > 0) {
					print(w.error);
					print(w.text);
					isGetDone = true;
				}else {
					ParsingXml(w.text, _type);
				}
			}
			else{
				ParsingXml(w.text, _type);
			}
		}
	}
	
	private void ParsingXml(string _xml, Click_Type _type)
	{
		string xmlData = _xml;
		
		xmlData =xmlData.Replace(" ","");
		xmlData =xmlData.Replace(" />","/>");
		

		
		XmlDocument xml = new XmlDocument();
		xml.XmlResolver = null;
		// Loads the raw reply, not the whitespace-trimmed copy above. A null XmlResolver keeps
		// external references in the reply from being resolved.
		xml.LoadXml(_xml);
		
		print("result xml:=" + _xml);
		
		string SelectStr = "/";
		
		XmlNode xmlNodes = xml.SelectSingleNode(SelectStr);
		// Walks the top-level nodes of the document. The XML declaration's text contains
		// "version", so it is skipped. For QUERY replies, a node text of TRUE or FALSE (any case)
		// is ignored, and any other text goes to SetView. isGetDone ends true even when there are
		// no nodes.
		foreach (System.Xml.XmlNode item in xmlNodes) {
			
			if (item.InnerText.IndexOf("version") < 0) {

				print("parsingxml s:=" + item.InnerText);
				
				if (_type == Click_Type.SUBMIT) {
					
				}
				else if (_type == Click_Type.QUERY) {
					
					string s1 = item.InnerText;
					if (s1.ToUpper().Equals("TRUE")) {

					}
					else if (s1.ToUpper().Equals("FALSE")) {
					}
					else {
						SetView(Qry_Method, s1);
						isGetDone = true;
						
					}
					isGetDone = true;
				}
				isGetDone = true;
			}
			isGetDone = true;
		}
		isGetDone = true;
	}




	private void SetView(string Qry_Method, string v) 
	{

		// "Get_Note" takes a comma list and uses only its first four items. For "a,b,c,d,e",
		// Email_1 to Email_4 are renamed to a to d and stored as notes "1" to "4", and e is
		// ignored.
		if (Qry_Method.Equals("Get_Note"))
		{
			string[] notes = v.Split(',');
			for(int i=0;i<notes.Length;i++)
			{
				if(i<4)
				{
					this.noteindex = i+1;
					if(!NoteList.ContainsKey(noteindex.ToString())){
						NoteList.Add (noteindex.ToString(),notes[i]);
					}

					(GameObject.Find(	"Canvas/Note/Background/Email_"+(i+1).ToString())).transform.name = notes[i];
				}

			}
		}else if (Qry_Method.Equals("Get_Notes"))
		{
			// The reply must contain the separator tag: the part before it names a child of
			// Canvas/Note/Background and the part after it becomes that child's Text. Without the
			// tag, parts[1] is out of range.
			string[] parts = v.Split(new string[]{"<cydarex1>"},System.StringSplitOptions.None);
			string comp=parts[0];
			string msg=parts[1];
			GameObject.Find("Canvas/Note/Background/"+comp+"/Text").GetComponent<Text> ().text = msg;


		}
		
	}
}
