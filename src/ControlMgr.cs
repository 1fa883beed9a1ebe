using NetManager;
using UnityEngine;

/// <summary>
/// The persistent root of the game, in the login scene: creates its parts on Awake and keeps them
/// across scenes, then has the data classes read their saved state. A copy loaded with a later
/// login scene removes itself.
/// </summary>
public class ControlMgr : MonoBehaviour
{
    public static ControlMgr Instance;

    public EM_PlatformType PlatformType = EM_PlatformType.Google;
    public DataBaseMgr m_DBMgr;
    public EventMgr m_EventMgr;
    public AlertManager m_AlertMgr;
    public SoundMgr m_SoundMgr;
    public AtlasMgr m_AtlasMgr;
    public ResHelper m_ResHelper;
    public WebHelper m_WebHelper;
    public PhoneHelper m_PhoneHelper;
    public FBHelper m_FbHelper;
    public AmazonHelper m_AmazonHelper;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            DestroyImmediate(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

        m_EventMgr = new EventMgr();
        // The phone's Java side replies to the object named "DataMgr".
        GameObject dataMgr = new GameObject("DataMgr");
        dataMgr.transform.parent = transform;
        m_DBMgr = dataMgr.AddComponent<DataBaseMgr>();
        m_PhoneHelper = dataMgr.AddComponent<PhoneHelper>();
        // The "please wait" overlay a support mail shows while the log is sent (no art).
        m_PhoneHelper.WaitForObj = new GameObject("WaitForObj");
        m_PhoneHelper.WaitForObj.transform.parent = dataMgr.transform;
        m_PhoneHelper.WaitForObj.SetActive(false);
        dataMgr.AddComponent<OutLog>();
        m_WebHelper = gameObject.AddComponent<WebHelper>();
        m_ResHelper = gameObject.AddComponent<ResHelper>();
        m_FbHelper = gameObject.AddComponent<FBHelper>();
        m_AmazonHelper = gameObject.AddComponent<AmazonHelper>();
        m_SoundMgr = gameObject.AddComponent<SoundMgr>();
        m_AtlasMgr = gameObject.AddComponent<AtlasMgr>();
        m_DBMgr.F_InitData();
    }

    /// <summary>
    /// Asks for a rewarded video for the out-of-coins offer.
    /// </summary>
    public void StartAd()
    {
        StartAdFirst(true);
    }

    /// <summary>
    /// Asks for a rewarded video; the ad helper says whether one is ready.
    /// </summary>
    public void StartAdFirst(bool IfNotEnough)
    {
        if (!m_DBMgr.m_SDKCtrl.V_GoogleAdmobHelper.IfHaswRewardedVideo())
        {
            OnSPBrandEngageErrorReceived("No video ready.");
        }
    }

    /// <summary>
    /// Plays the rewarded video, or reports that none could be shown.
    /// </summary>
    public void StartBrandEngage()
    {
        if (!m_DBMgr.m_SDKCtrl.V_GoogleAdmobHelper.ShowRewardedVideo())
        {
            OnSPBrandEngageErrorReceived("Video was not shown.");
        }
    }

    /// <summary>
    /// The end of a video: CLOSE_FINISHED, CLOSE_DAILYFINISHED or CLOSE_NOTFINISHED.
    /// </summary>
    public void OnMBEResultReceived(string Result)
    {
        Debug.Log("Video result: " + Result);
    }

    public void OnSPBrandEngageErrorReceived(string Reason)
    {
        Debug.Log("Video error: " + Reason);
    }
}
