using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_4_6
using UnityEngine.UI;
#endif
public class GeVersion : MonoBehaviour
{
    private string url = DB.WebDownloadUrl();

    // Use this for initialization
    void Start()
    {
        print("调用 GeVersion.cs");
        RefreshRemoteVersion();
        RefreshLocalVersion();
    }
    // Update is called once per frame
    void Update()
    {

    }

    public string GetLocalVersion()
    {
        return DB.Get_LocalVersion();
    }

    public string GetRemoteVersion()
    {
        return DB.Get_RemoteVersion();
    }


    public void RefreshLocalVersion()
    {
        string version = FileOpt.ReadFile("Version.txt");
        print("localversion:=" + version + "");
        DB.Set_LocalVersion(version);
    }

    public void RefreshRemoteVersion()
    {
        StartCoroutine(LoadXML("Version.txt"));

    }

    IEnumerator LoadXML(string FileName)
    {
        string FullFileName = url + FileName;
        WWW www = new WWW(FullFileName);
        yield return www;
        DB.Set_RemoteVersion(www.text);
        print("remote version:=" + DB.Get_RemoteVersion() + "");
    }
}
