using UnityEngine;
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using LitJson;

public class Util : MonoBehaviour {

	// Use this for initialization
	void Start(){
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static string UnicodeToString(string unicode)
	{
		//若想实现更多编码，可以扩展MatchEvaluator中间的 列表
		return new Regex(@"\\u([0-9A-F]{4})", RegexOptions.IgnoreCase).Replace(unicode,x => string.Empty + Convert.ToChar(Convert.ToUInt16(x.Result("$1"), 16))).Trim(new char[]{'\"'}); 
	}

	public string UTF8String(string input)
	{
		// Round-trips the text through the platform default encoding, so the result equals the
		// input only when that encoding can represent every character.
		byte[] utf8Bytes = Encoding.Default.GetBytes(input);
		return Encoding.Default.GetString(utf8Bytes);
	}
	
	//此方法请注意：原字符中的Unicode编码必须是以“//u”开始
	public string UnicodeToString1(string srcText)

	{

		string dst = "";
		
		string src = srcText;
		
		// The inline (?i) makes the hex digits case-insensitive; "//u004a" becomes J.
		Regex rx = new Regex(@"(?i)//u([0-9a-f]{4})");
		
		dst = rx.Replace(src, (Match m1) => ((char)Convert.ToInt32(m1.Groups[1].Value, 16)).ToString());
		
		return dst;
		
		
		
	}
	
	
	
	public string UnicodeToString2(string unicode)
	
	
	{
		
		string str = "";
		StringBuilder a = new StringBuilder();
		
		string[] strlist = unicode.Split(new string[]{"\\u"},StringSplitOptions.None);
		foreach (string letter in strlist)
		{
			if (letter.Length == 0) continue;
			int n = Convert.ToInt32(letter, 16);
			// ConvertFromUtf32 throws for values in the surrogate range.
			string str2 = char.ConvertFromUtf32(n);
			char ch = (char)n;
			a.Append((char)n);
			str += str2;
		}
		return str;
	}

	public static string Get_DeptDecIndex(string dec)
	{
		string result = "1";
		// Matching is case-insensitive, and the result is the decision's one-based position within
		// its department. PurchaseDevice1, index 5 under GM, gives "6". Unknown names, including
		// the 4P names, log a warning and give "0".
		switch(dec.ToLower())
		{
		case "loan1":result="1";break;
		case "loan2":result="2";break;
		case "loan3":result="3";break;
		case "closeyear":	result="4";	break;
			
		case "performance":	result="1";	break;
		case "salary":	result="2";	break;
			
		case "rentplant":	result="1";	break;
		case "purchaseplant":	result="2";	break;
			
		case "rentdevice1":	result="3";	break;
		case "rentdevice2":	result="4";	break;
		case "rentdevice3":	result="5";	break;
		case "purchasedevice1":	result="6";	break;
		case "purchasedevice2":	result="7";	break;
		case "purchasedevice3":	result="8";	break;
			
		case "survey1":result="1";	break;
		case "survey2":	result="2";	break;
			
		case "advert":	result="3";	break;
			
		case "price1":	result="4";	break;
		case "price2":	result="5";	break;
		case "price3":	result="6";	break;
			
		case "shop1":	result="7";	break;
		case "shop2":	result="8";	break;
		case "shop3":	result="9";	break;

		case "make1":result="1";	break;
		case "make2":result="2";	break;
		case "make3":result="3";	break;

		case "raw1purchase":	result="4";	break;
		case "raw2purchase":	result="5";	break;

		case "research1":result="1";	break;
		case "research2":result="2";	break;
		case "research3":result="3";	break;

	default:result="0";Debug.Log ("报警：" + dec + " 对象不存在！");break;
		}
		return result;
		
	}

	/// <summary>
	/// combind dec and current dept name
	/// </summary>
	/// <returns>The dec name.</returns>
	/// <param name="dept">Dept.</param>
	/// <param name="index">Index.</param>
	public static string Get_DeptDecName(string dept,int index)
	{
		string result = "";
		switch(dept)
		{
		case "GM":
			switch (index)
			{
			case 0: result="RentPlant";break;
			case 1:result="PurchasePlant";break;
			case 2:result="RentDevice1";break;
			case 3:result="RentDevice2";break;
			case 4:result="RentDevice3";break;
			case 5:result="PurchaseDevice1";break;
			case 6:result="PurchaseDevice2";break;
			case 7:result="PurchaseDevice3";break;
			default:result="";break;
			}break;
		case "FN":
			switch (index)
			{case 0:result="Loan1";break;
			case 1:result="Loan2";break;
			case 2:result="Loan3";break;
			case 3:result="Closeyear";	break;
			default:result="";break;
			}break;
		case "HR":
			switch (index)
			{case 0:result="performance";break;
			case 1:result="salary";	break;
			default:result="";break;
			}break;
		case "MR":
			switch (index)
			{
			case 0:result="Survey1";break;
			case 1:result="Survey2";break;
			case 2:result="Advert";break;
				
			case 3:result="Price1";break;
			case 4:result="Price2";	break;
			case 5:result="Price3";	break;
			
			case 6:result="Shop1";	break;
			case 7:result="Shop2";	break;
			case 8:result="Shop3";	break;
			default:result="";break;
			}break;
		case "OP":
			switch (index)
			{
			case 0:result="Make1";break;
			case 1:result="Make2";	break;
			case 2:result="Make3";	break;
				
			case 3:result="Raw1Purchase";break;
			case 4:result="Raw2Purchase";break;
			default:result="";break;
			
		}break;
		case "RD":
			switch (index)
			{
			case 0:result="Research1";break;
			case 1:result="Research2";break;
			case 2:result="Research3";	break;
			default:result="";break;
			}break;

		case "4P":
			switch (index)
			{
			case 0:result="cutprice";break;
			case 1:result="eshop";break;
			case 2:result="taobao";break;
			case 3:result="agent";break;

			case 4:result="dm";break;
			case 5:result="newspaper";break;
			case 6:result="tv";break;
			case 7:result="bus";break;
			case 8:result="baidu";break;
			case 9:result="youku";break;
			}

			break;
		}
		return result;
	}

	/// <summary>
	/// only for decindex=1 moving to the most left
	/// </summary>
	/// <param name="index">Index.</param>
	public static string Get_DecFromIndex(int index)
	{
		// Converts a one-based index to zero-based; index 1 with department "FN" gives "Loan1".
		return Get_DeptDecName (Get_ActiveDept (), index - 1);
	}
	public static string Get_IndexFromDec(string dec)
	{
		// Same table as Get_DeptDecIndex, but a null name gives "1". It also covers the 4P names,
		// each numbered within its own group.
		if(dec==null)return "1";

		string result = "1";
		switch(dec.ToLower())
		{
		case "loan1":result="1";break;
		case "loan2":result="2";break;
		case "loan3":result="3";break;
		case "closeyear":	result="4";	break;
			
		case "performance":	result="1";	break;
		case "salary":	result="2";	break;
			
		case "rentplant":	result="1";	break;
		case "purchaseplant":	result="2";	break;
			
		case "rentdevice1":	result="3";	break;
		case "rentdevice2":	result="4";	break;
		case "rentdevice3":	result="5";	break;
		case "purchasedevice1":	result="6";	break;
		case "purchasedevice2":	result="7";	break;
		case "purchasedevice3":	result="8";	break;
			
		case "survey1":result="1";	break;
		case "survey2":	result="2";	break;
			
		case "advert":	result="3";	break;
			
		case "price1":	result="4";	break;
		case "price2":	result="5";	break;
		case "price3":	result="6";	break;
			
		case "shop1":	result="7";	break;
		case "shop2":	result="8";	break;
		case "shop3":	result="9";	break;
			
		case "make1":result="1";	break;
		case "make2":result="2";	break;
		case "make3":result="3";	break;
			
		case "raw1purchase":	result="4";	break;
		case "raw2purchase":	result="5";	break;
			
		case "research1":result="1";	break;
		case "research2":result="2";	break;
		case "research3":result="3";	break;

		case "cutprice":	result="1";	break;
		case "eshop":	result="1";	break;
		case "taobao":	result="2";	break;
		case "agent":	result="3";	break;

		case "dm":	result="1";	break;
		case "newspaper":	result="2";	break;
		case "tv":	result="3";	break;
		case "bus":	result="4";	break;
		case "baidu":	result="5";	break;
		case "youku":	result="6";	break;

		default:result="0";Debug.Log ("报警：" + dec + " 对象不存在！");break;
		}
		return result;
	}
	

	/// <summary>
	/// 获取具体要执行的决策的在这个部门中的索引。
	/// 添加了部门后必须设置新的索引，从1开始数
	/// </summary>
	/// <returns>The index form dec.</returns>
	/// <param name="dec">Dec.</param>
	public static string Get_TabIndexFromDec(string dec)
	{
		string result = "1";
		// Gives the tab number the decision's view opens on. Almost every name maps to "3";
		// PurchasePlant maps to "2", cutprice to "1" and the three shop channels to "2". Unknown
		// names log a warning and also give "3".
		switch(dec.ToLower())
		{
		case "loan1":result="3";break;
		case "loan2":result="3";break;
		case "loan3":result="3";break;
		case "closeyear":	result="3";	break;
			
		case "performance":	result="3";	break;
		case "salary":	result="3";	break;
			
		case "rentplant":	result="3";	break;
		case "purchaseplant":	result="2";	break;
			
		case "rentdevice1":	result="3";	break;
		case "rentdevice2":	result="3";	break;
		case "rentdevice3":	result="3";	break;
		case "purchasedevice1":	result="3";	break;
		case "purchasedevice2":	result="3";	break;
		case "purchasedevice3":	result="3";	break;
			
		case "survey1":result="3";	break;
		case "survey2":	result="3";	break;
			
		case "advert":	result="3";	break;
			
		case "price1":	result="3";	break;
		case "price2":	result="3";	break;
		case "price3":	result="3";	break;
			
		case "shop1":	result="3";	break;
		case "shop2":	result="3";	break;
		case "shop3":	result="3";	break;
			
		case "make1":result="3";	break;
		case "make2":result="3";	break;
		case "make3":result="3";	break;
			
		case "raw1purchase":	result="3";	break;
		case "raw2purchase":	result="3";	break;
			
		case "research1":result="3";	break;
		case "research2":result="3";	break;
		case "research3":result="3";	break;
			
			// 这里是1
		case "cutprice":	result="1";	break;
		case "eshop":	result="2";	break;
		case "taobao":	result="2";	break;
		case "agent":	result="2";	break;
			
		case "dm":	result="3";	break;
		case "newspaper":	result="3";	break;
		case "tv":	result="3";	break;
		case "bus":	result="3";	break;
		case "baidu":	result="3";	break;
		case "youku":	result="3";	break;

		default:result="3";Debug.Log ("报警：" + dec + " 对象不存在！");break;
		}
		return result;
	}
	/// <summary>
	/// 决策数据格式化
	/// </summary>
	/// <returns>The format.</returns>
	/// <param name="dec">Dec.</param>
	/// <param name="v">V.</param>
	public static string ViewFormat(string dec,string v)
	{
		string result = "";
		if(dec.Equals("MoneyBalance"))
		{
			// Only MoneyBalance is reformatted, with thousands groups and no decimals: "1234567.8"
			// becomes "1,234,568". Any other name returns v unchanged, and text float.Parse
			// rejects throws.
			v = float.Parse(v).ToString("###,###,##0");
		}
		return v;
	}
	/// <summary>
	/// Get_ActiveDept
	/// </summary>
	/// <returns>The active dept.</returns>
	public static string Get_ActiveDept()
	{
		string result = DB.Get_SessionDefault ("deptname","");
		// A missing or empty department logs a warning and falls back to "GM", so callers always
		// get a department code.
		if (result == null)
			result = ""; 
		if (result.Equals ("")) 
		{
			Debug.Log("丢失部门!");
			result = "GM"; 
		}
		return result;
	}
	public static bool HaveTrueData(string v)
	{
		// Null or empty counts as "0". Only a number above zero is true, so "-1" is false;
		// non-numeric text throws.
		if(v==null)v="0";
		if(v.Length==0)v="0";
		if(System.Convert.ToSingle(v)>0)return true; else return false;
	}


	/// <summary>
	/// 获取数据index，从1开始算
	/// </summary>
	/// <returns>The dec index.</returns>
	/// <param name="dec">Dec.</param>
	public static int Get_DecIndex(string dec)
	{
		string result=Get_DeptDecIndex (dec);
		// Unknown decision names give 0, because Get_DeptDecIndex returns "0" for them.
		return int.Parse(result);
	}

	public static string DelJsondata(string ss,string item,string value)
	{
		// Leading "[0,{" and "[,{" are rewritten to "[{" so a placeholder first entry does not
		// stop the parse. Blank input is returned as is, and "0" becomes an empty string.
		ss = ss.Replace ("[0,{", "[{");
		if (ss.Trim ().Length == 0)
			return ss;
		else if (ss.Equals("0"))	return ""; else ss = ss.Replace ("[,{", "[{");
		
		JsonData sd = LitJson.JsonMapper.ToObject (ss);
		
		// Parsing the same text and clearing it yields an empty JsonData that is already an array,
		// so ToJson writes "[]" when every element is removed.
		JsonData sdfinal = LitJson.JsonMapper.ToObject (ss);
		sdfinal.Clear ();
		for (int i = 0; i < sd.Count; i++)
		{
			if (sd [i] [item] != null)
			{
				string sitem = sd [i] [item].ToString ();
				// Drops each element whose item field text equals value. For [{"A":"x"},{"A":"y"}]
				// with item A and value x, the result is [{"A":"y"}].
				if (sitem.Equals (value))
				{
					print ("本条删除：" + value);
				}
				else {
					sdfinal.Add (sd [i]);
				}
			}
			else sdfinal.Add (sd [i]);
		}
		ss = sdfinal.ToJson ();
		return ss;
	}
	

	private IEnumerator AjaxPostHandler(string Message,callback call)
	{
		call(Message);
		yield return "";
	}

	public static void Test(){
	}

	public delegate void callback (string yesno);

	/// <summary>
	/// Reads the answer stored under processid plus "_yesno". The answer is reset to the text
	/// "null" before the callback, so a repeated call does nothing until a new answer is stored.
	/// "yes" calls callyes with "yes", while "no" and any other value call nothing.
	/// </summary>
	public static void MessageYes(string processid,callback callyes){

		string message = DB.Get_Session (processid + "_yesno");
		if (message == null) 
		{

		} else if (message.Equals ("yes")) {
			print ("同意！");
			DB.Set_Session(processid + "_yesno","null");
			callyes ("yes");

		}else if (message.Equals ("no"))
		{
			print ("拒绝！什么都不做！");
			DB.Set_Session(processid + "_yesno","null");

		}
	}

	public static void DebugSession(string item){
		print ("DebugSession: "+item+"="+DB.Get_Session(item));
	}
	public static string deltag(string s)
	{
		string str = "";
		int mark;//遍历s首地址“<”的下标，

		int mark2=0;//mark2是遍历s首个“>”的下标，
		// Removes each span from a "<" to the next ">". If a "<" has no ">" after it, the loop
		// stops and leaves the rest: "a<b>c<d" becomes "ac<d".
		while(s.IndexOf("<")>=0)//循环直到s中没有“<”才跳出循环
			{
			mark=s.IndexOf("<");
			mark2=s.IndexOf(">",mark);
			if(mark2<0)break;
			//然后在s中截取掉从“<”起到“>”止的字符串
			s=s.Substring(0,mark)+s.Substring(mark2+1,s.Length-mark2-1);
			}
		return s;
	}

	public static string zhuanma(string s)
	{
		// Accepts both backslash-u and backslash-U escapes and does not trim quotes: "\U0041"
		// becomes A.
		Regex regex=new Regex(@"(?i)\\[uU]([0-9a-f]{4})");
		
		s=regex.Replace(s, m=> Convert.ToChar(Convert.ToInt32(m.Groups[1].Value,16)).ToString());
		
		return s;
	}
	/// <summary>
	/// Prints a fixed set of session keys, one line each, through DebugSession.
	/// </summary>
	public static void DebugSessions(){
		DebugSession ("RawBalance");
		DebugSession ("Raw");
		DebugSession ("Raw1");
		DebugSession ("RS_I01");
		DebugSession ("RentDevice1");
		DebugSession ("RentDevice2");
		DebugSession ("RentDevice3");
		DebugSession ("PurchaseDevice1");
		DebugSession ("PurchaseDevice2");
		DebugSession ("PurchaseDevice3");
		DebugSession ("Device1quantity");
		DebugSession ("Device2quantity");
		DebugSession ("Device3quantity");
		DebugSession ("Research1");
		DebugSession ("Research2");
		DebugSession ("Research3");
		DebugSession ("Shop1");
		DebugSession ("Shop2");
		DebugSession ("Shop3");
		DebugSession ("Make1");
		DebugSession ("Make2");
		DebugSession ("Make3");
	}
	public static void Genzong(string s){
		print ("genzong:"+s);
	}

	/// <summary>
	/// android 生成消息
	/// </summary>
	/// <param name="info">Info.</param>
	public static void MakeToast(string info)
	{
		// Works only on the Android player, where UnityPlayer exposes the current activity. The
		// toast is built inside runOnUiThread because Android widgets must be created on the UI
		// thread, and it uses the long duration.
		AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");  
		AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
		
		//定义Toast的类型
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		                                                              {
			
			Toast.CallStatic<AndroidJavaObject>("makeText",currentActivity,
			                                    info,	Toast.GetStatic<int>("LENGTH_LONG")).Call("show");
		}));
		
	} 
}
