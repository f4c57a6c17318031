/*
 * Confirmation dialog that writes "null" under its process id plus "_yesno" on Start, then "yes"
 * or "no" when a button is pressed, and destroys the object in the field the.
 */
using UnityEngine;

public class ConfirmBox : MonoBehaviour {

	public GameObject the;
	public string ProcessId;
	// Use this for initialization
	void Start () {
		DB.Set_Session(ProcessId + "_yesno", "null");
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetProcessId(string s)
	{
		ProcessId = s;
	}

	public void SelYes()  
    {
		DB.Set_Session(ProcessId + "_yesno", "yes");
		Debug.Log("您点击了OK按钮");

		Destroy(the);
    }
    public void SelNo()  
    {
		DB.Set_Session(ProcessId + "_yesno", "no");
		Debug.Log("您点击了Cancel按钮");
		Destroy(the);
    }

}
