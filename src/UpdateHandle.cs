/*
 * Runs a game's startup resource update and then loads the login scene. Start shows rotating tips
 * and runs StartUpdate, which gets the update server address, refreshes the local file list when
 * its MD5 differs from the server's, and queues every listed file whose local MD5 does not match.
 * If anything is queued, a download prompt appears and BeginUpdate starts the downloads. Update
 * then polls one WWW request per frame. Failed files go to a retry list, and files that fail again
 * are reported. When nothing is left to fetch, OnUpdateFinish loads "FaceLogin".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using System.Collections;

public class UpdateHandle : MonoBehaviour
{
	/// <summary>
	/// One entry of the file list: relative path, expected MD5, size, and the request in flight
	/// while that entry downloads.
	/// </summary>
	public class UpdateInfo {
		public string name;
		public string path;
		public string md5;
		public int size;
		public WWW www;
	}

	//热更新部分
	public enum UpdateStatus{
		notyetstart,
		updating,
		secondupdate,
		end,
		loading,
		notneedstart,
	}

	//要求登陆状态
	public SdkInit.LoginType m_loginType;
	public LoginHandle loginHandle;
	
	public UISlider m_processbarDetail;
	public UISprite m_blinkDetail;
	public UILabel m_labelDetail;
	
	public UISlider m_processbarTotal;
	public UISprite m_blinkTotal;
	public UILabel m_labelTotal;
	
	public UILabel m_labelTips;
	public UISprite m_spriteTips;
	public float m_tipsIntervalTime;
	public TextAsset m_tipsText;
	
	public float m_processLength;
	/// <summary>
	/// Counts consecutive frames in which total progress did not change; it is compared against
	/// m_firstDownLoadTimeout.
	/// </summary>
	private int m_curTimeout;
	public float m_firstDownLoadTimeout;
	public float m_secondDownLoadTimeout;
	
	public static bool update_fin;


	private WarmmingInfo[]  _warmming;
	private Dictionary<int,WarmmingInfo> warmming  = new Dictionary<int, WarmmingInfo>();
	private List<UpdateInfo> m_updateInfoList = new List<UpdateInfo>();
	
	/// <summary>
	/// Indexes into m_updateInfoList of files still to fetch in the first pass, consumed from the
	/// front.
	/// </summary>
	private List<int> m_firstDownList = new List<int>();
	private List<int> m_secondDownList = new List<int>();
	// The second pass tries each file of m_secondDownList once; what still fails stays in the list.
	private int m_secondPos = 0;
	/// <summary>
	/// Index of the entry being downloaded; it stays -1 until UpdateNext picks one, and Update only
	/// reads it in the states UpdateNext sets.
	/// </summary>
	private int m_curLoadPos = -1;
	
	/// <summary>
	/// Sum of sizes written so far, used with the current file's partial progress for the total
	/// bar.
	/// </summary>
	private int m_totalDownSize = 0;
	private int m_totalSize = 0;
	private int m_totalBeDownSize = 0;
	
	private UpdateStatus m_status = UpdateStatus.notyetstart;
	
	public static string  m_md5ValuePath = "/md5.txt";
	
	public static string m_configFile = "update.txt";
	
	
	
	private static Dictionary<string,int> wq;


	IEnumerator Start()
	{
		SdkInit.SendClientRecord(SdkInit.RecordStep.UpdateBegin);

		m_labelTotal.text = "總進度：0%";
		m_labelDetail.text = "正在檢驗游戲版本！";

		InitTips();

		StartCoroutine(StartUpdate());
		
		yield break;
	}
	
	IEnumerator StartUpdate()
	{
		Debug.Log(UpdateSystem.GetFileSystemPath(string.Empty));
		Debug.Log(UpdateSystem.GetAssetBundlePath(string.Empty));
		// ParseConfigFile needs the local list on disk, so it waits for this coroutine to finish.
		yield return StartCoroutine(VarifyConfigFile());
		ParseConfigFile();
		
		m_totalBeDownSize = GetTotalUpdateFileSize();
		if(m_totalBeDownSize > 0)
		{
			GameObject res = Resources.Load("UI/Login/NeedDownTips") as GameObject;
			GameObject resobj = Instantiate(res) as GameObject;
			resobj.name = res.name;
			resobj.transform.parent = this.transform;
			resobj.transform.localPosition = res.transform.localPosition;
			resobj.transform.localScale = res.transform.localScale;
			
			// For example, a total of 2500 shows "2.5MB", and a total of 40 gives 0.04, which is
			// raised to 0.1.
			float mbsize = ((float)m_totalBeDownSize) / 1000.0f;
			mbsize = (mbsize>0.1f)?mbsize:0.1f;
			(resobj.transform.FindChild("Tips2").GetComponent<UILabel>() as UILabel).text = "本次更新: " + mbsize.ToString("F1") + "MB";
		}
		else
		{
			m_status = UpdateStatus.notneedstart;
		}
	}

	private void InitTips(){
		
		_warmming = CsvImporter.Parser<WarmmingInfo>(m_tipsText.bytes);
		
		
		foreach(WarmmingInfo temp in _warmming){
			
			// When several tips share an id, only the first one is kept in the dictionary.
			if(warmming.ContainsKey(temp.id)){
				continue;
			}
			
			warmming.Add(temp.id, temp);
		}
		
		StartCoroutine(ShowTips());
	}
	
	/// <summary>
	/// Shows one random tip, waits m_tipsIntervalTime, then starts itself again, so tips keep
	/// rotating while this object lives.
	/// </summary>
	private IEnumerator ShowTips(){
		
		WarmmingInfo[] TempWarmming = _warmming;
		int count = TempWarmming.Length;
		int tipIndex = UnityEngine.Random.Range(0,count-1);
		
		m_spriteTips.enabled = true;

		m_labelTips.text = "[228B22]" + TempWarmming[tipIndex].tex;  
		
		yield return new WaitForSeconds(m_tipsIntervalTime);
		
		StartCoroutine(ShowTips());
		yield break;
	}
	
	void Update()
	{	
		
		if(m_status == UpdateStatus.updating || m_status == UpdateStatus.secondupdate)
		{
			if(m_updateInfoList[m_curLoadPos].www != null)
			{
				UpdateInfo info = m_updateInfoList[m_curLoadPos];
				m_labelDetail.text = "正在更新：" + info.name + "... " + info.www.progress.ToString("p1");
				m_processbarDetail.sliderValue = info.www.progress;
				
				// With 1000 already written, a 400-size file at 50% and 2000 to fetch, progress is
				// (200+1000)/2000 = 0.6.
				float progress = (info.www.progress * info.size + m_totalDownSize)/ m_totalBeDownSize;
				m_labelTotal.text = "總進度：" + progress.ToString("p1");
				if (m_processbarTotal.sliderValue != progress)
				{
					m_processbarTotal.sliderValue = progress;
					m_curTimeout = 0;
				}
				else
				{
					m_curTimeout++;
				}

				
				if(info.www.error == null || info.www.error == string.Empty)
				{
					// A finished download whose path leaves the update folder or whose bytes fail
					// the MD5 is not written. It moves to the retry list instead.
					if(info.www.isDone && (!IsInsideUpdateFolder(info.path) || !MatchesMd5(info.www.bytes, info.md5)))
					{
						m_firstDownList.Remove(m_curLoadPos);
						if(!m_secondDownList.Contains(m_curLoadPos))
							m_secondDownList.Add(m_curLoadPos);
						UpdateNext();
					}
					else if(info.www.isDone)
					{
						
						// The coroutine has no yield before its work, so the file is written
						// before StartCoroutine returns.
						StartCoroutine(WriteStreamToFile(UpdateSystem.GetFileSystemPath(info.path), info.www.bytes));
						m_totalDownSize += info.size;
						info.www = null;
						if(m_status == UpdateStatus.updating)
						{
							m_firstDownList.RemoveAt(0);
						}
						else if(m_status == UpdateStatus.secondupdate)
						{
							// UpdateNext already advanced m_secondPos past this entry, so stepping
							// back removes it and leaves the position on the next unvisited one.
							// For example, with [3,7] and position 1 after picking 3, removal
							// leaves [7] at position 0.
							m_secondDownList.RemoveAt(--m_secondPos);
						}
						UpdateNext();
					}
					else if(m_curTimeout > m_firstDownLoadTimeout)
					{
						// When no progress has been seen for too long, the request is dropped.
						// During the second pass the entry simply stays in m_secondDownList.
						info.www = null;
						m_firstDownList.Remove(m_curLoadPos);
						if(m_status != UpdateStatus.secondupdate && !m_secondDownList.Contains(m_curLoadPos))
							m_secondDownList.Add(m_curLoadPos);
						UpdateNext();
					}
				}
				else
				{
					m_firstDownList.Remove(m_curLoadPos);
					if(!m_secondDownList.Contains(m_curLoadPos))
						m_secondDownList.Add(m_curLoadPos);
					UpdateNext();
				}
			}
		}
		
		else if(m_status == UpdateStatus.end)
		{
			// This runs every frame in the end state. OnUpdateFinish switches to loading, so the
			// scene change is requested once.
			if(m_secondDownList.Count == 0)
			{
				m_labelDetail.text = "更新完成";
				m_labelTotal.text = "更新完成，正在初始化登入！";
				m_processbarDetail.sliderValue = 1.0f;
				m_processbarTotal.sliderValue = 1.0f;
				
				OnUpdateFinish();
			}
			else
			{
				m_labelDetail.text = "[ff2222]有" + m_secondDownList.Count + "個資源文件更新失敗！";
				m_labelTotal.text = "[ff2222]更新未完成，請重新進入游戲后繼續更新操作！";
			}
		}
		
		else if(m_status == UpdateStatus.notneedstart)
		{
			m_labelDetail.text = "版本校驗成功...";
			m_labelTotal.text = "沒有資源需要更新，正在進入游戲！";
			m_processbarDetail.sliderValue = 1.0f;
			m_processbarTotal.sliderValue = 1.0f;
			
			OnUpdateFinish();
		}
	}
	
	/// <summary>
	/// Resolves both paths to full form and needs the target to start with the update folder,
	/// ending in a separator, and to be longer than it. A path that resolves above the folder, or
	/// to the folder itself, is rejected.
	/// </summary>
	private static bool IsInsideUpdateFolder(string path)
	{
		if(string.IsNullOrEmpty(path))
		{
			return false;
		}
		string baseDir = System.IO.Path.GetFullPath(UpdateSystem.GetFileSystemPath(string.Empty));
		if(!baseDir.EndsWith("/") && !baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
		{
			baseDir += System.IO.Path.DirectorySeparatorChar;
		}
		string fullPath = System.IO.Path.GetFullPath(UpdateSystem.GetFileSystemPath(path));
		return fullPath.Length > baseDir.Length && fullPath.StartsWith(baseDir, StringComparison.Ordinal);
	}
	
	/// <summary>
	/// Compares the hex digest of the bytes with the expected string, ignoring case and surrounding
	/// spaces. A null on either side counts as a mismatch.
	/// </summary>
	private static bool MatchesMd5(byte[] data, string md5)
	{
		if(data == null || md5 == null)
		{
			return false;
		}
		MD5 hasher = new MD5CryptoServiceProvider();
		byte[] hash = hasher.ComputeHash(data);
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			sb.Append(hash[i].ToString("x2"));
		}
		return sb.ToString().ToUpper() == md5.Trim().ToUpper();
	}
	
	IEnumerator WriteStreamToFile(string path, byte[] stream)
	{
		
		string dir = path.Substring(0, path.LastIndexOf('/'));
		Directory.CreateDirectory(dir);
		
		FileStream fs = new FileStream(path, FileMode.Create);
		fs.Write(stream, 0, stream.Length);
		fs.Close();
		
		yield break;
	}
	
	/// <summary>
	/// Returns a lowercase hex digest, or "file exception" when the file cannot be opened or read.
	/// A missing local file therefore never matches a listed hex MD5 and gets queued.
	/// </summary>
	public static string GetMD5HashFromFile(string fileName)
	{
		try
		{
			FileStream file = new FileStream(fileName, System.IO.FileMode.Open);
			System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			byte[] retVal = md5.ComputeHash(file);
			file.Close();
			
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < retVal.Length; i++)
			{
				sb.Append(retVal[i].ToString("x2"));
			}
			return sb.ToString();
		}
		catch (Exception)
		{
			return "file exception";
		}
	}
	
	/// <summary>
	/// The directory is taken up to the last '/', so the resolved path must contain one or
	/// Substring throws.
	/// </summary>
	public static bool WriteLocalFile(string path, byte[] data)
	{
		
		string configFilePath = UpdateSystem.GetFileSystemPath(path);
		string dir = configFilePath.Substring(0, configFilePath.LastIndexOf('/'));
		Directory.CreateDirectory(dir);
		
		FileStream fs = new FileStream(configFilePath, FileMode.Create);
		fs.Write(data, 0, data.Length);
		fs.Close();
		
		return true;
	}
	
	/// <summary>
	/// The text of the POST reply becomes the base address for the remote MD5 file and for later
	/// remote paths.
	/// </summary>
	IEnumerator VarifyConfigFile()
	{
		WWWForm form = new WWWForm ();
		
		form.AddField ("paramForm","1");
		
		WWW serverWww = new WWW(SdkInit.g_downserver, form);
		
		yield return serverWww;
	
		SdkInit.g_updateServer = serverWww.text;

		Debug.Log(SdkInit.g_updateServer);
		
		WWW www = new WWW(SdkInit.g_updateServer + m_md5ValuePath);
		Debug.Log(SdkInit.g_updateServer + m_md5ValuePath);
		yield return www;
		string wwwMd5 = Encoding.Default.GetString(www.bytes);
		
		// A missing local list also hashes to "file exception", so a first start always downloads
		// the list.
		if (!checkLocalMd5Match(wwwMd5))
		{
			m_labelDetail.text = "正在準備配置文件...";
			www = new WWW(UpdateSystem.GetRemotePath(m_configFile));
			yield return www;
			// A failed download keeps the local list; only a first start writes what came.
			if (string.IsNullOrEmpty(www.error) || !File.Exists(UpdateSystem.GetFileSystemPath(m_configFile)))
				WriteLocalFile(m_configFile, www.bytes);
		}
	}
	
	public static bool checkLocalMd5Match(string newmd5)
	{
		string configFilePath = UpdateSystem.GetFileSystemPath(m_configFile);
		
		string oldmd5 = GetMD5HashFromFile(configFilePath);
		
		oldmd5 = oldmd5.ToUpper();
		string newmd5Upper = newmd5.ToUpper();
		Debug.Log("new: " + newmd5Upper + ", old: " + oldmd5);
		if (oldmd5 == newmd5Upper)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Reads "key:value" lines. Each "name" starts a new entry, and later "path", "md5" and "size"
	/// lines fill the most recent one. Keys before the first name, blank lines and lines without
	/// exactly one ':' are ignored.
	/// </summary>
	private void ParseConfigFile()
	{
		m_updateInfoList.Clear();
		
		string configFilePath = UpdateSystem.GetFileSystemPath(m_configFile);
		FileStream fs = new FileStream(configFilePath, FileMode.Open);	
		StreamReader sr = new StreamReader(fs);
		string str = string.Empty;
		UpdateInfo info = null;
		while((str = sr.ReadLine()) != null)
		{
			str = str.Trim();
			if(str == string.Empty)
			{
				continue;
			}
			string[] kv = str.Split(new char[]{':'});
			if(kv.Length == 2)
			{
				string key = kv[0].Trim();
				string value = kv[1].Trim();
				switch(key)
				{
				case "name":
					info = new UpdateInfo();
					info.name = value;
					m_updateInfoList.Add(info);
					break;
				case "path":
					if(info != null)
					{
						info.path = value;
					}
					break;
				case "md5":
					if(info != null)
					{
						info.md5 = value;
					}
					break;
				case "size":
					if(info != null)
					{
						// Convert.ToInt32 throws on a non-numeric size, which stops the parse.
						info.size = Convert.ToInt32(value);
						m_totalSize += info.size;
					}
					break;				
				default:
					break;
				}
			}
		}
		sr.Close();
		fs.Close();
	}
	
	
	/// <summary>
	/// Also fills m_firstDownList in list order with the index of each entry to fetch.
	/// </summary>
	private int GetTotalUpdateFileSize()
	{
		int ret = 0;
		
		for(int i = 0; i < m_updateInfoList.Count; ++ i)
		{
			UpdateInfo info = m_updateInfoList[i];
			string localMd5 = GetMD5HashFromFile(UpdateSystem.GetFileSystemPath(info.path));
			if(localMd5.ToUpper() != info.md5.ToUpper())
			{
				ret += info.size;
				m_firstDownList.Add(i);
			}
		}
		
		return ret;
	}
	
	private void UpdateNext()
	{		
		// Once the second pass has started, the first list is not consulted again, even if it
		// still holds entries.
		if(m_status != UpdateStatus.secondupdate && m_firstDownList.Count > 0)
		{
			m_curLoadPos = m_firstDownList[0];

			UpdateInfo info = m_updateInfoList[m_curLoadPos];
			string strpath = UpdateSystem.GetRemotePath(info.path);
			info.www = new WWW(strpath);
			
			Debug.Log(strpath);
			
			m_status = UpdateStatus.updating;
		}
		else if(m_secondPos < m_secondDownList.Count)
		{
			// The position moves past this entry whether the retry succeeds or not, so each retry
			// entry is tried once.
			m_curLoadPos = m_secondDownList[m_secondPos++];
			
			UpdateInfo info = m_updateInfoList[m_curLoadPos];
			info.www = new WWW(UpdateSystem.GetRemotePath(info.path));
			
			m_status = UpdateStatus.secondupdate;
		}
		else
		{
			m_status = UpdateStatus.end;
		}
	}
	
	private void OnUpdateFinish()
	{
		SdkInit.SendClientRecord(SdkInit.RecordStep.UpdateEnd);
		
		// Leaving the updating states stops Update from calling this again while the scene loads.
		m_status = UpdateStatus.loading;
		
		Application.LoadLevel("FaceLogin");
	}
	
	/// <summary>
	/// Escape either asks the Android SDK to exit under the v91 login type, or shows a confirmation
	/// box whose cancel handler is OnCancelResponse.
	/// </summary>
	void LateUpdate()
	{		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(SdkInit.g_loginType == SdkInit.LoginType.v91)
			{
				SdkInit.CallAndroidSdkObjFun("exitGame", new object[0]);
			}
			else
			{
				UIManager.ConfirmMessageBox(this.transform, "確定要退出游戲嗎？", "OnCancelResponse", "OnYes");
			}
		}
	}
	
	public void OnCancelResponse()
	{
	
		_System.Exit();
	}
	
	private void CheckSumFile()
	{}

	
	public void BeginUpdate()
	{
		UpdateNext();
	}
	
	
	public void OnLoginSuccess()
	{
		m_labelDetail.text = "登陸成功";
		m_labelTotal.text = "登陸成功，正在進入游戲！";
	}
}
