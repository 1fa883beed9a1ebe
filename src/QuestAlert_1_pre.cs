/*
 * Shows a quest progress panel with an unlock countdown. Once the hashed background image is
 * found, directly or on one retry 0.5 seconds later, InitQusetData sets the fill bar, percentage
 * label and lock sprite from the level data and starts Update. On each frame Update writes the
 * stored remaining seconds into TimeToUnLock. At zero it resets the quest fields and closes the
 * alert.
 */
using System;
using UnityEngine;
public class QuestAlert_1_pre : ViewBase,AlertHandler,EventHandler
{
    public GameObject Main;
    public UILabel TimeToUnLock;
    public UILabel ProgressLable;
    public UISprite ProgressUI;
    public UISprite LockUI;

    private TimeSpan ts; 
    private float progressNow;
    private float speed ;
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
        m_BackImg = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_1);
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
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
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
    private void InitQusetData()
    {
        // Status "0" means the quest is still in progress, so the bar shows Finish divided by
        // Target. For example, 45 of 60 fills 0.75.
        if (m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_1 == "0")
        {
            progressNow = (float)m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_1 / (float)m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_1;
            speed = (Time.deltaTime / 5) * (progressNow - ProgressUI.fillAmount);
            ProgressUI.fillAmount = progressNow;
            if((ProgressUI.fillAmount * 100).ToString("0.00")=="99")
            {
                ProgressLable.text = "99%";
            }else{
                // The percentage is truncated rather than rounded, so a fill of 0.756 reads 75%.
                ProgressLable.text = (int)(ProgressUI.fillAmount * 100) + "%";
            }
            
        }
        else
        {
            // Any other status shows the unlocked sprite with a full bar and 100%.
            speed = 0;
            LockUI.spriteName = "UnLock";
            progressNow = 1;
            ProgressUI.fillAmount = 1;
            ProgressLable.text = (int)(ProgressUI.fillAmount * 100) + "%";
        }
        // Turns on the countdown in Update for both status branches.
        CanClick = true;
    }
    private void InitTime()
    {
        ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_1.ToString()));
    }
    void Update()
    {
        if (CanClick)
        {
            InitTime();
            // Hours come from TotalHours, so 90000 seconds shows as 25:00:00 and 3725 seconds as
            // 01:02:05.
            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            TimeToUnLock.text = lastTime;
            if (lastTime == "00:00:00")
            {
                CanClick = false;
                QuestEnd();
                OnClickClose();
            }
        }
       
    }
    /// <summary>
    /// Resets quest slot 1. Status and level id go back to the string "0" rather than null, so a
    /// later show takes the in-progress branch.
    /// </summary>
    private void QuestEnd()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_1 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_1 = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_1 = "0";
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_1 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_1 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_1 = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LevelId_1 = "0";
    }
    /// <summary>
    /// Every exit path ends here: the event registration is dropped and forgo is returned to the
    /// alert manager.
    /// </summary>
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
