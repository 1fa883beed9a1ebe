/*
 * Shows a three-stage collect animation whose sprites all use the slots database's drop name.
 * Collecting plays the close sound when effects are on, swaps Second for Third and closes three
 * seconds later with the forgo result. Esc closes at once, but only after F_ShowAlert has
 * registered for it.
 */
using System;

public class AddCollectMis_pre : ViewBase, AlertHandler, EventHandler
{
    public UISprite MySprite1;
    public UISprite MySprite2;
    public UISprite MySprite3;

    public UnityEngine.GameObject First;
    public UnityEngine.GameObject Second;
    public UnityEngine.GameObject Third;

    public UnityEngine.AudioClip CloseSound;

    private float m_DelayBonusEndTime = 3f;
    private bool m_EndDeLayBonus;
    private float m_DelayBonusEndGo = 0;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
    }

    public void F_ClosedAlert()
    {

    }


    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
        return;
    }

    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    // Use this for initialization
    private void Start()
    {
        MySprite1.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DropName;
        MySprite2.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DropName;
        MySprite3.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DropName;
    }

    private void Update()
    {
        // The timer grows by frame time until it passes 3 seconds, then resets and closes; at 60
        // fps that is the 181st frame.
        if (m_EndDeLayBonus)
        {
            m_DelayBonusEndGo += UnityEngine.Time.deltaTime;
            if (m_DelayBonusEndGo > m_DelayBonusEndTime)
            {
                m_EndDeLayBonus = false;
                m_DelayBonusEndGo = 0;
                this.OnClickClose();
            }
        }
    }

    private void OnClickCollect()
    {
        // A V_Effect of 0 mutes the close sound.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound, false);
        }
        m_EndDeLayBonus = true;
        Second.SetActive(false);
        Third.SetActive(true);
    }

    private void OnStartCollect()
    {
        First.SetActive(false);

    }
}
