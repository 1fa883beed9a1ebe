/*
 * Shows a rate prompt that pays a coin bonus once the rate result comes back. F_ShowAlert
 * registers events, picks the amount and, for parameters 1 and 2, goes straight into OnClickOk. On
 * a first rating OnClickOk shows loading and starts a 1 s delay, after which Update asks SettingDB
 * for the result. The RateUsWindow event then shows the bonus (1) or closes (0); collecting pays,
 * logs and closes 3 s later.
 */
using System;
using UnityEngine;

public class GoToRate_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel StartLab;
    public UILabel EndLab;
    public UILabel MoneyLab;

    public GameObject FatherObj;
    public GameObject BonusObj;
    public GameObject LoadingObj;

    /// <summary>
    /// Each delay fires once: Update clears its flag when the elapsed time passes the limit, and
    /// the elapsed counters are not reset.
    /// </summary>
    bool m_DeLayBonus;
    float m_DelayBonusGo = 0;
    float m_DelayBonusTime = 1f;

    bool m_EndDeLayBonus;
    float m_DelayBonusEndGo = 0;
    float m_DelayBonusEndTime = 3f;

    // The coins the labels show and the collect pays: the rate task's (parameter "2") or V_RateCoins.
    long m_RateCoins;

    void Update()
    {
        if (m_DeLayBonus)
        {
            m_DelayBonusGo += Time.deltaTime;
            if (m_DelayBonusGo > m_DelayBonusTime)
            {
                m_DeLayBonus = false;

                Debug.Log("F_GetRateUsResult");
                // The answer comes back as the RateUsWindow event handled below.
                m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRateUsResult();
            }
        }
        if (m_EndDeLayBonus)
        {
            m_DelayBonusEndGo += Time.deltaTime;
            if (m_DelayBonusEndGo > m_DelayBonusEndTime)
            {
                m_EndDeLayBonus = false;
                OnClickClose();
            }
        }
    }

    void OnClickOk()
    {
        m_ControlMgr.m_PhoneHelper.F_GotoPlayLike();
        // Only the first rating takes the bonus path; once V_IfRate is "1" the window just closes.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate != "1")
        {
            FatherObj.SetActive(false);
            LoadingObj.SetActive(true);
            m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate = "1";//数据操作
            m_DeLayBonus = true;
            m_ControlMgr.m_PhoneHelper.RateBonus = 1;
            m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus = "1";//防止切后台无法领取
        }
        else
        {
            OnClickClose();
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
        else if (EventId == EM_GAMEEVENT.RateUsWindow)
        {
            //加载IOS回调，显示领取;已经评价
            if (Parameter1 == "1")
            {
                // Both results clear the pending RateBonus flags in the phone helper and in
                // SettingDB; only "1" leads on to the collect panel.
                m_ControlMgr.m_PhoneHelper.RateBonus = 0;
                m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus = string.Empty;
                LoadingObj.SetActive(false);
                BonusObj.SetActive(true);
            }
            //没有评价,点击评价，回调NO评价，不给钱
            else if (Parameter1 == "0")
            {
                m_ControlMgr.m_PhoneHelper.RateBonus = 0;
                m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus = string.Empty;
                OnClickClose();
            }
        }
    }

    void OnClickCollect()
    {
        BonusObj.SetActive(false);
        // Pays the value shown on the labels.
        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_RateCoins);
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_RateCoins.ToString(), "true");

        // Mission id 0 is logged when no mission is current.
        int m_MissionId = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
        {
            m_MissionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
        }
        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + m_MissionId + "|E:" + 6 + "|I:" + 0
            + "|C:" + m_RateCoins + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
        // Closing is left to Update after the 3 s delay.
        m_EndDeLayBonus = true;

        m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = 0;
    }
    //自动调用，摧毁自己，取消注册
    void OnClickClose()
    {
        //防止点手机返回按钮，二次加钱出错
        m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = 0;

        UnregisterObjEvent(this);

        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    public void F_ShowAlert(string Parameter)//弹出窗需要实现的接口方法
    {
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.RateUsWindow, this);

        if (Parameter == "1")
        {
            OnClickOk();
        }

        // With parameter "1", OnClickOk has already run before the amount is set; it does not read
        // m_RateCoins.
        m_RateCoins = m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins;
        if (Parameter == "2")
        {
            m_RateCoins = m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoinsMission;
            OnClickOk();
        }
        MoneyLab.text = m_RateCoins.ToString("n0");
        EndLab.text = m_RateCoins.ToString("n0");

        // Closes straight away when there are no rate coins to show, even after OnClickOk has run above.
        if (m_RateCoins == 0)
        {
            OnClickClose();
        }

    }
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
}
