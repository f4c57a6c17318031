/*
 * Polls the server for messages. Update calls pop every frame, and once timer_blank seconds have
 * built up, RefreshSecond sends Get_UdpMessage, waits, then reads session UdpMessage and queues it
 * on the Queue component. ParseData is the request callback: on code "0" it stores the data under
 * the uppercased name without the Get_ prefix, and again with "@" and the gate year appended.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class udp : MonoBehaviour
{
    private string udpmessage;

    public bool processend = true;
    /// <summary>
    /// Polling interval in seconds; the coroutine waits one second less, so 3 means a request every
    /// 3 s with the session read 2 s after it.
    /// </summary>
    public float timer_blank = 3f;
    public float timer_flash = 5f;

    /// <summary>
    /// Static, so every udp instance shares, and clears in Refresh, the same dictionary.
    /// </summary>
    public static Dictionary<string, string> form_parameters = new Dictionary<string, string>();
    private float timer = 0; 
     
    // Use this for initialization
    void Start() {

        push();
        timer = 0;
    }

    // Update is called once per frame
    void Update() {
        string a = DB.Get_Session("UdpMessage");
        pop();
    }


    public void push() {
        udpmessage = DB.Get_Session("UdpMessage");
    }

    public void newudp() {

        // Unlike pop, this pushes the session message on every call made while timer is still
        // below timer_blank.
        timer += Time.deltaTime;
        if (timer>=timer_blank)
        {
            timer = 0;
        }
        else if (timer>= 0) {

            processend = true;

            udpmessage = DB.Get_Session("UdpMessage");
            if (udpmessage == null)
            {
                udpmessage = "";
            }
            if (udpmessage.Length > 0)
            {
                GetComponent<Queue>().push(System.Guid.NewGuid().ToString(), udpmessage);
            }
             

        }
        

    }

    public void pop() {
        timer += Time.deltaTime;
        if (timer >= timer_blank)
        {
            timer = 0;
            processend = true;
            if (processend == true) {

                StartCoroutine(RefreshSecond(timer_blank-1));
            }
        }
        else if (timer >= 0)
        {
           
        }
    }

    private IEnumerator RefreshSecond(float waitTime)
    {
       
        Refresh();
        yield return new WaitForSeconds(waitTime);

        udpmessage = DB.Get_Session("UdpMessage");
        if (udpmessage == null)
        {
            udpmessage = "";
        }

        // A session value of "0" counts as no message.
        if (udpmessage.Equals("0"))
        {
            udpmessage = "";
        }

        if (udpmessage.Length > 0)
        {
            // A fresh GUID key keeps each push distinct, even when the same message is read twice.
            GetComponent<Queue>().push(System.Guid.NewGuid().ToString(), udpmessage);
        }

    }

    private IEnumerator BlankSecond(float waitTime)
    {

        Refresh();
        yield return new WaitForSeconds(waitTime);
        processend = true;
    }


    
 
    public void Refresh()
    {
        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("iyear", DB.GateYear());
        WebPage.AjaxGetData("Get_UdpMessage", form_parameters, new WebPage.callback(ParseData));
    }


    public  void ParseData(string Method, string resultdata)
    {
        Debug.Log("data:=" + resultdata);

        LitJson.JsonData res = LitJson.JsonMapper.ToObject(resultdata);

        // Any code other than "0" prints the server message and stores nothing.
        if (res["code"].ToString() != "0")
        {

            print(Method + ":" + res["message"].ToString());
            return;
        }
        else {
            string data = res["data"].ToString();

            if (Method.Substring(0, 4).ToUpper().Equals("GET_")) {
                                
                string _objname = Method.Substring(4, Method.Length - 4);

                DB.Set_Session(_objname.ToUpper(), data);
                DB.Set_Session(_objname.ToUpper() + "@" + DB.GateYear(), data);

            }

        }
         
    }
}
