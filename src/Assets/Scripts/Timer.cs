using UnityEngine;

public class Timer : MonoBehaviour {

	private float refreshinterval = 0f;

	// Use this for initialization
	void Start () {
		refreshinterval = 0f;

	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Advances by one frame's delta per call and wraps to zero once past f seconds.
	/// </summary>
	public void Dingshi(float f) {
		refreshinterval += Time.deltaTime;
		if (refreshinterval > f) {
			refreshinterval = 0;
		}
	}
}
