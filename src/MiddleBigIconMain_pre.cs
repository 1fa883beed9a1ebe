/*
 * Shows a big symbol over the reels that cycles through the level's MiddleBigIcon pictures while a
 * roll sound plays, then settles on this spin's middle-cell symbol and tells the father object
 * through SendMessage. Init starts the roll, and Update drives it by frame time. StartEff runs a
 * separate timed effect phase that reports to the same father, so Init must run before StartEff.
 */
using UnityEngine;

/// <summary>
/// The big symbol over the middle of the reels. While the reels spin it flicks through the level's
/// MiddleBigIcon pictures for RollTime and lands on the symbol of the middle cell; SlotsRewardMgr
/// (EndMiddleBigIcon) then lets the reels stop. When the level plays an effect for it, StartEff
/// plays that and reports EndMiddleBigIconEff.
/// </summary>
public class MiddleBigIconMain_pre : ViewBase
{
    public UISprite BigIconSpr;
    public GameObject BigIconEff;
    public float RollTime = 1.5f;
    public float EffTime = 2.0f;

    private GameObject m_Father;
    /// <summary>
    /// The level's picture names from V_MiddleBigIcon, split on commas; with a single name the roll
    /// shows that one picture the whole time.
    /// </summary>
    private string[] m_IconNames;
    private int m_IconIndex = 0;

    private bool m_IfRoll = false;
    private float m_RollTimeGo = 0;
    private float m_ChangeTimeGo = 0;
    /// <summary>
    /// Seconds between picture changes. With RollTime 1.5 this gives at most 18 changes (1.5 / 0.08
    /// = 18.75), because the timer restarts at zero after each change and can change the picture at
    /// most once per frame.
    /// </summary>
    private float m_ChangeTime = 0.08f;

    private bool m_IfEff = false;
    private float m_EffTimeGo = 0;

    private AudioClip m_RollAudio;
    private AudioSource m_RollSource;
    private AudioClip m_EffAudio;

    public void Init(GameObject father)
    {
        safeUseDB();
        m_Father = father;
        m_IconNames = m_ControlMgr.m_DBMgr.m_slotsDB.V_MiddleBigIcon.Split(',');
        m_IconIndex = 0;
        if (BigIconEff != null)
        {
            BigIconEff.SetActive(false);
        }
        // The first entry is shown at once, before any frame has passed.
        ShowIcon(m_IconNames[m_IconIndex]);
        initSoundEff();
        // The roll sound plays only when effects are on in the settings and the level's pack has
        // the clip. It is started with true, where the effect sound passes false, and RollEnd
        // stops it.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_RollAudio != null)
        {
            m_RollSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RollAudio, true);
        }
        m_RollTimeGo = 0;
        m_ChangeTimeGo = 0;
        m_IfRoll = true;
    }

    public void StartEff()
    {
        if (BigIconEff != null)
        {
            BigIconEff.SetActive(true);
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_EffAudio != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_EffAudio, false);
        }
        m_EffTimeGo = 0;
        m_IfEff = true;
    }

    void Update()
    {
        if (m_IfRoll)
        {
            m_RollTimeGo += Time.deltaTime;
            m_ChangeTimeGo += Time.deltaTime;
            if (m_ChangeTimeGo >= m_ChangeTime)
            {
                m_ChangeTimeGo = 0;
                // The modulo wraps back to the first picture after the last one.
                m_IconIndex = (m_IconIndex + 1) % m_IconNames.Length;
                ShowIcon(m_IconNames[m_IconIndex]);
            }
            if (m_RollTimeGo >= RollTime)
            {
                m_IfRoll = false;
                RollEnd();
            }
        }
        // This phase is checked apart from the roll, so it runs only after StartEff has set
        // m_IfEff.
        if (m_IfEff)
        {
            m_EffTimeGo += Time.deltaTime;
            if (m_EffTimeGo >= EffTime)
            {
                m_IfEff = false;
                if (BigIconEff != null)
                {
                    BigIconEff.SetActive(false);
                }
                m_Father.SendMessage("EndMiddleBigIconEff");
            }
        }
    }

    private void RollEnd()
    {
        if (m_RollSource != null && m_RollSource.isPlaying)
        {
            m_RollSource.Stop();
        }
        // The rolling picture is replaced by the spin's real middle symbol before the father lets
        // the reels stop.
        ShowIcon(GetMiddleIcon());
        m_Father.SendMessage("EndMiddleBigIcon");
    }

    /// <summary>
    /// The symbol of this spin's middle cell: the middle place of the middle reel.
    /// </summary>
    private string GetMiddleIcon()
    {
        SlotsMachineDB slotsDB = m_ControlMgr.m_DBMgr.m_slotsDB;
        // Example: with 5 reels of 3 places each and reel offsets 0, 3, 6, row is 2 and the index
        // is 6 + 3/2 = 7. With 4 reels, integer division gives row 2, the third reel.
        int row = slotsDB.V_RowCount / 2;
        int index = slotsDB.V_AddIconEachRow[row] + slotsDB.V_IconEachRow[row] / 2;
        return slotsDB.F_GetIconByIndex(index);
    }

    private void ShowIcon(string IconName)
    {
        if (BigIconSpr != null)
        {
            BigIconSpr.spriteName = IconName;
            BigIconSpr.MakePixelPerfect();
        }
    }

    private void initSoundEff()
    {
        string misName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_RollAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "MiddleBigIconRoll");
        m_EffAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "MiddleBigIconEff");
    }
}
