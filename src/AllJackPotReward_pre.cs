/*
 * Shows a jackpot reward popup in one of two panels, chosen in Start. If a jackpot bonus type is
 * set and F_ShowAlert has stored a non-empty parameter by the time Start runs, it builds a 4×4
 * diamond pick grid and a column of jackpot value rows. Each pick reveals the next entry of the
 * mission's AllJackPotDia, and the first value picked three times ends the game and closes the
 * popup 4 seconds later. Otherwise it shows the collect panel, where the bonus label counts up and
 * F_ClosedAlert credits the coins in timed stages. Update drives all timed stages through paired
 * flag and timer fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 大奖奖励页面
/// </summary>
public class AllJackPotReward_pre : ViewBase, AlertHandler, EventHandler
{
    /// <summary>
    /// Number of diamonds in the pick grid. CreateAllJackpotDia lays them out four per row, and the
    /// end-of-game reveal reads this many entries of AllJackPotDia.
    /// </summary>
    private const int V_AlljackpotDiaCount = 16;

    public UISprite JackpotBonus;
    public GameObject AllJackPotReward1;
    public GameObject AllJackPotReward2;

    public GameObject AllJackpotValue;
    public GameObject AllJackpotValueFather;
    public GameObject AllJackpotDia;
    public GameObject AllJackpotDiaFather;

    /// <summary>
    /// Filled in creation order, so element i belongs to the diamond created with Index i, which
    /// OnClickDiamond relies on.
    /// </summary>
    private List<AllJackPotDiamond_pre> m_DiaScpList = new List<AllJackPotDiamond_pre>();
    /// <summary>
    /// Filled with value row Index 1 first, so element k holds the row created with Index k+1.
    /// </summary>
    private List<AllJackPotValue_pre> m_ValueScpList = new List<AllJackPotValue_pre>();
    /// <summary>
    /// Cleared once any value reaches three picks; after that, OnClickDiamond ignores clicks.
    /// </summary>
    private bool m_StartGame = true;

    /// <summary>
    /// Pick count per jackpot value, indexed by diamond value minus 1. InitAllJackpotValus adds one
    /// zero per value row.
    /// </summary>
    private List<int> m_JackpotValus = new List<int>();

    /// <summary>
    /// Number of picks made so far. The next pick reveals AllJackPotDia at this position, whichever
    /// diamond was clicked.
    /// </summary>
    private int m_AlljackpotAdd = 0;

    public GameObject AllObj;
    public BoxCollider bigBox;

    private int m_ThisRewardType;

    private MissionDB.MissionInfo m_myMission;

    public GameObject WinCollectGo;
    public UILabel WinBouns_Lab;
    public GameObject[] WinAni_RewardObj;
    public GameObject WinAni_RewardObj2;

    /// <summary>
    /// m_WinBouns is the final amount, and m_HalfWinBouns is the amount currently shown while the
    /// label counts up.
    /// </summary>
    private double m_WinBouns = 0;
    private double m_HalfWinBouns = 0;

    /// <summary>
    /// Count-up state: m_WaitGo counts elapsed seconds and NumSpeed is the count-up length in
    /// seconds.
    /// </summary>
    private bool m_WaitTime_f = false;
    private double m_WaitGo = 0;
    private double NumSpeed = 15;

    //数一会儿钱
    private bool m_IfDelay = false;
    /// <summary>
    /// Stage 1 is inverted: false means still waiting. After 1 second it enables the close collider
    /// and starts the count-up.
    /// </summary>
    private float m_DelayTime = 1.0f;
    private float m_DelayGo = 0.0f;

    /// <summary>
    /// Stage 2 starts on close. After 1 second it hides the panel and credits the coins.
    /// </summary>
    private bool m_IfDelay2 = false;
    private float m_DelayTime2 = 1.0f;
    private float m_DelayGo2 = 0.0f;

    /// <summary>
    /// Stage 3 closes the alert 3 seconds after the coins are credited.
    /// </summary>
    private bool m_IfDelay3 = false;
    private float m_DelayTime3 = 3;
    private float m_DelayGo3 = 0.0f;

    /// <summary>
    /// Stage 4 closes the alert 4 seconds after the diamond game ends.
    /// </summary>
    private bool m_IfDelay4 = false;
    private float m_DelayTime4 = 4.0f;
    private float m_DelayGo4 = 0.0f;

    private bool m_IfDelay5 = false;
    private float m_DelayTime5 = 3.0f;
    private float m_DelayGo5 = 0.0f;

    //声音
    public AudioClip[] WinSoundEff;
    private AudioSource m_EffSource;
    private AudioClip BGAudio;
    private AudioSource BGAudioSource;
    //声音
    private string m_EndDia = string.Empty;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        string curMissionName = m_myMission.name;
        //声音
        BGAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(curMissionName, "JackPotBG");
        // Both a bonus type and a stored alert parameter are needed for the diamond panel;
        // otherwise the collect panel is used.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType != string.Empty && m_EndDia != string.Empty)
        {
            AllJackPotReward2.SetActive(true);
            AllJackPotBonusInit();
            //声音
            if (BGAudio && BGAudioSource == null)
            {
                BGAudioSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BGAudio, true);
            }
            //声音            
        }
        else
        {
            AllJackPotReward1.SetActive(true);
            EndJackPot();
            //声音
            if (BGAudio && BGAudioSource == null)
            {
                // In the collect branch, the looping background clip is started and then stopped
                // at once, so only the win effect played by EndJackPot is heard.
                BGAudioSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BGAudio, true);
            }
            if (BGAudioSource != null)
            {
                BGAudioSource.Stop();
            }
            //声音
        }
        
    }

    public void F_ShowAlert(string Parameter)
    {
        // Also sends an event asking for auto spin to stop while the popup is up.
        m_EndDia = Parameter;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopAutoSpinOutSide, null);
    }
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    void OnClickClose()
    {
        // Disabling the collider blocks a second close while stage 2 runs.
        bigBox.enabled = false;
        m_IfDelay2 = true;
        //声音
        if (m_EffSource != null)
        {
            m_EffSource.Stop();
        }
        //声音
        if (m_WaitTime_f)
        {
            m_WaitTime_f = false;
            WinBouns_Lab.text = ((int)m_WinBouns).ToString("n0");
        }
        m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying = false;
    }

    /// <summary>
    /// Esc events are received but both branches do nothing, so Esc does not close this popup.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.EscCloseAlert:
                break;
            default:
                break;
        }
    }
    //大结算奖
    public void EndJackPot()
    {
        // Type "0" or empty takes the mission's own reward type and bonus, and "1" takes the
        // one-jackpot values. Any other type leaves both at their defaults of zero.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "0" || m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == string.Empty)
        {
            m_ThisRewardType = m_myMission.AllJackPotType;
            m_WinBouns = m_myMission.AllJackPotBonus;
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1")
        {
            m_ThisRewardType = m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotBonusType;
            m_WinBouns = m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotBonusValue;
        }

        // Panel type 2 always shows the third animation. Otherwise reward types 1–3 select
        // animations 0–2, and any other type shows none.
        if (m_myMission.AllJackPotPanelType == 2)
        {
            WinAni_RewardObj[2].SetActive(true);
        }
        else
        {
            switch (m_ThisRewardType)
            {
                case 1:
                    WinAni_RewardObj[0].SetActive(true);
                    break;
                case 2:
                    WinAni_RewardObj[1].SetActive(true);
                    break;
                case 3:
                    WinAni_RewardObj[2].SetActive(true);
                    break;
                default:
                    break;
            }
        }
        //声音
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
        {
            m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WinSoundEff[0], false);
        }
        //声音
    }

    void Update()
    {
        if (m_WaitTime_f)
        {
            // slipNum is the amount added per second. For example, a bonus of 30,000 over 15
            // seconds adds 2,000 per second.
            double slipNum = m_WinBouns / NumSpeed;
            m_WaitGo = m_WaitGo + Time.deltaTime;
            m_HalfWinBouns = m_HalfWinBouns + Time.deltaTime * slipNum;
            // Once the time is up, the shown value snaps to the exact bonus, so frame-time
            // rounding cannot leave it short.
            if (m_WaitGo > NumSpeed)
            {
                m_WaitTime_f = false;
                m_HalfWinBouns = m_WinBouns;
            }
            WinBouns_Lab.text = ((int)m_HalfWinBouns).ToString("n0");
        }
        // Runs in both panels, because this flag starts false in either case.
        if (!m_IfDelay)
        {
            m_DelayGo = m_DelayGo + Time.deltaTime;
            if (m_DelayGo > m_DelayTime)
            {
                m_IfDelay = true;
                bigBox.enabled = true;
                m_WaitTime_f = true;
                m_HalfWinBouns = 0;
                WinBouns_Lab.text = ((int)m_HalfWinBouns).ToString("n0");
                WinBouns_Lab.enabled = true;
            }
        }
        if (m_IfDelay2)
        {
            m_DelayGo2 = m_DelayGo2 + Time.deltaTime;
            if (m_DelayGo2 > m_DelayTime2)
            {
                m_IfDelay2 = false;
                m_IfDelay3 = true;

                AllObj.SetActive(false);
                // Coins are credited only for a positive bonus, sent as a whole number with a
                // "false" second parameter.
                if (m_WinBouns > 0)
                {
                    m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.0f);
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin2, ((long)m_WinBouns).ToString(), "false");
                }
            }
        }
        if (m_IfDelay3)
        {
            m_DelayGo3 = m_DelayGo3 + Time.deltaTime;
            if (m_DelayGo3 > m_DelayTime3)
            {
                m_IfDelay3 = false;
                // Resets the mission's jackpot type to 0 before returning forgo and announcing
                // OneJackPot "1".
                UnregisterObjEvent(this);
                m_myMission.AllJackPotType = 0;
                m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OneJackPot, "1");
            }
        }
        if (m_IfDelay4)
        {
            m_DelayGo4 = m_DelayGo4 + Time.deltaTime;
            if (m_DelayGo4 > m_DelayTime4)
            {
                m_IfDelay4 = false;

                UnregisterObjEvent(this);
                m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
            }
        }
        if (m_IfDelay5)
        {
            m_DelayGo5 = m_DelayGo5 + Time.deltaTime;
            if (m_DelayGo5 > m_DelayTime5)
            {
                m_IfDelay5 = false;

                UnregisterObjEvent(this);
                m_myMission.AllJackPotType = 0;
                m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
            }
        }
    }

    //AllReward界面
    private void AllJackPotBonusInit()
    {
        // Any bonus type other than "0" or "1" leaves the bonus at zero. The diamonds are built
        // before the value rows.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "0")
        {
            m_WinBouns = m_myMission.AllJackPotBonus;
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1")
        {
            m_WinBouns = m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotBonusValue;
        }

        InitAllJackpotDia();
        InitAllJackpotValus();

        string Key = "JackpotBonus";
        string curMissionName = m_myMission.name;
        
        Texture2D CleanretTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(curMissionName, Key);
        // The banner sprite is replaced only when the mission's resource pack has a "JackpotBonus"
        // texture.
        if (CleanretTexture != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(JackpotBonus, Key, CleanretTexture, "AllPngWH", "AllJackpot");
            JackpotBonus.MakePixelPerfect();
        }
    }
    void InitAllJackpotValus()
    {
        float PosX = 0;
        float PosY = 350f;
        float ScalX = 0;
        float ScalY = 0;

        // The row count comes from the mission's AllJackPot list for type "0" and is fixed at 3
        // for type "1"; otherwise no rows are built.
        int V_AlljackpotCount = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "0")
        {
            V_AlljackpotCount = m_myMission.AllJackPot.Count;
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1")
        {
            V_AlljackpotCount = 3;
        }
        


        // Index is 1-based. With any row count other than 3, 4 or 5, each row keeps position (0,
        // 350) and a zero scale.
        for (int i = 1; i <= V_AlljackpotCount; i++)
        {
            m_JackpotValus.Add(0);
            if (V_AlljackpotCount == 3)
            {
                PosX = 385;
                // PosY builds on the previous row. Starting from 350, the rows land at 150, −30
                // and −190, with scales 1.2, 1.0 and 0.8.
                PosY = (PosY - 200) + (i - 1) * 20;
                ScalX = (float)(1.4 - 0.2 * i);
                ScalY = (float)(1.4 - 0.2 * i);
            }
            else if (V_AlljackpotCount == 4)
            {
                // Rows alternate between x 300 and x 475 and step down 75 at a time: y is 150, 75,
                // 0, −75 and, with five rows, −150.
                PosX = 300 + ((i - 1) % 2) * 175;
                PosY = 225 - i * 75;
                ScalX = 0.8f;
                ScalY = 0.8f;
            }
            else if (V_AlljackpotCount == 5)
            {
                PosX = 300 + ((i - 1) % 2) * 175;
                PosY = 225 - i * 75;
                ScalX = 0.8f;
                ScalY = 0.8f;
            }

            CreateAllJackpotValue(i, PosX, PosY, ScalX, ScalY);
        }
    }
    void InitAllJackpotDia()
    {
        for (int i = 0; i < V_AlljackpotDiaCount; i++)
        {
            CreateAllJackpotDia(i);
        }
    }

    void CreateAllJackpotValue(int Index, float PosX, float PosY, float ScalX, float ScalY)
    {
        // Rows read V_JackPotOld from its end, so Index 1 shows the last entry. The list must hold
        // at least as many entries as there are rows.
        string Jackpotnum = m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotOld[m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotOld.Count - Index].ToString("n2");

        GameObject AlJackpotObj = GameObject.Instantiate(AllJackpotValue) as GameObject;
        AlJackpotObj.name = "DiaSon";
        AlJackpotObj.transform.parent = AllJackpotValueFather.transform;
        AlJackpotObj.transform.localPosition = new Vector3(PosX, PosY, -1);
        AlJackpotObj.transform.localScale = new Vector3(ScalX, ScalY, 1);
        AllJackPotValue_pre AlJackpotScp = AlJackpotObj.GetComponent<AllJackPotValue_pre>();

        if (AlJackpotScp != null)
        {
            AlJackpotScp.InitAllJackpotValue(this.gameObject, Index, Jackpotnum);
            m_ValueScpList.Add(AlJackpotScp);
        }
        else
        {
            Debug.LogError("没有找到CreateAllJackpotDia");
        }


    }
    void CreateAllJackpotDia(int Index)
    {
        // Column is Index mod 4 and row is Index div 4. For example, Index 6 is column 2, row 1,
        // which places it at (−134, 30).
        int PosX = Index % 4;
        int PosY = Index / 4;

        // AllJackPotDia must hold at least V_AlljackpotDiaCount entries.
        string cardnum = m_myMission.AllJackPotDia[Index].ToString();

        GameObject AllJackPotDiaObj = GameObject.Instantiate(AllJackpotDia) as GameObject;
        AllJackPotDiaObj.name = "DiaSon";
        AllJackPotDiaObj.transform.parent = AllJackpotDiaFather.transform;
        AllJackPotDiaObj.transform.localPosition = new Vector3(-400 + PosX * 133, 150 - PosY * 120, -1);
        AllJackPotDiaObj.transform.localScale = new Vector3(1, 1, 1);
        AllJackPotDiamond_pre AllJackPotDiaScp = AllJackPotDiaObj.GetComponent<AllJackPotDiamond_pre>();

        if (AllJackPotDiaScp != null)
        {
            AllJackPotDiaScp.InitAllJackpotDia(this.gameObject, Index, cardnum);
            m_DiaScpList.Add(AllJackPotDiaScp);
        }
        else
        {
            Debug.LogError("没有找到CreateAllJackpotDia");
        }
    }
    void OnClickDiamond(int index)
    {
        if (m_StartGame)
        {
            // Diamond values are 1-based, so rewardNum is the zero-based count slot.
            int rewardNum = m_myMission.AllJackPotDia[m_AlljackpotAdd] - 1;
            m_JackpotValus[rewardNum] = m_JackpotValus[rewardNum] + 1;
            
            m_DiaScpList[index].DiamondResult(true, m_myMission.AllJackPotDia[m_AlljackpotAdd]);
            m_AlljackpotAdd = m_AlljackpotAdd + 1;
            // The value row is found in reverse. With 3 rows, value 1 maps to list element 2 and
            // value 3 to element 0. The argument is 0 on a value's first hit and 2 on its third.
            m_ValueScpList[m_ValueScpList.Count - rewardNum - 1].SetValueTrue(m_JackpotValus[rewardNum] - 1);
          
            // The third hit of any single value ends the game.
            if (m_JackpotValus[rewardNum] >= 3)
            {
                m_StartGame = false;

                // Every diamond is revealed with its own AllJackPotDia value, flagged false.
                for (int i = 0; i < V_AlljackpotDiaCount; i++)
                {
                    m_DiaScpList[i].DiamondResult(false, m_myMission.AllJackPotDia[i]);
                }

                m_IfDelay4 = true;
                //声音
                if (m_EffSource != null)
                {
                    m_EffSource.Stop();
                }
                PlaySoundEff();
                //声音
            }
        }
    }
    //音效
    void PlaySoundEff()
    {
        // Plays the "JackPotWin" clip only if the pack has it and effects are on. The clip is
        // looked up again when it is played.
        string curMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(curMissionName, "JackPotWin") != null)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(curMissionName, "JackPotWin"), false);
            }
        }
    }
}
