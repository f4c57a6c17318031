// Stand-in for the game's web server (not rebuilt), written from the game's calls: reports (jobs J32; Report.cs:
// Get_GLChange, Get_BankJournal, Get_DecLog; Get_GLBalance is in Home.cs), the decision log they read (Set_DecLog),
// and lessons (job J33; Lesson.cs: Create_Lesson2, Create_Lesson3).
// Start figures: start.json "report" (glchange = a year's P&L figures: nothing the game sends changes them).
using System;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        // ------------------------------------------------------------ J32 reports

        // Report.Refresh_GLChange (ASHX: gameuid, useruid, iyear, token, key = codes) -> "4101:v,4105:v,..."
        // (SetView_GLChange): the start figure of each code asked, else 0.
        object Get_GLChange(Req r)
        {
            return string.Join(",", GlCodes(r).Select(c => c + ":" + (StartFigure("report", "glchange", c) ?? "0")));
        }

        // Report.Refresh_BankJournal (ASHX: gameuid, useruid, iyear, token) -> rows "text|in|out" joined by ','
        // (SetTable): one row, the cash at the start of the year (GL 1002 kept up to the year before, else the start figure).
        object Get_BankJournal(Req r)
        {
            int y;
            string before = int.TryParse(r.Year, out y) ? (y - 1).ToString() : "0";
            return "期初资金|" + Gl(r.GameUid, before, "1002") + "|0";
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
