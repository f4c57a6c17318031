/*
 * Turns JSON responses from the server into game state for a quiz and management screen. Question
 * data goes into the QuestionUid, Question, Answer1 and Answer2 members, the TQuestions array and
 * DB session keys. Report text goes into UI Text components, and configuration values go into
 * session keys. Most Parse_ methods act only when the response's "code" is "0" and otherwise print
 * "result" or "message". Per-question values are stored under keys of the form name@questionuid,
 * with "thisquestionuid" holding the current one. Goto_Question reads TQuestions by index, which
 * Parse_QuestionBatchList fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public partial class DepartmentModel : WebView {
  public string zhuanma(string s) {
    //抓换
    Regex regex = new Regex(@"(?i)\\[uU]([0-9a-f]{4})");
    s = regex.Replace(s, delegate (Match m) {
      return ((char) Convert.ToInt32(m.Groups[1].Value, 16)).ToString();
    });
    return s;
  }
  /// <summary>
  /// Strips markup by repeatedly cutting from the first '&lt;' through the next '&gt;' after it, so
  /// "a&lt;b&gt;c&lt;br&gt;d" becomes "acd". A '&lt;' with no later '&gt;' ends the loop and that
  /// tail is kept. Text such as "x&lt;y&lt;z&gt;" loses everything from the first '&lt;', giving
  /// "x".
  /// </summary>
  public string deltag(string s) {
    string mi = "";
    int a, b = 0;
    while (s.IndexOf("<") >= 0) {
      a = s.IndexOf("<");
      b = s.IndexOf(">", a);
      if (b < 0) break;
      s = s.Substring(0, a) + s.Substring(b + 1, s.Length - b - 1);
    }
    return s;
  }
  /// <summary>
  /// Fills the report panel from the first element of the data array only; an empty array leaves
  /// the texts unchanged. The four Text objects are found by full hierarchy path, so renaming any
  /// object on that path makes GameObject.Find return null and the GetComponent call fail.
  /// </summary>
  public void Parse_IslandReport(string resultdata) {
    if (JsonMapper.ToObject(resultdata) ["code"].ToJson().Trim(new char[] {
        '"'
      }) .Equals("0")) {
      if (JsonMapper.ToObject(resultdata) ["data"].Count > 0) {
        string i, j, p, q;
        // ToJson re-serializes the value, so its quotes are stripped here, and <huiche> markers
        // become <br> before zhuanma decodes escapes for display.
        i = JsonMapper.ToObject(resultdata) ["data"] [0] ["type"].ToJson().Replace("\"", "").Replace("\"", "").Replace("<huiche>", "<br>");
        j = JsonMapper.ToObject(resultdata) ["data"] [0] ["dsca"].ToJson().Replace("\"", "").Replace("\"", "").Replace("<huiche>", "<br>");
        p = JsonMapper.ToObject(resultdata) ["data"] [0] ["value"].ToJson().Replace("\"", "").Replace("\"", "").Replace("<huiche>", "<br>");
        q = JsonMapper.ToObject(resultdata) ["data"] [0] ["memo"].ToJson().Replace("\"", "").Replace("\"", "").Replace("<huiche>", "<br>");
        GameObject.Find("Canvas/Report/Scroll View/Viewport/Content/Text_type").GetComponent<Text>().text = zhuanma(i);
        GameObject.Find("Canvas/Report/Scroll View/Viewport/Content/Text_dsca").GetComponent<Text>().text = zhuanma(j);
        GameObject.Find("Canvas/Report/Scroll View/Viewport/Content/Text_value").GetComponent<Text>().text = zhuanma(p);
        GameObject.Find("Canvas/Report/Scroll View/Viewport/Content/Text_memo").GetComponent<Text>().text = zhuanma(q);
        //显示基本信息
      }
    } else {
      print(JsonMapper.ToObject(resultdata) ["result"].ToJson().Trim(new char[] {
        '"'
      }));
    }
  }
  //获得问答题的信息
  //随机提取一个新的问答题
  public void Goto_Question(string questionindex) {
    // Loads entry questionindex (0-based) of TQuestions into the current-question members and
    // session keys. A null array or an index at or past the end does nothing. The text must parse
    // as an int and the index must not be negative.
    int index;
    bool b = false;
    index = int.Parse(questionindex);
    print(" index =" + index.ToString());
    print(" Parse_Question ");
    if (TQuestions == null) {
      return;
    }
    if (TQuestions.Length > index) {
      TQuestion TQuestion1 = TQuestions[index];
      QuestionUid = TQuestion1.questionuid;
      DB.Set_Session("thisquestionuid", QuestionUid);
      string questiontext = TQuestion1.question;
      Question = questiontext;
      string answer1text = TQuestion1.answer1;
      Answer1 = answer1text;
      string answer2text = TQuestion1.answer2;
      Answer2 = answer2text;
      // Each per-question key ends in @ and the uid, so data for several questions can sit side by
      // side; paperuid is one shared key, overwritten each time.
      DB.Set_Session("question@" + (QuestionUid), questiontext);
      DB.Set_Session("answer1@" + (QuestionUid), answer1text);
      DB.Set_Session("answer2@" + (QuestionUid), answer2text);
      // The list item's correctanswer is stored under the same Rightnumber@ key that
      // Parse_Question fills from the rightnumber field.
      string rightnumber = TQuestion1.correctanswer;
      DB.Set_Session("Rightnumber@" + (QuestionUid), rightnumber);
      string value1 = TQuestion1.answer1value;
      string value2 = TQuestion1.answer2value;
      DB.Set_Session("answer1value@" + (QuestionUid), value1);
      DB.Set_Session("answer2value@" + (QuestionUid), value2);
      string paperuid = TQuestion1.paperuid;
      DB.Set_Session("paperuid", paperuid);
    } else {
      return;
    }
    return;
  }
  /// <summary>
  /// Handles a single question object in data and makes the same member and session updates as
  /// Goto_Question does from the array.
  /// </summary>
  public void Parse_Question(string resultdata) {
    print(" Parse_Question ");
    if (JsonMapper.ToObject(resultdata) ["code"].ToJson().Trim(new char[] {
        '"'
      }) .Equals("0")) {
      print("question :=" + resultdata);
      // An empty data string serializes as two quotes, which leave nothing once removed, so the
      // method only logs.
      if (JsonMapper.ToObject(resultdata) ["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim().Length == 0) {
        print("question 为空 ");
      } else {
        string uid = JsonMapper.ToObject(resultdata) ["data"] ["questionuid"].ToJson().Replace("\"", "").Replace("\"", "");
        QuestionUid = uid;
        DB.Set_Session("thisquestionuid", uid);
        string questiontext = JsonMapper.ToObject(resultdata) ["data"] ["question"].ToJson().Replace("\"", "").Replace("\"", "");
        // Only the question and the two answer texts are unescaped; uid, rightnumber, the two
        // values and paperuid are stored as serialized.
        Regex regex = new Regex(@"(?i)\\[uU]([0-9a-f]{4})");
        questiontext = regex.Replace(questiontext, delegate (Match m) {
          return ((char) Convert.ToInt32(m.Groups[1].Value, 16)).ToString();
        });
        Question = questiontext;

        string answer1text = JsonMapper.ToObject(resultdata) ["data"] ["answer1"].ToJson().Replace("\"", "").Replace("\"", "");
        answer1text = regex.Replace(answer1text, delegate (Match m) {
          return ((char) Convert.ToInt32(m.Groups[1].Value, 16)).ToString();
        });
        Answer1 = answer1text;
        string answer2text = JsonMapper.ToObject(resultdata) ["data"] ["answer2"].ToJson().Replace("\"", "").Replace("\"", "");
        answer2text = regex.Replace(answer2text, delegate (Match m) {
          return ((char) Convert.ToInt32(m.Groups[1].Value, 16)).ToString();
        });
        Answer2 = answer2text;

        DB.Set_Session("question@" + (uid), questiontext);
        DB.Set_Session("answer1@" + (uid), answer1text);
        DB.Set_Session("answer2@" + (uid), answer2text);
        string rightnumber = JsonMapper.ToObject(resultdata) ["data"] ["rightnumber"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("Rightnumber@" + (uid), rightnumber);
        string value1 = JsonMapper.ToObject(resultdata) ["data"] ["answer1value"].ToJson().Replace("\"", "").Replace("\"", "");
        string value2 = JsonMapper.ToObject(resultdata) ["data"] ["answer2value"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("answer1value@" + (uid), value1);
        DB.Set_Session("answer2value@" + (uid), value2);
        string paperuid = JsonMapper.ToObject(resultdata) ["data"] ["paperuid"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("paperuid", paperuid);

      }
    } else {
      print(JsonMapper.ToObject(resultdata) ["result"].ToJson().Trim(new char[] {
        '"'
      }));
    }
  }
  /// <summary>
  /// Takes data as a bare question uid and makes it the session's current question, without
  /// touching QuestionUid or the question texts.
  /// </summary>
  public void Parse_QuestionList(string resultdata) {
    print(" Parse_QuestionList ");
    if (JsonMapper.ToObject(resultdata) ["code"].ToJson().Trim(new char[] {
        '"'
      }) .Equals("0")) {
      print("question :=" + resultdata);
      string uid = JsonMapper.ToObject(resultdata) ["data"].ToJson().Replace("\"", "").Replace("\"", "");
      DB.Set_Session("thisquestionuid", uid);
    } else {
      print(JsonMapper.ToObject(resultdata) ["result"].ToJson().Trim(new char[] {
        '"'
      }));
    }
  }
  //{"code":"0","datab":{"islanduid":"0_CP_0100_1","questionlist":[{"questionuid":"0001_P01_001_010","question":"题目10","answer1":"","answer1value":"","answer2":"","answer2value":"","checkedanswer":"","checkedscole":"0"},{"questionuid":"0001_P01_002_010","question":"题目20","answer1":"","answer1value":"","answer2":"","answer2value":"","checkedanswer":"","checkedscole":"0"}]},"result":"成功!","results":""}
  public void Parse_QuestionBatchList(string resultdata) {
    // data and islanduid are read before code is checked, so even a failing response needs a data
    // object with islanduid to reach the check. The whole data JSON is unescaped as text and then
    // parsed again.
    IList < TQuestion > TQuestionList = new List < TQuestion > ();
    string datajson = JsonMapper.ToObject(resultdata) ["data"].ToJson();
    //转换
    Regex regex = new Regex(@"(?i)\\[uU]([0-9a-f]{4})");
    datajson = regex.Replace(datajson, delegate (Match m) {
      return ((char) Convert.ToInt32(m.Groups[1].Value, 16)).ToString();
    });
    string islanduid = JsonMapper.ToObject(datajson) ["islanduid"].ToJson().Replace("\"", "").Replace("\"", "");
    print(" Parse_QuestionBatchList:" + datajson);
    print(" 看到我了吗？ ");
    if (JsonMapper.ToObject(resultdata) ["code"].ToJson().Trim(new char[] {
        '"'
      }) .Equals("0")) {
      print("questionbatchlist :=" + resultdata);
      //{"code":"0","data":{"questionlist":[{"questionuid":"0001_P01_001_010","question":"题目10","answer1":"","answer1value":"","answer2":"","answer2value":"","checkedanswer":"","checkedscole":0}],"islanduid":"0_CP_0100_1"},"result":"成功!","results":""}
      string questionlist = JsonMapper.ToObject(datajson) ["questionlist"].ToJson();
      if (questionlist.Trim().Length == 0) {
        return;
      }
      // The raw list JSON is kept twice, under the island's uid and under a fixed key for the
      // latest batch.
      DB.Set_Session(islanduid, questionlist);
      DB.Set_Session("QuestionBatchList", questionlist);
      JsonData jssss = JsonMapper.ToObject(resultdata);
      // Newtonsoft maps each list item onto a TQuestion by field name.
      TQuestionList = JsonConvert.DeserializeObject < IList < TQuestion >> (questionlist);
      int TQuestionListLen;
      if (TQuestionList == null) {
        return;
      }
      TQuestionListLen = TQuestionList.Count;
      // TQuestions is sized to exactly the list length, so Goto_Question's bounds test matches
      // this batch. A null array is created, and entries past the new length are dropped.
      Array.Resize(ref TQuestions, TQuestionListLen);
      int i = 0;
      foreach(TQuestion TQuestion in TQuestionList) {
        // Fields are written into TQuestions[i] in place. For a value type this changes the slot
        // itself, while for a reference type each slot must already hold an object.
        TQuestions[i].islanduid = TQuestion.islanduid;
        TQuestions[i].questionuid = TQuestion.questionuid;
        TQuestions[i].question = TQuestion.question;
        TQuestions[i].paperuid = TQuestion.paperuid;
        TQuestions[i].itemno = TQuestion.itemno;
        TQuestions[i].iseq = TQuestion.iseq;
        TQuestions[i].answer1 = TQuestion.answer1;
        TQuestions[i].answer1value = TQuestion.answer1value;
        TQuestions[i].answer2 = TQuestion.answer2;
        TQuestions[i].answer2value = TQuestion.answer2value;
        TQuestions[i].checkedanswer = TQuestion.checkedanswer;
        TQuestions[i].checkedscole = TQuestion.checkedscole;
        i++;
      }

    } else {
      print(JsonMapper.ToObject(resultdata) ["result"].ToJson().Trim(new char[] {
        '"'
      }));
    }
  }
  /// <summary>
  /// data is the next question uid, or empty when no new question remains. Unlike
  /// Parse_QuestionList, this also updates QuestionUid.
  /// </summary>
  public void Parse_QuestionNext(string resultdata) {
    //获得当前问题的下一个问题编码，当没有更多新题时将返回空值！
    print(" Parse_Parse_QuestionNext " + resultdata);
    if (JsonMapper.ToObject(resultdata) ["code"].ToJson().Trim(new char[] {
        '"'
      }) .Equals("0")) {
      print("next questionuid :=" + resultdata);
      string uid = JsonMapper.ToObject(resultdata) ["data"].ToJson().Replace("\"", "").Replace("\"", "");
      DB.Set_Session("thisquestionuid", uid);
      QuestionUid = uid;
    } else {
      print(JsonMapper.ToObject(resultdata) ["result"].ToJson().Trim(new char[] {
        '"'
      }));
    }
  }
  /// <summary>
  /// Splits v as "A|B", each side a comma list, into AnswerAList and AnswerBList of exactly five
  /// entries. Extra items are dropped and missing ones stay empty. For example, "1,2|3" gives A =
  /// 1, 2, "", "", "" and B = 3, "", "", "", "". An empty v leaves both lists empty, while a
  /// non-empty v without '|' throws at index 1.
  /// </summary>
  public void Parse_AnswerQueue(string v) {
    print(" Parse_AnswerQueue:" + v);
    AnswerAList = new string[5];
    AnswerAList[0] = "";
    AnswerAList[1] = "";
    AnswerAList[2] = "";
    AnswerAList[3] = "";
    AnswerAList[4] = "";
    AnswerBList = new string[5];
    AnswerBList[0] = "";
    AnswerBList[1] = "";
    AnswerBList[2] = "";
    AnswerBList[3] = "";
    AnswerBList[4] = "";
    string strAnswerA = "";
    string strAnswerB = "";
    string AnswerA = "";
    string AnswerB = "";
    if (v.Length > 0) {
      strAnswerA = v.Split(new char[] {
        '|'
      }) [0];
      strAnswerB = v.Split(new char[] {
        '|'
      }) [1];
      AnswerA = v.Split(new char[] {
        '|'
      }) [0];
      AnswerB = v.Split(new char[] {
        '|'
      }) [1];
    }
    for (int i = 0; i < 5; i++) {
      AnswerAList[i] = "";
      AnswerBList[i] = "";
    }
    if (AnswerA.Length > 0) {
      string[] paramarray = AnswerA.Split(new char[] {
        ','
      });
      for (int j = 0; j < paramarray.Length; j++) {
        if (j < AnswerAList.Length) {
          AnswerAList[j] = paramarray[j];
        }
      }
    }
    if (AnswerB.Length > 0) {
      string[] paramarray = AnswerB.Split(new char[] {
        ','
      });
      for (int j = 0; j < paramarray.Length; j++) {
        if (j < AnswerBList.Length) {
          AnswerBList[j] = paramarray[j];
        }
      }
    }
  }
  /// <summary>
  /// Copies configuration values from data into members and session keys. Required keys are indexed
  /// directly, so a missing one throws. The catch then logs the raw response, and the writes made
  /// before the throw remain.
  /// </summary>
  public void Parse_DecValues(string resultdata) {
    string GL1002 = "";
    var v = JsonMapper.ToObject(resultdata);

    // ToString gives the bare value, so both the string "0" and the number 0 pass.
    if (v["code"].ToString() != "0") {
      print(v["message"].ToString());
      return;
    }
    try {
      PurchaseDevice1 = v["data"]["PurchaseDevice1"].ToString();
      PurchaseDevice2 = v["data"]["PurchaseDevice2"].ToString();
      PurchaseDevice3 = v["data"]["PurchaseDevice3"].ToString();
      RentDevice1 = v["data"]["RentDevice1"].ToString();
      RentDevice2 = v["data"]["RentDevice2"].ToString();
      RentDevice3 = v["data"]["RentDevice3"].ToString();
      DB.Set_Session("Sales1", v["data"]["Sales1"].ToString());
      DB.Set_Session("Sales2", v["data"]["Sales2"].ToString());
      DB.Set_Session("Sales3", v["data"]["Sales3"].ToString());
      DB.Set_Session("Shop", v["data"]["Shop"].ToString());
      string k = v["data"]["Shop1"].ToString();
      if (k.Equals("0")) {
      }
      DB.Set_Session("Shop1", k);
      DB.Set_Session("Shop2", v["data"]["Shop2"].ToString());
      DB.Set_Session("Shop3", v["data"]["Shop3"].ToString());
      DB.Set_Session("Make1", v["data"]["Make1"].ToString());
      DB.Set_Session("Make2", v["data"]["Make2"].ToString());
      DB.Set_Session("Make3", v["data"]["Make3"].ToString());
      DB.Set_Session("Price1", v["data"]["Price1"].ToString());
      DB.Set_Session("Price2", v["data"]["Price2"].ToString());
      DB.Set_Session("Price3", v["data"]["Price3"].ToString());

      // Optional keys are detected by searching the raw response text, and any position above 0
      // counts as found. A name that appears only inside a value also passes; the missing key then
      // throws into the catch.
      if (resultdata.ToUpper().IndexOf("RentPlant".ToUpper()) > 0) {
        DB.Set_Session("RentPlant", v["data"]["RentPlant"].ToString());
      }
      if (resultdata.ToUpper().IndexOf("PurchasePlant".ToUpper()) > 0) {
        DB.Set_Session("PurchasePlant", v["data"]["PurchasePlant"].ToString());
      }
      if (resultdata.ToUpper().IndexOf("Plantquantity".ToUpper()) > 0) {
        DB.Set_Session("Plantquantity", v["data"]["Plantquantity"].ToString());
      }
      if (resultdata.ToUpper().IndexOf("Salary".ToUpper()) > 0) {
        DB.Set_Session("Salary", v["data"]["Salary"].ToString());
      }
      if (resultdata.ToUpper().IndexOf("Performance".ToUpper()) > 0) {
        DB.Set_Session("Performance", v["data"]["Performance"].ToString());
      }

      // Including the closing quote stops GL_1501 from matching inside GL_150101. Only this check
      // ignores case, and the GL_1211 check has no quote, so a longer key beginning with GL_1211
      // also passes.
      if (resultdata.ToUpper().IndexOf("GL_1002\"".ToUpper()) > 0) {
        DB.Set_Session("GL_1002", v["data"]["GL_1002"].ToString());
      }
      if (resultdata.IndexOf("GL_1131\"") > 0) {
        DB.Set_Session("GL_1131", v["data"]["GL_1131"].ToString());
      }
      if (resultdata.IndexOf("GL_1211") > 0) {
        DB.Set_Session("GL_1211", v["data"]["GL_1211"].ToString());
      }
      if (resultdata.IndexOf("GL_1243\"") > 0) {
        DB.Set_Session("GL_1243", v["data"]["GL_1243"].ToString());
      }
      if (resultdata.IndexOf("GL_1501\"") > 0) {
        DB.Set_Session("GL_1501", v["data"]["GL_1501"].ToString());
      }
      if (resultdata.IndexOf("GL_150101\"") > 0) {
        DB.Set_Session("GL_150101", v["data"]["GL_150101"].ToString());
      }
      if (resultdata.IndexOf("GL_150102\"") > 0) {
        DB.Set_Session("GL_150102", v["data"]["GL_150102"].ToString());
      }
      if (resultdata.IndexOf("GL_2121\"") > 0) {
        DB.Set_Session("GL_2121", v["data"]["GL_2121"].ToString());
      }
      if (resultdata.IndexOf("GL_3101\"") > 0) {
        DB.Set_Session("GL_3101", v["data"]["GL_3101"].ToString());
      }
      if (resultdata.IndexOf("GL_3131\"") > 0) {
        DB.Set_Session("GL_3131", v["data"]["GL_3131"].ToString());
      }
      if (resultdata.IndexOf("GL_4101\"") > 0) {
        DB.Set_Session("GL_4101", v["data"]["GL_4101"].ToString());
      }
      if (resultdata.IndexOf("GL_4105\"") > 0) {
        DB.Set_Session("GL_4105", v["data"]["GL_4105"].ToString());
      }
      if (resultdata.IndexOf("GL_5101\"") > 0) {
        DB.Set_Session("GL_5101", v["data"]["GL_5101"].ToString());
      }
      if (resultdata.IndexOf("GL_5501\"") > 0) {
        DB.Set_Session("GL_5501", v["data"]["GL_5501"].ToString());
      }
      if (resultdata.IndexOf("GL_5502\"") > 0) {
        DB.Set_Session("GL_5502", v["data"]["GL_5502"].ToString());
      }
      if (resultdata.IndexOf("GL_5503\"") > 0) {
        DB.Set_Session("GL_5503", v["data"]["GL_5503"].ToString());
      }

      DB.Set_Session("Research1", v["data"]["Research1"].ToString());
      DB.Set_Session("Research2", v["data"]["Research2"].ToString());
      DB.Set_Session("Research3", v["data"]["Research3"].ToString());
      DB.Set_Session("Device1quantity", v["data"]["Device1quantity"].ToString());
      DB.Set_Session("Device2quantity", v["data"]["Device2quantity"].ToString());
      DB.Set_Session("Device3quantity", v["data"]["Device3quantity"].ToString());
      DB.Set_Session("cutprice", v["data"]["cutprice"].ToString());
      //新增数据项目
      DB.Set_Session("DM", v["data"]["DM"].ToString());
      DB.Set_Session("NewsPaper", v["data"]["NewsPaper"].ToString());
      DB.Set_Session("TV", v["data"]["TV"].ToString());
      DB.Set_Session("BUS", v["data"]["BUS"].ToString());
      DB.Set_Session("Baidu", v["data"]["Baidu"].ToString());
      DB.Set_Session("Youku", v["data"]["Youku"].ToString());
      DB.Set_Session("EShop", v["data"]["EShop"].ToString());
      DB.Set_Session("Taobao", v["data"]["Taobao"].ToString());
      DB.Set_Session("Agent", v["data"]["Agent"].ToString());

      // These session keys drop the max prefix of the response fields they are read from.
      DB.Set_Session("Opportunity1", v["data"]["maxOpportunity1"].ToString());
      DB.Set_Session("upt1", v["data"]["maxupt1"].ToString());
      DB.Set_Session("maxsales1", v["data"]["maxsales1"].ToString());
      DB.Set_Session("bidlistcount", v["data"]["maxbidlistcount"].ToString());
      DB.Set_Session("userlevel", v["data"]["userlevel"].ToString());
      DB.Set_Session("income", v["data"]["income"].ToString());
      // Reached only when every required key above was read, so a response that throws never
      // triggers this save.
      DB.SaveYearSession(DB.GateYear()); //为了以后更方便的显示
      string abc = DB.Get_Session("LastSetClick");
      if (abc == null) {
        abc = "";
      }
    } catch(Exception e) {
      // Logs the whole response for diagnosis, while the exception itself goes through
      // Console.WriteLine.
      print("报错原因:" + resultdata);
      Console.WriteLine("{0} Exception caught.", e);
    }
  } //配置参数的解析函数
}
