using UnityEngine;
using UnityEngine.Networking;
using LitJson;

public class Ajax : MonoBehaviour
{
    /// <summary>
    /// Callback signature for handlers that receive a single int value.
    /// </summary>
    public delegate void callback(int a);

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
