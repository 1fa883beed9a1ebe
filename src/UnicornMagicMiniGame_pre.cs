/*
 * A unicorn-picking mini game driven by the current mission's UnicornMagicMiniGame string array.
 * Entry 1 holds '|'-separated groups of comma-separated pick values. Entry 4 holds the multiplier
 * titles, and entry 3 the multiplier that is paid. Each click reveals the next value of the
 * current group, whichever unicorn is clicked; "0" shows an arrow, and two arrows reset the board
 * into the next group. A non-zero value already seen in the group ends the game: the bonus shows
 * after 1.5 s, and the close pays entry 3 times the bet and sends CanSpin.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;

public class UnicornMagicMiniGame_pre : ViewBase, AlertHandler
{
    private MissionDB.MissionInfo m_myMission;

    public GameObject BonusFei;
    public Animator CollectAnim;
    public GameObject CollectEff1;
    public GameObject CollectEff2;
    public GameObject CollectEff3;
    public UILabel Win;
    public UILabel Mult;
    public UILabel Bet;
    public GameObject[] BonusFeiEff;
    public GameObject[] jiantou;
    public GameObject[] jihuo;
    public GameObject[] Unicorn;
    public UILabel[] MultTitle;
    public UILabel[] MultTitle2;

    /// <summary>
    /// Non-zero values revealed in the current group; a repeat ends the game. ResetUnicorn clears
    /// it.
    /// </summary>
    List<string> HasOpen = new List<string>();

    /// <summary>
    /// One string per group; group indexes it and UnicornNum indexes the comma-split values inside
    /// it.
    /// </summary>
    private string[] CheckOpenDate;
    /// <summary>
    /// Starts at 0 and only rises in ResetUnicorn, which also lights jihuo[group].
    /// </summary>
    private int group;
    private int UnicornNum;
    /// <summary>
    /// Count of "0" picks in the current group; reaching 2 moves on to the next group.
    /// </summary>
    private int LevelUp;
    /// <summary>
    /// Not reset between groups, so the jiantou arrows add up over the whole game.
    /// </summary>
    private int HasOpenJiantou;
    /// <summary>
    /// Set on every click and cleared only when play may continue, which blocks double clicks and
    /// all clicks after the game ends.
    /// </summary>
    private bool lockUnicorn;

    private AudioSource m_Source;
    private AudioClip m_MiniGameBGM = null;
    private AudioClip m_AudioMiniGameLevelUp = null;
    private AudioClip m_AudioMiniGameBouns = null;
    private AudioClip m_AudioMiniGameClick = null;

    public void F_ShowAlert(string Parameter)
    {
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        // Entry 1 is split once here; each lookup below splits the current group again.
        CheckOpenDate = m_myMission.UnicornMagicMiniGame[1].Split('|');
        Bet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n0");
        initSoundEff();
        PlayDiamondStartEff();
        // Each multiplier fills both title labels at the same position, for example "3" becomes
        // "x3".
        string[] MultNum = m_myMission.UnicornMagicMiniGame[4].Split(',');
        for (int i = 0; i < MultNum.Length; i++)
        {
            MultTitle[i].text = "x" + MultNum[i];
            MultTitle2[i].text = "x" + MultNum[i];
        }
    }
    void ResetUnicorn()
    {
        for (int i = 0; i < Unicorn.Length; i++)
        {
            Unicorn[i].transform.Find("Sprite").GetComponent<UISprite>().spriteName = "白马1";
            Unicorn[i].transform.Find("dianji").gameObject.SetActive(false);
            Unicorn[i].transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
            Unicorn[i].transform.Find("jiantou").gameObject.SetActive(false);
            Unicorn[i].GetComponent<BoxCollider>().enabled = true;
        }
        foreach (GameObject isji in jihuo)
        {
            isji.SetActive(false);
        }
        LevelUp = 0;
        UnicornNum = 0;
        HasOpen.Clear();
        // Advances before lighting, so the first level-up lights jihuo[1].
        group++;
        jihuo[group].SetActive(true);
        lockUnicorn = false;
    }
    void InfoUnicorn(int index)
    {
        if (lockUnicorn)
        {
            return;
        }
        // The click sound plays regardless of the effect setting, unlike the background music.
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameClick, false);
        lockUnicorn = true;
        Unicorn[index].transform.Find("Sprite").GetComponent<UISprite>().spriteName = "白马2";
        Unicorn[index].transform.Find("dianji").gameObject.SetActive(true);
        // The value depends on the sequence position UnicornNum; index only chooses where it is
        // shown.
        if (CheckOpenDate[group].Split(',')[UnicornNum] != "0")
        {
            Unicorn[index].transform.Find("Label").GetComponent<UILabel>().text = CheckOpenDate[group].Split(',')[UnicornNum] + "X";
        }
        else
        {
            //升级
            Unicorn[index].transform.Find("jiantou").gameObject.SetActive(true);
            jiantou[HasOpenJiantou].SetActive(true);
            HasOpenJiantou++;
            LevelUp++;
        }
        Unicorn[index].GetComponent<BoxCollider>().enabled = false;
        CheckNextGroup();
    }

    void CheckNextGroup()
    {
        // The return skips the UnicornNum step; lockUnicorn stays true until ResetUnicorn runs 1 s
        // later.
        if (LevelUp == 2)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameLevelUp, false);
            Invoke("LevelUpNextGroup", 1f);
            return;
        }
        // Example group "5,0,10,5": "5" is added, "0" is skipped, "10" is added, and the second
        // "5" is found and ends the game.
        if (!HasOpen.Contains(CheckOpenDate[group].Split(',')[UnicornNum]))
        {
            if (CheckOpenDate[group].Split(',')[UnicornNum] != "0")
            {
                HasOpen.Add(CheckOpenDate[group].Split(',')[UnicornNum]);
            }
            // "0" is never added to HasOpen, so a lone arrow never ends the game.
            UnicornNum++;
            lockUnicorn = false;
        }
        else
        {
            // lockUnicorn stays true here, so no more clicks are taken.
            Invoke("Bonus", 1.5f);
        }
    }

    void LevelUpNextGroup()
    {
        ResetUnicorn();
    }
    private void Bonus()
    {
        BonusFeiEff[group].SetActive(true);
        BonusFei.SetActive(true);
        Invoke("SetBonusText", 1.5f);
    }

    private void SetBonusText()
    {
        StopDiamondStartEff();
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameBouns, false);
        // The paid multiplier is entry 3, not anything revealed on the board.
        Mult.text = m_myMission.UnicornMagicMiniGame[3];
        // For example, entry 3 of "20" with a bet of 5,000 shows 100,000, using the culture's
        // group separator.
        Win.text = (long.Parse(m_myMission.UnicornMagicMiniGame[3]) * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost).ToString("n0");
        CollectEff1.SetActive(true);
        CollectEff2.SetActive(true);
        CollectEff3.SetActive(true);
        CollectAnim.enabled = true;
    }

    public void OnClickClose()
    {
        // Pays the same amount that SetBonusText showed, then clears the mission's mini game data.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, (long.Parse(m_myMission.UnicornMagicMiniGame[3]) * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost).ToString(), "true");
        m_myMission.UnicornMagicMiniGame = null;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    void initSoundEff()
    {
        // 初始化音效
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameLevelUp") != null)
        {
            m_AudioMiniGameLevelUp = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameLevelUp");
        }
        else
        {
            m_AudioMiniGameLevelUp = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameBouns") != null)
        {
            m_AudioMiniGameBouns = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameBouns");
        }
        else
        {
            m_AudioMiniGameBouns = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameClick") != null)
        {
            m_AudioMiniGameClick = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameClick");
        }
        else
        {
            m_AudioMiniGameClick = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "MiniGameBGM") != null)
        {
            m_MiniGameBGM = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "MiniGameBGM");
        }
        else
        {
            m_MiniGameBGM = null;
        }
    }
    void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Only here is m_Source assigned, so it stays null when effects are off.
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MiniGameBGM, true);
        }
    }
    void StopDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Guarded by the same effect check that decides whether m_Source was set.
            if (m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
    }
    /// <summary>
    /// The fourteen handlers map buttons onto Unicorn indices 0 to 13.
    /// </summary>
    private void OnClickUnicorn1()
    {
        InfoUnicorn(0);
    }
    private void OnClickUnicorn2()
    {
        InfoUnicorn(1);
    }
    private void OnClickUnicorn3()
    {
        InfoUnicorn(2);
    }
    private void OnClickUnicorn4()
    {
        InfoUnicorn(3);
    }
    private void OnClickUnicorn5()
    {
        InfoUnicorn(4);
    }
    private void OnClickUnicorn6()
    {
        InfoUnicorn(5);
    }
    private void OnClickUnicorn7()
    {
        InfoUnicorn(6);
    }
    private void OnClickUnicorn8()
    {
        InfoUnicorn(7);
    }
    private void OnClickUnicorn9()
    {
        InfoUnicorn(8);
    }
    private void OnClickUnicorn10()
    {
        InfoUnicorn(9);
    }
    private void OnClickUnicorn11()
    {
        InfoUnicorn(10);
    }
    private void OnClickUnicorn12()
    {
        InfoUnicorn(11);
    }
    private void OnClickUnicorn13()
    {
        InfoUnicorn(12);
    }
    private void OnClickUnicorn14()
    {
        InfoUnicorn(13);
    }

}
