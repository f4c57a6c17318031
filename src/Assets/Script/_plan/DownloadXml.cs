/*
 * Downloads the department XML files and Version.txt from the download URL and saves them to local
 * storage. downloadxml fetches only when the local version text differs from the remote one, while
 * Forcedownloadxml fetches every time. Each file gets its own coroutine, and the success log line
 * is written as soon as the coroutines start, before any download ends. WriteXml writes to
 * persistentDataPath on Android; on other platforms it tries StreamingAssets first and then also
 * writes to persistentDataPath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DownloadXml : MonoBehaviour
{
    /// <summary>
    /// File names are added directly to this base, so it needs its own trailing separator.
    /// </summary>
    private string url = DB.WebDownloadUrl();

    void Start()
    {
    }

    void Update()
    {
    }

    public string CreateFolder(string path, string FolderName)
    {
        // Returns path/FolderName whether or not the folder already existed.
        string FilePath = path + "/" + FolderName;
        if (!Directory.Exists(FilePath))
        {
            Directory.CreateDirectory(FilePath);
        }
        return FilePath;
    }

    public void Forcedownloadxml()
    {
        string localversion = DB.Get_LocalVersion();
        string remoteversion = DB.Get_RemoteVersion();
        FileOpt.WriteLog("localversion=" + localversion + "");
        FileOpt.WriteLog("remoteversion=" + remoteversion + "");

        // The seven downloads run at the same time, and the order in which they finish is not
        // fixed.
        StartCoroutine(LoadXML("dept_gm.xml"));
        StartCoroutine(LoadXML("dept_fn.xml"));
        StartCoroutine(LoadXML("dept_hr.xml"));
        StartCoroutine(LoadXML("dept_mr.xml"));
        StartCoroutine(LoadXML("dept_op.xml"));
        StartCoroutine(LoadXML("dept_rd.xml"));
        StartCoroutine(LoadXML("Version.txt"));
        FileOpt.WriteLog("下载最新的xml文件成功！");
        GameObject ges;
        ges = GameObject.Find("Canvas/Background/Text_Status");
        // The status text shows the local version read before these downloads, not the version
        // that is being fetched.
        ges.GetComponent<Text>().text = "更新成功！当前版本号为：" + localversion + "";
    }

    public void downloadxml()
    {
        string localversion = DB.Get_LocalVersion();
        string remoteversion = DB.Get_RemoteVersion();
        FileOpt.WriteLog("localversion=" + localversion + "");
        FileOpt.WriteLog("remoteversion=" + remoteversion + "");
        // An exact string comparison, so any difference, even whitespace, starts a full download.
        if (!localversion.Equals(remoteversion))
        {
            StartCoroutine(LoadXML("dept_gm.xml"));
            StartCoroutine(LoadXML("dept_fn.xml"));
            StartCoroutine(LoadXML("dept_hr.xml"));
            StartCoroutine(LoadXML("dept_mr.xml"));
            StartCoroutine(LoadXML("dept_op.xml"));
            StartCoroutine(LoadXML("dept_rd.xml"));
            StartCoroutine(LoadXML("Version.txt"));
            FileOpt.WriteLog("下载最新的xml文件成功！");
        }
        else
        {
            FileOpt.WriteLog("已经是最新版本，无需更新！");
        }
    }

    IEnumerator LoadXML(string FileName)
    {
        string FullFileName = url + FileName;
        WWW www = new WWW(FullFileName);
        yield return www;

        if (string.IsNullOrEmpty(www.error))    //下载失败时不拿错误内容覆盖本地文件
        {
            WriteXml(FileName, www.text);
        }
    }

    /// <summary>
    /// The file name is joined straight onto the platform folder, so no subfolders are created.
    /// </summary>
    public void WriteXml(string FileName, string textmemo)
    {
        string data_path = "";
        if (Application.platform == RuntimePlatform.Android)
        {
            data_path = Application.persistentDataPath + "/" + FileName;
            SaveFile(data_path, textmemo);
        }
        else
        {
            data_path = Application.streamingAssetsPath + "/" + FileName;
            try
            {
                SaveFile(data_path, textmemo);
            }
            catch (Exception e) when (e is UnauthorizedAccessException || e is IOException)
            {
                print(e.Message);   //StreamingAssets 只读时照样写下面 persistentDataPath 的副本
            }

            data_path = Application.persistentDataPath + "/" + FileName;
            SaveFile(data_path, textmemo);
        }
    }

    public void SaveFile(string Path, string information)
    {
        // FileMode.Create replaces any existing file; the text is written as UTF-8 bytes.
        FileStream stream = new FileStream(Path, FileMode.Create);
        byte[] data = System.Text.Encoding.UTF8.GetBytes(information);
        stream.Write(data, 0, data.Length);
        stream.Flush();
        stream.Close();
        stream.Dispose();
    }
}
