/*
 * Drives the free-spin panel from game events. It shows which free spin is running, the total
 * spins granted and the accumulated free-spin bonus. Apart from EndFreeSpinStart, every event is
 * acted on only while V_NoviceTips is 1. On StartSpin, CheckNeedShow opens the panel when spins
 * remain, and CloseAll restores the win line and win number objects when none remain. EndFreeSpin
 * with Parameter1 "1" plays the panel out. m_FreeNumAll and m_FreeBonusAll cache the last shown
 * totals so labels are rewritten only on change, and CheckNeedClose resets them to -1 to force a
 * rewrite next time.
 */
using UnityEngine;

public class ShowFreeSpin_pre : ViewBase, EventHandler
{
    public GameObject WinNumFather;
    public GameObject WinLine;
    public UILabel WinNumLabel;
    public TweenScale MoveTOShowAnim;
    public UILabel FreeNumLab;
    public UILabel FreeNumAllLab;
    public UILabel FreeBonusAllLab;
    /// <summary>
    /// A value of -1 marks that no total has been shown yet, so the next ShowFreeNumRestart writes
    /// the label.
    /// </summary>
    private int m_FreeNumAll = -1;
    private float m_FreeBonusAll = -1;
    /// <summary>
    /// Set by CheckNeedShow and cleared by CloseAll; CheckNeedClose only plays the panel out while
    /// this is true.
    /// </summary>
    public bool m_isPanelShow = false;
    // Use this for initialization
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.FreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpinStart, this);
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips==1 && !m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin2)
        {
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CanSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                ShowFreeNumRestart();               
            }
        }
        else if (EventId == EM_GAMEEVENT.StartSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                // CheckNeedShow acts only when V_FreeSpinNum > 0 and CloseAll only when it is <=
                // 0, so exactly one of them changes the layout on each StartSpin.
                CheckNeedShow();
                ShowFreeNum();
                CloseAll();
            }
        }
        else if (EventId == EM_GAMEEVENT.FreeSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                ShowFreeNumRestart();
            }
        }
        else if (EventId == EM_GAMEEVENT.EndFreeSpin)
        {
            if (Parameter1 == "1" && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips==1)
            {
                CheckNeedClose();
            }
        }
        else if (EventId == EM_GAMEEVENT.EndFreeSpinStart)
        {
            // Runs regardless of V_NoviceTips, so the bonus total is refreshed even when the other
            // handlers ignore their events.
            ShowFreeBonusAll();
        }
    }
    void CheckNeedShow()
    {

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            // The win line and win number are hidden while the panel is up; CloseAll turns them
            // back on.
            WinLine.SetActive(false);
            WinNumFather.SetActive(false);
            m_isPanelShow = true;
            MoveTOShowAnim.Play(true);
            ShowFreeNum();
            ShowFreeNumRestart();
            // Runs last so the spin labels use V_FreeSpinAll after it has been seeded, overwriting
            // the total that ShowFreeNumRestart just wrote.
            ShowFreeNumStart();
        }
    }

    void ShowFreeNum()
    {        
        // The shown spin number is the total minus the remaining count, plus one in the usual
        // case: with V_FreeSpinAll 10 and V_FreeSpinNum 7 the label reads 4. When V_IsNewFreeSpin3
        // is set and fewer spins remain than V_NewFreeSpin (say 7 against 9), the +1 is dropped
        // and it reads 3.
        if(m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin3 && (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum - m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin < 0))
        {
            FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum).ToString();
        }
        else
        {
            FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum + 1).ToString();
        }          
    }
    void ShowFreeBonusAll()
    {        
        // Rewritten only on change, and the shown value is also stored in V_FreeSpinBonusOld. The
        // long cast drops the fraction before "n0" adds group separators, so 1234567.8 shows as
        // 1,234,567 under a culture using commas.
        if (m_FreeBonusAll != m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll)
        {
            m_FreeBonusAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll;
            m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusOld = m_FreeBonusAll;
            FreeBonusAllLab.text = ((long)m_FreeBonusAll).ToString("n0");
        }
    }
    void ShowFreeNumRestart()
    {
        // Each total is compared with its own cache, so a changed spin total does not force a
        // bonus rewrite, and a changed bonus does not force a spin-total rewrite.
        if (m_FreeNumAll != m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll)
        {
            m_FreeNumAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll;
            FreeNumAllLab.text = m_FreeNumAll.ToString();
        }
        if (m_FreeBonusAll != m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll)
        {
            m_FreeBonusAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll;
            m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusOld = m_FreeBonusAll;
            FreeBonusAllLab.text = ((long)m_FreeBonusAll).ToString("n0");
        }
    }
    public void ShowFreeNumStart()
    {
        // A zero total is seeded from the remaining count, so a fresh run of 10 spins gives a
        // total of 10 and a label of 10 - 10 + 1 = 1.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll == 0)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin3 && (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum - m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin < 0))
        {
            FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum).ToString();
        }
        else
        {
            FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum + 1).ToString();
        }
       
        // Written directly without updating m_FreeNumAll, so a later ShowFreeNumRestart still
        // compares against the older cached value.
        FreeNumAllLab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll.ToString();
    }
    void CheckNeedClose()
    {
        // Closes only a panel that CheckNeedShow opened, and only once no spins remain. The caches
        // go back to -1 so reopening rewrites both totals, and the win label is blanked before the
        // tween plays backwards.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0 && m_isPanelShow)
        {
            m_FreeNumAll = -1;
            m_FreeBonusAll = -1;
            m_FreeBonusAll = -1;
            WinNumLabel.text = string.Empty;
            MoveTOShowAnim.Play(false);
        }
    }
    void CloseAll()
    {
        // Does not check m_isPanelShow; whenever no spins are left it clears the flag and brings
        // back the win objects.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            m_isPanelShow = false;
            WinLine.SetActive(true);
            WinNumFather.SetActive(true);
        }
    }
}
