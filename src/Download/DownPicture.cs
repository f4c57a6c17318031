/*
 * Downloads a fixed set of PNG images from an image server and saves them under
 * Application.dataPath/Resources/image. Start requests every name through downloadpic. downloadpic
 * skips any file already on disk and otherwise starts its own GetImage coroutine, so several
 * downloads can be in flight at once and finish in any order.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 从图片服务器下载图片（测试用）
/// </summary>
public class DownPicture : MonoBehaviour
{

    private WWW _www;
    private string _filePath;
    /// <summary>
    /// Keeps the most recent downloaded texture. Each successful download destroys the previous
    /// texture before storing the new one.
    /// </summary>
    private Texture2D _newTexture;

    // Use this for initialization
    void Start()
    {
        //加载服务器要求的全套图片
        downloadpic("Islandsmap.png");
        downloadpic("Homeisland.png");
        downloadpic("china.png");
        downloadpic("quickquestion.png");
        downloadpic("best.png");
        downloadpic("shopsales.png");
        downloadpic("viewbids.png");
        downloadpic("dept_duty.png");
        downloadpic("loading.png");
        downloadpic("province.png");
        downloadpic("dept_desideview.png");
        downloadpic("blackboard.png");
        downloadpic("productname.png");
        downloadpic("blackbackground.png");
        downloadpic("SurveyReport.png");
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void downloadpic(string filename)
    {




        // The path is rebuilt on each call, so the field holds whatever name was requested last.
        _filePath = Application.dataPath + "/Resources/image/" + filename + "";
        System.IO.Directory.CreateDirectory(Application.dataPath + "/Resources/image");
        // An existing file is never re-downloaded or refreshed.
        if (System.IO.File.Exists(_filePath))
        {
            Debug.Log("文件已存在");
            return;
        }
        Debug.Log("文件开始下载");
        StartCoroutine(GetImage(filename));
    }


    IEnumerator GetImage(string filename)
    {
        string url = "http://www.game-assets.example/img/download/" + filename;
        string _filePath = Application.dataPath + "/Resources/image/" + filename + "";
        WWW _www = new WWW(url);
        // The coroutine resumes here once the request has finished, whether it succeeded or
        // failed.
        yield return _www;
        if (_www.isDone)
        {
            //检查不是无 必须进行！
            if (_www.error != null)
            {
                // Failures are only printed, and no file is written for them.
                if (_www.error.Length > 0)
                {
                    print("异常：url=" + url + " \r\n   \r\n[" + _www.error + "|\r\n" + _www.text + "]");
                }
            }
            else
            {
                //输出图片为png
                if (_newTexture != null) Destroy(_newTexture);
                _newTexture = _www.texture;
                // The texture is re-encoded to PNG before saving, so the file holds the decoded
                // image rather than the raw response bytes.
                byte[] pngData = _newTexture.EncodeToPNG();
                System.IO.File.WriteAllBytes(_filePath, pngData);
            }

        }
        // The request is disposed on both the success and the error path.
        _www.Dispose();
    }
}
