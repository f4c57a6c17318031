/*
 * Shows the user's companies two at a time in two on-screen slots and lets the user page, delete,
 * open or create one. Start requests Get_Companys. parse_companys copies the reply into complist,
 * and loaddefaultcompanys or the Refresh methods build a JSON string for each slot. Assigning
 * Comp1 or Comp2 parses that string into Ccomp1 or Ccomp2 and raises OnComp1Change or
 * OnComp2Change, which Awake wires to SetComp1 and SetComp2 to fill in the texts and buttons.
 * Deletion goes through a ConfirmBox: Update polls for its answer, and the Set_DelCompany reply
 * reloads the whole list.
 */
using System.Collections.Generic;
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;

public delegate void OnValueChangeEventHandle(string value);
public class Company : MonoBehaviour {
	/// <summary>
	/// Flat string record of one company. index is the 1-based number shown to the user and is
	/// empty in placeholder slots.
	/// </summary>
	public struct TCompany
	{
		public string companyname;
		public string iyear;
		public string index;
		public string compuid;
		public string gameuid;
		public string teamname;
		public string role;
	};

	private string[][] comparray;
	private bool bdefaultdesc1;
	private bool bdefaultdesc2;
	public GameObject Compname1;
	public GameObject Compname2;
	public GameObject CompID1;
	public GameObject CompID2;
	public GameObject CompYear1;
	public GameObject CompYear2;
	public GameObject Delete1; 
	public GameObject Delete2; 
	public GameObject ToastBackground;
	public GameObject Toast;
	public GameObject Confirm;
	/// <summary>
	/// Parsed copy of the company now in slot 1; the delete and Go_home1 actions read their ids
	/// from it.
	/// </summary>
	private TCompany Ccomp1;
	private TCompany Ccomp2;
	private string comp1;
	private string comp2;
	/// <summary>
	/// Companies from the last Get_Companys reply. It stays null until a non-empty reply arrives.
	/// </summary>
	private TCompany[] complist = null;
    /// <summary>
    /// Position in complist of the company in slot 1. loaddefaultcompanys resets it to 0, and
    /// Refresh_left and Refresh_right move it by one.
    /// </summary>
    public int index = 0;
	/// <summary>
	/// Number of companies in the last reply; Refresh_right uses it as the upper limit for index.
	/// </summary>
	int companycnt=0;

	/// <summary>
	/// Static and shared by every request this class sends; each sender clears it before filling
	/// it.
	/// </summary>
	public static Dictionary<string, string> form_parameters = new Dictionary<string, string>();//定义名为form_parameters的字典数组，用于存setform数据
	// Use this for initialization
	void Start () {
		string useruid = DB.useruid();//用户标识符

		bdefaultdesc1 = true;
		bdefaultdesc2 = true;
		form_parameters.Clear();
		form_parameters.Add("useruid",DB.useruid());
		form_parameters.Add("token",DB.GateToken());
		// The reply is routed to parse_companys, which fills the slots.
		WebPage.AjaxGetData("Get_Companys", form_parameters, parse_companys);
	}

	// Update is called once per frame
	void Update () {
		// On every frame, the confirmation ids "delcomp1" and "delcomp2" are handed to
		// Util.MessageYes with their delete methods as callbacks. ConfirmBox writes the user's
		// answer under the id plus "_yesno".
		Util.MessageYes("delcomp1", new Util.callback(M_DeleteCompany1));
		Util.MessageYes("delcomp2", new Util.callback(M_DeleteCompany2));
		string sXml = DB.Get_SessionDefault("Companys", "");
		if (sXml.Length == 0)
			return;
			
	}

	/// <summary>
	/// Slot 1 as a JSON string with companyname, iyear, compuid, gameuid, teamname, role and index.
	/// Setting it also rewrites Ccomp1 and notifies OnComp1Change.
	/// </summary>
	public string Comp1
	{
		get { return comp1; }
		set
		{
			
			comp1 = value;
			MonoBehaviour.print("comp1="+value);
			// A null value is stored as "", and Ccomp1 is then blanked instead of parsed.
			if (comp1 == null)
				comp1 = "";
			if (comp1.Length > 0)
			{

				JsonData jd = JsonMapper.ToObject(value);
				Ccomp1.companyname = jd["companyname"].ToString();
				Ccomp1.iyear = jd["iyear"].ToString();
				Ccomp1.compuid = jd["compuid"].ToString();
				Ccomp1.gameuid = jd["gameuid"].ToString();
				Ccomp1.teamname = jd["teamname"].ToString();
				Ccomp1.role = jd["role"].ToString();
			}
			else
			{
				
				Ccomp1.companyname = "";
				Ccomp1.iyear = "";
				Ccomp1.compuid = "";
				Ccomp1.gameuid = "";
				Ccomp1.teamname = "";
				Ccomp1.role = "";
			}

			// The normalized string is passed on, so SetComp1 receives exactly what the getter
			// returns.
			if (OnComp1Change != null)
			{
				OnComp1Change(Comp1);
			}
		}
	}

	public string Comp2
	{
		get { return comp2; }
		set
		{
			comp2 = value;
			if (comp2 == null)
				comp2 = "";
			if (comp2.Length > 0)
			{
				MonoBehaviour.print("value=" + value);
				JsonData jd = JsonMapper.ToObject(value);
				Ccomp2.companyname = jd["companyname"].ToString();
				Ccomp2.iyear = jd["iyear"].ToString();
				Ccomp2.compuid = jd["compuid"].ToString();
				Ccomp2.gameuid = jd["gameuid"].ToString();
				Ccomp2.teamname = jd["teamname"].ToString();
				Ccomp2.role = jd["role"].ToString();
			}
			else
			{
				Ccomp2.companyname = "";
				Ccomp2.iyear = "";
				Ccomp2.compuid = "";
				Ccomp2.gameuid = "";
				Ccomp2.teamname = "";
				Ccomp2.role = "";
			}
			if (OnComp2Change != null)
			{
				OnComp2Change(Comp2);
			}
		}
	}

	public OnValueChange OnComp1Change;
	public OnValueChange OnComp2Change;

	/// <summary>
	/// Wires each slot's change event to the method that redraws that slot's UI.
	/// </summary>
	void Awake()
	{
		OnComp1Change += SetComp1;
		OnComp2Change += SetComp2;
		
	}
	public TCompany StrToCompany(string value)
	{
		JsonData jd = JsonMapper.ToObject(value);
		TCompany tComp;
		tComp.companyname = jd["companyname"].ToString();
		tComp.iyear = jd["iyear"].ToString();
		tComp.index = jd["index"].ToString();
		tComp.compuid = jd["compuid"].ToString();
		tComp.gameuid = jd["gameuid"].ToString();
		tComp.teamname = jd["teamname"].ToString();
		tComp.role = jd["role"].ToString();
		return tComp;
	}

	/// <summary>
	/// Builds the same seven-field JSON shape the slots consume. Values go in unescaped, so text
	/// with quotes must already be escaped, as parse_companys does.
	/// </summary>
	public string CompanyToStr(TCompany c)
	{
		return "{\"companyname\":\"" + c.companyname
		+ "\",\"iyear\":\"" + c.iyear
		+ "\",\"compuid\":\"" + c.compuid
		+ "\",\"gameuid\":\"" + c.gameuid 
		+ "\",\"teamname\":\"" + c.teamname 
		+ "\",\"role\":\"" + c.role 
		+ "\",\"index\":\"" + c.index + "\"}";

	}
    public void SetComp1(string value)
	{
		JsonData jd = JsonMapper.ToObject(value);
		TCompany tComp1;
		tComp1.companyname = jd["companyname"].ToString();
		tComp1.iyear = jd["iyear"].ToString();
		tComp1.index = jd["index"].ToString();
		tComp1.compuid= jd["compuid"].ToString();
		tComp1.gameuid = jd["gameuid"].ToString();
		tComp1.teamname = jd["teamname"].ToString();
		tComp1.role = jd["role"].ToString();

		// When the slot's UI references are not assigned, parsing still happens but nothing is
		// drawn.
		if (Compname1 == null)
			return;
        Compname1.GetComponent<Text>().text = tComp1.companyname;
		if (tComp1.iyear.Length > 0)
		{
			CompYear1.GetComponent<Text>().text = "第" + tComp1.iyear + "年";
		}
		else
		{
			CompYear1.GetComponent<Text>().text = "";
		}

		CompID1.GetComponent<Text>().text = tComp1.index;
		// An empty gameuid marks a placeholder or empty slot, so there is no company to delete or
		// start.
		if (tComp1.gameuid.Length == 0)
		{
			Delete1.SetActive(false);
			// The start button is reached through transform.Find on its parent because
			// GameObject.Find only returns active objects, and the button may already be hidden.
			GameObject.Find("Canvas/Background").transform.Find("Button_Start1").gameObject.SetActive(false);
		}
        else  
        {
			Delete1.SetActive(true);
			GameObject.Find("Canvas/Background").transform.Find("Button_Start1").gameObject.SetActive(true);
		}


    }
    public void SetComp2(string value)
    {
		// Unlike SetComp1, this returns before parsing when slot 2 has no UI.
		if (Compname2 == null)
			return;
        TCompany tComp2;
		JsonData jd = JsonMapper.ToObject(value);
		tComp2.companyname = jd["companyname"].ToString();
		tComp2.iyear = jd["iyear"].ToString();
		tComp2.index = jd["index"].ToString();
		tComp2.compuid = jd["compuid"].ToString();
		tComp2.gameuid = jd["gameuid"].ToString();
		tComp2.teamname = jd["teamname"].ToString();
		tComp2.role = jd["role"].ToString();
		Compname2.GetComponent<Text>().text = tComp2.companyname;
		if (tComp2.iyear.Length > 0)
		{
			CompYear2.GetComponent<Text>().text = "第" + tComp2.iyear + "年";
		}
		else
		{
			CompYear2.GetComponent<Text>().text = "";
		}
		CompID2.GetComponent<Text>().text = tComp2.index;
		if (tComp2.gameuid.Length == 0)
		{
			Delete2.SetActive(false);
			GameObject.Find("Canvas/Background").transform.Find("Button_Start2").gameObject.SetActive(false);
		}
		else
		{
			Delete2.SetActive(true);
			GameObject.Find("Canvas/Background").transform.Find("Button_Start2").gameObject.SetActive(true);
		}
	}
    public void parse_companys(string method, string text)
	{
		MonoBehaviour.print("解析结果:" + text);
		// The same callback also receives Set_DelCompany replies; those lead to a fresh
		// Get_Companys request below.
		if (method.Equals("Get_Companys"))
		{
			MonoBehaviour.print("解析公司列表："+ text);

			MonoBehaviour.print(method + " ===" + text);
			string s="";
			s = text;
			// Every "[]" is removed before parsing. A text that is blank after trimming is
			// ignored.
			s = s.Replace("[]", "");
			if (s.Trim().Length > 0)
			{
				JsonData jd = JsonMapper.ToObject(s);
				// Empty data means no companies, so every slot label, delete button and start
				// button that exists is hidden.
				if (jd["data"].ToString().Length == 0)
				{
					//jsondata为空
					print("没有发现公司!");
					if (GameObject.Find("Canvas/Background/CompNames/Comp_name1") != null)
                    { 
						GameObject.Find("Canvas/Background/CompNames/Comp_name1").SetActive(false);
						GameObject.Find("Canvas/Background/CompNames/Comp_ID1").SetActive(false);
						GameObject.Find("Canvas/Background/CompNames/Comp_year1").SetActive(false);
						GameObject.Find("Canvas/Background/CompNames/Button_delete1").SetActive(false);
					}
					if (GameObject.Find("Canvas/Background/CompNames/Comp_name2") != null)
					{
						GameObject.Find("Canvas/Background/CompNames/Comp_name2").SetActive(false);
						GameObject.Find("Canvas/Background/CompNames/Comp_ID2").SetActive(false);
						GameObject.Find("Canvas/Background/CompNames/Comp_year2").SetActive(false);
						GameObject.Find("Canvas/Background/CompNames/Button_delete2").SetActive(false);
					}
					if (GameObject.Find("Canvas/Background/Button_Start1") != null)
					{
						GameObject.Find("Canvas/Background/Button_Start1").SetActive(false);
					}
					if (GameObject.Find("Canvas/Background/Button_Start2") != null)
					{
						GameObject.Find("Canvas/Background/Button_Start2").SetActive(false);
					}
				}
				else
				{
					// Array.Resize allocates complist on the first reply and resizes it on later
					// ones.
					companycnt = jd["data"].Count;
					//读取所有的記錄
					Array.Resize<TCompany>(ref complist, companycnt);
					for (int i = 0; i < companycnt; i++)
					{
						// The server field is "company". Backslashes and quotes are escaped
						// because these values are spliced into the slot JSON strings later.
						complist[i].companyname = jd["data"][i]["company"].ToString().Replace("\\", "\\\\").Replace("\"", "\\\"");//拼进 Comp1/Comp2 的 JSON 串，先转义
						complist[i].iyear = jd["data"][i]["iyear"].ToString();
						complist[i].compuid = jd["data"][i]["compuid"].ToString();
						complist[i].gameuid = jd["data"][i]["gameuid"].ToString();
						complist[i].teamname = jd["data"][i]["teamname"].ToString().Replace("\\", "\\\\").Replace("\"", "\\\"");
						complist[i].role = jd["data"][i]["role"].ToString();//角色
					}

                   loaddefaultcompanys();



				}
			}
			else
			{
			}
		}
		else if (method.Equals("Set_DelCompany"))
		{
			// After a deletion, the list is requested again so that the slots show what remains.
			form_parameters.Clear();
			form_parameters.Add("useruid", DB.useruid());
			form_parameters.Add("token", DB.GateToken());
			WebPage.AjaxGetData("Get_Companys", form_parameters, parse_companys);
		}

	}

	/// <summary>
	/// Fills the slots from the start of complist and resets index to 0. Two or more companies fill
	/// both slots, numbered "1" and "2".
	/// </summary>
	public void loaddefaultcompanys()
	{
		//载入初始公司清单

		index = 0;
		int t = 0;
		int t2 = t + 1;
		print("载入公司清单");
		if (complist.Length >= 2)
		{
			Comp1 = "{\"companyname\":\"" + complist[0].companyname
				+ "\",\"iyear\":\"" + complist[0].iyear
				+ "\",\"compuid\":\"" + complist[0].compuid 
				+ "\",\"gameuid\":\"" + complist[0].gameuid
				+ "\",\"teamname\":\"" + complist[0].teamname
				+ "\",\"role\":\"" + complist[0].role 
				+ "\",\"index\":\"" + "1" + "\"}";
			Comp2 = "{\"companyname\":\"" + complist[1].companyname
				+ "\",\"iyear\":\"" + complist[1].iyear
				+ "\",\"compuid\":\"" + complist[1].compuid
				+ "\",\"gameuid\":\"" + complist[1].gameuid
				+ "\",\"teamname\":\"" + complist[1].teamname
				+ "\",\"role\":\"" + complist[1].role
				+ "\",\"index\":\"" + "2" + "\"}";
		}
		else if (complist.Length == 1)
		{
			// With exactly one company, the slot 2 controls are hidden.
			if (GameObject.Find("Canvas/Background/CompNames/Comp_name2") != null)
			{
				GameObject.Find("Canvas/Background/CompNames/Comp_name2").SetActive(false);
				GameObject.Find("Canvas/Background/CompNames/Comp_ID2").SetActive(false);
				GameObject.Find("Canvas/Background/CompNames/Comp_year2").SetActive(false);
				GameObject.Find("Canvas/Background/CompNames/Button_delete2").SetActive(false);
			}
			if (GameObject.Find("Canvas/Background/Button_Start2") != null)
			{
				GameObject.Find("Canvas/Background/Button_Start2").SetActive(false);
			}

			Comp1 = "{\"companyname\":\"" + complist[0].companyname
				+ "\",\"iyear\":\"" + complist[0].iyear
				+ "\",\"compuid\":\"" + complist[0].compuid 
				+ "\",\"gameuid\":\"" + complist[0].gameuid
				+ "\",\"teamname\":\"" + complist[0].teamname
				+ "\",\"role\":\"" + complist[0].role
				+ "\",\"index\":\"" + "1" + "\"}";
			// This placeholder has an empty gameuid, so SetComp2 also hides slot 2's delete and
			// start buttons.
			Comp2 = "{\"companyname\":\"请新建一个公司" 
				+ "\",\"iyear\":\"" 
				+ "\",\"compuid\":\"" 
				+ "\",\"gameuid\":\"" 
				+ "\",\"teamname\":\"" 
				+ "\",\"role\":\"" 
				+ "\",\"index\":\"" + "" + "\"}";

		}
		else
		{
			print("一家公司都没有");
			// With no companies, slot 1 shows the prompt placeholder, slot 2 is blanked, and every
			// control is hidden.
			Comp1 = "{\"companyname\":\"请新建一个公司" 
				+ "\",\"iyear\":\"" 
				+ "\",\"compuid\":\"" 
				+ "\",\"gameuid\":\"" 
				+ "\",\"teamname\":\"" 
				+ "\",\"role\":\"" 
				+ "\",\"index\":\"" + "" + "\"}";
			Comp2 = "{\"companyname\":\"\",\"iyear\":\"\",\"compuid\":\"\",\"gameuid\":\"\",\"teamname\":\"\",\"role\":\"\",\"index\":\"\"}";
			if (GameObject.Find("Canvas/Background/CompNames/Comp_name1") != null)
			{
				GameObject.Find("Canvas/Background/CompNames/Comp_name1").SetActive(false);
				GameObject.Find("Canvas/Background/CompNames/Comp_ID1").SetActive(false);
				GameObject.Find("Canvas/Background/CompNames/Comp_year1").SetActive(false);
				GameObject.Find("Canvas/Background/CompNames/Button_delete1").SetActive(false);
			}
			if (GameObject.Find("Canvas/Background/CompNames/Comp_name2") != null)
			{
				GameObject.Find("Canvas/Background/CompNames/Comp_name2").SetActive(false);
				GameObject.Find("Canvas/Background/CompNames/Comp_ID2").SetActive(false);
				GameObject.Find("Canvas/Background/CompNames/Comp_year2").SetActive(false);
				GameObject.Find("Canvas/Background/CompNames/Button_delete2").SetActive(false);
			}
			GameObject.Find("Canvas/Background").transform.Find("Button_Start1").gameObject.SetActive(false);
			GameObject.Find("Canvas/Background").transform.Find("Button_Start2").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Moves the window one company to the right and redraws both slots from complist[index] and
	/// complist[index + 1].
	/// </summary>
	public void Refresh_right()
	{
		// index stops at companycnt - 1. For example, with 3 companies and index 1, a press gives
		// index 2: slot 1 shows complist[2] numbered "3", and slot 2 shows the placeholder.
		if (index < (companycnt - 1))
			index = index + 1;
        int t = index;
        int t2 = t + 1;
        if (complist == null)
            return;
        // Both slots are filled when at least two companies remain from t onward, numbered t + 1
        // and t + 2 for display.
        if (complist.Length - t >= 2)
        {
			//可以刷新2家公司
			Comp1 = "{\"companyname\":\"" + complist[t].companyname
				+ "\",\"iyear\":\"" + complist[t].iyear
				+ "\",\"compuid\":\"" + complist[t].compuid 
				+ "\",\"gameuid\":\"" + complist[t].gameuid 
				+ "\",\"teamname\":\"" + complist[t].teamname 
				+ "\",\"role\":\"" + complist[t].role 
				+ "\",\"index\":\"" + t2.ToString() + "\"}";
			Comp2 = "{\"companyname\":\"" + complist[t2].companyname 
				+ "\",\"iyear\":\"" 
				+ complist[t2].iyear + "\",\"compuid\":\"" 
				+ complist[t2].compuid + "\",\"gameuid\":\"" 
				+ complist[t2].gameuid + "\",\"teamname\":\"" + 
				complist[t2].teamname + "\",\"role\":\"" + 
				complist[t2].role + "\",\"index\":\"" + (t2 + 1).ToString() + "\"}";
		}
		else
		{
			if (complist.Length - t >= 1)
			{
				//刷新1家公司
				Comp1 = "{\"companyname\":\"" + complist[t].companyname
				+ "\",\"iyear\":\"" + complist[t].iyear 
				+ "\",\"compuid\":\"" + complist[t].compuid 
				+ "\",\"gameuid\":\"" + complist[t].gameuid 
				+ "\",\"teamname\":\"" + complist[t].teamname
				+ "\",\"role\":\"" + complist[t].role
				+ "\",\"index\":\"" + t2.ToString() + "\"}";
				Comp2 = "{\"companyname\":\"请新建一个公司" + "\",\"iyear\":\"" + "\",\"compuid\":\"" + "\",\"gameuid\":\"" + "\",\"teamname\":\"" + "\",\"role\":\"" + "\",\"index\":\"" + "" + "\"}";
			}
			else
			{
				Comp1 = "{\"companyname\":\"请新建一个公司" + "\",\"iyear\":\"" + "\",\"compuid\":\"" + "\",\"gameuid\":\"" + "\",\"teamname\":\"" + "\",\"role\":\"" + "\",\"index\":\"" + "" + "\"}";
				Comp2 = "{\"companyname\":\"\",\"iyear\":\"\",\"compuid\":\"\",\"gameuid\":\"\",\"teamname\":\"\",\"role\":\"\",\"index\":\"\"}";

			}
		}
	}
	/// <summary>
	/// Mirror of Refresh_right. index stops at 0, and the slots are rebuilt the same way from
	/// complist[index].
	/// </summary>
	public void Refresh_left()
	{
		if (index > 0)
			index = index - 1;
		int t = index;
		int t2 = t + 1;
		if (complist == null)
			return;
		if (complist.Length - t >= 2)
		{
			//可以刷新2家公司
			Comp1 = "{\"companyname\":\"" + complist[t].companyname
				+ "\",\"iyear\":\"" + complist[t].iyear 
				+ "\",\"compuid\":\"" + complist[t].compuid 
				+ "\",\"gameuid\":\"" + complist[t].gameuid
				+ "\",\"teamname\":\"" + complist[t].teamname 
				+ "\",\"role\":\"" + complist[t].role + "\",\"index\":\"" + t2.ToString() + "\"}";
			Comp2 = "{\"companyname\":\"" + complist[t2].companyname + "\",\"iyear\":\""
				+ complist[t2].iyear + "\",\"compuid\":\""
				+ complist[t2].compuid + "\",\"gameuid\":\""
				+ complist[t2].gameuid + "\",\"teamname\":\""
				+ complist[t2].teamname + "\",\"role\":\"" + complist[t2].role + "\",\"index\":\"" + (t2 + 1).ToString() + "\"}";
		}
		else
		{
			if (complist.Length - t >= 1)
			{
				//刷新1家公司
				Comp1 = "{\"companyname\":\"" + complist[t].companyname
				+ "\",\"iyear\":\"" + complist[t].iyear + "\",\"compuid\":\"" + complist[t].compuid + "\",\"gameuid\":\"" + complist[t].gameuid + "\",\"teamname\":\"" + complist[t].teamname + "\",\"role\":\"" + complist[t].role + "\",\"index\":\"" + t2.ToString() + "\"}";
				Comp2 = "{\"companyname\":\"请新建一个公司\",\"iyear\":\"\",\"compuid\":\"\",\"gameuid\":\"\",\"teamname\":\"\",\"role\":\"\",\"index\":\"\"}";
			}
			else
			{
				Comp1 = "{\"companyname\":\"请新建一个公司\",\"iyear\":\"\",\"compuid\":\"\",\"gameuid\":\"\",\"teamname\":\"\",\"role\":\"\",\"index\":\"\"}";
				Comp2 = "{\"companyname\":\"\",\"iyear\":\"\",\"compuid\":\"\",\"gameuid\":\"\",\"teamname\":\"\",\"role\":\"\",\"index\":\"\"}";

			}
		}
	}

	/// <summary>
	/// Shows a short message: a copy of the Toast prefab is placed under trans with scale and
	/// position reset, and its lab_toast text is set.
	/// </summary>
	public void ShowToastUI(string str,Transform trans)
    {
		GameObject InstToast = Instantiate(Toast, null, true);
		InstToast.transform.parent = trans;
		InstToast.transform.localScale = Vector3.one;
		InstToast.transform.localPosition = Vector3.zero;

		RectTransform toastRect = InstToast.transform.GetComponent<RectTransform>();

		Text Txt_Toast = InstToast.transform.Find("lab_toast").GetComponent<Text>();
		Txt_Toast.text = str;

		// The copy removes itself two seconds later, so callers never need to clean it up.
		Destroy(InstToast, 2f);
	}

	/// <summary>
	/// Opens a Confirm dialog under trans tagged with ProcessId. The user's answer later shows up
	/// in the session under ProcessId plus "_yesno". It returns true every time.
	/// </summary>
	public bool ShowMessageBox(string message, Transform trans, string ProcessId)
	{
		GameObject DialogBox = Instantiate(Confirm, null, true);
		// The id is set right after instantiation and before ConfirmBox.Start runs, so Start
		// resets the answer key for this id.
		DialogBox.GetComponent<ConfirmBox>().SetProcessId(ProcessId);
		DialogBox.transform.parent = trans;
		DialogBox.transform.localScale = Vector3.one;
		DialogBox.transform.localPosition = Vector3.zero;
		// Moving the dialog to the last sibling draws it above the other children of trans.
		DialogBox.transform.SetAsLastSibling();
		RectTransform toastRect = DialogBox.transform.GetComponent<RectTransform>();
		Text Txt_Confirm = DialogBox.transform.Find("lab_message").GetComponent<Text>();
		Txt_Confirm.text = message;
		return true;

	}
	
	public void DeleteCompany(string s)
	{
	}

	/// <summary>
	/// Sends the deletion for the company in slot 1 using its compuid and gameuid. parse_companys
	/// receives the reply and reloads the list.
	/// </summary>
	public void M_DeleteCompany1(string s)
	{
		MonoBehaviour.print("模拟删除1");
		form_parameters.Clear();
		form_parameters.Add("useruid", DB.useruid());
		form_parameters.Add("token", DB.GateToken());
		form_parameters.Add("compuid", Ccomp1.compuid);
		form_parameters.Add("gameuid", Ccomp1.gameuid);

		WebPage.AjaxGetData("Set_DelCompany", form_parameters, parse_companys);
	}

	public void M_DeleteCompany2(string s)
	{
		MonoBehaviour.print("模拟删除2");
		form_parameters.Clear();
		form_parameters.Add("useruid", DB.useruid());
		form_parameters.Add("token", DB.GateToken());
		form_parameters.Add("compuid", Ccomp2.compuid);
		form_parameters.Add("gameuid", Ccomp2.gameuid);

		WebPage.AjaxGetData("Set_DelCompany", form_parameters, parse_companys);
	}

    /// <summary>
    /// Asks for confirmation first; the actual deletion happens through the "delcomp1" id polled in
    /// Update.
    /// </summary>
    public void C_DeleteCompany1()
	{
		ShowMessageBox("确定要删除吗？", this.ToastBackground.transform, "delcomp1");

	}

	public void C_DeleteCompany2()
	{
		ShowMessageBox("确定要删除吗？", this.ToastBackground.transform, "delcomp2");

	}

	/// <summary>
	/// Only a slot holding a real company, with a non-empty gameuid, can be opened.
	/// </summary>
	public void Go_home1()
	{
		if (Ccomp1.gameuid == null)
			return;
		if (Ccomp1.gameuid.Length > 0)
		{
			string sResult = Ccomp1.compuid.ToString();
			DB.Set_Session("compuid",Ccomp1.compuid);
            DB.Set_Session("company", Ccomp1.companyname);
            DB.Set_Session("gameuid", Ccomp1.gameuid);  
            DB.Set_Session("teamname", Ccomp1.teamname);
            DB.Set_Session("role", Ccomp1.role);
            // The company year is written under both "iyear" and "GateYear".
            DB.Set_Session("iyear", Ccomp1.iyear);
            DB.Set_Session("GateYear", Ccomp1.iyear);

			Menu menu=new Menu();
			menu.Menu_Home();
		}
	}

	public void Go_home2()
	{
		if (Ccomp2.gameuid == null)
			return;
		if (Ccomp2.gameuid.Length > 0)
		{
			string sResult = Ccomp2.compuid.ToString();
			DB.Set_Session("compuid", Ccomp2.compuid);
			DB.Set_Session("company", Ccomp2.companyname);
			DB.Set_Session("gameuid", Ccomp2.gameuid);
			DB.Set_Session("teamname", Ccomp2.teamname);
			DB.Set_Session("role", Ccomp2.role);
			DB.Set_Session("iyear", Ccomp2.iyear);
			DB.Set_Session("GateYear", Ccomp2.iyear);

			Menu menu = new Menu();
			menu.Menu_Home();
	}
    }
	public void CreateCompany()
	{//调用目的是新建公司
        //compuid,gameuid一起生成
		string compuid=Guid.NewGuid().ToString();
		// The new company's name is read from the input field. Its compuid is a fresh GUID,
		// generated on this side and not by the server.
		string compname = GameObject.Find("Canvas/Background/CompNames/Text_Compname").GetComponent<InputField>().text;
		string comptype = "";
		string useruid = DB.useruid();
		// These session values are set before newgame runs so that the new game can read them.
		DB.Set_Session("compuid", compuid);//给calltime用，暂时。
		DB.Set_Session("company", compname);
		DB.Set_Session("comptype", comptype);
		
		GameController pGame = new GameController();
		pGame.newgame();
	}
 
    
}
