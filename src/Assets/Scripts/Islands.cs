/*
 * Drives an island map: a scroll-view content the player drags or positions by typed X and Y, with
 * buttons filled from two server lists. Start shows the balance and requests Get_IslandList;
 * ParseIsland stores that list and requests Get_Gamers, and ParseGamers stores the gamers and
 * calls SetBlankIsland then SetRivalIsland. SetBlankIsland fills buttons from Button_1 and records
 * their count in knowledgecnt, the offset SetRivalIsland starts from, so the two must run in that
 * order. Each Update refreshes the header, returns home on Escape, and either applies typed
 * coordinates through GoIP or clamps the map with refreshxy.
 */
using System.Collections.Generic;
using LitJson;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Islands : MonoBehaviour
{
  /// <summary>
  /// Update resets this to false each frame and sets it when a coordinate field has focus, then
  /// picks GoIP or refreshxy from it.
  /// </summary>
  bool binputing;
    public GameObject Team_User;
    private DepartmentModel model;
    bool isPostBack=false;
      /// <summary>
      /// Island count from the last SetBlankIsland run; rival buttons start right after this many.
      /// </summary>
      int knowledgecnt=0;

    void Start()
    {
        print("开始时间:"+System.DateTime.Now.ToLongTimeString());
        knowledgecnt=0;
        // Clearing IslandList makes the SetBlankIsland call below draw nothing until ParseIsland
        // stores the fetched list.
        DB.Set_Session("IslandList","");
        string money=DB.Get_CodeBalance("1002","0");
        // Formats with thousands separators, e.g. 1234567 becomes 1,234,567 and 0 stays 0;
        // float.Parse throws if the stored balance is not a number.
        print("home money="+float.Parse(money).ToString("###,###,###,##0"));
        GameObject.Find("Canvas/Top/Resource/Button_money/Text_money").GetComponent<Text>().text=float.Parse(money).ToString("###,###,###,##0");
        binputing=false;
        //禁用非法输入
        GameObject.Find("Canvas/Button_Find/InputField_X").GetComponent<InputField>().characterValidation=InputField.CharacterValidation.Integer;
        GameObject.Find("Canvas/Button_Find/InputField_Y").GetComponent<InputField>().characterValidation=InputField.CharacterValidation.Integer;
       
       if( GameObject.Find("Canvas/Top/Userinformation/Text_Position")!=null)
            {
                GameObject.Find("Canvas/Top/Userinformation/Text_Position").GetComponent<Text>().text=DB.Get_SessionDefault("Ranking","");
            }
			 
     Dictionary<string,string> form_parameters = new Dictionary<string, string>();
     form_parameters.Clear();
     form_parameters.Add("gameuid",DB.gameuid());
     form_parameters.Add("useruid",DB.useruid());
     form_parameters.Add("iyear",DB.GateYear());
     form_parameters.Add("key","IslandList");
     form_parameters.Add("token",DB.GateToken());
     // ParseIsland receives the reply; the two draw calls just below use whatever is in session at
     // this point.
     WebPage.AjaxSetData1( "Get_IslandList","IslandList",form_parameters,ParseIsland);
      SetBlankIsland();
      SetRivalIsland();
         print("debug1:"+System.DateTime.Now.ToLongTimeString());
    }

    public void ParseIsland(string resultdata)
               {
                   print("发现岛屿:"+resultdata);
         print("发现岛屿2:"+JsonMapper.ToObject(resultdata)["data"].ToString());
        print("发现"+ JsonMapper.ToObject(resultdata)["data"].Count.ToString()+"个岛屿");
    //保存岛屿列表到会话变量
  int ifirstindex= resultdata.IndexOf("[");
   // Keeps the text from the first '[' up to, not including, the last character, e.g.
   // {"code":0,"data":[{...}]} gives [{...}]; the data array must hold the first '[' and be
   // followed by a single closing character.
   string strdata=resultdata.Substring(ifirstindex,resultdata.Length-1-ifirstindex);
               print("发现岛屿3:"+strdata);
    DB.Set_Session("IslandList",strdata);
    DB.Set_data("IslandList",strdata);//保存一份，为做题使用
     Dictionary<string,string> form_parameters = new Dictionary<string, string>();
     form_parameters.Clear();
     form_parameters.Add("gameuid",DB.gameuid());
     form_parameters.Add("useruid",DB.useruid());
     form_parameters.Add("iyear",DB.GateYear());
     form_parameters.Add("token",DB.GateToken());
      WebPage.AjaxSetData1( "Get_Gamers","Gamers",form_parameters,ParseGamers);
}
public void ParseGamers(string resultdata)
{
     print("发现玩家:"+JsonMapper.ToObject(resultdata)["data"].ToString());
     DB.Set_Session("Gamers",JsonMapper.ToObject(resultdata)["data"].ToString());
     // SetBlankIsland runs first so knowledgecnt is current when rival buttons are placed.
     SetBlankIsland();
      SetRivalIsland();
}
     private DepartmentModel _Model()
		{
			return GameObject.Find("Main Camera").GetComponent<DepartmentModel>();
		}
    /// <summary>
    /// Called every frame: Team_User always gets LessonName, while the name and company line and
    /// the team line are written only if Text_TeamUser exists.
    /// </summary>
    void Set_Userinformation()
    {
       
        
      string LessonName=DB.Get_SessionDefault("LessonName","");
        
        Team_User.GetComponent<Text>().text=LessonName;//全称字段有问题，暂时取消！
        if(GameObject.Find("Canvas/Top/Userinformation/Text_TeamUser")!=null)
        {
        GameObject.Find("Canvas/Top/Userinformation/Text").GetComponent<Text>().text=DB.Get_SessionDefault("username","")+" "+DB.Get_SessionCompany();//自带空格
        if(GameObject.Find("Canvas/Top/Userinformation/Text_TeamUser"))
        GameObject.Find("Canvas/Top/Userinformation/Text_TeamUser").GetComponent<Text>().text=LessonName+DB.Get_SessionDefault("teamname","");
        }

    }
    /// <summary>
    /// Sends Get_UserInformation and Get_Noderight through the shared Web.form_parameters, logs the
    /// visit and loads Home. The dictionary is cleared before each set because Dictionary.Add
    /// throws on a key already present. SceneManager.LoadScene finishes on the next frame, so the
    /// menu lines after it still run: the previous newmenu, default Home, becomes oldmenu.
    /// </summary>
    public void backtohome()
    {
     DB.Set_Session("Noderight","");
     string gameuid=DB.gameuid();
     Web.form_parameters.Clear();
     Web.form_parameters.Add("gameuid",DB.gameuid());
     Web.form_parameters.Add("useruid",DB.useruid());
     Web.GetData("Get_UserInformation");
      Web.form_parameters.Clear();
     Web.form_parameters.Add("gameuid",DB.gameuid());
     Web.form_parameters.Add("useruid",DB.useruid());
     Web.form_parameters.Add("iyear",DB.GateYear());
     Web.GetData("Get_Noderight");
     Web.UserlLog("Home");
     SceneManager.LoadScene("Home");
     string oldmenu=DB.Get_SessionDefault("newmenu","Home");
		DB.Set_Session("oldmenu",oldmenu);
		DB.Set_Session("newmenu","Home");


    }
   
    // Update is called once per frame
    void Update()
    {
     
     if(Input.GetKeyDown(KeyCode.Escape))
     {
         backtohome();
     }
     Set_Userinformation();//只有公司在变化
     if(GameObject.Find("Canvas/Top/Userinformation/Text_Position")!=null)
            {
                GameObject.Find("Canvas/Top/Userinformation/Text_Position").GetComponent<Text>().text=DB.Get_SessionDefault("Ranking","");
            }
        binputing=false;
        if(GameObject.Find("Canvas/Top/Resource/Button_power/Text")!=null)
        {
         GameObject.Find("Canvas/Top/Resource/Button_power/Text").GetComponent<Text>().text=DB.Get_Moneyformat(DB.Get_SessionDefault("ResourceCompetitivePower","0"));
        }
        // Typed coordinates drive the map only while a field has focus; otherwise refreshxy writes
        // the map position into the fields and would overwrite text being typed.
        if(GameObject.Find("Canvas/Button_Find/InputField_X").GetComponent<InputField>().isFocused)
        {
       
            binputing=true;
            GoIP();
        }
        if(GameObject.Find("Canvas/Button_Find/InputField_Y").GetComponent<InputField>().isFocused)
        {
          
            binputing=true;
            GoIP();
        }
        if(!binputing)
        {
           refreshxy();
        }
    }
    //刷新岛屿页面坐标及岛屿顺序
	void refreshxy()
	{
      // Clamps the content to x in [-208, 208] and y in [-74, 328], rounding the other axis to a
      // whole number when a clamp fires, then shows both in the fields, e.g. (250.4, 100.6)
      // becomes (208, 101).
      float x=GameObject.Find("Canvas/Scroll View/Viewport/Content").GetComponent<RectTransform>().localPosition.x;
      float y=GameObject.Find("Canvas/Scroll View/Viewport/Content").GetComponent<RectTransform>().localPosition.y;
    //限制所移控制范围
    if(x>=208)
    {
        GameObject.Find("Canvas/Scroll View/Viewport/Content").GetComponent<RectTransform>().localPosition=new Vector3(208,int.Parse(y.ToString("#######0")),0);
    }
    else if(x<=-208)
    {
         GameObject.Find("Canvas/Scroll View/Viewport/Content").GetComponent<RectTransform>().localPosition=new Vector3(-208,int.Parse(y.ToString("#######0")),0);
    }
    x=GameObject.Find("Canvas/Scroll View/Viewport/Content").GetComponent<RectTransform>().localPosition.x;
    if(y<=-74)
    {
        GameObject.Find("Canvas/Scroll View/Viewport/Content").GetComponent<RectTransform>().localPosition=new Vector3(int.Parse(x.ToString("#######0")),-74,0);
    }
    else if(y>=328)
    {
         GameObject.Find("Canvas/Scroll View/Viewport/Content").GetComponent<RectTransform>().localPosition=new Vector3(int.Parse(x.ToString("#######0")),328,0);
    }
    x=GameObject.Find("Canvas/Scroll View/Viewport/Content").GetComponent<RectTransform>().localPosition.x;
      y=GameObject.Find("Canvas/Scroll View/Viewport/Content").GetComponent<RectTransform>().localPosition.y;
 GameObject.Find("Canvas/Button_Find/InputField_X").GetComponent<InputField>().text= x.ToString("#######0");
GameObject.Find("Canvas/Button_Find/InputField_Y").GetComponent<InputField>().text= y.ToString("########0");

 
    }
    
    
     //设置竞争岛屿
    public void SetRivalIsland()
    {
    // Each row is an array read by position: 0 game uid, 1 cuid, 3 title. Row i goes to
    // Button_(knowledgecnt+i+1), so with 5 islands the first rival lands on Button_6; rows with no
    // such button are skipped.
    string Gamers=DB.Get_SessionDefault("Gamers","");
if(Gamers.Length>0)
{
     JsonData gamers = LitJson.JsonMapper.ToObject(Gamers);
    for(int i=0;i<gamers.Count;i++){
        string rowgameuid=gamers[i][0].ToString();
        string cuid=gamers[i][1].ToString();
        string qcuid=gamers[i][2].ToString();
        string title=gamers[i][3].ToString();
        //刷新各个按钮
        string textpath="Canvas/Scroll View/Viewport/Content/Islands/Button_"+System.Convert.ToString(knowledgecnt+i+1)+"/Text";
        string imagepath="Canvas/Scroll View/Viewport/Content/Islands/Button_"+System.Convert.ToString(knowledgecnt+i+1)+"/Image";
        if(GameObject.Find(textpath)!=null)
		 {
			GameObject.Find(textpath).GetComponent<Text>().text=title;
			// Transform.Find reaches the Image child even when it is inactive, which
			// GameObject.Find would not.
			GameObject.Find(textpath).transform.parent.Find("Image").gameObject.SetActive(false);
			GameObject.Find(textpath).transform.parent.GetComponent<ParameterList>().set_para1(cuid);
            GameObject.Find(textpath).transform.parent.GetComponent<ParameterList>().set_para2(rowgameuid);
            GameObject.Find(textpath).transform.parent.GetComponent<ParameterList>().set_para3(title);
            // SetBlankIsland sets only para1 to para3, so para4 is written only here.
            GameObject.Find(textpath).transform.parent.GetComponent<ParameterList>().set_para4("gamers");
		 }
    }
}
    }
     //设置无人岛屿
	 public void SetBlankIsland()
										 {
                                //客户端获取岛屿列表，并刷新
                       string IslandList=DB.Get_SessionDefault("IslandList","").ToString();
					   print("IslandList="+IslandList.ToString());
					   // A blank list is swapped for the literal the next test rejects, so nothing
					   // is redrawn until a list is stored.
					   if(IslandList.Trim().Length==0)
                       IslandList= "00000000-0000-0000-0000-000000000000";
                       if(IslandList.Length>0&&!IslandList.Equals("00000000-0000-0000-0000-000000000000"))
					   {
						   //客户端清空旧的按钮数据
						    Button[] btns= GameObject.Find("Canvas/Scroll View/Viewport/Content/Islands").GetComponentsInChildren<Button>();  
      // Every button text under Islands is cleared first, so slots past the new list show no
      // earlier names.
      foreach (Button b in btns)  
      {  
		  if(b.GetComponentInChildren<Text>()!=null)
		  b.GetComponentInChildren<Text>().text="";
      }  
					   
					   print("IslandList="+IslandList.ToString());
					    knowledgecnt=JsonMapper.ToObject(IslandList).Count;
						bool bclose=false;
						for(int i=0;i<JsonMapper.ToObject(IslandList).Count;i++)
						{
							//刷新每个按钮
							string cuid=JsonMapper.ToObject(IslandList)[i]["cuid"].ToString();
							string code=JsonMapper.ToObject(IslandList)[i]["code"].ToString();
							string name=JsonMapper.ToObject(IslandList)[i]["name"].ToString();
							string close=JsonMapper.ToObject(IslandList)[i]["bclose"].ToString();
                            // bclose "1" shows the name in red with the occupied suffix and the
                            // Image on, and sets cuid_QuestionStatus to "1"; any other value shows
                            // the plain name with the Image off.
                            bclose=close.Equals("1");
							string textpath="Canvas/Scroll View/Viewport/Content/Islands/Button_"+System.Convert.ToString(i+1)+"/Text";
							string imagepath= "Canvas/Scroll View/Viewport/Content/Islands/Button_"+System.Convert.ToString(i+1)+"/Image";
							if(GameObject.Find(textpath)!=null)
							 {
                               if(bclose)
                               {
								GameObject.Find(textpath).GetComponent<Text>().text="<color=#FF0000>"+name+"（已占领！）</color>";
                                    GameObject.Find(textpath).transform.parent.Find("Image").gameObject.SetActive(true);
                               DB.Set_Session(cuid+"_QuestionStatus","1");
                               }
                               else 
                               {
                                   GameObject.Find(textpath).GetComponent<Text>().text=name;
								GameObject.Find(textpath).transform.parent.Find("Image").gameObject.SetActive(false);
                               }
								GameObject.Find(textpath).transform.parent.GetComponent<ParameterList>().set_para1(cuid);
                                 GameObject.Find(textpath).transform.parent.GetComponent<ParameterList>().set_para2(code);
                                  GameObject.Find(textpath).transform.parent.GetComponent<ParameterList>().set_para3(name);
							 }
						}
					   //清除空白地皮标识
						 for(int i=JsonMapper.ToObject(IslandList).Count;i<26;i++)
						{
							// Hides the Image of every slot after the list up to Button_26, e.g.
							// Button_6 to Button_26 for 5 islands; GameObject.Find skips inactive
							// objects, so an Image hidden earlier is just not found.
							string imagepath= "Canvas/Scroll View/Viewport/Content/Islands/Button_"+System.Convert.ToString(i+1)+"/Image";
							if(GameObject.Find(imagepath)!=null)
							{
                                GameObject.Find(imagepath).SetActive(false);
                            }
							
						}
						 isPostBack = true;
						 print("刷新结束:"+System.DateTime.Now.ToLongTimeString());
                       }
	}
									//定位到指定坐标
									public void GoIP()
									{
											// Text that is not an integer, such as empty or a lone
											// minus sign, counts as 0, and values get the same
											// ranges as refreshxy, so X 500 and Y abc move the map
											// to (208, 0).
											string Xs=GameObject.Find("Canvas/Button_Find/InputField_X").GetComponent<InputField>().text;
											string Ys=GameObject.Find("Canvas/Button_Find/InputField_Y").GetComponent<InputField>().text;
											int parsed;
											if(!int.TryParse(Xs,out parsed))
											{
												Xs="0";
											}
											if(!int.TryParse(Ys,out parsed))
											{
												Ys="0";
											}
											//限制所移控制范围
											if(int.Parse(Xs)>=208)
											{
												Xs="208";
											}
											else if(int.Parse(Xs)<=-208)
											{
												Xs="-208";
											}
											if(int.Parse(Ys)<=-74)
											{
												Ys="-74";
											}
											else if(int.Parse(Ys)>=328)
											{
												Ys="328";
											}
											GameObject.Find("Canvas/Scroll View/Viewport/Content").GetComponent<RectTransform>().localPosition=new Vector3(float.Parse(Xs),float.Parse(Ys),0);
									}
									
									//输入坐标时，开启转屏无需费时等待
									public void Inputing()
									{
										// Update recomputes binputing from field focus, so a value
										// set here or in Draging is overwritten on the next
										// Update.
										binputing=true;
									}
									
									//拖拽地图查询岛屿时，开启转屏无需费时等待
									public void Draging()
									{
										binputing=false;
									}
									
								
}
