// Stand-in for the game's web server (not rebuilt), written from the game's calls: reports (jobs J32; Report.cs:
// Get_GLChange, Get_BankJournal, Get_DecLog; Get_GLBalance is in Home.cs), the decision log they read (Set_DecLog),
// the books the decisions and sales keep (Post, Pay), and lessons (job J33; Lesson.cs: Create_Lesson2, Create_Lesson3).
// The books: each GL account's balance is kept as GL_code per game and year (opening balances: start.json "gl"); the
// codes are those the reports ask, read by the sums Report.cs makes of them: 5101 sales (income), 4101 production,
// 5501 selling and 5502 administration costs (P&L sum1 = 5101 - 4101, sum2 less 4105, 5501-5503), 1131 receivable.
using System;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        // ------------------------------------------------------------ J32 reports

        /// <summary>Adds amount to the balance of a GL account for the game and year.</summary>
        void Post(string gameuid, string year, string code, decimal amount)
        {
            Write(gameuid, year, "GL_" + code, Fmt(Num(Gl(gameuid, year, code)) + amount));
        }

        /// <summary>A cash movement (in &gt; 0, out &lt; 0): cash (1002) against the counter account (a loan or income rises with
        /// cash in, an asset or cost with cash out), and a row "text|in|out" in the year's bank journal.</summary>
        void Pay(string gameuid, string year, string text, decimal cash, string counter)
        {
            if (cash == 0) return;
            Post(gameuid, year, "1002", cash);
            Post(gameuid, year, counter, Math.Abs(cash));
            Append(gameuid, year, "BankRows", text.Replace(",", " ").Replace("|", " ") + "|" + Fmt(Math.Max(cash, 0)) + "|" + Fmt(Math.Max(-cash, 0)));
        }

        static string YearBefore(Req r) { int y; return int.TryParse(r.Year, out y) ? (y - 1).ToString() : "0"; }

        // Report.Refresh_GLChange (ASHX: gameuid, useruid, iyear, token, key = codes) -> "4101:v,4105:v,..."
        // (SetView_GLChange): what was booked on each code asked in the year (its balance less the year before's).
        object Get_GLChange(Req r)
        {
            return string.Join(",", GlCodes(r).Select(c => c + ":" + Fmt(Num(Gl(r.GameUid, r.Year, c)) - Num(Gl(r.GameUid, YearBefore(r), c)))));
        }

        // Report.Refresh_BankJournal (ASHX: gameuid, useruid, iyear, token) -> rows "text|in|out" joined by ','
        // (SetTable): the cash at the start of the year (GL 1002 kept up to the year before, else the start figure),
        // then one row per cash movement of the year.
        object Get_BankJournal(Req r)
        {
            string rows = ReadExact(r.GameUid, r.Year, "BankRows");
            return "期初资金|" + Gl(r.GameUid, YearBefore(r), "1002") + "|0" + (rows != null ? "," + rows : "");
        }

        // DepartmentModel.Set_DecLog (ASHX: key, value), WebView/Web.LogDec (dec, value): one row more in the
        // year's decision log, "dec|value" (value as a number cell when it is one).
        object Set_DecLog(Req r)
        {
            string dec = (r.Has("dec") ? r["dec"] : r.Key).Replace(",", " ").Replace("|", " ");
            if (dec.Length == 0) return Fail("缺少决策名");
            string v = r["value"].Trim();
            decimal d;
            string row = v.Length == 0 ? dec : TryNum(v, out d) ? dec + "|" + v.Replace(",", "") : dec + " " + v.Replace(",", " ").Replace("|", " ");
            Append(r.GameUid, r.Year, "DecLogRows", row);
            return "1";
        }

        // Report.Refresh_Declog (ASHX: gameuid, useruid, iyear, token) -> the year's rows "dec|value" joined by ',' ("" when none).
        object Get_DecLog(Req r)
        {
            return ReadExact(r.GameUid, r.Year, "DecLogRows") ?? "";
        }

        // ------------------------------------------------------------ J33 lessons

        // Lesson.CreateNewLesson (ASMX: gameuid, useruid, lessonuid, randcode, parameters = "count,level,level"):
        // the lesson is kept under its uid (its code and parameters) -> "1".
        object Create_Lesson2(Req r)
        {
            Guid g;
            if (!Guid.TryParse(r["lessonuid"], out g)) return Fail("课程编号无效");
            if (r["randcode"].Length != 4 || !r["randcode"].All(char.IsDigit)) return Fail("动态码应为4位数字");
            Write("lesson:" + r["lessonuid"], "", "Lesson", r["randcode"] + "|" + r["parameters"] + "|" + r.UserUid);
            return "1";
        }

        // Lesson.CreateNewLessonGame[1-3] (ASMX: gameuid = a new uid, useruid, lessonuid, parameters = five levels):
        // a new game of the user at year 1, its difficulty kept as "LessonParameters" -> "1".
        object Create_Lesson3(Req r)
        {
            if (r.GameUid.Length == 0) return Fail("缺少 gameuid");
            string[] p = r["parameters"].Split(',');
            if (p.Length != 5 || p.Any(x => x.Length == 0 || !x.All(char.IsDigit))) return Fail("难度参数无效：" + r["parameters"]);
            if (FindGame(r.GameUid) == null)
            {
                UserRec u = FindUser(r.UserUid);
                Games.Add(new GameRec
                {
                    gameuid = r.GameUid, useruid = r.UserUid, compuid = "00000000-0000-0000-0000-000000000000", company = "",
                    teamname = u != null ? u.teamname : "", role = u != null ? u.role : "", iyear = 1
                });
            }
            Write(r.GameUid, "", "LessonParameters", r["parameters"]);
            Write(r.GameUid, "", "LessonUid", r["lessonuid"]);
            return "1";
        }
    }
}
