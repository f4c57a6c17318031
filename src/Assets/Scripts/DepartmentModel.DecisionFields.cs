/*
 * Keeps part of the department's state as string properties that store a backing field, mirror
 * most values into DB session storage and then raise a matching change callback, and reads
 * decision settings out of the shared static Decisions table. The table is read two ways: by
 * position i, valid while i is below maxDecision, and by a (group id, decision id) pair through
 * the Get_4P methods, which scan every entry. Each getter swaps a missing value for its own
 * default string. GetMaxValue and its helpers turn those settings plus Bankroll and SpaceNet into
 * the largest slider value for the decision named in the session key lastdecname. GetDecCost
 * instead parses one department's policy JSON from session storage and looks a single decision up
 * by code. Decisions and maxDecision must already be filled before the table getters are called.
 */
using LitJson;
using System;
using UnityEngine;


public partial class DepartmentModel : WebView
{
    /// <summary>
    /// Holds the third device value; the setter normalises the text, persists it under the session
    /// key device3 and then notifies listeners.
    /// </summary>
    public string Device3
    {
        get { return device3; }
        set
        {
            tempvalue = device3;
            if (tempvalue == null)
            {
                tempvalue = "0";
            }
            // Every double-quote character is removed before storing, so a JSON-quoted input such
            // as "\"12\"" is kept and saved as 12.
            device3 = value.Replace("\"", "").Replace("\"", "");
            DB.Set_Session("device3", device3);
            // The callback runs only when a handler is attached, and only after the field and
            // session are written, so a handler that reads Device3 sees the new value.
            if (OnDevice3Change != null)
            {
                OnDevice3Change(Device3);
            }
        }
    }
    /// <summary>
    /// Goodwill is saved twice: under a plain key for the current value and under a key carrying
    /// the year from DB.GateYear(), so each year's figure stays in the session separately.
    /// </summary>
    public string Goodwill
    {
        get { return goodwill; }
        set
        {
            tempvalue = goodwill;
            if (tempvalue == null)
            {
                tempvalue = "0";
            }
            goodwill = value;
            DB.Set_Session("goodwill", goodwill);
            // With a GateYear of 3, for example, the value is stored under goodwill@3 as well as
            // goodwill.
            DB.Set_Session("goodwill@" + DB.GateYear(), goodwill);
            if (OnGoodwillChange != null)
            {
                OnGoodwillChange(Goodwill);
            }
        }
    }
    /// <summary>
    /// Same pattern as Goodwill: a current-value session key plus a year-suffixed key, followed by
    /// the change callback with the stored value.
    /// </summary>
    public string Competitive
    {
        get { return competitive; }
        set
        {
            tempvalue = competitive;
            if (tempvalue == null)
            {
                tempvalue = "0";
            }
            competitive = value;
            DB.Set_Session("competitive", Competitive);
            DB.Set_Session("competitive@" + DB.GateYear(), Competitive);
            if (OnCompetitiveChange != null)
            {
                OnCompetitiveChange(Competitive);
            }
        }
    }
    /// <summary>
    /// Stores the island value, persists it under the session key island and then raises
    /// OnIslandChange.
    /// </summary>
    public string Island
    {
        get { return island; }
        set
        {
            island = value;
            DB.Set_Session("island", island);
            if (OnIslandChange != null)
            {
                OnIslandChange(Island);
            }
        }
    }
    /// <summary>
    /// Question status is kept only in memory: nothing is written to the session, so it does not
    /// survive beyond this object; the callback still fires.
    /// </summary>
    public string QuestionStatus
    {
        get { return questionstatus; }
        set
        {
            questionstatus = value;
            if (OnQuestionStatusChange != null)
            {
                OnQuestionStatusChange(QuestionStatus);
            }
        }
    }
    /// <summary>
    /// The question uid is written under two session keys, questionuid and thisquestionuid, with
    /// the same value, before listeners are told.
    /// </summary>
    public string QuestionUid
    {
        get { return questionuid; }
        set
        {
            questionuid = value;
            DB.Set_Session("questionuid", questionuid);
            DB.Set_Session("thisquestionuid", questionuid);
            if (OnQuestionUidChange != null)
            {
                OnQuestionUidChange(QuestionUid);
            }
        }
    }
    /// <summary>
    /// Stores the question text, persists it under the session key question, then raises
    /// OnQuestionChange.
    /// </summary>
    public string Question
    {
        get { return question; }
        set
        {
            question = value;
            DB.Set_Session("question", question);
            if (OnQuestionChange != null)
            {
                OnQuestionChange(Question);
            }
        }
    }
    /// <summary>
    /// Answer1 and Answer2 are memory-only like QuestionStatus: the setter stores the field and
    /// raises its callback without touching the session.
    /// </summary>
    public string Answer1
    {
        get { return answer1; }
        set
        {
            answer1 = value;
            if (OnAnswer1Change != null)
            {
                OnAnswer1Change(Answer1);
            }
        }
    }
    public string Answer2
    {
        get { return answer2; }
        set
        {
            answer2 = value;
            if (OnAnswer2Change != null)
            {
                OnAnswer2Change(Answer2);
            }
        }
    }
    /// <summary>
    /// The getter passes the field through isnull with "0" as the fallback, and the callback is
    /// handed this getter result rather than the raw field.
    /// </summary>
    public string IslandScore
    {
        get { return isnull(islandscore, "0"); }
        set
        {

            islandscore = value;
            // Logs the new score through Unity's print before notifying listeners.
            print("islandscore==" + islandscore);
            if (OnIslandScoreChange != null)
            {
                OnIslandScoreChange(IslandScore);
            }

        }
    }
    /// <summary>
    /// Stores the report, logs it, persists it under the session key islandreport and then raises
    /// OnIslandReportChange.
    /// </summary>
    public string IslandReport
    {
        get { return islandreport; }
        set
        {
            islandreport = value;
            print("islandreport==" + islandreport);
            DB.Set_Session("islandreport", islandreport);
            if (OnIslandReportChange != null)
            {
                OnIslandReportChange(IslandReport);
            }
        }
    }
    /// <summary>
    /// The examinee queue is held in memory only; assigning it just stores the field and raises
    /// OnExamineeQueueChange.
    /// </summary>
    public string ExamineeQueue
    {
        get { return examineequeue; }
        set
        {
            examineequeue = value;

            if (OnExamineeQueueChange != null)
            {
                OnExamineeQueueChange(ExamineeQueue);
            }
        }
    }
    /// <summary>
    /// Command is memory-only as well; each assignment raises OnCommandChange, even when the new
    /// value equals the old one.
    /// </summary>
    public string Command
    {
        get
        {
            return command;
        }
        set
        {
            tempvalue = command;
            if (tempvalue == null)
            {
                tempvalue = "0";
            }
            command = value;
            if (OnCommandChange != null)
            {
                OnCommandChange(Command);
            }
        }
    }
    /// <summary>
    /// Turns a JSON array of flat objects into a jagged array of value strings by text splitting,
    /// not by a JSON parser. Trace for [{"a":"1","b":"2"},{"a":"3","b":"4"}]: the leading '[' is
    /// dropped, splitting on '}' gives three pieces so there are 2 rows, the first object has 2
    /// fields so there are 2 columns, and the result is [["1","2"],["3","4"]]. Keys are discarded
    /// and values come back in field order.
    /// </summary>
    public static string[][] Json2Array2(string jsStr)
    {
        int stringCount = 0;
        // Input of two characters or fewer, such as "[]", leaves stringCount at 0, so an empty
        // outer array is returned.
        if (jsStr.Length > 2)
        {
            // Only the first character is removed; the trailing ']' stays and becomes the last
            // piece after splitting on '}', which is why one is subtracted from the piece count.
            jsStr = jsStr.Substring(1, jsStr.Length - 1);
            stringCount = (jsStr.Split(new Char[] { '}' }).Length - 1); //大题项
        }

        // Takes the first object up to just before its closing brace; with no '}' at all, Math.Max
        // keeps the length at 0 instead of going negative.
        string firstItem = jsStr.Substring(0, Math.Max(jsStr.IndexOf("}") - 1, 0));
        // The column count comes from the first object alone, so every row is read with that many
        // fields; fields are found by commas, so values must not contain ',' or '}'.
        int ColsCount = firstItem.Split(new Char[] { ',' }).Length;  //每个小题项数量
        string[][] strArray = new string[stringCount][];
        for (int i = 0; i < stringCount; i++)
        {
            string sTemp = "";
            // The whole string is split again for each row; piece i is row i.
            sTemp = jsStr.Split(new Char[] { '}' })[i];

            // Drops the first character of the piece: the '{' for row 0, the separating ',' for
            // later rows, whose '{' is then removed by the Replace calls below.
            sTemp = sTemp.Substring(1, sTemp.Length - 1);
            sTemp = sTemp.Replace("[", "").Replace("]", "").Replace("{", "").Replace("}", "");
            strArray[i] = new string[ColsCount];
            Array.Resize(ref strArray[i], ColsCount);
            for (int j = 0; j < ColsCount; j++)
            {
                strArray[i][j] = sTemp.Split(new Char[] { ',' })[j];
                // Keeps everything after the first colon, so a field "a":"x:y" yields x:y once
                // quotes are removed.
                strArray[i][j] = strArray[i][j].Substring(strArray[i][j].IndexOf(":") + 1);
                strArray[i][j] = strArray[i][j].Replace("\"", "");
            }
        }
        return strArray;
    }
    /// <summary>
    /// Same parsing as Json2Array2, but the result is a rectangular string[rows, columns] array;
    /// the column count is again fixed by the first object.
    /// </summary>
    public static string[,] Json2Array2_new(string jsStr)
    {
        int stringCount = 0;
        if (jsStr.Length > 2)
        {
            jsStr = jsStr.Substring(1, jsStr.Length - 1);
            stringCount = (jsStr.Split(new Char[] { '}' }).Length - 1); //大题项
        }

        string firstItem = jsStr.Substring(0, Math.Max(jsStr.IndexOf("}") - 1, 0));
        int ColsCount = firstItem.Split(new Char[] { ',' }).Length;  //每个小题项数量

        string[,] twoArray = new string[stringCount, ColsCount];
        for (int i = 0; i < stringCount; i++)
        {
            string sTemp = "";
            sTemp = jsStr.Split(new Char[] { '}' })[i];

            sTemp = sTemp.Substring(1, sTemp.Length - 1);
            sTemp = sTemp.Replace("[", "").Replace("]", "").Replace("{", "").Replace("}", "");
            for (int j = 0; j < ColsCount; j++)
            {
                twoArray[i, j] = sTemp.Split(new Char[] { ',' })[j];
                twoArray[i, j] = twoArray[i, j].Substring(twoArray[i, j].IndexOf(":") + 1);
                twoArray[i, j] = twoArray[i, j].Replace("\"", "");
            }
        }
        return twoArray;
    }
    /// <summary>
    /// Returns the static version string, replacing a null with "0" in the field itself so later
    /// reads see "0" too.
    /// </summary>
    public static string Version()
    {
        if (version == null)
        {
            version = "0";
        }
        return version;
    }
    /// <summary>
    /// Returns the static department name, storing "" back into the field when it was null.
    /// </summary>
    public static string Deptname()
    {
        if (deptname == null)
        {
            deptname = "";
        }
        return deptname;
    }
    /// <summary>
    /// Returns the static duty text, storing "" back into the field when it was null.
    /// </summary>
    public static string Duty()
    {
        if (duty == null)
        {
            duty = "";
        }
        return duty;
    }
    /// <summary>
    /// Returns the number of decisions in the table as a string; every index-based getter below
    /// treats it as the upper bound.
    /// </summary>
    public static string MaxDecision()
    {
        return (Convert.ToString(maxDecision));
    }
    /// <summary>
    /// Returns the limit text of the decision at position i, or "" when the entry has no limit or i
    /// is not below maxDecision.
    /// </summary>
    public static string GetLimit(int i)
    {

        if (i < maxDecision)
        {
            if (Decisions[i].limit == null)
            {
                return "";
            }
            else
            {
                return Decisions[i].limit;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "";
        }
    }
    /// <summary>
    /// Instance version of GetLimit with the same lookup and fallbacks; GetMaxValue_CostLimit calls
    /// this one.
    /// </summary>
    public string GetLimit_new(int i)
    {

        if (i < maxDecision)
        {
            if (Decisions[i].limit == null)
            {
                return "";
            }
            else
            {
                return Decisions[i].limit;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "";
        }
    }
    /// <summary>
    /// Scans every entry and keeps the limit of the one whose groupid and id text equal the two
    /// numbers; there is no break, so if several entries match, the last one wins. No match returns
    /// "", while a match whose limit is null returns null.
    /// </summary>
    public static string Get_4PLimit(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].limit;
                }
        }
        return value;
    }
    /// <summary>
    /// Returns the first condition limit of entry i, turning both an out-of-range index and a null
    /// field into "".
    /// </summary>
    public static string Getlimit1(int i)
    {
        string value = "";
        if (i < maxDecision)
        {
            value = Decisions[i].conditions_limit1;

        }
        else
        {
            value = "";
        }
        if (value == null)
        {
            value = "";
        }
        if (value.Equals(""))
        {
            value = "";
        }
        return value;
    }
    /// <summary>
    /// Instance version of Getlimit1 with identical results.
    /// </summary>
    public string Getlimit1_new(int i)
    {
        string value = "";
        if (i < maxDecision)
        {
            value = Decisions[i].conditions_limit1;

        }
        else
        {
            value = "";
        }
        if (value == null)
        {
            value = "";
        }
        if (value.Equals(""))
        {
            value = "";
        }
        return value;
    }
    /// <summary>
    /// Pair lookup of the first condition limit; both "no match" and a null field end as "".
    /// </summary>
    public static string Get_4Plimit1(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].conditions_limit1;
                }
        }
        if (value == null)
        {
            value = "";
        }

        return value;
    }
    /// <summary>
    /// Returns the second condition limit of entry i, or "" when missing or out of range.
    /// </summary>
    public static string Getlimit2(int i)
    {
        string value = "";
        if (i < maxDecision)
        {
            value = Decisions[i].conditions_limit2;

        }
        else
        {
            value = "";
        }
        if (value == null)
        {
            value = "";
        }
        if (value.Equals(""))
        {
            value = "";
        }
        return value;
    }
    /// <summary>
    /// Pair lookup of the second condition limit; last match wins and null becomes "".
    /// </summary>
    public static string Get_4Plimit2(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].conditions_limit2;
                }
        }
        if (value == null)
        {
            value = "";
        }

        return value;
    }
    /// <summary>
    /// Returns the third condition limit of entry i, or "" when missing or out of range.
    /// </summary>
    public static string Getlimit3(int i)
    {
        string value = "";
        if (i < maxDecision)
        {
            value = Decisions[i].conditions_limit3;

        }
        else
        {
            value = "";
        }
        if (value == null)
        {
            value = "";
        }
        if (value.Equals(""))
        {
            value = "";
        }
        return value;
    }
    /// <summary>
    /// Pair lookup of the third condition limit; last match wins and null becomes "".
    /// </summary>
    public static string Get_4Plimit3(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].conditions_limit3;
                }
        }
        if (value == null)
        {
            value = "";
        }

        return value;
    }
    /// <summary>
    /// The GetPerlimit_* getters share one shape: the named per-limit field of entry i, with "" for
    /// null or for i not below maxDecision.
    /// </summary>
    public static string GetPerlimit_money(int i)
    {
        string value = "";
        if (i < maxDecision)
        {
            value = Decisions[i].perlimit_money;
        }
        else
        {
            value = "";
        }
        if (value == null)
        {
            value = "";
        }
        if (value.Equals(""))
        {
            value = "";
        }
        return value;
    }
    /// <summary>
    /// Pair lookup of perlimit_money; unmatched or null gives "".
    /// </summary>
    public static string Get_4PPerlimit_money(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].perlimit_money;
                }
        }
        if (value == null)
        {
            value = "";
        }

        return value;
    }
    /// <summary>
    /// Returns perlimit_plant of entry i, or "" when missing or out of range.
    /// </summary>
    public static string GetPerlimit_plant(int i)
    {
        string value = "";
        if (i < maxDecision)
        {
            value = Decisions[i].perlimit_plant;
        }
        else
        {
            value = "";
        }
        if (value == null)
        {
            value = "";
        }
        if (value.Equals(""))
        {
            value = "";
        }
        return value;
    }
    /// <summary>
    /// Pair lookup of perlimit_plant; unmatched or null gives "".
    /// </summary>
    public static string Get_4PPerlimit_plant(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].perlimit_plant;
                }
        }
        if (value == null)
        {
            value = "";
        }

        return value;
    }
    /// <summary>
    /// Returns perlimit_device of entry i, or "" when missing or out of range.
    /// </summary>
    public static string GetPerlimit_device(int i)
    {
        string value = "";
        if (i < maxDecision)
        {
            value = Decisions[i].perlimit_device;
        }
        else
        {
            value = "";
        }
        if (value == null)
        {
            value = "";
        }
        if (value.Equals(""))
        {
            value = "";
        }
        return value;
    }
    /// <summary>
    /// Pair lookup of perlimit_device; unmatched or null gives "".
    /// </summary>
    public static string Get_4PPerlimit_device(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].perlimit_device;
                }
        }
        if (value == null)
        {
            value = "";
        }

        return value;
    }
    /// <summary>
    /// Returns perlimit_raw of entry i, or "" when missing or out of range.
    /// </summary>
    public static string GetPerlimit_raw(int i)
    {
        string value = "";
        if (i < maxDecision)
        {
            value = Decisions[i].perlimit_raw;
        }
        else
        {
            value = "";
        }
        if (value == null)
        {
            value = "";
        }
        if (value.Equals(""))
        {
            value = "";
        }
        return value;
    }
    /// <summary>
    /// Pair lookup of perlimit_raw; unmatched or null gives "".
    /// </summary>
    public static string Get_4PPerlimit_raw(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].perlimit_raw;
                }
        }
        if (value == null)
        {
            value = "";
        }
        if (value.Equals(""))
        {
            value = "";
        }
        return value;
    }
    /// <summary>
    /// Returns perlimit_shop of entry i, or "" when missing or out of range.
    /// </summary>
    public static string GetPerlimit_shop(int i)
    {
        string value = "";
        if (i < maxDecision)
        {
            value = Decisions[i].perlimit_shop;
        }
        else
        {
            value = "";
        }
        if (value == null)
        {
            value = "";
        }
        if (value.Equals(""))
        {
            value = "";
        }
        return value;
    }
    /// <summary>
    /// Pair lookup of perlimit_shop; unmatched or null gives "".
    /// </summary>
    public static string Get_4PPerlimit_shop(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].perlimit_shop;
                }
        }
        if (value == null)
        {
            value = "";
        }

        return value;
    }
    /// <summary>
    /// Returns the slider step of entry i; a missing step defaults to "1", while an index not below
    /// maxDecision gives "".
    /// </summary>
    public static string GetStep(int i)
    {

        if (i < maxDecision)
        {
            if (Decisions[i].step == null)
            {
                return "1";
            }
            else
            {
                return Decisions[i].step;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "";
        }
    }
    /// <summary>
    /// Instance step getter that also returns "" for a negative index before touching the table;
    /// GetMaxValue_CostLimit relies on it.
    /// </summary>
    public string GetStep_new(int i)
    {
        if (i < 0)
            return "";

        if (i < maxDecision)
        {
            if (Decisions[i].step == null)
            {
                return "1";
            }
            else
            {
                return Decisions[i].step;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "";
        }
    }
    /// <summary>
    /// Static twin of GetStep_new with the same negative-index guard.
    /// </summary>
    public static string GetStep_new2(int i)
    {
        if (i < 0)
            return "";

        if (i < maxDecision)
        {
            if (Decisions[i].step == null)
            {
                return "1";
            }
            else
            {
                return Decisions[i].step;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "";
        }
    }
    /// <summary>
    /// Pair lookup of the step; unlike GetStep there is no "1" default, so no match gives "" and a
    /// null step gives null.
    /// </summary>
    public static string Get_4PStep(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].step;
                }
        }
        return value;
    }
    /// <summary>
    /// Returns the duty text of entry i, or "" when missing or out of range.
    /// </summary>
    public static string GetDuty(int i)
    {

        if (i < maxDecision)
        {
            if (Decisions[i].duty == null)
            {
                return "";
            }
            else
            {
                return Decisions[i].duty;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "";
        }
    }
    /// <summary>
    /// Pair lookup of duty; no match gives "", a null duty gives null.
    /// </summary>
    public static string Get_4PDuty(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].duty;
                }
        }
        return value;
    }
    /// <summary>
    /// Returns the group id of entry i, mapping null or "" to "0"; an index not below maxDecision
    /// returns "1" instead.
    /// </summary>
    public static string GetGroupid(int i)
    {
        if (i < maxDecision)
        {
            string value = Decisions[i].groupid;
            if (value == null)
            {
                value = "";
            }
            if (value.Equals(""))
            {
                value = "0";
            }
            return value;
        }
        else
        {
            return "1";
        }
    }
    /// <summary>
    /// Same as GetGroupid but reads the array it is given and bounds i by that array's length
    /// instead of maxDecision.
    /// </summary>
    public static string GetGroupid_new(Decision[] dec, int i)
    {
        if (i < dec.Length)
        {
            string value = dec[i].groupid;
            if (value == null)
            {
                value = "";
            }
            if (value.Equals(""))
            {
                value = "0";
            }
            return value;
        }
        else
        {
            return "1";
        }
    }
    /// <summary>
    /// Finds the group of the decision whose code matches Deccode ignoring case via ToUpper; the
    /// last match wins and no match returns "1".
    /// </summary>
    public static string Get_4PGroupid(string Deccode)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].code.ToUpper().Equals(Deccode.ToUpper()))
            {
                value = Decisions[i].groupid;
            }
        }
        if (value.Equals(""))
        {
            value = "1";
        }
        return value;
    }
    /// <summary>
    /// Returns the max of entry i with null or "" mapped to "0"; out of range gives "1". A "0" here
    /// is read as "no cap" by GetMaxValue_CostLimit.
    /// </summary>
    public static string GetMax(int i)
    {
        if (i < maxDecision)
        {
            string value = Decisions[i].max;
            if (value == null)
            {
                value = "";
            }
            if (value.Equals(""))
            {
                value = "0";
            }
            return value;
        }
        else
        {
            return "1";
        }
    }
    /// <summary>
    /// Instance variant of GetMax that also returns "" for a negative index.
    /// </summary>
    public string GetMax_new(int i)
    {
        if (i < 0)
            return "";

        if (i < maxDecision)
        {
            string value = Decisions[i].max;
            if (value == null)
            {
                value = "";
            }
            if (value.Equals(""))
            {
                value = "0";
            }
            return value;
        }
        else
        {
            return "1";
        }
    }
    /// <summary>
    /// The space limit is SpaceNet converted by DB.StrToInt, so it is the same for every decision
    /// index.
    /// </summary>
    public int GetMaxValue_SpaceLimit(int index)
    {
        return DB.StrToInt(SpaceNet);
    }
    /// <summary>
    /// Computes how many units of a decision the bankroll can pay for, capped by the decision's
    /// max. Example: Bankroll parsing to 1000, price 50 and step 2 give a unit cost of 100 and
    /// floor(1000 / 100) = 10; a max of "8" then lowers it to 8, while a max of "0" leaves 10.
    /// </summary>
    public int GetMaxValue_CostLimit(int index)
    {
        //部门账本金额
        float moneyBalance = 0.0f;
        // The caller's index counts decisions from 1, while the table is 0-based; callers return
        // early on index 0, so id is never negative here.
        int id = index - 1;
        // The bankroll is only used when the decision has no limit text; with any limit the
        // balance stays 0 and the result is 0.
        if (GetLimit_new(id).Length == 0)
        {
            moneyBalance = float.Parse(DB.StrToMoney(Bankroll));
        }

        // A negative balance is clamped to 0 so the division below cannot produce a negative
        // slider maximum.
        if (moneyBalance < 0)
        {
            moneyBalance = 0;
        }
        //根据决策索引（数值需要减去1）取决策价格
        float decCost = 0.0f;
        int SliderMaxValue = 0;
        // Null or blank cost text is treated as "0" so float.Parse gets a number.
        string priceText = GetDecisionCost_new(id);
        if (priceText == null)
        {
            priceText = "";
        }
        if (priceText.Trim().Length == 0)
        {
            priceText = "0";
        }

        //step增加的步阶值
        string step = GetStep_new(id);
        // A missing step counts as "1", so one unit costs exactly the price.
        if (step == null)
        {
            step = "";
        }
        if (step.Equals(""))
        {
            step = "1";
        }
        // A unit cost of 0 returns 0 rather than dividing by zero, so a free decision gets a
        // slider maximum of 0.
        decCost = float.Parse(priceText) * float.Parse(step);
        if (decCost == 0.0f)
            SliderMaxValue = 0;
        else
            SliderMaxValue = Mathf.FloorToInt(moneyBalance / decCost);

        // "0" from GetMax_new means no cap; any other value is parsed as an integer and acts as an
        // upper bound.
        string max = GetMax_new(id);
        if (!max.Equals("0"))
        {
            if (SliderMaxValue > int.Parse(max))
            {
                SliderMaxValue = int.Parse(max);
            }
        }

        return SliderMaxValue;
    }
    /// <summary>
    /// Entry point for the slider maximum of the current decision; it chooses between the device
    /// rule and the default rule.
    /// </summary>
    public int GetMaxValue(string decname)
    {
        print(decname + " 触发maxvalue");
        string lastname = DB.Get_Session("lastdecname");
        // The argument is only logged; the decision actually used is the one stored in the session
        // under lastdecname.
        decname = lastname;
        int decindex = DB.StrToInt(Util.Get_DeptDecIndex(decname));

        print("index=" + decindex);
        // DB.StrToInt of the looked-up index giving 0 is treated as "no such decision", and the
        // slider maximum is 0.
        if (decindex == 0)
        {
            return 0;
        }

        // Names containing "device" (any case) also get the space limit; names containing "plant"
        // go the same default way as all others.
        if (decname.ToLower().IndexOf("device") >= 0)
        {
            return GetMaxValue_Device(decname);
        }

        if (decname.ToLower().IndexOf("plant") >= 0)
        {
            return GetMaxValue_Default(decname);
        }

        return GetMaxValue_Default(decname);
    }
    /// <summary>
    /// Default rule: the slider maximum is just the cost limit of the decision named by
    /// lastdecname.
    /// </summary>
    public int GetMaxValue_Default(string decname)
    {
        print(decname + " 触发max");
        string lastname = DB.Get_Session("lastdecname");
        decname = lastname;
        int decindex = DB.StrToInt(Util.Get_DeptDecIndex(decname));

        print("index=" + decindex);
        if (decindex == 0)
        {
            return 0;
        }


        int SliderMaxValue = GetMaxValue_CostLimit(decindex);
        print("价格限制:" + SliderMaxValue.ToString());
        print("滑动条最大的限制：" + SliderMaxValue.ToString());

        return SliderMaxValue;
    }
    /// <summary>
    /// Device rule: the slider maximum is the smaller of the cost limit and the space limit, e.g.
    /// cost 10 and space 6 give 6.
    /// </summary>
    public int GetMaxValue_Device(string decname)
    {
        print(decname + " 触发maxdevice");
        string lastname = DB.Get_Session("lastdecname");
        decname = lastname;
        int decindex = DB.StrToInt(Util.Get_DeptDecIndex(decname));

        print("index=" + decindex);
        if (decindex == 0)
        {
            return 0;
        }
        // Checks the device name again itself, so calling it directly for a non-device decision
        // returns 0.
        if (decname.ToLower().IndexOf("device") < 0)
        {
            return 0;
        }


        int SliderMaxValue_cost = 0;
        int SliderMaxValue_space = 0;
        SliderMaxValue_cost = GetMaxValue_CostLimit(decindex);
        SliderMaxValue_space = GetMaxValue_SpaceLimit(decindex);
        print("价格限制:" + SliderMaxValue_cost.ToString());
        print("空间限制:" + SliderMaxValue_space.ToString());
        print("滑动条最大的限制：" + DB.MinInt(SliderMaxValue_cost, SliderMaxValue_space).ToString());

        return DB.MinInt(SliderMaxValue_cost, SliderMaxValue_space);
    }
    /// <summary>
    /// Pair lookup of max; an unmatched, null or empty value becomes "1".
    /// </summary>
    public static string Get_4PMax(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].max;
                }
        }
        if (value == null || value.Equals(""))
        {
            value = "1";
        }
        return value;
    }
    /// <summary>
    /// Returns the time of entry i, defaulting to "5" when it is null; out of range gives "".
    /// </summary>
    public static string GetDecisionTime(int i)
    {
        if (i < maxDecision)
        {
            if (Decisions[i].time == null)
            {
                return "5";
            }
            else
            {
                return Decisions[i].time;
            }
        }
        else
        {
            //报警日志部门决策没有名称意味着决策条目不全，决策表中没有取到相应的决策项
            return "";
        }
    }
    /// <summary>
    /// Same as GetDecisionTime over a caller-supplied array, bounded by its length.
    /// </summary>
    public static string GetDecisionTime_new(Decision[] dec, int i)
    {
        if (i < dec.Length)
        {
            if (dec[i].time == null)
            {
                return "5";
            }
            else
            {
                return dec[i].time;
            }
        }
        else
        {
            //报警日志部门决策没有名称意味着决策条目不全，决策表中没有取到相应的决策项
            return "";
        }
    }
    /// <summary>
    /// Pair lookup of time without the "5" default: no match gives "", null gives null.
    /// </summary>
    public static string Get_4PDecisionTime(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].time;
                }
        }
        return value;
    }
    /// <summary>
    /// Returns the rate of entry i as a whole percentage, "100" when the rate is null and "" when
    /// out of range.
    /// </summary>
    public static string GetDecisionRate(int i)
    {
        if (i < maxDecision)
        {
            if (Decisions[i].rate == null)
            {
                return "100";
            }
            else
            {
                // The stored fraction is multiplied by 100 and converted to int, which rounds to
                // the nearest integer with halves going to the even one: "0.15" becomes "15",
                // "0.125" becomes "12".
                return Convert.ToString(Convert.ToInt32(Convert.ToDecimal(Decisions[i].rate) * 100));
            }
        }
        else
        {
            //报警日志部门决策没有名称意味着决策条目不全，决策表中没有取到相应的决策项
            return "";
        }
    }
    /// <summary>
    /// Percentage rate over a caller-supplied array, with the same null and range defaults as
    /// GetDecisionRate.
    /// </summary>
    public static string GetDecisionRate_new(Decision[] dec, int i)
    {
        if (i < dec.Length)
        {
            if (dec[i].rate == null)
            {
                return "100";
            }
            else
            {
                return Convert.ToString(Convert.ToInt32(Convert.ToDecimal(dec[i].rate) * 100));
            }
        }
        else
        {
            //报警日志部门决策没有名称意味着决策条目不全，决策表中没有取到相应的决策项
            return "";
        }
    }
    /// <summary>
    /// Pair lookup of the rate as a percentage; it starts at "100", so no match returns "100".
    /// </summary>
    public static string Get_4PDecisionRate(int tabindex, int decindex)
    {
        string value = "100";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Convert.ToString(Convert.ToInt32(Convert.ToDecimal(Decisions[i].rate) * 100));
                }
        }
        return value;
    }
    /// <summary>
    /// Returns the description of entry i, or "" when missing or out of range.
    /// </summary>
    public static string GetDecisionDesc(int i)
    {
        if (i < maxDecision)
        {
            if (Decisions[i].desc == null)
            {
                return "";
            }
            else
            {
                return Decisions[i].desc;
            }
        }
        else
        {
            //报警日志部门决策没有名称意味着决策条目不全，决策表中没有取到相应的决策项
            return "";
        }
    }
    /// <summary>
    /// Description getter over a caller-supplied array, bounded by its length.
    /// </summary>
    public static string GetDecisionDesc_new(Decision[] dec, int i)
    {
        if (i < dec.Length)
        {
            if (dec[i].desc == null)
            {
                return "";
            }
            else
            {
                return dec[i].desc;
            }
        }
        else
        {
            //报警日志部门决策没有名称意味着决策条目不全，决策表中没有取到相应的决策项
            return "";
        }
    }
    /// <summary>
    /// Pair lookup of the description; no match gives "", null gives null.
    /// </summary>
    public static string Get_4PDecisionDesc(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].desc;
                }
        }
        return value;
    }
    /// <summary>
    /// Returns the parameters text of entry i, or "" when missing or out of range.
    /// </summary>
    public static string GetDecisionParameters(int i)
    {
        if (i < maxDecision)
        {
            if (Decisions[i].parameters == null)
            {
                return "";
            }
            else
            {
                return Decisions[i].parameters;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "";
        }
    }
    /// <summary>
    /// Pair lookup of parameters; no match gives "", null gives null.
    /// </summary>
    public static string Get_4PDecisionParameters(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].parameters;
                }
        }
        return value;
    }
    /// <summary>
    /// Returns the competitive power of entry i, using "0" both for null and for an index out of
    /// range.
    /// </summary>
    public static string GetDecisionCompetitivePower(int i)
    {
        if (i < maxDecision)
        {
            if (Decisions[i].competitivepower == null)
            {
                return "0";
            }
            else
            {
                return Decisions[i].competitivepower;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "0";
        }
    }
    /// <summary>
    /// Competitive power over a caller-supplied array, bounded by its length, defaulting to "0".
    /// </summary>
    public static string GetDecisionCompetitivePower_new(Decision[] dec, int i)
    {
        if (i < dec.Length)
        {
            if (dec[i].competitivepower == null)
            {
                return "0";
            }
            else
            {
                return dec[i].competitivepower;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "0";
        }
    }
    /// <summary>
    /// Pair lookup of competitive power; unlike the indexed getter, no match gives "" rather than
    /// "0".
    /// </summary>
    public static string Get_4PDecisionCompetitivePower(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].competitivepower;
                }
        }
        return value;
    }
    /// <summary>
    /// Returns the experience value of entry i, or "0" when missing or out of range.
    /// </summary>
    public static string GetDecisionExperience(int i)
    {
        if (i < maxDecision)
        {
            if (Decisions[i].experience == null)
            {
                return "0";
            }
            else
            {
                return Decisions[i].experience;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "0";
        }
    }
    /// <summary>
    /// Pair lookup of experience; no match gives "", null gives null.
    /// </summary>
    public static string Get_4PDecisionExperience(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].experience;
                }
        }
        return value;
    }
    /// <summary>
    /// Returns the opportunity value of entry i, or "0" when missing or out of range.
    /// </summary>
    public static string GetDecisionOpportunity(int i)
    {
        if (i < maxDecision)
        {
            if (Decisions[i].opportunity == null)
            {
                return "0";
            }
            else
            {
                return Decisions[i].opportunity;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "0";
        }
    }
    /// <summary>
    /// Opportunity over a caller-supplied array, bounded by its length, defaulting to "0".
    /// </summary>
    public static string GetDecisionOpportunity_new(Decision[] dec, int i)
    {
        if (i < dec.Length)
        {
            if (dec[i].opportunity == null)
            {
                return "0";
            }
            else
            {
                return dec[i].opportunity;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "0";
        }
    }
    /// <summary>
    /// Pair lookup of opportunity; no match gives "", null gives null.
    /// </summary>
    public static string Get_4PDecisionOpportunity(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].opportunity;
                }
        }
        return value;
    }
    /// <summary>
    /// Returns the goodwill value of entry i, or "0" when missing or out of range.
    /// </summary>
    public static string GetDecisionGoodwill(int i)
    {
        if (i < maxDecision)
        {
            if (Decisions[i].goodwill == null)
            {
                return "0";
            }
            else
            {
                return Decisions[i].goodwill;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "0";
        }
    }
    /// <summary>
    /// Goodwill over a caller-supplied array, bounded by its length, defaulting to "0".
    /// </summary>
    public static string GetDecisionGoodwill_new(Decision[] dec, int i)
    {
        if (i < dec.Length)
        {
            if (dec[i].goodwill == null)
            {
                return "0";
            }
            else
            {
                return dec[i].goodwill;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "0";
        }
    }
    /// <summary>
    /// Pair lookup of goodwill; no match gives "", null gives null.
    /// </summary>
    public static string Get_4PDecisionGoodwill(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].goodwill;
                }
        }
        return value;
    }
    /// <summary>
    /// Prefers cost, falls back to price when cost is null, and returns "0" when both are null or i
    /// is out of range.
    /// </summary>
    public static string GetDecisionCostPrice(int i)
    {
        if (i < maxDecision)
        {
            if (Decisions[i].cost == null)
            {
                if (Decisions[i].price == null)
                {
                    return "0";
                }
                else
                {
                    return Decisions[i].price;
                }
            }
            else
            {
                return Decisions[i].cost;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "0";
        }
    }
    /// <summary>
    /// Instance variant of GetDecisionCostPrice with the same cost-then-price order.
    /// </summary>
    public string GetDecisionCostPrice_new(int i)
    {
        if (i < maxDecision)
        {
            if (Decisions[i].cost == null)
            {
                if (Decisions[i].price == null)
                {
                    return "0";
                }
                else
                {
                    return Decisions[i].price;
                }
            }
            else
            {
                return Decisions[i].cost;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "0";
        }
    }
    /// <summary>
    /// Pair lookup using the same cost-then-price fallback; only an unmatched pair gives "".
    /// </summary>
    public static string Get_4PDecisionCostPrice(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    if (Decisions[i].cost == null)
                    {
                        if (Decisions[i].price == null)
                        {
                            value = "0";
                        }
                        else
                        {
                            value = Decisions[i].price;
                        }
                    }
                    else
                    {
                        value = Decisions[i].cost;
                    }
                }
        }
        return value;
    }
    /// <summary>
    /// Returns the max of entry i with "100" for a null value or an out-of-range index; GetMax, by
    /// contrast, uses "0" and "1".
    /// </summary>
    public static string GetDecisionMax(int i)
    {
        if (i < maxDecision)
        {
            if (Decisions[i].max == null)
            {
                return "100";
            }
            else
            {
                return Decisions[i].max;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "100";
        }
    }
    /// <summary>
    /// Pair lookup of max starting from "100"; a match with a null max yields null.
    /// </summary>
    public static string Get_4PDecisionMax(int tabindex, int decindex)
    {
        string value = "100";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].max;
                }
        }
        return value;
    }
    /// <summary>
    /// Returns the price of entry i, or "0" when missing or out of range.
    /// </summary>
    public static string GetDecisionPrice(int i)
    {
        if (i < maxDecision)
        {
            if (Decisions[i].price == null)
            {
                return "0";
            }
            else
            {
                return Decisions[i].price;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "0";
        }
    }
    /// <summary>
    /// Instance variant of GetDecisionPrice.
    /// </summary>
    public string GetDecisionPrice_new(int i)
    {
        if (i < maxDecision)
        {
            if (Decisions[i].price == null)
            {
                return "0";
            }
            else
            {
                return Decisions[i].price;
            }
        }
        else
        {
            //报警日志部门决策条件参数过少，未取到部门决策给定参数
            return "0";
        }
    }
    /// <summary>
    /// Pair lookup of price; no match gives "", null gives null.
    /// </summary>
    public static string Get_4PDecisionPrice(int tabindex, int decindex)
    {
        string value = "";


        for (int i = 0; i < maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    value = Decisions[i].price;
                }
        }
        return value;
    }
    /// <summary>
    /// Reads one department's policy from the session and returns the cost or price of the decision
    /// whose code equals dec, ignoring case. An empty dept, an empty policy, no matching code, a
    /// costtype other than "cost" or "price", or any exception during parsing all end in "0".
    /// </summary>
    public static string GetDecCost(string dept, string dec, string costtype)
    {
        if (dept.Length == 0)
        {
            return "0";
        }
        string cost = "0";
        // This local array hides the static Decisions table, so the parsed entries are thrown away
        // afterwards and the shared table and maxDecision stay as they were.
        DepartmentModel.Decision[] Decisions;
        Decisions = new DepartmentModel.Decision[100];

        // The policy is stored under the department name followed by "Policy"; a missing key gives
        // "" and takes the warning branch.
        string deptPolicy = DB.Get_SessionDefault(dept + "Policy", "");
        Debug.Log("policy=" + deptPolicy);
        if (deptPolicy.Length > 0)
        {
            try
            {
                JsonData policyData = JsonMapper.ToObject(deptPolicy);
                // The array is shrunk or grown to exactly one slot per policy entry.
                Array.Resize(ref Decisions, policyData.Count);
                for (int i = 0; i < policyData.Count; i++)
                {
                    Decisions[i].id = policyData[i]["decid"].ToString();
                    Decisions[i].code = policyData[i]["deccode"].ToString();
                    Decisions[i].name = policyData[i]["decname"].ToString();
                    Decisions[i].desc = policyData[i]["describe"].ToString();
                    Decisions[i].groupid = policyData[i]["decgroupid"].ToString();
                    // Only the first entry carries duty text, and its placeholder tokens are
                    // turned back into a comma and a double quote; later entries get "".
                    if (i == 0)
                    {
                        Decisions[i].duty = policyData[i]["duty"].ToString();
                        Decisions[i].duty = Decisions[i].duty.Replace("《douhao》", ",");
                        Decisions[i].duty = Decisions[i].duty.Replace("《shuangyinhao》", "\"");


                    }
                    else
                    {
                        Decisions[i].duty = "";
                    }


                    Decisions[i].perlimit_money = policyData[i]["perlimit_money"].ToString();
                    Decisions[i].perlimit_plant = policyData[i]["perlimit_plant"].ToString();
                    Decisions[i].perlimit_device = policyData[i]["perlimit_device"].ToString();
                    Decisions[i].perlimit_raw = policyData[i]["perlimit_raw"].ToString();
                    Decisions[i].perlimit_shop = policyData[i]["perlimit_shop"].ToString();

                    Decisions[i].price = policyData[i]["price"].ToString();
                    Decisions[i].cost = policyData[i]["cost"].ToString();
                    Decisions[i].step = policyData[i]["step"].ToString();

                    //从policy中取条件限制，并转换成对象格式
                    Decisions[i].conditions_limit1 = "{\"limit\":\"" + policyData[i]["condition"].ToString() + "\",\"ratio\":\"\",\"adjust\":\"\"}";
                    // Before this match, the entry's condition text has been wrapped as a small
                    // JSON object whose limit holds the condition and whose ratio and adjust are
                    // empty; the loop stops at the first entry whose code matches.
                    if (Decisions[i].code.ToUpper().Equals(dec.ToUpper()))
                    {
                        // For a matching entry, the cost or price field is returned as parsed; any
                        // other costtype keeps scanning and the result stays "0".
                        if (costtype.Equals("cost"))
                        {
                            cost = Decisions[i].cost;
                            break;
                        }
                        if (costtype.Equals("price"))
                        {
                            cost = Decisions[i].price;
                            break;
                        }
                    }
                }
                // Reached after the loop whether or not a code matched; cost is still "0" when
                // none did.
                return cost;

            }
            catch (Exception ex)
            {
                // Any exception while reading the policy is only logged, and the method falls
                // through to return "0".
                Debug.Log("policy 转换JsonData出错：" + ex.Message);
            }
        }
        else
        {
            print("警报：" + dept + "部门配置参数表为空！未取到部门配置值.");
        }
        // Shared fallback for the empty-policy and exception paths.
        return "0";

    }
    /// <summary>
    /// Returns the cost of entry i with null or "" mapped to "0"; unlike GetDecisionCostPrice it
    /// does not fall back to price, and an out-of-range index also gives "0".
    /// </summary>
    public static string GetDecisionCost(int i)
    {
        string value = "";
        if (i < maxDecision)
        {
            value = Decisions[i].cost;
            if (value == null)
            {
                value = "";
            }
            if (value.Length == 0)
            {
                value = "0";
            }
            return value;
        }
        else
        {
            return "0";
        }
    }
}
