/*
 * Builds and lays out the reward area of the slot screen. On start it reads the current machine's
 * settings from m_ControlMgr.m_DBMgr.m_slotsDB. For each feature that is switched on, it resolves
 * a bar prefab, instantiates it under DiamondPlane, and shifts or shrinks RewardFatherTf to make
 * room. After that it reacts to the game events registered in Start (race panel, hot symbol,
 * respin, free-spin end, spin start) by showing or removing bars, playing the respin sound and
 * driving the panel tween. RewardFatherTf is the state most methods share: some snap it directly,
 * while Update eases it frame by frame through the minify string.
 */
using System;
using UnityEngine;

/// <summary>
/// Implements EventHandler so that HandleEventMsg receives the events registered in Start.
/// m_ControlMgr, safeUseDB and RegisterEventHandle are not declared here, so they come from the
/// ViewBase base class.
/// </summary>
public class SlotsAndRewardMgr : ViewBase, EventHandler
{
	/// <summary>
	/// Win-line manager whose CreateBoxNew2 is called after every jackpot layout change in the
	/// SetAllJackpotStatus methods, so it runs once RewardFatherTf already holds its new position
	/// and scale.
	/// </summary>
	public SlotsWinLineMgr MySlotwin;

	public Transform BGDown;

	public Transform BGUp;

	public UISprite slotsPlaneSprite;

	public UIAtlas slots3Atlas;

	/// <summary>
	/// Root moved and scaled in Awake by screen aspect ratio, only when the scene type is "2". This
	/// is a different transform from RewardFatherTf, which every feature layout in this class
	/// moves.
	/// </summary>
	public Transform RewardFatherTfTf;

	/// <summary>
	/// Played forward or backward by ChangeSlotsPanel depending on whether a race is open.
	/// </summary>
	public TweenPosition MovePanelTween;

	/// <summary>
	/// Main layout target: the InitAllTopCollect variants, the jackpot status methods,
	/// CheckNeedChangeBG, ResetSlotRes and SizeChange all write its localPosition and localScale.
	/// </summary>
	public Transform RewardFatherTf;

	public Transform DiamondPlaneFather;

	public Transform DiamondPlaneFatherFather;

	/// <summary>
	/// Parent for every bar instantiated in this class; all their local positions are relative to
	/// it.
	/// </summary>
	public GameObject DiamondPlane;

	public GameObject SurfCashJackpotPlay;

	public GameObject RhinoThunderPlay;

	public GameObject RangingBuffaloPlay;

	public GameObject EmeraldFairyPlay;

	public GameObject FredsMisPlay;

	public GameObject CuddlyPlay;

	public GameObject GloriousPlay;

	public GameObject UnicornMagicTurntable;

	public GameObject MinersGoldTurntable;

	public GameObject AlightPre;

	public GameObject BigIconFlyPre;

	public GameObject BigIconFlyPre2;

	public GameObject TwoBirdWildPre;

	public GameObject JumpWild;

	public GameObject VampireMoneyPre;

	public GameObject SoaringEaglePre;

	public GameObject WildRosePre;

	public GameObject TimeBarPre;

	public GameObject SpriteBarPre;

	public GameObject MoveBarPre;

	public GameObject OnceJackpotBar;

	public GameObject TwoWildPre;

	public GameObject OnlyTwoWildPre;

	public GameObject FreeSpinChangePre;

	public GameObject ReSpinNewPre;

	public GameObject CollectIconJackPotBar;

	public GameObject BgTitlePre;

	public GameObject OneJackPotPre;

	public GameObject DiamondPre;

	public GameObject TellersPre;

	public GameObject GeniesPre;

	public GameObject HattersPre;

	public GameObject WalletPre;

	public GameObject JackPotPre;

	/// <summary>
	/// Length in seconds of the race delay window; Update clears m_ifDelayRace once
	/// m_DelayRaceTimeGo exceeds it.
	/// </summary>
	private float m_DelayRaceTime = 1f;

	/// <summary>
	/// While true, HandleEventMsg does not move the panel on RaceOpenValue but sets
	/// m_ifDelayRacePanel instead.
	/// </summary>
	private bool m_ifDelayRace;

	private float m_DelayRaceTimeGo;

	/// <summary>
	/// Seconds compared against m_DelayRacePanelTimeGo before a deferred ChangeSlotsPanel call is
	/// made from Update.
	/// </summary>
	private float m_DelayRacePanelTime = 0.6f;

	private bool m_ifDelayRacePanel;

	private float m_DelayRacePanelTimeGo;

	public GameObject DragonsPre;

	public GameObject RespinBar;

	public GameObject IndiaImgPre;

	public GameObject AllJackPotPre;

	public GameObject MedusaRespinPre;

	public GameObject SymbolObj;

	/// <summary>
	/// Script on SymbolObj: InitSymbol is called on the first HotSymbol event, ShowSymbol on every
	/// later one.
	/// </summary>
	public HotSymbol_pre SymbolScr;

	/// <summary>
	/// Live respin bar script, or null when no bar exists. HandleEventMsg checks it so a second
	/// Respin "1" event does not create a duplicate, and clears it when Respin "0" destroys the
	/// bar.
	/// </summary>
	private RespinBar_pre m_RespinBarScr;

	/// <summary>
	/// Respin clip cached by initRespinSound; it stays null when the mission's resource pack has
	/// none, so the lookup is retried on the next respin.
	/// </summary>
	private AudioClip m_RespinAudio;

	/// <summary>
	/// Source returned by the sound manager for the last respin playback, kept so StopRespinSound
	/// can stop it.
	/// </summary>
	private AudioSource m_RespinSource;

	/// <summary>
	/// One panel object per slot layout, indexed by the integer value of the V_SlotPanel enum;
	/// Awake activates the entry for the current machine.
	/// </summary>
	public GameObject[] ObjLists;

	private GameObject MinersGoldTurntableObj;

	private GameObject TimeBarObj;

	private TimeBar_pre TimeBarScr;

	private GameObject BgTitleObj;

	private GameObject SpriteBarObj;

	/// <summary>
	/// Set by CheckNeedChangeBG when free spins are running and CollectTitle is nonzero. It gates
	/// the one-time creation of the sprite bar in the StartSpin event and is cleared once that bar
	/// is created.
	/// </summary>
	private bool SpriteBarOK;

	private GameObject FreeSpinChangeObj;

	private GameObject WildRoseObj;

	private GameObject MedusaRespinObj;

	private GameObject VampireMoneyObj;

	private GameObject SoaringEagleObj;

	private GameObject MoveBarObj;

	private MoveBar_pre MoveBarScr;

	private GameObject TwoWildObj;

	private CollectWildTwoBar_pre TwoWildScr;

	private GameObject OnlyTwoWildObj;

	private OnlyWildTwoBar_pre OnlyTwoWildScr;

	private GameObject OnceJackpotObj;

	private OnceJackPotBar_pre OnceJackpotScr;

	private GameObject CollectIconJackPotObj;

	private CollectIconJackPotBar_pre CollectIconJackPotScr;

	private GameObject AllJackPotObj;

	private GameObject AlightObj;

	private Alight_pre AlightScr;

	private GameObject RhinoThunderObj;

	private GameObject SurfCashJackpotObj;

	private GameObject BigIconFlyObj;

	private GameObject BigIconFly2Obj;

	private BigIconFly_pre BigIconFlyScr;

	private BigIconFly2_pre BigIconFly2Scr;

	private RhinoThunderPlay_pre RhinoThunderScr;

	private SurfCashJackpot_pre SurfCashJackpotScr;

	private GameObject TwoBirdWildObj;

	private TwoBirdWild_pre TwoBirdWildScr;

	private GameObject JumpWildObj;

	private JumpWild_pre JumpWildScr;

	private OneJackPotBar_pre OneJackPotScr;

	private GameObject IndiaImgObj;

	/// <summary>
	/// When true, Start resolves every bar prefab up front before the per-feature checks run.
	/// Because LoadAndSetPrefab keeps an already assigned field, the later calls then return the
	/// preloaded objects.
	/// </summary>
	private bool CheckPreLoad;

	/// <summary>
	/// Must be true for the sprite bar to be created on StartSpin; cleared once it is, so later
	/// spins skip it until something sets it back.
	/// </summary>
	public bool m_isPanelShow = true;

	/// <summary>
	/// Same one-shot guard as m_isPanelShow, but for the free-spin change bar.
	/// </summary>
	public bool m_isPanelShow2 = true;

	/// <summary>
	/// Animation target for RewardFatherTf read by Update every frame: "min", "minzhong" or "max"
	/// start an eased move in SizeChange, and an empty string means idle. Any other value makes
	/// Update call SizeChange every frame without changing anything.
	/// </summary>
	public string minify = string.Empty;

	private void Awake()
	{
		// The database is reached through m_ControlMgr right after this call, so it has to run
		// first.
		safeUseDB();
		// The enum value of the machine's panel layout is used directly as the array index, so
		// ObjLists must hold an entry at every index that V_SlotPanel can produce.
		ObjLists[(int)m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel].SetActive(value: true);
		// Only scene type "2" gets the aspect-ratio adjustment; every other scene returns here
		// with RewardFatherTfTf left as authored.
		if (!(m_ControlMgr.m_PhoneHelper.ScenceType == "2"))
		{
			return;
		}
		float v_ScreenW = m_ControlMgr.m_DBMgr.V_ScreenW;
		float v_ScreenH = m_ControlMgr.m_DBMgr.V_ScreenH;
		// Ratios up to 1.6 (a 1024x768 screen gives 1.33) keep full scale and drop 10 units. Wider
		// screens (1920x1080 gives 1.78) drop 35 units and shrink to 0.9.
		if (v_ScreenW / v_ScreenH <= 1.6f)
		{
			RewardFatherTfTf.localPosition = new Vector3(0f, -10f, 0f);
			RewardFatherTfTf.localScale = new Vector3(1f, 1f, 1f);
		}
		else
		{
			RewardFatherTfTf.localPosition = new Vector3(0f, -35f, 0f);
			RewardFatherTfTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
	}

	private void Start()
	{
		// Registering these five events routes them all to HandleEventMsg; any other event id is
		// ignored there.
		RegisterEventHandle(EM_GAMEEVENT.RaceOpenValue, this);
		RegisterEventHandle(EM_GAMEEVENT.HotSymbol, this);
		RegisterEventHandle(EM_GAMEEVENT.Respin, this);
		RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
		if (CheckPreLoad)
		{
			IndiaImgPre = LoadAndSetPrefab(IndiaImgPre, "IndiaImg");
			RespinBar = LoadAndSetPrefab(RespinBar, "RespinBar");
			FreeSpinChangePre = LoadAndSetPrefab(FreeSpinChangePre, "FreeSpinChangeBar");
			SpriteBarPre = LoadAndSetPrefab(SpriteBarPre, "SpriteBar");
			DiamondPre = LoadAndSetPrefab(DiamondPre, "DiamondBar");
			TellersPre = LoadAndSetPrefab(TellersPre, "TellersBar");
			WalletPre = LoadAndSetPrefab(WalletPre, "WalletBar");
			GeniesPre = LoadAndSetPrefab(GeniesPre, "GeniesBar");
			HattersPre = LoadAndSetPrefab(HattersPre, "HattersBar");
			JackPotPre = LoadAndSetPrefab(JackPotPre, "JackPotBar");
			BgTitlePre = LoadAndSetPrefab(BgTitlePre, "BgTitle");
			TimeBarPre = LoadAndSetPrefab(TimeBarPre, "TimeBar");
			OneJackPotPre = LoadAndSetPrefab(OneJackPotPre, "OneJackPotBar");
			MoveBarPre = LoadAndSetPrefab(MoveBarPre, "MoveBar");
			TwoWildPre = LoadAndSetPrefab(TwoWildPre, "CollectWildTwoBar");
			ReSpinNewPre = LoadAndSetPrefab(ReSpinNewPre, "ReSpinNew");
			OnlyTwoWildPre = LoadAndSetPrefab(OnlyTwoWildPre, "OnlyWildTwoBar");
			TwoBirdWildPre = LoadAndSetPrefab(TwoBirdWildPre, "TwoBirdWild");
			BigIconFlyPre = LoadAndSetPrefab(BigIconFlyPre, "BigIconFly");
			JumpWild = LoadAndSetPrefab(JumpWild, "JumpWild");
			AlightPre = LoadAndSetPrefab(AlightPre, "Alight");
			OnceJackpotBar = LoadAndSetPrefab(OnceJackpotBar, "OnceJackPotBar");
			CollectIconJackPotBar = LoadAndSetPrefab(CollectIconJackPotBar, "CollectIconJackPotBar");
			WildRosePre = LoadAndSetPrefab(WildRosePre, "WildRosePlayer");
			VampireMoneyPre = LoadAndSetPrefab(VampireMoneyPre, "VampireMoneyPlayer");
			SoaringEaglePre = LoadAndSetPrefab(SoaringEaglePre, "SoaringEaglePlayer");
			AllJackPotPre = LoadAndSetPrefab(AllJackPotPre, "AllJackPot");
			DragonsPre = LoadAndSetPrefab(DragonsPre, "DragonsBar");
		}
		// At most one diamond-style bar is built. "DiamondBar" builds the diamond bar.
		// "TellersBar" and "ArcticBar" both build the tellers bar. "WalletBar", "GeniesBar" and
		// "HattersBar" build their own bars, and any other name builds none.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "DiamondBar")
		{
			DiamondPre = LoadAndSetPrefab(DiamondPre, "DiamondBar");
			InitDiamondBar();
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != "TellersBar" && m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != "ArcticBar")
		{
			switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName)
			{
			case "WalletBar":
				WalletPre = LoadAndSetPrefab(WalletPre, "WalletBar");
				InitWalletBar();
				break;
			case "GeniesBar":
				GeniesPre = LoadAndSetPrefab(GeniesPre, "GeniesBar");
				InitGeniesBar();
				break;
			case "HattersBar":
				HattersPre = LoadAndSetPrefab(HattersPre, "HattersBar");
				InitHattersBar();
				break;
			}
		}
		else
		{
			TellersPre = LoadAndSetPrefab(TellersPre, "TellersBar");
			InitTellersBar();
		}
		// The checks below run in a fixed order, and many of them call an InitAllTopCollect
		// variant that overwrites RewardFatherTf. Whichever matching feature runs last decides the
		// starting layout. For example, a collect name containing both "CollectIconJackPot" and
		// "WildRose" ends at y -36, scale 0.9, because the WildRose check comes later.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotBarName == "JackPotBar")
		{
			JackPotPre = LoadAndSetPrefab(JackPotPre, "JackPotBar");
			InitJackPotBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BgTitle != string.Empty)
		{
			BgTitlePre = LoadAndSetPrefab(BgTitlePre, "BgTitle");
			InitBgTitle();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarPlay != string.Empty)
		{
			TimeBarPre = LoadAndSetPrefab(TimeBarPre, "TimeBar");
			InitTimeBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotName == "OneJackPot")
		{
			OneJackPotPre = LoadAndSetPrefab(OneJackPotPre, "OneJackPotBar");
			InitOneJackPot();
		}
		// V_ALLTopCollectName is tested with Contains, so one name string can switch on several of
		// the features below at once.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("ALLTopCollect"))
		{
			MoveBarPre = LoadAndSetPrefab(MoveBarPre, "MoveBar");
			InitAllTopCollect();
			InitMoveBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("CollectWildTwo"))
		{
			TwoWildPre = LoadAndSetPrefab(TwoWildPre, "CollectWildTwoBar");
			InitAllTopCollect();
			InitTwoWild();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("ReSpinNew"))
		{
			ReSpinNewPre = LoadAndSetPrefab(ReSpinNewPre, "ReSpinNew");
			InitAllTopCollect();
			InitReSpinNew();
		}
		// A wild rank number of exactly 2 enables the two-bird wild bar; any other value skips it.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyWildRankNum == 2)
		{
			TwoBirdWildPre = LoadAndSetPrefab(TwoBirdWildPre, "TwoBirdWild");
			InitTwoBirdWild();
			InitAllTopCollect();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("OnlyWildTwo"))
		{
			OnlyTwoWildPre = LoadAndSetPrefab(OnlyTwoWildPre, "OnlyWildTwoBar");
			InitOnlyWildTwo();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix")
		{
			AlightPre = LoadAndSetPrefab(AlightPre, "Alight");
			InitAlight();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconFly == "Jadeprincess")
		{
			BigIconFlyPre = LoadAndSetPrefab(BigIconFlyPre, "BigIconFly");
			InitBigIconFly();
		}
		// Unlike the other collect bars, this one uses the InitAllTopCollect4 layout (y -30, scale
		// 0.95).
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconFly == "DianmondForever")
		{
			BigIconFlyPre2 = LoadAndSetPrefab(BigIconFlyPre2, "BigIconFly2");
			InitAllTopCollect4();
			InitBigIconFly2();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("RhinoThunder"))
		{
			RhinoThunderPlay = LoadAndSetPrefab(RhinoThunderPlay, "RhinoThunderPlay");
			InitAllTopCollect5();
			InitRhinoThunderPlay();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("SurfCashJackpot"))
		{
			SurfCashJackpotPlay = LoadAndSetPrefab(SurfCashJackpotPlay, "SurfCashJackpot");
			InitAllTopCollect5();
			InitSurfCashJackpotPlay();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWild == "JumpWild")
		{
			JumpWild = LoadAndSetPrefab(JumpWild, "JumpWild");
			InitJumpWild();
		}
		// Any nonzero value of OnceJackPotBarOpen enables this bar.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.OnceJackPotBarOpen != 0)
		{
			OnceJackpotBar = LoadAndSetPrefab(OnceJackpotBar, "OnceJackPotBar");
			InitAllTopCollect();
			InitOnceJackpotBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("CollectIconJackPot"))
		{
			CollectIconJackPotBar = LoadAndSetPrefab(CollectIconJackPotBar, "CollectIconJackPotBar");
			InitAllTopCollect2();
			InitCollectIconJackPotBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("WildRose"))
		{
			WildRosePre = LoadAndSetPrefab(WildRosePre, "WildRosePlayer");
			InitAllTopCollect();
			InitWildRoseBar();
		}
		// Medusa, RangingBuffalo, UnicornMagic and SoaringEagle bars are created without calling
		// any InitAllTopCollect variant, so they leave RewardFatherTf as earlier checks set it.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("MedusaRespinGame"))
		{
			MedusaRespinPre = LoadAndSetPrefab(MedusaRespinPre, "MedusaRespinGame");
			InitMedusaRespinGameBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("VampireMoney"))
		{
			VampireMoneyPre = LoadAndSetPrefab(VampireMoneyPre, "VampireMoneyPlayer");
			InitAllTopCollect();
			InitVampireMoneyBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("MinersGoldGame"))
		{
			MinersGoldTurntable = LoadAndSetPrefab(MinersGoldTurntable, "MinersGoldTurntable");
			InitAllTopCollect();
			InitMinersGoldGameBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("FredsMis"))
		{
			FredsMisPlay = LoadAndSetPrefab(FredsMisPlay, "FredsMis");
			InitAllTopCollect4();
			InitFredsMisGameBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("WinLockRespin"))
		{
			EmeraldFairyPlay = LoadAndSetPrefab(EmeraldFairyPlay, "EmeraldFairyPlay");
			InitAllTopCollect4();
			InitEmeraldFairyPlayBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("RangingBuffalo"))
		{
			RangingBuffaloPlay = LoadAndSetPrefab(RangingBuffaloPlay, "RangingBuffaloPlay");
			InitRangingBuffaloPlayBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("GloriousPlay"))
		{
			GloriousPlay = LoadAndSetPrefab(GloriousPlay, "GloriousPlay");
			InitAllTopCollect();
			InitGloriousPlayBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("CuddlyPlay"))
		{
			CuddlyPlay = LoadAndSetPrefab(CuddlyPlay, "CuddlyPlay");
			InitAllTopCollect();
			InitCuddlyPlayBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("UnicornMagic"))
		{
			UnicornMagicTurntable = LoadAndSetPrefab(UnicornMagicTurntable, "UnicornMagicTurntable");
			InitUnicornMagicBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("SoaringEagle"))
		{
			SoaringEaglePre = LoadAndSetPrefab(SoaringEaglePre, "SoaringEaglePlayer");
			InitSoaringEagleBar();
		}
		// Either the named all-jackpot setting or a mission panel type other than -1 creates the
		// all-jackpot bar. InitAllJackPot then decides from that panel type whether the extra
		// image is also added.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLjackPotName == "ALLjackPot" || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType != -1)
		{
			AllJackPotPre = LoadAndSetPrefab(AllJackPotPre, "AllJackPot");
			InitAllJackPot();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBarName == "DragonsBar")
		{
			DragonsPre = LoadAndSetPrefab(DragonsPre, "DragonsBar");
			InitDragonsBar();
		}
		// When the mission starts inside a respin, the bar is restored from the scene only when
		// V_Respin is "0", but the respin sound is loaded and played either way.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin == "0")
			{
				RespinBar = LoadAndSetPrefab(RespinBar, "RespinBar");
				InitReSpinBarFromScence();
			}
			initRespinSound();
			PlayRespinSound();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_addIconBgDown != string.Empty)
		{
			// The setting is parsed as a number of units to move the lower background down; "20"
			// lowers BGDown by 20. A non-numeric string makes float.Parse throw, which aborts the
			// rest of Start.
			BGDown.localPosition = new Vector3(BGDown.localPosition.x, BGDown.localPosition.y - float.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_addIconBgDown), BGDown.localPosition.z);
		}
		// Any icon setting containing the character "1" switches both backgrounds and the slot
		// plane to the alternate atlas and raises the plane to y 60.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
		{
			BGDown.GetComponent<UISprite>().atlas = slots3Atlas;
			BGUp.GetComponent<UISprite>().atlas = slots3Atlas;
			slotsPlaneSprite.atlas = slots3Atlas;
			slotsPlaneSprite.transform.localPosition = new Vector3(0f, 60f, 0f);
		}
		// Applies the free-spin state the machine was loaded in: the first call hides the title
		// and time bar if free spins remain, the second asks the slots database to refresh the
		// time bar when none remain.
		CheckNeedChangeBG();
		CheckNeedChangeBG2();
	}

	private void Update()
	{
		// Counts up the race delay window and clears the flag once m_DelayRaceTime is exceeded,
		// after which RaceOpenValue events move the panel immediately again.
		if (m_ifDelayRace)
		{
			m_DelayRaceTimeGo += Time.deltaTime;
			if (m_DelayRaceTimeGo > m_DelayRaceTime)
			{
				m_ifDelayRace = false;
				m_DelayRaceTimeGo = 0f;
			}
		}
		if (m_ifDelayRacePanel)
		{
			m_DelayRaceTimeGo += Time.deltaTime;
			if (m_DelayRacePanelTimeGo > m_DelayRacePanelTime)
			{
				m_ifDelayRacePanel = false;
				m_DelayRacePanelTimeGo = 0f;
				ChangeSlotsPanel();
			}
		}
		// The eased layout move runs one step per frame until SizeChange resets minify to empty.
		if (minify != string.Empty)
		{
			SizeChange();
		}
	}

	/// <summary>
	/// Eases RewardFatherTf toward the target selected by minify, closing 10% of the remaining gap
	/// each frame, so the speed depends on frame rate. The finish test looks only at scale x.
	/// Shrinking from 1 to 0.9 leaves a gap of 0.1 × 0.9^n, which falls to 0.005 or less after 29
	/// frames. At that point the transform is snapped exactly and minify is cleared.
	/// </summary>
	private void SizeChange()
	{
		// "min" targets y -36 at scale 0.9. If the scale is already 0.9, the first frame passes
		// the finish test and the position snaps at once.
		if (minify == "min")
		{
			RewardFatherTf.localPosition = new Vector3(0f, Mathf.Lerp(RewardFatherTf.localPosition.y, -36f, 0.1f), RewardFatherTf.localPosition.z);
			RewardFatherTf.localScale = new Vector3(Mathf.Lerp(RewardFatherTf.localScale.x, 0.9f, 0.1f), Mathf.Lerp(RewardFatherTf.localScale.y, 0.9f, 0.1f), Mathf.Lerp(RewardFatherTf.localScale.z, 0.9f, 0.1f));
			if (Mathf.Abs(0.9f - RewardFatherTf.localScale.x) <= 0.005f)
			{
				minify = string.Empty;
				RewardFatherTf.localPosition = new Vector3(0f, -36f, RewardFatherTf.localPosition.z);
				RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
		}
		else if (minify == "minzhong")
		{
			RewardFatherTf.localPosition = new Vector3(0f, Mathf.Lerp(RewardFatherTf.localPosition.y, 0f, 0.1f), RewardFatherTf.localPosition.z);
			RewardFatherTf.localScale = new Vector3(Mathf.Lerp(RewardFatherTf.localScale.x, 0.9f, 0.1f), Mathf.Lerp(RewardFatherTf.localScale.y, 0.9f, 0.1f), Mathf.Lerp(RewardFatherTf.localScale.z, 0.9f, 0.1f));
			if (Mathf.Abs(0.9f - RewardFatherTf.localScale.x) <= 0.005f)
			{
				minify = string.Empty;
				RewardFatherTf.localPosition = new Vector3(0f, 0f, RewardFatherTf.localPosition.z);
				RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
		}
		else if (minify == "max")
		{
			RewardFatherTf.localPosition = new Vector3(0f, Mathf.Lerp(RewardFatherTf.localPosition.y, 0f, 0.1f), RewardFatherTf.localPosition.z);
			RewardFatherTf.localScale = new Vector3(Mathf.Lerp(RewardFatherTf.localScale.x, 1f, 0.1f), Mathf.Lerp(RewardFatherTf.localScale.y, 1f, 0.1f), Mathf.Lerp(RewardFatherTf.localScale.z, 1f, 0.1f));
			if (Mathf.Abs(1f - RewardFatherTf.localScale.x) <= 0.005f)
			{
				minify = string.Empty;
				RewardFatherTf.localPosition = new Vector3(0f, 0f, RewardFatherTf.localPosition.z);
				RewardFatherTf.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}

	/// <summary>
	/// Resolves a bar prefab. An already assigned object is returned unchanged, which makes
	/// repeated calls cheap. Otherwise the method loads "GameBarResources/" plus the name from
	/// Resources and returns it as a GameObject. It returns null when no such asset exists.
	/// </summary>
	public GameObject LoadAndSetPrefab(GameObject PrefabObj, string PrefabName)
	{
		if (PrefabObj != null)
		{
			return PrefabObj;
		}
		// The Unity bool conversion on the loaded object tests whether the asset exists before the
		// second Load call fetches it again for the cast.
		if ((bool)Resources.Load("GameBarResources/" + PrefabName))
		{
			return Resources.Load("GameBarResources/" + PrefabName) as GameObject;
		}
		return null;
	}

	/// <summary>
	/// Each Init method below follows the same pattern: instantiate the prefab, name it, parent it
	/// to DiamondPlane, then set its local position and scale. Assigning transform.parent keeps the
	/// world position, so the local values must be set after parenting to land relative to
	/// DiamondPlane. Where a script is found, it receives this manager's GameObject through
	/// InitScr.
	/// </summary>
	private void InitUnicornMagicBar()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(UnicornMagicTurntable);
		gameObject.name = "UnicornMagicBar";
		gameObject.transform.parent = DiamondPlane.transform;
		// This turntable sits 95 units higher than the other game bars, which sit at the plane's
		// origin.
		gameObject.transform.localPosition = new Vector3(0f, 95f, -50f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		UnicornMagicTurntable_pre unicornMagicTurntable_pre = gameObject.GetComponent<UnicornMagicTurntable_pre>();
		if (unicornMagicTurntable_pre != null)
		{
			unicornMagicTurntable_pre.InitScr(base.gameObject);
		}
	}

	private void InitMinersGoldGameBar()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(MinersGoldTurntable);
		gameObject.name = "MinersGoldBar";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, -50f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		MinersGoldTurntable_pre minersGoldTurntable_pre = gameObject.GetComponent<MinersGoldTurntable_pre>();
		if (minersGoldTurntable_pre != null)
		{
			minersGoldTurntable_pre.InitScr(base.gameObject);
		}
	}

	private void InitFredsMisGameBar()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(FredsMisPlay);
		gameObject.name = "FredsMisBar";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, -50f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		FredsMis_pre fredsMis_pre = gameObject.GetComponent<FredsMis_pre>();
		if (fredsMis_pre != null)
		{
			fredsMis_pre.InitScr(base.gameObject);
		}
	}

	private void InitEmeraldFairyPlayBar()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(EmeraldFairyPlay);
		gameObject.name = "EmeraldFairyPlayBar";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, -50f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		EmeraldFairyPlay_pre emeraldFairyPlay_pre = gameObject.GetComponent<EmeraldFairyPlay_pre>();
		if (emeraldFairyPlay_pre != null)
		{
			emeraldFairyPlay_pre.InitScr(base.gameObject);
		}
	}

	private void InitRangingBuffaloPlayBar()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(RangingBuffaloPlay);
		gameObject.name = "RangingBuffaloPlayBar";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, -50f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		RangingBuffaloPlay_pre rangingBuffaloPlay_pre = gameObject.GetComponent<RangingBuffaloPlay_pre>();
		if (rangingBuffaloPlay_pre != null)
		{
			rangingBuffaloPlay_pre.InitScr(base.gameObject);
		}
	}

	private void InitGloriousPlayBar()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(GloriousPlay);
		gameObject.name = "GloriousPlay";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, -50f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		GloriousPlay_pre gloriousPlay_pre = gameObject.GetComponent<GloriousPlay_pre>();
		if (gloriousPlay_pre != null)
		{
			gloriousPlay_pre.InitScr(base.gameObject);
		}
	}

	private void InitCuddlyPlayBar()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(CuddlyPlay);
		gameObject.name = "CuddlyPlay";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, -50f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		CuddlyPlay_pre cuddlyPlay_pre = gameObject.GetComponent<CuddlyPlay_pre>();
		if (cuddlyPlay_pre != null)
		{
			cuddlyPlay_pre.InitScr(base.gameObject);
		}
	}

	/// <summary>
	/// The diamond-family bars share the DiamondBar_pre script and differ in prefab, position and
	/// the init call used. This one is anchored low, at y -235.
	/// </summary>
	private void InitDiamondBar()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(DiamondPre);
		gameObject.name = "DiamondBar";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(0f, -235f, -20f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		DiamondBar_pre diamondBar_pre = gameObject.GetComponent<DiamondBar_pre>();
		if (diamondBar_pre != null)
		{
			diamondBar_pre.InitDiamond();
		}
	}

	/// <summary>
	/// Tellers and genies bars share the same right-hand anchor at x 508, y -100.
	/// </summary>
	private void InitTellersBar()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(TellersPre);
		gameObject.name = "TellersBar";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(508f, -100f, -20f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		DiamondBar_pre diamondBar_pre = gameObject.GetComponent<DiamondBar_pre>();
		if (diamondBar_pre != null)
		{
			diamondBar_pre.InitTellers();
		}
	}

	/// <summary>
	/// Positioned slightly inward from the tellers and genies anchor, but initialised through
	/// InitGenies.
	/// </summary>
	private void InitHattersBar()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(HattersPre);
		gameObject.name = "Hatters";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(484f, -77f, -20f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		DiamondBar_pre diamondBar_pre = gameObject.GetComponent<DiamondBar_pre>();
		if (diamondBar_pre != null)
		{
			diamondBar_pre.InitGenies();
		}
	}

	private void InitGeniesBar()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(GeniesPre);
		gameObject.name = "GeniesBar";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(508f, -100f, -20f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		DiamondBar_pre diamondBar_pre = gameObject.GetComponent<DiamondBar_pre>();
		if (diamondBar_pre != null)
		{
			diamondBar_pre.InitGenies();
		}
	}

	private void InitWalletBar()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(WalletPre);
		gameObject.name = "WallerBar";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(0f, -224f, -20f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		DiamondBar_pre diamondBar_pre = gameObject.GetComponent<DiamondBar_pre>();
		if (diamondBar_pre != null)
		{
			diamondBar_pre.InitWallet();
		}
	}

	/// <summary>
	/// Placed far below the plane at y -569, with z -19.5 against the -20 used by the
	/// diamond-family bars.
	/// </summary>
	private void InitJackPotBar()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(JackPotPre);
		gameObject.name = "JackPotBar";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(0f, -569f, -19.5f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		JackPotBar_pre jackPotBar_pre = gameObject.GetComponent<JackPotBar_pre>();
		if (jackPotBar_pre != null)
		{
			jackPotBar_pre.InitJackPot();
		}
	}

	/// <summary>
	/// Titles need the reduced layout, so RewardFatherTf is set to y -36 and scale 0.9 before the
	/// title object is created. BgTitleObj is kept so that free-spin changes can hide and show it
	/// later.
	/// </summary>
	private void InitBgTitle()
	{
		RewardFatherTf.localPosition = new Vector3(0f, -36f, 0f);
		RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		BgTitleObj = UnityEngine.Object.Instantiate(BgTitlePre);
		BgTitleObj.name = "BgTitleObj";
		BgTitleObj.transform.parent = DiamondPlane.transform;
		BgTitleObj.transform.localScale = new Vector3(1f, 1f, 1f);
		BgTitleObj.transform.localPosition = new Vector3(0f, 50f, -18f);
	}

	/// <summary>
	/// TimeBarObj and TimeBarScr are kept so CheckNeedChangeBG and ResetSlotRes can switch the time
	/// bar off and on around free spins.
	/// </summary>
	private void InitTimeBar()
	{
		TimeBarObj = UnityEngine.Object.Instantiate(TimeBarPre);
		TimeBarObj.name = "TimeBarObj";
		TimeBarObj.transform.parent = DiamondPlane.transform;
		TimeBarObj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
		TimeBarObj.transform.localPosition = new Vector3(0f, 40f, -18f);
		TimeBarScr = TimeBarObj.GetComponent<TimeBar_pre>();
		if (TimeBarScr != null)
		{
			TimeBarScr.InitScr(base.gameObject);
		}
	}

	/// <summary>
	/// The object name "SpriteBarObj" is what HandleEventMsg searches for with GameObject.Find to
	/// avoid creating a second bar, so the two must stay in sync.
	/// </summary>
	private void InitSpriteBar()
	{
		SpriteBarObj = UnityEngine.Object.Instantiate(SpriteBarPre);
		SpriteBarObj.name = "SpriteBarObj";
		SpriteBarObj.transform.parent = DiamondPlane.transform;
		SpriteBarObj.transform.localScale = new Vector3(1f, 1f, 1f);
		SpriteBarObj.transform.localPosition = new Vector3(0f, 5f, -30f);
		SpriteBarObj.GetComponent<SpriteBar_pre>().InitScr(base.gameObject);
	}

	/// <summary>
	/// Named "FreeSpinChangeObj" for the same GameObject.Find duplicate check in HandleEventMsg.
	/// </summary>
	private void InitFreeSpinChangeBar()
	{
		FreeSpinChangeObj = UnityEngine.Object.Instantiate(FreeSpinChangePre);
		FreeSpinChangeObj.name = "FreeSpinChangeObj";
		FreeSpinChangeObj.transform.parent = DiamondPlane.transform;
		FreeSpinChangeObj.transform.localScale = new Vector3(1f, 1f, 1f);
		FreeSpinChangeObj.transform.localPosition = new Vector3(0f, 0f, 30f);
		FreeSpinChangeObj.GetComponent<FreeSpinChangeBar_Pre>().InitScr(base.gameObject);
	}

	/// <summary>
	/// Scaled 1.15 in x and y only; z stays 1.
	/// </summary>
	private void InitWildRoseBar()
	{
		WildRoseObj = UnityEngine.Object.Instantiate(WildRosePre);
		WildRoseObj.name = "WildRosePlayerObj";
		WildRoseObj.transform.parent = DiamondPlane.transform;
		WildRoseObj.transform.localScale = new Vector3(1.15f, 1.15f, 1f);
		WildRoseObj.transform.localPosition = new Vector3(0f, 30f, 30f);
		WildRoseObj.GetComponent<WildRosePlayer_pre>().InitScr(base.gameObject);
	}

	private void InitMedusaRespinGameBar()
	{
		MedusaRespinObj = UnityEngine.Object.Instantiate(MedusaRespinPre);
		MedusaRespinObj.name = "MedusaRespinGameObj";
		MedusaRespinObj.transform.parent = DiamondPlane.transform;
		MedusaRespinObj.transform.localScale = new Vector3(1f, 1f, 1f);
		MedusaRespinObj.transform.localPosition = new Vector3(0f, 0f, 0f);
		MedusaRespinObj.GetComponent<MedusaRespinGame_pre>().InitScr(base.gameObject);
	}

	private void InitVampireMoneyBar()
	{
		VampireMoneyObj = UnityEngine.Object.Instantiate(VampireMoneyPre);
		VampireMoneyObj.name = "VampireMoneyPlayerObj";
		VampireMoneyObj.transform.parent = DiamondPlane.transform;
		VampireMoneyObj.transform.localScale = new Vector3(1.15f, 1.15f, 1f);
		VampireMoneyObj.transform.localPosition = new Vector3(0f, 43f, 0f);
		VampireMoneyObj.GetComponent<VampireMoneyPlayer_pre>().InitScr(base.gameObject);
	}

	private void InitSoaringEagleBar()
	{
		SoaringEagleObj = UnityEngine.Object.Instantiate(SoaringEaglePre);
		SoaringEagleObj.name = "SoaringEagleObj";
		SoaringEagleObj.transform.parent = DiamondPlane.transform;
		SoaringEagleObj.transform.localScale = new Vector3(1f, 1f, 1f);
		SoaringEagleObj.transform.localPosition = new Vector3(0f, 0f, 30f);
		SoaringEagleObj.GetComponent<SoaringEaglePlayer_pre>().InitScr(base.gameObject);
	}

	/// <summary>
	/// The script reference is stored in TwoWildScr; the bar sits high on the plane at y 180.
	/// </summary>
	private void InitTwoWild()
	{
		TwoWildObj = UnityEngine.Object.Instantiate(TwoWildPre);
		TwoWildObj.name = "CollectWildTwoBar";
		TwoWildObj.transform.parent = DiamondPlane.transform;
		TwoWildObj.transform.localScale = new Vector3(1.12f, 1.12f, 1f);
		TwoWildObj.transform.localPosition = new Vector3(0f, 180f, -10f);
		TwoWildScr = TwoWildObj.GetComponent<CollectWildTwoBar_pre>();
		if (TwoWildScr != null)
		{
			TwoWildScr.InitScr(base.gameObject);
		}
	}

	private void InitReSpinNew()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(ReSpinNewPre);
		gameObject.name = "ReSpinNewBar";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localScale = new Vector3(1.12f, 1.12f, 1f);
		gameObject.transform.localPosition = new Vector3(0f, 40f, -10f);
		ReSpinNew_pre reSpinNew_pre = gameObject.GetComponent<ReSpinNew_pre>();
		if (reSpinNew_pre != null)
		{
			reSpinNew_pre.InitScr(base.gameObject);
		}
	}

	private void InitOnlyWildTwo()
	{
		OnlyTwoWildObj = UnityEngine.Object.Instantiate(OnlyTwoWildPre);
		OnlyTwoWildObj.name = "OnlyWildTwoBar";
		OnlyTwoWildObj.transform.parent = DiamondPlane.transform;
		OnlyTwoWildObj.transform.localScale = new Vector3(1f, 1f, 1f);
		OnlyTwoWildObj.transform.localPosition = new Vector3(0f, 0f, -30f);
		OnlyTwoWildScr = OnlyTwoWildObj.GetComponent<OnlyWildTwoBar_pre>();
		if (OnlyTwoWildScr != null)
		{
			OnlyTwoWildScr.InitScr(base.gameObject);
		}
	}

	private void InitMoveBar()
	{
		MoveBarObj = UnityEngine.Object.Instantiate(MoveBarPre);
		MoveBarObj.name = "MoveBarObj";
		MoveBarObj.transform.parent = DiamondPlane.transform;
		MoveBarObj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
		MoveBarObj.transform.localPosition = new Vector3(0f, 45f, -30f);
		MoveBarScr = MoveBarObj.GetComponent<MoveBar_pre>();
		if (MoveBarScr != null)
		{
			MoveBarScr.InitScr(base.gameObject);
		}
	}

	private void InitOnceJackpotBar()
	{
		OnceJackpotObj = UnityEngine.Object.Instantiate(OnceJackpotBar);
		OnceJackpotObj.name = "OnceJackpotBarObj";
		OnceJackpotObj.transform.parent = DiamondPlane.transform;
		OnceJackpotObj.transform.localScale = new Vector3(1f, 1f, 1f);
		OnceJackpotObj.transform.localPosition = new Vector3(0f, 0f, -18f);
		OnceJackpotScr = OnceJackpotObj.GetComponent<OnceJackPotBar_pre>();
		if (OnceJackpotScr != null)
		{
			OnceJackpotScr.InitScr(base.gameObject);
		}
	}

	private void InitCollectIconJackPotBar()
	{
		CollectIconJackPotObj = UnityEngine.Object.Instantiate(CollectIconJackPotBar);
		CollectIconJackPotObj.name = "CollectIconJackPotBarObj";
		CollectIconJackPotObj.transform.parent = DiamondPlane.transform;
		CollectIconJackPotObj.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
		CollectIconJackPotObj.transform.localPosition = new Vector3(0f, 0f, -18f);
		CollectIconJackPotScr = CollectIconJackPotObj.GetComponent<CollectIconJackPotBar_pre>();
		if (CollectIconJackPotScr != null)
		{
			CollectIconJackPotScr.InitScr(base.gameObject);
		}
	}

	/// <summary>
	/// Uses the same reduced layout as the title. The script is kept in OneJackPotScr, and
	/// SetAllJackpotStatus uses it to toggle the title and restore the layout.
	/// </summary>
	private void InitOneJackPot()
	{
		RewardFatherTf.localPosition = new Vector3(0f, -36f, 0f);
		RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		GameObject gameObject = UnityEngine.Object.Instantiate(OneJackPotPre);
		gameObject.name = "OneJackPot";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		gameObject.transform.localPosition = new Vector3(20f, 50f, -18f);
		OneJackPotScr = gameObject.GetComponent<OneJackPotBar_pre>();
		if (OneJackPotScr != null)
		{
			OneJackPotScr.InitOneJackPot();
		}
	}

	/// <summary>
	/// Layout presets for RewardFatherTf used by the feature checks in Start. This one lowers the
	/// panel to y -36 at scale 0.9, the most common reduced layout.
	/// </summary>
	private void InitAllTopCollect()
	{
		RewardFatherTf.localPosition = new Vector3(0f, -36f, 0f);
		RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
	}

	/// <summary>
	/// Deepest preset: y -55 at scale 0.8, used by the collect-icon jackpot bar.
	/// </summary>
	private void InitAllTopCollect2()
	{
		RewardFatherTf.localPosition = new Vector3(0f, -55f, 0f);
		RewardFatherTf.localScale = new Vector3(0.8f, 0.8f, 0.8f);
	}

	/// <summary>
	/// Lowers to y -36 without shrinking.
	/// </summary>
	private void InitAllTopCollect3()
	{
		RewardFatherTf.localPosition = new Vector3(0f, -36f, 0f);
		RewardFatherTf.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Light preset: y -30 at scale 0.95.
	/// </summary>
	private void InitAllTopCollect4()
	{
		RewardFatherTf.localPosition = new Vector3(0f, -30f, 0f);
		RewardFatherTf.localScale = new Vector3(0.95f, 0.95f, 0.95f);
	}

	/// <summary>
	/// y -33 at scale 0.9, used by the Rhino Thunder and Surf Cash bars.
	/// </summary>
	private void InitAllTopCollect5()
	{
		RewardFatherTf.localPosition = new Vector3(0f, -33f, 0f);
		RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
	}

	/// <summary>
	/// Sets the reduced layout and creates the all-jackpot bar. A mission panel type of exactly 0
	/// also loads and adds the extra image, which SetAllJackpotStatus and SetAllJackpotStatus3 then
	/// toggle together with the bar.
	/// </summary>
	private void InitAllJackPot()
	{
		RewardFatherTf.localPosition = new Vector3(0f, -36f, 0f);
		RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		AllJackPotObj = UnityEngine.Object.Instantiate(AllJackPotPre);
		AllJackPotObj.name = "AllJackPot";
		AllJackPotObj.transform.parent = DiamondPlane.transform;
		AllJackPotObj.transform.localPosition = new Vector3(0f, 50f, -50f);
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 0)
		{
			IndiaImgPre = LoadAndSetPrefab(IndiaImgPre, "IndiaImg");
			InitIndiaImg();
		}
		AllJackPotObj.transform.localScale = new Vector3(1f, 1f, 1f);
		AllJackPot_pre allJackPot_pre = AllJackPotObj.GetComponent<AllJackPot_pre>();
		if (allJackPot_pre != null)
		{
			allJackPot_pre.LabelInit();
		}
	}

	/// <summary>
	/// Animated variant of the jackpot toggle: instead of snapping, it sets minify so Update eases
	/// to the reduced layout ("min") or the full layout ("max"). It does nothing when no
	/// all-jackpot bar was created.
	/// </summary>
	public void SetAllJackpotStatus3(bool IfStart)
	{
		if (AllJackPotObj != null)
		{
			if (IfStart)
			{
				minify = "min";
			}
			else
			{
				minify = "max";
			}
			if (IndiaImgObj != null)
			{
				IndiaImgObj.SetActive(IfStart);
			}
			AllJackPotObj.SetActive(IfStart);
		}
	}

	/// <summary>
	/// Snapping variant of the jackpot toggle. The all-jackpot block and the one-jackpot block are
	/// independent and can both run. When both bars exist the one-jackpot block runs second and
	/// wins, so on stop it restores y 0 and scale 1 even for the ThreeFourFiveFourThree panel.
	/// </summary>
	public void SetAllJackpotStatus(bool IfStart)
	{
		if (AllJackPotObj != null)
		{
			if (IfStart)
			{
				RewardFatherTf.localPosition = new Vector3(0f, -36f, 0f);
				RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)
			{
				RewardFatherTf.localPosition = new Vector3(0f, -30f, 0f);
				RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
			else
			{
				RewardFatherTf.localPosition = new Vector3(0f, 0f, 0f);
				RewardFatherTf.localScale = new Vector3(1f, 1f, 1f);
			}
			if (IndiaImgObj != null)
			{
				IndiaImgObj.SetActive(IfStart);
			}
			AllJackPotObj.SetActive(IfStart);
			MySlotwin.CreateBoxNew2();
		}
		if (OneJackPotScr != null)
		{
			if (IfStart)
			{
				RewardFatherTf.localPosition = new Vector3(0f, -36f, 0f);
				RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
			else
			{
				RewardFatherTf.localPosition = new Vector3(0f, 0f, 0f);
				RewardFatherTf.localScale = new Vector3(1f, 1f, 1f);
			}
			OneJackPotScr.ActiveTitle(IfStart);
			MySlotwin.CreateBoxNew2();
		}
	}

	/// <summary>
	/// Only the ThreeFourFiveFourThree panel is moved, to y 0 on start and y -30 on stop, with
	/// scale untouched. For every other panel type the method only refreshes the win-line boxes.
	/// </summary>
	public void SetAllJackpotStatus2(bool IfStart)
	{
		if (IfStart)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)
			{
				RewardFatherTf.localPosition = new Vector3(0f, 0f, 0f);
			}
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)
		{
			RewardFatherTf.localPosition = new Vector3(0f, -30f, 0f);
		}
		MySlotwin.CreateBoxNew2();
	}

	private void InitDragonsBar()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(DragonsPre);
		gameObject.name = "DragonsBar";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		DragonsBar_pre dragonsBar_pre = gameObject.GetComponent<DragonsBar_pre>();
		if (dragonsBar_pre != null)
		{
			dragonsBar_pre.InitDragons();
		}
	}

	private void InitBigIconFly()
	{
		BigIconFlyObj = UnityEngine.Object.Instantiate(BigIconFlyPre);
		BigIconFlyObj.name = "BigIconFlyBar";
		BigIconFlyObj.transform.parent = DiamondPlane.transform;
		BigIconFlyObj.transform.localScale = new Vector3(1f, 1f, 1f);
		BigIconFlyObj.transform.localPosition = new Vector3(0f, 0f, -10f);
		BigIconFlyScr = BigIconFlyObj.GetComponent<BigIconFly_pre>();
		if (BigIconFlyScr != null)
		{
			BigIconFlyScr.InitScr(base.gameObject);
		}
	}

	private void InitBigIconFly2()
	{
		BigIconFly2Obj = UnityEngine.Object.Instantiate(BigIconFlyPre2);
		BigIconFly2Obj.name = "BigIconFlyBar2";
		BigIconFly2Obj.transform.parent = DiamondPlane.transform;
		BigIconFly2Obj.transform.localScale = new Vector3(1f, 1f, 1f);
		BigIconFly2Obj.transform.localPosition = new Vector3(0f, 0f, -10f);
		BigIconFly2Scr = BigIconFly2Obj.GetComponent<BigIconFly2_pre>();
		if (BigIconFly2Scr != null)
		{
			BigIconFly2Scr.InitScr(base.gameObject);
		}
	}

	private void InitRhinoThunderPlay()
	{
		RhinoThunderObj = UnityEngine.Object.Instantiate(RhinoThunderPlay);
		RhinoThunderObj.name = "RhinoThunderBar";
		RhinoThunderObj.transform.parent = DiamondPlane.transform;
		RhinoThunderObj.transform.localScale = new Vector3(1f, 1f, 1f);
		RhinoThunderObj.transform.localPosition = new Vector3(0f, 0f, -10f);
		RhinoThunderScr = RhinoThunderObj.GetComponent<RhinoThunderPlay_pre>();
		if (RhinoThunderScr != null)
		{
			RhinoThunderScr.InitScr(base.gameObject);
		}
	}

	private void InitSurfCashJackpotPlay()
	{
		SurfCashJackpotObj = UnityEngine.Object.Instantiate(SurfCashJackpotPlay);
		SurfCashJackpotObj.name = "SurfCashJackpotBar";
		SurfCashJackpotObj.transform.parent = DiamondPlane.transform;
		SurfCashJackpotObj.transform.localScale = new Vector3(1f, 1f, 1f);
		SurfCashJackpotObj.transform.localPosition = new Vector3(0f, 0f, -10f);
		SurfCashJackpotScr = SurfCashJackpotObj.GetComponent<SurfCashJackpot_pre>();
		if (SurfCashJackpotScr != null)
		{
			SurfCashJackpotScr.InitScr(base.gameObject);
		}
	}

	private void InitTwoBirdWild()
	{
		TwoBirdWildObj = UnityEngine.Object.Instantiate(TwoBirdWildPre);
		TwoBirdWildObj.name = "TwoBirdWildBar";
		TwoBirdWildObj.transform.parent = DiamondPlane.transform;
		TwoBirdWildObj.transform.localScale = new Vector3(1f, 1f, 1f);
		TwoBirdWildObj.transform.localPosition = new Vector3(0f, 0f, -100f);
		TwoBirdWildScr = TwoBirdWildObj.GetComponent<TwoBirdWild_pre>();
		if (TwoBirdWildScr != null)
		{
			TwoBirdWildScr.InitScr(base.gameObject);
		}
	}

	private void InitAlight()
	{
		AlightObj = UnityEngine.Object.Instantiate(AlightPre);
		AlightObj.name = "AlightBar";
		AlightObj.transform.parent = DiamondPlane.transform;
		AlightObj.transform.localScale = new Vector3(1f, 1f, 1f);
		AlightObj.transform.localPosition = new Vector3(0f, 0f, 35f);
		AlightScr = AlightObj.GetComponent<Alight_pre>();
		if (AlightScr != null)
		{
			AlightScr.InitScr(base.gameObject);
		}
	}

	private void InitJumpWild()
	{
		JumpWildObj = UnityEngine.Object.Instantiate(JumpWild);
		JumpWildObj.name = "JumpWildBar";
		JumpWildObj.transform.parent = DiamondPlane.transform;
		JumpWildObj.transform.localScale = new Vector3(1f, 1f, 1f);
		JumpWildObj.transform.localPosition = new Vector3(0f, 0f, -10f);
		JumpWildScr = JumpWildObj.GetComponent<JumpWild_pre>();
		if (JumpWildScr != null)
		{
			JumpWildScr.InitScr(base.gameObject);
		}
	}

	/// <summary>
	/// Same bar as InitReSpinBarFromGame at the same position; the two differ only in which init
	/// call the bar script receives, depending on whether the respin was restored on load or
	/// triggered during play.
	/// </summary>
	private void InitReSpinBarFromScence()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(RespinBar);
		gameObject.name = "RespinBar";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(0f, 334f, -20f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		m_RespinBarScr = gameObject.GetComponent<RespinBar_pre>();
		if (m_RespinBarScr != null)
		{
			m_RespinBarScr.InitRespinBarFromScence();
		}
	}

	private void InitReSpinBarFromGame()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(RespinBar);
		gameObject.name = "RespinBar";
		gameObject.transform.parent = DiamondPlane.transform;
		gameObject.transform.localPosition = new Vector3(0f, 334f, -20f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		m_RespinBarScr = gameObject.GetComponent<RespinBar_pre>();
		if (m_RespinBarScr != null)
		{
			m_RespinBarScr.InitReSpinBarFromGame();
		}
	}

	/// <summary>
	/// IndiaImgObj is kept so the jackpot status methods can show and hide it alongside the
	/// all-jackpot bar.
	/// </summary>
	private void InitIndiaImg()
	{
		IndiaImgObj = UnityEngine.Object.Instantiate(IndiaImgPre);
		IndiaImgObj.name = "IndiaImgUp";
		IndiaImgObj.transform.parent = DiamondPlane.transform;
		IndiaImgObj.transform.localPosition = new Vector3(0f, 71f, -18f);
		IndiaImgObj.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	private void ChangeReSpinBarFromGame()
	{
		if (m_RespinBarScr != null)
		{
			m_RespinBarScr.ChangeReSpinBarFromGame();
		}
	}

	/// <summary>
	/// Single dispatcher for the five events registered in Start. Parameter1 selects the sub-action
	/// for Respin and EndFreeSpin, and Parameter2 is not used.
	/// </summary>
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.RaceOpenValue)
		{
			// While the race delay flag is set, the panel move is deferred by raising
			// m_ifDelayRacePanel for Update to handle.
			if (!m_ifDelayRace)
			{
				ChangeSlotsPanel();
			}
			else
			{
				m_ifDelayRacePanel = true;
			}
		}
		else if (EventId == EM_GAMEEVENT.StartSpin)
		{
			// The sprite bar is created once free spins are running, collect titles are enabled,
			// CheckNeedChangeBG has armed SpriteBarOK, m_isPanelShow is still true, and no
			// "SpriteBarObj" exists in the scene. Both guards are then cleared and the layout
			// eases to "min".
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && m_isPanelShow && m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle != 0 && SpriteBarOK && !GameObject.Find("SpriteBarObj"))
			{
				SpriteBarPre = LoadAndSetPrefab(SpriteBarPre, "SpriteBar");
				m_isPanelShow = false;
				SpriteBarOK = false;
				InitSpriteBar();
				minify = "min";
			}
			// This check does not depend on the free-spin count. If both bars are created on the
			// same spin, this later assignment makes minify "minzhong".
			if (m_isPanelShow2 && m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinChangeTitle != 0 && !GameObject.Find("FreeSpinChangeObj"))
			{
				FreeSpinChangePre = LoadAndSetPrefab(FreeSpinChangePre, "FreeSpinChangeBar");
				m_isPanelShow2 = false;
				InitFreeSpinChangeBar();
				minify = "minzhong";
			}
		}
		else if (EventId == EM_GAMEEVENT.HotSymbol)
		{
			// The first hot-symbol event activates and initialises the symbol view; later events
			// only show new symbols on the already active view.
			if (!SymbolObj.activeSelf)
			{
				SymbolObj.SetActive(value: true);
				SymbolScr.InitSymbol();
			}
			else if (SymbolObj.activeSelf)
			{
				SymbolScr.ShowSymbol();
			}
		}
		else if (EventId == EM_GAMEEVENT.Respin)
		{
			if (Parameter1 == "1")
			{
				// A new respin creates the bar only when V_Respin is "0" and no bar exists yet,
				// while the sound is loaded and played on every start event.
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin == "0" && m_RespinBarScr == null)
				{
					RespinBar = LoadAndSetPrefab(RespinBar, "RespinBar");
					InitReSpinBarFromGame();
				}
				initRespinSound();
				PlayRespinSound();
			}
			else if (Parameter1 == "0")
			{
				// Respin end stops the sound, destroys any existing bar and clears the reference,
				// so the next start event builds a fresh bar.
				StopRespinSound();
				if (m_RespinBarScr != null)
				{
					UnityEngine.Object.Destroy(m_RespinBarScr.gameObject);
				}
				m_RespinBarScr = null;
			}
			else if (Parameter1 == "2" && (bool)m_RespinBarScr)
			{
				ChangeReSpinBarFromGame();
			}
		}
		else if (EventId == EM_GAMEEVENT.EndFreeSpin)
		{
			// "0" re-runs the free-spin layout check; any other value restores the normal layout
			// through ResetSlotRes.
			if (Parameter1 == "0")
			{
				CheckNeedChangeBG();
			}
			else
			{
				ResetSlotRes();
			}
		}
	}

	/// <summary>
	/// Reads the race state when called, including deferred calls, and plays the tween forward when
	/// a race is open and backward otherwise.
	/// </summary>
	private void ChangeSlotsPanel()
	{
		if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace)
		{
			MovePanelTween.Play(forward: true);
		}
		else
		{
			MovePanelTween.Play(forward: false);
		}
	}

	/// <summary>
	/// Only acts while free spins remain. It arms SpriteBarOK for the next StartSpin, hides the
	/// title while restoring RewardFatherTf to y 0 and scale 1, and turns the time bar off. Each
	/// part runs only if its feature was set up in Start.
	/// </summary>
	private void CheckNeedChangeBG()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle != 0)
			{
				SpriteBarOK = true;
			}
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BgTitle != string.Empty && BgTitleObj != null)
			{
				BgTitleObj.SetActive(value: false);
				RewardFatherTf.localPosition = new Vector3(0f, 0f, 0f);
				RewardFatherTf.localScale = new Vector3(1f, 1f, 1f);
			}
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarPlay != string.Empty && TimeBarObj != null && TimeBarScr != null)
			{
				TimeBarScr.SetTimeBarOnOff(result: false);
			}
		}
	}

	/// <summary>
	/// Outside free spins, a machine with a time bar asks the slots database to refresh the time
	/// bar from the server.
	/// </summary>
	private void CheckNeedChangeBG2()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarPlay != string.Empty)
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.F_TimeBarServer();
		}
	}

	/// <summary>
	/// Reverse of CheckNeedChangeBG, applied only when no free spins remain: shows the title again
	/// with the reduced y -36, scale 0.9 layout and turns the time bar back on.
	/// </summary>
	private void ResetSlotRes()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BgTitle != string.Empty && BgTitleObj != null)
			{
				BgTitleObj.SetActive(value: true);
				RewardFatherTf.localPosition = new Vector3(0f, -36f, 0f);
				RewardFatherTf.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarPlay != string.Empty && TimeBarObj != null && TimeBarScr != null)
			{
				TimeBarScr.SetTimeBarOnOff(result: true);
			}
		}
	}

	/// <summary>
	/// Looks up the "ReSpin" clip in the resource pack named after the current mission. The lookup
	/// runs only while no clip is cached, and a missing clip leaves the field null.
	/// </summary>
	private void initRespinSound()
	{
		string name = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_RespinAudio == null)
		{
			if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "ReSpin") != null)
			{
				m_RespinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "ReSpin");
			}
			else
			{
				m_RespinAudio = null;
			}
		}
	}

	/// <summary>
	/// Plays only when the effects setting is nonzero. The returned source is stored so
	/// StopRespinSound can stop it, and it replaces any earlier source reference.
	/// </summary>
	private void PlayRespinSound()
	{
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_RespinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RespinAudio, runOnce: true);
		}
	}

	/// <summary>
	/// Stops only a source that is still playing; a null or finished source is left alone.
	/// </summary>
	private void StopRespinSound()
	{
		if (m_RespinSource != null && m_RespinSource.isPlaying)
		{
			m_RespinSource.Stop();
		}
	}
}
