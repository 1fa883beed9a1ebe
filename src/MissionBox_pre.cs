/*
 * Runs one mission tile on a scene map. F_InitMission must run before Start: it loads the icon
 * atlases, fetches the tile's record by index and places the tile, and Start then builds the icon
 * prefab and the jackpot, race, lock and coming-soon overlays from that record. Update is a
 * frame-driven set of timers. It counts jackpot and race-pool figures up toward their targets and
 * swaps the two panels every 5 s. It also queues icon downloads through counters shared on
 * m_ResHelper, ticks the race countdown, and polls until the icon texture shows. Events refetch
 * the record and refresh the tile. A click leads to a lock animation, a version alert, a
 * resource-pack download, or bet setup followed by a delayed change to the "Loading" scene.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class MissionBox_pre : ViewBase, EventHandler
{
	public GameObject MainObj;
	public GameObject LockPic;
	public Transform MissionIconFather;
	public GameObject CommingSoonLock;
	public GameObject GameIconFather;
	public GameObject JackPotFather;
	public GameObject RaceFather;
	public GameObject JackPot;
	public GameObject JackPot2;
	public UILabel[] JackPotValue2;
	public UILabel JackPotValue;
	public GameObject MissionIconPre;
	public GameObject MissionIconPre2;
	public GameObject MissionIconPre4;
	/// <summary>
	/// Script on the icon prefab instance under MissionIconFather; CreaMissionIcon destroys and
	/// replaces it, so never cache it elsewhere.
	/// </summary>
	private Img_MissionIcon_pre MissionIconScp;
	public GameObject LockObj;
	public UILabel UnLockInfo;
	public GameObject RacePanel;
	public UISprite RacePanelBG;
	public UILabel PoolNum;
	public UILabel PlayerNum;
	public UILabel CloseTime;
	public UISlider CloseSlider;
	public UISprite SliderFontImg;
	public BoxCollider TouchBox;
	public GameObject DownObj;
	public UILabel DownObjLab;
	public UISprite NeedDownImg;
	public UISlider DownLoadSlider;
	public GameObject FeatureGameIcon;
	public GameObject NewGameIcon;
	public AudioClip EnterSound;
	public AudioClip NotEnterSound;
	public AudioClip DownSound;
	public GameObject LockAnim;
	/// <summary>
	/// Kept after the first locked click, so CreateLockAnim builds the animation at most once per
	/// tile.
	/// </summary>
	private GameObject LockAnimObj;
	/// <summary>
	/// Set by DownLoadFinsh_CallBack and consumed by Update, so completion is handled on the frame
	/// loop rather than inside the download callback.
	/// </summary>
	private bool m_IsDownFinsh;
	private bool m_IsDownAbort;
	/// <summary>
	/// Three atlases filled by F_InitMission; every sprite lookup below loops over all of them and
	/// would throw if they were still empty.
	/// </summary>
	private UIAtlas[] PrefabIconAtlas = new UIAtlas[3];
	/// <summary>
	/// Starts true so a tile counts as playable until ShowMissionDownLoad finds neither the mission
	/// resources nor the pack file; OnClick reads it to choose between downloading and entering.
	/// </summary>
	private bool m_IsResPackExits = true;
	/// <summary>
	/// Sprite names for the countdown bar, chosen by CountRace from the elapsed fraction of the
	/// race.
	/// </summary>
	private string m_FullTime = "RaceTimeFont";
	private string m_LittleTime = "RaceTimeYello";
	private string m_LessTime = "RaceTimeRed";
	/// <summary>
	/// Replaced with a fresh lookup by m_Index on each event, so it may become null after the tile
	/// was created.
	/// </summary>
	public MissionDB.MissionInfo m_missionInfo;
	private string m_MissionIconPath = string.Empty;
	private string m_MissionIconPath2 = string.Empty;
	private string m_MissionIconAniPath = string.Empty;
	private string m_MissionResPackPath = string.Empty;
	private float m_Refresh;
	/// <summary>
	/// Offset per tile by Index * 0.2 in Start and again on each missionInfoOk refresh, so it grows
	/// with each refresh.
	/// </summary>
	private float m_IconAniStartTime = 10f;
	private int m_Index;
	private int m_GroupIndex;
	private bool m_DownLoadedLevelAni;
	private float m_delayEnterTime = 0.1f;
	private bool m_delayEnter;
	private float m_delayEnterTimeGo;
	private bool m_IfShowIcon;
	/// <summary>
	/// Poll interval for ShowIconTexture; ShowMissonIcon sets the counter below to 2 so the first
	/// try happens on the next frame.
	/// </summary>
	private float m_CheckIconTime = 0.5f;
	private float m_checkIconTimeGo = 0.5f;
	private bool m_IfIconShowed;
	private string m_IconId = string.Empty;
	private GameObject m_IconEff;
	private bool m_IfDelayDownLoad;
	/// <summary>
	/// Spacing between checks for a free download slot while m_IfDelayDownLoad is set; the second
	/// pair serves the base "_1" icon.
	/// </summary>
	private float m_DelayDownLoadTime = 0.02f;
	private float m_DelayDownLoadGo;
	private bool m_IfDelayDownLoad2;
	private float m_DelayDownLoadTime2 = 0.02f;
	private float m_DelayDownLoadGo2;
	private double m_RankValueSpeed;
	/// <summary>
	/// Three-tier jackpot figures used when AllJackPot has five entries; index 0 follows the last
	/// entry, 1 the second last, 2 the third last.
	/// </summary>
	private double[] m_JackPotValue2 = new double[3];
	private double m_JackPotValue;
	private double[] m_JackPotValueSpeed2 = new double[3];
	private double m_JackPotValueSpeed;
	private bool m_IfStartJackPot;
	/// <summary>
	/// Both the time a jackpot figure takes to climb from half to full and the period after which
	/// it snaps back to half.
	/// </summary>
	private float m_StartJackPotTime = 25f;
	private float m_StartJackPotGo;
	private double AllRankValue;
	private double m_RankValue;
	private double m_RankSpeed;
	private bool m_IfStartRank;
	/// <summary>
	/// Same role as m_StartJackPotTime for the race pool figure.
	/// </summary>
	private float m_StartRankTime = 15f;
	private float m_StartRankGo;
	private ScenceView ScenceViewObj;
	private GameObject effObj;
	private float CreatTime;
	private bool CloseEffCreat;
	public bool CanUpdata = true;
	public GameObject UnionJackpot;
	private bool m_IfDelaySend;
	/// <summary>
	/// Countdown started after a successful pack download; when it runs out Update calls
	/// GetTimingTrackLelDownload and resets it to 20.
	/// </summary>
	private float DelayTime = 20f;
	private bool m_IfDelaySendPause;
	private float DelayTimePause = 20f;
	/// <summary>
	/// True only while the missionInfoOk handler refreshes this tile; it lets ReFreshAllMissionInfo
	/// send missionInfoOk "2" once when the icon path changes.
	/// </summary>
	private bool m_IfMissionBox1;
	/// <summary>
	/// Which panel shows next in the jackpot/race swap; m_JackPotGo starts at 5 so the first swap
	/// comes on the first frame both panels are active.
	/// </summary>
	private bool m_IfJackpot = true;
	private float m_JackPotGo = 5f;
	private float m_jackPotTime = 5f;

	/// <summary>
	/// When true, OnClick treats a locked mission as unlocked.
	/// </summary>
	public bool UnLockOnceTime;

	/// <summary>
	/// Set when an atlas holds this mission's icon sprite, when IconType is 1, or when the mission
	/// is coming soon; while it is false DownLoadBaseIcon queues the "_1" base icon. Nothing in
	/// this class sets it back to false.
	/// </summary>
	private bool HasBaseIconAtlas;

	/// <summary>
	/// Sets up the tile for chapter index; call it once right after instantiation, before Unity
	/// runs Start.
	/// </summary>
	public void F_InitMission(int index)
	{
		// Subscriptions are removed in OnDestroy; HandleEventMsg reacts to missionInfoOk,
		// JackPotMissonOk and OnClickMissionInWindow. Nothing in this class handles
		// DownLoadComplete or NewPlayerNotice.
		RegisterEventHandle(EM_GAMEEVENT.missionInfoOk, this);
		RegisterEventHandle(EM_GAMEEVENT.DownLoadComplete, this);
		RegisterEventHandle(EM_GAMEEVENT.NewPlayerNotice, this);
		RegisterEventHandle(EM_GAMEEVENT.JackPotMissonOk, this);
		RegisterEventHandle(EM_GAMEEVENT.OnClickMissionInWindow, this);
		//缓存图片图集
		for(int i = 0; i < PrefabIconAtlas.Length; i++)
		{
			// The scene type string becomes part of the resource name, so each scene type loads
			// its own atlases, with suffixes NewIcon1 to NewIcon3.
			PrefabIconAtlas[i] = Resources.Load<UIAtlas>("Game/新UI/" + m_ControlMgr.m_PhoneHelper.ScenceType + "NewIcon" + (i+1));
		}
		// Stored so event handlers can refetch the record, which may have changed or vanished
		// since this call.
		m_Index = index;
		// The record can be null; Start, the event handler and this method guard against that.
		m_missionInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(index);
		if (m_missionInfo != null)
		{
			// z of -20 keeps the tile in front of the map layer along the camera axis.
			base.transform.localPosition = new Vector3(m_missionInfo.IconPosX, m_missionInfo.IconPosY, -20f);
		}
		// Scene type "2" gets a smaller tile (0.75) than the others (0.93).
		if (m_ControlMgr.m_PhoneHelper.ScenceType == "2")
		{
			base.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
		}
		else
		{
			base.transform.localScale = new Vector3(0.93f, 0.93f, 1f);
		}
		if (m_missionInfo != null)
		{
			CheckUnionJackpot();
		}
	}

    /// <summary>
    /// Reactivates both panels that the Update swap tweens in and out.
    /// </summary>
    public void ResetEff()
    {
		JackPotFather.SetActive(true);
		RaceFather.SetActive(true);
    }

	/// <summary>
	/// Meant to be called every frame by the owner. It waits one second between tries to load
	/// "AllMissionEff/&lt;name&gt;_xiao", then parents it 110 units below the tile. If the resource
	/// is missing, CloseEffCreat stops all further tries for the life of the tile. Needs a non-null
	/// m_missionInfo.
	/// </summary>
	public void CreatEff()
	{
		if(effObj == null && CloseEffCreat == false)
		{
			CreatTime += Time.deltaTime;
			if(CreatTime >= 1)
			{
				CreatTime = 0;
				GameObject obj = Resources.Load("AllMissionEff/" + m_missionInfo.name + "_xiao") as GameObject;
				if(obj != null)
				{
					effObj = Instantiate(obj) as GameObject;
					effObj.transform.SetParent(this.transform);
					effObj.transform.localPosition = new Vector3(0,-110,-100);
					effObj.transform.localScale = new Vector3(1.2f,1.2f,1);
				}
				else
				{
					CloseEffCreat = true;
				}
			}
		}
	}

	/// <summary>
	/// Zeroes the timer so the next CreatEff waits a full second again; it does not clear
	/// CloseEffCreat.
	/// </summary>
	public void KillEff()
	{
		CreatTime = 0;
		if(effObj != null)
		{
			Destroy(effObj);
			effObj = null;
		}
	}
	private void Start()
	{
		// Resets a counter shared on MissionDB each time a tile starts.
		m_ControlMgr.m_DBMgr.m_MissionDB.V_IconIndex = 0;
		if (m_missionInfo != null)
		{
			// With a null record CreaMissionIcon falls back to the wide MissionIconPre4 layout,
			// and the tile is shown as coming soon.
			CreaMissionIcon();
			if (m_missionInfo.IsCome)
			{
				MissionComingSoon();
			}
			else
			{
				// The jackpot shows only when the last AllJackPot entry is zero or more; a
				// negative last entry or an empty list hides it and stops the count.
				if (m_missionInfo.AllJackPot.Count > 0 && m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 1] >= 0L)
				{
					ReFreshMissionJackPot();
				}
				else
				{
					m_IfStartJackPot = false;
					m_StartJackPotGo = 0f;
					JackPot.SetActive(false);
				}
			}
			ReFreshAllMissionInfo();
		}
		else
		{
			CreaMissionIcon();
			MissionComingSoon();
		}
		if (m_missionInfo != null)
		{
			m_IconAniStartTime += m_missionInfo.Index * 0.2f;
		}
		// Starts the icon poll in Update; the "ICON" id is passed on to Img_MissionIcon_pre.
		ShowMissonIcon("ICON");
	}

	/// <summary>
	/// Adds a union jackpot child only when the record has exactly four base values and jt is set.
	/// </summary>
	private void CheckUnionJackpot()
	{
		if (m_missionInfo.JackPotFourBase.Count == 4 && m_missionInfo.jt != null)
		{
			GameObject uJackpot = Instantiate(UnionJackpot) as GameObject;
			uJackpot.transform.SetParent(transform);
			uJackpot.transform.localPosition = Vector3.zero;
			uJackpot.transform.localScale = Vector3.one;
			uJackpot.GetComponent<UnionJackpot_pre>().InfoJackpot(m_missionInfo);
		}
	}

	private void Update()
	{
		// Swaps the jackpot and race panels every m_jackPotTime (5 s) when both are visible,
		// playing one tween forward and the other in reverse.
		if (JackPot.activeSelf && RacePanel.activeSelf)
		{
			m_JackPotGo += Time.deltaTime;
			if (m_JackPotGo >= m_jackPotTime)
			{
				m_JackPotGo = 0f;
				if (m_IfJackpot)
				{
					m_IfJackpot = false;
					JackPotFather.GetComponent<TweenScale>().Play(true);
					RaceFather.GetComponent<TweenScale>().Play(false);
				}
				else
				{
					m_IfJackpot = true;
					JackPotFather.GetComponent<TweenScale>().Play(false);
					RaceFather.GetComponent<TweenScale>().Play(true);
				}
			}
		}
		// Figures climb linearly. When m_StartJackPotGo passes 25 s they snap back to half the
		// target through integer division. Example: target 1,000,001 becomes 500,000, the speed is
		// (1,000,001 − 500,000) / 25 ≈ 20,000 per second, and the figure nears the target just
		// before the next snap.
		if (m_IfStartJackPot)
		{
			m_StartJackPotGo += Time.deltaTime;
			m_JackPotValue += Time.deltaTime * m_JackPotValueSpeed;
			m_JackPotValue2[0] += Time.deltaTime * m_JackPotValueSpeed2[0];
			m_JackPotValue2[1] += Time.deltaTime * m_JackPotValueSpeed2[1];
			m_JackPotValue2[2] += Time.deltaTime * m_JackPotValueSpeed2[2];
			if (m_StartJackPotGo > m_StartJackPotTime)
			{
				if (m_missionInfo.AllJackPot.Count == 5)
				{
					m_JackPotValue2[0] = m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 1] / 2L;
					m_JackPotValue2[1] = m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 2] / 2L;
					m_JackPotValue2[2] = m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 3] / 2L;
				}
				else if (m_missionInfo.AllJackPot.Count > 0)
				{
					m_JackPotValue = m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 1] / 2L;
				}
				m_StartJackPotGo = 0f;
			}
			// "n0" formatting groups thousands and drops decimals, so 1234567.8 shows as
			// 1,234,568.
			JackPotValue2[0].text = m_JackPotValue2[0].ToString("n0");
			JackPotValue2[1].text = m_JackPotValue2[1].ToString("n0");
			JackPotValue2[2].text = m_JackPotValue2[2].ToString("n0");
			JackPotValue.text = m_JackPotValue.ToString("n0");
		}
		// Same climb and snap for the race pool over 15 s; the snap is skipped while AllRankValue
		// is not positive.
		if (m_IfStartRank)
		{
			m_StartRankGo += Time.deltaTime;
			m_RankValue += Time.deltaTime * m_RankValueSpeed;
			if (m_StartRankGo > m_StartRankTime)
			{
				if (AllRankValue > 0)
				{
					m_RankValue = AllRankValue / 2;
				}
				m_StartRankGo = 0f;
			}
			PoolNum.text = m_RankValue.ToString("n0");
		}
		// Throttled main-icon download. It waits for IconDownLoadStart, checks every 0.02 s, and
		// takes a slot by raising the shared IconDownLoadNum when below IconDownLoadMax. When all
		// slots are taken the flag is cleared without downloading, so the tile waits until
		// ShowMissionIcon sets it again.
		if (m_IfDelayDownLoad)
		{
			if (m_ControlMgr.m_ResHelper.IconDownLoadStart)
			{
				m_DelayDownLoadGo += Time.deltaTime;
				if (m_DelayDownLoadGo > m_DelayDownLoadTime)
				{
					m_DelayDownLoadGo = 0f;
					if (m_ControlMgr.m_ResHelper.IconDownLoadNum < m_ControlMgr.m_ResHelper.IconDownLoadMax)
					{
						m_IfDelayDownLoad = false;
						m_ControlMgr.m_ResHelper.IconDownLoadNum++;
						m_ControlMgr.m_ResHelper.F_DownLoadFile(m_missionInfo.IconUrl, m_MissionIconPath, LoadIconFinsh_CallBack);
					}
					else
					{
						m_IfDelayDownLoad = false;
					}
				}
			}
		}
		if (m_IfDelayDownLoad2)
		{
			if (m_ControlMgr.m_ResHelper.IconDownLoadStart)
			{
				m_DelayDownLoadGo2 += Time.deltaTime;
				if (m_DelayDownLoadGo2 > m_DelayDownLoadTime2)
				{
					m_DelayDownLoadGo2 = 0f;
					if (m_ControlMgr.m_ResHelper.IconDownLoadNum < m_ControlMgr.m_ResHelper.IconDownLoadMax)
					{
						m_IfDelayDownLoad2 = false;
						m_ControlMgr.m_ResHelper.IconDownLoadNum++;
						// Base icon URL: text before the first underscore plus "_1.png", e.g.
						// "icon/Fruit_2.png" becomes "icon/Fruit_1.png"; an underscore earlier in
						// the URL would cut it there instead.
						m_ControlMgr.m_ResHelper.F_DownLoadFile(m_missionInfo.IconUrl.Split('_')[0] + "_1.png", m_MissionIconPath2, LoadIconFinsh_CallBack2);
					}
					else
					{
						m_IfDelayDownLoad2 = false;
					}
				}
			}
		}
		if (m_IfDelaySend)
		{
			DelayTime -= Time.deltaTime;
			if (DelayTime < 0f)
			{
				DelayTime = 20f;
				m_IfDelaySend = false;
				// The tracking call is made only when a start time for the level download was
				// recorded.
				if (m_ControlMgr.m_PhoneHelper.m_StartTimeLelDownload != 0L)
				{
					m_ControlMgr.m_PhoneHelper.GetTimingTrackLelDownload();
				}
			}
		}
		if (m_IfDelaySendPause)
		{
			DelayTimePause -= Time.deltaTime;
			if (DelayTimePause < 0f)
			{
				DelayTimePause = 20f;
				m_IfDelaySendPause = false;
			}
		}
		// Runs 0.1 s after LoadResFinsh_CallBack, by which time OnClick has filled the Pack*
		// fields used for loading.
		if (m_delayEnter)
		{
			m_delayEnterTimeGo += Time.deltaTime;
			if (m_delayEnterTimeGo > m_delayEnterTime)
			{
				m_delayEnter = false;
				m_delayEnterTimeGo = 0f;
				m_ControlMgr.m_PhoneHelper.GetTimingTrackLelLoadingStart();
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0", null);
				m_ControlMgr.m_DBMgr.F_ChangeScence("Loading");
			}
		}
		// Race countdown on the shared record. Subtracting 1 instead of zeroing keeps leftover
		// fractions, so ticks stay one second apart. At zero isRace turns false, and
		// ShowMissionInfo hides the race panel.
		if (m_missionInfo != null && m_missionInfo.isRace)
		{
			m_Refresh += Time.deltaTime;
			if (m_Refresh >= 1f)
			{
				m_Refresh -= 1f;
				m_missionInfo.CloseTime--;
				if (m_missionInfo.CloseTime <= 0)
				{
					m_missionInfo.isRace = false;
				}
				ShowMissionInfo();
			}
		}
		CheckIsDownShow();
		// Handles a finished or aborted download on the next frame; either way ShowMissionDownLoad
		// re-evaluates the overlay.
		if (m_IsDownFinsh)
		{
			m_IsDownFinsh = false;
			if (m_IsDownAbort)
			{
				m_IsDownAbort = false;
			}
			ShowMissionDownLoad();
		}
		// Retries ShowIconTexture every 0.5 s until it reports the icon shown.
		if (m_IfShowIcon)
		{
			if (m_checkIconTimeGo >= m_CheckIconTime)
			{
				m_IfIconShowed = ShowIconTexture();
				if (m_IfIconShowed)
				{
					m_IfShowIcon = false;
				}
				else
				{
					m_checkIconTimeGo = 0f;
				}
			}
			else
			{
				m_checkIconTimeGo += Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Parameter1 filters each event. missionInfoOk "1" does a full refresh, JackPotMissonOk "0"
	/// refreshes only the jackpot, and OnClickMissionInWindow clicks this tile when Parameter1
	/// equals its Id.
	/// </summary>
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.missionInfoOk)
		{
			if (Parameter1 == "1")
			{
				ShowMissonIcon("ICON");
				// Kept true during the refresh so ReFreshAllMissionInfo may send missionInfoOk
				// "2". This handler ignores "2", so that send does not recurse.
				m_IfMissionBox1 = true;
				m_missionInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(m_Index);
				if (m_missionInfo == null)
				{
					// The record for this index is gone; the tile keeps its previous display.
					Debug.Log("我还没被删除:" + gameObject.name);
					return;
				}
				if (m_missionInfo != null)
				{
					if (m_missionInfo.IsCome)
					{
						MissionComingSoon();
					}
					else
					{
						if (m_missionInfo.AllJackPot.Count > 0 && m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 1] >= 0L)
						{
							ReFreshMissionJackPot();
						}
						else
						{
							m_IfStartJackPot = false;
							m_StartJackPotGo = 0f;
							JackPot.SetActive(false);
						}
					}
					m_IconAniStartTime += m_missionInfo.Index * 0.2f;
					ReFreshAllMissionInfo();
				}
				else
				{
					HideMissionIcon2();
					MissionComingSoon();
				}
				m_IfMissionBox1 = false;
			}
		}
		else if (EventId == EM_GAMEEVENT.JackPotMissonOk)
		{
			// Reruns only the jackpot part of Start; while a count is running,
			// ReFreshMissionJackPot updates visibility and leaves the count alone.
			if (Parameter1 == "0")
			{
				m_missionInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(m_Index);
				if (m_missionInfo != null)
				{
					if (m_missionInfo.AllJackPot.Count > 0 && m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 1] >= 0L)
					{
						ReFreshMissionJackPot();
					}
					else
					{
						m_IfStartJackPot = false;
						m_StartJackPotGo = 0f;
						JackPot.SetActive(false);
					}
				}
			}
		}
		else if (EventId == EM_GAMEEVENT.OnClickMissionInWindow)
		{
			m_missionInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(m_Index);
			if (m_missionInfo != null)
			{
				// Compared as strings, so another window can click this tile by sending its Id.
				if (Parameter1 == m_missionInfo.Id.ToString())
				{
					OnClick();
				}
			}
		}
	}

	/// <summary>
	/// Parents the lock animation to LockObj and hides the static lock picture for 0.4 s; Invoke
	/// works by method name, so renaming LockPicOpenLate breaks it silently.
	/// </summary>
	private void CreateLockAnim()
	{
		if (LockAnimObj == null)
		{
			LockAnimObj = Instantiate(LockAnim) as GameObject;
			LockAnimObj.transform.parent = LockObj.transform;
			LockAnimObj.transform.localPosition = new Vector3(-163f, 7f, -3f);
			LockAnimObj.transform.localScale = Vector3.one;
			LockPic.SetActive(false);
			Invoke("LockPicOpenLate", 0.4f);
		}
	}

	private void LockPicOpenLate()
	{
		LockPic.SetActive(true);
	}

	/// <summary>
	/// Checks run in a fixed order: null record, coming soon (askType 100), locked, version too
	/// old, pack missing, bet too low, then enter. Only the first matching branch runs. The flag on
	/// the next line is set before any early return. Sounds play only when V_Effect is not 0.
	/// </summary>
	public void OnClick()
	{
		m_ControlMgr.m_PhoneHelper.OnlyClickMission = true;
		if (m_missionInfo == null)
		{
			return;
		}
		if (m_missionInfo.askType == 100)
		{
			return;
		}
		if (m_missionInfo.islcok && UnLockOnceTime == false)
		{
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(NotEnterSound, false);
			}
			CreateLockAnim();
		}
		else if (m_missionInfo.NeedVer > m_ControlMgr.m_PhoneHelper.V_GameVer)
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NeedUpdateVer, "1", null, string.Empty, false);
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(NotEnterSound, false);
			}
		}
		else if (!m_IsResPackExits)
		{
			// While another mission's pack is downloading, the free-space check still runs first,
			// and ShowConfirmDown then only shows the overlay; a download is started only when
			// none is running.
			if (m_ControlMgr.m_ResHelper.V_IsDownFile)
			{
				if (m_ControlMgr.m_ResHelper.V_DownLoadName == m_missionInfo.name)
				{
					m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DownLoadInfo, "1", null, string.Empty, false);
				}
				else if (!IsEnoughFreeSpace())
				{
					m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, 30002.ToString(), null, string.Empty, false);
				}
				else
				{
					ShowConfirmDown();
				}
			}
			else if (!IsEnoughFreeSpace())
			{
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, 30002.ToString(), null, string.Empty, false);
			}
			else
			{
				ShowConfirmDown();
			}
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(DownSound, false);
			}
		}
		else
		{
			// A max bet below the mission's MinBet blocks entry unless isNew is 4.
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet < m_missionInfo.MinBet && m_missionInfo.isNew != 4)
			{
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
				{
					m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(NotEnterSound, false);
				}
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "30005", null, string.Empty, false);
				return;
			}
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_9 == 0)
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_9 = 1;
			}
			m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedIndexVal = m_GroupIndex;
			// The record is fetched again by name for m_NowMission.
			m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(m_missionInfo.name);
			SetMissionBet();
			// A non-empty btc hands loading to the NewLoadingResBag alert. Otherwise entry happens
			// only while V_WantEnterMission is -1. Setting it to this Index blocks a second entry
			// from repeated clicks.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.btc != string.Empty)
			{
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NewLoadingResBag, string.Empty, gameObject, string.Empty, false);
			}
			else if (m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission == -1)
			{
				m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission = m_missionInfo.Index;
				// This only sets m_delayEnter; the scene change happens 0.1 s later in Update,
				// after the Pack* fields below are set.
				LoadResFinsh_CallBack("1");
				m_ControlMgr.m_DBMgr.Packindex = m_missionInfo.Index;
				m_ControlMgr.m_DBMgr.PackName = m_missionInfo.name;
				m_ControlMgr.m_DBMgr.PackNameRes = m_missionInfo.name + "_" + m_missionInfo.IconType;
				m_ControlMgr.m_DBMgr.PackPath = m_MissionResPackPath;
			}
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EnterSound, false);
			}
		}
		Debug.LogError(m_missionInfo.name);
		
		// Analytics line of the form "U:<user id>|M:0|G:<mission id>", e.g. user 123 and mission
		// 45 give "U:123|M:0|G:45". It is sent after every click that passes the null and
		// coming-soon checks.
		m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T08", string.Concat(new object[]
		{
			"U:",
			m_ControlMgr.m_DBMgr.m_LvDB.V_UserId,
			"|M:",
			0,
			"|G:",
			m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(m_missionInfo.name).Id
		}));
	}

	/// <summary>
	/// Rebuilds both multiple lists for the current mission and then recounts usable bets; it reads
	/// V_NowMission.
	/// </summary>
	private void SetMissionBet()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet != string.Empty)
		{
			m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Clear();
			m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Clear();
			// A comma list such as "100,200,500" puts 100, 200, 500 into both lists; an empty or
			// non-numeric entry (e.g. a trailing comma) makes long.Parse throw.
			string[] array = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet.Split(new char[]
			{
				','
			});
			for (int i = 0; i < array.Length; i++)
			{
				m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Add(long.Parse(array[i]));
				m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Add(long.Parse(array[i]));
			}
		}
		else
		{
			m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Clear();
			m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Clear();
			// Without a mission-specific list, the defaults are copied; the loop runs over
			// m_Multiple2.Count, so m_MultipleOld2 must hold at least as many entries.
			for (int j = 0; j < m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2.Count; j++)
			{
				m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Add(m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2[j]);
				m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Add(m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld2[j]);
			}
		}
		m_ControlMgr.m_DBMgr.m_slotsDB.CountUseBet();
	}

	/// <summary>
	/// Shows the jackpot and starts the climb toward the record's values unless a climb is already
	/// running.
	/// </summary>
	private void ReFreshMissionJackPot()
	{
		if (m_missionInfo.AllJackPot.Count == 5)
		{
			// For five values the field is swapped to the three-tier object, so later uses of
			// JackPot (the Update swap, MissionComingSoon) act on JackPot2.
			JackPot = JackPot2;
			JackPot.SetActive(true);
		}
		else
		{
			JackPot.SetActive(true);
		}
		if (m_IfStartJackPot)
		{
			return;
		}
		if (m_missionInfo.AllJackPot.Count == 5)
		{
			double num = 0.0;
			double num2 = 0.0;
			double num3 = 0.0;
			num = m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 1];
			num2 = m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 2];
			num3 = m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 3];
			// The figure is reset to half only when it is at or below the target. If it is already
			// above, it is kept and the speed turns negative: shown 900 against a new target of
			// 800 gives (800 − 900) / 25 = −4 per second.
			if (m_JackPotValue2[0] <= num)
			{
				m_JackPotValue2[0] = num / 2.0;
			}
			if (m_JackPotValue2[1] <= num2)
			{
				m_JackPotValue2[1] = num2 / 2.0;
			}
			if (m_JackPotValue2[2] <= num3)
			{
				m_JackPotValue2[2] = num3 / 2.0;
			}
			JackPotValue2[0].text = m_JackPotValue2[0].ToString("n0");
			JackPotValue2[1].text = m_JackPotValue2[1].ToString("n0");
			JackPotValue2[2].text = m_JackPotValue2[2].ToString("n0");
			m_JackPotValueSpeed2[0] = (num - m_JackPotValue2[0]) / m_StartJackPotTime;
			m_JackPotValueSpeed2[1] = (num2 - m_JackPotValue2[1]) / m_StartJackPotTime;
			m_JackPotValueSpeed2[2] = (num3 - m_JackPotValue2[2]) / m_StartJackPotTime;
			m_IfStartJackPot = true;
			m_StartJackPotGo = 0f;
		}
		else if (m_missionInfo.AllJackPot.Count > 0)
		{
			double num4 = 0.0;
			num4 = m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 1];
			if (m_JackPotValue <= num4)
			{
				m_JackPotValue = num4 / 2.0;
			}
			JackPotValue.text = m_JackPotValue.ToString("n0");
			m_JackPotValueSpeed = (num4 - m_JackPotValue) / m_StartJackPotTime;
			m_IfStartJackPot = true;
			m_StartJackPotGo = 0f;
		}
	}


	/// <summary>
	/// Replaces the icon prefab and sets the tile's collider to match the layout. IconType 1 gives
	/// 280x275 with the overlays lowered to y −85. Types 2 and 4 give a tall layout whose size
	/// depends on the scene type. Any other type, or a null record, gives the wide 560x550 layout.
	/// </summary>
	private void CreaMissionIcon()
	{
		if (MissionIconScp != null)
		{
			Destroy(MissionIconScp.gameObject);
			MissionIconScp = null;
		}
		GameObject obj = null;
		if (m_missionInfo != null && m_missionInfo.IconType == 1)
		{
			gameObject.GetComponent<BoxCollider>().size = new Vector3(280.0f, 275.0f, 1f);
			obj = (Instantiate(MissionIconPre) as GameObject);
			obj.name = "Img_MissionIcon";
			RaceFather.transform.localPosition = new Vector3(0, -85, -20);
			JackPotFather.transform.localPosition = new Vector3(0, -85, -20);
		}
		else if (m_missionInfo != null && (m_missionInfo.IconType == 2 || m_missionInfo.IconType == 4))
		{
			if (m_ControlMgr.m_PhoneHelper.ScenceType == "2")
			{
				gameObject.GetComponent<BoxCollider>().size = new Vector3(450.0f, 720.0f, 1f);
			}
			else
			{
				gameObject.GetComponent<BoxCollider>().size = new Vector3(280.0f, 550.0f, 1f);
			}
			
            obj = (Instantiate(MissionIconPre2) as GameObject);
			obj.name = "Img_MissionIcon2";
		}
		else
		{
			gameObject.GetComponent<BoxCollider>().size = new Vector3(560.0f, 550.0f, 1f);
			obj = (Instantiate(MissionIconPre4) as GameObject);
			obj.name = "Img_MissionIcon4";
		}
		obj.transform.parent = MissionIconFather;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		MissionIconScp = obj.GetComponent<Img_MissionIcon_pre>();
	}

	/// <summary>
	/// Chooses where the icon comes from, in order: an atlas sprite "&lt;name&gt;_&lt;IconType&gt;"
	/// (e.g. "Fruit_2"), the coming-soon image, or an icon file. Then it refreshes the overlays.
	/// Icon paths are compared with the stored one, so repeat calls do nothing new unless the
	/// record changed.
	/// </summary>
	private void ReFreshAllMissionInfo()
	{
		if (m_missionInfo.askType == 100)
		{
			ShowMissionInfo();
			return;
		}
		string empty = string.Empty;
		bool isHasPrefabIcon = false;
		for(int i = 0; i < PrefabIconAtlas.Length; i++)
		{
			if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_missionInfo.name + "_" + m_missionInfo.IconType))
			{
				isHasPrefabIcon = true;
				HasBaseIconAtlas = true;
			}
		}
		if (m_missionInfo.IconType == 1)
		{
			HasBaseIconAtlas = true;
		}
		if (isHasPrefabIcon)
		{
			if (MissionIconScp)
			{
				MissionIconScp.SetPicPrefab(m_missionInfo.name + "_" + m_missionInfo.IconType);
			}
			else
			{
				this.CreaMissionIcon();
				MissionIconScp.SetPicPrefab(m_missionInfo.name + "_" + m_missionInfo.IconType);
			}
			// Even when the atlas sprite is shown, a missing icon file is still downloaded, with
			// no callback.
			string text2 = "icon/" + m_missionInfo.name + "_" + m_missionInfo.IconType + ".png";
			if (text2 != m_MissionIconPath)
			{
				empty = m_MissionIconPath;
				m_MissionIconPath = text2;
				if (!IsExitsMissionIconTexture(false))
				{
					m_ControlMgr.m_ResHelper.F_DownLoadFile(m_missionInfo.IconUrl, m_MissionIconPath, null);
				}
				// Sent only when an earlier non-empty path was replaced during a missionInfoOk
				// refresh, and then only once.
				if (empty != string.Empty && m_IfMissionBox1)
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk, "2", null);
					m_IfMissionBox1 = false;
				}
			}
			m_MissionResPackPath = "ms2/" + m_missionInfo.name + ".ab";
			ShowMissionInfo();
		}
		else if (m_missionInfo.IsCome)
		{
			// Coming-soon tiles use e.g. "icon/Fruit_2Come.png" and never set a resource pack
			// path.
			string text3 = "icon/" + m_missionInfo.name + "_" + m_missionInfo.IconType + "Come.png";
			if (text3 != m_MissionIconPath)
			{
				empty = m_MissionIconPath;
				m_MissionIconPath = text3;
				if (empty != string.Empty && m_IfMissionBox1)
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk, "2", null);
					m_IfMissionBox1 = false;
				}
			}
			HasBaseIconAtlas = true;
		}
		else
		{
			// While V_NoviceTips is 0, only missions with Index 5 or less get a file icon; others
			// keep their previous path.
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
			{
				if (m_missionInfo.Index <= 5)
				{
					string text4 = "icon/" + m_missionInfo.name + "_" + m_missionInfo.IconType + ".png";
					if (text4 != m_MissionIconPath)
					{
						empty = m_MissionIconPath;
						m_MissionIconPath = text4;
						ShowMissionIcon();
						if (empty != string.Empty && m_IfMissionBox1)
						{
							m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk, "2", null);
							m_IfMissionBox1 = false;
						}
					}
				}
			}
			else
			{
				string text5 = "icon/" + m_missionInfo.name + "_" + m_missionInfo.IconType + ".png";
				if (text5 != m_MissionIconPath)
				{
					empty = m_MissionIconPath;
					m_MissionIconPath = text5;
					ShowMissionIcon();
					if (empty != string.Empty && m_IfMissionBox1)
					{
						m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk, "2", null);
						m_IfMissionBox1 = false;
					}
				}
			}
			// Pack path such as "ms2/Fruit.ab"; the download callbacks lowercase it.
			m_MissionResPackPath = "ms2/" + m_missionInfo.name + ".ab";
			ShowMissionInfo();
			DownLoadBaseIcon();
		}
	}

	/// <summary>
	/// When no atlas covers this mission, queues the base "icon/&lt;name&gt;_1.png" for the
	/// throttled download in Update, unless it already exists in the stream folder, Resources or an
	/// atlas.
	/// </summary>
	private void DownLoadBaseIcon()
	{
		if (m_missionInfo.askType == 100)
		{
			ShowMissionInfo();
			return;
		}
		if (!HasBaseIconAtlas)
		{
			string text = "icon/" + m_missionInfo.name + "_" + 1 + ".png";
			if (text != m_MissionIconPath2)
			{
				m_MissionIconPath2 = text;
				if (!IsExitsMissionIconTexture(true))
				{
					m_IfDelayDownLoad2 = true;
				}
			}
		}
	}

	/// <summary>
	/// Queues the throttled main-icon download when the icon is in none of the stream folder,
	/// Resources or the atlases; coming-soon missions are skipped.
	/// </summary>
	private void ShowMissionIcon()
	{
		if (!m_missionInfo.IsCome)
		{
			if (!IsExitsMissionIconTexture(false))
			{
				m_IfDelayDownLoad = true;
			}
		}
	}

	/// <summary>
	/// isNew 1 shows the feature badge, 2 shows the new badge, and other values hide the feature
	/// badge; nothing here hides NewGameIcon.
	/// </summary>
	private void ShowMissionIcon2()
	{
		if (!m_missionInfo.IsCome)
		{
			if (m_missionInfo != null)
			{
				if (m_missionInfo.isNew == 1)
				{
					if (FeatureGameIcon != null)
					{
						FeatureGameIcon.SetActive(true);
					}
				}
				else if (m_missionInfo.isNew == 2)
				{
					if (NewGameIcon != null)
					{
						NewGameIcon.SetActive(true);
					}
				}
				else if (FeatureGameIcon != null)
				{
					FeatureGameIcon.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// The download callback calls this again, which then finds the file and stops.
	/// </summary>
	private void ShowMissionIconAni()
	{
		if (!IsExitsMissionIconAniTexture())
		{
			m_ControlMgr.m_ResHelper.F_DownLoadFile(m_missionInfo.IconAniUrl, m_MissionIconAniPath, LoadIconAniFinsh_CallBack);
		}
	}

	/// <summary>
	/// Does nothing when RacePanel is unassigned. The lock overlay follows islcok first, then
	/// ShowUnLockInfo may hide it for askType 100.
	/// </summary>
	private void ShowMissionInfo()
	{
		if (RacePanel == null)
		{
			return;
		}
		if (m_missionInfo.isRace)
		{
			RacePanel.SetActive(true);
		}
		else
		{
			RacePanel.SetActive(false);
		}
		if (m_missionInfo.isRace)
		{
			ShowRaceInfo();
		}
		LockObj.SetActive(m_missionInfo.islcok);
		ShowUnLockInfo();
		ShowMissionIcon2();
	}

	/// <summary>
	/// Turns the pool text into a number: "1.5M" gives 1,500,000, "200K" gives 200,000, and "5000"
	/// gives 5,000. The shown figure then starts at half and climbs over 15 s.
	/// </summary>
	private void ShowRaceInfo2()
	{
		if (m_missionInfo.RacePool.Contains("M"))
		{
			AllRankValue = double.Parse(Regex.Replace(m_missionInfo.RacePool, "M", string.Empty)) * 1000000.0;
		}
		else if (m_missionInfo.RacePool.Contains("K"))
		{
			AllRankValue = double.Parse(Regex.Replace(m_missionInfo.RacePool, "K", string.Empty)) * 1000.0;
		}
		else
		{
			AllRankValue = double.Parse(m_missionInfo.RacePool);
		}
		if (m_RankValue <= AllRankValue)
		{
			m_RankValue = AllRankValue / 2.0;
		}
		PoolNum.text = m_RankValue.ToString("n0");
		m_RankValueSpeed = (AllRankValue - m_RankValue) / m_StartRankTime;
		m_IfStartRank = true;
	}

	private void ShowRaceInfo()
	{
		CountRace();
		PlayerNum.text = m_missionInfo.popleNum.ToString("n0");
		// Parsing happens only while the shown figure is 0, so later refreshes update time and
		// player count but keep the running figure; a pool that parses to 0 is parsed again each
		// time.
		if (m_RankValue == 0.0)
		{
			ShowRaceInfo2();
		}
		if (m_missionInfo.RaceType == 2 && RacePanelBG != null)
		{
			RacePanelBG.spriteName = "jackpot_kuang2";
		}
		else if (m_missionInfo.RaceType == 1 && RacePanelBG != null)
		{
			RacePanelBG.spriteName = "jackpot_kuang";
		}
	}

	private void CountRace()
	{
		// Seconds become hours:minutes:seconds with days folded into hours, e.g. 90,061 s shows
		// "25:01:01".
		TimeSpan timeSpan = new TimeSpan(0, 0, m_missionInfo.CloseTime);
		CloseTime.text = string.Format("{0:0}:{1:00}:{2:00}", (double)timeSpan.Days * 24.0 + (double)timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		// Elapsed fraction picks the bar colour. With AllTime 3600 and CloseTime 720 the fraction
		// is 0.8, giving the middle sprite. Up to 0.7 gives the first sprite, above 0.9 the last.
		float num = 1f - (float)m_missionInfo.CloseTime / (float)m_missionInfo.AllTime;
		this.CloseSlider.sliderValue = num;
		if ((double)num <= 0.7)
		{
			SliderFontImg.spriteName = m_FullTime;
		}
		else if ((double)num > 0.7 && (double)num <= 0.9)
		{
			SliderFontImg.spriteName = m_LittleTime;
		}
		else
		{
			SliderFontImg.spriteName = m_LessTime;
		}
	}

	/// <summary>
	/// Locked tiles show "LV&lt;n&gt;" for askType 0, "FB" for 1, or "VIP&lt;n&gt;" for 2, e.g.
	/// level 10 gives "LV10". askType 100 shows the coming-soon lock instead of the normal one,
	/// locked or not.
	/// </summary>
	private void ShowUnLockInfo()
	{
		if (m_missionInfo.islcok)
		{
			if (m_missionInfo.askType == 0)
			{
				UnLockInfo.text = "LV" + m_missionInfo.askValue.ToString("n0");
				UnLockInfo.enabled = true;
			}
			else if (m_missionInfo.askType == 1)
			{
				UnLockInfo.text = "FB";
				UnLockInfo.enabled = true;
			}
			else if (m_missionInfo.askType == 2)
			{
				UnLockInfo.text = "VIP" + m_missionInfo.askValue.ToString("n0");
				UnLockInfo.enabled = true;
			}
			else if (m_missionInfo.askType == 100)
			{
				CommingSoonLock.SetActive(true);
				UnLockInfo.enabled = false;
				LockObj.SetActive(false);
			}
		}
		else
		{
			if (m_missionInfo.askType == 100)
			{
				CommingSoonLock.SetActive(true);
				LockObj.SetActive(false);
			}
			UnLockInfo.enabled = false;
		}
	}

	/// <summary>
	/// Hides every overlay; JackPot may already refer to JackPot2 here.
	/// </summary>
	private void MissionComingSoon()
	{
		LockObj.SetActive(false);
		RacePanel.SetActive(false);
		DownObj.SetActive(false);
		JackPot.SetActive(false);
	}

	/// <summary>
	/// Tries the atlas sprite, then the stream-folder file, then Resources, and returns true once
	/// one is applied so Update stops polling. askType 100 and null records always return false, so
	/// polling goes on.
	/// </summary>
	public bool ShowIconTexture()
	{
		if (m_missionInfo != null)
		{
			if (m_missionInfo.askType == 100)
			{
				return false;
			}
			bool flag = false;
			for(int i = 0; i < PrefabIconAtlas.Length; i++)
			{
				if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_missionInfo.name + "_" + m_missionInfo.IconType))
				{
					flag = true;
				}
			}
			if (flag)
			{
				if (MissionIconScp)
				{
					MissionIconScp.SetPicPrefab(m_missionInfo.name + "_" + m_missionInfo.IconType);
				}
				else
				{
					CreaMissionIcon();
					MissionIconScp.SetPicPrefab(m_missionInfo.name + "_" + m_missionInfo.IconType);
				}
				return true;
			}
			if (m_ControlMgr.m_ResHelper.F_IsExitsFileInStream(m_MissionIconPath))
			{
				if (MissionIconScp)
				{
					MissionIconScp.SetPicFromStream(m_MissionIconPath, m_IconId);
				}
				else
				{
					CreaMissionIcon();
					MissionIconScp.SetPicFromStream(m_MissionIconPath, m_IconId);
				}
				return true;
			}
			if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_MissionIconPath))
			{
				if (MissionIconScp)
				{
					MissionIconScp.SetPicFromRes(m_MissionIconPath, m_IconId, string.Empty);
				}
				else
				{
					CreaMissionIcon();
					MissionIconScp.SetPicFromRes(m_MissionIconPath, m_IconId, string.Empty);
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// With hasBaseIcon the check uses the base path and the "&lt;name&gt;_1" sprite; otherwise it
	/// uses the main path and the "&lt;name&gt;_&lt;IconType&gt;" sprite.
	/// </summary>
	private bool IsExitsMissionIconTexture(bool hasBaseIcon = false)
	{
		if (hasBaseIcon)
		{
			if (m_ControlMgr.m_ResHelper.F_IsExitsFileInStream(m_MissionIconPath2))
			{
				return true;
			}
			if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_MissionIconPath2))
			{
				return true;
			}
			for(int i = 0; i < PrefabIconAtlas.Length; i++)
			{
				if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_missionInfo.name + "_" + 1))
				{
					return true;
				}
			}
		}
		else
		{
			if (m_ControlMgr.m_ResHelper.F_IsExitsFileInStream(m_MissionIconPath))
			{
				return true;
			}
			if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_MissionIconPath))
			{
				return true;
			}
			for(int j = 0; j < PrefabIconAtlas.Length; j++)
			{
				if (PrefabIconAtlas[j].GetListOfSprites().Contains(m_missionInfo.name + "_" + m_missionInfo.IconType))
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool IsExitsMissionIconAniTexture()
	{
		if (m_ControlMgr.m_ResHelper.F_IsExitsFileInStream(m_MissionIconAniPath))
		{
			return true;
		}
		if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_MissionIconAniPath))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Ignores its argument; Update does the entry after m_delayEnter is set.
	/// </summary>
	private void LoadResFinsh_CallBack(string xml)
	{
		m_delayEnter = true;
	}

	/// <summary>
	/// After a main-icon download the path is unchanged, so the refresh below redraws the overlays
	/// without downloading again.
	/// </summary>
	private void LoadIconFinsh_CallBack(string xml)
	{
		ShowMissionIcon();
		ReFreshAllMissionInfo();
	}

	private void LoadIconFinsh_CallBack2(string xml)
	{
	}

	private void LoadIconAniFinsh_CallBack(string xml)
	{
		ShowMissionIconAni();
	}

	/// <summary>
	/// True when F_IsLoadResPack reports the pack as not loaded.
	/// </summary>
	private bool IsNeedDownLoadResPack()
	{
		if (m_ControlMgr.m_ResHelper.F_IsLoadResPack(m_missionInfo.name))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Runs from Update after DownLoadFinsh_CallBack. Locked tiles never show the download overlay.
	/// A missing pack shows it with a progress bar while any download runs, or with the
	/// need-download image otherwise.
	/// </summary>
	private void ShowMissionDownLoad()
	{
		if (m_missionInfo != null)
		{
			if (!m_missionInfo.islcok)
			{
				if (m_ControlMgr.m_ResHelper.F_IsHasMissionRes(m_missionInfo.name))
				{
					DownObj.SetActive(false);
					m_IsResPackExits = true;
				}
				else if (m_ControlMgr.m_ResHelper.F_IsExitsResPackFile(m_missionInfo.name))
				{
					DownObj.SetActive(false);
					m_IsResPackExits = true;
				}
				else
				{
					DownObj.SetActive(true);
					m_IsResPackExits = false;
					if (m_ControlMgr.m_ResHelper.V_IsDownFile)
					{
						NeedDownImg.gameObject.SetActive(false);
						DownLoadSlider.gameObject.SetActive(true);
						DownObjLab.enabled = true;
					}
					else
					{
						NeedDownImg.gameObject.SetActive(true);
						DownLoadSlider.gameObject.SetActive(false);
						DownObjLab.enabled = false;
					}
				}
			}
			else
			{
				DownObj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Starts this mission's pack download only when none is running. Either way it shows the
	/// download background on the Camera's ScenceView and stops scene updates until EnterMis
	/// reverses this.
	/// </summary>
	private void ShowConfirmDown()
	{
		if (!m_ControlMgr.m_ResHelper.V_IsDownFile)
		{
			Confirm_CallBack2();
		}
		if (GameObject.Find("Camera") && GameObject.Find("Camera").GetComponent<ScenceView>())
		{
			ScenceViewObj = GameObject.Find("Camera").GetComponent<ScenceView>();
			ScenceViewObj.CheckMisDownLoadBg.SetActive(true);
			ScenceViewObj.CanReUpdate = false;
		}
	}

	/// <summary>
	/// Acts only when the last alert returned OK, and stops the current download before starting
	/// this one; Confirm_CallBack2 starts without stopping.
	/// </summary>
	private void Confirm_CallBack()
	{
		if (m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == EM_AlertRetVal.OK)
		{
			m_ControlMgr.m_ResHelper.StopDownLoad();
			m_ControlMgr.m_ResHelper.m_IfDownLoadNExtLevel = false;
			string text = m_MissionResPackPath.ToLower();
			m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(m_missionInfo.DownUrl, text, m_missionInfo.name, DownLoadFinsh_CallBack);
		}
	}

	private void Confirm_CallBack2()
	{
		m_ControlMgr.m_ResHelper.m_IfDownLoadNExtLevel = false;
		string text = m_MissionResPackPath.ToLower();
		m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(m_missionInfo.DownUrl, text, m_missionInfo.name, DownLoadFinsh_CallBack);
	}

	/// <summary>
	/// Free space must be at least the pack's FileSize. On success it stores FileSize as
	/// V_DownFileSize, which CheckIsDownShow divides by for FTP progress.
	/// </summary>
	private bool IsEnoughFreeSpace()
	{
		long num = m_ControlMgr.m_PhoneHelper.F_GetCanUseSpace();
		if (num < m_missionInfo.FileSize)
		{
			return false;
		}
		m_ControlMgr.m_ResHelper.V_DownFileSize = m_missionInfo.FileSize;
		return true;
	}

	/// <summary>
	/// Runs every frame. When the running download is this mission, it rebinds the finish callback
	/// to this tile and shows progress, e.g. 30 of 60 MB gives 0.5 and "50%". Values above 1 show
	/// as 0.99 ("99%"). Tiles of other missions switch to the need-download image.
	/// </summary>
	private void CheckIsDownShow()
	{
		if (m_missionInfo != null)
		{
			if (m_ControlMgr.m_ResHelper.V_IsDownFile)
			{
				if (m_ControlMgr.m_ResHelper.V_DownLoadName == m_missionInfo.name)
				{
					DownObj.SetActive(true);
					NeedDownImg.gameObject.SetActive(false);
					DownLoadSlider.gameObject.SetActive(true);
					DownObjLab.enabled = true;
					m_ControlMgr.m_ResHelper.DownFinsh_CallBack = new NetManager.RequestCallbackStringTable(DownLoadFinsh_CallBack);
					float num = 0f;
					if (m_ControlMgr.m_ResHelper.m_IfFtp)
					{
						num = (float)m_ControlMgr.m_ResHelper.V_FinshFileSize / (float)m_ControlMgr.m_ResHelper.V_DownFileSize;
					}
					else if (m_ControlMgr.m_ResHelper.downRes != null)
					{
						num = m_ControlMgr.m_ResHelper.downRes.progress;
					}
					if (num > 1f)
					{
						num = 0.99f;
					}
					DownLoadSlider.sliderValue = num;
					DownObjLab.text = (num * 100f).ToString("n0") + "%";
				}
				else
				{
					NeedDownImg.gameObject.SetActive(true);
					DownLoadSlider.gameObject.SetActive(false);
					DownObjLab.enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// "0" means aborted and "1" means finished; other numbers are ignored, and non-numeric text
	/// makes int.Parse throw. Follow-up runs through flags and delayed Invoke calls.
	/// </summary>
	private void DownLoadFinsh_CallBack(string xml)
	{
		switch (int.Parse(xml))
		{
		case 0:
			Debug.Log("下载中断");
			m_IsDownAbort = true;
			m_IsDownFinsh = true;
			m_IfDelaySendPause = true;
			Invoke("DownLoadFail", 0.5f);
			break;
		case 1:
			Debug.Log("下载完成");
			m_IsDownFinsh = true;
			m_IsDownAbort = false;
			m_IfDelaySend = true;
			Invoke("DownLoadOk", 0.5f);
			break;
		}
	}

	/// <summary>
	/// The 0.5 s delay lets Update run ShowMissionDownLoad first, so m_IsResPackExits is current
	/// and this OnClick takes the enter path; EnterMis clears the download background 1.5 s later.
	/// </summary>
	private void DownLoadOk()
	{
		CancelInvoke("DownLoadOk");
		OnClick();
		Invoke("EnterMis", 1.5f);
	}

	/// <summary>
	/// An aborted download clears the background without entering.
	/// </summary>
	private void DownLoadFail()
	{
		CancelInvoke("DownLoadFail");
		Invoke("EnterMis", 0.5f);
	}

	private void EnterMis()
	{
		CancelInvoke("EnterMis");
		if (GameObject.Find("Camera") && GameObject.Find("Camera").GetComponent<ScenceView>())
		{
			ScenceViewObj = GameObject.Find("Camera").GetComponent<ScenceView>();
			ScenceViewObj.CheckMisDownLoadBg.SetActive(false);
			ScenceViewObj.CanReUpdate = true;
		}
	}

	/// <summary>
	/// Setting the counter above the 0.5 s interval makes Update try to show the icon on its next
	/// frame.
	/// </summary>
	public void ShowMissonIcon(string IconId)
	{
		m_IfShowIcon = true;
		m_checkIconTimeGo = 2f;
		m_IconId = IconId;
	}

	/// <summary>
	/// Stops polling and swaps in a fresh, empty icon prefab; it does nothing without a record,
	/// while HideMissionIcon2 does not check the record.
	/// </summary>
	public void HideMissionIcon()
	{
		m_IfShowIcon = false;
		if (m_missionInfo != null && MissionIconScp != null)
		{
			Destroy(MissionIconScp.gameObject);
			MissionIconScp = null;
			CreaMissionIcon();
		}
	}

	public void HideMissionIcon2()
	{
		m_IfShowIcon = false;
		if (MissionIconScp != null)
		{
			Destroy(MissionIconScp.gameObject);
			MissionIconScp = null;
			CreaMissionIcon();
		}
	}

	/// <summary>
	/// Null-record and coming-soon tiles keep their collider state, whatever ENABLE says.
	/// </summary>
	public void SetBox(bool ENABLE)
	{
		if (m_missionInfo != null && !m_missionInfo.IsCome)
		{
			TouchBox.enabled = ENABLE;
		}
	}

	/// <summary>
	/// Removes the event subscriptions made in F_InitMission, so events are no longer delivered to
	/// a destroyed tile.
	/// </summary>
	private void OnDestroy()
	{
		UnregisterObjEvent(this);
	}
}
