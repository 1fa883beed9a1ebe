/*
 * Manages asset bundles, local image files and three kinds of downloads, reaching data paths and
 * services through m_ControlMgr. Bundle loading uses the streamingAssets copy when the pack name
 * is in the shipped-pack list read in Start, and the persistentDataPath copy otherwise; it keeps
 * one SingleABLoader, which the F_Get*InResPack getters read from. PNG downloads go through
 * ListQueue one at a time: F_DownLoadFile enqueues, StartQueue starts DownImgToLocal, and each
 * finished item calls StartQueue again. A single resource pack download runs either as a WWW
 * coroutine or, when m_IfFtp is set, on a background thread that resumes a .tmp file. Update
 * watches both pack download modes and the queue for stalls, and reports failure through the
 * stored callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using NetManager;
using ABFW;
/// <summary>
/// One pending PNG download in ListQueue: the source url, the save path relative to V_ResPath, and
/// the callback that DownImgToLocal calls with that path or with an empty string.
/// </summary>
public class PostQueueInfo2
{
    public string url;
    public string PathName;
    public RequestCallbackStringTable callBackFun;
}
public class ResHelper : ViewBase {
    /// <summary>
    /// Bundles loaded by GetTextureInResPack, keyed by pack name. That coroutine clears the
    /// dictionary before each add, so it holds at most one entry. F_LoadResPack never adds to it.
    /// </summary>
    private Dictionary<string, AssetBundle> m_ResPack = new Dictionary<string, AssetBundle>();
    public bool IconDownLoadStart = false;
    public int IconDownLoadNum = 0;
    public int IconDownLoadMax = 5;

    //====================================================================

    private float m_timeDownLoadResGo = 0;          //更新资源计时器
    /// <summary>
    /// Stall check interval for the non-FTP mode, in seconds: every 60 seconds Update compares WWW
    /// progress with the sample kept in readCountAll.
    /// </summary>
    private float m_timeDownLoadRes = 60f;           //更新资源计时器重置
    /// <summary>
    /// Last sampled WWW progress, from 0 to 1, used by that stall check.
    /// </summary>
    private float readCountAll = 0;

    /// <summary>
    /// Seconds since the queue last started or finished an item. StartQueue and DownImgToLocal both
    /// reset it, so the 10 second timeout applies to each item, not to the whole queue.
    /// </summary>
    private float m_DownLoadQueueTimeGo = 0;        //队列下载计时器
    private float m_DownLoadQueueTimeOut = 10f;     //队列下载超时时间

    public Queue<PostQueueInfo2> ListQueue = new Queue<PostQueueInfo2>();
    /// <summary>
    /// False while one queued item is in flight. StartQueue returns early until DownImgToLocal sets
    /// it back, so queued downloads run strictly one after another.
    /// </summary>
    private bool PostQueueIdle = true;              //处理队列时
    private bool m_DownLoadQueueWorking = false;    //当前队列运行状态

    //*********************多线程下载
    public bool m_IfFtp = false;
    /// <summary>
    /// The only bundle loader. F_LoadResPack disposes it before replacing it, and getObjFromResPack
    /// reads every asset from it.
    /// </summary>
    private SingleABLoader _LoadObj = null;
    private DelLoadComplete _LoadLoadCompleteHandle = null;

    private ScenceView ScenceViewObj;

    private FileStream m_DownLoadFileStream;//写入的临时文件
    private FtpWebRequest m_FtpDownRequest;
    private FtpWebResponse response;
    private Stream ftpStream;
    private long m_startTime;
    /// <summary>
    /// FTP stall limit in DateTime ticks: 10000 * 60000 = 600,000,000 ticks of 100 ns each, which
    /// is 60 seconds since the last chunk was written.
    /// </summary>
    private float m_TimeOutWait = 10000F* 60000f;
    private string m_DownFileTmpPath = string.Empty;//下载的临时文件夹路径
    private string m_DownFilePath = string.Empty; //文件路径全称
    private string m_DownUrl = string.Empty;//下载路径
    /// <summary>
    /// Credentials sent with both FTP requests in DownLoadingFun.
    /// </summary>
    private string m_FtpUserName = "FTP_USERNAME";
    private string m_FtpPassWord = "FTP_PASSWORD";
    //*********************
    public string V_DownLoadName = string.Empty;//下载的资源名
    public RequestCallbackStringTable DownFinsh_CallBack = null;
    /// <summary>
    /// Overwritten by the FTP SIZE reply in DownLoadingFun; compared with V_FinshFileSize, it gives
    /// download progress.
    /// </summary>
    public long V_DownFileSize = 10000000;//下载文件的大小
    /// <summary>
    /// Set false by whichever of the worker, Update's timeout or StopDownLoad ends the download.
    /// The error handlers check it first, so a download ended elsewhere is not cleaned up or
    /// reported twice.
    /// </summary>
    public bool V_IsDownFile = false;//是否在下载文件
    /// <summary>
    /// Bytes written so far. In FTP mode it starts at the length of a resumed .tmp file and is also
    /// used as the FTP ContentOffset.
    /// </summary>
    public long V_FinshFileSize = 0;//完成下载的文件
    public bool m_IfDownLoadNExtLevel = false;//是否优先下载后续关卡
    private Thread m_tmpThread;
    public WWW downRes;
    /// <summary>
    /// Names of packs shipped under streamingAssets. Packs named here load from there instead of
    /// from persistentDataPath.
    /// </summary>
    private List<string> m_HasMissionResName;
    // Use this for initialization
    void Start()
    {
        // The pack list must be read here before any bundle load, because F_IsHasMissionRes
        // returns false while the list is null.
        safeUseDB();
        InitHasMissionResInfo();
    }

    void Update()
    {
        // Pack download watchdog. In FTP mode the limit is measured from m_startTime, which the
        // worker refreshes after every chunk, so only a stall longer than 60 seconds aborts.
        if (V_IsDownFile)
        {
            if (m_IfFtp)
            {
                if (System.DateTime.Now.Ticks - m_startTime > m_TimeOutWait)
                {
                    V_IsDownFile = false;
                    Debug.Log("下载过程1");
                    // Abort raises ThreadAbortException in DownLoadingFun. Its catch finds
                    // V_IsDownFile already false and skips its own cleanup and callback, so the
                    // failure is reported only once, from here.
                    m_tmpThread.Abort();
                    Debug.Log("下载过程2");
                    m_DownLoadFileStream.Close();
                    Debug.Log("下载过程3");
                    if (ftpStream != null)
                    {
                        Debug.Log("下载过程4");
                    }
                    if (response != null)
                    {
                        Debug.Log("下载过程5");
                    }
                    if (DownFinsh_CallBack != null)
                    {
                        Debug.Log("下载超时");
                        // Pack download callbacks receive "0" for failure and "1" for success; the
                        // image queue callbacks instead receive a path or an empty string.
                        DownFinsh_CallBack("0");
                    }
                }

            }
            else
            {
                m_timeDownLoadResGo += Time.deltaTime;
                if (m_timeDownLoadResGo > m_timeDownLoadRes)
                {
                    m_timeDownLoadResGo = 0;

                    // Progress barely moved over 60 seconds. Example: sampled at 0.35 after 60 s
                    // and still 0.35 after 120 s, the difference is under 0.0001, so the download
                    // is dropped; had it reached 0.50, that value would become the new sample.
                    if (downRes.progress - readCountAll < 0.0001)
                    {
                        readCountAll = 0;
                        V_IsDownFile = false;

                        // Stopping by name works because F_StartDownLoadResPack starts this
                        // coroutine with the same string name.
                        StopCoroutine("DownResToLocal");

                        downRes.Dispose();
                        downRes = null;
                       

                        Debug.Log("下载过程Abort");
                        if (DownFinsh_CallBack != null)
                        {
                            Debug.Log("下载超时");
                            DownFinsh_CallBack("0");
                        }
                    }
                    else
                    {
                        readCountAll = downRes.progress;
                    }
                }
            }
        }

        // Queue watchdog: if the in-flight item has not finished within 10 seconds, every waiting
        // item is discarded without its callback and StartQueue runs; with the queue now empty,
        // that only clears m_DownLoadQueueWorking. The in-flight coroutine keeps running and still
        // calls StartQueue when it ends.
        if(m_DownLoadQueueWorking)
        {
            m_DownLoadQueueTimeGo += Time.deltaTime;
            if (m_DownLoadQueueTimeGo > m_DownLoadQueueTimeOut)
            {
                Debug.Log("下载超时,清空队列");
                m_DownLoadQueueWorking = false;
                m_DownLoadQueueTimeGo = 0;
                ListQueue.Clear();
                PostQueueIdle = true;
                StartQueue();
            }
        }
    }

    /// <summary>
    /// Releases the current SingleABLoader. The F_Get*InResPack getters cannot be used again until
    /// F_LoadResPack runs.
    /// </summary>
    public void DisposeResPack()
    {
        if (_LoadObj != null)
        {
            Debug.LogError("卸载AB包");

            _LoadObj.DisposeALL();
            _LoadObj = null;
        }
    }

    /// <summary>
    /// AB包仅支持同时加载一个
    /// </summary>
    /// <param name="name"></param>
    /// <param name="path"></param>
    public void F_LoadResPack(string name,string path,DelLoadComplete LoadComplete,bool isTestExits = true)
    {
        // Only one bundle loader exists at a time, so the previous one is disposed before a new
        // load starts.
        if (_LoadObj != null)
        {
            Debug.LogError("卸载前AB包");

            _LoadObj.DisposeALL();
            _LoadObj = null;
        }

        Debug.LogError("开始加载AB包:" + name);

        // The path is lowercased both for the file URL and for the first argument given to
        // SingleABLoader.
        path = path.ToLower();
        _LoadLoadCompleteHandle = LoadComplete;
        string TmpPath = string.Empty;
        string AllPath = string.Empty;
        if(F_IsHasMissionRes(name))
        {
            TmpPath = Path.Combine(Application.streamingAssetsPath, path);

            if (Application.platform == RuntimePlatform.Android)
            {
                AllPath = TmpPath;
            }
            else
            {
                AllPath = "file://" + TmpPath;
            } 
        }
        else
        {
            TmpPath = Path.Combine(Application.persistentDataPath, path);
            AllPath = "file://" + TmpPath;
        }

        Debug.LogError("1加载AB包路径为:" + AllPath);

        _LoadObj = new SingleABLoader(path,_LoadLoadCompleteHandle,AllPath);

        // The bundle loads inside this coroutine, so it is not ready yet when F_LoadResPack
        // returns.
        StartCoroutine(_LoadObj.LoadAssetBundle());
    }

    //使用协成后台加载图片
    IEnumerator GetTextureInResPack(string packName, string path,GameObject callBackObj,string BackFun,bool isTestExits)
    {
        // Results go back through SendMessage on callBackObj: "1" when the pack exists or has been
        // stored in m_ResPack, and "-1" when WWW could not open it.
        bool IfStream = false;
        string TmpPath = Path.Combine(Application.persistentDataPath, path);
        string AllPath = string.Empty;
        if (F_IsHasMissionRes(packName))
        {
            IfStream = true;
            TmpPath = Path.Combine(Application.streamingAssetsPath, path);
            AllPath = Application.platform == RuntimePlatform.Android ? TmpPath : "file://" + TmpPath;
        }
        else
        {
            AllPath = "file://" + TmpPath;
            // A pack outside the shipped list, checked with isTestExits set, is reported as
            // present ("1") at once, without reading the file.
            if (isTestExits)
            {
                if(callBackObj != null)
                {
                    callBackObj.SendMessage(BackFun, "1");
                }
                yield break;
            }
        }
         
        Debug.Log("加载资源包路径为：" + AllPath);
        WWW bundle = new WWW(AllPath);
        yield return bundle;

        if (bundle.assetBundle != null)
        {            
            if (isTestExits)
            {
                // In test mode the bundle is opened only to prove it loads, then unloaded together
                // with its assets.
                bundle.assetBundle.Unload(true);
                if(callBackObj != null)
                {
                    callBackObj.SendMessage(BackFun, "1");
                }
            }
            else
            {
                // Loading for use first unloads every earlier bundle in m_ResPack, so only this
                // one remains.
                F_CleanAllLoadResPack();

                if (!m_ResPack.ContainsKey(packName))
                {
                    AssetBundle _tmpAssetBundle = bundle.assetBundle;
                    m_ResPack.Add(packName, _tmpAssetBundle);
                }

                if (callBackObj != null)
                {
                    callBackObj.SendMessage(BackFun, "1");
                }
            }
        }
        else
        {
            Debug.LogError("加载资源包" + packName + "失败，失败原因为：" + bundle.error + "包路径为：" + AllPath);
            if (callBackObj != null)
            {
                callBackObj.SendMessage(BackFun, "-1");
            }
        }
    }

    public bool F_IsLoadResPack(string name)
    {
        // True only for packs stored by GetTextureInResPack; bundles loaded through F_LoadResPack
        // never appear here.
        if (m_ResPack.ContainsKey(name))
            return true;
        return false;
    }

    // 检测关卡资源包是否存在
    public bool F_IsExitsResPackFile(string packName)
    {
        // Checks for ms2/<name>.ab under V_ResPath; for example, "Chapter1" becomes
        // ms2/chapter1.ab. F_IsExitsFileInFile below checks V_StreamPath instead and keeps the
        // name's case.
        packName = packName.ToLower();
        string ResPath = "ms2/" + packName + ".ab";
        return F_IsExitsFileInRes(ResPath);
    }

    public bool F_IsExitsFileInFile(string packName)
    {
        string ResPath = "ms2/" + packName + ".ab";
        return F_IsExitsFileInStream(ResPath);
    }

    #region 获取加载资源包里的内容
    //从资源包里获取图片
    public Texture2D F_GetTextureInResPack(string packName, string ResName)
    {
        // The cast throws InvalidCastException if the asset exists but has another type. A missing
        // asset gives null plus a log line.
        Texture2D _tmpTex = (Texture2D)getObjFromResPack(packName, ResName);
        if (_tmpTex != null)
            return _tmpTex;
        Debug.Log("在资源包：" + packName + "中没有找到图片：" + ResName);
        return null;
    }

    public AudioClip F_GetAudioClipInResPack(string packName, string ResName)
    {
        AudioClip _Clip = (AudioClip)getObjFromResPack(packName, ResName);
        if (_Clip != null)
            return _Clip;
        Debug.Log("在资源包：" + packName + "中没有找到声效：" + ResName);
        return null;
    }

    public string F_GetStringInResPack(string packName, string ResName)
    {
        TextAsset _tmpOgj = (TextAsset)getObjFromResPack(packName, ResName);
        if (_tmpOgj != null)
        {
            string tmpStrInfo = _tmpOgj.text;
            return tmpStrInfo;
        }
        Debug.Log("在资源包：" + packName + "中没有找到配置文件：" + ResName);
        return null;
    }

    //根据包名从资源包中获取物体
    private Object getObjFromResPack(string packName, string ResName)
    {
        // packName plays no part here: the asset is always looked up in the bundle held by
        // _LoadObj. F_LoadResPack must have set it first, or this throws NullReferenceException.
        Object obj = _LoadObj.LoadAsset(ResName, true);
        if (obj != null)
            return obj;
        return null;
    }
    #endregion

    public void F_CleanAllLoadResPack() 
    {
        // Unload(false) frees the bundles but keeps alive any assets already taken from them.
        if (m_ResPack.Count > 0)
        {
            foreach (KeyValuePair<string, AssetBundle> TmpPair in m_ResPack)
            {
                TmpPair.Value.Unload(false);
            }
            m_ResPack.Clear();
        }
    }

    //##############################资源操作
    public bool F_IsExitsFileInRes(string fileName)
    {
        // fileName is relative to V_ResPath, the same root that downloaded packs and saved images
        // are written under.
        string path = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, fileName);
        return File.Exists(path);
    }

    public bool F_IsExitsFileInStream(string fileName)
    {
        string path = Path.Combine(m_ControlMgr.m_DBMgr.V_StreamPath, fileName);
        return File.Exists(path);
    }

    /// <summary>
    /// 保存图片
    /// </summary>
    /// <param name="PathFile"></param>
    /// <param name="Tex"></param>
    public void F_SaveImgFromTexture(string PathFile, Texture2D Tex)
    {
        if (Tex != null && !string.IsNullOrEmpty(PathFile))
        {
             string strPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, PathFile);
             // Cuts the file name off to get its folder. The combined path must contain '/', or
             // LastIndexOf returns -1 and Substring throws. Example: images/a.png gives
             // <V_ResPath>/images.
             strPath = strPath.Substring(0, strPath.LastIndexOf('/'));

             if(!Directory.Exists(strPath))
             {
                 Directory.CreateDirectory(strPath);
             }
             strPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, PathFile);
             byte[] tmpBytes = Tex.EncodeToPNG();
             // Any existing file at this path is overwritten with the PNG encoding.
             File.WriteAllBytes(strPath, tmpBytes);
        }
    }
    /// <summary>
    /// 读取图片
    /// </summary>
    /// <param name="PathFile"></param>
    /// <returns></returns>
    /// 
    public Texture2D F_LoadImgFromResFile(string PathFile)
    {
        if (!string.IsNullOrEmpty(PathFile))
        {
            string path = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, PathFile);

            int Width = 0;
            int height = 0;

            if (File.Exists(path))
            {
                Texture2D Tex2D;
                byte[] fileData = File.ReadAllBytes(path);
                // LoadImage replaces the 0 by 0 size with the size of the decoded image.
                Tex2D = new Texture2D(Width, height);
                Tex2D.LoadImage(fileData);
                return Tex2D;

            }

            
                // Null is returned for an empty path or a missing file.
                return null;
            
        }
        return null;

    }

    public Texture2D F_LoadImgFromStreamFile(string PathFile)
    {
        // Works like F_LoadImgFromResFile, but reads from under V_StreamPath.
        if (!string.IsNullOrEmpty(PathFile))
        {
            string path = Path.Combine(m_ControlMgr.m_DBMgr.V_StreamPath, PathFile);

            int Width = 0;
            int height = 0;

            if (File.Exists(path))
            {
                Texture2D Tex2D;
                byte[] fileData = File.ReadAllBytes(path);
                Tex2D = new Texture2D(Width, height);
                Tex2D.LoadImage(fileData);
                return Tex2D;

            }

            
                return null;
            
        }
        return null;

    }

    public void F_ChangeResTime(string path)
    {
    }

    public List<int> F_GetDateTime()
    {
        // Today's local date as three ints, in year, month, day order.
        List<int> List = new List<int>();
        System.DateTime Now = System.DateTime.Now;
        List.Add(Now.Year);
        List.Add(Now.Month);
        List.Add(Now.Day);

        return List;
    }



    /// <summary>
    /// 删除file
    /// </summary>
    /// <param name="pathName"></param>
    /// <returns></returns>
    public bool F_DeleteFile(string pathName)
    {
        // pathName is relative to V_ResPath; returns false when there was nothing to delete.
        string tmpPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, pathName);
        if (File.Exists(tmpPath))
        {
            System.IO.FileInfo file = new System.IO.FileInfo(tmpPath);
            file.Delete();
            return true;
        }
        return false;
    }

    public void F_DelPathAllFile(string path)
    {
        // Unlike the other delete helpers, path is used as given, not joined to V_ResPath, and
        // only files directly inside it are deleted; subfolders stay.
        if (Directory.Exists(path))
        {
            if (Directory.GetFiles(path).Length > 0)
            {
                foreach (string FileName in Directory.GetFiles(path))
                {
                    File.Delete(FileName);
                }      
            }
        }
    }

    public void F_DeleteOldFile(string tmpPath, int DataTime)
    {
        string FilePath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, tmpPath);


        DirectoryInfo dir = new DirectoryInfo(FilePath);
        if (Directory.Exists(FilePath))
        {
            Debug.LogError("检查" + tmpPath + "文件夹内是否存在过期资源");
            foreach (FileInfo fileInfo in dir.GetFiles())
            {
                // Age is counted from creation time and must exceed DataTime days. Example: with
                // DataTime 7, a file created 7.5 days ago is deleted and one exactly 7 days old is
                // kept.
                if (System.DateTime.Now.Subtract(fileInfo.CreationTime).TotalDays > DataTime)
                {
                    fileInfo.Delete();
                    Debug.LogError("清理过期资源:" + fileInfo.Name);
                }
            }

        }
    }
    public void F_DeleteFileNearActive(string path, float DayTime)
    {
        string FilePath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, path);
        if (Directory.Exists(FilePath))
        {
            if (Directory.GetFiles(FilePath).Length > 0)
            {
                foreach (string FileName in Directory.GetFiles(FilePath))
                {
                    System.DateTime TimeTmp = System.IO.Directory.GetCreationTime(FileName);
                    // Here the test is >=, so with DayTime 7 a file exactly 7 days old is deleted.
                    // Directory.GetCreationTime also accepts file paths.
                    if (System.DateTime.Now.Subtract(TimeTmp).TotalDays >= DayTime)
                    {
                        File.Delete(FileName);
                    }
                }
            }
        }
    }

    public void F_CheckResFileNoWrite()
    {
        string Name = string.Empty;
        string NewFilePath = string.Empty;

        List<int> Resources = new List<int>();
        int tmpInt = 0;
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionNum; i++)
        {
            Name = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(i).name;
            NewFilePath = "ms2/" + Name + ".ab";
            NewFilePath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, NewFilePath);

            if(File.Exists(NewFilePath))
            {
                tmpInt = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(i).Id;
                if(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionResKey() != null)
                {
                    if (!m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionResKey().Contains(tmpInt))
                    {
                        
                    }
                }
            }
        }
    }

    public void F_DeleteFileNearRes(string path, float DayTime)
    {
        List<int> Resources = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionResKey();
        List<int> tmpLi = new List<int>();
        string tmpName = string.Empty;
        string FilePath = string.Empty;
        System.DateTime tmPDateTime;
        tmPDateTime = new System.DateTime();
        if(Resources != null)
        {
            for (int i = 0; i < Resources.Count; i++)
            {
                tmpLi = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionRes(Resources[i]);

                tmPDateTime = new System.DateTime(tmpLi[0], tmpLi[1], tmpLi[2]);

                if (m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById(Resources[i]) != null)
                {
                    tmpName = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById(Resources[i]).name;
                }

                FilePath = path + "/" + tmpName + ".ab";

                FilePath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, FilePath);
                if (File.Exists(FilePath))
                {
                    if (System.DateTime.Now.Subtract(tmPDateTime).TotalDays >= DayTime)
                    {
                    }
                }
            }
        }
    }

    //下载队列===============================================================================

    /// <summary>
    /// 添加下载队列
    /// </summary>
    /// <param name="url"></param>
    /// <param name="PathName"></param>
    /// <param name="callBackFun"></param>
    public void AddPostQueue(string url, string PathName, RequestCallbackStringTable callBackFun)
    {
        PostQueueInfo2 postqueueinfo = new PostQueueInfo2();
        postqueueinfo.url = url;
        postqueueinfo.PathName = PathName;
        postqueueinfo.callBackFun = callBackFun;
        // Only enqueues; the download starts when StartQueue runs, which F_DownLoadFile calls
        // right after.
        ListQueue.Enqueue(postqueueinfo);

        Debug.LogError(postqueueinfo.url + ":" + postqueueinfo.PathName + "入列2");
    }


    /// <summary>
    /// 扫描队列
    /// </summary>
    void ScanQueue()
    {
        // Dequeue throws on an empty queue, so the caller must check ListQueue.Count first, as
        // StartQueue does.
        PostQueueInfo2 postqueueinfo = ListQueue.Dequeue();

        Debug.LogError(postqueueinfo.url + ":" + postqueueinfo.PathName + "出列2");

        StartCoroutine(DownImgToLocal(postqueueinfo.url,postqueueinfo.PathName,postqueueinfo.callBackFun));
    }

    /// <summary>
    /// 开始处理队列
    /// </summary>
    void StartQueue()
    {
        // Calls made while an item is in flight return here; that item's completion calls
        // StartQueue again to pick up the next one.
        if (PostQueueIdle == false)
        {  
            return;
            
        }   

        if (ListQueue.Count > 0)
        {
            try
            {
                // Shows CheckMisInfoBg on a ScenceView attached to the GameObject named Camera, if
                // one exists.
                if (GameObject.Find("Camera") && GameObject.Find("Camera").GetComponent<ScenceView>())
                {
                    ScenceViewObj = GameObject.Find("Camera").GetComponent<ScenceView>();
                    ScenceViewObj.CheckMisInfoBg.SetActive(true);
                }

                m_DownLoadQueueWorking = true;
                m_DownLoadQueueTimeGo = 0;
                // If ScanQueue throws, these flags stay busy until Update's 10 second timeout
                // clears the queue and resets them.
                PostQueueIdle = false;
                ScanQueue();
            }
            catch (System.Exception e)
            {
                Debug.LogError("执行队列2出错了：" + e);
            }
        }
        else
        {
            Debug.LogError("队列2没有任务了");
            m_DownLoadQueueWorking = false;
        }
    }

    //===========================================================================================

    public void F_DownLoadFile(string url, string PathName, RequestCallbackStringTable DownFinsh = null)
    {
        string _url = url.Remove(0, url.Length - 4);
        if (_url != ".png")
        {
            Debug.Log("下载指定文件地址有误：(" + url + ")请检查!");
            return;
        }  
         
        Debug.Log("下载指定文件：(" + url + ")文件名:" + PathName);
         
        AddPostQueue(url, PathName, DownFinsh);
        StartQueue();
    }

    //下载Png图片并保存
    IEnumerator DownImgToLocal(string url, string FilePathName, RequestCallbackStringTable DownFinsh)
    {
        yield return new WaitForSeconds(0.1f);
        WWW web = new WWW(url);
        yield return web;
        if (web.error == null)
        {
            Texture2D tempTexture = web.texture;

            // If the request succeeds but yields no texture, the callback is not called.
            if (tempTexture != null)
            {
                F_SaveImgFromTexture(FilePathName, tempTexture);
                if (DownFinsh != null)
                    DownFinsh(FilePathName);
            }
        }
        else
        {
            // On failure the callback receives an empty string instead of the saved path.
            if (DownFinsh != null)
                DownFinsh(string.Empty);
            Debug.LogError("图片下载失败:" + web.error);

        }

        // Runs after both success and failure: it resets the timer, marks the queue idle and calls
        // StartQueue to chain the next queued item.
        m_DownLoadQueueTimeGo = 0;
        PostQueueIdle = true;
        StartQueue();
    }

    public void F_StartDownLoadResPack(string URL, string FileName, string ResName, RequestCallbackStringTable DownFinsh = null)
    {
        //	下载资源包
        if (!V_IsDownFile)
        {
            // A call made while another pack download runs is ignored, and DownFinsh is never
            // called for it.
            m_ControlMgr.m_PhoneHelper.GetTimingTrackLelDownloadStart();

            // FileName is relative to V_ResPath. FTP mode writes to the .tmp path and renames it
            // when complete; WWW mode writes the final file directly.
            m_DownFilePath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, FileName);
            m_DownFileTmpPath = m_DownFilePath + ".tmp";
            V_DownLoadName = ResName;
            DownFinsh_CallBack = DownFinsh;
            m_DownUrl = URL;
            V_FinshFileSize = 0;

            // The full path needs a '/' to find its folder, or Substring throws.
            string AllPath = m_DownFilePath.Substring(0, m_DownFilePath.LastIndexOf('/'));

            if (!Directory.Exists(AllPath))
            {
                Directory.CreateDirectory(AllPath);
            }

            Debug.LogError("下载文件路径为：" + m_DownFilePath);

            if (m_IfFtp)
            {
                if (File.Exists(m_DownFileTmpPath))
                {
                    // Resume: OpenWrite opens at position 0, so seeking the file's length from
                    // Current moves to the end. Example: a 4096-byte .tmp gives V_FinshFileSize
                    // 4096; new data is appended there and the FTP request starts at offset 4096.
                    m_DownLoadFileStream = File.OpenWrite(m_DownFileTmpPath);
                    V_FinshFileSize = m_DownLoadFileStream.Length;
                    Debug.LogError("找到之前下载过的文件，已经下载了：" + V_FinshFileSize);
                    m_DownLoadFileStream.Seek(V_FinshFileSize, SeekOrigin.Current);
                }
                else
                {
                    m_DownLoadFileStream = new FileStream(m_DownFileTmpPath, FileMode.Create);
                    V_FinshFileSize = 0;
                }



                // Starts the 60 second stall clock that Update checks.
                m_startTime = System.DateTime.Now.Ticks;

                m_tmpThread = new Thread(DownLoadingFun);
                // A background thread does not keep the process alive. It shares the file stream,
                // flags and callback fields with the main thread.
                m_tmpThread.IsBackground = true;
                m_tmpThread.Start();
                V_IsDownFile = true;
            }
            else
            {
                V_FinshFileSize = 0;

                m_timeDownLoadResGo = 0;
                readCountAll = 0;
                V_IsDownFile = true;

                // Started by name so that Update and StopDownLoad can stop it with
                // StopCoroutine("DownResToLocal").
                StartCoroutine("DownResToLocal");
            }
        }

    }


    IEnumerator DownResToLocal()
    {
        // Ticks divided by 10000 gives milliseconds for the timing logs.
        long OutLogTime = System.DateTime.Now.Ticks / 10000;
        Debug.LogError(OutLogTime + ",下载请求：" + m_DownUrl);
        downRes = new WWW(m_DownUrl);
        yield return downRes;
        Debug.LogError((System.DateTime.Now.Ticks / 10000 - OutLogTime) + ",下载完成：" + m_DownUrl);
        if (downRes.error == null)
        {
            // Proceeds only if Update or StopDownLoad has not already ended and reported this
            // download.
            if (V_IsDownFile)
            {
                // Writes bytesDownloaded bytes straight to the final path, replacing any existing
                // file; this mode has no .tmp step.
                FileStream fs = new FileStream(m_DownFilePath, FileMode.Create);
                fs.Write(downRes.bytes, 0, downRes.bytesDownloaded);

                Debug.LogError("下载完成");
                V_IsDownFile = false;
                fs.Flush();
                fs.Close();

                Debug.LogError("移动文件完成");

                // The DownLoadComplete event is sent before the callback receives "1".
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DownLoadComplete, "1", null);
                Debug.Log("下载过程Abort");
                StopCoroutine("DownResToLocal");
                downRes.Dispose();
                downRes = null;
                if (DownFinsh_CallBack != null)
                {
                    DownFinsh_CallBack("1");
                }
            }

        }
        else
        {

            if (V_IsDownFile)
            {
                m_timeDownLoadResGo = 0;
                readCountAll = 0;

                Debug.Log("下载过程中出错，错误信息为：" + downRes.error);
                V_IsDownFile = false;

                StopCoroutine("DownResToLocal");

                downRes.Dispose();
                downRes = null;
              
                Debug.Log("下载过程Abort");
                if (DownFinsh_CallBack != null)
                {
                    DownFinsh_CallBack("0");
                }
            }
        }

    }

    /// <summary>
    /// 玩家强行退出
    /// </summary>
    public void StopDownLoad()
    {
        if (V_IsDownFile)
        {
            // On cancel, a non-empty V_DownLoadName is passed to m_LvDB.F_Insert.
            if (V_DownLoadName != string.Empty)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.F_Insert(V_DownLoadName);
            }

            if (m_IfFtp)
            {
                V_IsDownFile = false;
                m_tmpThread.Abort();
                m_DownLoadFileStream.Close();
                // In FTP mode the callback gets "0" only if the worker had already opened the
                // response stream. Either way the thread is aborted and the .tmp stream closed,
                // and the partial file stays for a later resume.
                if (ftpStream != null && response != null)
                {
                    if (DownFinsh_CallBack != null)
                    {
                        DownFinsh_CallBack("0");
                        DownFinsh_CallBack = null;
                    }
                }
            }
            else
            {
                m_timeDownLoadResGo = 0;
                readCountAll = 0;

                Debug.Log("下载过程中出错，错误信息为：" + downRes.error);
                V_IsDownFile = false;

                StopCoroutine("DownResToLocal");

                downRes.Dispose();
                downRes = null;

                Debug.Log("下载过程Abort");
                if (DownFinsh_CallBack != null)
                {
                    DownFinsh_CallBack("0");
                    // The callback is cleared, so nothing else in this class can call it for the
                    // cancelled download.
                    DownFinsh_CallBack = null;
                }
            }
        }
    }

    //#####################多线程下载
    void DownLoadingFun()
    {
        try
        {
            // Runs on m_tmpThread. It first asks the server for the file size with a SIZE request,
            // then prepares a download starting at V_FinshFileSize, so a resumed .tmp continues
            // where it stopped.
            System.Uri uri = new System.Uri(m_DownUrl);
            FtpWebRequest sizeRequest = (FtpWebRequest)FtpWebRequest.Create(uri);
            sizeRequest.Method = "SIZE";
            sizeRequest.Credentials = new NetworkCredential(m_FtpUserName, m_FtpPassWord);

            // This local variable hides the response field; only the download response below is
            // stored in the field.
            FtpWebResponse response = sizeRequest.GetResponse() as FtpWebResponse;
            V_DownFileSize = response.ContentLength;
            response.Close();

            m_FtpDownRequest = (FtpWebRequest)FtpWebRequest.Create(uri);
            m_FtpDownRequest.Method = WebRequestMethods.Ftp.DownloadFile;  //下载命令
            m_FtpDownRequest.ContentOffset = V_FinshFileSize;
            m_FtpDownRequest.UseBinary = true;//设定二制方式传输数据
            m_FtpDownRequest.Credentials = new NetworkCredential(m_FtpUserName, m_FtpPassWord);
        }
        catch (System.Exception ex)
        {
            // Callbacks from this method run on the worker thread, not on Unity's main thread. The
            // V_IsDownFile check skips cleanup when Update or StopDownLoad has already ended the
            // download.
            if (V_IsDownFile)
            {
                V_IsDownFile = false;
                Debug.LogError("ftp下载错误：" + ex.Message);

                m_DownLoadFileStream.Flush();
                m_DownLoadFileStream.Close();
                Debug.Log("下载过程Abort");
                if (DownFinsh_CallBack != null)
                    DownFinsh_CallBack("0");
            }

            return;
        }


        Debug.Log("获得文件大小为（mb）：" + V_DownFileSize);

        //读取FTP服务器返回给客户端的流  
        try
        {
            response = m_FtpDownRequest.GetResponse() as FtpWebResponse;
            ftpStream = response.GetResponseStream();

            //设置  
            int readCount;
            int bufferSize = 2048;
            byte[] buffer = new byte[bufferSize];
            readCount = ftpStream.Read(buffer, 0, bufferSize);

            //循环读取并写入到流  
            while (readCount > 0)
            {
                // Each chunk of up to 2048 bytes refreshes m_startTime, so Update's 60 second
                // timeout fires only when no data arrives for that long.
                m_startTime = System.DateTime.Now.Ticks;
                m_DownLoadFileStream.Write(buffer, 0, readCount);

                // Counts resumed bytes plus new ones, so when done it matches the total from SIZE.
                V_FinshFileSize += readCount;
                readCount = ftpStream.Read(buffer, 0, bufferSize);
            }

        }
        catch (System.Exception ex)
        {
            if (V_IsDownFile)
            {
                Debug.Log("下载过程中出错，错误信息为：" + ex.Message);
                V_IsDownFile = false;

                m_DownLoadFileStream.Flush();
                m_DownLoadFileStream.Close();
                if (ftpStream != null)
                    ftpStream.Close();
                if (response != null)
                    response.Close();
                Debug.Log("下载过程Abort");
                if (DownFinsh_CallBack != null)
                {
                    DownFinsh_CallBack("0");
                }
            }

            return;
        }

        Debug.LogError("下载完成");

        V_IsDownFile = false;
        //关闭流  

        ftpStream.Close();
        m_DownLoadFileStream.Close();
        //一定要关闭response，不然会一直占用着和FTP服务器的连接  
        response.Close();

        // Renames the finished .tmp to the final name; File.Move throws if the destination already
        // exists.
        File.Move(m_DownFileTmpPath, m_DownFilePath);

        Debug.LogError("移动文件完成");

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DownLoadComplete, "1", null);
        Debug.Log("下载过程Abort");
        if (DownFinsh_CallBack != null)
            DownFinsh_CallBack("1");
    }


    private void InitHasMissionResInfo()
    {
        // Splits the comma-separated DB string into names. Entries are compared exactly as stored,
        // so they must be lowercase to match F_IsHasMissionRes.
        string[] tmps = m_ControlMgr.m_DBMgr.F_GetStrById(50010).Split(',');
        m_HasMissionResName = new List<string>(tmps);
    }

    public bool F_IsHasMissionRes(string MissionName)
    {
        // Lowercases the name before lookup; returns false until Start has filled the list.
        MissionName = MissionName.ToLower();
        if (m_HasMissionResName != null)
        {
           return m_HasMissionResName.Contains(MissionName);
        }

        return false;
    }
}
