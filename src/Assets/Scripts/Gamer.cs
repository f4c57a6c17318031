using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Gamer : MonoBehaviour
{
    // Start is called before the first frame update
    
    void Start()
    {
        init_view();
    }

    // Update is called once per frame
    void Update()
    {
      
    }
    /// <summary>
    /// Shows the session value "company1" in the Tab3 company label, or an empty label when it is
    /// not set.
    /// </summary>
    public void   init_view()
    {
         
        string   gameuid=  DB.Get_SessionDefault("gameuid1","");
        string useruid=DB.Get_SessionDefault("useruid1","");
        string   company=DB.Get_SessionDefault("company1","");
        GameObject.Find("Canvas/Tab3/Text_company").GetComponent<Text>().text=company;
    }
    
}
