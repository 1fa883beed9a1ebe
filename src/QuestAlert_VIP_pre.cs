/*
 * Shows a VIP quest alert whose background image is chosen by the stored QuestInfo_Resource_VIP,
 * and closes it when the stored VIP time left runs out. If the image file is missing, F_ShowAlert
 * schedules one retry in CheckLate after 0.5 s. If that retry also fails, the alert closes with
 * forgo. Once the image loads, CanClick lets Update recompute the countdown each frame. At
 * "00:00:00", QuestEnd clears the VIP quest fields before the alert closes.
 */
using UnityEngine;
using System;

public class QuestAlert_VIP_pre : ViewBase , AlertHandler , EventHandler
{
    public GameObject Main;
    public UISprite ProgressUI;
    
    TimeSpan ts;
    float progressNow;
    float speed;
    private bool CanClick;

    /// <summary>
    /// Shared by F_ShowAlert and the delayed CheckLate, so both test the same file.
    /// </summary>
    private string m_BackImg = string.Empty;
    private string lastTime = "00:00:00";
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        m_BackImg = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_VIP);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            InitQusetData();
            Texture2D bgTex = null;
            bgTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ProgressUI, bgTex);
            Main.SetActive(true);
        }
        else
        {
            // CheckLate is called by its name as a string, so that method name must stay
            // unchanged.
            Invoke("CheckLate",0.5f);          
        }
    }

    void CheckLate()
    {
        // Last chance for the file to appear. There is no further retry after this check.
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            InitQusetData();
            Texture2D bgTex = null;
            bgTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ProgressUI, bgTex);
            Main.SetActive(true);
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
    }

    void InitQusetData()
    {
        CanClick = true;
    }

    void InitTime()
    {
        // The seconds value is converted through a string and then int.Parse. For example, 59
        // gives 0 h 0 min 59 s.
        ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_VIP.ToString()));
    }

    void Update()
    {
        if (CanClick)
        {
            InitTime();
            // TotalHours is cast to int, so 90000 s shows as "25:00:00" instead of wrapping at a
            // day. At 0 seconds the string equals "00:00:00" and the quest ends.
            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2,'0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            
            if (lastTime == "00:00:00")
            {
                // Reset first so the end sequence runs once only, even though Update keeps being
                // called.
                CanClick = false;
                QuestEnd();
                OnClickClose();
            }
        }
    }
    
    /// <summary>
    /// Only the ID, resource and time-left fields are reset here. Any other VIP quest fields keep
    /// their values.
    /// </summary>
    void QuestEnd()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_VIP = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_VIP = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_VIP = 0;
    }

    void OnClickClose()
    {
        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    void OnDestroy()
    {
        this.UnregisterObjEvent(this);
    }
}
