// Stand-in for the game's web server (not rebuilt), written from the game's calls: start, loading,
// users and companies, entering a game, the home dashboard and tasks, notices (jobs J1-J15, J18).
// Each method answers the game method of the same name (convention: Server.cs). Callers named per method.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        // ------------------------------------------------------------ J1-J2 start and loading

        // FirstStart.TestWebService (ASHX): data "1" = the server answers.
        object Get_Ping(Req r) { return "1"; }

        // Config.LoadDeptPolicy (ASHX, key = dept). Rows are the department's decisions with the fields
        // DepartmentModel.ParseDepartmentDecision reads; each names its "dept" (Config.Parse_DeptPolicy keeps the
        // policy under the first row's).
        object Get_DeptPolicy(Req r)
        {
            string dept = r.Key.Trim().ToUpperInvariant();
            JsonObject pol = StartNode("policy", dept) as JsonObject;
            if (pol == null) return Fail("没有部门" + dept + "的决策政策");
            JsonObject defaults = (StartNode("policy", "defaults") as JsonObject) ?? new JsonObject();
            string[] fields = { "perlimit_money", "perlimit_plant", "perlimit_device", "perlimit_raw", "perlimit_shop", "price", "cost", "step", "condition" };
            JsonArray rows = new JsonArray();
            int n = 0;
            foreach (JsonNode row in Rows(pol["rows"]))
            {
                n++;
                Func<string, string> f = name => row[name] != null ? Str(row[name]) : Str(defaults[name]);
                JsonObject o = new JsonObject();
                o["dept"] = dept;
                o["decid"] = row["decid"] != null ? Str(row["decid"]) : n.ToString();
                o["deccode"] = f("deccode");
                o["decname"] = f("decname");
                o["describe"] = f("describe");
                o["decgroupid"] = f("decgroupid");
                o["duty"] = n == 1 ? Str(pol["duty"]) : "";
                foreach (string name in fields) o[name] = f(name);
                rows.Add(o);
            }
            return RowsOrEmpty(rows);
        }

        // Config.LoadMessageList (ASHX): data = [{key, value}], each row becomes a session key.
        object Get_MessageList(Req r)
        {
            return RowsOrEmpty(Rows(StartData["messages"]?.DeepClone()));
        }

        // ------------------------------------------------------------ J5-J10 users, companies, games

        UserRec EnsureUser(string useruid)
        {
            UserRec u = FindUser(useruid);
            if (u == null && useruid.Length > 0) { u = new UserRec { useruid = useruid, role = "总经理" }; Users.Add(u); }
            return u;
        }

        // Company.Start / parse_companys (ASHX: useruid, token): data = the user's
        // companies [{company, iyear, compuid, gameuid, teamname, role}], or "" when none (Company.cs deletes "[]").
        object Get_Companys(Req r)
        {
            JsonArray rows = new JsonArray();
            foreach (GameRec g in Games.Where(g => Same(g.useruid, r.UserUid)))
                rows.Add(new JsonObject
                {
                    ["company"] = g.company, ["iyear"] = g.iyear.ToString(), ["compuid"] = g.compuid,
                    ["gameuid"] = g.gameuid, ["teamname"] = g.teamname, ["role"] = g.role
                });
            return RowsOrEmpty(rows);
        }

        // Company.M_DeleteCompany1/2 (ASHX: useruid, token, compuid, gameuid): removes that company of the user.
        object Set_DelCompany(Req r)
        {
            GameRec g = Games.FirstOrDefault(x => Same(x.useruid, r.UserUid) &&
                (r.GameUid.Length > 0 ? Same(x.gameuid, r.GameUid) : Same(x.compuid, r["compuid"])));
            if (g == null) return Fail("没有这家公司");
            Games.Remove(g);
            ForgetGame(g.gameuid);
            return "1";
        }

        // GameController.newgame (ASHX: gameuid, useruid, compuid, company, comptype, iyear, token): adds the game.
        // Parse_AddGame only checks code "0"; data = the gameuid.
        object Set_AddGame(Req r)
        {
            if (r.GameUid.Length == 0) return Fail("缺少 gameuid");
            UserRec u = EnsureUser(r.UserUid);
            GameRec g = FindGame(r.GameUid);
            if (g == null) { g = new GameRec { gameuid = r.GameUid }; Games.Add(g); }
            int y;
            g.useruid = r.UserUid; g.compuid = r["compuid"]; g.company = r["company"];
            g.iyear = int.TryParse(r["iyear"], out y) ? y : 1;
            g.teamname = u != null ? u.teamname : ""; g.role = u != null && u.role.Length > 0 ? u.role : "总经理";
            return g.gameuid;
        }

        // Game.Game_new_m (ASMX Game_New2: gameuid = a new one, useruid, compuid) and Game_new0_m (ASHX Game_New:
        // gameuid, useruid, iyear): the user's game of that company starts again at year 1 under the new gameuid.
        object Game_New2(Req r) { return RestartGame(r); }
        object Game_New(Req r) { return RestartGame(r); }

        object RestartGame(Req r)
        {
            if (r.GameUid.Length == 0) return Fail("缺少 gameuid");
            GameRec old = r["compuid"].Length == 0 ? null :
                Games.FirstOrDefault(x => Same(x.useruid, r.UserUid) && Same(x.compuid, r["compuid"]) && !Same(x.gameuid, r.GameUid));
            GameRec g = FindGame(r.GameUid);
            if (g == null) { g = new GameRec { gameuid = r.GameUid, useruid = r.UserUid, compuid = r["compuid"] }; Games.Add(g); }
            else ForgetGame(g.gameuid);
            if (old != null)
            {
                g.company = old.company; g.teamname = old.teamname; g.role = old.role;
                Games.Remove(g);
                Games[Games.IndexOf(old)] = g;                  // the company keeps its place in the list
                ForgetGame(old.gameuid);
            }
            g.iyear = 1;
            return "1";
        }

        // Game.Game_AI (ASMX: gameuid, useruid): kept as AI = 1 for the game.
        object AI(Req r)
        {
            Write(r.GameUid, r.Year, "AI", "1");
            return "1";
        }

        // Menu.Menu_Home, Islands.backtohome, DepartmentController (ASMX: gameuid, useruid) ->
        // "company|teamname|role|iyear" (Web.AfterQuery_new); "" for an unknown game.
        object Get_UserInformation(Req r)
        {
            GameRec g = FindGame(r.GameUid);
            if (g == null) return "";
            UserRec u = FindUser(g.useruid);
            string team = g.teamname.Length > 0 ? g.teamname : u != null ? u.teamname : "";
            string role = g.role.Length > 0 ? g.role : u != null ? u.role : "";
            return g.company + "|" + team + "|" + role + "|" + g.iyear;
        }

        // User.UpdateUserInformation (ASMX: gameuid, useruid, teamname, username, role).
        object Set_UserInformation(Req r)
        {
            UserRec u = EnsureUser(r.UserUid);
            if (u == null) return Fail("缺少 useruid");
            if (r.Has("username")) u.username = r["username"];
            if (r.Has("teamname")) u.teamname = r["teamname"];
            if (r.Has("role")) u.role = r["role"];
            GameRec g = FindGame(r.GameUid);
            if (g != null && Same(g.useruid, u.useruid))
            {
                if (r.Has("teamname")) g.teamname = r["teamname"];
                if (r.Has("role")) g.role = r["role"];
            }
            return "1";
        }

        // Web.UserlLog (ASMX: gameuid, useruid, iyear, menu): appended "year:menu" to the game's UserLog.
        object Set_UserLog(Req r)
        {
            Append(r.GameUid, "", "UserLog", r.Year + ":" + r["menu"]);
            return "1";
        }

        // User.UserQuery (ASHX via WebPage.GetWebData: cuseruid); Web.AfterQuery_new (ASMX) ->
        // "username phone teamname" split on spaces (an empty part is sent as "-" so the split keeps 3 parts).
        object User_Query(Req r)
        {
            UserRec u = FindUser(r.Has("cuseruid") ? r["cuseruid"] : r.UserUid);
            if (u == null) return Fail("没有这个用户");
            Func<string, string> part = s => s.Trim().Length == 0 ? "-" : s.Trim().Replace(' ', '_');
            return part(u.username) + " " + part(u.phone) + " " + part(u.teamname);
        }

        // User.UserCheck (ASHX via WebPage.GetWebData: gameuid, useruid) -> "1" for a known user, else "0".
        object Get_UserCheck(Req r) { return FindUser(r.UserUid) != null ? "1" : "0"; }

        // HomeController Get_User (ASHX, key User) -> {cusername, teamname}.
        object Get_User(Req r)
        {
            UserRec u = FindUser(r.UserUid);
            GameRec g = FindGame(r.GameUid);
            string team = g != null && g.teamname.Length > 0 ? g.teamname : u != null ? u.teamname : "";
            return new JsonObject { ["cusername"] = u != null ? u.username : "", ["teamname"] = team };
        }

        // ------------------------------------------------------------ J11-J15 home, balances, tasks

        // Home.Start and HomeController (ASHX: gameuid, useruid, token) -> the game's current year as a JSON
        // number (Home.cs stores data.ToJson() as is, HomeController strips quotes: a number suits both).
        object Get_Gate(Req r)
        {
            GameRec g = FindGame(r.GameUid);
            if (g == null) return Fail("没有这局游戏");
            return JsonValue.Create(g.iyear);
        }

        /// <summary>A GL account's balance: kept "GL_code" for the game (latest year up to year), else start.json "gl", else "0".</summary>
        string Gl(string gameuid, string year, string code)
        {
            return Read(gameuid, year, "GL_" + code) ?? StartFigure("gl", code) ?? "0";
        }

        /// <summary>The account codes asked in key/ccode ("1002,1211,..."), else all of start.json "gl".</summary>
        List<string> GlCodes(Req r)
        {
            string asked = r.Has("ccode") ? r["ccode"] : r.Key;
            List<string> codes = asked.Split(',').Select(c => c.Trim()).Where(c => c.Length > 0).ToList();
            if (codes.Count > 0 && codes.All(c => c.All(char.IsDigit))) return codes;
            return ((StartData["gl"] as JsonObject) ?? new JsonObject()).Select(kv => kv.Key).ToList();
        }

        // DepartmentModel.Get_GLBalance, Report.Refresh_GLBalance (ASHX: key = codes or "GLBalance"),
        // Web.After_Set_Dec (ASMX: ccode = 1002) -> "1002:v,1211:v,..." (Parse_GLBlance, Web.AfterQuery_new).
        object Get_GLBalance(Req r)
        {
            return string.Join(",", GlCodes(r).Select(c => c + ":" + Gl(r.GameUid, r.Year, c)));
        }

        // HomeController Get_Balance (ASHX, key = "1002") -> {"1002": v} (it reads data["1002"]).
        object Get_Balance(Req r)
        {
            JsonObject o = new JsonObject();
            foreach (string c in GlCodes(r)) o[c] = Gl(r.GameUid, r.Year, c);
            return o;
        }

        // HomeController / TaskModel / Department (ASHX), Game.Game_new_m and Web.After_Set_TaskDone (ASMX):
        // the start tasks not yet marked done for the game and year: [{iid, iseq, taskname, taskmenu, defaultdec, taskdesc}].
        object Get_TaskList(Req r)
        {
            HashSet<string> done = new HashSet<string>((ReadExact(r.GameUid, r.Year, "TaskDone") ?? "").Split(','));
            JsonArray rows = new JsonArray();
            foreach (JsonNode t in Rows(StartData["tasks"]))
                if (!done.Contains(Str(t["iid"]))) rows.Add(t.DeepClone());
            return rows;
        }

        // Department.TagTaskdone (ASMX: gameuid, useruid, iyear, iid): the task is done for that year.
        object Set_TaskDone(Req r)
        {
            Append(r.GameUid, r.Year, "TaskDone", r["iid"]);
            return "1";
        }

        // udp.Refresh (ASHX: gameuid, useruid, iyear): the message kept by Set_UdpMessage (generic Set), handed once;
        // then "0" (udp: none).
        object Get_UdpMessage(Req r)
        {
            string m = ReadExact(r.GameUid, r.Year, "UdpMessage");
            Write(r.GameUid, r.Year, "UdpMessage", "0");
            return string.IsNullOrEmpty(m) ? "0" : m;
        }

        // ------------------------------------------------------------ J18 notices

        // User.CreateNewUser (ASMX): a note as "<note name><cydarex1><note text>" (User.SetView splits it);
        // Note.Get_Notes (ASHX): the same with "<mengyue1>" (Note.SetNotes splits it).
        object Get_Notes(Req r)
        {
            JsonNode n = Rows(StartData["notes"]).FirstOrDefault();
            return n == null ? Fail("没有通知") : Str(n["title"]) + (r.Asmx ? "<cydarex1>" : "<mengyue1>") + Str(n["memo"]);
        }

        // Note.Get_NoteList, HomeController (ASHX) -> [{cuid, title, memo}] or "" (Note reads the fields by
        // name, HomeView counts rows; ListItemView reads Get_Note's rows by position: id, title, memo).
        object Get_NoteList(Req r)
        {
            JsonArray rows = new JsonArray();
            foreach (JsonNode n in Rows(StartData["notes"]))
                rows.Add(new JsonObject { ["cuid"] = Str(n["cuid"]), ["title"] = Str(n["title"]), ["memo"] = Str(n["memo"]) });
            return RowsOrEmpty(rows);
        }
        object Get_Note(Req r) { return Get_NoteList(r); }

        // Note.Set_NoteRead (ASHX: key = cuid), ListItemView.ReturnList (ASHX: iid): the game's ReadNote list.
        object Set_ReadNote(Req r)
        {
            string id = r.Key.Length > 0 ? r.Key : r["iid"];
            if (id.Length == 0) return Fail("缺少通知编号");
            if (!(ReadExact(r.GameUid, "", "ReadNote") ?? "").Split(',').Contains(id)) Append(r.GameUid, "", "ReadNote", id);
            return "1";
        }
    }
}
