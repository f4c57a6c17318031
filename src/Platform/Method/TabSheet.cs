/*
 * Shows the tab at position tabindex (0 to 2) by giving it sibling index 2 and sending the others
 * to 0; choosing the third tab also reloads its default first decision.
 */
using UnityEngine;

public class TabSheet : MonoBehaviour
{
    public int tabindex;

    public void ChangeTab()
    {
        //启用TAB切换功能

        string[] tabname = { "Tab1","Tab2","Tab3" };
        for (int i=0;i<=2;i++)
        {

            // Find returns null for a missing or inactive tab, and the sibling calls then throw.
            GameObject tab = GameObject.Find(tabname[i]);
            if (i== tabindex)
            {
                tab.transform.SetSiblingIndex(2);


                //第三个TAB,重新加载默认决策
                if (i==2)
                {
                    string decname = DepartmentModel.Get_DefaultFirstDecname();
                    DepartmentController dc = new DepartmentController();
                    dc.RefClick(decname);

                }


            } else {
                tab.transform.SetSiblingIndex(0);
            }

        }

    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
