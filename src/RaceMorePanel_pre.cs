/*
 * Runs a slide-out panel with three tabs for race history, rewards and rank. F_SetMorePanel opens
 * or closes the whole panel. A tab click records the chosen tab in m_MoreType. On the first pick
 * it only starts the MoreInfoOpen tween, and MoreInfoPlayEnd draws the content. On later picks it
 * redraws in place. ShowMoreInfo is the one place that activates the matching child and hides the
 * other two, and it also reruns on each RaceInfoChange event. m_StartClose blocks every tab click
 * from the start of a close until MoreInfoPlayEnd clears it.
 */
using System;
using UnityEngine;

public class RaceMorePanel_pre : ViewBase,EventHandler
{
    public UISprite Img_RewardBtnFont;
    public UISprite Img_RankBtnFont;
    public UISprite Img_HistoryBtnFont;

    public UIScrollBar ScrollBar1;
    public UIScrollBar ScrollBar2;
    public UIScrollBar ScrollBar3;
    public Transform ScrollBar1ListRoot;

    public TweenPosition OpenCloseAnim;
    public TweenPosition MoreInfoOpen;

    /// <summary>
    /// Set when a close begins. Every tab click returns early while it is true.
    /// </summary>
    bool m_StartClose;

    public RaceScenceHistory_pre HistoryInfo;
    public RaceReward_pre RewardInfo;
    public RaceRank_pre RankInfo;

    public GameObject Img_BackPanel;
    public GameObject Race2XEff;

    /// <summary>
    /// None means no tab is chosen. ShowMoreInfo then only re-enables all three button fonts and
    /// touches no child panel.
    /// </summary>
    EM_ShowRaceInfo m_MoreType;

    void Start()
    {
        safeUseDB();
        // Registers so that a RaceInfoChange event redraws whichever tab is currently chosen.
        RegisterEventHandle(EM_GAMEEVENT.RaceInfoChange,this);
        ShowMoreInfo();
    }

    private void Update()
    {

    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.RaceInfoChange:
                ShowMoreInfo();
                break;
            default:
                break;
        }
    }


    public void F_SetMorePanel(bool isShow)
    {
        // Reset on both open and close, so a freshly opened panel shows no tab until one is
        // clicked.
        m_MoreType = EM_ShowRaceInfo.None;
        if (isShow == false)
        {
            m_StartClose = true;
            MoreInfoOpen.Play(false);

            HistoryInfo.gameObject.SetActive(isShow);
            RewardInfo.gameObject.SetActive(isShow);
            RankInfo.gameObject.SetActive(isShow);
        }
        else
        {
            ShowMoreInfo();
            // On open, m_MoreType is None, so ShowMoreInfo only restores the button fonts before
            // the history objects are cleared.
            HistoryInfo.CleamAllHistoryObj();
        }
        OpenCloseAnim.Play(isShow);

        Race2XEff.SetActive(false);
    }

    void ShowMoreInfo()
    {
        Img_RewardBtnFont.enabled = true;
        Img_RankBtnFont.enabled = true;
        Img_HistoryBtnFont.enabled = true;

        // The chosen tab's button font is disabled, which marks it as selected, while the other
        // two stay enabled.
        if (m_MoreType == EM_ShowRaceInfo.History)
        {
            Img_HistoryBtnFont.enabled = false;
            RankInfo.gameObject.SetActive(false);
            RewardInfo.gameObject.SetActive(false);
            HistoryInfo.gameObject.SetActive(true);
            HistoryInfo.F_InitAllHistory();
        }
        else if (m_MoreType == EM_ShowRaceInfo.Reward)
        {
            Img_RewardBtnFont.enabled = false;
            HistoryInfo.gameObject.SetActive(false);
            RankInfo.gameObject.SetActive(false);
            RewardInfo.gameObject.SetActive(true);
            RewardInfo.F_InitAllReward();
        }
        else if (m_MoreType == EM_ShowRaceInfo.Rank)
        {
            Img_RankBtnFont.enabled = false;
            HistoryInfo.gameObject.SetActive(false);
            RewardInfo.gameObject.SetActive(false);
            // The rank branch calls no init. RaceRank_pre reloads itself in OnEnable, which runs
            // only when it goes from inactive to active.
            RankInfo.gameObject.SetActive(true);
        }
    }

    void OnClickHistory()
    {
        if (m_StartClose == true)
        {
            return;
        }
        // First pick: only stores the tab and starts the tween, and the content appears when
        // MoreInfoPlayEnd runs. Clicking the tab that is already chosen does nothing.
        if (m_MoreType == EM_ShowRaceInfo.None)
        {
            m_MoreType = EM_ShowRaceInfo.History;
            MoreInfoOpen.Play(true);
            Race2XEff.SetActive(false);
        }
        else if(m_MoreType != EM_ShowRaceInfo.History)
        {
            m_MoreType = EM_ShowRaceInfo.History;
            ShowMoreInfo();
        }
    }

    void OnClickRank()
    {
        if (m_StartClose == true)
        {
            return;
        }
        if (m_MoreType == EM_ShowRaceInfo.None)
        {
            m_MoreType = EM_ShowRaceInfo.Rank;
            MoreInfoOpen.Play(true);
            Race2XEff.SetActive(false);
        }
        else if (m_MoreType != EM_ShowRaceInfo.Rank)
        {
            m_MoreType = EM_ShowRaceInfo.Rank;
            ShowMoreInfo();
        }
    }

    void OnClickReward()
    {
        if (m_StartClose == true)
        {
            return;
        }
        if (m_MoreType == EM_ShowRaceInfo.None)
        {
            m_MoreType = EM_ShowRaceInfo.Reward;
            MoreInfoOpen.Play(true);
            Race2XEff.SetActive(false);
        }
        else if (m_MoreType != EM_ShowRaceInfo.Reward)
        {
            m_MoreType = EM_ShowRaceInfo.Reward;
            ShowMoreInfo();
        }
    }

    /// <summary>
    /// Clears the closing flag, zeroes all three scroll bars, and snaps the first list back to x =
    /// 0 while keeping its y. It then draws the chosen tab and shows Race2XEff, which the open and
    /// close paths hide.
    /// </summary>
    void MoreInfoPlayEnd()
    {
        if (m_StartClose == true)
        {
            m_StartClose = false;
        }
        ScrollBar1.scrollValue = 0;
        ScrollBar2.scrollValue = 0;
        ScrollBar3.scrollValue = 0;

        ScrollBar1ListRoot.localPosition = new Vector3(0, ScrollBar1ListRoot.localPosition.y,0);
        ShowMoreInfo();

        Race2XEff.SetActive(true);
    }

    void MoreInfoPlayEnd2()
    {
        Race2XEff.SetActive(true);
    }
}
