/*
 * Five-of-a-kind celebration alert. Start dims the backdrop and plays the sound when effects are
 * on. F_StartPlay runs a frame animation whose callback counts frames until m_AllMaxPic runs of
 * m_PlayMaxPic frames are done, then closes. Closing stops the sound and, when the top
 * five-of-a-kind flag is set, clears it, hides Main and waits m_DelayTimeTop seconds in Update
 * before reporting forgo; otherwise it reports forgo at once.
 */
using UnityEngine;

public class FiveInARow_pre : ViewBase , AlertHandler
{
    public GameObject Main;
    public AudioClip FiveSoundEff;

    AnimHandle m_AddAnim = new AnimHandle();
    private int m_PlayMaxPic = 19;
    private int m_AllMaxPic = 1;
    private int m_countMax;
    private bool m_IsStartPlay;
    /// <summary>
    /// Null when effects are off, hence the null check before stopping the sound.
    /// </summary>
    private AudioSource m_EffSource;

    private bool m_startAnim;
    private float m_startAnimTime = 0.5f;
    private float m_startAnimTimeGo = 0f; 

    private bool m_IfDelayTop;
    private float m_DelayGoTop;
    private float m_DelayTimeTop = 0.1f;

    public void F_ShowAlert(string Parameter)
    {        
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
    }

    public void F_ClosedAlert()
    {
        
    }

    private void OnClickClose()
    {
        if (m_EffSource != null)
        {
            m_EffSource.Stop();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFiveOfAKind)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFiveOfAKind = false;
            Main.SetActive(false);

            // The close is deferred to Update for 0.1 seconds after Main is hidden and the
            // backdrop cleared.
            m_IfDelayTop = true;
            m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
        }
        else
        {
            OnClickClose2();
        }
    }

    private void OnClickClose2()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);        
    }


    void Start()
    {
        safeUseDB();
        
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);


        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
        {
            m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(FiveSoundEff, false);
        }

        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace)
        {
        }

    }

    void Update()
    {

        if (m_startAnim)
        {
            m_startAnimTimeGo += Time.deltaTime;
            if (m_startAnimTimeGo >= m_startAnimTime)
            {
                m_startAnim = false;
            }
        }

        if (m_IsStartPlay)
        {
            m_AddAnim.F_Update();
        }

        if (m_IfDelayTop)
        {
            m_DelayGoTop += Time.deltaTime;
            if (m_DelayGoTop > m_DelayTimeTop)
            {
                m_IfDelayTop = false;
                OnClickClose2();
            }
        }

    }

    private void StopPlay()
    {
        m_IsStartPlay = false;
        m_countMax = 0;
        m_AddAnim.F_StopPlayAnim();
        OnClickClose();
    }

    public void F_StartPlay()
    {
        // Calls made while an animation is playing are ignored, so they do not restart it.
        if (m_AddAnim.IsPlayingAnim == false)
        {
            m_AddAnim.F_StartPlayAnim(true, true, gameObject, "PlayingCallBack");
            m_IsStartPlay = true;
        }
    }

    private void PlayingCallBack()
    {
        // With 19 and 1: when the index reaches 19 it resets to 0, the run count rises to 1, and
        // since 1 >= 1 the animation stops and closes.
        if (m_AddAnim.AnimPlayIndex >= m_PlayMaxPic)
        {
            m_AddAnim.AnimPlayIndex = 0;
            m_countMax++;
            if (m_countMax >= m_AllMaxPic)
            {
                StopPlay();
            }
        }
    }
}
