/*
 * Runs a pick-and-match bonus round in which the player uncovers tiles whose faces come, in click
 * order, from the current mission's MedusaGameClick list. Awake loads the atlases and sounds and
 * starts the music. F_ShowAlert fills the prize labels and unlocks the tiles two seconds later.
 * ChangeIcon counts each of the four face values, and the third of any one starts a timed Invoke
 * chain (BeforeMiniGameBonus, MiniGameBonus, MiniGameBonusEnd) whose prize Update then counts up
 * on the label. OnClickClose pays out MedusaGameBouns, clears the mission's bonus data and lets
 * the reels spin again.
 */
using UnityEngine;

//消消乐的MiniGame
public class MedusaRespinGameBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject MiniGame;
    public GameObject MiniGameWin;

    public UILabel MiniGameWinLable;
    public UILabel[] AllBonusLable;

    public GameObject[] MiniGameWinBigEff;
    public GameObject MiniGameWinEff;

    public GameObject[] MiniGameButton;
    public GameObject[] MiniGameIcon;

    public UISprite WinTitleBG;
    public UISprite WinLableBG;

    public GameObject[] dianEff;

    private MissionDB.MissionInfo m_myMission;

    private SlotsWinLineMgr slotsWinLineMgr;
    private SlotsRewardMgr slotsRewardMgr;

    /// <summary>
    /// Matches found so far for faces "1" to "4". Each counter also picks the next dot in its own
    /// group of three in dianEff (0–2, 3–5, 6–8, 9–11), so the third match of a face lights the
    /// last dot of its group and ends the picking.
    /// </summary>
    int wimNum1;
    int wimNum2;
    int wimNum3;
    int wimNum4;

    /// <summary>
    /// Face value of the completed set, compared against the tiles' sprite names in
    /// BeforeMiniGameBonus; it starts as "0", the same sprite name F_ShowAlert gives every covered
    /// icon.
    /// </summary>
    string winNum = "0";

    /// <summary>
    /// Index of the last face read from MedusaGameClick. It starts at -1 because ChangeIcon and
    /// MiniGameBonus both increment before reading, so the first click reads entry 0 and the tiles
    /// revealed at the end read the entries after the last click.
    /// </summary>
    private int ClickNum = -1;

    /// <summary>
    /// Click handlers return at once while this is true. It starts true, UnLock clears it two
    /// seconds after F_ShowAlert, and BeforeMiniGameBonus sets it again for good once a set is
    /// complete.
    /// </summary>
    private bool LockButton = true;

    /// <summary>
    /// Target prize and the value shown so far; Update moves the second towards the first each
    /// frame.
    /// </summary>
    private float tmpWinNum;
    private float tmpWinNumGo;

    public AudioClip ClickAudio;
    private AudioClip MiniGameAudio;
    private AudioClip WinMiniGameAudio;
    private AudioSource m_Source;
    void Awake()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        //得到数据
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        slotsWinLineMgr = GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>();
        slotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
        InitRes();
        initSoundEff();
        // The opening music starts as soon as the view wakes, before F_ShowAlert shows the board.
        PlayMiniGameStartEff();
    }
    //初始化资源
    void InitRes()
    {
        // Every icon, every dot and both background sprites are moved onto the same named atlas.
        // dianEff is indexed by the icon loop, so it needs at least as many entries as
        // MiniGameIcon.
        string resName = "MedusaMiniGameBg";
        for (int i = 0; i < MiniGameIcon.Length; i++)
        {
            UISprite m_Sprite = MiniGameIcon[i].GetComponent<UISprite>();
            m_Sprite.atlas = InitWildAnimRes(resName, m_Sprite.atlas);

            UISprite m_DianSprite = dianEff[i].GetComponent<UISprite>();
            m_DianSprite.atlas = InitWildAnimRes(resName, m_DianSprite.atlas);
        }

        WinTitleBG.atlas = InitWildAnimRes(resName, WinTitleBG.atlas);
        WinLableBG.atlas = InitWildAnimRes(resName, WinLableBG.atlas);
    }

    //重复关闭窗口
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EM_GAMEEVENT.EscCloseAlert == EventId)
        {
        }
    }

    #region

    //显示提示框口
    public void F_ShowAlert(string Parameter)
    {
        MiniGame.SetActive(true);

        for (int i = 0; i < AllBonusLable.Length; i++)
        {
            // Each prize string is parsed as a long and shown with group separators, e.g.
            // "1500000" becomes 1,500,000 under an English culture; a missing or non-numeric entry
            // makes long.Parse throw.
            AllBonusLable[i].text = long.Parse(m_myMission.MedusaGameAllBouns[i]).ToString("n0");
        }
        for (int i = 0; i < MiniGameIcon.Length; i++)
        {
            // Sprite name "0" is the covered face for every tile until a click reveals it.
            MiniGameIcon[i].GetComponent<UISprite>().spriteName = 0.ToString();
        }
        // Clicks stay ignored for the first two seconds after the board appears.
        Invoke("UnLock", 2);
    }
    public void UnLock()
    {
        LockButton = false;
    }
    /// <summary>
    /// Locks the board and puts a win effect on each tile already showing the completed face, so
    /// the three matches are marked before the remaining tiles are revealed two seconds later. The
    /// loop is bounded by MiniGameButton but indexes MiniGameIcon, so both arrays must be the same
    /// length.
    /// </summary>
    void BeforeMiniGameBonus()
    {
        PlayWinMiniGameStartEff();
        LockButton = true;
        for (int i = 0; i < MiniGameButton.Length; i++)
        {
            if (MiniGameIcon[i].GetComponent<UISprite>().spriteName == winNum)
            { 
                GameObject tmpEff = (GameObject)Instantiate(MiniGameWinEff);
                tmpEff.transform.SetParent(MiniGameIcon[i].transform);
                tmpEff.transform.localPosition = Vector3.zero;
                tmpEff.transform.localScale = new Vector3(0.006451613f, 0.006451613f, 1);
            }
        }
        Invoke("MiniGameBonus", 2);
    }
    /// <summary>
    /// Reveals every tile the player did not pick, taking further faces from MedusaGameClick in
    /// button order, and tints them dark grey; MedusaGameClick therefore needs one entry per tile.
    /// </summary>
    void MiniGameBonus()
    {
        for (int i = 0; i < MiniGameButton.Length; i++)
        {
            if (MiniGameButton[i].activeSelf == true)
            {
                ClickNum += 1;
                MiniGameButton[i].SetActive(false);
                MiniGameIcon[i].SetActive(true);
                MiniGameIcon[i].GetComponent<UISprite>().spriteName = m_myMission.MedusaGameClick[ClickNum];
                MiniGameIcon[i].GetComponent<TweenAlpha>().Play(true);
                MiniGameIcon[i].GetComponent<UISprite>().color = new Color(0.3f, 0.3f, 0.3f);
            }
        }
        Invoke("MiniGameBonusEnd", 1.5f);
    }
    void MiniGameBonusEnd()
    {
        MiniGameWin.SetActive(true);
        // Setting the target starts Update's count-up; until now tmpWinNum is 0, so the label
        // shows 0.
        tmpWinNum = long.Parse(m_myMission.MedusaGameBouns);
    }
    /// <summary>
    /// Climbs by a fixed 1/4.5 of the prize per second, so any prize takes about 4.5 s, then snaps
    /// to the exact value once less than 100 remains. Example: a prize of 9000 grows by 2000 per
    /// second; after about 4.45 s the display passes 8900 and jumps to 9000.
    /// </summary>
    void Update()
    {
        if (tmpWinNum - tmpWinNumGo < 100)
        {
            tmpWinNumGo = tmpWinNum;
        }
        else
        {
            tmpWinNumGo += (tmpWinNum / 4.5f) * Time.deltaTime;
        }
        MiniGameWinLable.text = tmpWinNumGo.ToString("n0");
    }

    #endregion
    /// <summary>
    /// Each tile's button has its own handler, which passes its index 0–11 to ChangeIcon; the
    /// shared lock check keeps out clicks during the opening delay and after a set is complete.
    /// </summary>
    public void ClickMiniGameButton0()
    {
        if (LockButton) return;
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio);
        ChangeIcon(0);
    }
    public void ClickMiniGameButton1()
    {
        if (LockButton) return;
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio);
        ChangeIcon(1);
    }
    public void ClickMiniGameButton2()
    {
        if (LockButton) return;
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio);
        ChangeIcon(2);
    }
    public void ClickMiniGameButton3()
    {
        if (LockButton) return;
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio);
        ChangeIcon(3);
    }
    public void ClickMiniGameButton4()
    {
        if (LockButton) return;
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio);
        ChangeIcon(4);
    }
    public void ClickMiniGameButton5()
    {
        if (LockButton) return;
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio);
        ChangeIcon(5);
    }
    public void ClickMiniGameButton6()
    {
        if (LockButton) return;
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio);
        ChangeIcon(6);
    }
    public void ClickMiniGameButton7()
    {
        if (LockButton) return;
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio);
        ChangeIcon(7);
    }
    public void ClickMiniGameButton8()
    {
        if (LockButton) return;
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio);
        ChangeIcon(8);
    }
    public void ClickMiniGameButton9()
    {
        if (LockButton) return;
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio);
        ChangeIcon(9);
    }
    public void ClickMiniGameButton10()
    {
        if (LockButton) return;
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio);
        ChangeIcon(10);
    }
    public void ClickMiniGameButton11()
    {
        if (LockButton) return;
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio);
        ChangeIcon(11);
    }
    /// <summary>
    /// 改变图片
    /// </summary>
    public void ChangeIcon(int i)
    {
        ClickNum += 1;
        MiniGameButton[i].SetActive(false);
        MiniGameIcon[i].SetActive(true);
        MiniGameIcon[i].GetComponent<UISprite>().spriteName = m_myMission.MedusaGameClick[ClickNum];

        switch (m_myMission.MedusaGameClick[ClickNum])
        {
            case "1":
                // Example: the second "1" lights dianEff[1] and raises wimNum1 to 2; the third "1"
                // lights dianEff[2], reaches 3 and starts the end sequence.
                dianEff[wimNum1].SetActive(true);
                wimNum1 += 1;
                if (wimNum1 == 3)
                {
                    MiniGameWinBigEff[0].SetActive(true);
                    winNum = 1.ToString();

                    BeforeMiniGameBonus();
                }
                break;
            case "2":
                dianEff[wimNum2 + 3].SetActive(true);
                wimNum2 += 1;
                if (wimNum2 == 3)
                {
                    MiniGameWinBigEff[1].SetActive(true);
                    winNum = 2.ToString();

                    BeforeMiniGameBonus();
                }
                break;
            case "3":
                dianEff[wimNum3 + 6].SetActive(true);
                wimNum3 += 1;
                if (wimNum3 == 3)
                {
                    MiniGameWinBigEff[2].SetActive(true);
                    winNum = 3.ToString();

                    BeforeMiniGameBonus();
                }
                break;
            case "4":
                dianEff[wimNum4 + 9].SetActive(true);
                wimNum4 += 1;
                if (wimNum4 == 3)
                {
                    MiniGameWinBigEff[3].SetActive(true);
                    winNum = 4.ToString();

                    BeforeMiniGameBonus();
                }
                break;
        }
    }
    
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void OnClickClose()
    {
        StopDiamondStartEff();
        // The payout is sent before the mission fields are nulled, because it reads
        // MedusaGameBouns.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_myMission.MedusaGameBouns, true.ToString());
        m_myMission.MedusaGameAllBouns = null;
        m_myMission.MedusaGameClick = null;
        m_myMission.MedusaGameBouns = null;
        // The reels may spin again only when StartRewardTopCollectNum is zero. Otherwise the error
        // is logged and no spin event is sent. The spin's win was counted as the spin ended;
        // CanSpin counts the last win, so it is zeroed first.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0) m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
        else Debug.LogError("无法Spin：" + m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
    void OnClickGoto()
    {
        OnClickClose();
    }

    /// <summary>
    /// Reuses an atlas already registered under resName. Otherwise it builds one from the texture
    /// of that name in the current mission's resource pack, with modelAtlas as the template.
    /// Returns null when neither exists, and the callers assign that result as it is.
    /// </summary>
    UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        UIAtlas tmpUIAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (tmpUIAtlas == null)
        {
            string gameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D m_ResPack = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(gameName, resName);
            if (m_ResPack != null)
            {
                tmpUIAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(m_ResPack, resName, modelAtlas, string.Empty);
            }
        }
        return tmpUIAtlas;
    }
    private void initSoundEff()
    {
        string gameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Each clip is looked up in the mission's resource pack. ClickAudio keeps its Inspector
        // value when the pack has none, while the two music clips become null and are then not
        // played.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(gameName, "MiniGameBGM") != null)
        {
            MiniGameAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(gameName, "MiniGameBGM");
        }
        else MiniGameAudio = null;

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(gameName, "WinMiniGameBGM") != null)
        {
            WinMiniGameAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(gameName, "WinMiniGameBGM");
        }
        else WinMiniGameAudio = null;

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(gameName, "ClickAudio") != null)
        {
            ClickAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(gameName, "ClickAudio");
        }
    }
    void PlayMiniGameStartEff()
    {
        // Music plays only when the effects setting is non-zero, and whatever m_Source is playing
        // is stopped first so the start and win tracks don't overlap.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (MiniGameAudio != null)
            {
                StopDiamondStartEff();
                m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(MiniGameAudio, true);
            }
        }
    }
    void PlayWinMiniGameStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (WinMiniGameAudio != null)
            {
                StopDiamondStartEff();
                m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WinMiniGameAudio, false);
            }
        }
    }
    void StopDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_Source != null) { if (m_Source.isPlaying) { m_Source.Stop(); } }
        }
    }
}
