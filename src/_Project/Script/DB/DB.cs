/*
 * Keeps game and player state as string key/value pairs in Unity PlayerPrefs, upper-casing every
 * item name on read and write, and builds typed getters, numeric formatting and fixed identifier
 * strings on top of that store. Ledger balances live under "GL_" keys, period changes under
 * "GL_PL_" and resources under "RS_"; most readers turn a missing or empty value into "0" before
 * parsing it as a float. Values scoped to one game and one period go through SQLiteDemo, keyed by
 * the current gameuid and GateYear. Set_RSession fills the shared Web.form_parameters dictionary
 * and posts it. Hand-written splitters turn flat JSON-like text into arrays and dictionaries, and
 * CalculatLimit evaluates a formula after replacing <name> placeholders with stored values.
 */
using UnityEngine;
using System.IO;
using System;
using LitJson;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// MonoBehaviour only for Update and for Unity's print; nearly every member is static and works
/// without an instance.
/// </summary>
public class DB : MonoBehaviour {

	/// <summary>
	/// Update copies the balance only while this is 8 or more; it starts at 0.
	/// </summary>
	private int cnt=0;
	public static bool bLost=false;
	
	public static string MakerGameUrl(){
		return "http://www.lorvalor.com:7788";
	}
	
	public static string WebServerUrl(){
		return "http://www.lorvalor.com:7788/comm/MG_WebService.asmx";
	}

    public static string WebDownloadUrl()
    {
        // Built from MakerGameUrl, so changing the base address also moves the download path.
        return MakerGameUrl()+"/download/";
    }

    public static string  Cal_CompetitivePower()
    {
        // Returns "0" when the key has never been set, but returns "" if an empty string was
        // stored.
        return Get_SessionDefault("ResourceCompetitivePower","0");
    }
	
    public static string gameuid(){
        return Get_GameUid();
    }
   
    public static string useruid(){
        // Until NewUseruid or Get_NewUserUid has stored an id, this returns the fixed default.
        return Get_SessionDefault("useruid","00000000-0000-0000-0000-000000000000");
    }


   
    public static void NewUseruid()
    {
        // Each call makes a new random GUID and overwrites any earlier user id.
        string useruid=System.Guid.NewGuid().ToString();
        DB.Set_Session("useruid", useruid);
      
	}
	

    /// <summary>
    /// These device, product and shop-type getters return fixed identifier constants; shoptype1uid
    /// is also used inside Get_parameters_ChanelTypes.
    /// </summary>
    public static string device1uid(){
        return "21FA4912-DCA1-48A6-A066-47C9CD2A5682";
    }

    public static string device2uid(){
        return "063EFB53-D62F-4429-951E-FE1FCEB2A84E";
    }

    public static string device3uid(){
        return "D0050A0F-AEF4-45F0-B653-1654ACC0128C";
    }

    public static string product1uid(){
        return "FD1EB3CE-8B23-4B63-9742-611DF9DD7673";
    }
    
    public static string product2uid(){
        return "C140D4DC-6783-4FD2-B356-0FFA9BA3ECE3";
    }

    public static string product3uid(){
        return "DCD54234-19CE-4363-A943-DE0652736B18";
    }

    public static string shoptype1uid(){
        return "6B62F9D6-57B6-45E3-89C1-07A7984AB2A9";
    }

    public static string shoptype2uid(){
        return "1E7FE994-3DD8-41B1-8C41-52104D755A30";
    }

    public static string shoptype3uid(){
        return "DE6A1248-444E-476A-BFB3-FEA9E9EBC686";
    }




    public static void Set_LocalVersion(string v){
        // Get_LocalVersion and Get_RemoteVersion read these through Get_Session, so an unset
        // version comes back as "0".
        Set_Session("LocalVersion",v);
    }

    public static string  Get_LocalVersion()
    {
        return Get_Session("LocalVersion");
    }

    public static void Set_RemoteVersion(string v)
    {
        Set_Session("RemoteVersion", v);
    }

    public static string  Get_RemoteVersion()
    {
        return Get_Session("RemoteVersion");
    }

    

    private void Start()
    {
    }

    private void Update()
    {

        // Runs every frame once the threshold is reached, so MoneyBalance is rewritten from
        // GL_1002 each frame. Format "0" rounds to a whole number, for example "1234.6" becomes
        // "1235". LoadingCheck_Balance is set to "1" as a flag.
        if (cnt >=8)
        {
            DB.Set_Session("MoneyBalance", DB.Get_CodeBalance("1002", "0"));
            DB.Set_Session("LoadingCheck_Balance", "1");
           
        }
    }

  
    public static void setcookie(){

    }

	public static void Set_ActiveDecName(string DecName){
		
        DB.Set_Session("DecName",DecName);
	}

    public static string Get_ActiveDecName(){

        return Get_SessionDefault("DecName", "");
	}

    public static void Set_Question(string Question)
    {

        DB.Set_Session("Question", Question);
    }

    public static string Get_Question()
    {

        return Get_SessionDefault("Question","");

    }

    public static string  GateYear(){
		// Returns the raw stored period. It defaults to "1" only when the key is absent.
		return DB.Get_SessionDefault("GateYear","1");
	}


	public static string GateToken(){
		return DB.Get_SessionDefault("token","");
	}

    public static string  GatePeriod()
    {

        // Normalises the period: absent gives "1", a stored "" becomes "0" and then "1", a stored
        // "0" gives "1", and any other value is returned unchanged.
        string v = DB.Get_SessionDefault("GateYear", "1");
        if (v == null)
        {
            v = "";
        }

        if (v.Equals(""))
        {
            v = "0";
        }

        //为0表示新开始，包括了初始期
        if (v.Equals("0"))
        {
            v = "1";
        }

        return v;
    }
    
	public static string  NextGatePeriod(){

        string v = DB.Get_SessionDefault("GateYear", "1");
        if (v == null)
        {
            v = "";
        }

        if (v.Equals(""))
        {
            v = "0";
        }

        //为0表示新开始，包括了初始期
        if (v.Equals("0"))
        {
            v = "1";
        }

        // Uses the same normalisation as GatePeriod, then adds one: "3" gives "4" and "0" gives
        // "2". int.Parse throws if the stored period is not an integer, for example "2.0".
        return (int.Parse(v)+1)+"";
    }
	

	/// <summary>
	/// Reads the "GL_"+code balance. Format "W" divides by 10000 and "K" by 1000, both with two
	/// decimals. Any other non-blank format is passed to float.ToString, and a blank format returns
	/// the stored text unparsed. For example, "123456" gives "12.35" with "W", "123.46" with "K"
	/// and "123456" with "0". Non-numeric stored text makes float.Parse throw.
	/// </summary>
	public static string Get_CodeBalance(string code,string format){
        string v = DB.Get_SessionDefault("GL_" + code, "0");
        if (v == null) { v = "0"; }
        if (v.Equals("")) { v = "0"; }
        if (format.Trim().Length > 0)
        {
            if (format.Trim().ToUpper().Equals("W"))
            {
                // "##########0.00" always keeps at least one integer digit and exactly two
                // decimals, so 0.5 renders as "0.50".
                v = (float.Parse(v) / 10000d).ToString("##########0.00");
            }
            else if (format.Trim().ToUpper().Equals("K"))
            {
                v = (float.Parse(v) / 1000d).ToString("##########0.00");
            }
            else
            {
              
                v = float.Parse(v).ToString(format);
            }
        }
        // A custom format can render empty, for example 0 with "#" gives "", so the empty result
        // is mapped back to "0".
        if(v.Trim().Equals("")){
            v="0";
        }
        return v;
    }


    public static string Get_CodeChange(string code, string format)
    {
        // Same parsing and formatting rules as Get_CodeBalance, applied to the "GL_PL_" change
        // key.
        string v = DB.Get_SessionDefault("GL_PL_" + code, "0");
        if (v == null) { v = "0"; }
        if (v.Equals("")) { v = "0"; }
        if (format.Trim().Length > 0)
        {
            if (format.Trim().ToUpper().Equals("W"))
            {
                v = (float.Parse(v) / 10000d).ToString("##########0.00");
            }
            else if (format.Trim().ToUpper().Equals("K"))
            {
                v = (float.Parse(v) / 1000d).ToString("##########0.00");
            }
            else
            {

                v = float.Parse(v).ToString(format);
            }
        }
        if (v.Trim().Equals(""))
        {
            v = "0";
        }
        return v;
    }


    public static void Set_CodeBalance(string code,string v){
        // Setters store the text as given without checking it; the matching getters parse it later
        // and throw on non-numeric text when a format is requested.
        DB.Set_Session("GL_"+code,v);
    }


    public static void Set_CodeChange(string code, string v)
    {
        DB.Set_Session("GL_PL_" + code, v);
    }

    public static void Set_ResourceBalance(string code, string v)
    {
        DB.Set_Session("RS_" + code, v);
    }

    /// <summary>
    /// Same rules as Get_CodeBalance, applied to the "RS_" resource key.
    /// </summary>
    public static string Get_ResourceBalance(string code,string format){
		string v=DB.Get_SessionDefault("RS_"+code,"0");
        
        if(v==null){
            v="0";
        }
        if(v.Equals("")){
            v="0";
        }


        if (format.Trim().Length > 0)
        {
            if (format.Trim().ToUpper().Equals("W"))
            {
                v = (float.Parse(v) / 10000d).ToString("##########0.00");
            }
            else if (format.Trim().ToUpper().Equals("K"))
            {
                v = (float.Parse(v) / 1000d).ToString("##########0.00");
            }
            else
            {
                v = float.Parse(v).ToString(format);
            }
        }
        if(v.Trim().Equals("")){
            v="0";
        }
        return v;
    }
    
	
	public static void Set_CodeAdd(string code,string v){
        // A blank format returns the stored text unrounded, so the addition uses the full stored
        // precision.
        string v2 = DB.Get_CodeBalance(code, "");
        // Stores the sum with "#########.00": "100" plus "25.5" gives "125.50". A sum below 1 has
        // no leading zero, so 0.5 is stored as ".50", and float.Parse still reads that.
        DB.Set_Session("GL_" + code, (float.Parse(v2) + float.Parse(v)).ToString("#########.00"));
    }

    public static void Set_DecIndex(string v){
        DB.Set_Session("DecIndex", v);  
    }

    public static float Get_GuiScaleFactor()
    {
        // Re-reads the stored value on every call and caches it in the static _guiScaleFactor. An
        // unset value gives 0.
        _guiScaleFactor = float.Parse(DB.Get_SessionDefault("guiScaleFactor", "0"));
        return _guiScaleFactor;
    }

   
	
	/// <summary>
	/// Same effect as Get_NewGameUid, but it needs a DB instance and does not return the new id.
	/// </summary>
	public void Set_NewGameUid(){
		string gameuid=System.Guid.NewGuid().ToString();
        DB.Set_Session("gameuid",gameuid);
    }
    
    
    public static string Get_GameUid(){

        // The gameuid also keys the SQLite rows in Set_data and Get_data, so changing it switches
        // to a different set of stored rows.
        return DB.Get_SessionDefault("gameuid", "00000000-0000-0000-0000-000000000000");
    }

	public static string Get_NewGameUid(){

        string gameuid = System.Guid.NewGuid().ToString();

        DB.Set_Session("gameuid", gameuid);
		
		return gameuid;
	}

    public static string Get_NewUserUid()
    {

        string useruid = System.Guid.NewGuid().ToString();

        DB.Set_Session("useruid", useruid);

        return useruid;
    }


	public static int Get_SessionInt(string item){
		// Reads PlayerPrefs directly with a "0" default instead of going through
		// Get_SessionDefault.
		string v = PlayerPrefs.GetString(item.ToUpper(),"0");
        if(v.Length==0){
            v="0";
        }
        if(v.Trim().Equals("")){
            v="0";
        }
		// Strips double quotes, parses as float and rounds to a whole number before int.Parse. For
		// example, "\"12.6\"" gives "12.6", then "13", then 13.
		v=float.Parse(v.Replace("\"", "")).ToString("########0");
		return int.Parse(v);

	}

	public static float Get_SessionFloat(string item){
        string v = PlayerPrefs.GetString(item.ToUpper(), "0");
        if(v.Length==0){
            v="0";
        }
        if(v.Trim().Equals("")){
            v="0";
        }
        // Unlike Get_SessionInt, this does not strip double quotes before parsing.
        return float.Parse(v);
	}

    

	/// <summary>
	/// Each of these uid getters returns the id stored under its key if one is set, otherwise its
	/// fixed identifier.
	/// </summary>
	public static string Get_CompetitivePowerUid(){

        return DB.Get_SessionDefault("competitivepower","C9E65746-D801-4386-BE92-E93EE4F18E65");
	}

	public static string Get_OpportunityUid(){
        return DB.Get_SessionDefault("opportunity", "1CC6837C-C8AA-4FC9-A804-2763B4712223");
	}

	public static string Get_GoodwillUid(){
        return DB.Get_SessionDefault("goodwill", "1BCC8505-02F6-42A2-8C9D-D009C761F7B3");
	}

    public static string Get_RawUid(){
        return DB.Get_SessionDefault("raw", "36D105D4-8438-4429-B44A-7CFA412C03E9");
    }

    public static string Get_ExperienceUid()
    {
        return DB.Get_SessionDefault("experience", "B53418FD-E3D1-48A4-9F4B-9070D67A139C");
    }

   

	 
	public static void RefreshSession()
	{
        // Copies resource RS_I01 into the two keys RS_Raw1 and RawBalance; an unset RS_I01 copies
        // "0".
        string v = DB.Get_SessionDefault("RS_I01", "0");
        DB.Set_Session("RS_Raw1",v);

        DB.Set_Session("RawBalance", v);
	}

   
	public static void Set_RSession(string item,string value){
		// Web.form_parameters is shared static state, and Dictionary.Add throws on a duplicate
		// key, so the dictionary is cleared before the four fields are added.
		Web.form_parameters.Clear();
		Web.form_parameters.Add("gameuid", DB.gameuid());
		Web.form_parameters.Add("useruid", DB.useruid());
		Web.form_parameters.Add("item", item);
		Web.form_parameters.Add("value", value);

		// Hands the filled parameters to Web.PostData under the method name Set_Session. Nothing
		// is written to PlayerPrefs here.
		Web.PostData("Set_Session");
	}

    public static void Set_Session(string item, string value)
    {
        // Upper-casing means "Sales1" and "SALES1" name the same entry; every reader in this class
        // upper-cases too.
        PlayerPrefs.SetString(item.ToUpper(), value);

    }


    public static void Set_data(string item, string value)
    {
        // Writes to SQLite keyed by the upper-cased gameuid, the current GateYear and the
        // upper-cased item. setkeyvalue deletes before inserting, so each triple holds one row. A
        // value can only be read back while GateYear is the same.
        SQLiteDemo.setkeyvalue(DB.gameuid().ToUpper(),DB.GateYear(), item.ToUpper(), value);
    }

    

    public static string Get_data(string item)
    {

        // Returns "" when no row exists for this game, period and item.
        string value=SQLiteDemo.getkeyvalue(DB.gameuid().ToUpper(), DB.GateYear(), item.ToUpper());
        
        return value;
    }

	public static bool havedone(string item){
		// Get_Session gives "0" for an unset item, which counts as not done. Convert.ToSingle
		// throws on non-numeric text.
		string v=DB.Get_Session(item);
	
		print("done="+v);
		if(System.Convert.ToSingle(v)>0){

			print("已经完成决策！");
			return true;
		}else{

			print("没有完成决策！");
			return false;
		}
		
	}

	/// <summary>
	/// 获取session的数据，session数据项统一大写
	/// 用于状态标识
	/// 返回的是整数值
	/// </summary>
	/// <returns>The session.</returns>
	/// <param name="session_name">Session name.</param>
	public static string Get_Session(string item){
		
        // Both an unset key and a stored empty string come back as "0", so callers cannot tell
        // them apart.
        string v = PlayerPrefs.GetString(item.ToUpper(), "0");
        if (v.Length == 0) { v = "0"; }

		return v ;
	}
    public static string Get_SessionStr(string item)
    {

        // Returns "" when the key is unset.
        string v = PlayerPrefs.GetString(item.ToUpper(), "");
        if (v.Length == 0) { v = ""; }

        return v;
    }

    public static string Get_SessionDefault(string item,string defaultvalue)
    {

        // The caller's default applies only when the key is absent. A stored empty string comes
        // back as "", which is why many callers check for "" again.
        string v = PlayerPrefs.GetString(item.ToUpper(), defaultvalue);
        if (v.Length == 0) { v = ""; }

        return v;
    }

    /// <summary>
    /// The Make, Price and Research getters all return "0" for both an unset and an empty value.
    /// </summary>
    public static string Get_SessionMake1(){

        string v = DB.Get_SessionDefault("Make1", "0");
		if(v==null){v="";}
        if(v.Equals("")){v="0";}
		return v;
	}

	public static string Get_SessionMake2(){
        string v = DB.Get_SessionDefault("Make2", "0");
		if(v==null){v="";}
        if(v.Equals("")){v="0";}

		return v;
   
	}

	public static string Get_SessionMake3(){
        string v = DB.Get_SessionDefault("Make3", "0");
		if(v==null){v="";}
        if(v.Equals("")){v="0";}
		return v;
	}

	public static string Get_SessionPrice1(){
        string v = DB.Get_SessionDefault("Price1", "0");
		if(v==null){v="";}
        if(v.Equals("")){v="0";}

		return v;
	}
	
	public static string Get_SessionPrice2(){
        string v = DB.Get_SessionDefault("Price2", "0");
		if(v==null){v="";}
        if(v.Equals("")){v="0";}
		return v;
	}
	
	public static string Get_SessionPrice3(){
        string v = DB.Get_SessionDefault("Price3", "0");
		if(v==null){v="";}
        if(v.Equals("")){v="0";}
		return v;
	}
	
	public static string Get_SessionResearch1(){
        string v = DB.Get_SessionDefault("Research1", "0");
		if(v==null){v="";}
        if(v.Equals("")){v="0";}
		return v;
	}

	public static string Get_SessionResearch2(){

        string v = DB.Get_SessionDefault("Research2", "0");
		if(v==null){v="";}
        if(v.Equals("")){v="0";}
		return v;
	}

    public static string Get_SessionResearch3()
    {

        string v = DB.Get_SessionDefault("Research3", "0");
		if(v==null){v="";}
        if(v.Equals("")){v="0";}

		return v;
	}

    public static void Set_SessionSale1(string value)
    {
        // Stores the product-1 sales figure under SALES1 and logs it; the product 2 and 3 setters
        // follow the same pattern.
        DB.Set_Session("Sales1", value);
       DB.Set_Session("Sales1", value);
        print("设置产品1的销量："+value);
    }

    public static void Set_SessionSale2(string value)
    {
        DB.Set_Session("Sales2", value);
        DB.Set_Session("Sales2", value);

        print("设置产品2的销量：" + value);
    }

    public static void Set_SessionSale3(string value){
        DB.Set_Session("Sales3", value);
        DB.Set_Session("Sales3", value);

        print("设置产品3的销量：" + value);
    }
    

	public static string  Get_SessionSale1(){
        // The sales getters log every read and return "0" for an unset or empty value.
        string v = DB.Get_SessionDefault("Sales1", "0");
		if(v==null){v="";}
        if(v.Equals("")){v="0";}
		print("获取产品1的销量："+v);
		return v;
	}

	public static string  Get_SessionSale2(){
        string v = DB.Get_SessionDefault("Sales2", "0");
		if(v==null){v="";}
        if(v.Equals("")){v="0";}
		print("获取产品2的销量："+v);
		return v;
	}


	public static string  Get_SessionSale3(){
        string v = DB.Get_SessionDefault("Sales3", "0");
		if(v==null){v="";}
        if(v.Equals("")){v="0";}
		print("获取产品3的销量："+v);
		return v;
	}

    public static string Get_SessionUserName(){
        string v = DB.Get_SessionDefault("username", "");
        if(v==null){v="";}
        // An unset or empty user name comes back as "0", not "".
        if(v.Equals("")){v="0";}
        return v;
    }


    public static string Get_SessionCompany()
    {
        // Unlike Get_SessionUserName, an unset company stays "" and is not turned into "0".
        string v = DB.Get_SessionDefault("company", "");
        if (v == null) { v = ""; }
       
        return v;
    }


  
		

	public static void Set_VerifyCode(){
		// Stores a new four-digit code; Set_NextVerifyCode does the same and also returns the
		// code.
		string v=DB.NewRandnumber();
        DB.Set_Session("VerifyCode",v);
    }

    public static string Set_NextVerifyCode()
    {
        string v = DB.NewRandnumber();
        DB.Set_Session("VerifyCode", v);
        return v;
    }


	public static string Get_VerifyCode(){
        return DB.Get_SessionDefault("VerifyCode", "");
	}
	
	/// <summary>
	/// Builds a four-digit code one digit at a time from the cryptographic random generator. The
	/// result can start with 0, for example "0421", so it is kept as a string.
	/// </summary>
	public static string NewRandnumber(){
		string vc="";
		int RandomLength=4;
		RandomNumberGenerator rand = RandomNumberGenerator.Create();
		byte[] buf = new byte[1];
		for(int i=0;i<RandomLength;i++ ){
			// Bytes of 250 and above are drawn again, so the remaining 0–249 split into exactly 25
			// bytes per digit. Without this, 256 mod 10 = 6 would favour digits 0–5. For example,
			// byte 137 gives digit 7.
			do { rand.GetBytes(buf); } while (buf[0] >= 250);
			vc+=(buf[0] % 10).ToString();
			
		}
		return vc;
	}


    public static void Set_Phonenumber(string v1)
    {
        DB.Set_Session("phonenumber", v1);
    }

    public static string Get_Phonenumber()
    {
        return DB.Get_SessionDefault("phonenumber", "12345678901");
    }
	
	
	
	
	 /// <summary>
	 /// Null or "" becomes "0". Unparsable text is logged and treated as 0. The result is rounded
	 /// with no separators: "1234.7" gives "1235" and "abc" gives "0".
	 /// </summary>
	 public static string StrToMoney(string v){
		if(v==null){
            v="";
        }
        if(v.Equals("")){
            v="0";
        }
        float o= 0;
        try
        {
            o = float.Parse(v);
        }
        catch (Exception v0)
        {
            print("数字转换异常："+v0.Message);

        }
      
		return o.ToString("########0");
    }

    /// <summary>
    /// Same null, empty and failure handling as StrToMoney, but it returns the float itself.
    /// </summary>
    public static float  StrToFloat(string v){
        if(v==null){
            v="";
        }
        if(v.Equals("")){
            v="0";
        }
        float o = 0;
        try
        {
            o = float.Parse(v);
        }
        catch (Exception v1)
        {
            print("数字转换异常：" + v1.Message);

        }
        return o;
    }


    public static int StrToInt(string v)
    {
        if (v == null)
        {
            v = "";
        }
        if (v.Equals(""))
        {
            v = "0";
        }
        int o = 0;
        try
        {
            // Parses as float, rounds through the "#####0" format, then converts to int: "12.7"
            // gives 13. A value outside the int range throws inside the try, so the result is 0.
            o = System.Convert.ToInt32(float.Parse(v).ToString("#####0"));
        }
        catch (Exception v0)
        {
            print("数字转换异常：" + v0.Message);

        }

        return o;
    }

 
	 public static string Get_Moneyformat(string v){
		if(v==null){
            v="";
        }
        if(v.Equals("")){
            v="0";
        }
		
        // Strips surrounding double quotes. A "W" anywhere after the first character marks text
        // that is already formatted, so it is returned unchanged.
        v=v.Trim(new char[]{'"'});
		if(v.IndexOf("W")>0){
            return v;
        }
		else{

            float o = 0;
            try
            {
                o = float.Parse(v);
               
            }
            catch (Exception v0)
            {
                print("数字转换异常：" + v0.Message);

            }
            // Adds thousands separators and drops the decimals: "1234567.8" gives "1,234,568".
            // Unparsable text gives "0".
            return o.ToString("###,###,##0");
		}
	}

	
	 /**
     * 计算表达式的值,优先取绑定变量的值
     * @param conditions_limit1
     * @return
     */
    public static  string  CalculatLimit(string conditions_limit1){

        string iresult="0";
        if(conditions_limit1==null){conditions_limit1="";}
        if(conditions_limit1.Length>0){

            // Square brackets become angle brackets, so [name] placeholders become the <name> form
            // handled below.
            conditions_limit1=conditions_limit1.Replace("[","<");
            conditions_limit1=conditions_limit1.Replace("]",">");
            
            // The longest year tokens are replaced first because "上年" is the tail of every longer
            // token. Replacing it first would leave stray "上" characters, for example "上上年"
            // becoming "上" followed by a number.
            conditions_limit1=conditions_limit1.Replace("上上上上上年",DB.GetPreYear("上上上上上年"));
            conditions_limit1=conditions_limit1.Replace("上上上上年",DB.GetPreYear("上上上上年"));
            conditions_limit1=conditions_limit1.Replace("上上上年",DB.GetPreYear("上上上年"));
            conditions_limit1=conditions_limit1.Replace("上上年",DB.GetPreYear("上上年"));
            conditions_limit1=conditions_limit1.Replace("上年",DB.GetPreYear("上年"));
            // The text must be JSON with a "limit" field. This parse and the lookup are outside
            // the try block, so their exceptions reach the caller.
            JsonData  limitdata=JsonMapper.ToObject(conditions_limit1);

            string limitorg=limitdata["limit"].ToString();

            

            // Each <name> is replaced by that session value, with "0" for an unset or empty value.
            // For example, "<GL_1002>*0.5" with GL_1002 = "200" becomes "200*0.5", which evaluates
            // to 100. Every "<" must be followed by a ">". The counter stops after 101 rounds,
            // which ends the loop if a substituted value itself contains "<".
            int safecnt=0;
            //如果符合<变量名>的格式，将其更换成所在变量的实际值
            if(limitorg.IndexOf("<")>=0){
                while(limitorg.IndexOf("<")>=0){
                    string colstr=limitorg.Substring(limitorg.IndexOf("<")+1);
                    
                    colstr=colstr.Substring(0,colstr.IndexOf(">"));
                    string value=DB.Get_SessionDefault(colstr,"0");
                    if(value.Equals("")){
                        value="0";
                    }
                    
                    limitorg=limitorg.Replace("<"+colstr+">",value);
                  
                    safecnt++;
                    if(safecnt>100){

                        break;
                    }
                }
            }
            if(limitorg.Length>0){

                
                try{
                

                    // After substitution, text such as "5+-3" reaches Calculator as "5+0-3", which
                    // has the same value without a minus sign directly after "+".
                    limitorg=limitorg.Replace("+-","+0-");
                    
                    string temp="1000000";

                    // Parts joined by "&&" are each computed and the smallest result is kept,
                    // starting from 1000000. For example, "300&&150" gives "150", and if every
                    // part exceeds 1000000 the result is "1000000". An "&&" at position 0 does not
                    // trigger the split.
                    if(limitorg.IndexOf("&&")>0){
                        string[] limitparts=limitorg.Split(new string[]{"&&"},System.StringSplitOptions.None);
                        for(int i=0;i<limitparts.Length;i++){
                            object limitresult=Calculator.Compute(limitparts[i]);
                            
                           
                            iresult=limitresult.ToString();
                            if(float.Parse(iresult)<float.Parse(temp)){
                                temp=iresult;
                            }

                        }

                        iresult=temp;

                    }else{
                        
                        object limitresult=Calculator.Compute(limitorg);
                        
                        iresult=limitresult.ToString();

                    }




                }catch(Exception e){
        
                    // Any computing failure is logged with the input and the substituted text, and
                    // its empty result becomes "0" below.
                    Debug.Log("报警："+e.Message+"(公式计算错误："+conditions_limit1+"==>>"+limitorg+")");

                    iresult="";

                }

                
            }


        }
        // Empty or null input and failed evaluations all return "0".
        if(iresult.Length==0){
            iresult="0";
        }
        return iresult;
    }

    /// <summary>
    /// Expects an array of flat objects and returns only the values, in field order. For example,
    /// [{"a":"1","b":"x"},{"a":"2","b":"y"}] gives [["1","x"],["2","y"]]. Input of two characters
    /// or fewer, such as "[]", gives zero rows.
    /// </summary>
    public static string[][] JsonString2TableArray(string jsStr)
    {
        int RowsCnt = 0;
        if (jsStr.Length > 2)
        {

            // Drops the leading "[" and keeps the rest. Splitting on '}' then yields one piece per
            // object plus the trailing "]", so the row count is the number of pieces minus one.
            jsStr = jsStr.Substring(1, jsStr.Length - 1);

            RowsCnt = jsStr.Split('}').Length - 1;

        }

        string[][] returnstr = new string[RowsCnt][];
        for (int i = 0; i < RowsCnt; i++)
        {
            string rowstr = "";
            rowstr = jsStr.Split('}')[i];

            // Drops the row's first character, which is "{" for the first row and the separating
            // "," for later rows; any "{" left over is removed by the Replace calls below.
            rowstr = rowstr.Substring(1, rowstr.Length - 1);

            rowstr = rowstr.Replace("[", "");
            rowstr = rowstr.Replace("]", "");
            rowstr = rowstr.Replace("{", "");
            rowstr = rowstr.Replace("}", "");

            int cols = rowstr.Split(',').Length;
            returnstr[i] = new string[cols];
            for (int j = 0; j < cols; j++)
            {
                returnstr[i][j] = rowstr.Split(',')[j];
                // Keeps the text after the first ':' without quotes. A value containing ',' is
                // split into extra columns.
                returnstr[i][j] = returnstr[i][j].Substring(returnstr[i][j].IndexOf(":")+1);
                returnstr[i][j] = returnstr[i][j].Replace("\"", "");

            }

        }


        return returnstr;
    }


    /// <summary>
    /// Uses the same splitting as JsonString2TableArray but keeps key-to-value pairs, keyed by a
    /// row index starting at 0. Every field must contain ':', and a key repeated in one row makes
    /// Add throw.
    /// </summary>
    public static Dictionary<int, Dictionary<string, string>> JsonString2TableDict(string jsStr)
    {

       

        Dictionary<int, Dictionary<string, string>> returnstr = new Dictionary<int, Dictionary<string, string>>();

        int RowsCnt = 0;
        if (jsStr.Length > 2)
        {

            jsStr = jsStr.Substring(1, jsStr.Length - 1);

            RowsCnt = jsStr.Split('}').Length - 1;

        }

        for (int i = 0; i < RowsCnt; i++)
        {
            string rowstr = "";
            rowstr = jsStr.Split('}')[i];

            rowstr = rowstr.Substring(1, rowstr.Length - 1);

            rowstr = rowstr.Replace("[", "");
            rowstr = rowstr.Replace("]", "");
            rowstr = rowstr.Replace("{", "");
            rowstr = rowstr.Replace("}", "");

            int cols = rowstr.Split(',').Length;

                Dictionary<string, string> recordDict = new Dictionary<string, string>();
                recordDict.Clear();
                for (int j = 0; j < cols; j++)
                {
                  

                    string v = rowstr.Split(',')[j];
                    

                    string keystr = v.Substring(0, v.IndexOf(":"));
                    keystr = keystr.Replace("\"", "");

                    string valstr = v.Substring(v.IndexOf(":")+1);
                    valstr = valstr.Replace("\"", "");
                    recordDict.Add(keystr, valstr);

                }
                returnstr.Add(i,recordDict);

          
           

        }
        return returnstr;

    }

    /// <summary>
    /// Copies the current device, research and shop keys to "name@period" keys, so that period's
    /// state stays readable later. For example, iyear "2" writes RENTDEVICE1@2. Device keys copy ""
    /// when unset; research and shop keys copy "0".
    /// </summary>
    public static void SaveYearSession(string iyear)
    {


        DB.Set_Session("RentDevice1@"+iyear,DB.Get_SessionDefault("RentDevice1", ""));
        DB.Set_Session("RentDevice2@" + iyear, DB.Get_SessionDefault("RentDevice2", ""));
        DB.Set_Session("RentDevice3@" + iyear, DB.Get_SessionDefault("RentDevice3", ""));
        DB.Set_Session("PurchaseDevice1@" + iyear, DB.Get_SessionDefault("PurchaseDevice1", ""));
        DB.Set_Session("PurchaseDevice2@" + iyear, DB.Get_SessionDefault("PurchaseDevice2", ""));
        DB.Set_Session("PurchaseDevice3@" + iyear, DB.Get_SessionDefault("PurchaseDevice3", ""));
        DB.Set_Session("Device1quantity@" + iyear, DB.Get_SessionDefault("Device1quantity", ""));
        DB.Set_Session("Device2quantity@" + iyear, DB.Get_SessionDefault("Device2quantity", ""));
        DB.Set_Session("Device3quantity@" + iyear, DB.Get_SessionDefault("Device3quantity", ""));

        string Research1=DB.Get_Session("Research1");
        string Research2=DB.Get_Session("Research2");
        string Research3=DB.Get_Session("Research3");
        DB.Set_Session("Research1@"+iyear,Research1);
        DB.Set_Session("Research2@" + iyear, Research2);
        DB.Set_Session("Research3@" + iyear, Research3);

        DB.Set_Session("Shop1@" + iyear, DB.Get_Session("Shop1"));
        DB.Set_Session("Shop2@" + iyear, DB.Get_Session("Shop2"));
        DB.Set_Session("Shop3@" + iyear, DB.Get_Session("Shop3"));
  

    }

    /// <summary>
    /// Counts the "上" tokens as an offset of 1 to 5 from GateYear and clamps the result to at least
    /// 1. For example, GateYear 6 with "上年" gives "5", and GateYear 2 with "上上年" gives "1". An
    /// unknown token gives "1".
    /// </summary>
    public static string  GetPreYear(string pre){

        string lastyear;

        lastyear="1";
        if(pre.Equals("上年")){
            lastyear=(int.Parse(GateYear())-1)+"";
        }else if(pre.Equals("上上年")){
            lastyear=(int.Parse(GateYear())-2)+"";
        }else if(pre.Equals("上上上年")){
            lastyear=(int.Parse(GateYear())-3)+"";
        }else if(pre.Equals("上上上上年")){
            lastyear=(int.Parse(GateYear())-4)+"";
        }else if(pre.Equals("上上上上上年")){
            lastyear=(int.Parse(GateYear())-5)+"";
        }

        if(int.Parse(lastyear)<1){
            lastyear="1";
        }

        return lastyear;
    }

    public static string Get_parameters_Advert()
    {
        // Builds the argument text " 'gameuid','useruid',period": the ids are quoted and the
        // period is not.
        return " '" + DB.gameuid() + "','" + DB.useruid() + "'," + DB.GateYear();
    }

    public static string Get_parameters_ChanelTypes()
    {
        return " '" + DB.gameuid() + "','" + DB.useruid() + "','" + DB.shoptype1uid()+ "'," + DB.GateYear();
    }

    
    /// <summary>
    /// The queue is stored as array-like text of single-pair objects. Get_Session's "0" for an
    /// unset queue is treated as empty, and an identical pair already present is not added again.
    /// </summary>
    public static void AddMessage(string key,string value)
    {

        string MessageQueue=DB.Get_Session("MessageQueue");
        if(MessageQueue==null){MessageQueue="";}
        MessageQueue = MessageQueue.Trim();
        if (MessageQueue.Equals("0")) { MessageQueue=""; }
        if(MessageQueue.IndexOf("{\""+key+"\":\""+value+"\"}")<0){
            //不重复的信息才进队列

            
            MessageQueue=MessageQueue.Replace("[", "");
            MessageQueue=MessageQueue.Replace("]", "");
            // The brackets are removed, the pair is appended with a leading comma and the text is
            // rewrapped, so the first message produces "[,{"k":"v"}]"; Json2Dict accepts that
            // shape.
            MessageQueue=MessageQueue+",{\""+key+"\":\""+value+"\"}";
            MessageQueue="["+MessageQueue+"]";
        }
        DB.Set_Session("MessageQueue",MessageQueue);
        
       
    }

    //无嵌套的Json对应词表解析
    public static Dictionary<string, string> Json2Dict(string jsStr)
    {
        // Normalises the "[,{" shape that AddMessage produces and a leading 0 element. Every brace
        // and bracket is then removed, so the pairs from all objects end up in one flat
        // dictionary.
        jsStr = jsStr.Replace("[0,{","[{");
        jsStr = jsStr.Replace("[,{", "[{");
        jsStr = jsStr.Replace("{","");
        jsStr = jsStr.Replace("}", "");
        jsStr = jsStr.Replace("[", "");
        jsStr = jsStr.Replace("]", "");


        Dictionary<string, string> returnstr = new Dictionary<string, string>();

        int cols = 0;
        if (jsStr.Length > 2)
        {

            
            cols = jsStr.Split(',').Length;

        }

        for (int i = 0; i < cols; i++)
        {
            string onestr = "";
            onestr = jsStr.Split(',')[i];

            if (onestr.Length == 0) continue;

            // Splitting on ':' keeps only the first two pieces, so "t":"12:30" stores "12". A
            // piece with no ':' is skipped.
            if (onestr.Split(':').Length < 2) continue;

            for (int j = 0; j < 2; j++)
            {
                string keystr="";
                string valstr="";
                keystr = onestr.Split(':')[0];
                valstr = onestr.Split(':')[1];

                keystr = keystr.Replace("\"", "");
                valstr = valstr.Replace("\"", "");

                // Pairs with an empty key or value are dropped, and ContainsKey keeps the first
                // value when a key appears in several objects.
                if (keystr.Length == 0) continue;
                if (valstr.Length == 0) continue;


                if (!returnstr.ContainsKey(keystr))
                {
                    returnstr.Add(keystr, valstr);
                }


            }

        }

        return returnstr;

    }

    public static string[,] Json2Array2_new(string jsStr)
    {
        int RowsCnt = 0;
        if (jsStr.Length > 2)
        {

            jsStr = jsStr.Substring(1, jsStr.Length - 1);

            RowsCnt = jsStr.Split('}').Length - 1;

        }

        if (RowsCnt == 0) return new string[0, 0];//空数组没有行
        // Takes the first row's text up to just before its '}'. Its comma count fixes the column
        // count for every row, so each later row must have at least that many fields; extra fields
        // are ignored.
        string onerowstr=jsStr.Substring(0,jsStr.IndexOf("}")-1);
        int cols = onerowstr.Split(',').Length;
        string[,] returnstr = new string[RowsCnt,cols];

        for (int i = 0; i < RowsCnt; i++)
        {
            string rowstr = "";
            rowstr = jsStr.Split('}')[i];

            rowstr = rowstr.Substring(1, rowstr.Length - 1);

            rowstr = rowstr.Replace("[", "");
            rowstr = rowstr.Replace("]", "");
            rowstr = rowstr.Replace("{", "");
            rowstr = rowstr.Replace("}", "");


            for (int j = 0;j<cols; j++)
            {
                returnstr[i,j] = rowstr.Split(',')[j];
                returnstr[i,j] = returnstr[i,j].Substring(returnstr[i,j].IndexOf(":")+1);
                returnstr[i,j] = returnstr[i,j].Replace("\"", "");

            }


        }

        return returnstr;

    }


    /// <summary>
    /// Joins each character's code point with '-': "AB" gives "65-66". The input must hold only
    /// characters from the Basic Multilingual Plane, because the loop also visits a low surrogate,
    /// where ConvertToUtf32 throws.
    /// </summary>
    public static string Chinese2Number(string text)
    {
        string rtn = string.Empty;
        for (int i = 0, l = text.Length; i < l; i++)
        {
            int unicode = char.ConvertToUtf32(text, i);
            rtn = new StringBuilder().Append(rtn).Append(rtn == string.Empty ? "" : "-").Append(unicode).ToString();
        }
      
        return rtn;
    }

    public static string Number2Chinese(string number)
    {
        string text = string.Empty;
        
        // "-"[0] is the char '-'. This reverses Chinese2Number: "65-66" gives "AB". Empty input
        // makes int.Parse throw.
        string[] ss = number.Split("-"[0]);
        
        foreach (string s in ss)
        {
            int unicode = int.Parse(s);
            text += char.ConvertFromUtf32(unicode);
        }
        
        return text;
    }

	public static int MinInt(int a,int b){
		// When the two values are equal, a is returned.
		if(a>b){
			return b;
		}else{
			return a;
		}
	}

	public static float MinFloat(float a,float b){
		if(a>b){
			return b;
		}else{
			return a;
		}
	}




    public static Dictionary<string, string> form_parameters = new Dictionary<string, string>();
    public static Dictionary<string, string> Rows = new Dictionary<string, string>();
    public static Dictionary<string, string> Columns = new Dictionary<string, string>();
    
    public static bool BQuit=false;

    public static bool ServiceConnect=true;
    public static Vector2 NativeResolution = new Vector2(1280, 720);

    /// <summary>
    /// Stays at -1 until Get_GuiScaleFactor first stores the parsed setting.
    /// </summary>
    public static float _guiScaleFactor=-1;

    private bool isGetDone=false;

    public static Vector3 _offset = Vector3.zero;

    private string DecName = "";

    private string Exec_Method = "";
    private string Qry_Method = "";

    private string value="0";

    private enum Click_Type
    {
        SUBMIT,
        QUERY
    }




}
