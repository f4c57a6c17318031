/*
 * Runs the home screen's session setup and its red message flasher. Awake zeroes a fixed set of
 * session counters, and Start sends a Get_Gate request through WebPage.AjaxGetData3 with
 * Parse_keyvalue as the handler, which writes the reply into session. Each frame Update calls
 * marqueeflash2, which starts RefreshSecond while processend is true; RefreshSecond shows and
 * removes one HomeMessageList entry, and the chained BlankSecond sets processend back to true.
 * While Message.onclick is set and a UI object is selected, Update also shows the
 * Message.MessageList entry tied to that button.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
public class Home : MonoBehaviour
{
    private readonly Dictionary<string, string> form_parameters = new Dictionary<string, string>();
    string[][] notelist;
    
    /// <summary>
    /// Flash timing in seconds: timer_flash is how long a message stays shown and timer_blank how
    /// long the box then stays empty, so with 3 and 1 one message passes about every 4 seconds.
    /// </summary>
    float timer = 0;
	float timer_blank = 1;
	float timer_flash = 3;
	bool bfresh = false;
	float refreshcount = 2.5f;
	float refreshcnt = 1;
	int  defaulttaskcnt=12;
	string clickobjname = "";
	public float clicktimer = 0;
	float refreshinterval = 0;
	string thisislanduid = "";
	int messageindex = 0;
	
    /// <summary>
    /// Static, so its entries outlive this component and scene reloads; RefreshSecond removes them
    /// one per flash.
    /// </summary>
    public static Dictionary<string,string> HomeMessageList=new Dictionary<string,string>();
    public GameObject RedTip;
    public GameObject Teacher;
 public GameObject Messagebox;
    public Text UserinformationText;
    public Text UserTeamText;
    public Text UserPositionText;
  
    /// <summary>
    /// Runs before Start on every load of this component, so each Home visit begins with these
    /// session keys at 0 and Ranking at 1.
    /// </summary>
    void Awake()
    {
         DB.Set_Session("Goodwill","0");
         DB.Set_Session("Bankroll","0");
            DB.Set_Session("Competitive","0");
            DB.Set_Session("Ranking","1");

        DB.Set_Session("Research1","0");
        DB.Set_Session("Research2","0");
        DB.Set_Session("Research3","0");
        DB.Set_Session("Make1","0");
        DB.Set_Session("Make2","0");
        DB.Set_Session("Make3","0");
        DB.Set_Session("Sale1","0");
        DB.Set_Session("Sale2","0");
        DB.Set_Session("Sale3","0");

         DB.Set_Session("RentPlant","0");
        DB.Set_Session("PurchasePlant","0");
        DB.Set_Session("RentDevice1","0");
         DB.Set_Session("RentDevice2","0");
          DB.Set_Session("RentDevice3","0");
        DB.Set_Session("PurchaseDevice1","0");
          DB.Set_Session("PurchaseDevice2","0");
            DB.Set_Session("PurchaseDevice3","0");

    }
    
    void Start()
    {
        DB.bLost=false;
        print("start home begin:"+System.DateTime.Now.ToLongTimeString());
    string gameuid=DB.gameuid();
    string useruid=DB.useruid();
        print("查询现在是哪一年？???????????????????????????>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
         form_parameters.Clear();
         form_parameters.Add("gameuid", DB.gameuid());
         form_parameters.Add("useruid",DB.useruid());
         form_parameters.Add("token",DB.GateToken());
        WebPage.AjaxGetData3("Get_Gate","Gate",form_parameters,Parse_keyvalue);
        print("gameuid,useruid:"+gameuid+","+useruid);
if(gameuid.Equals("00000000-0000-0000-0000-000000000000"))
{
  if(useruid.Equals("00000000-0000-0000-0000-000000000000")){
print("用户信息为空！");
Application.LoadLevel("Loading");
  }
}
messageindex=0;
bfresh=true;
   GetComponent<Queue>().Enqueue(Message.MessageList);
         print("start home end:"+System.DateTime.Now.ToLongTimeString());
    }
     /// <summary>
     /// Handles a JSON reply with code, message and data: a code other than "0" prints message and
     /// stops, and data that reads "[]", "[" or "]" once quotes are removed is dropped.
     /// </summary>
     public void Parse_keyvalue(string Method,string KeyCode,string resultdata)//处理字符串变量的结果
     {
      Debug.Log(Method+"-->data:="+resultdata);
    JsonData jsondata3=LitJson.JsonMapper.ToObject(resultdata);
         if(jsondata3["code"].ToString()!="0")
         {
            print(Method+":"+jsondata3["message"].ToString());
             return;
         } 
         else
         {
string iyear="";
try
{
 // ToJson keeps JSON form, so a string value keeps its quotes while a number such as 2 comes out
 // bare; quotes are removed only for the checks below and in the default case.
 iyear= jsondata3["data"].ToJson();
print("解析数据，跟踪...."+Method+"==="+iyear);
}
catch(System.Exception e)
{
    // Any exception while reading data ends handling without writing to session.
    print("解析报错报错报错报错报错报错报错报错报错报错报错报错:"+Method+","+KeyCode);
            System.Console.WriteLine("{0} Exception caught.", e);
return;
}
if(iyear.Replace("\"","").Replace("\"","")=="[]")
{
    print("解析数据异常");
return;
}
else if(iyear.Replace("\"","").Replace("\"","")=="]")
{
print("解析数据异常");
return;
}
else if(iyear.Replace("\"","").Replace("\"","")=="[")
{
    print("解析数据异常");
return;
}
// Get_Gate and Get_CloseYear store the ToJson text as is; any other method re-parses the reply,
// checks code again and stores the unquoted data under KeyCode lower-cased, e.g. KeyCode
// "Bankroll" writes the key "bankroll".
switch(Method)
{
       case "Get_Gate": DB.Set_Session("GateYear", iyear);  break;
       case "Get_CloseYear": DB.Set_Session("CloseYear", iyear);  break;
       default :
            if(LitJson.JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('"').Equals("0"))
    {
      DB.Set_Session(KeyCode.ToLower(),LitJson.JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"","").Replace("\"","").Trim('"'));
    }
    break;
}
 }
}

      
    // Update is called once per frame
    void Update()
    {
    marqueeflash2();
    GameObject obj= EventSystem.current.currentSelectedGameObject ;
        // Button messages apply only while Message.onclick is set and something is selected;
        // clicktimer advances only in those frames, and after more than 10 seconds of them the
        // click state is cleared and bfresh set back to true.
        if(Message.onclick)
        {
      if(obj!=null)
      {
clicktimer+=Time.deltaTime;
        if(clicktimer>10)
        {
            clickobjname="";
            Message.onclick=false;
            bfresh=true;
            clicktimer=0;
        }
        else {
          bfresh=false;
          clickobjname=obj.name;
          // Btn_market writes Price1 and then salary to the same Text, so when both keys exist the
          // salary message is the one left showing.
          if(clickobjname.Equals("Btn_market"))
          {
                      if(Message.MessageList.ContainsKey("Price1"))
                      {
                          GameObject.Find("Canvas/Message/Button/Text").GetComponent<Text>().text="<color=#FF0000>"+Message.MessageList["Price1"].ToString()+"</color>";
                      }
                      if(Message.MessageList.ContainsKey("salary"))
                      {
                          GameObject.Find("Canvas/Message/Button/Text").GetComponent<Text>().text="<color=#FF0000>"+Message.MessageList["salary"].ToString()+"</color>";
                      }
          }
           if(clickobjname.Equals("Btn_dept_hr"))
          {
                      if(Message.MessageList.ContainsKey("HR"))
                      {
                          GameObject.Find("Canvas/Message/Button/Text").GetComponent<Text>().text="<color=#FF0000>"+Message.GetMsg("HR")+"</color>";
                      }       
          }
          if(clickobjname.Equals("Btn_island"))
          {
                      if(Message.MessageList.ContainsKey("Question"))
                      {
                          GameObject.Find("Canvas/Message/Button/Text").GetComponent<Text>().text="<color=#FF0000>"+Message.MessageList["Question"].ToString()+"</color>";
                      }
          }
        }
      }

        }
      
    }
    
    /// <summary>
    /// timer climbs toward timer_blank; the frame it gets there only resets it, and other frames
    /// start RefreshSecond if processend is true. A coroutine runs up to its first yield inside
    /// StartCoroutine, so RefreshSecond clears processend in that same frame and only one flash
    /// runs at a time.
    /// </summary>
    public void marqueeflash2()
    {
       timer += Time.deltaTime;
			if (timer >= timer_blank)
			{
				timer = 0;
				return;
			}
			else if (timer >= 0)
			{
				if (processend)
				{
				 StartCoroutine(RefreshSecond(timer_flash));
				}
              
			}
        }
		IEnumerator RefreshSecond(float waitTime)
	{
        
        string lastkey="";
        // Keeps the key enumerated last; an empty dictionary leaves lastkey empty, so the
        // coroutine ends at once with processend still true and the next frame tries again.
        foreach(string key in HomeMessageList.Keys)
        {
            lastkey=key;
        }
        if(lastkey.Length>0)
        {
        processend=false;
        
        print("警告："+lastkey+"="+HomeMessageList[lastkey].ToString());
           if(HomeMessageList.ContainsKey(lastkey))
           {
                    if(HomeMessageList[lastkey]!=null)
                    {//闪烁一下
                         Messagebox.GetComponent<Text>().text="<color=#FF0000>"+HomeMessageList[lastkey].ToString()+"</color>";
                    }
           }
         HomeMessageList.Remove(lastkey);

		 yield return new WaitForSeconds(waitTime);

        Messagebox.GetComponent<Text>().text="";

        // The blank phase keeps the box empty for timer_blank seconds before BlankSecond sets
        // processend, which lets marqueeflash2 start the next flash.
        StartCoroutine(BlankSecond(timer_blank));
        }
	}
	IEnumerator BlankSecond(float waitTime)
	{
        yield return new WaitForSeconds(waitTime);

     Messagebox.GetComponent<Text>().text="";
     processend=true;
        
    }
    /// <summary>
    /// Loads the Task scene only when the bottom message text contains 任务, as the task prompt added
    /// by HomeView.SetTask does.
    /// </summary>
    public void MessageClick()
    {
        string message= GameObject.Find("Canvas/Message/BottomMessage/Text").GetComponent<Text>().text;

          if(message.Contains("任务"))
          {
              Application.LoadLevel("Task");
          }
    }
    /// <summary>
    /// Shared between marqueeflash2 and the two coroutines: true means no flash is running.
    /// </summary>
    bool processend=true;
       /// <summary>
       /// Splits the User session value on spaces into name, phone number and team, each stored
       /// under its own key; at least three fields are needed because indexes 1 and 2 are read
       /// unchecked, and a team name with spaces keeps only its first word.
       /// </summary>
       public void After_Get_User()
		{
			print("invoke ok 成功!!!");
			 string user =DB.Get_Session("User");
			   if(user.Trim().Length>0)
			  {
             string username=user.Split(' ')[0];
             string phonenumber=user.Split(' ')[1];
             string teamname=user.Split(' ')[2];
             //保存信息变量
DB.Set_Session("username",username);
DB.Set_Session("phonenumber",phonenumber);
DB.Set_Session("teamname",teamname);
string LessonName=DB.Get_SessionDefault("LessonName","");
			  }
			}
   
}
