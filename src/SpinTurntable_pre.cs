/*
 * Drives a two-stage bonus wheel popup: bought spins on the main wheel fill a row of mini gold
 * markers, and a full collection unlocks one spin of the gold wheel. Each spin posts to the
 * server, whose reply picks the wheel and stop index. Update then turns the wheel with linear
 * deceleration until it lands within five degrees of the stop angle. StopSpinNow records the
 * result and the win, purchases arrive through the CheckPay event, and closing credits the win and
 * resets the wheel settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class SpinTurntable_pre : ViewBase,EventHandler,AlertHandler {

	#region 属性

    private MissionDB.MissionInfo m_myMission = null;//当前Mission
    private SlotsWinLineMgr slotsWinLineMgr;//WinLine
    private SlotsRewardMgr slotsRewardMgr;

    public GameObject BuyButton;
    /// <summary>
    /// One entry per purchasable spin; needs at least as many entries as the bought count that
    /// CheckPay loops over.
    /// </summary>
    public GameObject[] BuyTurntable;
    public GameObject MainTurntable;
    public GameObject GoldTurntable;
    public GameObject Out;
    public GameObject Buy;
    public GameObject[] TurntableObj;
    public UILabel[] Turntable_value;
    public UILabel[] Turntable_goldValue;
    public GameObject[] MiniGoldTurntable;
    public UILabel[] MiniGoldTurntableLable;
    public UILabel price;
    public UILabel collect;
    public GameObject HasSpinGold;
    public UILabel TotalWin;
    public GameObject CollectButtonObj;
    public GameObject LoadingAdmin;
    public GameObject LockButton;
    private string tableString;
    /// <summary>
    /// Win from the last finished spin; zero until StopSpinNow runs, and it is what OnClickClose
    /// credits.
    /// </summary>
    private long allWin = 0;

    /// <summary>
    /// Stop angle in degrees for each result index, compared with the wheel's normalised z angle.
    /// </summary>
    public float[] SetAngles;
    private int StopIndex = 0;
    private float m_PlaySpeed = 0;
    /// <summary>
    /// Accumulated angle, never wrapped; Unity returns the read-back localEulerAngles normalised to
    /// 0-360, which is what the stop test uses.
    /// </summary>
    private float m_NowRondY = 0;
    private bool Spining = false;
    private XmlDocument m_xmlDoc = new XmlDocument();
    /// <summary>
    /// Wheel the server picked: 0 is the main wheel, any other value the gold wheel (Spin sends "1"
    /// for it).
    /// </summary>
    private int TurntableNum = 0;

    /// <summary>
    /// Indexes of bought wheels already used, so CheckPay does not show them again.
    /// </summary>
    private List<int> HasSpin = new List<int>();//转盘是否已转

    public AudioClip BgAudio;
    public AudioClip BoomAudio;
    public AudioClip m_Wheel;
    public AudioClip m_WheelEnd;
    public AudioClip BuyEnd;
    private AudioSource m_Source;
    private AudioSource m_SourceBg;

    #endregion
    
    
    public SpinTurntable_pre() { }
    
    
	private void Awake () 
    {
        safeUseDB();        
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        slotsWinLineMgr = GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>();
        slotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
        for (int i = 0; i < Turntable_value.Length; i++)
        {
            // A literal backslash-n goes before the X, then Replace turns it into a real line
            // break, putting the X on its own line.
            tableString = m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_value[i]+ "\\nX";
            Turntable_value[i].text = tableString.Replace("\\n", "\n");
            tableString = m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_goldValue[i] + "\\nX";
            Turntable_goldValue[i].text = tableString.Replace("\\n", "\n");
        }
        price.text = "$" + m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_price;
        // Collect is stored as two counts joined by an underscore; "3_5" shows as 3/5.
        collect.text = m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split(new char[] { '_' })[0] + "/" + m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split(new char[] { '_' })[1];
        TotalWin.text = long.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_base).ToString("n0");
        CollectButtonObj.SetActive(false);
        m_SourceBg = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BgAudio,true);
        m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_pid);
	}

	// Update is called once per frame
	void Update () 
    {
        if (Spining)
        {
            m_NowRondY += m_PlaySpeed * Time.deltaTime;
            TurntableObj[TurntableNum].transform.localEulerAngles = new Vector3(0, 0, m_NowRondY);
            // Window is plus or minus 5 degrees around the stop angle.
            if (TurntableObj[TurntableNum].transform.localEulerAngles.z < SetAngles[StopIndex] + 5 && TurntableObj[TurntableNum].transform.localEulerAngles.z > SetAngles[StopIndex] - 5)
            {
                // Stops only once slowed to about -80 deg/s; a fast pass through the window is
                // ignored.
                if (m_PlaySpeed > -81)
                {
                    Spining = false;
                    TurntableObj[TurntableNum].transform.localEulerAngles = new Vector3(0, 0, SetAngles[StopIndex]);
                    StopDiamondStartEff();
                    m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_WheelEnd, false);
                    Invoke("StopSpinNow",1.0f);
                }
            }
            else
            {
                // Deceleration of 100 deg/s each second runs only outside the window and only
                // while at or below -80: from -600 it takes 5.2 s, after which the wheel creeps at
                // about 80 deg/s until it reaches the window.
                if (m_PlaySpeed <= -80f)
                {
                    m_PlaySpeed += Time.deltaTime * 100;
                }
            }
        }
	}

    #region 事件接口
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {

        }
        else if (EventId == EM_GAMEEVENT.CheckPay)
        {
            if (Parameter1 != "False")
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
                m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
            }
            if (int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_buyCount) > 0)
            {
                // Ten bought spins removes the buy button.
                if (int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_buyCount) == 10)
                {
                    BuyButton.SetActive(false);
                }
                for (int i = 0; i < int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_buyCount); i++)
                {
                    if (!HasSpin.Contains(i))
                    {
                        BuyTurntable[i].SetActive(true);
                    }
                }
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BuyEnd, false);
            }
        }
        else if(EventId == EM_GAMEEVENT.PayOver)
        {
            DisableLoading();
        }
    }
    public void F_ShowAlert(string Parameter)
    {
    }
    #endregion
    private void StopSpinNow()
    {
        if (TurntableNum == 0)
        {
            // Markers still hidden take this spin's value while markers already shown keep theirs.
            for (int i = 0; i < int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split(new char[] { '_' })[0]); i++)
            {
                if (!MiniGoldTurntable[i].activeSelf)
                {
                    MiniGoldTurntable[i].SetActive(true);
                    MiniGoldTurntableLable[i].text = m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_value[StopIndex];
                }
            }
            // Every spin index below spinCount is marked used and its bought wheel hidden.
            for (int i = 0; i < int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_spinCount); i++)
            {
                HasSpin.Add(i);
                BuyTurntable[i].SetActive(false);
            }
            LockButton.SetActive(false);
        }
        else
        {
            for (int i = 0; i < MiniGoldTurntableLable.Length; i++)
            {
                MiniGoldTurntableLable[i].text = string.Empty;
            }
            HasSpinGold.SetActive(true);
            collect.gameObject.SetActive(false);
            Invoke("OnCloseI", 2.0f);
        }
        collect.text = m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split(new char[] { '_' })[0] + "/" + m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split(new char[] { '_' })[1];
        // Win is base times multiplier, both server strings. Example: base "50000" and m "3" give
        // 150000.
        allWin = (long)(double.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_base) * double.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_m));
        TotalWin.text = allWin.ToString("n0");
        CollectButtonObj.SetActive(true);
    }
    
    /// <summary>
    /// 转盘
    /// </summary>
    private void OnClickSpin()
    {
        // Remaining paid spins are bought minus spun; none left opens the buy panel instead.
        if (int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_buyCount) - int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_spinCount) > 0)
        {
            Spin("0");
        }
        else
        {
            OnClickI();
        }
    }
    
    /// <summary>
    /// The argument is sent as the wheel type; the reply drives OnClickSpinCallBack.
    /// </summary>
    private void Spin(string index)
    {
        LockButton.SetActive(true);
        CancelInvoke("DisableLoading");
        Invoke("DisableLoading", 122f);
        NetManager.RequestCallbackStringTable requestCallback = new NetManager.RequestCallbackStringTable(OnClickSpinCallBack);
        Hashtable httable = new Hashtable();
        httable.Add("type", index.ToString());
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("winMultiplySpin", httable, requestCallback, false);
    }
    private void OnClickSpinCallBack(string xml)
    {
        // An empty root reply returns before anything changes, so the lock button stays on and the
        // 122 s fallback stays scheduled.
        if (xml == "<root></root>")
            return;
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable(xml);
        // A null resolver stops LoadXml from fetching external resources named in the reply.
        m_xmlDoc.XmlResolver = null;
        m_xmlDoc.LoadXml(xml);
        XmlNode tableNode = m_xmlDoc.SelectSingleNode("root/result");
        if(tableNode!=null)
        {
            // Missing type or index attributes leave the previous wheel and stop index in place.
            if(tableNode.Attributes["type"] != null)
            {
            TurntableNum = int.Parse(tableNode.Attributes["type"].Value);
            }
            if (tableNode.Attributes["index"] != null)
            {
                StopIndex = int.Parse(tableNode.Attributes["index"].Value);
            }
            // Every spin starts at -600 deg/s; Update decelerates from there.
            m_PlaySpeed = -600;
            Spining = true;
            // m_Source holds whichever wheel clip played last, so it is silenced before the wheel
            // sound takes it over.
            StopDiamondStartEff();
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Wheel, false);
        }
        else
        {
            // No result node resets to the main wheel and index 0 without spinning.
            TurntableNum = 0;
            StopIndex = 0;
        }
        DisableLoading();
    }
    /// <summary>
    /// 点击免费转盘按钮
    /// </summary>
    /// 
    private void OnClickI()
    {
        MainTurntable.SetActive(false);
        GoldTurntable.SetActive(false);
        Out.SetActive(false);
        Buy.SetActive(true);
    }
    private void OnCloseI()
    {
        CancelInvoke("OnCloseI");
        LockButton.SetActive(false);
        MainTurntable.SetActive(true);
        GoldTurntable.SetActive(false);
        Out.SetActive(false);
        Buy.SetActive(false);
    }

    /// <summary>
    /// 点击金转盘按钮
    /// </summary>
    /// 
    private void OnClickGold()
    {
        // Gold wheel opens only when its spin is unused, collected equals needed, and the
        // collection is not the reset value "0_0".
        if (m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_goldSpinCount == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split(new char[]{'_'})[0] == m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split(new char[]{'_'})[1] && m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect != "0_0")
        {
            MainTurntable.SetActive(false);
            GoldTurntable.SetActive(true);
            Out.SetActive(false);
            Buy.SetActive(false);
            StopDiamondStartEff();
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BoomAudio, false);
        }
    }
    private void OnClickSpinGold()
    {
        Spin("1");
    }

    private void OnClickCollect()
    {
        // Same full-collection test as OnClickGold but without the "0_0" guard; either branch
        // shows the Out panel, and only when neither holds does the popup close.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_goldSpinCount == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split(new char[] { '_' })[0] == m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split(new char[] { '_' })[1])
        {
            MainTurntable.SetActive(false);
            GoldTurntable.SetActive(false);
            Out.SetActive(true);
            Buy.SetActive(false);
        }
        else if (int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_buyCount) - int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_spinCount) > 0 && m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_goldSpinCount == "0")
        {
            MainTurntable.SetActive(false);
            GoldTurntable.SetActive(false);
            Out.SetActive(true);
            Buy.SetActive(false);
        }
        else
        {
            OnClickClose();
        }
    }

    private void OnClickClose()
    {
        StopDiamondBgEff();
        LockButton.SetActive(true);
        MainTurntable.SetActive(false);
        GoldTurntable.SetActive(false);
        Out.SetActive(false);
        Buy.SetActive(false);
        // Multiplier "1" is the reset value, so closing then credits nothing; otherwise the bonus
        // request and the coin event both go out and the popup closes 5 s later.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_m != "1")
        {
            // Posted with no callback, so nothing here waits for its reply.
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getWinMultiplyBonus",null, null,false);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, allWin.ToString(), "true");
            Invoke("OnClickCloseLate", 5.0f);
        }
        else
        {
            OnClickCloseLate();
        }
    }
    private void OnClickCloseLate()
    {
        CancelInvoke("OnClickCloseLate");
        // Reset values match what the other checks test for: collect "0_0" keeps the gold wheel
        // shut and m "1" skips the close-time credit.
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_base = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_value = null;
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_pid = null;
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_price = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect = "0_0";
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_maxCount = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_buyCount = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_spinCount = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_goldValue = null;
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_goldSpinCount = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_m = "1";
        // The wheel opens from the spin's CanSpin; the opener's callback hands back (another
        // CanSpin counted the spin's win onto the coins again).
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
    private void OnClickBuy()
    {
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 30);
        // Loading cover appears only outside the Windows and macOS editors.
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
            LoadingAdmin.SetActive(true);
            CancelInvoke("DisableLoading");
            Invoke("DisableLoading", 122f);
        }
    }
    private void DisableLoading()
    {
        CancelInvoke("DisableLoading");
        LoadingAdmin.SetActive(false);
    }

    private void StopDiamondBgEff()
    {
        if (m_SourceBg != null && m_SourceBg.isPlaying)
        {
            m_SourceBg.Stop();
        }
    }
    private void StopDiamondStartEff()
    {
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
    }
}
