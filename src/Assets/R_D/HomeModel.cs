/*
 * Keeps the home screen's player and team values in one lazily created shared instance. Each
 * property setter stores the value, copies it into the DB session under a lower-case key, and then
 * raises its own change event with the new value, so views react to those events instead of
 * polling. Bankroll also normalizes its text and sets DB.bLost from the sign of the amount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeModel : MonoBehaviour {
	string username;
	string phonenumber;
	string teamname;
	string lessonname;
	string ranking;
	string rankinglist;
	string bankroll;
	string goodwill;
	string competitive;
	string tasklist;
	string notelist;
	string message;
	string productmarket;
	string islandlist;
	string queue;
	private static HomeModel _instance;
    public static Dictionary<string, string> form_parameters = new Dictionary<string, string>();

    public event OnValueChangeEventHandle OnExperienceChange;
	public event OnValueChangeEventHandle OnUsernameChange;
	public event OnValueChangeEventHandle OnTeamnameChange;
	public event OnValueChangeEventHandle OnLessonnameChange;
	public event OnValueChangeEventHandle OnRankingChange;
	public event OnValueChangeEventHandle OnRankingListChange;
	public event OnValueChangeEventHandle OnMoneyChange;
	public event OnValueChangeEventHandle OnGoodwillChange;
	public event OnValueChangeEventHandle OnCompetitiveChange;
	public event OnValueChangeEventHandle OnTasklistChange;
	public event OnValueChangeEventHandle OnNotelistChange;
	public event OnValueChangeEventHandle OnPhonenumberChange;
	public event OnValueChangeEventHandle OnProductMarketChange;
	public event OnValueChangeEventHandle OnIslandListChange;
	public event OnValueChangeEventHandle OnQueueChange;
	/// <summary>
	/// Every call after the first returns the same object, so all setters and subscribers share one
	/// set of values.
	/// </summary>
	public static HomeModel Instance(){
		if ((object)_instance ==null)//new 出来的组件没有挂在物体上，按 Unity 的比较总等于 null，只能按引用判断
		{
			_instance = new HomeModel();
		}
		return _instance;
	}	

	public string Username{
		get {
			return username;
		}
		set{
			username = value;
			DB.Set_Session ("username", username);       
            print("名字修改为：" + username);
			OnUsernameChange (Username);
		}
	}
	public string Phonenumber{
		get {
			return phonenumber;
		}
		set{
			phonenumber = value;
			DB.Set_Session ("phonenumber", phonenumber);
			OnPhonenumberChange (Phonenumber);
		}
	}
	public string Teamname{
		get {
			return teamname;
		}
		set{
			teamname = value;
			DB.Set_Session ("teamname", teamname);
			OnTeamnameChange (Teamname);
		}
	}
	public string Lessonname{
		get {
			return lessonname;
		}
		set{
			lessonname = value;                                                                                                                                 ;
			DB.Set_Session ("lessonname", lessonname);
            // The Username and Lessonname setters also print the new value before they raise their
            // event.
            print("课程名修改为：" + lessonname);
            OnLessonnameChange (Lessonname);
		}
	}
	public string Ranking{
		get {
			return ranking;
		}
		set{
			ranking = value;
			DB.Set_Session ("ranking", ranking);
			OnRankingChange (Ranking);
		}
	}
	public string RankingList{
		get {
			return rankinglist;
		}
		set{
			rankinglist = value;
			DB.Set_Session ("rankinglist", rankinglist);
			OnRankingListChange (this.RankingList);
		}
	}
	public string Bankroll{
		get {
			return bankroll;
		}
		set{
			// Both double and single quotes are removed anywhere in the text; for example,
			// "\"-12.5\"" becomes "-12.5".
			bankroll = value == null ? null : value.Replace("\"","").Replace("'","");
			// The session receives the quote-stripped value before the null and blank checks run.
			// For null or whitespace input, the session therefore holds that raw value while the
			// field becomes "0".
			DB.Set_Session ("bankroll", bankroll);
			DB.bLost=true;
			if (bankroll == null) {
				bankroll = "";
			}
			// Whitespace-only text counts as zero; for example, "  " becomes "0".
			if (bankroll.Trim ().Length == 0) {
				bankroll = "0";
			}
			print ("home bankroll xianjin=" + bankroll);
			if (System.Convert.ToDouble (bankroll) < 0) {
				DB.bLost = true;
			} else {
				DB.bLost = false;
			}
			OnMoneyChange (Bankroll);
		}
	}
	public string Goodwill{
		get {
			return goodwill;
		}
		set{
			goodwill = value;
			DB.Set_Session ("goodwill", goodwill);
			OnGoodwillChange (Goodwill);
		}
	}
	public string Competitive{
		get {
			return competitive;
		}
		set{
			competitive = value;
			DB.Set_Session ("competitive", Competitive);
			OnCompetitiveChange (Competitive);
		}
	}
	public string ProductMarket{
		get {
			return productmarket;
		}
		set{
			productmarket = value;
			DB.Set_Session ("productmarket", productmarket);
			OnProductMarketChange (ProductMarket);
		}
	}
	public string Tasklist{
		get {
			return tasklist;
		}
		set{
			tasklist = value;
			DB.Set_Session ("tasklist", tasklist);
			OnTasklistChange (Tasklist);
		}
	}

	public string Notelist {
		get {
			return notelist;
		}
		set{
			notelist = value;
			DB.Set_Session ("notelist", notelist);
			OnNotelistChange (Notelist);
		}
	}
	public string IslandList{
		get {
			return islandlist;
		}
		set{
			islandlist = value;
			DB.Set_Session ("islandlist", islandlist);
			OnIslandListChange (IslandList);
		}
	}
	public string Queue{
		get {
			return queue;
		}
		set{
			queue = value;
			DB.Set_Session ("queue", queue);
			print (queue);
			OnQueueChange (queue);
		}
	}

	void Start () {

	}
	void Update () {
	}

}
