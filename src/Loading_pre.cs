/*
 * Runs the loading screen for the current mission. It downloads the mission's resource pack when
 * the pack is missing and space allows, shows the download progress, then loads the pack while the
 * bar creeps toward 60%. Once the load finishes, the bar climbs to 100% and the scene is allowed
 * to activate. A cancel or failure returns to the "Scence" scene. Update drives each phase through
 * HasDownLoadMission, StartLoad and StartLoad2, which are set in that order.
 */
using UnityEngine;

public class Loading_pre : ViewBase {
	
    public MissionDB.MissionInfo m_missionInfo;
    public AudioClip BgAudio;
    public GameObject Img_MissionIconNew;
    public GameObject UILoadingTips;
    public  GameObject DownProgress;
    public GameObject BackObj;
    public GameObject DownObj;
    public UILabel DownObjLab2;
	public UILabel DownObjLab;
	public UISlider DownLoadSlider;
    /// <summary>
    /// Percent added each frame: 0.5 while loading, raised to 1 once the pack has been read.
    /// </summary>
    float LoadSpeed = 0.5f;
    /// <summary>
    /// Becomes "1" once a download starts, and is sent with the analytics events.
    /// </summary>
    string FristLoad = "0";
    bool HasDownLoadMission = false;
    bool StartLoad = false;
    bool StartLoad2 = false;

    float LoadTimeGo = 0f;
    private float progress;

	void Start () {
        m_missionInfo = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        
        BeginDownLoad();

        // Scene type "2" uses a fixed alternative layout.
        if (m_ControlMgr.m_PhoneHelper.ScenceType == "2")
        {
            DownProgress.transform.localPosition = new Vector3(200f, -50f, -2f);
            UILoadingTips.transform.localPosition = new Vector3(200f, 0, -521);
            Img_MissionIconNew.transform.localPosition = new Vector3(-280f, 175f, -10);
       
        }

	}
	
    void Update () 
    {


        if (HasDownLoadMission)
        {
            ShowProgress();
        }

        if (StartLoad)
        {
            // Tied to the frame rate: at 0.5 per frame, reaching 60 takes 120 frames, about two
            // seconds at 60 fps.
            progress += LoadSpeed;
            // Held at 60 until the real load finishes and ReadLoadFrished starts the second phase.
            if (progress >= 60)
            {
                progress = 60;
                StartLoad = false;
            }
            DownLoadSlider.sliderValue = progress / 100;
            DownObjLab.text = progress.ToString("n0") + "%";
        }

        if (StartLoad2)
        {
            progress += LoadSpeed;
            // At 100 the scene activation is allowed and the slots are initialized, only once,
            // because StartLoad2 is cleared.
            if (progress >= 100)
            {
                progress = 100;
                StartLoad2 = false;
                m_ControlMgr.m_DBMgr.op.allowSceneActivation = true;
                m_ControlMgr.m_DBMgr.InitSlots();
            }
            DownLoadSlider.sliderValue = progress / 100;
            DownObjLab.text = progress.ToString("n0") + "%";
        }
    }
    void ShowProgress()
    {

        float Progress = 0f;

        if (m_ControlMgr.m_ResHelper.downRes != null)
        {
            Progress = m_ControlMgr.m_ResHelper.downRes.progress;
        }
        // Values above 1 are shown as 0.99, which is 99%.
        if (Progress > 1)
        {
            Progress = 0.99f;
        }

        DownLoadSlider.sliderValue = Progress;
        DownObjLab.text = (Progress * 100).ToString("n0") + "%";
    }

    void BeginDownLoad()
    {
        
        // Downloads only when the mission's resources are neither loaded nor present as a pack
        // file; every other branch goes straight to the finish callback with an empty string.
        if (m_ControlMgr.m_ResHelper.F_IsHasMissionRes(m_missionInfo.name) == false)
        {
            if (m_ControlMgr.m_ResHelper.F_IsExitsResPackFile(m_missionInfo.name) == false)
            {
                m_ControlMgr.m_ResHelper.V_IsDownFile = false ;
                if (!m_ControlMgr.m_ResHelper.V_IsDownFile)
                {
                    // With too little free space, nothing is downloaded and "0" is passed to the
                    // finish callback, which leaves the scene as a cancel does.
                    if (IsEnoughFreeSpace())
                    {
                        string xmlpath = m_ControlMgr.m_DBMgr.PackPath.ToLower();
                        m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(m_missionInfo.DownUrl, xmlpath, m_missionInfo.name, DownLoadFinsh_CallBack);
                        FristLoad = "1";
                        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T011", FristLoad);    
                        BackObj.SetActive(true);
                        HasDownLoadMission = true;
                        DownObjLab2.text = "Downloading Assets";
                    }
                    else { Debug.LogError("手机空间不足 无法下载"); DownLoadFinsh_CallBack("0"); }
                }
                else
                {
                    DownLoadFinsh_CallBack(string.Empty);
                    m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T011", FristLoad);
                }
            }
            else
            {
                DownLoadFinsh_CallBack(string.Empty);
                m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T011", FristLoad);
            }
        }
        else
        {
            DownLoadFinsh_CallBack(string.Empty);
            m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T011", FristLoad);
        }
    }

    bool IsEnoughFreeSpace()
    {
        long FreeSpace = m_ControlMgr.m_PhoneHelper.F_GetCanUseSpace();
        // Compares free space with the mission's FileSize, and records that size on ResHelper when
        // it fits.
        if (FreeSpace < m_missionInfo.FileSize)
        {
            return  false;
        }
        else
        {
            m_ControlMgr.m_ResHelper.V_DownFileSize = m_missionInfo.FileSize;
            return  true;
        }
    }

    void DownLoadFinsh_CallBack(string xml)
    {
        HasDownLoadMission = false;
        // "0" means cancel or failure; any other value, including an empty one, goes on to
        // loading.
        if (xml == "0")
        {
            DownObjLab2.text = "Cancel..."; 
            m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission = -1;
            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence");
        }
        else
        {

           // Loading begins after a 0.5 second delay.
           Invoke("LoadResPackLate", 0.5f);
        }
    }

    void LoadResPackLate()
    {
        DownLoadSlider.sliderValue = 0f;
        DownObjLab.text = "0";
        DownObjLab2.text = "Loading";

        StartLoad = true;

        // Needs both the pack name and the pack path from DBMgr; if either is empty, it falls back
        // to the cancel path.
        if (m_ControlMgr.m_DBMgr.PackName != string.Empty && m_ControlMgr.m_DBMgr.PackPath != string.Empty)
        {
            m_ControlMgr.m_ResHelper.F_LoadResPack(m_ControlMgr.m_DBMgr.PackName, m_ControlMgr.m_DBMgr.PackPath, ReadLoadFrished, false);
        }
        else
        {
            DownLoadFinsh_CallBack("0");
        }
    }

    void OnClickBack()
    {
        m_ControlMgr.m_ResHelper.StopDownLoad();
    }

    void ReadLoadFrished(string abName)
    {
        // Sends the load analytics with the first-load flag and the elapsed-time field.
        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T012", "F:" + FristLoad + "|U:" + 0 + "|P:" + 0 + "|D:" + (int)LoadTimeGo);

        m_ControlMgr.m_DBMgr.LoadResFinsh_CallBack("OK");
        StartLoad = false;
        // Switches from the phase capped at 60% to the final phase at double speed, continuing
        // from the current progress.
        StartLoad2 = true;
        LoadSpeed = 1;
    }

}
