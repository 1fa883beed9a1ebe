/*
 * Plays a one-off intro animation chosen by index and then closes itself with the OK result. Start
 * reads the index from V_MiniGameNameEffOnce, spawns the matching prefab under this view, starts a
 * sound and arms a timer. Update advances the timer until the matching duration in StartEffTime
 * has passed. A tap on EndEffBox ends the timer early, and Esc or F_ClosedAlert closes at once.
 */
using UnityEngine;

public class MiniGameStart_pre : ViewBase, AlertHandler, EventHandler
{
    //各个不同页面
    public GameObject[] StartEffList;
    public float[] StartEffTime;
    public BoxCollider EndEffBox;
    public AudioClip SoundEff;
    private GameObject EffObj;
    //是否已经弹出
    private bool m_IfStartEff;
    private float m_StartEffGo;
    private float m_StartEffAll = 4;

    private AudioClip m_Audio;
    private AudioSource m_Source;

    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        // An empty index, or a null slot in StartEffList, skips the animation and closes straight
        // away; the index must be a valid position in both StartEffList and StartEffTime.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniGameNameEffOnce != string.Empty)
        {
            int tmpInt = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniGameNameEffOnce);

            if (StartEffList[tmpInt] != null)
            {
                initSoundEff();
                EffObj = Instantiate(StartEffList[tmpInt]) as GameObject;
                EffObj.name = "EffObj";
                EffObj.transform.parent = transform;
                EffObj.transform.localScale = Vector3.one;
                EffObj.transform.localPosition = Vector3.zero;

                m_StartEffAll = StartEffTime[tmpInt];
                m_IfStartEff = true;
                EndEffBox.enabled = true;
                PlayDiamondStartEff();
            }
            else OnClickClose();
        }
        else OnClickClose();
    }
    /// <summary>
    /// 点击
    /// </summary>
    void OnClickEnd()
    {
        // Jumping to the full duration makes Update close on its next frame, because any positive
        // deltaTime then pushes the elapsed time past it.
        m_StartEffGo = m_StartEffAll;
        EndEffBox.enabled = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (m_IfStartEff)
        {
            m_StartEffGo += Time.deltaTime;

            if (m_StartEffGo > m_StartEffAll)
            {
                // Clearing m_IfStartEff stops Update from repeating the close on later frames.
                m_StartEffGo = 0;
                m_IfStartEff = false;
                EndEffBox.enabled = false;
                Destroy(EffObj);
                OnClickClose();
            }
        }
    }
    //重複關閉窗口
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EM_GAMEEVENT.EscCloseAlert == EventId)
        {
            OnClickClose();
        }
    }

    #region 點擊關閉按鈕
    //點擊關閉按鈕
    void OnClickClose()
    {
        StopDiamondStartEff();
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty);
    }

    public void F_ShowAlert(string Parameter)
    {

    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
    #endregion
    private void initSoundEff()
    {
        string gameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(gameName, "ChangeBgOnceSoundMini") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(gameName, "ChangeBgOnceSoundMini");
        }
        else m_Audio = null;
    }
    /// <summary>
    /// Prefers the pack clip ChangeBgOnceSoundMini, replaying the existing source if there is one,
    /// and otherwise falls back to the Inspector clip SoundEff; nothing plays when effects are off.
    /// </summary>
    void PlayDiamondStartEff()
    {
        if (m_Audio != null)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                if (m_Source == null) m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
                else m_Source.Play();
            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);
            }
        }
    }
    void StopDiamondStartEff()
    {
        // Stops the source only when the pack clip was found; a SoundEff fallback is left to
        // finish.
        if (m_Audio != null)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                if (m_Source.isPlaying) m_Source.Stop();
            }
        }
    }
}
