/*
 * Shows a battle quest alert whose image is a resource file named by the MD5 hash of the quest's
 * resource string. The file is checked on open and once more half a second later; if it is still
 * missing, the alert closes. Once shown, Update formats the stored seconds left each frame and, at
 * zero, clears the quest fields and closes; the team buttons record a choice and close.
 */
using UnityEngine;
using System;

public class QuestAlert1_Battle_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject Main;

    public UISprite ProgressUI;

    private TimeSpan ts;

    private float progressNow;

    private float speed;

    private bool CanClick = false;

    private string m_BackImg = string.Empty;

    private string lastTime = "00:00:00";

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        m_BackImg = "quest/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_Battle);
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            InitQusetData();
            Texture2D _HelpUI = null;

            _HelpUI = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ProgressUI, _HelpUI);
            Main.SetActive(true);
        }
        else
        {
            // Only one retry: CheckLate closes the alert instead of waiting again.
            Invoke("CheckLate", 0.5f);
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {

    }

    private void CheckLate()
    {
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            InitQusetData();
            Texture2D _HelpUI = null;

            _HelpUI = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ProgressUI, _HelpUI);
            Main.SetActive(true);
        }
        else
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
        // The stored seconds are read fresh every frame; nothing in this class counts them down.
        ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_Battle.ToString()));
    }

    void Update()
    {
        
        if(CanClick)
        {
            InitTime();
            // Hours come from TotalHours, so they can pass 24: 90061 seconds gives "25:01:01".
            lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            if (lastTime == "00:00:00")
            {
                // Cleared first so QuestEnd and the close run only once.
                CanClick = false;
                QuestEnd();
                OnClickClose();
            }
        }
    }

    private void QuestEnd()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_ID_Battle = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Resource_Battle = string.Empty;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_LeftTime_Battle = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Status_Battle = null;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Team_Battle = null;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamA_Battle = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_TeamB_Battle = 0;
        m_ControlMgr.m_DBMgr.m_LvDB.QuestInfo_Bonus_Battle = 0;
    }


    private void OnClickClose()
    {
        // Unregisters before returning forgo; OnDestroy unregisters as well, for destruction that
        // skips this path.
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    private void OnClickTeamA()
    {
        // Team A is sent as "0" and team B as "1", and each choice closes the alert.
        m_ControlMgr.m_DBMgr.m_LvDB.F_ChooseVsTeamBattle("0");
        OnClickClose();
    }

    private void OnClickTeamB()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.F_ChooseVsTeamBattle("1");
        OnClickClose();
    }

    private void OnDestroy()
    {
        // 取消事件注册
        UnregisterObjEvent(this);
    }
}
