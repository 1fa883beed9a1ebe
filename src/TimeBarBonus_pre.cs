/*
 * Shows a time-bar bonus popup. Start signals TimeBar "0", listens for Esc and fills the labels
 * from the slots database. A close credits V_TimeBarBonusAll, signals TimeBar "2" and hides the
 * panel, and three seconds later Update unregisters the handler, zeroes the bonus and returns
 * forgo to the alert manager.
 */
using System;
using UnityEngine;

public class TimeBarBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public UISprite MainBG;
    public GameObject main;
    public UILabel TimeBarC;
    public UILabel TimeBarI;
    public UILabel TimeBarI2;
    public UILabel TimeBarT;
    bool m_IfDelay5 = false;
    /// <summary>
    /// Seconds counted since the close; the alert finishes once this passes m_DelayTime5.
    /// </summary>
    float m_DelayGo5 = 0f;
    float m_DelayTime5 = 3;
    bool m_Closed = false;
    void Start()
    {
        safeUseDB();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.TimeBar, "0", null);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        InitTimaBarBonus();
        PlaySoundEff();
    }
    void Update()
    {
        if (m_IfDelay5)
        {
            m_DelayGo5 += Time.deltaTime;
            if (m_DelayGo5 > m_DelayTime5)
            {
                m_IfDelay5 = false;
                UnregisterObjEvent(this);
                // Zeroed only after the delay, once the close has already sent its value as the
                // credit.
                m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusAll = 0;
                m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
            }
        }
    }

    void InitTimaBarBonus()
    {
        string ULDimg = "TimeBarBonus";
        string miName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The background texture comes from the current mission's resource pack and is sized to
        // its pixels.
        Texture2D ULbgSpt = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(miName, ULDimg);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MainBG, ULDimg, ULbgSpt, "AllPngWH", string.Empty);
        MainBG.MakePixelPerfect();
        long m1 = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusC;
        long m2 = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusT;
        long m3 = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusAll;
        TimeBarC.text = "$" + m1.ToString("n0");
        // When V_TimeBarBonusC equals the total, V_TimeBarBonusT goes in TimeBarI2, otherwise in
        // TimeBarI; only one of the two labels is enabled here.
        if (m1 == m3)
        {
            TimeBarI2.enabled = true;
            TimeBarI2.text = "$" + m2.ToString("n0");
        }
        else
        {
            TimeBarI.enabled = true;
            TimeBarI.text = "$" + m2.ToString("n0");
        }
        TimeBarT.text = "$" + m3.ToString("n0");
    }

    public void F_ShowAlert(string Parameter)
    {

    }


    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    /// <summary>
    /// Both Esc and F_ClosedAlert lead here; only the first close sends the credit.
    /// </summary>
    void OnClickClose()
    {
        if (m_Closed)
        {
            return;
        }
        m_Closed = true;
        this.m_IfDelay5 = true;
        main.SetActive(false);
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
        // Sends the total as text, read before Update zeroes it.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusAll.ToString(), "true");
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.TimeBar, "2", null);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    void PlaySoundEff()
    {
        string miName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Played once, and only if the clip exists and the effect setting is nonzero.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(miName, "TimeBarWinEff") != null && m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(miName, "TimeBarWinEff"), false);
        }
    }

}
