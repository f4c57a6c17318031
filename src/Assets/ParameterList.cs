/*
 * Holds four string values on a UI object so other scripts can store and later read them; Note
 * writes a row's 1-based number, notice id and memo into the first three and reads them back when
 * the row is clicked.
 */
using UnityEngine;

public class ParameterList : MonoBehaviour
{

    string para1;
    string para2;
    string para3;
    string para4;
    public void set_para1(string v)
    {
        para1 = v;
    }
    public string get_para1()
    {
        return para1;
    }
    public void set_para2(string v)
    {
        para2 = v;
    }
    public string get_para2()
    {
        return para2;
    }
    public void set_para3(string v)
    {
        para3 = v;
    }
    public void set_para4(string v)
    {
        para4 = v;
    }
    public string get_para3()
    {
        return para3;
    }
    public string get_para4()
    {
        return para4;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
