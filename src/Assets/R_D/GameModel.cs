using UnityEngine;

public class GameModel : MonoBehaviour {
	string gameuid;
	string useruid;
	string iyear;
	private static GameModel _instance;

	public event OnValueChangeEventHandle OnGameuidChange;
	public event OnValueChangeEventHandle OnIYearChange;

	public static GameModel Instance(){
		if (_instance ==null)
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
