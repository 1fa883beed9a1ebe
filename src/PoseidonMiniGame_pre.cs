/*
 * Runs a pick-and-reveal bonus round from a packed string array on the current mission: level
 * thresholds, a prize list, a reveal order, the starting pick count and the totals to credit.
 * Tapping any of up to twelve tiles reveals the next prize in the reveal order, not a prize tied
 * to that tile, adds it to the running win and sets targets for four progress sliders that Update
 * animates. Half a second later SetLevelUp may grant extra picks and a new multiplier, then
 * SetTextLate refreshes the labels and unlocks taps. When picks run out the other tiles are
 * opened, a bonus animation plays, and closing credits the stored total and allows spinning again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PoseidonMiniGame_pre : ViewBase, EventHandler, AlertHandler
{
    /// <summary>
    /// Mission whose AllPoseidonMiniGame entries drive the round; OnClickClose clears them.
    /// </summary>
    private MissionDB.MissionInfo m_myMission;
    private SlotsWinLineMgr slotsWinLineMgr;
    private SlotsRewardMgr slotsRewardMgr;

    public UIAtlas PoseidonAtlas;
    public GameObject[] GameBgEff;

    public AudioClip ClickAudio;
    public GameObject BonusEff1;
    public GameObject BonusEff2;
    public GameObject BonusEff3;
    public Animator BonusAnim;
    public GameObject BonusObj;
    public UISlider[] sliderObj;
    public GameObject[] sliderEff;
    public GameObject[] sliderHei;
    public GameObject[] buttonKObj;
    public GameObject[] buttonGObj;
    public GameObject[] buttonC;
    public UILabel[] buttonL;
    public UILabel[] Levels;
    public UILabel[] Mults;
    public UILabel[] Picks;
    public GameObject[] LevelEffs;

    public UILabel Coins;
    public UILabel Pick;
    public UILabel Mult;
    public UILabel AllWin;

    /// <summary>
    /// Each level entry is "threshold-multiplier-extraPicks", for example "1000-2-1"; ChangeIcon
    /// and SetLevelUp read only the first three, lowest first.
    /// </summary>
    private string[] PoseidonMiniGameLevel;
    /// <summary>
    /// Prize amounts by tile position; picks reach them through the reveal order, and OpenAllAtEnd
    /// reads them by position.
    /// </summary>
    private List<string> PoseidonMiniGameGoldList;
    private string PoseidonMiniGamePicksNow;
    /// <summary>
    /// Indices into the gold list, read one per pick at position index.
    /// </summary>
    private List<string> PoseidonMiniGameGoldOrderList;
    private string PoseidonMiniGamePicksAll;
    private string PoseidonMiniGameMultAll;
    /// <summary>
    /// Taken as-is from the mission data and sent as the credited amount on close; it is not the
    /// WinNow × MultNow shown on screen.
    /// </summary>
    private string PoseidonMiniGameWinAll;

    /// <summary>
    /// One clone pair per tile: the G clone is shown until the tile is picked, the K clone
    /// afterwards, and OpenAllAtEnd uses K's state to tell picked tiles apart.
    /// </summary>
    private GameObject[] buttonK = new GameObject[12];
    private GameObject[] buttonG = new GameObject[12];
    private long WinNow = 0;
    private float MultNow = 1;
    private int PickNow = 1;
    /// <summary>
    /// Target fill for each slider; Update raises the slider toward it, and values at or below zero
    /// leave the slider still.
    /// </summary>
    private float NowSliderValue1;
    private float NowSliderValue2;
    private float NowSliderValue3;
    private float NowSliderValue4;
    /// <summary>
    /// Starts locked so taps are ignored until UnLock runs, three seconds after F_ShowAlert.
    /// </summary>
    private bool LockButton = true;

    /// <summary>
    /// Each level's picks and multiplier can be awarded once.
    /// </summary>
    private bool AddPick1 = true;
    private bool AddPick2 = true;
    private bool AddPick3 = true;


    private int buttonIndex;
    private int index = 0;

    private AudioSource m_Source;
    private AudioClip m_MiniGameBGM;
    private AudioClip m_AudioMiniGameLevelUp;
    private AudioClip m_AudioMiniGameBouns;

    private AudioClip m_AudioMiniGameClick;

    public void Awake()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        slotsWinLineMgr = GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>();
        slotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();

        // Awake needs at least seven entries here; int.Parse and long.Parse throw on non-numeric
        // fields.
        PoseidonMiniGameLevel = m_myMission.AllPoseidonMiniGame[0].Split(',');
        PoseidonMiniGameGoldList = new List<string>(m_myMission.AllPoseidonMiniGame[1].Split(','));
        PickNow = int.Parse(m_myMission.AllPoseidonMiniGame[2]);
        PoseidonMiniGameGoldOrderList = new List<string>(m_myMission.AllPoseidonMiniGame[3].Split(','));
        PoseidonMiniGamePicksAll = m_myMission.AllPoseidonMiniGame[4];
        PoseidonMiniGameMultAll = m_myMission.AllPoseidonMiniGame[5];
        PoseidonMiniGameWinAll = m_myMission.AllPoseidonMiniGame[6];
        Mult.text = "1";
        Coins.text = "0";
        AllWin.text = "0";
        Pick.text = PickNow.ToString();

        sliderObj[0].sliderValue = NowSliderValue1;
        sliderObj[1].sliderValue = NowSliderValue2;
        sliderObj[2].sliderValue = NowSliderValue3;

        // Levels, Mults and Picks must have at least as many labels as there are level entries.
        for (int i = 0; i < PoseidonMiniGameLevel.Length; i++)
        {
            Levels[i].text = ChangeKM(long.Parse(PoseidonMiniGameLevel[i].Split('-')[0]));
            Mults[i].text = PoseidonMiniGameLevel[i].Split('-')[1] + "X";
            // A third field of "0" grants no extra picks, so the label is left blank.
            if (PoseidonMiniGameLevel[i].Split('-')[2] == "0")
            {
                Picks[i].text = string.Empty;
            }
            else
            {
                Picks[i].text = "+" + PoseidonMiniGameLevel[i].Split('-')[2] + " PICKS";
            }
        }

        // buttonIndex stays 0 otherwise; it selects both the background effect and the tile
        // prefabs, so InitButton must run after this.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FabulousPeter")
        {
            buttonIndex = 1;
        }

        GameBgEff[buttonIndex].SetActive(true);

        InitButton();

        initSoundEff();
        PlayDiamondStartEff();

        string v = "PoseidonMiniGamePic";
        // Swaps the shared atlas texture for one from the mission's resource pack, so the same
        // atlas shows per-mission art.
        PoseidonAtlas.spriteMaterial.mainTexture = InitWildAnimRes(v);
    }

    private Texture2D InitWildAnimRes(string resName)
    {
        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        return m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, resName);
    }

    private void InitButton()
    {
        for (int i = 0; i < buttonC.Length; i++)
        {

            // Clones are parented next to the tile and placed at a fixed local offset of (5, 6,
            // 0).
            buttonG[i] = Instantiate(buttonGObj[buttonIndex]) as GameObject;
            buttonG[i].transform.SetParent(buttonC[i].transform.parent);
            buttonG[i].transform.localPosition = new Vector3(5, 6, 0);
            buttonG[i].transform.localScale = Vector3.one;
            buttonG[i].SetActive(true);

            buttonK[i] = Instantiate(buttonKObj[buttonIndex]) as GameObject;
            buttonK[i].transform.SetParent(buttonC[i].transform.parent);
            buttonK[i].transform.localPosition = new Vector3(5, 6, 0);
            buttonK[i].transform.localScale = Vector3.one;
            buttonK[i].SetActive(false);
        }
    }

    void Update()
    {


        // Each slider climbs 5 units of fill per second while below its target; the last frame can
        // overshoot the target by one step.
        if (NowSliderValue1 > 0)
        {
            if (sliderObj[0].sliderValue < NowSliderValue1)
            {
                sliderObj[0].sliderValue += Time.deltaTime * 5;
            }
        }
        if (NowSliderValue2 > 0)
        {
            if (sliderObj[1].sliderValue < NowSliderValue2)
            {
                sliderObj[1].sliderValue += Time.deltaTime * 5;
            }
        }
        if (NowSliderValue3 > 0)
        {
            if (sliderObj[2].sliderValue < NowSliderValue3)
            {
                sliderObj[2].sliderValue += Time.deltaTime * 5;
            }
        }
        if (NowSliderValue4 > 0)
        {
            if (sliderObj[3].sliderValue < NowSliderValue4)
            {
                sliderObj[3].sliderValue += Time.deltaTime * 5;
            }
        }
    }

    //---------------------------------------------------------------------
    //设置通知回调
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.EscCloseAlert:
            {
                
                break;
            }
        }
    }

    //Alert通知
    public void F_ShowAlert(string Parameter)
    {
        // Taps stay locked for three seconds after the alert opens; the backdrop is made fully
        // transparent.
        Invoke("UnLock", 3);
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
    }

    public void UnLock()
    {
        LockButton = false;
    }

    public void ClickMiniGameButton0()
    {
        // Every tile handler drops taps while locked, so a reveal, level-up or end of round blocks
        // further picks.
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(0);
    }

    public void ClickMiniGameButton1()
    {
        if (LockButton)
        {
            return;
        }

        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(1);
    }

    public void ClickMiniGameButton2()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(2);
    }
    public void ClickMiniGameButton3()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(3);
    }
    public void ClickMiniGameButton4()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(4);
    }
    public void ClickMiniGameButton5()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(5);
    }
    public void ClickMiniGameButton6()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(6);
    }
    public void ClickMiniGameButton7()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(7);
    }
    public void ClickMiniGameButton8()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(8);
    }
    public void ClickMiniGameButton9()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(9);
    }
    public void ClickMiniGameButton10()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(10);
    }
    public void ClickMiniGameButton11()
    {
        if (LockButton)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, false);
        ChangeIcon(11);
    }

    /// <summary>
    /// Locks input, spends a pick and shows on tile i the prize GoldList[GoldOrder[index]]; with an
    /// order of "2,0" the first pick reveals GoldList[2] whichever tile was tapped.
    /// </summary>
    public void ChangeIcon(int i)
    {
        LockButton = true;

        PickNow--;
        if (PickNow < 0)
        {
            PickNow = 0;
        }

        buttonK[i].SetActive(true);
        buttonC[i].SetActive(false);

        buttonL[i].text = "$" + long.Parse(PoseidonMiniGameGoldList[int.Parse(PoseidonMiniGameGoldOrderList[index])]).ToString("n0");
        buttonL[i].gameObject.SetActive(true);

        buttonG[i].SetActive(false);

        // Both prize reads use the same index, because index only moves later, in SetLevelUp.
        WinNow += long.Parse(PoseidonMiniGameGoldList[int.Parse(PoseidonMiniGameGoldOrderList[index])]);

        // The delayed call sees WinNow and the slider targets already updated below.
        Invoke("SetLevelUp", 0.5f);

        // With thresholds 1000, 3000, 6000 and WinNow 2000: slider 1 = 2, clamped to 1; slider 2 =
        // (2000-1000)/(3000-1000) = 0.5; slider 3 = (2000-3000)/3000, negative, so it does not
        // move.
        NowSliderValue1 = WinNow / float.Parse(PoseidonMiniGameLevel[0].Split('-')[0]);
        if (NowSliderValue1 > 1)
        {
            NowSliderValue1 = 1;
        }

        NowSliderValue2 = (WinNow - float.Parse(PoseidonMiniGameLevel[0].Split('-')[0])) / (float.Parse(PoseidonMiniGameLevel[1].Split('-')[0]) - float.Parse(PoseidonMiniGameLevel[0].Split('-')[0]));
        if (NowSliderValue2 > 1)
        {
            NowSliderValue2 = 1;
        }

        NowSliderValue3 = (WinNow - float.Parse(PoseidonMiniGameLevel[1].Split('-')[0])) / (float.Parse(PoseidonMiniGameLevel[2].Split('-')[0]) - float.Parse(PoseidonMiniGameLevel[1].Split('-')[0]));
        if (NowSliderValue3 > 1)
        {
            NowSliderValue3 = 1;
        }

        // Slider 4 measures the win past the third threshold against that threshold itself: with
        // 6000 it fills at 12000.
        NowSliderValue4 = (WinNow - float.Parse(PoseidonMiniGameLevel[2].Split('-')[0])) / float.Parse(PoseidonMiniGameLevel[2].Split('-')[0]);
        if (NowSliderValue4 > 1)
        {
            NowSliderValue4 = 1;
        }

        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameClick, false);
    }

    /// <summary>
    /// Awards at most one level per call, checking the lowest first; a pick that crosses two
    /// thresholds gets the second on the next pick. A level-up keeps input locked and delays
    /// SetTextLate by 1.5 s for its effect, while the else path refreshes labels and unlocks at
    /// once.
    /// </summary>
    private void SetLevelUp()
    {

        if (WinNow >= long.Parse(PoseidonMiniGameLevel[0].Split('-')[0]) && AddPick1)
        {
            AddPick1 = false;
            PickNow += int.Parse(PoseidonMiniGameLevel[0].Split('-')[2]);
            MultNow = float.Parse(PoseidonMiniGameLevel[0].Split('-')[1]);
            sliderEff[0].SetActive(true);
            sliderHei[0].SetActive(false);
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameLevelUp, false);
            Invoke("SetTextLate", 1.5f);
            LockButton = true;
        }
        else if (WinNow >= long.Parse(PoseidonMiniGameLevel[1].Split('-')[0]) && AddPick2)
        {
            AddPick2 = false;
            PickNow += int.Parse(PoseidonMiniGameLevel[1].Split('-')[2]);
            MultNow = float.Parse(PoseidonMiniGameLevel[1].Split('-')[1]);
            sliderEff[1].SetActive(true);
            sliderHei[1].SetActive(false);
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameLevelUp, false);
            Invoke("SetTextLate", 1.5f);
            LockButton = true;
        }
        else if (WinNow >= long.Parse(PoseidonMiniGameLevel[2].Split('-')[0]) && AddPick3)
        {
            AddPick3 = false;
            PickNow += int.Parse(PoseidonMiniGameLevel[2].Split('-')[2]);
            MultNow = float.Parse(PoseidonMiniGameLevel[2].Split('-')[1]);
            sliderEff[2].SetActive(true);
            sliderHei[2].SetActive(false);
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameLevelUp, false);
            Invoke("SetTextLate", 1.5f);
            LockButton = true;
        }
        else
        {
            SetTextLate();
        }

        // Checked after SetTextLate, so on the last pick the lock it just released is set again
        // before the tiles open.
        if (PickNow == 0)
        {
            LockButton = true;
            OpenAllAtEnd();
            Invoke("MiniGameBouns", 2f);
        }
        else
        {
            // Moves to the next prize in the reveal order. The end path does not move it, so index
            // counts picks used minus one. SetTextLate unlocks the taps, after a level-up's effect.
            index += 1;
        }

    }

    private void SetTextLate()
    {
        LockButton = false;
        Pick.text = PickNow.ToString();
        Mult.text = MultNow.ToString();
        Coins.text = "$" + WinNow.ToString("n0");
        // The multiplier applies to the whole win: WinNow 2500 at multiplier 2 shows $5,000.
        AllWin.text = "$" + (WinNow * MultNow).ToString("n0");
    }

    /// <summary>
    /// Disables every tile's collider and opens each unpicked tile at its own gold-list position.
    /// The loop runs to the gold-list count, so the tile arrays must hold at least that many
    /// entries.
    /// </summary>
    private void OpenAllAtEnd()
    {
        for (int i = 0; i < PoseidonMiniGameGoldList.Count; i++)
        {
            buttonC[i].GetComponent<BoxCollider>().enabled = false;

            if (!buttonK[i].activeSelf)
            {
                buttonL[i].text = "$" + long.Parse(PoseidonMiniGameGoldList[i]).ToString("n0");
                buttonL[i].gameObject.SetActive(true);
                buttonG[i].SetActive(false);
                buttonK[i].transform.parent.Find("Sprite").GetComponent<UISprite>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Integer division truncates: 1500 gives "1K", 2,500,000 gives "2M", and 999 gives "999".
    /// </summary>
    public string ChangeKM(long money)
    {
        string KM = string.Empty;
        if (money / 1000 >= 1)
        {
            if (money / 1000000 >= 1)
            {
                KM = "M";
            }
            else
            {
                KM = "K";
            }
        }
        else
        {
            KM = string.Empty;
        }

        if (KM == "K")
        {
            money /= 1000;
            return money + KM;
        }
        else if (KM == "M")
        {
            money /= 1000000;
            return money + KM;
        }
        else
        {
            return money.ToString("n0");
        }
    }

    /// <summary>
    /// Stops the background music, then plays the bonus sound and shows the bonus objects and
    /// animation.
    /// </summary>
    private void MiniGameBouns()
    {
        StopDiamondStartEff();
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameBouns, false);
        BonusObj.SetActive(true);
        BonusEff1.SetActive(true);
        BonusEff2.SetActive(true);
        BonusEff3.SetActive(true);
        BonusAnim.enabled = true;
    }

    /// <summary>
    /// Each clip is looked up in the mission's pack; a clip not found there stays null.
    /// </summary>
    private void initSoundEff()
    {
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

    private void PlayDiamondStartEff()
    {
        // Music plays only when the effect setting is non-zero, and StopDiamondStartEff checks the
        // same setting before touching m_Source.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MiniGameBGM, true);
        }
    }

    private void StopDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
    }

    public void OnClickClose()
    {
        // Credits the stored total from entry 6, passing "true".
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, PoseidonMiniGameWinAll, "true");

        // Spinning is allowed again only when no top-collect reward is pending. The spin's win was
        // counted as the spin ended; CanSpin counts the last win, so it is zeroed first.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin,null,null);
        }
        else
        {
            Debug.LogError("无法Spin：" + m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
        }

        // Clears the round data on the shared mission, then unregisters and closes the alert with
        // forgo.
        m_myMission.AllPoseidonMiniGame = null;
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
}
