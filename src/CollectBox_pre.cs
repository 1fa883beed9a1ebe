/*
 * Drives a timed bonus button. Once LvDB's PlayerPay shows at least one full interval has passed,
 * the button shows COLLECT or SPIN with matching effects; otherwise it shows a countdown. A
 * collect result event sets m_IsRecvInfo, after which Update adds a second to m_PayInfo.m_PassTime
 * each second and refreshes the display. A click either posts getSlotClaim, whose callback opens a
 * day-bonus alert, or calls F_GetUserCollect2. The collider stays disabled until a result event
 * arrives or the alert closes.
 */
using System;
using System.Collections;
using UnityEngine;

public class CollectBox_pre : ViewBase, EventHandler {
    public UnityEngine.GameObject Eff1;
    public UnityEngine.GameObject Eff2;
    public UnityEngine.GameObject Eff3;
    public UnityEngine.GameObject Eff4;
    public UnityEngine.GameObject TimeObjs1;
	public UILabel ContionNum;
	public UILabel ContionNumNew;
	public AudioClip GetCollectAudioClip;						//收集点语音源
	
	private bool m_IfCollect=false;
    public BoxCollider GetBonus;

    private bool m_ifNoviceTipsScr = false;
    /// <summary>
    /// The PlayerPay object taken from LvDB in Start; Update increments its m_PassTime directly.
    /// </summary>
    LevelDB.PlayerPay m_PayInfo;

    int m_CanGetGold = 0;
    int m_NextGetGold = 0;
    
    /// <summary>
    /// 下一个时间到要求的秒数
    /// </summary>
    int m_NextPassTime = 0;
    /// <summary>
    /// 当前获得了几个单位的金币
    /// </summary>
    int m_GetPart = 0;
    /// <summary>
    /// 总共多少个单位的金币
    /// </summary>
    int m_AllPart = 0;
    /// <summary>
    /// Fractional seconds not yet added to m_PayInfo.m_PassTime.
    /// </summary>
    float m_PassTime = 0;
    float m_TimeSlider = 0;
    string m_CoolStr = string.Empty;
    /// <summary>
    /// Update and OnClick do nothing until the first collect result sets this.
    /// </summary>
    bool m_IsRecvInfo = false;

    /// <summary>
    /// True while a collect request is pending; it suppresses the per-second refresh.
    /// </summary>
    bool m_notBtn = false;
    /// <summary>
    /// Chooses between CheckCanGetInfoEnd and CheckCanGetInfo in ShowDayImg.
    /// </summary>
    bool m_IfEngBonus = false;
    bool m_CollectServer = false;

    new public void Start() {
        RegisterEventHandle(EM_GAMEEVENT.CollectOk, this);
        RegisterEventHandle(EM_GAMEEVENT.CollectNotOk, this);
        RegisterEventHandle(EM_GAMEEVENT.CollectOk2, this);
        RegisterEventHandle(EM_GAMEEVENT.CollectNotOk2, this);
		
        m_PayInfo = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay;
    }
    public void F_NoviceError() {
    }

    new public void Update() {

        if (m_IsRecvInfo && m_PayInfo != null) {
            m_PassTime += Time.deltaTime;
            // Subtracting 1 keeps the remainder, e.g. 1.3 s leaves 0.3 s toward the next tick.
            if (m_PassTime >= 1) {
                m_PassTime -= 1;
                m_PayInfo.m_PassTime++;
                if (!m_notBtn) {
                    ShowDayImg(true);
                }
            }
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        if (EventId == EM_GAMEEVENT.CollectOk) {
            // "1" or "2" means a bonus was collected and "0" means none; any other value leaves
            // m_IfEngBonus unchanged.
            if (Parameter1 == "1"||Parameter1 == "2") {
                //收集到奖励
                m_PassTime = 0;
                m_IfEngBonus = true;
            } else if (Parameter1 == "0") {
                m_IfEngBonus = false;
                //没有收集到奖励
            }
            
            m_IsRecvInfo = true;
            ShowDayImg();
            m_notBtn = false;          
        } else if (EventId == EM_GAMEEVENT.CollectOk2) {
            // Restarts the countdown at a full interval and re-enables the button that OnClick
            // disabled.
            m_NextPassTime = m_PayInfo.m_PayInterval;
            m_PassTime = 0;
            GetBonus.enabled = true;
            if (Parameter1 == "1"||Parameter1 == "2") {
                //收集到奖励
                m_IfEngBonus = true;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_GetPay.ToString(), "true");
            } else if (Parameter1 == "0") {
                // Raises only the displayed points by m_GetPay, announces it and plays the collect
                // sound.
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_GetPay > 0) {
                    Debug.Log("OnlyAddCoinAdmin4");
                    //原本是增加金币的地方，改为增加显示值
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_GetPay);
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_GetPay.ToString(), "true");
                    GetCollectPayAudio();
                }
                //没有收集到奖励
                 m_IfEngBonus = false;
                
            }
            m_IsRecvInfo = true;
            ShowDayImg();
            m_notBtn = false;
        }else if(EventId == EM_GAMEEVENT.CollectNotOk) {
            m_notBtn = false;
            GetBonus.enabled = true;
        } else if (EventId == EM_GAMEEVENT.CollectNotOk2) {
            GetBonus.enabled = true;
            m_notBtn = false;
            m_IfCollect = true;
        }
    }
	private void AlphaEnd()
	{
	}
    private void OnClick()
	{
        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T06", "04");
        // Apart from the analytics calls, a click does nothing until collect info has arrived.
        // m_GetPart is the value last computed by the Check methods.
        if (m_IsRecvInfo) {
            if (m_GetPart < 1) {         
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0", null);
            } else {
				// When progress equals 0.8 the click takes the spin path, posting getSlotClaim
				// with stu = 0 and isnew = "1" and handling the reply in CanOpenDayBonus.
				if(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress == 0.8f)
				{
					GetBonus.enabled = false;
					m_IfCollect = false;
					m_notBtn = true;
					//spin
                        NetManager.RequestCallbackStringTable callback = CanOpenDayBonus;
                        Hashtable getPushRecParam = new Hashtable();
                        getPushRecParam.Add("stu", 0);
                        getPushRecParam.Add("isnew", "1");
                        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotClaim", getPushRecParam, callback);
						if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0) {
							m_ifNoviceTipsScr = true;
						}
				}
				else
				{
				    // Disables the button against repeat clicks until a CollectOk2 or
				    // CollectNotOk2 event re-enables it.
				    GetBonus.enabled = false;
					m_IfCollect = false;
					if (m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0) {
						m_ifNoviceTipsScr = true;
					}
					m_notBtn = true;
					m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect2(1/*TYPE*/);
				}
            }

        }
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_bonus", "CLICK", "UI", 1L);
        
    }

    public void CanOpenDayBonus(string xml)
    {
        m_ControlMgr.m_DBMgr.m_LvDB.UserCollect_CallBack22(xml);
        // Integer division counts whole intervals, e.g. 7300 s passed with a 3600 s interval gives
        // 2; at least 1 opens the alert.
        m_GetPart = m_PayInfo.m_PassTime / m_PayInfo.m_PayInterval;
        if (m_GetPart >= 1)
        {//可以打开day了
            // CloseDayBonus is referenced only by this string, so renaming it would break the
            // hand-off from the alert.
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DayBonusNew8, string.Empty, gameObject,"CloseDayBonus");
        }
    }
    private void CloseDayBonus()
    {
        // Cancel resumes the display refresh at once; any other result only marks the collect flag
        // and clears the pending state.
        GetBonus.enabled = true;
        if (m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == EM_AlertRetVal.Cancel)
        {
            m_IsRecvInfo =true;
            ShowDayImg();
            m_notBtn = false;
        }
        else
        {
            m_IfCollect = true;
            m_notBtn = false;
        }
    }
    /// <summary>
    /// 显示day可用状态
    /// </summary>
    void ShowDayImg(bool m_IfEngBonus2 = false) {
        // Counts down one second per call and formats it, e.g. 3725 s shows "01:02:05"; t.Hours
        // drops whole days, so 90000 s also shows "01:00:00".
        if (m_NextPassTime > 0) {
            m_NextPassTime--;
            TimeSpan t = new TimeSpan(0, 0, m_NextPassTime);
            m_CoolStr = string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
        }

        if (m_IfEngBonus) {
            CheckCanGetInfoEnd();
        } else {
            CheckCanGetInfo();
        }
    }

    /// <summary>
    /// Whole intervals decide readiness; a zero m_PayInterval would throw DivideByZeroException.
    /// </summary>
    void CheckCanGetInfoEnd() {
        TimeObjs1.SetActive(true);
        ContionNum.enabled = true;
        ContionNumNew.enabled = true;
        m_GetPart = m_PayInfo.m_PassTime / m_PayInfo.m_PayInterval;
        m_AllPart = m_PayInfo.m_coolPayTime / m_PayInfo.m_PayInterval;
        if (m_GetPart >= 1) {
			if(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress == 0.8f)
			{
				ContionNumNew.text="SPIN";
				Eff4.SetActive(true);
				Eff3.SetActive(false);
			}
			else
			{
				ContionNumNew.text="COLLECT";
				Eff4.SetActive(false);
				Eff3.SetActive(true);
			}
            Eff1.SetActive(false);
            Eff2.SetActive(true);
            ContionNum.enabled = false;
            // When ready this is zero or negative, e.g. 3600 - 4000 = -400, so ShowDayImg stops
            // counting down.
            m_NextPassTime = m_PayInfo.m_PayInterval - m_PayInfo.m_PassTime;
            m_TimeSlider = 0;
        } else {
            // The string fetched by id 10033 is used as a format, with the countdown as its
            // argument.
            ContionNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10033),m_CoolStr);
            ContionNumNew.enabled = false;
            Eff1.SetActive(true);
            Eff2.SetActive(false);
            m_NextPassTime = m_PayInfo.m_PayInterval - m_PayInfo.m_PassTime;
            m_TimeSlider = 0;
        }
    }

    /// <summary>
    /// 检察是否可以用，显示用不了时间
    /// </summary>
    void CheckCanGetInfo() {
        // Same readiness test as CheckCanGetInfoEnd, but it also computes m_CanGetGold, leaves
        // TimeObjs1 alone and does not reset m_NextPassTime when ready.
        ContionNum.enabled = true;
        ContionNumNew.enabled = true;
        m_GetPart = m_PayInfo.m_PassTime / m_PayInfo.m_PayInterval;
        m_AllPart = m_PayInfo.m_coolPayTime / m_PayInfo.m_PayInterval;
        if (m_GetPart >= 1) {
            // Gold available is the number of whole intervals in the cool time times m_PartPay,
            // e.g. 4 intervals × 250 = 1000.
            m_CanGetGold = (int)(m_AllPart * m_PayInfo.m_PartPay);
			if(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress == 0.8f)
			{
				ContionNumNew.text="SPIN";
				Eff3.SetActive(false);
				Eff4.SetActive(true);
			}
			else
			{
                ContionNumNew.text="COLLECT";
				Eff3.SetActive(true);
				Eff4.SetActive(false);
			}
            Eff1.SetActive(false);
            Eff2.SetActive(true);
            ContionNum.enabled = false;
        } else {
            ContionNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10033), m_CoolStr);
            ContionNumNew.enabled = false;
            Eff1.SetActive(true);
            Eff2.SetActive(false);
            m_NextPassTime = m_PayInfo.m_PayInterval - m_PayInfo.m_PassTime;
            m_TimeSlider = 0;
        }
    }

    private void GetCollectPayAudio()
    {
        // Plays the collect clip through the sound manager.
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(GetCollectAudioClip, false);
    }
	

	void OnDestroy()
	{
		// Removes this object's event registrations so no collect events reach it after it is
		// destroyed.
		UnregisterObjEvent (this);
	}
}
