/*
 * Shows the cash back quest panel with a countdown. The hashed background image is found now or
 * after one 0.5-second retry, and then Update checks the stored remaining seconds on each frame.
 * At zero, QuestEnd clears the cash back fields and destroys this object, and OnClickClose then
 * reports forgo to the alert manager.
 */
using System;
using UnityEngine;

public class QuestAlert_CashBack_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject Main;
    public UISprite ProgressUI;

    private TimeSpan ts;
    private float progressNow;
    private float speed;
    private bool CanClick;
    private string m_BackImg = string.Empty;
    private string lastTime = "00:00:00";
    /// <summary>
    /// Show Alert
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // The resource name is hashed and prefixed with "quest/" to form the path checked in the
        // resource folder.
        m_BackImg = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_CashBack);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            InitQusetData();
            Texture2D newtexture = null;
            newtexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ProgressUI, newtexture);
            Main.SetActive(true);
        }
        else
        {
            Invoke("CheckLate", 0.5f);
        }
    }
    private void CheckLate()
    {
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            InitQusetData();
            Texture2D newtexture = null;
            newtexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ProgressUI, newtexture);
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
    private void InitQusetData()
    {
        CanClick = true;
    }
    private void InitTime()
    {
        // The value is turned to text and parsed back as whole seconds. A TimeSpan of 0 hours, 0
        // minutes and that many seconds normalises, so 125 gives 00:02:05.
        ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_CashBack.ToString()));
    }
    void Update()
    {
        if (CanClick)
        {
            InitTime();
            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            if (lastTime == "00:00:00")
            {
                // Cleared before QuestEnd so the end sequence is not repeated on the frames before
                // the object is gone.
                CanClick = false;
                QuestEnd();
                OnClickClose();
            }
        }
    }
    private void QuestEnd()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_CashBack = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_CashBack = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_CashBack = 0;
        // Unity defers Destroy until the end of the frame, so the OnClickClose call that follows
        // in Update still runs. OnDestroy then unregisters the events again.
        Destroy(gameObject);
    }
    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
    private void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
