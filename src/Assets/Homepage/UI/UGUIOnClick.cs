/*
 * Navigation and display controls for UGUI buttons. Each click handler loads a whole scene by name
 * through Application.LoadLevel, and Update polls two keys to change the screen resolution. The
 * map dialog is shown or hidden only by moving it within its parent's sibling order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UGUIOnClick : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // GetKey is true on every frame the key is held, so holding B reapplies 1366x768
        // fullscreen each frame, not once.
        if (Input.GetKey(KeyCode.B))
        {
            Screen.SetResolution(1366, 768, true);
        }   

        if (Input.GetKey(KeyCode.A))
        {
            Resolution[] resolutions = Screen.resolutions;
            // Uses the last entry of Screen.resolutions; an empty array makes Length-1 equal -1
            // and throws IndexOutOfRangeException.
            Screen.SetResolution(resolutions[resolutions.Length-1].width, resolutions[resolutions.Length-1].height, true);
            Screen.fullScreen = true;
        }

    }

    //转ceo界面
    public void OnbtnDept_Click()
    {
        Application.LoadLevel("Dept_ceo");
    }

    //转ceo界面
    public void OnbtnDept_GM()
    {
        Application.LoadLevel("Dept_ceo");
    }

    //转财务部界面
    public void OnbtnDept_FN()
    {
        Application.LoadLevel("Dept_fn");
    }

    //转市场部界面
    public void OnbtnDept_MR()
    {
        Application.LoadLevel("Dept_mr");
    }

    //转公关部界面
    public void OnbtnDept_HR()
    {
        Application.LoadLevel("Dept_hr");
    }

    //转研发部界面
    public void OnbtnDept_RD()
    {
        Application.LoadLevel("Dept_rd");
    }

    //转运营部界面
    public void OnbtnDept_OP()
    {
        Application.LoadLevel("Dept_op");
    }

    //转市场分析界面
    public void OnbtnMarket_Click()
    {
        Application.LoadLevel("Market");
    }

    //转首页
    public void OnbtnHome_Click()
    {
        Application.LoadLevel("Home");
    }

    //转省份地图
    public void OnbtnProvince_Click()
    {
        Application.LoadLevel("Province");
    }

    //转管理报表
    public void OnbtnReport_Click()
    {
        Application.LoadLevel("Report");
    }

    //转地图列表目录
    public void OnbtnIslandMap_Click()
    {
        Application.LoadLevel("Islands");
    }

    //转问题通知
    public void OnbtnQuestion_Click()
    {
        Application.LoadLevel("Question");
    }

    /////////////////////////////////////////////地图对话框
    public void Onbtn_HideDialog()
    {
        GameObject dialog = GameObject.Find("Dialog");
        // UGUI draws later siblings on top, so placing Dialog just before Image_map lets the map
        // cover it.
        dialog.transform.SetSiblingIndex(GameObject.Find("Image_map").transform.GetSiblingIndex()-1);
    }

    public void Onbtn_ShowDialog()
    {
        GameObject dialog = GameObject.Find("Dialog");
        // Placing Dialog right after china_clickarea draws it above that area; either lookup
        // throws if its object is missing or inactive.
        dialog.transform.SetSiblingIndex(GameObject.Find("china_clickarea").transform.GetSiblingIndex() + 1);
    }

}
