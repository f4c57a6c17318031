// Stand-in for the game's web server (not rebuilt), written from the game's calls: the department decisions
// (jobs J19-J28) — DepartmentModel's Set_X/Get_X (ASHX, key + value), the balances the department screens read
// and the year close. (Get_DecValues is answered in Market.cs, Set_DecLog / Get_DecLog in Report.cs; without
// them the generic Get_/Set_ answer.)
// What a decision keeps: Set_X adds the amount sent (value = the slider's increment) to the decision's total for
// the game and year (Price: the price itself; Survey: its cost); Get_X answers that total (generic Get_).
// Cash (GL 1002) moves with it: a loan adds the amount, any other decision pays cost × amount (cost from the
// department policy in start.json; a decision without a unit cost pays the amount itself, a price pays nothing),
// booked against the decision's counter account (CounterAccount) with a row in the bank journal (Report.cs Pay).
// Start figures: start.json "dept" (credit line, places per plant, capacity per device).
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        static readonly string[] Loans = { "Loan1", "Loan2", "Loan3" };

        decimal Total(Req r, string key) { return Num(Read(r.GameUid, r.Year, key)); }

        decimal DeptStart(string name) { return Num(StartFigure("dept", name)); }

        /// <summary>The policy row of a decision code (any department), else null.</summary>
        JsonNode PolicyRow(string code)
        {
            JsonObject policy = StartData["policy"] as JsonObject;
            if (policy == null) return null;
            foreach (var dept in policy)
                foreach (JsonNode row in Rows((dept.Value as JsonObject)?["rows"]))
                    if (Same(Str(row["deccode"]), code)) return row;
            return null;
        }

        /// <summary>The name of a decision (its policy row's decname), else its code.</summary>
        string DecName(string code)
        {
            string name = Str(PolicyRow(code)?["decname"]);
            return name.Length > 0 ? name : code;
        }

        /// <summary>A decision of the department screens: adds the amount to its total (kept under key) and pays for it
        /// from cash (the cost of the policy row policyCode, else of key).</summary>
        object Decide(Req r, string key, string policyCode = null)
        {
            if (r["value"].Trim().Length == 0) return Fail("缺少决策值");
            decimal amount = Num(r["value"]);
            JsonNode row = PolicyRow(policyCode ?? key);
            decimal cost = row != null ? Num(Str(row["cost"])) : 0;
            bool isPrice = key.StartsWith("Price", StringComparison.OrdinalIgnoreCase);
            bool isSurvey = key.StartsWith("Survey", StringComparison.OrdinalIgnoreCase);
            decimal cash = Loans.Contains(key) ? amount : isPrice ? 0 : isSurvey ? -amount : -(cost > 0 ? cost * amount : amount);
            Pay(r.GameUid, r.Year, DecName(policyCode ?? key), cash, CounterAccount(key));
            Write(r.GameUid, r.Year, key, Fmt(isPrice || isSurvey ? amount : Total(r, key) + amount));
            // the device counts Get_DecValues answers (Parse_DecValues: DeviceNquantity)
            for (int n = 1; n <= 3; n++) Write(r.GameUid, r.Year, "Device" + n + "quantity", Fmt(Devices(r, n)));
            return "1";
        }

        /// <summary>The account a decision's cash goes against, in the chart of accounts the reports ask (Report.cs: 2121 loans,
        /// 150101 devices, 150102 plant, 1211 raw material; P&amp;L: 4101 production, 5501 selling, 5502 administration).</summary>
        static string CounterAccount(string key)
        {
            if (Loans.Contains(key)) return "2121";
            if (key.StartsWith("PurchaseDevice")) return "150101";
            if (key == "PurchasePlant") return "150102";
            if (key.StartsWith("PurchaseRaw")) return "1211";
            if (key.StartsWith("Make")) return "4101";
            if (key.StartsWith("Survey") || key.StartsWith("Shop") || key == "Advert") return "5501";
            return "5502";                                      // rent, research, salary, performance
        }

        // DepartmentModel.Set_X (DepartmentController's OK buttons)
        object Set_Loan1(Req r) { return Decide(r, "Loan1"); }
        object Set_Loan2(Req r) { return Decide(r, "Loan2"); }
        object Set_Loan3(Req r) { return Decide(r, "Loan3"); }
        object Set_RentPlant(Req r) { return Decide(r, "RentPlant"); }
        object Set_PurchasePlant(Req r) { return Decide(r, "PurchasePlant"); }
        object Set_RentDevice1(Req r) { return Decide(r, "RentDevice1"); }
        object Set_RentDevice2(Req r) { return Decide(r, "RentDevice2"); }
        object Set_RentDevice3(Req r) { return Decide(r, "RentDevice3"); }
        object Set_PurchaseDevice1(Req r) { return Decide(r, "PurchaseDevice1"); }
        object Set_PurchaseDevice2(Req r) { return Decide(r, "PurchaseDevice2"); }
        object Set_PurchaseDevice3(Req r) { return Decide(r, "PurchaseDevice3"); }
        object Set_Make1(Req r) { return Decide(r, "Make1"); }
        object Set_Make2(Req r) { return Decide(r, "Make2"); }
        object Set_Make3(Req r) { return Decide(r, "Make3"); }
        // raw purchase: kept as PurchaseRaw1/2 (the game then asks Get_PurchaseRaw1/2), priced by the policy's Raw1Purchase/Raw2Purchase
        object Set_PurchaseRaw1(Req r) { return Decide(r, "PurchaseRaw1", "Raw1Purchase"); }
        object Set_PurchaseRaw2(Req r) { return Decide(r, "PurchaseRaw2", "Raw2Purchase"); }
        object Set_Research1(Req r) { return Decide(r, "Research1"); }
        object Set_Research2(Req r) { return Decide(r, "Research2"); }
        object Set_Research3(Req r) { return Decide(r, "Research3"); }
        object Set_Survey1(Req r) { return Decide(r, "Survey1"); }
        object Set_Survey2(Req r) { return Decide(r, "Survey2"); }
        object Set_Advert(Req r) { return Decide(r, "Advert"); }
        object Set_Price1(Req r) { return Decide(r, "Price1"); }
        object Set_Price2(Req r) { return Decide(r, "Price2"); }
        object Set_Price3(Req r) { return Decide(r, "Price3"); }
        object Set_Shop1(Req r) { return Decide(r, "Shop1"); }
        object Set_Shop2(Req r) { return Decide(r, "Shop2"); }
        object Set_Shop3(Req r) { return Decide(r, "Shop3"); }
        object Set_Performance(Req r) { return Decide(r, "Performance"); }
        object Set_Salary(Req r) { return Decide(r, "Salary"); }

        // DepartmentModel.Get_Credit (FN): the credit line (start.json dept.credit) less the loans taken.
        object Get_Credit(Req r)
        {
            return Fmt(DeptStart("credit") - Loans.Sum(l => Total(r, l)));
        }

        // Get_Space: places in the plants rented or bought (start.json dept.plantspace each);
        // Get_SpaceNet: those places less the devices rented or bought.
        decimal Devices(Req r, int n) { return Total(r, "RentDevice" + n) + Total(r, "PurchaseDevice" + n); }
        decimal Space(Req r) { return (Total(r, "RentPlant") + Total(r, "PurchasePlant")) * DeptStart("plantspace"); }
        object Get_Space(Req r) { return Fmt(Space(r)); }
        object Get_SpaceNet(Req r) { return Fmt(Space(r) - Devices(r, 1) - Devices(r, 2) - Devices(r, 3)); }

        // Get_DeviceCapacityN (OP, Make N): the devices' capacity (start.json dept.devicecapacity each) less what is made.
        decimal Capacity(Req r, int n) { return Devices(r, n) * DeptStart("devicecapacity") - Total(r, "Make" + n); }
        object Get_DeviceCapacity1(Req r) { return Fmt(Capacity(r, 1)); }
        object Get_DeviceCapacity2(Req r) { return Fmt(Capacity(r, 2)); }
        object Get_DeviceCapacity3(Req r) { return Fmt(Capacity(r, 3)); }

        // Get_Raw / Get_Resources (item I01 = raw material): bought less one unit per product made.
        decimal Raw(Req r) { return Total(r, "PurchaseRaw1") + Total(r, "PurchaseRaw2") - Total(r, "Make1") - Total(r, "Make2") - Total(r, "Make3"); }
        object Get_Raw(Req r) { return Fmt(Raw(r)); }
        // Parse_Resources splits "code:v,..." of the data with its JSON quotes still on: the first and last pairs keep a
        // quote, so I01 is read only between two others (I00 and I02 are placeholders for that).
        object Get_Resources(Req r) { return "I00:0,I01:" + Fmt(Raw(r)) + ",I02:0"; }

        // Set_Closeyear (FN, value = the year closed; the market's quit sends only iyear): the game goes on to the next year.
        // Get_CloseYear (selecting the decision; Parse_CloseYear makes it the session's GateYear) and Get_Closeyear
        // (asked after the Set): the year the game is in = the last year closed + 1.
        object Set_Closeyear(Req r)
        {
            int y;
            string v = r["value"].Trim() == "" ? r.Year : r["value"].Trim();   // Marketing / Province send only iyear
            if (!int.TryParse(v, out y) || y < 1) return Fail("结账年度无效：" + v);
            Write(r.GameUid, "", "CloseYear", y.ToString());
            GameRec g = FindGame(r.GameUid);
            if (g != null && g.iyear <= y) g.iyear = y + 1;
            return "1";
        }
        object Get_CloseYear(Req r)
        {
            GameRec g = FindGame(r.GameUid);
            string closed = ReadExact(r.GameUid, "", "CloseYear");
            return g != null ? g.iyear.ToString() : closed != null ? (int.Parse(closed) + 1).ToString() : r.Year;
        }
        object Get_Closeyear(Req r) { return Get_CloseYear(r); }
    }
}
