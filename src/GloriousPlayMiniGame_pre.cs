/*
 * Runs a two-stage pick bonus driven by the current mission's GloriousPlayMiniGameAll strings,
 * which Awake parses once. The choose screen takes one click, shows the other two options after
 * 1.5 s and opens the main board after 3 s. Each main-board click reveals the next reward type
 * from AllMainBunton in pick order and lights that tier, until the pick count in element 5 is
 * reached. OnClickEnd then shows the end panel, Update rolls EndWin up to element 9, and
 * OnClickClose sends that total on. unLock allows one pick in progress at a time, and m_Source
 * holds the clip started last, which each stop call ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GloriousPlayMiniGame_pre : ViewBase, EventHandler, AlertHandler
{
	/// <summary>
	/// Every setting of this bonus comes from this mission's GloriousPlayMiniGameAll array, which
	/// OnClickClose sets to null, so nothing may read it after close.
	/// </summary>
	private MissionDB.MissionInfo m_myMission;
	private SlotsWinLineMgr slotsWinLineMgr;
	private SlotsRewardMgr slotsRewardMgr;

	public GameObject ChooseObj;
	public GameObject MainObj;
	public GameObject EndObj;

	public GameObject[] ChooseButtonObj;
	public List<UILabel> ChooseLable = new List<UILabel>();
	public List<GameObject> ChooseLableHei = new List<GameObject>();
	public List<GameObject> ChooseLableHeiDi = new List<GameObject>();
	public Animator[] ChooseAnim;

	public UILabel MainPick;
	public GameObject[] MainButtonEffArr;
	private GameObject MainButtonEff;
	public GameObject[] MainButtonObj;
	public GameObject MainMiniObj;
	public GameObject MainMinorObj;
	public GameObject MainMajorObj;
	public GameObject MainGRANDObj;

	public UILabel EndJackpot;
	public UILabel EndCoins;
	public UILabel EndWin;

	private string[] AllJackpot;

	/// <summary>
	/// The third '-'-separated field of each entry is the amount InitMain shows for that slot.
	/// </summary>
	private string[] AllMainMini;//a0-b1-500000,a0-b3-5000000,a1-b0-200000
	private string[] AllMainMinor;
	private string[] AllMainMajor;
	/// <summary>
	/// Element 3's '|' groups are taken in the order mini, minor, major, grand, so a string with
	/// fewer than four groups makes Awake throw on the index.
	/// </summary>
	private string[] AllMainGRAND;
	/// <summary>
	/// Indexed by ClickNum, not by the button clicked, so the Nth pick always reveals the Nth entry
	/// whichever board position it is.
	/// </summary>
	private string[] AllMainBunton;//每关的奖励类型mini0，minor1，major2，grand3，所有的都是12个位置但数量不同
	/// <summary>
	/// OpenOtherChoose reads its first two values, so at least two options must remain after
	/// filtering.
	/// </summary>
	private List<string> AllChooseBunton = new List<string>();//选择界面展示的内容最后不要展示1

	private float MultNow = 1;//总倍数
	private long WinNow;//本次赢得金币
	private int PickNow = 1;//选择次数

	/// <summary>
	/// Starts at 0 and only grows in Update once MiniGameEnd is set.
	/// </summary>
	private float EndWinGo;//最后结算的滚动
	private long EndWinTmp;//最后结算的数值

	private bool MiniGameEnd;
	private int ClickNum;//点击次数
	/// <summary>
	/// Starts at 0; a count of 1 means the tier has just unlocked, and 2 or more selects the child
	/// jihuo&lt;count&gt;.
	/// </summary>
	private int Nowmini;//记录当前点亮的mini数量
	private int Nowminor;//记录当前点亮的minoe数量
	private int Nowmajor;//记录当前点亮的major数量
	private int Nowgrand;//记录当前点亮的GRAND数量
	/// <summary>
	/// Only the last lit jihuo child per tier is kept here, so the previous one can be hidden
	/// before the next is shown.
	/// </summary>
	private GameObject NowminiObj;//当前点亮的mini效果红色
	private GameObject NowminorObj;
	private GameObject NowmajorObj;
	private GameObject NowgrandObj;
	/// <summary>
	/// Written by OnClickMain and read by ChangeActive 1 s later; unLock keeps another click from
	/// overwriting it in between.
	/// </summary>
	private int ClickPos;

	/// <summary>
	/// Cleared by every OnClickMainN before it forwards, and set again in ChangeActive except after
	/// the final pick.
	/// </summary>
	private bool unLock = true;

	public void Awake()
	{
		safeUseDB();

		//注册响应事件
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

		// The mission must already be set in slotsDB when this view wakes.
		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

		//获取滚轮面板对象获取ui界面控制脚本
        slotsWinLineMgr = GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>();
        slotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();


		//初始化所有内容

		//主界面
		string[] AllMainString = m_myMission.GloriousPlayMiniGameAll[3].Split('|');
		// Element 3 is split on '|' into the tier groups, then each group on ','.
		AllMainMini = AllMainString[0].Split(',');
		AllMainMinor = AllMainString[1].Split(',');
		AllMainMajor = AllMainString[2].Split(',');
		AllMainGRAND = AllMainString[3].Split(',');
		AllMainBunton = m_myMission.GloriousPlayMiniGameAll[4].Split(',');

		//选项界面
		for(int i = 0;i<m_myMission.GloriousPlayMiniGameAll[6].Split(',').Length;i++)
		{
			// Keeps every element 6 option that differs from element 5, the pick count; e.g.
			// options 3,5,8 with pick count 5 keep 3 and 8 for the two unchosen buttons.
			if(m_myMission.GloriousPlayMiniGameAll[6].Split(',')[i] != m_myMission.GloriousPlayMiniGameAll[5])
			{
				AllChooseBunton.Add(m_myMission.GloriousPlayMiniGameAll[6].Split(',')[i]);
			}
		}

		//选中特效
		MainButtonEff = MainButtonEffArr[0];
		// One mission name takes the second effect prefab; every other mission uses the first.
		if (m_myMission.name == "MysticEgypt")
		{
			MainButtonEff = MainButtonEffArr[1];
		}

		//底部积分
		EndCoins.text = long.Parse(m_myMission.GloriousPlayMiniGameAll[7]).ToString("n0");
		// Elements 7 and 8 are only displayed; element 9 is the total the end panel rolls up to
		// and OnClickClose sends.
		EndJackpot.text = long.Parse(m_myMission.GloriousPlayMiniGameAll[8]).ToString("n0");
		EndWinTmp = long.Parse(m_myMission.GloriousPlayMiniGameAll[9]);


		//声音
		initSoundEff();
		// initSoundEff must run first to fill the clip fields; this start clip sits in m_Source
		// until the StopDiamondStartEff call in OnClickChoose ends it.
		m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBonusStartBg, false);
	}

	void Update()
	{
		if (MiniGameEnd)
		{
			// Snaps to the target once less than 10 remains, which also catches an overshoot from
			// the last step because the difference then turns negative.
			if (EndWinTmp - EndWinGo < 10)
			{
				EndWinGo = EndWinTmp;
			}
			else
			{
				// Adds a fifth of the total per second (integer division on the long first), so
				// the roll takes about 5 s; e.g. a total of 1,000,000 at 0.02 s per frame adds
				// 4,000 per frame.
				EndWinGo = EndWinGo + EndWinTmp / 5 * Time.deltaTime;
			}
			EndWin.text = EndWinGo.ToString("n0");
		}
	}

    //选择界面
    void OnClickChoose0()
    {
		OnClickChoose(0);
    }
	void OnClickChoose1()
	{
		OnClickChoose(1);
	}
	void OnClickChoose2()
	{
		OnClickChoose(2);
	}

	/// <summary>
	/// index must be 0 to 2 and the three label lists must still hold three entries, since removing
	/// the chosen one leaves the two that OpenOtherChoose fills.
	/// </summary>
	void OnClickChoose(int index)
	{
		ChooseAnim[index].enabled = true;
		// The chosen button always shows the pick count, whatever option would sit behind it.
		ChooseLable[index].text = m_myMission.GloriousPlayMiniGameAll[5];
		ChooseLable.RemoveAt(index);
		ChooseLableHei.RemoveAt(index);
		ChooseLableHeiDi.RemoveAt(index);
		for (int i = 0; i < ChooseButtonObj.Length; i++)
		{
			// Disabling every collider lets this screen accept one click only.
			ChooseButtonObj[i].GetComponent<BoxCollider>().enabled = false;
		}
		// OpenOtherChoose runs at 1.5 s and OpenMiniGameMain at 3 s, after the chosen animation
		// has started.
		Invoke("OpenOtherChoose", 1.5f);
		Invoke("OpenMiniGameMain", 3f);
        StopDiamondStartEff();
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBonusStartClick, false);
	}

	//展示剩余选项
	void OpenOtherChoose()
	{
		// i is a position in the shortened lists, so the first two AllChooseBunton values go to
		// the two unchosen buttons in their original order.
		for (int i = 0; i < 2; i++)
		{
			ChooseLable[i].text = AllChooseBunton[i];
			ChooseLableHei[i].SetActive(false);
			ChooseLableHeiDi[i].SetActive(true);
		}
	}

	//打开主界面
	void OpenMiniGameMain()
    {
        ChooseObj.SetActive(false);
        MainObj.SetActive(true);
        InitMain();

		// Starts the looping board music, which OnClickEnd stops.
		PlayDiamondStartEff();
    }

	//主界面展示
	void InitMain()
	{
		// A tier's Lable i is set only for i below both the grand group's length and that tier's
		// own length minus one; e.g. four grand entries and three mini entries set mini Lable0 and
		// Lable1.
		for (int i = 0; i < AllMainGRAND.Length; i++)
		{
			if (i < AllMainMini.Length - 1)
			{
				// Each child named Lable<i> must exist, since Find returns null otherwise and the
				// access throws.
				MainMiniObj.transform.Find("Lable" + i).GetComponent<UILabel>().text = long.Parse(AllMainMini[i].Split('-')[2]).ToString("n0");
			}
			if (i < AllMainMinor.Length - 1)
			{
				MainMinorObj.transform.Find("Lable" + i).GetComponent<UILabel>().text = long.Parse(AllMainMinor[i].Split('-')[2]).ToString("n0");
			}
			if (i < AllMainMajor.Length - 1)
			{
				MainMajorObj.transform.Find("Lable" + i).GetComponent<UILabel>().text = long.Parse(AllMainMajor[i].Split('-')[2]).ToString("n0");
			}
			if (i < AllMainGRAND.Length - 1)
			{
				MainGRANDObj.transform.Find("Lable" + i).GetComponent<UILabel>().text = long.Parse(AllMainGRAND[i].Split('-')[2]).ToString("n0");
			}

		}
		// Starts at the full pick count; ChangeActive lowers it after each reveal.
		MainPick.text = "PICK " + m_myMission.GloriousPlayMiniGameAll[5];
	}

	//选择关按钮点击
	void OnClickMain0()
	{
		// Each OnClickMainN is the entry point for board position N; the unLock check drops clicks
		// while a reveal is pending or after the final pick.
		if (unLock)
		{
			unLock = false;
			OnClickMain(0);
		}
	}
	void OnClickMain1()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(1);
		}
	}
	void OnClickMain2()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(2);
		}
	}
	void OnClickMain3()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(3);
		}
	}
	void OnClickMain4()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(4);
		}
	}
	void OnClickMain5()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(5);
		}
	}
	void OnClickMain6()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(6);
		}
	}
	void OnClickMain7()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(7);
		}
	}
	void OnClickMain8()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(8);
		}
	}
	void OnClickMain9()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(9);
		}
	}
	void OnClickMain10()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(10);
		}
	}
	void OnClickMain11()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(11);
		}
	}
	void OnClickMain12()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(12);
		}
	}
	void OnClickMain13()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(13);
		}
	}
	void OnClickMain14()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(14);
		}
	}
	void OnClickMain15()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(15);
		}
	}
	void OnClickMain16()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(16);
		}
	}
	void OnClickMain17()
	{
		if (unLock)
		{
			unLock = false;
			OnClickMain(17);
		}
	}



	/// <summary>
	/// i must be below MainButtonObj.Length.
	/// </summary>
	void OnClickMain(int i)
	{
		// Disabling the collider stops this position being picked twice.
		MainButtonObj[i].GetComponent<BoxCollider>().enabled = false;
		// The effect copy is parented to the button and reset to its local origin and unit scale
		// so it sits on it.
		GameObject EffObj = Instantiate(MainButtonEff);
		EffObj.transform.SetParent(MainButtonObj[i].transform);
		EffObj.transform.localPosition = Vector3.zero;
		EffObj.transform.localScale = Vector3.one;
		// Hiding Close shows the opened face; ChangeActive sets its sprite a second later.
		MainButtonObj[i].transform.Find("Close").gameObject.SetActive(false);
		ClickPos = i;

		// The reveal waits 1 s, and ClickPos carries the position to it.
		Invoke("ChangeActive", 1.0f);
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBonusMainClick, false);
	}

	void ChangeActive()
	{
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBonusMainLevelUp, false);

        // Any value other than 0 to 3 changes no tier and no sprite but still counts as a pick
        // below.
        switch (AllMainBunton[ClickNum])
        {
			case "0":
				MainButtonObj[ClickPos].transform.Find("Open").GetComponent<UISprite>().spriteName = "mini";

				Nowmini++;
				// The first hit of a tier swaps Lock for UnLock; from the second on, jihuo<count>
				// is shown and the previous one hidden, e.g. a third mini hides jihuo2 and shows
				// jihuo3.
				if (Nowmini == 1)
				{
					MainMiniObj.transform.Find("UnLock").gameObject.SetActive(true);
					MainMiniObj.transform.Find("Lock").gameObject.SetActive(false);
				}
				else
				{
					// On a tier's second hit no jihuo child has been lit yet, so nothing is
					// hidden.
					if (NowminiObj != null)
					{
						NowminiObj.SetActive(false);
					}
					NowminiObj = MainMiniObj.transform.Find("jihuo" + Nowmini).gameObject;
					NowminiObj.SetActive(true);
				}
				break;
			case "1":
				MainButtonObj[ClickPos].transform.Find("Open").GetComponent<UISprite>().spriteName = "minor";

				Nowminor++;
				if (Nowminor == 1)
				{
					MainMinorObj.transform.Find("UnLock").gameObject.SetActive(true);
					MainMinorObj.transform.Find("Lock").gameObject.SetActive(false);
				}
				else
				{
					if (NowminorObj != null)
					{
						NowminorObj.SetActive(false);
					}
					NowminorObj = MainMinorObj.transform.Find("jihuo" + Nowminor).gameObject;
					NowminorObj.SetActive(true);
				}
				break;
			case "2":
				MainButtonObj[ClickPos].transform.Find("Open").GetComponent<UISprite>().spriteName = "major";

				Nowmajor++;
				if (Nowmajor == 1)
				{
					MainMajorObj.transform.Find("UnLock").gameObject.SetActive(true);
					MainMajorObj.transform.Find("Lock").gameObject.SetActive(false);
				}
				else
				{
					if (NowmajorObj != null)
					{
						NowmajorObj.SetActive(false);
					}
					NowmajorObj = MainMajorObj.transform.Find("jihuo" + Nowmajor).gameObject;
					NowmajorObj.SetActive(true);
				}
				break;
			case "3":
				MainButtonObj[ClickPos].transform.Find("Open").GetComponent<UISprite>().spriteName = "grand";

				Nowgrand++;
				if (Nowgrand == 1)
				{
					MainGRANDObj.transform.Find("UnLock").gameObject.SetActive(true);
					MainGRANDObj.transform.Find("Lock").gameObject.SetActive(false);
				}
				else
				{
					if (NowgrandObj != null)
					{
						NowgrandObj.SetActive(false);
					}
					NowgrandObj = MainGRANDObj.transform.Find("jihuo" + Nowgrand).gameObject;
					NowgrandObj.SetActive(true);
				}
				break;

        }

		ClickNum++;//记录点击了几次
		// Shows the picks left, e.g. pick count 3 after the first reveal gives PICK 2.
		MainPick.text = "PICK " + (int.Parse(m_myMission.GloriousPlayMiniGameAll[5])-ClickNum);

		// After the final pick unLock stays false, so later board clicks are ignored; every Close
		// sprite is greyed to 0.7 before OnClickEnd runs 2 s later.
		if (ClickNum == int.Parse(m_myMission.GloriousPlayMiniGameAll[5]))
		{
			//置黑没点亮的 结束
			for (int i = 0; i < MainButtonObj.Length; i++)
			{
				MainButtonObj[i].transform.Find("Close").GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f, 1f);
			}
			Invoke("OnClickEnd", 2f);
		}
		else
		{
			unLock = true;
		}
	}

	//进入滚轮结算界面
	void OnClickEnd()
	{
        //保持和上一关一致
        MainObj.SetActive(false);
        EndObj.SetActive(true);
		// Starts the count-up of EndWin in Update from 0.
		MiniGameEnd = true;
        StopDiamondStartEff();
        // The end clip replaces the board music in m_Source, so the stop in OnClickClose ends it
        // if still playing.
        m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBonusEnd, false);
	}

	/// <summary>
	/// The escape-close event registered in Awake arrives here but changes nothing, so the window
	/// closes only through OnClickClose.
	/// </summary>
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert)
		{
		}
	}

	public void F_ShowAlert(string Parameter)
	{
	}

	//积分变化

	public void OnClickClose()
	{
		// Element 9 is read here, before the array is cleared further down; these two steps must
		// stay in this order.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_myMission.GloriousPlayMiniGameAll[9], "true");

        // CanSpin counts the last win into the coins shown, which the spin's own CanSpin did already.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin = 0;
        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
        {
            //可以正常spin了
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
        }
        else
        {
            Debug.LogError("无法Spin：" + m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
        }

		//2017-11-28 重置当前mission
		m_myMission.GloriousPlayMiniGameAll = null;
		// The mission is cleared and its collect count lowered before RevealEnd is sent.
		m_myMission.GloriousPlayCollectNum -= 100;//bonus完成，减少超级收集数量
        //point更新，超级收集更新
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RevealEnd, null, null);

        StopDiamondStartEff();

		//自动调用，摧毁自己，取消注册
		UnregisterObjEvent(this);

		// The forgo result is reported only after this object has been unregistered from events.
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
	}

    #region 声音特效
    private AudioClip m_AudioBonusBg;
    private AudioClip m_AudioBonusStartClick;
    private AudioClip m_AudioBonusStartBg;
    private AudioClip m_AudioBonusMainClick;
    private AudioClip m_AudioBonusMainLevelUp;
    private AudioClip m_AudioBonusEnd;

    private AudioSource m_Source;//音源

    /// <summary>
    /// Each clip is looked up by mission name and clip name; a clip not found leaves its field
    /// null, and that null is later passed to F_PlayNewAudioClip as is.
    /// </summary>
    private void initSoundEff()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusBg") != null)
        {
            m_AudioBonusBg = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusBg");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusStartClick") != null)
        {
            m_AudioBonusStartClick = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusStartClick");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusMainClick") != null)
        {
            m_AudioBonusMainClick = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusMainClick");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusEnd") != null)
        {
            m_AudioBonusEnd = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusEnd");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusStartBg") != null)
        {
            m_AudioBonusStartBg = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusStartBg");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusMainLevelUp") != null)
        {
            m_AudioBonusMainLevelUp = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusMainLevelUp");
        }
    }

    private void PlayDiamondStartEff()
    {
        // With effects off (V_Effect 0) no loop starts and m_Source keeps the clip it already
        // held.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBonusBg, true);
        }
    }

    private void StopDiamondStartEff()
    {
        // The V_Effect test comes first, so with effects off m_Source.isPlaying is never read.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
    }
    #endregion
}
