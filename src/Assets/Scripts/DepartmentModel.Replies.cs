/*
 * Turns server JSON replies into the department's working values. Each Parse_ method takes the raw
 * reply text and reads its "data" member with LitJson. It then keeps the result in a field of this
 * class and passes it to DB.Set_Session under a named key; the loan and credit handlers also pass
 * it to DB.Set_data. Most handlers first require the reply's "code" to be 0 and otherwise print an
 * error member, while the loan, credit, year, raw-purchase and space handlers read "data" without
 * that check. Many handlers reset a matching *Add field to "0" after storing the new value, and
 * yearly figures are also filed under a key ending in "@" plus what DB.GateYear() returns at call
 * time.
 */
using UnityEngine;
using LitJson;
public partial class DepartmentModel : WebView
{
    /// <summary>
    /// Reads "data" without looking at "code", so a reply lacking "data" is not caught here. The
    /// value goes to both DB.Set_Session and DB.Set_data under "Loan1", into the Loan1 field, and
    /// Loan1Add is reset to "0".
    /// </summary>
    public void Parse_Loan1(string resultdata)
    {
        print("解析数据，跟踪....Loan1 ==="+ resultdata);
        string loan1;
        // ToJson re-serialises the "data" node, so a string comes back wrapped in quotes and
        // removing every quote leaves the bare text. For example {"code":0,"data":"5000"} yields
        // "\"5000\"" and then 5000, and a numeric data 5000 yields 5000 directly. Quotes inside
        // the value are removed as well.
        loan1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("Loan1", loan1);
        DB.Set_data("Loan1", loan1);
        Loan1 = loan1;
        Loan1Add = "0";
        // S_Slider(1) is checked for null first, so the reply can be parsed while that slider does
        // not exist. When it does exist, its value is set to 0 along with the reset of Loan1Add.
        if (DepartmentView.S_Slider(1) != null)
        {
            DepartmentView.S_Slider(1).value = 0;//短期借款滑块
        }
    }
    /// <summary>
    /// Same steps as Parse_Loan1 for the "Loan2" key, field and Loan2Add, but no slider is touched.
    /// </summary>
    public void Parse_Loan2(string resultdata)
    {
        string loan2;
        loan2 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("Loan2", loan2);
        DB.Set_data("Loan2", loan2);
        Loan2 = loan2;
        DB.Set_Session("Loan2", Loan2);
        Loan2Add = "0";
    }
    /// <summary>
    /// Same steps as Parse_Loan2 for "Loan3", Loan3 and Loan3Add; Loan3Add is reset before the
    /// final DB.Set_Session call rather than after it.
    /// </summary>
    public void Parse_Loan3(string resultdata)
    {
        string loan3;
        loan3 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("Loan3", loan3);
        DB.Set_data("Loan3", loan3);
        Loan3= loan3;
        Loan3Add = "0";
        DB.Set_Session("Loan3", Loan3);
    }
    /// <summary>
    /// Files one "data" value under four names: "Credit" and "Creditnet" through both
    /// DB.Set_Session and DB.Set_data. It then sets the Credit and Creditnet fields to the same
    /// text.
    /// </summary>
    public void Parse_Credit(string resultdata)
    {
        string credit;
        credit = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("Credit", credit);
        DB.Set_Session("Creditnet", credit);
        DB.Set_data("Credit", credit);
        DB.Set_data("Creditnet", credit);
        
        print("解析数据Parse_Credit，跟踪....===" + resultdata);
        // The fields are filled by parsing the reply again, which gives the same text as the local
        // credit computed above.
        Credit = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        Creditnet = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
    }
    /// <summary>
    /// Files the value only under the "Creditnet1" session key, but it also overwrites the shared
    /// Credit and Creditnet fields. When Parse_Credit, Parse_Credit1, Parse_Credit2 and
    /// Parse_Credit3 all run, those two fields hold whichever reply was parsed last.
    /// </summary>
    public void Parse_Credit1(string resultdata)
    {
        print("解析数据Parse_Credit，跟踪....===" + resultdata);

        DB.Set_Session("Creditnet1", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", ""));
        Credit = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        Creditnet = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("Creditnet1", Creditnet);
        print("远端计算Credit="+Credit);
    }
    /// <summary>
    /// Same as Parse_Credit1 with the "Creditnet2" key, so it also replaces the shared Credit and
    /// Creditnet fields.
    /// </summary>
    public void Parse_Credit2(string resultdata)
    {
        DB.Set_Session("Creditnet2", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", ""));
        Credit = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        Creditnet = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("Creditnet2", Creditnet);
    }
    /// <summary>
    /// Same as Parse_Credit1 with the "Creditnet3" key, so it also replaces the shared Credit and
    /// Creditnet fields.
    /// </summary>
    public void Parse_Credit3(string resultdata)
    {
        DB.Set_Session("Creditnet3", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", ""));
        Credit = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        Creditnet = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("Creditnet3", Creditnet);
    }
    /// <summary>
    /// Stores the value as CloseYear and copies it into the GateYear field. Only the "CloseYear"
    /// session key is written here; the "GateYear" key changes only in Parse_GateYear.
    /// </summary>
    public void Parse_CloseYear(string resultdata)
    {
        print("Parse_CloseYear_resultdata="+ resultdata);
        CloseYear= JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("CloseYear", CloseYear);
        GateYear = CloseYear;
    }
    /// <summary>
    /// Sets the GateYear field and the "GateYear" session key from "data", without a "code" check.
    /// </summary>
    public void Parse_GateYear(string resultdata)
    {
        GateYear = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("GateYear", GateYear);
    }
    /// <summary>
    /// ToJson gives 0 for a numeric code and "\"0\"" for a string code, and Trim strips the quotes,
    /// so both forms pass. For example code 1 or "1" takes the else branch.
    /// </summary>
    public void Parse_Balance(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            // The balance sits one level deeper, at data["1002"]. For example
            // {"code":0,"data":{"1002":"800"}} yields 800, which is filed under both the "1002"
            // and "bankroll" session keys and kept in Bankroll.
            DB.Set_Session("1002", JsonMapper.ToObject(resultdata)["data"]["1002"].ToJson().Replace("\"", "").Replace("\"", ""));
            DB.Set_Session("bankroll", JsonMapper.ToObject(resultdata)["data"]["1002"].ToJson().Replace("\"", "").Replace("\"", ""));
            Bankroll = JsonMapper.ToObject(resultdata)["data"]["1002"].ToJson().Replace("\"", "").Replace("\"", "");
            DB.Set_Session("1002", Bankroll);
            DB.Set_Session("bankroll", Bankroll);

        }
        else
        {
            // On a non-zero code only the reply's "message" member is printed, and no field or key
            // changes.
            print(JsonMapper.ToObject(resultdata)["message"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Replaces RentPlant with the "data" value only when code is 0, resets RentPlantAdd to "0" and
    /// files the value under "RentPlant".
    /// </summary>
    public void Parse_RentPlant(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            DB.Set_Session("RentPlant", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", ""));
            RentPlant = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            RentPlantAdd = "0";
            DB.Set_Session("RentPlant", RentPlant);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["message"].ToJson().Trim('\"'));
        }

    }
    /// <summary>
    /// Same pattern as Parse_RentPlant for PurchasePlant and PurchasePlantAdd. Its error branch
    /// prints the "result" member instead of "message".
    /// </summary>
    public void Parse_PurchasePlant(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            DB.Set_Session("PurchasePlant", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", ""));
            PurchasePlant = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            PurchasePlantAdd = "0";
                DB.Set_Session("PurchasePlant", PurchasePlant);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// On code 0 it replaces PurchaseDevice1, resets PurchaseDevice1Add and files the value under
    /// "PurchaseDevice1". Otherwise it prints "message" and leaves all of them unchanged.
    /// </summary>
    public void Parse_PurchaseDevice1(string resultdata)
    {
        print("解析purchasedevice1=" + resultdata);
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            DB.Set_Session("PurchaseDevice1", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", ""));
            PurchaseDevice1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            PurchaseDevice1Add = "0";
                DB.Set_Session("PurchaseDevice1", PurchaseDevice1);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["message"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_PurchaseDevice1 for device slot 2 and its own key and Add field.
    /// </summary>
    public void Parse_PurchaseDevice2(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            DB.Set_Session("PurchaseDevice2", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", ""));
            PurchaseDevice2 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            PurchaseDevice2Add = "0";
                DB.Set_Session("PurchaseDevice2", PurchaseDevice2);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["message"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_PurchaseDevice1 for device slot 3 and its own key and Add field.
    /// </summary>
    public void Parse_PurchaseDevice3(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            DB.Set_Session("PurchaseDevice3", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", ""));
            PurchaseDevice3 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            PurchaseDevice3Add = "0";
                DB.Set_Session("PurchaseDevice3", PurchaseDevice3);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["message"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// On code 0 it replaces RentDevice1, resets RentDevice1Add and files the value under
    /// "RentDevice1". Otherwise it prints "message".
    /// </summary>
    public void Parse_RentDevice1(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            DB.Set_Session("RentDevice1", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", ""));
            RentDevice1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            RentDevice1Add = "0";
                DB.Set_Session("RentDevice1", RentDevice1);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["message"].ToJson().Trim('\"'));
        }

    }
    /// <summary>
    /// Same as Parse_RentDevice1 for slot 2.
    /// </summary>
    public void Parse_RentDevice2(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            DB.Set_Session("RentDevice2", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", ""));
            RentDevice2 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            RentDevice2Add = "0";
                DB.Set_Session("RentDevice2", RentDevice2);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["message"].ToJson().Trim('\"'));
        }

    }
    /// <summary>
    /// Same as Parse_RentDevice1 for slot 3, except the value is passed to DB.Set_Session once,
    /// before the field is assigned.
    /// </summary>
    public void Parse_RentDevice3(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
                DB.Set_Session("RentDevice3", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", ""));
                RentDevice3 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                RentDevice3Add = "0";
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["message"].ToJson().Trim('\"'));
        }

    }
    /// <summary>
    /// Has no "code" check. The stripped "data" text is passed to DB.Set_Session under both
    /// "PurchaseRaw1" and "Raw1Purchase", then kept in PurchaseRaw1, and PurchaseRaw1Add is reset
    /// to "0".
    /// </summary>
    public void Parse_PurchaseRaw1(string resultdata)
    {
        print("解析 purchaseraw1 " + resultdata);
        string purchaseraw1;
        
        purchaseraw1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        if(purchaseraw1 == null)
        {

        }
        else
        {
            // Both session keys receive the same text, so code reading either name sees the latest
            // reply.
            DB.Set_Session("PurchaseRaw1", purchaseraw1);
            DB.Set_Session("Raw1Purchase", purchaseraw1);
            if (PurchaseRaw1.Equals(purchaseraw1))
            {
                PurchaseRaw1 = "0";
            }
                PurchaseRaw1 = purchaseraw1;
                PurchaseRaw1Add = "0";
            print("purchaseraw1 的值=" + PurchaseRaw1);
        }
    }
    /// <summary>
    /// Same flow as Parse_PurchaseRaw1 for the "PurchaseRaw2" and "Raw2Purchase" keys, the
    /// PurchaseRaw2 field and PurchaseRaw2Add.
    /// </summary>
    public void Parse_PurchaseRaw2(string resultdata)
    {
        string purchaseraw2;
        
        purchaseraw2 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        if (purchaseraw2 == null)
        {

        }
        else
        {
            DB.Set_Session("PurchaseRaw2", purchaseraw2);
            DB.Set_Session("Raw2Purchase", purchaseraw2);
            if (PurchaseRaw2.Equals(purchaseraw2))
            {
                PurchaseRaw2 = "0";
            }
                PurchaseRaw2 = purchaseraw2;
                print("原材料2剩余：" + purchaseraw2);
                PurchaseRaw2Add = "0";
            print("purchaseraw2 的值=" + PurchaseRaw2);
        }
    }
    /// <summary>
    /// On code 0 it stores the value in Device1 and under "Device1"; there is no Add field to
    /// reset. Otherwise it prints the "result" member.
    /// </summary>
    public void Parse_Device1(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Device1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            DB.Set_Session("Device1", Device1);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_Device1 for Device2.
    /// </summary>
    public void Parse_Device2(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Device2 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            DB.Set_Session("Device2", Device2);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_Device1 for Device3.
    /// </summary>
    public void Parse_Device3(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Device3 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            DB.Set_Session("Device3", Device3);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// On code 0 it stores the value in DeviceCapacity1 and under "DeviceCapacity1". Otherwise it
    /// prints "result".
    /// </summary>
    public void Parse_DeviceCapacity1(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            DeviceCapacity1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            DB.Set_Session("DeviceCapacity1", DeviceCapacity1);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_DeviceCapacity1 for slot 2.
    /// </summary>
    public void Parse_DeviceCapacity2(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            DeviceCapacity2 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            DB.Set_Session("DeviceCapacity2", DeviceCapacity2);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_DeviceCapacity1 for slot 3.
    /// </summary>
    public void Parse_DeviceCapacity3(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            DeviceCapacity3 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            DB.Set_Session("DeviceCapacity3", DeviceCapacity3);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// On code 0 it replaces Make1, resets Make1Add to "0" and files Make1 under "Make1". Otherwise
    /// it prints "result".
    /// </summary>
    public void Parse_Make1(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Make1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            Make1Add = "0";
                DB.Set_Session("Make1", Make1);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_Make1 for Make2 and Make2Add.
    /// </summary>
    public void Parse_Make2(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Make2 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            Make2Add = "0";
                DB.Set_Session("Make2", Make2);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_Make1 for Make3 and Make3Add.
    /// </summary>
    public void Parse_Make3(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Make3 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            Make3Add = "0";
                DB.Set_Session("Make3", Make3);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Files the value twice: under "Price1" and under a year-qualified key. For example, if
    /// DB.GateYear() returns 2, the second key is "Price1@2", so a later year writes a new key and
    /// leaves this one alone while the plain key is overwritten.
    /// </summary>
    public void Parse_Price1(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Price1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            DB.Set_Session("Price1", Price1);
            // The suffix is read at the moment the reply is parsed. The year-qualified key
            // therefore depends on DB.GateYear() at call time, not on when the request was sent.
            DB.Set_Session("Price1@" + DB.GateYear(), Price1);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_Price1 for Price2, keyed "Price2" and "Price2@" plus the year.
    /// </summary>
    public void Parse_Price2(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Price2 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            DB.Set_Session("Price2", Price2);
            DB.Set_Session("Price2@" + DB.GateYear(), Price2);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_Price1 for Price3, keyed "Price3" and "Price3@" plus the year.
    /// </summary>
    public void Parse_Price3(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Price3 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            DB.Set_Session("Price3", Price3);
            DB.Set_Session("Price3@" + DB.GateYear(), Price3);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Combines both patterns. On code 0 it resets Shop1Add to "0" and files Shop1 under both
    /// "Shop1" and "Shop1@" plus DB.GateYear().
    /// </summary>
    public void Parse_Shop1(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Shop1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            Shop1Add = "0";
                DB.Set_Session("Shop1",Shop1);
            DB.Set_Session("Shop1@" + DB.GateYear(), Shop1);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_Shop1 for Shop2.
    /// </summary>
    public void Parse_Shop2(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Shop2 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            Shop2Add = "0";
                DB.Set_Session("Shop2", Shop2);
            DB.Set_Session("Shop2@" + DB.GateYear(), Shop2);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_Shop1 for Shop3.
    /// </summary>
    public void Parse_Shop3(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Shop3 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            Shop3Add = "0";
                DB.Set_Session("Shop3", Shop3);
            DB.Set_Session("Shop3@" + DB.GateYear(), Shop3);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// On code 0 it stores Survey1 under "Survey1" and under the year-qualified key. Otherwise it
    /// prints "result".
    /// </summary>
    public void Parse_Survey1(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
                Survey1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                DB.Set_Session("Survey1", Survey1);
                DB.Set_Session("Survey1@" + DB.GateYear(), Survey1);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_Survey1 for Survey2.
    /// </summary>
    public void Parse_Survey2(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
                Survey2 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                DB.Set_Session("Survey2", Survey2);
                DB.Set_Session("Survey2@" + DB.GateYear(), Survey2);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// The reply text is not read. Research1Max is set to the string form of
    /// GetMaxValue("Research1"), and nothing is passed to DB.Set_Session.
    /// </summary>
    public void Parse_Research1Max(string resultdata)
    {
        Research1Max = GetMaxValue("Research1").ToString();
    }
    /// <summary>
    /// On code 0 it stores Research1 under "Research1" and "Research1@" plus the year. Otherwise it
    /// prints "result".
    /// </summary>
    public void Parse_Research1(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
                Research1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                DB.Set_Session("Research1", Research1);
                DB.Set_Session("Research1@" + DB.GateYear(), Research1);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_Research1 for Research2.
    /// </summary>
    public void Parse_Research2(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Research2 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                DB.Set_Session("Research2", Research2);
                DB.Set_Session("Research2@" + DB.GateYear(), Research2);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_Research1 for Research3.
    /// </summary>
    public void Parse_Research3(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Research3 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                DB.Set_Session("Research3", Research3);
                DB.Set_Session("Research3@" + DB.GateYear(), Research3);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// On code 0 it stores Performance under the plain key and the year-qualified key.
    /// </summary>
    public void Parse_Performance(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Performance = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                DB.Set_Session("Performance", Performance);
                DB.Set_Session("Performance@" + DB.GateYear(), Performance);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// On code 0 it stores Salary under "Salary" and "Salary@" plus DB.GateYear().
    /// </summary>
    public void Parse_Salary(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Salary = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                DB.Set_Session("Salary", Salary);
                DB.Set_Session("Salary@" + DB.GateYear(), Salary);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Keeps "data" as serialised JSON with its quotes, so a list stays parseable. For example
    /// [{"id":1}] is stored as is, whereas the quote stripping used elsewhere would leave [{id:1}].
    /// The text is filed under "P1BidsList" and the year-qualified key.
    /// </summary>
    public void Parse_P1BidsList(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            P1BidsList = JsonMapper.ToObject(resultdata)["data"].ToJson();
                DB.Set_Session("P1BidsList", P1BidsList);
                DB.Set_Session("P1BidsList@" + DB.GateYear(), P1BidsList);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_P1BidsList for product 2, also keeping the quotes.
    /// </summary>
    public void Parse_P2BidsList(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            P2BidsList = JsonMapper.ToObject(resultdata)["data"].ToJson();
            DB.Set_Session("P2BidsList", P2BidsList);
                DB.Set_Session("P2BidsList@" + DB.GateYear(), P2BidsList);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Same as Parse_P1BidsList for product 3, also keeping the quotes.
    /// </summary>
    public void Parse_P3BidsList(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            P3BidsList = JsonMapper.ToObject(resultdata)["data"].ToJson();
            DB.Set_Session("P3BidsList", P3BidsList);
                DB.Set_Session("P3BidsList@" + DB.GateYear(), P3BidsList);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// On code 0 it stores Advert under the plain and year-qualified keys. On failure it prints the
    /// whole reply rather than a single member.
    /// </summary>
    public void Parse_Advert(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Advert = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            DB.Set_Session("Advert", Advert);
            DB.Set_Session("Advert@" + DB.GateYear(), Advert);
        }
        else
        {
            UnityEngine.MonoBehaviour.print("广告不正常:" + resultdata);
        }
    }
    /// <summary>
    /// Prints the reply, then on code 0 replaces Raw and the "Raw" session key.
    /// </summary>
    public void Parse_Raw(string resultdata)
    {
        UnityEngine.MonoBehaviour.print("原材料剩余：" + resultdata);
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Raw = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
            DB.Set_Session("Raw", Raw);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }

    }
    /// <summary>
    /// Writes the same Raw field and "Raw" key as Parse_Raw and Parse_Raw2. Whichever of the three
    /// handlers runs last decides the stored value.
    /// </summary>
    public void Parse_Raw1(string resultdata)
    {
        UnityEngine.MonoBehaviour.print("现货原材料剩余：" + resultdata);
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Raw = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                DB.Set_Session("Raw", Raw);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }
    }
    /// <summary>
    /// Also targets Raw and "Raw", so its value replaces any that Parse_Raw or Parse_Raw1 stored
    /// before it.
    /// </summary>
    public void Parse_Raw2(string resultdata)
    {
        UnityEngine.MonoBehaviour.print("期货原材料剩余：" + resultdata);
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            Raw = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                DB.Set_Session("Raw", Raw);
        }
        else
        {
                print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
            }
    }
    /// <summary>
    /// Has no "code" check. It stores the stripped "data" in Space and under the "Space" session
    /// key.
    /// </summary>
    public void Parse_Space(string resultdata)
    {
        Space = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("Space", Space);
    }
    /// <summary>
    /// Prints the reply, then stores the stripped "data" in SpaceNet and under "SpaceNet", also
    /// without a "code" check.
    /// </summary>
    public void Parse_SpaceNet(string resultdata)
    {
        UnityEngine.MonoBehaviour.print("解析spacenet的数值:"+resultdata);
        SpaceNet = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("SpaceNet", SpaceNet);
    }
}
