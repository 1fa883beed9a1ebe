/*
 * Shows a MegaWin quest alert whose background image is picked by the quest's stored resource
 * string, and closes it once the stored time left reaches zero. F_ShowAlert builds the image path.
 * If the file is not there yet, it tries once more through CheckLate half a second later, then
 * gives up. Setting CanClick starts the per-frame countdown in Update. At zero, QuestEnd clears
 * the stored MegaWin quest fields and OnClickClose answers the alert manager with forgo.
 */
using UnityEngine;
using System;

public class QuestAlert_MegaWin_pre : ViewBase , AlertHandler , EventHandler
{
    public GameObject Main;
    public UISprite ProgressUI;
    
    TimeSpan ts;
    float progressNow;
    float speed;
    private bool CanClick;

    /// <summary>
    /// Kept in a field so that CheckLate tests the same path F_ShowAlert built.
    /// </summary>
    private string m_BackImg = string.Empty;
    private string lastTime = "00:00:00";
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // The path is "quest/" followed by whatever CalculateMD5Hash returns for
        // QuestInfo_Resource_MegaWin.
        m_BackImg = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MegaWin);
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
            // Invoke finds CheckLate by its name as a string, so renaming that method stops the
            // retry without a compile error. Main stays hidden until the retry succeeds.
            Invoke("CheckLate",0.5f);          
        }
    }
    /// <summary>
    /// Second and last existence check. If the file is still missing, the alert closes with forgo
    /// and the quest data is left as it was.
    /// </summary>
    void CheckLate()
    {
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
        // The value is turned into a string and parsed back to seconds. For example, 3725 becomes
        // a TimeSpan of 1 h 2 min 5 s.
        ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_MegaWin.ToString()));
    }

    void Update()
    {
        if (CanClick)
        {
            // The time left is read again from the level DB every frame, so the countdown follows
            // changes made elsewhere to QuestInfo_LeftTime_MegaWin.
            InitTime();
            // Hours come from TotalHours, so spans past a day keep counting up. Example: 3725 s
            // gives "01:02:05" and 90000 s gives "25:00:00". A negative count such as -5 gives
            // "00:00:-5", which does not match the zero check.
            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2,'0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            
            if (lastTime == "00:00:00")
            {
                // Cleared before the close so that later frames cannot run QuestEnd a second time.
                CanClick = false;
                QuestEnd();
                OnClickClose();
            }
        }
    }

    void QuestEnd()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_MegaWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_MegaWin = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Target_MegaWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Finish_MegaWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_MegaWin = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_MegaWin = 0;
    }

    void OnClickClose()
    {
        // Unregisters before reporting the result. OnDestroy makes the same call for the case
        // where the object goes away without closing.
        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    void OnDestroy()
    {
        this.UnregisterObjEvent(this);
    }
}
