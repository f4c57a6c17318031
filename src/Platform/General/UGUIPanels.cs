/*
 * Brings the clicked panel to the front by making it the last sibling and records its position in
 * panellist, matched by object name.
 */
using UnityEngine;

using System;

public class UGUIPanels : MonoBehaviour
{

    public int panelindex = 0;

    private string[] panellist = { "Design_option1", "Design_option2", "Design_option3", "Design_option4", "Design_option5", "Design_option6", "Design_option7", "Design_option8", "Design_option9" };
    private DateTime dt = new DateTime();

     

    public void ChangePanel()
    {
        dt = DateTime.Now;
         
        Debug.Log("change panel:" + gameObject.name);

        gameObject.transform.SetAsLastSibling();
        gameObject.transform.SetAsLastSibling();
        // Names outside the nine listed leave panelindex at its previous value.
        for (int i = 0; i < 9; i++)
        {
            if (gameObject.name.Equals(panellist[i]))
            {
                panelindex = i;
            }
        }

        // Duration keeps the elapsed time positive even though dt is subtracted from the later
        // time.
        TimeSpan ts = dt.Subtract(DateTime.Now).Duration();
        string msg = "Debug:切换" + panelindex + "完毕" + DateTime.Now.ToUniversalTime().ToString() + " 耗时：" + Convert.ToString(ts);
        Debug.Log(msg);



    }
	

	// Update is called once per frame
	void Update () {
	
	}
}
