/*
 * Keeps game-wide values in one lazily created shared instance. The Gameuid and IYear setters
 * store the value, copy it into the DB session, and then raise their change event with the new
 * value, so handlers run after the session write.
 */
using UnityEngine;

public class GameModel : MonoBehaviour {
	string gameuid;
	string useruid;
	string iyear;
	private static GameModel _instance;

	public event OnValueChangeEventHandle OnGameuidChange;
	public event OnValueChangeEventHandle OnIYearChange;

	public static GameModel Instance(){
		if ((object)_instance ==null)//new 出来的组件没有挂在物体上，按 Unity 的比较总等于 null，只能按引用判断
		{
			_instance = new GameModel();
		}
		return _instance;
	}	

	public string Gameuid {
		get {
			return gameuid;
		}
		set{
			gameuid = value;
			DB.Set_Session ("gameuid", gameuid);
			OnGameuidChange (Gameuid);
		}
	}
	public string IYear{
		get {
			return iyear;
		}
		set{
			iyear = value;
			DB.Set_Session ("iyear", iyear);
			OnIYearChange (IYear);
		}
	}

	void Start () {

	}
	void Update () {
	}

}
