/*
 * Opens a fixed web page in the system browser whenever pay is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Pay : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

   
    public void pay()
    {
        Application.OpenURL("http://www.shop.example/");
    }
}
