/*
 * Shows a Facebook bonus popup: Start asks the setting DB to begin the bonus request, and the
 * answer comes back as FacebookBonusEvent. Parameter1 "0" replaces the loading object with the
 * filled bonus panel, "1" shows the expired panel, "2" grants coins through an OnlyAddCoinAdmin
 * event, logs the grant and closes after a 3-second Update timer, and "3" closes at once. Closing
 * unregisters the handler and reports forgo to the alert manager.
 */
using UnityEngine;

public class FaceBookBonus_pre : ViewBase , AlertHandler , EventHandler
{
    public GameObject GiftExpired;
    public GameObject LoadingObj;
    public GameObject BonusObj;
    public UILabel FBBTitle;
    public UILabel FBBCoins;

    /// <summary>
    /// True only when F_ShowAlert received "0"; it is checked when a grant arrives.
    /// </summary>
    private bool m_IfScence;
    /// <summary>
    /// While this is set, Update adds frame time to m_DelayGo3 until the total exceeds m_DelayTime3
    /// seconds, then closes the popup.
    /// </summary>
    private bool m_IfDelay3;
    private float m_DelayGo3;
    private float m_DelayTime3 = 3;

    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.FacebookBonusEvent, this);

        // Both events are registered above, before this call, so the handler is in place for the
        // reply.
        m_ControlMgr.m_DBMgr.m_SettingDB.F_StartFacebookBonus();
    }

    // Update is called once per frame
    void Update()
    {       
        if (m_IfDelay3)
        {
            m_DelayGo3 += Time.deltaTime;
            if (m_DelayGo3 > m_DelayTime3)
            {
                // The flag is cleared before closing, so Update calls OnClickClose only once each
                // time the timer is armed.
                m_IfDelay3 = false;
                OnClickClose();
            }
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {       
        // Escape is received but does nothing here, so it does not close this popup.
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
        else if (EventId == EM_GAMEEVENT.FacebookBonusEvent)
        {
            if (Parameter1 == "0")
            {
                FBBTitle.text = m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusDesc;
                // The coin value is parsed as a long and shown with digit grouping, e.g. "2500000"
                // shows as "$2,500,000"; non-numeric text makes long.Parse throw.
                FBBCoins.text = "$" + long.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusCoins).ToString("n0");
                LoadingObj.SetActive(false);               
                BonusObj.SetActive(true);              
            }
            else if (Parameter1 == "1")
            {
                LoadingObj.SetActive(false);                
                GiftExpired.SetActive(true);              
            }
            else if (Parameter1 == "2")
            {
                if (m_IfScence)
                {                                        
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusAddCoins.ToString(), "true");
                    // The logged mission id stays 0 when no mission is active.
                    int MissionId = 0;
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                    {
                        MissionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                    }
                    m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + MissionId + "|E:" + (int)EM_AdminSysCoin.FacebookBonus + "|I:" + 0 + "|C:" + m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusAddCoins + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
                }
                else
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusAddCoins.ToString(), "true");                        
                    int MissionId = 0;
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                    {
                        MissionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                    }
                    m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + MissionId + "|E:" + (int)EM_AdminSysCoin.FacebookBonus + "|I:" + 0 + "|C:" + m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusAddCoins + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
                }
                // The panel is hidden, the backdrop alpha is set to 0.2 and the close timer is
                // armed.
                BonusObj.SetActive(false);
                m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);
                m_IfDelay3 = true;
            }
            else if (Parameter1 == "3")
            {
                OnClickClose();
            }           
        }
    }

    public void F_ShowAlert(string Parameter)
    {        
        if (Parameter == "0")
        {
            m_IfScence = true;
        }
        else
        {
            m_IfScence = false;  
        }
    }

    public void F_ClosedAlert()
    {
    }

    /// <summary>
    /// Shows the loading object in place of the panel and asks the setting DB to claim the bonus;
    /// the result comes back through HandleEventMsg.
    /// </summary>
    private void OnClickCollect()
    {
        LoadingObj.SetActive(true);
        BonusObj.SetActive(false);
        m_ControlMgr.m_DBMgr.m_SettingDB.F_GetFacebookBonus();
    }   

    private void OnClickClose()
    {
        // Unregisters first, so no later event reaches the popup once it is closing.
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

}
