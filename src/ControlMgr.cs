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
        // The server's replies and the string table write numbers with a '.' decimal point,
        // whatever the device's locale.
        System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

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
    /// Asks for a rewarded video for the out-of-coins offer and plays it when one is ready.
    /// </summary>
    public void StartAd()
    {
        if (m_PhoneHelper.CheckAd(true))
        {
            m_PhoneHelper.StartADPlay();
        }
        else
        {
            OnSPBrandEngageErrorReceived("No video ready.");
        }
    }

    /// <summary>
    /// Asks whether a rewarded video is ready and tells the ad offers (MoneyNotEnoughAd: NOOff when
    /// one is, YesAD when none is).
    /// </summary>
    public void StartAdFirst(bool IfNotEnough)
    {
        NoOffers_YesAdBTN answer = m_PhoneHelper.CheckAd(IfNotEnough) ? NoOffers_YesAdBTN.NOOff : NoOffers_YesAdBTN.YesAD;
        m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, ((int)answer).ToString(), null);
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
    /// The end of a video: CLOSE_FINISHED, CLOSE_DAILYFINISHED or CLOSE_NOTFINISHED. The game held
    /// still for the video goes on; the ad offer hears MoneyNotEnoughAd 3 (finished, its reward to
    /// come with the next video settings), 8 (the daily tasks' video) or 4 (not finished: it closes).
    /// </summary>
    public void OnMBEResultReceived(string Result)
    {
        Debug.Log("Video result: " + Result);
        m_DBMgr.TestUnityPause(false);
        string code = Result == "CLOSE_FINISHED" ? "3" : Result == "CLOSE_DAILYFINISHED" ? "8" : "4";
        m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, code, null);
    }

    /// <summary>
    /// No video could be had or shown: the ad offer closes (MoneyNotEnoughAd 2).
    /// </summary>
    public void OnSPBrandEngageErrorReceived(string Reason)
    {
        Debug.Log("Video error: " + Reason);
        m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "2", null);
    }
}
