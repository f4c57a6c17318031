// Stand-in for the game's web server (not rebuilt), written from the game's calls: the market (jobs J29-J31) —
// 4P decisions, market orders (bids), sales, competitive power and goodwill, rival queue and ranking.
// Start figures come from start.json "market": "products" (productuid -> P1..P3), "values" (Make1, Price1,
// maxsales1 ... as Get_DecValues answers them until a Set_* of the game replaces them) and "bids" per product
// ({biduid, quantity, questionuid}; the questionuid names a question of start.json "islands", served by Get_Question2).
// Kept per game and year: SalesN (sum of the quantities sold), income (sum of the amounts), the books (sales 5101, cash
// received now 1002, the rest receivable 1131), and each 4P decision under its code (sum of the values Set_DecValue sent),
// its cost paid (selling cost 5501) and its policy row's competitivepower / goodwill / opportunity added to the figures
// CompetitivePower, CompetitivePower1 (the 4P panel is product 1's), GoodWill and maxOpportunity1 (start: "values", else 0).
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        static readonly string[] DecValueKeys =
        {
            "Sales1", "Sales2", "Sales3", "Shop", "Shop1", "Shop2", "Shop3", "Make1", "Make2", "Make3", "Price1", "Price2", "Price3",
            "Research1", "Research2", "Research3", "Device1quantity", "Device2quantity", "Device3quantity",
            "PurchaseDevice1", "PurchaseDevice2", "PurchaseDevice3", "RentDevice1", "RentDevice2", "RentDevice3",
            "cutprice", "DM", "NewsPaper", "TV", "BUS", "Baidu", "Youku", "EShop", "Taobao", "Agent",
            "maxOpportunity1", "maxupt1", "maxsales1", "maxbidlistcount", "userlevel", "income"
        };

        /// <summary>A market figure of the game: kept this year (sales, income) or by a Set_*, else the start figure, else "0".</summary>
        string MarketValue(Req r, string key)
        {
            if (key.StartsWith("Sales", StringComparison.OrdinalIgnoreCase) || key == "income")
                return ReadExact(r.GameUid, r.Year, key) ?? "0";
            string v = Read(r.GameUid, r.Year, key);
            if (v != null) return v;
            string s = StartFigure("market", "values", key);
            return string.IsNullOrEmpty(s) ? "0" : s;
        }

        /// <summary>P1..P3 of a productuid ("" when unknown).</summary>
        string ProductCode(string productuid) { return StartFigure("market", "products", productuid) ?? ""; }

        // Province.Get_FastDecValues / DepartmentModel.Get_DecValues (ASHX, key=DecValues) and WSIO.WSR_DecValues
        // (ASMX): one object of the year's decision values (Province.Parse_decvalues / Web.After_Get_DecValues).
        object Get_DecValues(Req r)
        {
            JsonObject o = new JsonObject();
            foreach (string k in DecValueKeys) o[k] = MarketValue(r, k);
            return o;
        }

        // Bids of a product (productuid): Marketing via DepartmentModel.Get_BidsListN (Get_BidsList), Province
        // (Get_BidsList1), WSIO.WSR_BidsList12 (ASMX Get_BidsList2, kept as session BidsList2): [{biduid, quantity, questionuid}].
        object Get_BidsList(Req r)
        {
            return Rows(StartNode("market", "bids", ProductCode(r["productuid"]))).DeepClone();
        }
        object Get_BidsList1(Req r) { return Get_BidsList(r); }
        object Get_BidsList2(Req r) { return Get_BidsList(r); }

        // A sale: DepartmentModel.Set_Sales (ASHX Set_SalesN, value = "orderquty,deliveryquty,price,currency,accept")
        // and Proc_Destroy (ASMX Set_Sales: productuid, orderquty, deliveryquty, price, currency, accept).
        void Sell(Req r, string product, string qty, string currency, string accept)
        {
            string n = product.Length > 1 ? product.Substring(1) : "1";
            Write(r.GameUid, r.Year, "Sales" + n, Fmt(Num(MarketValue(r, "Sales" + n)) + Num(qty)));
            Write(r.GameUid, r.Year, "income", Fmt(Num(MarketValue(r, "income")) + Num(currency) + Num(accept)));
            Pay(r.GameUid, r.Year, DecName("Sales" + n), Num(currency), "5101");   // cash received now
            Post(r.GameUid, r.Year, "5101", Num(accept));       // accept comes later: receivable
            Post(r.GameUid, r.Year, "1131", Num(accept));
        }
        object SetSales(Req r, string product)
        {
            string[] v = r["value"].Split(',');
            if (v.Length < 5) return Fail("销售数据不全：" + r["value"]);
            Sell(r, product, v[0], v[3], v[4]);
            return "1";
        }
        object Set_Sales1(Req r) { return SetSales(r, "P1"); }
        object Set_Sales2(Req r) { return SetSales(r, "P2"); }
        object Set_Sales3(Req r) { return SetSales(r, "P3"); }
        object Set_Sales(Req r)
        {
            string p = ProductCode(r["productuid"]);
            if (p.Length == 0) return Fail("没有这个产品：" + r["productuid"]);
            Sell(r, p, r["orderquty"], r["currency"], r["accept"]);
            return "1";
        }
        object Get_Sales1(Req r) { return MarketValue(r, "Sales1"); }
        object Get_Sales2(Req r) { return MarketValue(r, "Sales2"); }
        object Get_Sales3(Req r) { return MarketValue(r, "Sales3"); }

        // 4P (ASMX, Dept4P.DecClick / Web.AfterQuery_new): deccode, value, and parameters = " 'gameuid','useruid'[,'shoptype'],iyear"
        // (the game and year are named only there). Set_DecValue keeps the value under the decision code (summed);
        // Get_DecQuery answers it (Web.AfterQuery_new keeps it under the code of the button clicked).
        Req DecReq(Req r)
        {
            string[] p = r["parameters"].Split(',').Select(x => x.Trim().Trim('\'')).ToArray();
            Req g = NewReq(r.Method, r.Asmx);
            foreach (var kv in r.Fields) g.Fields[kv.Key] = kv.Value;
            if (p.Length >= 2) { g.Fields["gameuid"] = p[0]; g.Fields["useruid"] = p[1]; g.Fields["iyear"] = p[p.Length - 1]; }
            return g;
        }
        object Set_DecValue(Req r)
        {
            string code = r["deccode"].Trim();
            if (code.Length == 0) return Fail("没有决策编码");
            Req g = DecReq(r);
            Write(g.GameUid, g.Year, code, Fmt(Num(Read(g.GameUid, g.Year, code)) + Num(r["value"])));
            JsonNode row = PolicyRow(code);
            if (row == null) return "1";
            Pay(g.GameUid, g.Year, DecName(code), -Num(Str(row["cost"])), "5501");
            foreach (var (figure, field) in new[] { ("CompetitivePower", "competitivepower"), ("CompetitivePower1", "competitivepower"),
                                                    ("GoodWill", "goodwill"), ("maxOpportunity1", "opportunity") })
                Write(g.GameUid, g.Year, figure, Fmt(Num(MarketValue(g, figure)) + Num(Str(row[field]))));
            return "1";
        }
        object Get_DecQuery(Req r) { return MarketValue(DecReq(r), r["deccode"].Trim()); }

        // Figures shown as numbers (ASHX data is a number; ASMX its text).
        object Number(Req r, string key) { return JsonValue.Create(Num(MarketValue(r, key))); }
        object Get_GoodWill(Req r) { return Number(r, "GoodWill"); }
        object Get_Goodwill(Req r) { return Number(r, "GoodWill"); }                 // HomeController, DepartmentModel
        object Get_Competitive(Req r) { return Number(r, "CompetitivePower"); }      // HomeController, Dept4P.Refresh_CompetitivePower
        object Get_CompetitivePower(Req r) { return Number(r, "CompetitivePower"); }
        object Get_CompetitivePower1(Req r) { return Number(r, "CompetitivePower1"); }
        object Get_CompetitivePower2(Req r) { return Number(r, "CompetitivePower2"); }
        object Get_CompetitivePower3(Req r) { return Number(r, "CompetitivePower3"); }
        object Get_Opportunity1(Req r) { return MarketValue(r, "maxOpportunity1"); }
        object Get_Upt1(Req r) { return MarketValue(r, "maxupt1"); }

        // The other companies in the market (Province Get_RivalQueue, Marketing Get_MarketQueue): their names, one a line;
        // Get_MarketQueue (productuid) puts the leaders of that product first (the most of it sold this year).
        object Get_RivalQueue(Req r)
        {
            return string.Join("\r\n", Games.Where(g => !Same(g.gameuid, r.GameUid)).Select(g => g.company));
        }
        object Get_MarketQueue(Req r)
        {
            string sales = "Sales" + ProductCode(r["productuid"]).Replace("P", "");
            return string.Join("\r\n", Games.Where(g => !Same(g.gameuid, r.GameUid))
                .OrderByDescending(g => Num(ReadExact(g.gameuid, r.Year, sales))).Select(g => g.company));
        }

        // Province Get_RankingList: "1.company,2.company" by this year's income.
        object Get_RankingList(Req r)
        {
            return string.Join(",", Games.OrderByDescending(g => Num(ReadExact(g.gameuid, r.Year, "income")))
                .Select((g, i) => (i + 1) + "." + g.company));
        }
    }
}
