/*
 * Bridges the game to the phone: the Android Java helper classes, in-app billing, Facebook
 * requests, rewarded ads and the server handshake that starts a session. Start reads class names,
 * keys and versions from the string table by numeric id, then a one-second coroutine counts down
 * the shared timers kept in the DB objects. F_CheckNewVersion posts to the loading address, and
 * NewVersion_CallBack either follows a redirect, shows an error alert, or spreads the reply's
 * sections across the DB objects and sets the web URL. Purchases record the product id in
 * F_BuyItem, and BuyItemInfo_CallBack later routes the native result by that id. The canReLoad
 * flag is cleared before anything that leaves the app, and it decides whether a resume triggers
 * reloads and wake-up interstitials.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Xml;
using System.Security.Cryptography;
using LitJson;
using Facebook.Unity;
using Facebook.MiniJSON;

/// <summary>
/// Reaches the rest of the game through m_ControlMgr and ControlMgr.Instance, and often reaches
/// itself through m_ControlMgr.m_PhoneHelper. Several members, such as the *_CallBack methods, have
/// no caller in this class and are reached by name from outside it.
/// </summary>
public class PhoneHelper : ViewBase {
	private AndroidJavaClass m_javaGoogleAnaly = null;
	/// <summary>
	/// Cache for findJavaClass. It stays null until the first Android call and is then reused for
	/// every static Java call in this class.
	/// </summary>
	private AndroidJavaClass m_javaC;
	/// <summary>
	/// Set only in Start, and only for the Google platform: true in debug runs, false otherwise.
	/// </summary>
	private bool m_enableTestMode = false;

	public string AdminTestValue;
	public float AllPlayTime;
	public int AllSpinNum;
	public long AllSpinWin;
	public long AllSpinBet;
	public bool OnlyClickMission;
	public bool HasMissionInfo;
	public bool HasCheckMission;
	public bool HasCheckActivity;
	public bool HasCheckAd;
	public float MissionBoxSliderValue;
	public int HasEnterGame;
	public int m_Theme;
	/// <summary>
	/// Filled by NewVersion_CallBack from parts 1 to 3 of the '_'-separated "vungle" attribute of
	/// root/advertiser.
	/// </summary>
	public string[] VunglePlacements;

	public string ScenceType = string.Empty;
	/// <summary>
	/// onAdEnd_CallBack reports CLOSE_DAILYFINISHED only when this is "daily". Both ad-end
	/// callbacks set it back to "poor" afterwards.
	/// </summary>
	public string PlacementId = "poor";
	public bool m_IsCheckFrist = true;
	public bool m_IsCheckFrist2 = true;
	public bool AutoCheckMission = true;
	public bool m_IfNotEnough;
	public string CheckVerAdd = string.Empty;
	public string IsADMall = "false";
	public string IsADMail = "false";
	public string IsADlvlup = "false";
	public string IsADgame = "false";
	public string IsADLobby = "false";
	public string IsADBackLobby = "false";
	public string IsADLoadingLobby = "false";
	public string IsADCloseBuy = "false";
	public string IsADExit = "false";
	public string IsADCollect = "false";

	/// <summary>
	/// Builds the Java class lazily from AndroidSlotUitlsClass. That name is empty until Start has
	/// read it from the string table, so this property must not be used before Start has run.
	/// </summary>
	private AndroidJavaClass findJavaClass {
		get {
			if (m_javaC == null) {
				m_javaC = new AndroidJavaClass (AndroidSlotUitlsClass); 
				if (m_javaC == null) {
					throw new MissingReferenceException (string.Format ("BelravexSlotUtils failed to load {0} class", AndroidSlotUitlsClass)); 
				}
			}
			return m_javaC; 
		}
	} 

	/// <summary>
	/// Purchase type recorded by F_BuyItem. BuyItemInfo_CallBack passes it to F_CheckBuyIsSuccess
	/// on the generic success path.
	/// </summary>
	private int m_DescType;

	//开始游戏时间
	private long m_StartTime = 0;
	//--加载时间
	public long m_StartTimeLoading;
	//关卡加载时间
	public long m_StartTimeLelLoading;
	//关卡加载时间
	public long m_StartTimeLelDownload;

	public bool IfDebug = false;
	public bool IfADBag = false;
	public bool IFInitAd = false;

	public bool AmazonInit = false;

	public bool IfAdDownCoins;

	public int AppNum = 0;
	public int AppFileNum = 0;

	public bool IfGoogleBag = false;

	public int RateBonus = 0;

	public int IfNewServer = 0;

	public bool IfTouchSpin = false;
	public bool IfBigNum = false;

	/// <summary>
	/// Seconds since Start, counted by CountDownLeftTime and capped at 600. LastSendPauseTime holds
	/// the GoTime value at which the last T02 log was sent on resume.
	/// </summary>
	private int GoTime = 0;
	private int LastSendPauseTime = 0;

	/// <summary>
	/// Set by Update's timed reload. Once it is true, every later frame with a ScenceView on
	/// "Camera" toggles V_ActivityOne around CheckNeedShowOtherWin.
	/// </summary>
	public bool reLoadOK = false;
	/// <summary>
	/// Cleared before the app hands control to a browser, the store, a purchase or an interstitial.
	/// OnApplicationPause sets it back to true on resume. While it is false, Update skips its
	/// reload and the resume handler skips the wake-up interstitial.
	/// </summary>
	public bool canReLoad = true;
	public bool canAutoLoad = true;

	AndroidJavaObject m_PayJaveObj = null;
	AndroidJavaClass m_NewJaveObj = null;
	private AndroidJavaClass findJavaNewClass {
		get {
			if (m_NewJaveObj == null) {
				m_NewJaveObj = new AndroidJavaClass (AndroidGNewClass); 
				if (m_NewJaveObj == null) {
					throw new MissingReferenceException (string.Format ("BelravexSlotUtils failed to load {0} class", AndroidGNewClass)); 
				}
			}
			return m_NewJaveObj; 
		}
	} 

	/// <summary>
	/// Lazily creates the billing object from AndroidBillingClass and m_PublicKey, both read in
	/// Start. F_InitShopItem can replace it with one built with an extra product id.
	/// </summary>
	private AndroidJavaObject findJavaBillingClass {
		get {
			if (m_PayJaveObj == null) {
				m_PayJaveObj = new AndroidJavaObject (AndroidBillingClass, m_PublicKey, "DataMgr");
			}
			return m_PayJaveObj; 
		}
	} 

	/// <summary>
	/// Starts at 1.2 and is overwritten in Start. It is sent as "v" to the server and compared
	/// against the server's version to decide whether to show the update alert.
	/// </summary>
	private float m_gameVer = 1.2f;
	public float V_GameVer {
		get {
			return m_gameVer;
		}
	}

	private float m_gameVerSetting = 1.2f;
	public float V_gameVerSetting {
		get {
			return m_gameVerSetting;
		}
	}

	private string m_gamePlatform = "Google";

	private string m_serverUrl = string.Empty;

	private string m_UUID = string.Empty;

	/// <summary>
	/// These Java class names stay empty until Start fills them from string ids 50006, 50007, 50011
	/// and 50015.
	/// </summary>
	private string AndroidSlotUitlsClass = string.Empty;
	private string AndroidBillingClass = string.Empty;
	private string AndroidGoogleAnalyClass = string.Empty;
	private string AndroidGNewClass = string.Empty;

	public string m_FeedAdd = string.Empty;
	public string m_GooglePlayAdd = string.Empty;
	public string m_FBHomeAdd = string.Empty;
	public string m_FBLikeAdd = string.Empty;

	public string m_GameName = string.Empty;

	public string m_UpdateMsg = string.Empty;
	public string m_UpdateUrl = string.Empty;
	public string m_Desc = string.Empty;

	/// <summary>
	/// Replaced in Start by string 50000, and again by the "gameid" attribute of a redirect.
	/// F_GetUUID uses it as the UUID prefix.
	/// </summary>
	public string m_CheckVerId = "21345";

	public string V_GameId {
		get {
			return m_CheckVerId;
		}
	}

	private string m_EmailAdd = "support@game.example";
	private string m_PublicKey = string.Empty;

	//-- vungle
    public string VungleAppID = string.Empty;

	public string ClickAdType = "0";


	public string gameId = "YOUR_UNITY_ADS_GAME_ID";
	public string zoneId = "rewardedVideo";

	private string m_maintainText = string.Empty;
	public string V_MaintainText {
		get {
			return m_maintainText;
		}
	}

	private string m_manitainBtn = string.Empty;
	public string V_ManitainBtn {
		get {
			return m_manitainBtn;
		}
	}

	/// <summary>
	/// Login address posted to by F_CheckNewVersion and GetFBInfo_Callback. Awake may replace it
	/// from PlayerPrefs, and a redirect in NewVersion_CallBack may replace it again.
	/// </summary>
	private string m_CheckVerAdd = "http://loading.game.example/slot/loading2";

	private string m_NowPidId = string.Empty;
	/// <summary>
	/// Chooses the ad path in CheckAd and StartADPlay: 0 after InitUnity, 1 after InitVungle, 2
	/// after InitApplovin. Only 1 can ever report a playable ad or show one.
	/// </summary>
	private int m_IfVungle = 0;

	/// <summary>
	/// Set by AdID_CallBack. A null AdUnitId makes CheckAd report that no ad is available.
	/// </summary>
	public string AppId = null;
	public string AdUnitId = null;
	public string interstitialUnitId = null;

	//--point
	public string GoogleNum = string.Empty;
	public string GoogleFileNum = string.Empty;

	/// <summary>
	/// Time stamp of the previous Update frame, or of the last purchase callback. Update compares
	/// it with the current time to detect a long gap.
	/// </summary>
	private DateTime m_TimeOutReloadGo = new DateTime ();

	/// <summary>
	/// Parameters stored by WaitForRandomActiveInfoBox for whatever handles the RandomActiveInfoBox
	/// alert.
	/// </summary>
	public Hashtable waitPar = new Hashtable ();

	// Use this for initialization
	void Awake ()
	{
		// A login address set for this machine (PlayerPrefs "CheckVerAdd") takes the built-in one's place.
		m_CheckVerAdd = PlayerPrefs.GetString ("CheckVerAdd", m_CheckVerAdd);
		// Public mirror of the private address. NewVersion_CallBack keeps both in step when it
		// follows a redirect.
		CheckVerAdd = m_CheckVerAdd;
	}

	void Start ()
	{

        // Either of these two fixed loading addresses turns on debug mode for this run.
        if (m_CheckVerAdd == "http://203.0.113.10:8080/slot/loading2" || m_CheckVerAdd == "http://192.168.0.134:8080/slot/loading2")
        {
            IfDebug = true;
        }
        // String 50016 equal to "BigNum" selects the big-number display. A redirect server can
        // also set this flag later.
        if (m_ControlMgr.m_DBMgr.F_GetStrById(50016) == "BigNum")
        {
            IfBigNum = true;
        }

		// Debug runs turn Unity logging on, and non-debug runs turn it off. The memory queries run
		// only on Google debug builds.
		if (IfDebug) {
			Debug.logger.logEnabled = true;
			switch (ControlMgr.Instance.PlatformType) {
			case EM_PlatformType.Google:
				m_enableTestMode = true;
				F_GetTotalMem ();
				F_GetAvailMem ();
				break;
			}

		} else {
			Debug.logger.logEnabled = false;
			switch (ControlMgr.Instance.PlatformType) {
			case EM_PlatformType.Google:
				m_enableTestMode = false;
				break;
			}

		}

		safeUseDB ();

		m_CheckVerId = m_ControlMgr.m_DBMgr.F_GetStrById (50000);
		m_GameName = m_ControlMgr.m_DBMgr.F_GetStrById (50001);

		m_FBHomeAdd = m_ControlMgr.m_DBMgr.F_GetStrById (50003);
		m_FBLikeAdd = m_ControlMgr.m_DBMgr.F_GetStrById (50004);
		AndroidGNewClass = m_ControlMgr.m_DBMgr.F_GetStrById (50015);

		m_EmailAdd = m_ControlMgr.m_DBMgr.F_GetStrById (50005);
		AndroidSlotUitlsClass = m_ControlMgr.m_DBMgr.F_GetStrById (50006);
		AndroidBillingClass = m_ControlMgr.m_DBMgr.F_GetStrById (50007);
		m_PublicKey = m_ControlMgr.m_DBMgr.F_GetStrById (50008);

		// Parsed with the invariant culture so that a dotted version such as "1.2" reads the same
		// on devices whose locale uses a comma. A non-numeric string throws here and stops the
		// rest of Start.
		m_gameVer = float.Parse (m_ControlMgr.m_DBMgr.F_GetStrById (50009), System.Globalization.CultureInfo.InvariantCulture);
		AndroidGoogleAnalyClass = m_ControlMgr.m_DBMgr.F_GetStrById (50011);

		m_gameVerSetting = float.Parse (m_ControlMgr.m_DBMgr.F_GetStrById (50012), System.Globalization.CultureInfo.InvariantCulture);
		m_gamePlatform = m_ControlMgr.m_DBMgr.F_GetStrById (50013);

		// Session start in ticks (100 ns units), which GetTimingTrackQuit subtracts from the
		// current time.
		m_StartTime = System.DateTime.Now.Ticks;

		m_TimeOutReloadGo = System.DateTime.Now;

		// Only the exact stored string "open" enables touch spin. A missing key returns the empty
		// string and leaves it off.
		if (PlayerPrefs.GetString ("TouchSpin") == "open") {
			m_ControlMgr.m_PhoneHelper.IfTouchSpin = true;
		} else {
			m_ControlMgr.m_PhoneHelper.IfTouchSpin = false;
		}

		Input.multiTouchEnabled = false;

		// Started once and never stopped, so the shared timers below keep counting for as long as
		// this object is active.
		StartCoroutine (CountDownLeftTime());
	}

	/// <summary>
	/// Every second, decrements each shared countdown by one and clamps it at zero. For example, a
	/// timer at 3 reads 2, 1, 0, 0, 0 over the next five ticks, so a finished timer never goes
	/// negative here.
	/// </summary>
	IEnumerator CountDownLeftTime () {
		while(true){
			//--买钻石返利卡
			m_ControlMgr.m_DBMgr.m_SettingDB.LeftTimeAllTasks--;
			// The clamp turns both an expired timer and one that was already negative back to
			// exactly 0.
			if (m_ControlMgr.m_DBMgr.m_SettingDB.LeftTimeAllTasks <= 0) {
				m_ControlMgr.m_DBMgr.m_SettingDB.LeftTimeAllTasks = 0;
			}

			//--新版充值活动
			m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder--;
			if (m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder <= 0) {
				m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
			}
				
			//--Free Spin Win
			m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_FreeSpinWin--;
			if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_FreeSpinWin <= 0) {
				m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_FreeSpinWin = 0;
			}

			//--一倍多天每天
			m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_1--;
			if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_1 <= 0) {
				m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_1 = 0;
			}

			m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_VIP--;
			if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_VIP <= 0) {
				m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_VIP = 0;
			}

			//--cashback
			m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_CashBack--;
			if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_CashBack <= 0) {
				m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_CashBack = 0;
			}

			//--1.5倍任务卡
			m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_2--;
			if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_2 <= 0) {
				m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_2 = 0;
			}

			//--2倍任务卡
			m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_MegaWin--;
			if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_MegaWin <= 0) {
				m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_MegaWin = 0;
			}

			//--3、4、5倍任务卡
			m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_Battle--;
			if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_Battle <= 0) {
				m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_Battle = 0;
			}

			//--jwj
			m_ControlMgr.m_DBMgr.m_LvDB.JWJ_leftTime--;
			if (m_ControlMgr.m_DBMgr.m_LvDB.JWJ_leftTime <= 0) {
				m_ControlMgr.m_DBMgr.m_LvDB.JWJ_leftTime = 0;
			}

			// Activity timers at 0 are skipped. A non-zero negative value is decremented and then
			// clamped, so -5 becomes 0 after one tick.
			foreach (SettingDB.ActivityInfo info in m_ControlMgr.m_DBMgr.m_SettingDB.m_ActiveInfo.Values) {
				if (info.CountTime != 0) {
					info.CountTime--;
					if (info.CountTime <= 0) {
						info.CountTime = 0;
					}
				}
			}

			// GoTime stops at 600. After that, the resume log check in OnApplicationPause (GoTime
			// > LastSendPauseTime + 5) can no longer pass once 600 has been sent.
			if (GoTime < 600) {
				GoTime++;
			}
			// WaitForSeconds follows Unity's scaled time, so these countdowns pause whenever
			// Time.timeScale is 0.
			yield return new WaitForSeconds (1f);
		}
	}

	void Update ()
	{
		if (reLoadOK) {
			if (GameObject.Find ("Camera").GetComponent<ScenceView> ()) {
				m_ControlMgr.m_DBMgr.m_LvDB.V_ActivityOne = true;
				GameObject.Find ("Camera").GetComponent<ScenceView> ().m_ifCheckActive = true;
				GameObject.Find ("Camera").GetComponent<ScenceView> ().CheckNeedShowOtherWin ();
				m_ControlMgr.m_DBMgr.m_LvDB.V_ActivityOne = false;
			}
		}

		// The else branch resets the stamp every frame, so this test passes only when a single
		// frame gap exceeds 600 seconds. For example, after 12 minutes in the background, the
		// first frame on resume sees about 720 seconds and reloads, provided canReLoad is still
		// true.
		if ((DateTime.Now.Subtract (m_TimeOutReloadGo).TotalSeconds > 600) && canReLoad) {
			if (GameObject.Find ("Camera")) {
				// Pending web and resource requests are dropped before the version check and the
				// mission and pay sync are sent again, so that stale queued requests do not run
				// alongside the fresh ones.
				if (GameObject.Find ("Camera").GetComponent<ScenceView> ()) {
					//消除缓存
					m_ControlMgr.m_WebHelper.ListQueue.Clear ();
					m_ControlMgr.m_ResHelper.ListQueue.Clear ();

					reLoadOK = true;
					F_GetVersion ();
					m_ControlMgr.m_PhoneHelper.HasCheckMission = false;

					ScenceView tempScenceView = GameObject.Find ("Camera").GetComponent<ScenceView> ();
					tempScenceView.m_PassTime = 0;
					tempScenceView.SyncMissionAndPay ();
					m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex = 0;
					m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.ActiveOk, null, null); //--请求数据
				}
			}
			// The stamp is reset on both branches, so each reload needs a fresh long gap.
			m_TimeOutReloadGo = DateTime.Now;
		} else {
			m_TimeOutReloadGo = DateTime.Now;
		}
	}


	/// <summary>
	/// Applies flags left by earlier flows. A pending rate bonus marks the player as having rated
	/// and requests the rate-us reward once, and a pending ad-coin flag claims the ad coins,
	/// passing true when the ad was shown for not having enough coins.
	/// </summary>
	public void CheckAppNum ()
	{
		// RateBonus is cleared before F_GetRateUsResult2 runs, so a second CheckAppNum call does
		// not request the reward again.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus == "1") {
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate != "1") {
				m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate = "1";
			}
			m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus = "";
			Debug.Log ("F_GetRateUsResult2kill");
			m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRateUsResult2 ();
		}


		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum != "") {
			m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum = "";
			m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleFileNum = "";
		}

		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins == "1") {
			m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "0";

			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough == 1) {
				m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2 (false, "", true);
			} else {
				m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2 (false, "");
			}
		}
	}

	/// <summary>
	/// Resets the alert result to forgo before opening the ShopNew2 shop with the given tab index
	/// as text.
	/// </summary>
	public void F_GooglePlayPay (int index = 0)
	{
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal (EM_AlertRetVal.forgo, "");
		m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.ShopNew2, index.ToString (), null);
		m_ControlMgr.m_PhoneHelper.GetEventTrack ("click_shop", "CLICK", "UI", 1);
	}

	public void F_GotoNewPlayLike ()
	{
		m_ControlMgr.m_PhoneHelper.canReLoad = false;
		Application.OpenURL (m_UpdateUrl);
	}

	/// <summary>
	/// Replaces any existing billing object with one that also carries BuyId. Exceptions from the
	/// Java side are swallowed, so a failure leaves m_PayJaveObj unchanged.
	/// </summary>
	public void F_InitShopItem (string BuyId)
	{
		if (Application.platform == RuntimePlatform.Android) {
			try{
				m_PayJaveObj = new AndroidJavaObject (AndroidBillingClass, m_PublicKey, "DataMgr", BuyId);
				if (m_PayJaveObj == null) {
					Debug.LogError ("初始化支付信息出错！");
				}
			}catch{
			}
		}
	}

	private string retval = string.Empty;

	/// <summary>
	/// Starts a native purchase, logs it as T0D and records pid and type for BuyItemInfo_CallBack.
	/// canReLoad is cleared first, so coming back from the store dialog does not trigger a reload.
	/// </summary>
	public void F_BuyItem (string pid, int reqCode = 1, string payload = "", int type = 0)
	{
		if (Application.platform == RuntimePlatform.Android) {
			m_ControlMgr.m_PhoneHelper.canReLoad = false;
			try{
				// A failed Java purchase call is swallowed. The log entry and the recorded pid
				// below are still written.
				findJavaBillingClass.Call ("purchase", pid, reqCode.ToString (), payload);
			}catch{
			}
			string descstr = string.Empty;
			// Maps the purchase type to a log label. For example, 7 becomes "ACTI7", and 3 or
			// anything at or below 0 leaves the label empty. The types 30, 31 and 32 also reset
			// the type to 0, so m_DescType becomes 0 for them.
			if (type == 1) {
				descstr = "FIRST";
			} else if (type == 2) {
				descstr = "GIFT";
			} else if (type == 4) {
				descstr = "EVENT";
			} else if (type == 5) {
				descstr = "SHOP";
			} else if (type == 30) {
				descstr = "PIGY";
				type = 0;
			} else if (type == 31) {
				descstr = "MEGA";
				type = 0;
			} else if (type == 32) {
				descstr = "TOUR_MEGA";
				type = 0;
			} else if (type == 33) {
				descstr = "MONTHLY";
			} else if (type == 34) {
				descstr = "MUL";
			} else if (type == 35) {
				descstr = "SUPER_MEGA";
			} else if (type == 36) {
				descstr = "ACT";
			} else if (type > 3) {
				descstr = "ACTI" + type.ToString ("n0");
			}

			int tempMissionID = 0;
			if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null) {
				tempMissionID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
			}
			// Produces, for example, "M:0|G:12|S:SHOP|I:coins_1" for mission 12, type 5 and pid
			// "coins_1". The mission id is 0 when no mission is active.
			m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog ("T0D", "M:" + 0 + "|G:" + tempMissionID + "|S:" + descstr + "|I:" + pid);

			// Only one purchase is tracked at a time. A second F_BuyItem before the result arrives
			// replaces the pid that the callback routes by.
			m_NowPidId = pid;
			m_DescType = type;
		} else {
			Debug.LogError ("支付测试:" + pid);
		}
	}

	/// <summary>
	/// The iOS result callbacks set retval and then share the JSON handling. retval is read again
	/// from the JSON's "ret" field there.
	/// </summary>
	void IOSBuySuccess_CallBack (string msg)
	{
		retval = "true";
		BuyItemInfo_CallBack (msg);
	}

	void IOSBuyFalse_CallBack (string msg)
	{
		retval = "false";
		BuyItemInfo_CallBack (msg);
	}

	/// <summary>
	/// Handles the native purchase result as JSON with "ret", "desc" and "sign", plus "msg" on
	/// failure. The raw message is posted as payTrack before "ret" is inspected. Any exception in
	/// parsing or routing is caught and only logged, so no shop handler runs.
	/// </summary>
	void BuyItemInfo_CallBack (string msg)
	{
		Debug.LogWarning ("收到底层返回值，信息爲：" + msg);
		// Resetting the reload stamp keeps Update from treating the time spent in the purchase
		// flow as a long absence.
		m_TimeOutReloadGo = DateTime.Now;
		try {
			JsonData retJsonData = JsonMapper.ToObject (msg);


			Hashtable PayData = new Hashtable ();
			PayData.Add ("msg", msg);
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("payTrack", PayData);

			retval = retJsonData ["ret"].ToString ();
			string desc = retJsonData ["desc"].ToString ();
			string sign = retJsonData ["sign"].ToString ();
			if (retval == "true") {
				try{
					FB.LogAppEvent("purchase_success", null, null);
				}catch{
				}
				m_ControlMgr.m_DBMgr.m_ShopDB.ReConnectTime = 0;
				// The first matching special product wins: day-pay wheel, pig, race turntable
				// (only when race-end info exists), then the two spin turntables. Any other pid
				// goes to the generic handler together with the recorded type.
				if (m_NowPidId == m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.Pid2) {
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessWheel (m_NowPidId, desc, sign);
				} else if (m_NowPidId == m_ControlMgr.m_DBMgr.m_LvDB.V_PigInfo.PigPid) {
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessPig (m_NowPidId, desc, sign, true);
				} else if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo != null && m_NowPidId == m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid) {
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessRace (m_NowPidId, desc, sign);
				} else if (m_NowPidId == m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_pid) {
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessSpinTurntable (m_NowPidId, desc, sign);
				} else if (m_NowPidId == m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_pid) {
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessSpinTurntable2 (m_NowPidId, desc, sign);
				} else {
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccess (m_NowPidId, desc, sign, m_DescType);
				}
			} else {
				string desc2 = retJsonData ["desc"].ToString ();
				string sign2 = retJsonData ["sign"].ToString ();
				string msg2 = retJsonData ["msg"].ToString ();
				// The failure routing mirrors the success routing, but checks SpinTurntable_pid
				// before the race turntable.
				if (m_NowPidId == m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.Pid2) {
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessWheelFalse (m_NowPidId, desc2, sign2, msg2);
				} else if (m_NowPidId == m_ControlMgr.m_DBMgr.m_LvDB.V_PigInfo.PigPid) {
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessPigFalse (m_NowPidId, desc2, sign2, msg2);
				} else if (m_NowPidId == m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_pid) {
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessSpinTurntableFalse (m_NowPidId, desc2, sign2, msg2);
				} else if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo != null && m_NowPidId == m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid) {
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessRaceFalse (m_NowPidId, desc2, sign2, msg2);
				} else if (m_NowPidId == m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable2_pid) {
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessSpinTurntable2False (m_NowPidId, desc2, sign2, msg2);
				} else {
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyFalse (m_NowPidId, desc2, sign2, msg2);
				}
			}
		} catch (Exception err) {
			Debug.Log ("Buy_error" + err.Message);
		}
	}

	public void F_GetTotalMem ()
	{
	}

	public void F_GetAvailMem ()
	{
	}

	public void F_GetMyMem ()
	{
	}

	/// <summary>
	/// On Android, builds the id once as the game id, "_" and the Java getUUID value, and caches
	/// it, so later changes to m_CheckVerId do not change it. Other platforms always get the fixed
	/// string.
	/// </summary>
	public string F_GetUUID ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			if (m_UUID == "") {
				m_UUID = m_CheckVerId + "_" + findJavaClass.CallStatic<string> ("getUUID");
			}
			Debug.Log ("获得uuid为：" + m_UUID);
			return m_UUID;
		}
		return "301_11011115412";
	}

	/// <summary>
	/// Every outward link clears canReLoad first, so returning from the browser neither reloads nor
	/// shows the wake-up interstitial.
	/// </summary>
	public void F_GotoGolgleShop (string GooglePlay)
	{
		m_ControlMgr.m_PhoneHelper.canReLoad = false;
		Application.OpenURL (GooglePlay);
	}

	public void F_GotoPlayLike ()
	{
		m_ControlMgr.m_PhoneHelper.canReLoad = false;
		Application.OpenURL (m_GooglePlayAdd);
	}

	public void F_GotoFBHome ()
	{
		m_ControlMgr.m_PhoneHelper.canReLoad = false;
		Application.OpenURL (m_FBHomeAdd);
	}

	private string title = string.Empty;
	private string info = string.Empty;
	private GameObject waitForSend;
	public GameObject WaitForObj;

	/// <summary>
	/// Builds a support mail whose title reads, for example, "&lt;string 30019&gt;
	/// 123_5_GP_&lt;name&gt;_&lt;id&gt;_v1.2_1.2" for user 123 at level 5 on Google. Platform
	/// values other than Google, Amazon and IOS leave that part empty. When out-logging is on, a
	/// waiting object is shown and the mail is sent only after OutLog finishes its debug send.
	/// </summary>
	public void F_SendEmail ()
	{
		string id = string.Empty;
		string platform = string.Empty;
		// A user id of "0" falls back to the last used user id from the settings.
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_UserId == "0") {
			id = m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId;
		} else {
			id = m_ControlMgr.m_DBMgr.m_LvDB.V_UserId;
		}

		if (m_ControlMgr.m_DBMgr.F_GetStrById (50013) == "Google") {
			platform = "GP";
		} else if (m_ControlMgr.m_DBMgr.F_GetStrById (50013) == "Amazon") {
			platform = "Amz";
		} else if (m_ControlMgr.m_DBMgr.F_GetStrById (50013) == "IOS") {
			platform = "IOS";
		}

		title = m_ControlMgr.m_DBMgr.F_GetStrById (30019) + " " + id + "_" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level + "_" + platform + "_" + m_ControlMgr.m_DBMgr.F_GetStrById (50001) + "_" + m_ControlMgr.m_DBMgr.F_GetStrById (50000) + "_v" + m_gameVerSetting + "_" + m_gameVer;
		info = "Details:\n";

		if (m_ControlMgr.m_DBMgr.OutLogOpen && OutLog.Instance != null) {
			waitForSend = GameObject.Instantiate (WaitForObj);
			waitForSend.transform.SetParent (this.transform);
			waitForSend.transform.localPosition = new Vector3 (0.0f, 0.0f, -0.84f);
			waitForSend.transform.localScale = new Vector3 (0.003f, 0.003f, 0.003f);

			OutLog.Instance.SendDebugBefore (true, SendEmailJar);
		} else {
			SendEmailJar ();
		}
	}

	/// <summary>
	/// Sends through Java only on Android, but always removes the waiting object, whether this ran
	/// directly or as the OutLog callback.
	/// </summary>
	private void SendEmailJar ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			//data[0] --mail address ，data[1] --detail info ，data[2] --mail title
			findJavaClass.CallStatic ("SendEmail", m_EmailAdd, info, title);
		}
		if (waitForSend != null) {
			Destroy (waitForSend);
		}
	}

	public void F_SupportUser ()
	{
		m_ControlMgr.m_PhoneHelper.canReLoad = false;
		Application.OpenURL ("http://support.game.example");
	}

	public void F_LikeUs ()
	{
		m_ControlMgr.m_PhoneHelper.canReLoad = false;
		Application.OpenURL (m_FBLikeAdd);
	}

	public void F_LocalGcm (int time)
	{
		if (Application.platform == RuntimePlatform.Android) {
			findJavaClass.CallStatic ("getClaimAlarm", time);
		}
	}

	/// <summary>
	/// Amazon registers through Java with m_serverUrl, which stays empty until NewVersion_CallBack
	/// has set it. Google posts the Firebase token only when one already exists.
	/// </summary>
	public void F_InitGcm (string UserId)
	{
		if (Application.platform == RuntimePlatform.Android) {
			switch (m_ControlMgr.PlatformType) {
			case EM_PlatformType.Amazon:
				{
					findJavaClass.CallStatic ("register", UserId, m_serverUrl, m_CheckVerId);
					Debug.Log ("F_InitGcmF_InitGcmF_InitGcm");
					break;
				}
			case EM_PlatformType.Google:
				{
					if (m_ControlMgr.m_DBMgr.m_SDKCtrl.V_FireBaseHelper.RegistrationToken != "") {
						GetGcmRegist ();
						Debug.Log ("F_InitGcmF_InitGcmF_InitGcm");
					}
					break;
				}
			}
		}
	}

	private void AndroidDebug_CallBack (string msg)
	{
		Debug.Log ("AndroidDebug_CallBack:" + msg);
	}

	/// <summary>
	/// The Java status 1 means open. Any other value, and any non-Android platform, reads as
	/// closed.
	/// </summary>
	public bool F_GetGcmState ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			int GcmState = 0;
			GcmState = findJavaClass.CallStatic<int> ("getGcmOpenStatus");
			if (GcmState == 1) {
				return true;
			} else {
				return false;
			}
		}
		return false;
	}

	public void F_SetGcmState (bool isOpen)
	{
		if (Application.platform == RuntimePlatform.Android) {
			int GcmState = 0;
			if (isOpen) {
				GcmState = 1;
			}
			findJavaClass.CallStatic ("setGcmOpenStatus", GcmState);
		}
	}

	/// <summary>
	/// Opens a Facebook request dialog with no preset recipients and the "None (default)" filter,
	/// using the formatted string 40010 as the message and string 40009 as the title. objectID and
	/// actionType are empty, so no recipient limit and no suggestions are passed.
	/// </summary>
	public void F_FBInvitFriendDefault ()
	{
		string title = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById (40009), m_ControlMgr.m_DBMgr.F_GetStrById (50001));
		string msg = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById (40010), m_ControlMgr.m_DBMgr.F_GetStrById (50001));
		string InfoTitleMsg = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById (40010), m_ControlMgr.m_DBMgr.F_GetStrById (50001));
		string InfoTitle = InfoTitleMsg;

		string To = string.Empty;
		List<object> filters = new List<object> ();
		filters.Add ("None (default)");

		string Data = "{}";
		string Title = string.Empty;
		string objectID = string.Empty;
		string actionType = string.Empty;
		int? maxrecipients = null;

		if (objectID != string.Empty) {
			try {
				maxrecipients = int.Parse (objectID);
			} catch (Exception ex) {
				Debug.LogError ("上限数目出错：" + ex.Message);
			}
		}

		string[] suggestions = null;
		if (actionType != string.Empty) {
			suggestions = actionType.Split (',');
		}

		FB.AppRequest (InfoTitle, null, filters, suggestions, maxrecipients, Data, title, InvitFriend_Callback);

		Debug.LogError ("邀请好友1111");
	}

	/// <summary>
	/// Same as the default invite, but it passes the given Facebook ids as recipients and filters
	/// to "app_non_users".
	/// </summary>
	public void F_FBInvitFriend (string[] FBIDInvite = null)
	{
		string title = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById (40009), m_ControlMgr.m_DBMgr.F_GetStrById (50001));
		string msg = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById (40010), m_ControlMgr.m_DBMgr.F_GetStrById (50001));
		string InfoTitleMsg = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById (40010), m_ControlMgr.m_DBMgr.F_GetStrById (50001));
		string InfoTitle = InfoTitleMsg;

		string To = string.Empty;
		List<object> filters = new List<object> ();
		filters.Add ("app_non_users");

		string Data = "{}";
		string Title = string.Empty;
		string objectID = string.Empty;
		string actionType = string.Empty;
		int? maxrecipients = null;

		if (objectID != string.Empty) {
			try {
				maxrecipients = int.Parse (objectID);
			} catch (Exception ex) {
				Debug.LogError ("上限数目出错：" + ex.Message);
			}
		}

		string[] suggestions = null;
		if (actionType != string.Empty) {
			suggestions = actionType.Split (',');
		}

		FB.AppRequest (InfoTitle, FBIDInvite, filters, suggestions, maxrecipients, Data, title, InvitFriend_Callback);
		Debug.LogError ("邀请好友2222");
	}

	/// <summary>
	/// Reads "request" and "to" from the raw JSON result. For request "r1" and to "a,b", realPidStr
	/// becomes "r1_a,r1_b" and realName becomes "a,b", and only realName is passed to
	/// F_FBInviteFriend. A missing key or an empty name list sends InviteSuccessNotOk instead.
	/// </summary>
	private void InvitFriend_Callback (IAppRequestResult result)
	{
		if (result.Error != null) {
			Debug.LogError ("邀请好友出错：" + result.Error);
		} else {
			Debug.LogWarning ("选择好友成功：" + result.RawResult);
			string xxxInfo = string.Empty;
			string realPidStr = string.Empty;
			string realName = string.Empty;
			string tempPidInfo = result.RawResult;
			Debug.LogError ("邀请好友后回复:" + result.RawResult);
			Dictionary<string, object> InfoHash = (Dictionary<string, object>)Json.Deserialize (tempPidInfo);
			if (InfoHash.ContainsKey ("request")) {
				xxxInfo = (string)InfoHash ["request"];
			} else {
				m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.InviteSuccessNotOk);
				return;
			}
			if (InfoHash.ContainsKey ("to")) {
				List<object> PidInfo = new List<object> (((string)InfoHash ["to"]).Split (','));
				bool IfFirst = true;
				for (int i = 0; i < PidInfo.Count; i++) {
					if (IfFirst) {
						IfFirst = false;
					} else {
						realPidStr = realPidStr + ",";
						realName = realName + ",";
					}
					realPidStr = realPidStr + xxxInfo + "_" + (string)PidInfo [i];
					realName = realName + (string)PidInfo [i];
				}
				Debug.Log ("收到好友信息" + realPidStr);
				Debug.Log ("收到invitFriend好友信息" + realName);
				if (realName != "") {
					m_ControlMgr.m_DBMgr.m_FriendGiftDB.F_FBInviteFriend (realName);
				} else {
					m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.InviteSuccessNotOk);
				}
			} else {
				m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.InviteSuccessNotOk);
			}
		}
	}

	public void F_FBSendGift ()
	{
	}

	/// <summary>
	/// Splits a comma list of ids and sends the request without a title. An empty list only logs a
	/// warning.
	/// </summary>
	private void Request_Send (string InfoTitle, string msg, string toWho)
	{
		if (toWho != string.Empty) {
			FB.AppRequest (msg, toWho.Split (new char[] { ',' }), null, null, null, string.Empty, string.Empty, Send_CallBack);
		} else {
			Debug.LogWarning ("玩家没有选择好友");
		}
	}

	private void Send_CallBack (IAppRequestResult result)
	{
		if (result.Error != null) {
			Debug.LogError ("确认信息发送出错：" + result.Error);
		} else {
			Debug.LogError ("确认信息发送成功：" + result.RawResult);
		}
	}



	public bool IfFacebookBonus = false;

	/// <summary>
	/// CheckingVersion is set after the post is queued. Only a reply that contains root/game clears
	/// it again.
	/// </summary>
	public void F_GetVersion ()
	{
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("getVersion", null, GetVersion_CallBackFirst);
		CheckingVersion = true;
	}

	public bool CheckingVersion = false;

	/// <summary>
	/// A missing or unparsable version leaves fver at 0, so no update alert appears. Literal "\n"
	/// pairs in the release note become real line breaks.
	/// </summary>
	private void GetVersion_CallBackFirst (string json)
	{
		XmlDocument doc = new XmlDocument ();
		// With no resolver, LoadXml fetches no external DTDs or entities while parsing the server
		// reply.
		doc.XmlResolver = null;
		doc.LoadXml (json);
		XmlNode xmlNode = doc.SelectSingleNode ("root/game");

		if (xmlNode != null) {
			float fver = 0;
			if (xmlNode.Attributes ["version"] != null) {
				float.TryParse (xmlNode.Attributes ["version"].Value, out fver);
			}

			if (xmlNode.Attributes ["release"] != null) {
				m_UpdateMsg = xmlNode.Attributes ["release"].Value.Replace ("\\n", "\n");
			}
			if (xmlNode.Attributes ["newurl"] != null) {
				m_UpdateUrl = xmlNode.Attributes ["newurl"].Value;
			}

			if (fver > m_gameVer) {
				m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.NeedUpdateVer, "0", null);
				CheckingVersion = false;
			} else {
				CheckingVersion = false;
			}
		}
	}

	public void GetFBInfo ()
	{
		m_ControlMgr.m_FbHelper.FB_GetUserNickNameAndFriend (GetFBInfo_Callback);
	}

	/// <summary>
	/// Ignores the JSON it is given and posts the same login fields as F_CheckNewVersion, read from
	/// the settings, but without a callback.
	/// </summary>
	private void GetFBInfo_Callback (string json)
	{
		Hashtable postPar = new Hashtable ();
		postPar.Add ("id", ControlMgr.Instance.m_DBMgr.m_SettingDB.V_UsedUserId);
		postPar.Add ("uuid", ControlMgr.Instance.m_PhoneHelper.F_GetUUID ());
		postPar.Add ("v", m_gameVer);
		postPar.Add ("gameId", m_ControlMgr.m_PhoneHelper.V_GameId);
		postPar.Add ("acc", ControlMgr.Instance.m_DBMgr.m_SettingDB.V_FBNickName);
		postPar.Add ("accType", (int)ControlMgr.Instance.m_DBMgr.m_SettingDB.V_FBState);
		postPar.Add ("aid", ControlMgr.Instance.m_DBMgr.m_SettingDB.V_UsedFBId);

		postPar.Add ("icon", ControlMgr.Instance.m_DBMgr.m_LvDB.V_FBHeadImgAddress);
		Debug.LogError ("测试获取用户FB信息： " + ControlMgr.Instance.m_DBMgr.m_LvDB.V_FBHeadImgAddress);
		postPar.Add ("dailyTask", "true");//--dailyTask
		postPar.Add ("signMega", "true");//--活动信息
		Debug.Log ("m_CheckVerAdd");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResultFirst (m_CheckVerAdd, postPar);
	}

	public void GetGcmRegist ()
	{
		Hashtable postPar = new Hashtable ();
		postPar.Add ("regId", ControlMgr.Instance.m_DBMgr.m_SDKCtrl.V_FireBaseHelper.RegistrationToken);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("getGcmRegist", postPar);
	}

	public void F_GetADID ()
	{
		NetManager.RequestCallbackStringTable cb = AdID_CallBack;
		Hashtable postPar = new Hashtable ();
		postPar.Add ("gameId", m_ControlMgr.m_PhoneHelper.V_GameId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("getAdMod", postPar, cb);
	}


	/// <summary>
	/// Each missing attribute becomes null. The AdMob helper is initialised only when root/admod
	/// exists, after all three ids are set. Without the node, AppId and AdUnitId are nulled and
	/// interstitialUnitId keeps its old value.
	/// </summary>
	public void AdID_CallBack (string xml)
	{
		XmlDocument doc = new XmlDocument ();
		doc.XmlResolver = null;
		doc.LoadXml (xml);
		XmlNode xmlNode = doc.SelectSingleNode ("root/admod");

		if (xmlNode != null) {
			if (xmlNode.Attributes ["id"] != null) {
				AppId = xmlNode.Attributes ["id"].Value;
			} else {
				AppId = null;
			}
			if (xmlNode.Attributes ["interstitialUnitId"] != null) {
				interstitialUnitId = xmlNode.Attributes ["interstitialUnitId"].Value;
			} else {
				interstitialUnitId = null;
			}
			if (xmlNode.Attributes ["adUnitId"] != null) {
				AdUnitId = xmlNode.Attributes ["adUnitId"].Value;
			} else {
				AdUnitId = null;
			}
			m_ControlMgr.m_DBMgr.m_SDKCtrl.V_GoogleAdmobHelper.Init ();
		} else {
			AppId = null;
			AdUnitId = null;
		}
	}

	/// <summary>
	/// Posts the session-start fields to the loading address. The reply, whether a redirect, an
	/// error or game data, comes back in NewVersion_CallBack.
	/// </summary>
	public void F_CheckNewVersion ()
	{
		Debug.Log ("F_CheckNewVersion()()()");
		NetManager.RequestCallbackStringTable cb = NewVersion_CallBack;
		Hashtable postPar = new Hashtable ();
		postPar.Add ("id", ControlMgr.Instance.m_DBMgr.m_SettingDB.V_UsedUserId);
		postPar.Add ("uuid", ControlMgr.Instance.m_PhoneHelper.F_GetUUID ());
		postPar.Add ("v", m_gameVer);
		postPar.Add ("gameId", m_ControlMgr.m_PhoneHelper.V_GameId);
		postPar.Add ("acc", ControlMgr.Instance.m_DBMgr.m_SettingDB.V_FBNickName);
		postPar.Add ("accType", (int)ControlMgr.Instance.m_DBMgr.m_SettingDB.V_FBState);
		postPar.Add ("aid", ControlMgr.Instance.m_DBMgr.m_SettingDB.V_UsedFBId);
		postPar.Add ("icon", ControlMgr.Instance.m_DBMgr.m_LvDB.V_FBHeadImgAddress);
		postPar.Add ("dailyTask", "true");//--dailyTask
		postPar.Add ("signMega", "true");//--活动信息

		m_ControlMgr.m_WebHelper.F_PostInfoGetResultFirst (m_CheckVerAdd, postPar, cb);
	}

	/// <summary>
	/// Processes the session-start reply in a fixed order: redirect, debug switch, advertiser ids,
	/// then either the game section or an error. Any exception falls to the catch below, which
	/// shows alert 99994 with F_CheckNewVersion as its retry target on Google.
	/// </summary>
	public void NewVersion_CallBack (string xml)
	{
		// CallFBInit on the init panel runs before parsing, so it runs even when the reply turns
		// out to be an error or throws.
		if (GameObject.Find ("InitPanel") != null) {
			GameObject.Find ("InitPanel").GetComponent<UserInitMgr> ().CallFBInit ();
		}
		Debug.LogError ("检查版本号内容返回" + xml);

		try {
			XmlDocument doc = new XmlDocument ();
			doc.XmlResolver = null;
			doc.LoadXml (xml);
			//--判断是否存在重定向
			XmlNode xmlNode = doc.SelectSingleNode ("root/redirct");
			// A redirect replaces the address and the game id, starts a new F_CheckNewVersion and
			// returns. Nothing else in this reply is read, and that includes newInfo_CallBack at
			// the end.
			if (xmlNode != null) {
				if (xmlNode.Attributes ["server"] != null) {
					IfNewServer = 1;
					m_ControlMgr.m_DBMgr.m_SettingDB.LoadMissionInfo2 ();
					// The address is rebuilt from the server attribute with the fixed
					// "/slot/loading2" path. A missing "gameid" attribute throws and lands in the
					// catch.
					m_CheckVerAdd = "http://" + xmlNode.Attributes ["server"].Value + "/slot/loading2";
					CheckVerAdd = m_CheckVerAdd;
					m_CheckVerId = xmlNode.Attributes ["gameid"].Value;
					F_CheckNewVersion ();
					if((xmlNode.Attributes["server"].Value=="203.0.113.20") || (xmlNode.Attributes["server"].Value=="bignum.game.example")||m_ControlMgr.m_DBMgr.F_GetStrById(50016)=="BigNum"){
						IfBigNum = true;
					}
					return;
				}
			}

			xmlNode = doc.SelectSingleNode ("root/debug");
			if (xmlNode != null) {
				//0为关闭
				if (xmlNode.Attributes ["open"] != null) {
					// An open value of "0" removes the log callback, deletes the log file and
					// destroys the OutLog component. Any other value leaves logging as it is.
					if (xmlNode.Attributes ["open"].Value == "0") {
						m_ControlMgr.m_DBMgr.OutLogOpen = false;
						if (OutLog.Instance != null) {
							OutLog.Instance.RemoveLogCallback ();
							OutLog.Instance.DeleteOutLogTxt ();
							OutLog.Instance = null;
						}
						if (m_ControlMgr.m_DBMgr.GetComponent<OutLog> ()) {
							Destroy (m_ControlMgr.m_DBMgr.GetComponent<OutLog> ());
						}
					}
				}

			}
			xmlNode = doc.SelectSingleNode ("root/advertiser");
			if (xmlNode != null) {
				if (xmlNode.Attributes ["vungle"] != null) {
					// The attribute is split on '_': part 0 is the app id and parts 1 to 3 are
					// placements. A value with fewer than four parts throws and is handled by the
					// outer catch.
					VungleAppID = xmlNode.Attributes ["vungle"].Value.Split ('_') [0];
					VunglePlacements = new string[]{ xmlNode.Attributes ["vungle"].Value.Split ('_') [1], xmlNode.Attributes ["vungle"].Value.Split ('_') [2], xmlNode.Attributes ["vungle"].Value.Split ('_') [3] };
					Debug.LogError (xmlNode.Attributes ["vungle"].Value);
				}
			}
			// root/game carries normal session data. When it is absent, root/error is tried, and
			// its presence is marked by an "id" attribute below.
			xmlNode = doc.SelectSingleNode ("root/game");
			if (xmlNode == null) {
				//--服务器维护状态,的提示报错，10033--不能收取消息
				xmlNode = doc.SelectSingleNode ("root/error");
			}

			float fver = 0;
			if (xmlNode != null) {

				if (xmlNode.Attributes ["shareurl"] != null) {
					m_FeedAdd = xmlNode.Attributes ["shareurl"].Value;
				}

				// Any "id" attribute means a maintenance or error reply. Its "msg" and "btn"
				// attributes are stored for the alert, and the alert retries F_CheckNewVersion on
				// this object.
				if (xmlNode.Attributes ["id"] != null) {
					Debug.Log ("F_CheckNewVersionF_CheckNewVersion");
					int alertId = 0;
					int.TryParse (xmlNode.Attributes ["id"].Value, out alertId);

					alertId = 99994;//--第一次进入不会维护，第二次中奖信息问题，弹出维护
					m_maintainText = xmlNode.Attributes ["msg"].Value;
					m_manitainBtn = xmlNode.Attributes ["btn"].Value;
					m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.GameSysErr, alertId.ToString (), this.gameObject, "F_CheckNewVersion", false);
					m_ControlMgr.m_PhoneHelper.GetEventTrack ("LoadConnectSecond", "LoadConnect", "LoadConnect", 1);

					if (m_CheckVerAdd == "http://192.168.1.134:8080/slot/loading2") {
						m_CheckVerAdd = "http://203.0.113.10:8080/slot/loading2";
					}
				} else {
					// "version", "server", "fbapp" and "fbfans" are read without null checks. A
					// reply that lacks any of them throws and is handled by the catch.
					float.TryParse (xmlNode.Attributes ["version"].Value, out fver);
					m_serverUrl = "http://" + xmlNode.Attributes ["server"].Value + "/slot/";
					if (xmlNode.Attributes ["rate"] != null) {
						m_GooglePlayAdd = xmlNode.Attributes ["rate"].Value;
					}
					m_FBHomeAdd = xmlNode.Attributes ["fbapp"].Value;
					m_FBLikeAdd = xmlNode.Attributes ["fbfans"].Value;

					if (xmlNode.Attributes ["release"] != null) {
						m_UpdateMsg = xmlNode.Attributes ["release"].Value.Replace ("\\n", "\n");
					}
					if (xmlNode.Attributes ["newurl"] != null) {
						m_UpdateUrl = xmlNode.Attributes ["newurl"].Value;
					}
					if (xmlNode.Attributes ["theme"] != null) {
						// int.Parse throws on a non-numeric theme. A missing theme gives 0.
						m_Theme = int.Parse (xmlNode.Attributes ["theme"].Value);
					} else {
						m_Theme = 0;
					}
					//--测试新手引导服务器开关
					if (xmlNode.Attributes ["guide"] != null) {
						if (int.Parse (xmlNode.Attributes ["guide"].Value) == 1) {
							m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
						} else {
							m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
						}
					}
					//--测试引导时候的标志
					if (xmlNode.Attributes ["desc"] != null) {
						m_Desc = xmlNode.Attributes ["desc"].Value;
						//保存返回的字符串到数据库
						m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveWel (m_Desc);				
					}

					// The web URL is set from the game section before the ad-id request and the
					// feature callbacks below, so the later posts go to the server this reply
					// names.
					m_ControlMgr.m_WebHelper.V_WebUrl = m_serverUrl;
					m_ControlMgr.m_PhoneHelper.F_GetADID ();
					// A newer server version shows the update alert instead of sending CheckVerOk,
					// so the normal data request is not sent while an update is offered.
					if (fver > m_gameVer) {
						//游戏版本提示更新
						m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.NeedUpdateVer, "0", null);

					} else {
						m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.CheckVerOk);//--请求数据
					}

					// The VIP and first-purchase handlers get the whole reply. The handlers below
					// get only the OuterXml of their own section.
					m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack (xml);
					//账户
					xmlNode = doc.SelectSingleNode ("root/account");
					if (xmlNode != null) {
						m_ControlMgr.m_DBMgr.m_LvDB.UserInfo_CallBack (xmlNode.OuterXml);
					}
					//--player
					xmlNode = doc.SelectSingleNode ("root/player");
					if (xmlNode != null) {
						m_ControlMgr.m_DBMgr.m_LvDB.UserInfo_CallBack (xmlNode.OuterXml);
					}
					//钻石
					xmlNode = doc.SelectSingleNode ("root/diams");
					if (xmlNode != null) {
						m_ControlMgr.m_DBMgr.m_ShopDB.DiamInfo_CallBack (xmlNode.OuterXml);
					}
					//--SpinTurntable
					m_ControlMgr.m_DBMgr.m_SettingDB.FirstPurch_CallBack (xml);
					//中奖金币
					xmlNode = doc.SelectSingleNode ("root/win");
					if (xmlNode != null) {
						m_ControlMgr.m_DBMgr.m_BagDB.StartGameBagInfo_CallBack (xmlNode.OuterXml);
					}
					//--嗨翻金
					xmlNode = doc.SelectSingleNode ("root/fund");
					if (xmlNode != null) {
						m_ControlMgr.m_DBMgr.m_LvDB.FundInfo_CallBackFalse (xmlNode.OuterXml);
					}

					//--cards初始 uuid正确， 其他不等
					xmlNode = doc.SelectSingleNode ("root/cards");
					if (xmlNode != null) {
						m_ControlMgr.m_DBMgr.m_LvDB.CardInfo_CallBack (xmlNode.OuterXml);
					}		
					// The props held (props/prop id, num).
					xmlNode = doc.SelectSingleNode ("root/props");
					if (xmlNode != null) {
						m_ControlMgr.m_DBMgr.m_LvDB.PropsInfo_CallBack (xmlNode.OuterXml);
					}

					//新手保护（礼包）
					xmlNode = doc.SelectSingleNode ("root/gift");
					if (xmlNode != null) {
						m_ControlMgr.m_DBMgr.m_LvDB.Novice_CallBack (xmlNode.OuterXml);
					}
					//开关控制
					xmlNode = doc.SelectSingleNode ("root/ctrls");
					if (xmlNode != null) {
						m_ControlMgr.m_DBMgr.m_LvDB.Ctrls_CallBack (xmlNode.OuterXml, true);
					}
					//任务
					xmlNode = doc.SelectSingleNode ("root/task");
					// A reply without root/task still calls DailyBar_CallBack with an empty
					// string, so the daily bar is always refreshed.
					if (xmlNode != null) {
						m_ControlMgr.m_DBMgr.m_slotsDB.DailyBarFirst (xmlNode.OuterXml);
					} else {
						m_ControlMgr.m_DBMgr.m_slotsDB.DailyBar_CallBack (string.Empty);
					}

					// GCM registration errors are swallowed, so they cannot abort the handshake
					// that has already succeeded.
					try {
						m_ControlMgr.m_PhoneHelper.F_InitGcm (m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId);
					} catch {
					}
					//引导通过
					if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1) {
						// V_TestSttep2 makes these tutorial events one-shot. The level only
						// chooses the label: "Tutorial" at level 1, "Tutorial_Old" above it.
						if ((m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0") && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2) {
							m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2 = false;
							m_ControlMgr.m_PhoneHelper.GetEventTrack ("1_UserLogin_N", "TutorialStep", "Tutorial", 1);	//记录第一关新手引导
						}
					} else if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1) {
						if ((m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0") && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2) {
							m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2 = false;
							m_ControlMgr.m_PhoneHelper.GetEventTrack ("1_UserLogin_N", "TutorialStep", "Tutorial_Old", 1);	//记录老用户新手引导
						}
					}
					// V_NewIfNoviceTips_3 is set to 1 before tracking, so "3_SecondServer" is sent
					// at most once.
					if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0) {
						if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_3 == 0) {
							m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_3 = 1;
							m_ControlMgr.m_PhoneHelper.GetEventTrack ("3_SecondServer", "TutorialStepNew", "TutorialNew", 1);
						}
					}
				}

				m_ControlMgr.m_PhoneHelper.GetEventTrack ("LoadConnectSuccess", "LoadConnect", "LoadConnect", 1);
			} else {
				// Neither root/game nor root/error was present, so the same retryable alert 99994
				// as for a failure is shown.
				ControlMgr.Instance.m_AlertMgr.F_ShowAlert (EM_AlertStyle.GameSysErr, (99994).ToString (), this.gameObject, "F_CheckNewVersion", false);
				m_ControlMgr.m_PhoneHelper.GetEventTrack ("LoadConnectSecond", "LoadConnect", "LoadConnect", 1);

				if (m_CheckVerAdd == "http://192.168.1.134:8080/slot/loading2") {
					m_CheckVerAdd = "http://203.0.113.10:8080/slot/loading2";
				}
			}

			// Runs for both the game and the error branch, but not after a redirect or an
			// exception.
			m_ControlMgr.m_DBMgr.m_SettingDB.newInfo_CallBack (xml);
		} catch (Exception err) {
			switch (m_ControlMgr.PlatformType) {
			case EM_PlatformType.Google:
				{
					ControlMgr.Instance.m_AlertMgr.F_ShowAlert (EM_AlertStyle.GameSysErr, (99994).ToString (), this.gameObject, "F_CheckNewVersion", false);
					break;
				}
			}
			m_ControlMgr.m_PhoneHelper.GetEventTrack (err.Message, "PhoneHelpBug", "LoadErr", 1);
		}
	}

	//获得存储空间
	public long F_GetCanUseSpace ()
	{
		// Both branches return 31457280 bytes, which is 30 × 1024 × 1024.
		long validSpace = 0;
		if (Application.platform == RuntimePlatform.Android) {
			//应用需要至少30M以上才可以进行
			validSpace = 31457280;
		} else {
			//应用需要至少30M以上才可以进行
			validSpace = 31457280;
		}
		return validSpace;
	}

#region 谷歌统计相关

	/// <summary>
	/// Unity passes true when the app goes to the background and false when it returns, so the else
	/// branch is the resume path.
	/// </summary>
	void OnApplicationPause (bool isFocus)
	{
		if (isFocus) {
			Debug.LogError ("程序切换到后台");
		} else {
			Debug.LogError ("程序切换到前台");
			// Limits T02 logs to one per more than 5 counted seconds. With a last send at 100, a
			// resume at GoTime 104 is skipped and one at 106 is sent.
			if (GoTime > (LastSendPauseTime + 5)) {
				LastSendPauseTime = GoTime;
				m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog ("T02", GoTime.ToString ());
			}
			// The wake-up interstitial is used only when the app was left some other way than
			// through its own outward actions. The "wakeup" entry is removed so it is shown once.
			// canReLoad is then restored for the next absence.
			if (canReLoad) {
				if (m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Contains ("wakeup")) {
					m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Remove ("wakeup");	
					m_ControlMgr.m_PhoneHelper.CallwakeUpShow ();
				}
			}
			m_ControlMgr.m_PhoneHelper.canReLoad = true;
		}
	}
	 
	/// <summary>
	/// Logs the session seconds as T02 before asking Java to exit, so the log is written before the
	/// app closes.
	/// </summary>
	public void OutApp ()
	{
		m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog ("T02", GoTime.ToString ());
		findJavaClass.CallStatic ("exit");
	}

	private string DescString = string.Empty;
	/// <summary>
	/// Logs T0C with the shop source, then schedules CloseShop 5.5 seconds later unless
	/// CancelCloseShop runs first. Unlike F_BuyItem, 34 and 35 fall through to "ACTI34" and
	/// "ACTI35". Types with no branch, such as 3, keep the previous DescString.
	/// </summary>
	public void SendDesc (int type)
	{
		if (type == 1) {
			DescString = "FIRST";
		} else if (type == 2) {
			DescString = "GIFT";
		} else if (type == 4) {
			DescString = "EVENT";
		} else if (type == 5) {
			DescString = "SHOP";
		} else if (type == 30) {
			DescString = "PIGY";
		} else if (type == 31) {
			DescString = "MEGA";
		} else if (type == 32) {
			DescString = "TOUR_MEGA";
			type = 0;
		} else if(type==33){
			DescString = "MONTHLY";
		} else if(type==36){
			DescString = "ACT";
		} else if (type > 3) {
			DescString = "ACTI" + type.ToString ("n0");
		}

		int tempMissionID = 0;
		if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null) {
			tempMissionID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
		}
		m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog ("T0C", "M:" + 0 + "|G:" + tempMissionID + "|S:" + DescString);
		Invoke ("CloseShop", 5.5f);
	}

	/// <summary>
	/// Logs T0C1 with the same DescString as the SendDesc that scheduled it. A later SendDesc
	/// changes what this reports.
	/// </summary>
	public void CloseShop ()
	{
		int tempMissionID = 0;
		if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null) {
			tempMissionID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
		}
		m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog ("T0C1", "M:" + 0 + "|G:" + tempMissionID + "|S:" + DescString + "|T:" + 5);
	}

	public void CancelCloseShop ()
	{
		CancelInvoke ("CloseShop");
	}

	/// <summary>
	/// 数据的上传统计
	/// </summary>
	/// <param name="category"></param>
	/// <param name="action"></param>
	/// <param name="label"></param>
	/// <param name="value"></param>
	public void GetEventTrack (string category, string action, string label, long value)
	{
	}

	public void GetTimingTrackQuit ()
	{
		// The elapsed time is passed in ticks, and divided by 10,000 it gives milliseconds.
		GetTimingTrack ("game_time", System.DateTime.Now.Ticks - m_StartTime, "play game time", "time");
	}

	public void GetTimingTrackLoadingStart ()
	{
		m_StartTimeLoading = System.DateTime.Now.Ticks;
	}

	/// <summary>
	/// Measures from the matching ...Start call and then zeroes the stamp. Without a Start, the
	/// interval would be the full current tick count. The same rule holds for the level-loading and
	/// download pairs.
	/// </summary>
	public void GetTimingTrackLoading ()
	{
		GetTimingTrack ("first_loading", System.DateTime.Now.Ticks - m_StartTimeLoading, "first loading", "time");
		m_StartTimeLoading = 0;
	}

	public void GetTimingTrackLelLoadingStart ()
	{
		m_StartTimeLelLoading = System.DateTime.Now.Ticks;
	}

	public void GetTimingTrackLelLoading ()
	{
		GetTimingTrack ("level_loading", System.DateTime.Now.Ticks - m_StartTimeLelLoading, "level loading", "times");
		m_StartTimeLelLoading = 0;
	}

	public void GetTimingTrackLelDownloadStart ()
	{
		m_StartTimeLelDownload = System.DateTime.Now.Ticks;
	}

	public void GetTimingTrackLelDownload ()
	{
		GetTimingTrack ("level_download", System.DateTime.Now.Ticks - m_StartTimeLelDownload, "level download", "timess");
		m_StartTimeLelDownload = 0;
	}

	public void GetSocialTrack (string network, string action, string target)
	{
	}

	public void GetUserSignIn (string userId, string category, string action)
	{
	}


	public void GetTimingTrack (string category, long timingInterval, string variable, string timingLabel)
	{
	}

	public void GetEventTrackActiviesNum ()
	{
	}

	public void GetEventTrackActiviesClickIndex (string index)
	{
		// For index "3" this gives "activies_click_3". The show variant below builds
		// "activies_show_3" the same way.
		string EventName = "activies_click_" + index;
		m_ControlMgr.m_PhoneHelper.GetEventTrack (EventName, "CLICK", "ACTIVITIES", 1);
	}

	public void GetEventTrackActiviesShowIndex (string index)
	{
		string EventName = "activies_show_" + index;
		m_ControlMgr.m_PhoneHelper.GetEventTrack (EventName, "SHOW", "ACTIVITIES", 1);
	}

	public void GetEventTrackActiviesClickNum ()
	{
	}
	#endregion

	//--广告
	public int GetAppNum ()
	{
		return 0;
	}



	public void InitUnity (string getid, string zon)
	{
		//--设置默认为0
		m_IfVungle = 0;
	}

	public void InitVungle (string getid)
	{
		//--设置为1
		m_IfVungle = 1;
	}

	public void InitApplovin ()
	{
		m_IfVungle = 2;
	}

	/// <summary>
	/// Records whether the ad was asked for because coins ran short, for the unavailable-ad
	/// callback. Only the path with value 1 on Android can return true, and only once AdID_CallBack
	/// has supplied an ad unit id.
	/// </summary>
	public bool CheckAd (bool IfNotEnough = false)
	{
		m_IfNotEnough = IfNotEnough;
		bool isAdPlayable = false;
		if (m_IfVungle == 1) {
			if (UnityEngine.Application.platform == RuntimePlatform.Android) {
				Debug.LogError ("去看了一眼是否存在广告");
				if (m_ControlMgr.m_PhoneHelper.AdUnitId == null) {
					return isAdPlayable;
				} else {
					isAdPlayable = m_ControlMgr.m_DBMgr.m_SDKCtrl.V_GoogleAdmobHelper.IfHaswRewardedVideo ();
				}
			}

			Debug.LogError ("看到广告标签temp:" + isAdPlayable);
			return isAdPlayable;
		} else if (m_IfVungle == 2) {
			return false;
		} else {
			return false;
		}
	}

	public void StartADPlay ()
	{
		// Saves ClickAdType under "HasPlayAd" before showing the AdMob rewarded video. The end
		// callbacks use that key to tell that this ad was started here, and it survives the app
		// being killed during playback.
		if (m_IfVungle == 1) {
			PlayerPrefs.SetString ("HasPlayAd", ClickAdType);
			PlayerPrefs.Save ();
			Debug.Log ("Vungle_Video_Start");
			if (UnityEngine.Application.platform == RuntimePlatform.Android) {
				//--播放
				m_ControlMgr.m_DBMgr.m_SDKCtrl.V_GoogleAdmobHelper.ShowRewardedVideo ();
			}
		} else if (m_IfVungle == 0) {
			Debug.Log ("Unity_Video_Start");
		} else if (m_IfVungle == 2) {
			Debug.Log ("AppLovin_Video_Start");
		}
	}

	/// <summary>
	/// Matches AppLovin event names by substring. Only an approved reward and a load failure change
	/// game state. The loaded and hidden events are ignored.
	/// </summary>
	private void onAppLovinEventReceived (string ev)
	{
		if (ev.Contains ("REWARDAPPROVEDINFO")) {
			GetEventTrack ("AppLovin_Play_Success", "AD", "AD", 1);
			m_ControlMgr.OnMBEResultReceived ("CLOSE_FINISHED");   
		} else if (ev.Contains ("LOADEDREWARDED")) {
		} else if (ev.Contains ("LOADREWARDEDFAILED")) {
			GetEventTrack ("Unity_Play_Faild", "AD", "AD", 1);
			ControlMgr.Instance.OnSPBrandEngageErrorReceived ("Video was LOADREWARDEDFAILED.");
		} else if (ev.Contains ("HIDDENREWARDED")) {
		}
	}

	private void onVideoView_CallBack ()
	{
		Debug.Log ("正在播放");
	}

	private void onAdStart_CallBack ()
	{
		Debug.Log ("开始播放");
	}

	private void onAdPlayableChanged_CallBack (string isAdPlayable)
	{
		if (isAdPlayable == "true") {
			Debug.Log ("onAdPlayableChanged_CallBack,true");
		} else {
			Debug.Log ("onAdPlayableChanged_CallBack,false");
		}
	}

	/// <summary>
	/// The tracked label depends on the shortage flag saved by the last CheckAd call.
	/// </summary>
	private void onAdUnavailable_CallBack (string reason)
	{
		if (m_IfNotEnough) {
			GetEventTrack ("Vungle_Play_Faild_NotEn", "AD", "AD", 1);
		} else {
			GetEventTrack ("Vungle_Play_Faild_Scence", "AD", "AD", 1);
		}

		ControlMgr.Instance.OnSPBrandEngageErrorReceived (reason);
	}

	public void F_MoneyNotEnoughVideoRequest ()
	{
		ControlMgr.Instance.StartAd ();
	}

	public void F_MoneyNotEnoughVideoFisrtRequest (bool IfNotEnough = false)
	{
		ControlMgr.Instance.StartAdFirst (IfNotEnough);
	}

	public void F_MoneyNotEnoughVideo ()
	{
		ControlMgr.Instance.StartBrandEngage ();
	}

	public void F_SendAppsFlyer (string PurchaseValue)
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			
		}
	}

	public void F_SendChartboost (string sku, string Data, string token)
	{
	}

	public void F_GcmCleam ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			Debug.Log ("F_GcmCleamStart");
			findJavaClass.CallStatic ("clearNf");
			Debug.Log ("F_GcmCleam");
		}
	}

	public int F_GetInternalFiles ()
	{
		int result = 0;
		return result;
	}

	private void FacebookBonus_CallBack (string msg)
	{
		Debug.Log ("PhoneHelperFb:" + msg);
		IfFacebookBonus = true;
		ControlMgr.Instance.m_EventMgr.SendEvent (EM_GAMEEVENT.FacebookBonusEvent, "-1", null);
		FacebookBonusBid = msg;
	}

	public string FacebookBonusBid = string.Empty;

	public void StopSpinLate ()
	{
		CheckBigAnimAndPlaySound ();
	}

	/// <summary>
	/// Always reports slotsResultOk first. The fly-end events follow only when their positions
	/// exist and their bar objects are in the scene.
	/// </summary>
	private void StopSpining ()
	{
		m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.slotsResultOk, null, null);
		if (m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Count != 0 && GameObject.Find ("AlightBar")) {
			m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.AlightFlyEnd, null, null);
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Count != 0 && (GameObject.Find ("BigIconFlyBar") || GameObject.Find ("BigIconFlyBar2"))) {
			m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.BigIconFlyEnd, null, null);
		}
	}

	/// <summary>
	/// Stores the parameters at once, then shows the RandomActiveInfoBox alert after 2 seconds with
	/// StopRandomCallBack cleared.
	/// </summary>
	public void WaitForRandomActiveInfoBox (Hashtable par)
	{
		Debug.Log ("时间宝箱位置的随机广告要来了");
		m_ControlMgr.m_PhoneHelper.waitPar = par;
		Invoke ("StartRandomActiveInfoBox", 2f);
	}

	private void StartRandomActiveInfoBox ()
	{
		m_ControlMgr.m_DBMgr.m_SettingDB.StopRandomCallBack = false;
		m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.RandomActiveInfoBox, string.Empty, null);
	}

	/// <summary>
	/// Returns true when a free-spin, big-icon, alight or jump-wild animation is pending. In that
	/// case the animations start now and StopSpining runs after StopSpinTime. Otherwise StopSpining
	/// runs at once and false is returned.
	/// </summary>
	public bool CheckBigAnimAndPlaySound ()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RagingBuffaloDataFreeSpin != null
			|| m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Count != 0
			|| m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Count != 0
			|| (m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWild == "JumpWild" && m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Count != 0)) {
			PlayBigAnim ();
			return true;
		}
		StopSpining ();
		return false;
	}

	private void PlayBigAnim ()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RagingBuffaloDataFreeSpin != null) {
			m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.HasBuffaloFreespin, null, null);
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Count != 0) {
			m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.hasBigIconFly, null, null);
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Count != 0) {
			m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.hasAlightFly, null, null);
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWild == "JumpWild" && m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Count != 0) {
			m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.hasJumpWild, null, null);
		}
		// The end-of-spin events are delayed by the configured time so the animations started
		// above can play first.
		Invoke ("StopSpining", m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime);
	}

	public List<string> PayTryAgainList = new List<string> ();

	/// <summary>
	/// Remembers each payment reply by its MD5 hash and skips duplicates. When the list already
	/// holds 21 hashes, the next new one clears it first, so the list then holds only that hash.
	/// </summary>
	public void PaySuccess (string xml)
	{
		string moneyMD5 = ControlMgr.Instance.m_PhoneHelper.CalculateMD5Hash (xml);
		if (!PayTryAgainList.Contains (moneyMD5)) {
			if (PayTryAgainList.Count > 20) {
				PayTryAgainList.Clear ();
			}
			PayTryAgainList.Add (moneyMD5);
		}
	}

	public void PayForTryAgain ()
	{
		Debug.LogError ("支付重试提示");
		ControlMgr.Instance.m_AlertMgr.F_ShowAlert (EM_AlertStyle.ShopPayEnd, "try", null);
	}

	public void PayForTryAgainFail ()
	{
		Debug.LogError ("支付重试失败");
		ControlMgr.Instance.m_AlertMgr.F_ShowAlert (EM_AlertStyle.ShopPayEnd, "Received", null);
	}

	/// <summary>
	/// Hashes the UTF-8 bytes and writes each byte as two uppercase hex digits, giving 32
	/// characters. For example, the byte 0x0A is written as "0A".
	/// </summary>
	public string CalculateMD5Hash (string input)
	{
		MD5 md5 = MD5.Create ();
		byte[] inputBytes = Encoding.UTF8.GetBytes (input);
		byte[] hashBytes = md5.ComputeHash (inputBytes);
		StringBuilder sb = new StringBuilder ();
		for (int i = 0; i < hashBytes.Length; i++) {
			sb.Append (hashBytes [i].ToString ("X2"));
		}
		return sb.ToString ();
	}

	#region holaAna

	/// <summary>
	/// 调用java holaAnalysislog方法-holaAna
	/// </summary>
	/// <param name="Key">Key统计Key</param>
	public void CallHolaAnalysislog (string Key)
	{
		// Sends the log only on Android, and only when string 50000 reads "101". That is the value
		// Start first stores as m_CheckVerId, but it is read from the table again on every call,
		// so a redirected game id does not change this check.
		if (Application.platform == RuntimePlatform.Android) {
			if (m_ControlMgr.m_DBMgr.F_GetStrById (50000) == "101") {
				findJavaClass.CallStatic ("holaAnalysislog", Key);
			}
		}
	}

	/// <summary>
	/// 调用java holaAnalysislog方法-holaAna
	/// </summary>
	/// <param name="Key">Key统计Key</param>
	public void CallHolaAnalysislog (string Key, string value)
	{
		// Same gate as the one-argument overload, with a value attached to the key.
		if (Application.platform == RuntimePlatform.Android) {
			if (m_ControlMgr.m_DBMgr.F_GetStrById (50000) == "101") {
				findJavaClass.CallStatic ("holaAnalysislog", Key, value);
			}
		}
	}

	public void CallLogPayment (string playerId, string iabPurchaseOriginalJson, string iabPurchaseSignature)
	{
		if (Application.platform == RuntimePlatform.Android) {
			if (m_ControlMgr.m_DBMgr.F_GetStrById (50000) == "101") {
				findJavaClass.CallStatic ("logPayment", playerId, iabPurchaseOriginalJson, iabPurchaseSignature);
			}
		}

	}

	public void CallGuestLogin (string playerId)
	{
		if (Application.platform == RuntimePlatform.Android) {
			if (m_ControlMgr.m_DBMgr.F_GetStrById (50000) == "101") {
				findJavaClass.CallStatic ("guestLogin", playerId);
			}
		}
	}

	public void CallFacebookLogin (string playerId, string openId, string openToken)
	{
		if (Application.platform == RuntimePlatform.Android) {
			if (m_ControlMgr.m_DBMgr.F_GetStrById (50000) == "101") {
				findJavaClass.CallStatic ("facebookLogin", playerId, openId, openToken);
			}
		}
	}
	#endregion

	/// <summary>
	/// The Java call depends on the same gate, but V_AppsFlyerHelper.Purchase runs on every
	/// platform and every game id.
	/// </summary>
	public void CallafPurchase (string revenue, string purchaseId)
	{
		if (Application.platform == RuntimePlatform.Android) {
			if (m_ControlMgr.m_DBMgr.F_GetStrById (50000) == "101") {
				findJavaClass.CallStatic ("afPurchase", revenue, purchaseId);
			}
		}
		m_ControlMgr.m_DBMgr.m_SDKCtrl.V_AppsFlyerHelper.Purchase (revenue, purchaseId);
	}

	public void CallstopShow ()
	{
		Debug.LogError ("记录一下:stopShow");
		// Clears canReLoad before the Java interstitial, so returning from the ad neither reloads
		// nor shows the wake-up ad again. The wake-up and back-home variants do the same.
		if (Application.platform == RuntimePlatform.Android) {
			m_ControlMgr.m_PhoneHelper.canReLoad = false;
			if (m_ControlMgr.m_DBMgr.F_GetStrById (50000) == "101") {
				findJavaClass.CallStatic ("stopShow");
			}
		}
	}

	public void CallwakeUpShow ()
	{
		Debug.LogError ("记录一下:wakeUpShow");
		if (Application.platform == RuntimePlatform.Android) {
			m_ControlMgr.m_PhoneHelper.canReLoad = false;
			if (m_ControlMgr.m_DBMgr.F_GetStrById (50000) == "101") {
				findJavaClass.CallStatic ("wakeUpShow");
			}
		}
	}

	public void CallbackToHomePageShow ()
	{
		Debug.LogError ("记录一下:backToHomePageShow");
		if (Application.platform == RuntimePlatform.Android) {
			m_ControlMgr.m_PhoneHelper.canReLoad = false;
			if (m_ControlMgr.m_DBMgr.F_GetStrById (50000) == "101") {
				findJavaClass.CallStatic ("backToHomePageShow");
			}
		}
	}

	/// <summary>
	/// The three ad-end callbacks report their placement, "stop", "wakeup" or "backhome", to the
	/// server as showIntestitial.
	/// </summary>
	private void onStopAdEnd_CallBack ()
	{
		F_ShowIntestitialSuccess ("stop");
	}

	private void onWakeUpAdEnd_CallBack ()
	{
		F_ShowIntestitialSuccess ("wakeup");	
	}

	private void onBackHomeAdEnd_CallBack ()
	{
		F_ShowIntestitialSuccess ("backhome");
	}

	public void F_ShowIntestitialSuccess (string PidId)
	{
		Hashtable postPar = new Hashtable ();
		postPar.Add ("type", PidId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("showIntestitial", postPar);
	}

	public void onAdEnd_CallBack ()
	{
		Debug.LogError ("播放成功结束:");
		// The "HasPlayAd" key is removed on completion whatever its value. The reward is then
		// reported, ad coins are claimed, and the video-777 info is refreshed 2 seconds later.
		if (PlayerPrefs.GetString ("HasPlayAd", "false") != "false") {
			PlayerPrefs.DeleteKey ("HasPlayAd");
			PlayerPrefs.Save ();
		}
		m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "0";
		m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete = "true";
		if (PlacementId == "daily") {
			m_ControlMgr.OnMBEResultReceived ("CLOSE_DAILYFINISHED");
		} else {
			m_ControlMgr.OnMBEResultReceived ("CLOSE_FINISHED");
		}

		m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins (true);
		Invoke ("GetVideo777InfoLate", 2);
		PlacementId = "poor";
	}

	private void GetVideo777InfoLate ()
	{
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetVideo777Info ();
	}

	/// <summary>
	/// Acts only while "HasPlayAd" is still set, so once either end callback has cleared the key, a
	/// repeated call does nothing.
	/// </summary>
	public void onAdEndNotFinished_CallBack ()
	{
		if (PlayerPrefs.GetString ("HasPlayAd", "false") != "false") {
			Debug.LogError ("播放提前结束:");
			PlayerPrefs.DeleteKey ("HasPlayAd");
			PlayerPrefs.Save ();
			m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "0";
			m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete = "false";
			m_ControlMgr.OnMBEResultReceived ("CLOSE_NOTFINISHED");  
			Invoke ("GetVideo777InfoLate", 2);
			PlacementId = "poor";
		}
	}
}
