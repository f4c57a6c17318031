/*
 * Copies HomeModel and session values into the home screen's Text fields. Every setter except
 * SetNote and SetQueue ignores its string argument and reads HomeModel or the DB session instead,
 * so a call simply redraws that field from current state. SetTask also passes the task prompt to
 * Message and the Queue component, and Update rewrites the year text every frame from GateYear.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class HomeView : MonoBehaviour
{
    private int  defaulttaskcnt=12;

    public Text UserinformationText;
    public Text UserTeamText;
    public Text UserPositionText;
    public Text MoneyText;
    public Text GoodwillText;
    public Text PowerText;
    
    public Text TaskText;
    public Text NoteText;
    public Text MessageText;
public Text YearText;
    public  GameObject GuidImg;
    private HomeModel model;
    void Awake()
    {
     model = GetComponent<HomeModel>();
    }
    public void ShowData(string v1)
    {
      string LessonName=DB.Get_SessionDefault("LessonName","");
        UserinformationText.GetComponent<Text>().text=model.Username+" "+DB.Get_SessionCompany();
        UserTeamText.GetComponent<Text>().text=LessonName+model.Teamname;
    }
	public void SetUsername(string v1)
	{
		 string LessonName=DB.Get_SessionDefault("LessonName","");
        UserinformationText.GetComponent<Text>().text=model.Username+" "+DB.Get_SessionCompany();
	}
    public void SetYear(string v1)
	{
		 // Shows 第N年 with N from GateYear, default 1; Home stores GateYear from ToJson, so a
		 // string reply shows here with its quotes.
		 YearText.GetComponent<Text>().text="第"+DB.Get_SessionDefault("GateYear","1")+"年";
	}
    public void SetGuid(string v1)
	{
	
	}
    public void SetLessonname(string v1)
    {
         string LessonName=DB.Get_SessionDefault("LessonName","");
        UserTeamText.GetComponent<Text>().text=model.Lessonname+model.Teamname;
    }
 public void SetTeamname(string v1)
    {
    string LessonName=DB.Get_SessionDefault("LessonName","");
        UserTeamText.GetComponent<Text>().text=model.Lessonname+model.Teamname;
    }
    public void SetMoney(string v1)
    {
        MoneyText.GetComponent<Text>().text=DB.Get_Moneyformat(DB.Get_Session("bankroll"));
    }
    public void SetGoodwill(string v1)
    {
        GoodwillText.GetComponent<Text>().text=model.Goodwill;
        // Only this formatted value remains; the raw write just above is replaced at once.
        GoodwillText.GetComponent<Text>().text=DB.Get_Moneyformat(model.Goodwill);
    }
    public void SetPower(string v1)
    {
        if( PowerText!=null)
        {
        PowerText.GetComponent<Text>().text=DB.Get_Moneyformat(model.Competitive);
        }
    }
    public void SetPosition(string v1)
    {
     
        UserPositionText.GetComponent<Text>().text=model.Ranking;
    }
    /// <summary>
    /// Tasklist is a JSON array: a nonempty list shows its count, turns GuidImg on from 12 tasks up
    /// and leaves it as it was below that, and posts the task prompt; an empty list hides the count
    /// and guide and removes the task entry from Message.MessageList.
    /// </summary>
    public void SetTask(string v1)
    {
        JsonData jsondata=JsonMapper.ToObject(model.Tasklist);
        if(jsondata.Count>0)
        {
         TaskText.GetComponent<Text>().text=jsondata.Count.ToString();
         if(jsondata.Count>=defaulttaskcnt)
         {
             GuidImg.gameObject.SetActive(true);
         }
         
         Message.Message_Add("task","请点击任务列表，完成你的决策！");
         //将任务信息提取到消息队列中！
         GetComponent<Queue>().push("task","请点击任务列表，完成你的决策！");
        }
        else
        {
TaskText.gameObject.SetActive(false);
       GuidImg.gameObject.SetActive(false);
        //移除Home的消息
        Message.MessageList.Remove("task");

        }
    }
    /// <summary>
    /// Rows come from DB.JsonString2TableArray, with null counted as 0; a zero count or a blank
    /// string hides the count and the second red tip, a positive count does not turn them back on,
    /// and with NoteText unassigned nothing changes.
    /// </summary>
    public void SetNote(string v)
    {
		string v1=v;
		if(v1.Trim().Length>0)
		{
			string[][] notelist =DB.JsonString2TableArray(v1);
			int notecnt=0;
			if (notelist!=null) notecnt=notelist.Length;
			if(NoteText)
			{
				NoteText.GetComponent<Text>().text=notecnt.ToString();
				if(notecnt==0)
				{
				 
					NoteText.gameObject.SetActive(false);
					GameObject.Find("Canvas/RedTips/Image_RedTip2").SetActive(false);
				}
			}
		}
		else
		{
			if(NoteText)
			{
			 
				NoteText.gameObject.SetActive(false);
				GameObject.Find("Canvas/RedTips/Image_RedTip2").SetActive(false);
			}
		}
    }
    public void SetQueue(string s)
    {
        MessageText.GetComponent<Text>().text=s;
    }
    void Start()
    {
      SetYear(DB.Get_SessionDefault("GateYear","1"));
    }

    // Update is called once per frame
    void Update()
    {
      SetYear(DB.Get_SessionDefault("GateYear","1"));
    }
}
