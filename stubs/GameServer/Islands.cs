// Stand-in for the game's web server (not rebuilt), written from the game's calls: the island map, rivals
// and island questions (jobs J16-J17). Islands and their questions come from start.json "islands"; a game's
// answers are kept as Answer_<questionuid>, an island all of whose questions it answered right as
// IslandClosed_<cuid> = "1" (per game and year, see Server.Read).
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        JsonArray IslandData() { return Rows(StartData["islands"]); }

        static JsonArray Questions(JsonNode island) { return Rows(island["questions"]); }

        /// <summary>The island named by its cuid, or by one of its questions' uid.</summary>
        JsonNode IslandOf(string uid)
        {
            foreach (JsonNode i in IslandData())
                if (Same(Str(i["cuid"]), uid) || Questions(i).Any(q => Same(Str(q["questionuid"]), uid))) return i;
            return null;
        }

        JsonNode QuestionOf(string questionuid, out JsonNode island)
        {
            foreach (JsonNode i in IslandData())
                foreach (JsonNode q in Questions(i))
                    if (Same(Str(q["questionuid"]), questionuid)) { island = i; return q; }
            island = null;
            return null;
        }

        bool IslandClosed(string gameuid, string year, JsonNode island)
        {
            return Read(gameuid, year, "IslandClosed_" + Str(island["cuid"])) == "1";
        }

        /// <summary>Questions answered right and the sum of the chosen answers' values (answerNvalue).</summary>
        void IslandResult(string gameuid, string year, JsonNode island, out int right, out decimal score)
        {
            right = 0; score = 0;
            foreach (JsonNode q in Questions(island))
            {
                string a = Read(gameuid, year, "Answer_" + Str(q["questionuid"]));
                if (a == null) continue;
                if (a == Str(q["rightnumber"])) right++;
                score += Num(Str(q["answer" + a + "value"]));
            }
        }

        // Islands.Start (ASHX: gameuid, useruid, iyear, key, token), HomeController -> [{cuid, code, name, bclose}]
        // (Islands.ParseIsland keeps the text from the first '[' to the last char but one: data is last).
        object Get_IslandList(Req r)
        {
            JsonArray rows = new JsonArray();
            foreach (JsonNode i in IslandData())
                rows.Add(new JsonObject
                {
                    ["cuid"] = Str(i["cuid"]), ["code"] = Str(i["code"]), ["name"] = Str(i["name"]),
                    ["bclose"] = IslandClosed(r.GameUid, r.Year, i) ? "1" : "0"
                });
            return RowsOrEmpty(rows);
        }

        // Islands.ParseIsland -> Get_Gamers (ASHX): the other games' captured islands as rows
        // [gameuid, cuid, qcuid (the rival's useruid), title (its company)]. Islands.cs:70 keeps
        // JsonData.ToString() of data, so data is that array's JSON text as a string ("" when none).
        object Get_Gamers(Req r)
        {
            JsonArray rows = new JsonArray();
            foreach (GameRec g in Games.Where(g => !Same(g.gameuid, r.GameUid)))
                foreach (JsonNode i in IslandData())
                    if (IslandClosed(g.gameuid, g.iyear.ToString(), i))
                        rows.Add(new JsonArray(g.gameuid, Str(i["cuid"]), g.useruid, g.company));
            return rows.Count > 0 ? rows.ToJsonString(JsonOut) : "";
        }

        // DepartmentModel.Set_AnswerValue (ASHX: key = questionuid, value = 1|2, paperuid, examuid) -> "1" right,
        // "0" wrong; an island whose questions are all answered right is captured by the game.
        object Set_Answer(Req r)
        {
            JsonNode island;
            JsonNode q = QuestionOf(r.Key, out island);
            if (q == null) return Fail("没有这道题：" + r.Key);
            string answer = r["value"].Trim();
            Write(r.GameUid, r.Year, "Answer_" + r.Key, answer);
            int right; decimal score;
            IslandResult(r.GameUid, r.Year, island, out right, out score);
            if (right == Questions(island).Count) Write(r.GameUid, r.Year, "IslandClosed_" + Str(island["cuid"]), "1");
            return answer == Str(q["rightnumber"]) ? "1" : "0";
        }

        // DepartmentModel Get_QuestionValue (ASHX, key = questionuid) -> {questionuid, question, answer1,
        // answer1value, answer2, answer2value, rightnumber, paperuid} ("" when unknown); Web.AfterQuery_new
        // (ASMX) strips the brackets of "[{...}]" and keeps it under the questionuid.
        object Get_Question2(Req r)
        {
            JsonNode island;
            JsonNode q = QuestionOf(r.Key, out island);
            if (q == null) return "";
            JsonObject o = new JsonObject();
            foreach (string f in new[] { "questionuid", "question", "answer1", "answer1value", "answer2", "answer2value", "rightnumber" })
                o[f] = Str(q[f]);
            o["paperuid"] = Str(island["cuid"]);
            return r.Asmx ? (object)new JsonArray(o) : o;
        }

        // DepartmentModel.Get_NewQuestion (ASHX: key = islanduid, index from 1) -> the questionuid at that
        // place of the island, "" when there are no more.
        object Get_QuestionNext(Req r)
        {
            JsonNode island = IslandOf(r.Key);
            int index;
            if (island == null || !int.TryParse(r["index"], out index)) return "";
            JsonArray qs = Questions(island);
            return index >= 1 && index <= qs.Count ? Str(qs[index - 1]["questionuid"]) : "";
        }

        // DepartmentModel Parse_keyvalue (ASHX, key = an island's cuid or one of its questionuids) -> the
        // sum of the values of the answers the game chose there (a number; > 0 marks the island as tried).
        object Get_IslandScore(Req r)
        {
            JsonNode island = IslandOf(r.Key);
            if (island == null) return "0";
            int right; decimal score;
            IslandResult(r.GameUid, r.Year, island, out right, out score);
            return Fmt(score);
        }

        // Same key -> [{type (island), dsca (right answers), value (score), memo (captured or not)}]
        // (the fields Parse_IslandReport reads), "" for an unknown island.
        object Get_IslandReport(Req r)
        {
            JsonNode island = IslandOf(r.Key);
            if (island == null) return "";
            int right; decimal score;
            IslandResult(r.GameUid, r.Year, island, out right, out score);
            return new JsonArray(new JsonObject
            {
                ["type"] = Str(island["name"]),
                ["dsca"] = "答对" + right + "题，共" + Questions(island).Count + "题",
                ["value"] = Fmt(score),
                ["memo"] = IslandClosed(r.GameUid, r.Year, island) ? "已占领" : "未占领"
            });
        }

        // DepartmentModel.downloadisland (ASHX, key = island cuid) -> {islanduid, questionlist: [TQuestion fields]}
        // (Parse_QuestionBatchList; checkedanswer/checkedscole are the game's answer and its value).
        object Get_QuestionBatchList(Req r)
        {
            JsonNode island = IslandOf(r.Key);
            if (island == null) return Fail("没有这个岛屿：" + r.Key);
            string cuid = Str(island["cuid"]);
            JsonArray list = new JsonArray();
            int n = 0;
            foreach (JsonNode q in Questions(island))
            {
                n++;
                string quid = Str(q["questionuid"]);
                string a = Read(r.GameUid, r.Year, "Answer_" + quid) ?? "";
                list.Add(new JsonObject
                {
                    ["islanduid"] = cuid, ["questionuid"] = quid, ["paperuid"] = cuid, ["itemno"] = n.ToString(), ["iseq"] = n.ToString(),
                    ["question"] = Str(q["question"]), ["answer1"] = Str(q["answer1"]), ["answer1value"] = Str(q["answer1value"]),
                    ["answer2"] = Str(q["answer2"]), ["answer2value"] = Str(q["answer2value"]), ["correctanswer"] = Str(q["rightnumber"]),
                    ["checkedanswer"] = a, ["checkedscole"] = a.Length > 0 ? Str(q["answer" + a + "value"]) : "0"
                });
            }
            return new JsonObject { ["islanduid"] = cuid, ["questionlist"] = list };
        }
    }
}
