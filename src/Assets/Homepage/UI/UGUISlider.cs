/*
 * Turns the slider position into a thousands-formatted amount on the current tab's OK button,
 * scaled by steplength and by the ParameterList multiplier of the tab's object, which defaults to
 * 1 when blank.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UGUISlider : MonoBehaviour {

    public Slider sd;
    public float steplength;

    public void OnsdValueChange()
    {


        if (steplength==0)
        {
            steplength = 1;
        }

        Debug.Log("sd.value:=" + sd.value);

        // Rounds to the nearest int; with value 2.6, steplength 50 and multiplier "4" the label
        // shows 3*50*4 = "600".
        int ivalue= Convert.ToInt32(sd.value);

        string str = (ivalue * steplength).ToString();

        string objname = DepartmentView.Add_objname(DB.Get_SessionDefault("TabIndex", "1"));
        string str_handle = GameObject.Find(objname).GetComponent<ParameterList>().get_para1();
        if (str_handle == null)
        {
            str_handle = "1";
        }


        if (str_handle.Trim().Length == 0)
        {
            str_handle = "1";
        }


        string url = "Tab3/right/DecVouch" + DB.Get_SessionDefault("TabIndex", "1") + "/Button_ok/Text_sdvalue";
        GameObject go = GameObject.Find(url);
        if (go != null)
        {

            go.GetComponent<Text>().text = (float.Parse(str) * float.Parse(str_handle)).ToString("###,###,##0");

        }
        else {

            print("对象未发现：" + url);

        }


       

    }
	

}
