using System.Collections;
using UnityEngine;
using System.IO;
using System.Text;

/// <summary>
/// Holds file helpers for the persistent data directory. Only the static members and LoadXML carry
/// behaviour.
/// </summary>
public class FileOpt : MonoBehaviour {
	public Web WebComponent;
	void Start () {
	}
	void Update () {

	} 

	public void SetFileName(string filename) {

	}
	/// <summary>
	/// 读取文件
	/// </summary>
	/// <returns>The file.</returns>
	/// <param name="FileName">File name.</param>
	public static string ReadFile(string FileName) {
		// Stays empty if the file is missing or any IOException is thrown, so callers get ""
		// rather than an exception. FileNotFoundException is an IOException.
		string dataholder = "";
		var temppath = Application.persistentDataPath + "/" + FileName;
		try {
			
			var sr = new FileStream(temppath, FileMode.Open);
			if (sr != null) {
				int len = (int) sr.Length;
				var buffer = new byte[len];
				var rnum = sr.Read(buffer, 0, buffer.Length);
				dataholder = System.Text.Encoding.UTF8.GetString(buffer);
				sr.Close();
			}
		}
		catch (IOException e) {
			print (e.Message);
		}
		return dataholder;
	}
	public void downloadxml() {
	}
	/// <summary>
	/// Field initializer, so DB.WebDownloadUrl() runs when the component is constructed, not on
	/// each load.
	/// </summary>
	string url = DB.WebDownloadUrl();
	/// <summary>
	/// loads the xml.
	/// </summary>
	/// <returns>The xml.</returns>
	/// <param name="FileName">File name.</param>
	IEnumerator LoadXML(string FileName) {
		string FullFileName = url + FileName;
		WWW www = new WWW(FullFileName);
		yield return www;
		FileOpt.WriteXml(FileName, www.text);
	}
	/// <summary>
	/// 写入XML
	/// </summary>
	/// <param name="FileName">File name.</param>
	/// <param name="textmemo">Textmemo.</param>
	public static void WriteXml(string FileName, string textmemo) {
		string tempFilePath = "";
		if (Application.platform == RuntimePlatform.Android) {
			tempFilePath = Application.persistentDataPath + "/" + FileName;
		} else {
			tempFilePath = Application.persistentDataPath + "/" + FileName;	//与 ReadFile 读的同一个目录
		}

		// SaveFile appends to an existing file. Writing the same name twice keeps both texts, each
		// followed by a line break.
		SaveFile(tempFilePath, textmemo);
	}
	/// <summary>
	/// 保存文件
	/// </summary>
	/// <param name="Path">Path.</param>
	/// <param name="information">Information.</param>
	public static void SaveFile(string Path, string information) {
		//判断文件是否存在，如果存在则追加写入，如果不存在则创建文件再写入 
		if (File.Exists(Path)) {
			//返回一个System.IO.FileStream对象，访问指定的Path路径下的文件 ,追加 
			FileStream fs1 = new FileStream(Path, FileMode.Append);
			StreamWriter sw = new StreamWriter(fs1);  
			//开始写入 
			sw.WriteLine(information); 
			//清空缓冲区 
			sw.Close(); 
			//关闭流 
			sw.Dispose(); 
		} else { 
			//创建 
			FileStream fs = new FileStream(Path, FileMode.OpenOrCreate); 
			// Reached only when the file did not exist, so OpenOrCreate always creates it here.
			StreamWriter sw = new StreamWriter(fs); 
			//开始写入 
			sw.WriteLine(information); 
			//清空缓冲区 
			sw.Close(); 
			//关闭流 
			sw.Dispose(); 
		} 
	}
	//创建文件夹
	/// <summary>
	/// 创建文件夹
	/// </summary>
	/// <returns>The folder.</returns>
	/// <param name="path">Path.</param>
	/// <param name="FolderName">Folder name.</param>
	public static string CreateFolder(string path, string FolderName) {
		// No separator is added, so path must end with "/". For example "a/" + "b" gives "a/b",
		// but "a" + "b" gives "ab".
		string tempFolderName = path + FolderName;
		if(!Directory.Exists(tempFolderName)) {
			Directory.CreateDirectory(tempFolderName);
		}
		return tempFolderName;
	}
	/// <summary>
	/// 记录LOG
	/// </summary>
	/// <param name="logtext">Logtext.</param>
	public static void WriteLog(string logtext) {
		// Every call appends one line to this file in persistentDataPath, so the log only grows.
		WriteXml ("MakerGameLog.txt", logtext);
	}
}
