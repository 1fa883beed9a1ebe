/*
 * Shows the current hot symbol with a countdown and its bonus value. InitSymbol reads the time,
 * picks the atlas, sets the sprite and bonus label, and registers for events. Start turns on the
 * effect object that matches the symbol name. Update counts down once per second and, when the
 * count ends, hides the object and clears V_IfHotSymbol. HandleEventMsg refreshes the bonus label
 * on slotsInfoChange.
 */
using UnityEngine;

public class HotSymbol_pre : ViewBase,EventHandler
{
    public UISprite SymbolSpr;
    public UIAtlas SymbolAtlas;
    public UIAtlas SymbolAtlas2;
    public UIAtlas SymbolAtlas3;
    public UILabel SymbolLab;
    public UILabel SymbolLabPer;
    /// <summary>
    /// Seconds left on the countdown.
    /// </summary>
    int m_SymbolTime;
    /// <summary>
    /// Collects frame time until a whole second has passed.
    /// </summary>
    float m_Refresh;
    public GameObject AdminFire;
    public GameObject AdminIce;
    public GameObject AdminShui;
    public GameObject AdminFirePrincess;
    public GameObject AdminMedusa;

    public void InitSymbol()
    {
        safeUseDB();

        m_SymbolTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbolTime;
        System.TimeSpan ts = new System.TimeSpan(0, 0, m_SymbolTime);
        // For example, 125 seconds shows "02:05". Minutes wraps at an hour, so 3725 seconds also
        // shows "02:05".
        SymbolLab.text = string.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);

        // With no slot icon entries, SymbolAtlas is used. Entries that include "1" select
        // SymbolAtlas3, and any other entries select SymbolAtlas2.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
            {
                SymbolSpr.atlas = SymbolAtlas3;
            }
            else
            {
                SymbolSpr.atlas = SymbolAtlas2;
            }
        }
        else
        {
            SymbolSpr.atlas = SymbolAtlas;
        }

        SymbolSpr.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbolIcon.ToString();

        SymbolLab.enabled = true;
        float kk = m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbolBonusPer * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        // A fractional bonus gets two decimals. For example, 0.5 × 9 = 4.5 shows "$4.50", while
        // 0.5 × 10 = 5 shows "$5".
        if ((kk - (int)kk) > 0)
        {
            SymbolLabPer.text = "$" + kk.ToString("n2");
        }
        else
        {
            SymbolLabPer.text = "$" + kk.ToString("n0");
        }

        // Only slotsInfoChange is handled. The other two registered events fall through with no
        // effect.
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.FreeSpinClickSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
    }

    void Start()
    {
        // Picks the effect by exact string. A name that matches none leaves every effect off.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "fire")
        {
            AdminFire.SetActive(true);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "ice")
        {
            AdminIce.SetActive(true);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "shui")
        {
            AdminShui.SetActive(true);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "firePrincess")
        {
            AdminFirePrincess.SetActive(true);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol == "medusa")
        {
            AdminMedusa.SetActive(true);
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            float kk = m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbolBonusPer * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            if ((kk - (int)kk) > 0)
            {
                SymbolLabPer.text = "$" + kk.ToString("n2");
            }
            else
            {
                SymbolLabPer.text = "$" + kk.ToString("n0");
            }
        }
    }

    // Update is called once per frame
    private void Update()
    {
        m_Refresh += Time.deltaTime;
        if (m_Refresh >= 1)
        {
            // Subtracting one second keeps the leftover fraction, so the ticks don't drift.
            m_Refresh--;
            m_SymbolTime--;
            ShowSymbol();
            // The object hides only once the count drops below zero, so "00:00" stays on screen
            // for one more second. Deactivating the object also stops Update.
            if (m_SymbolTime < 0)
            {
                m_SymbolTime = 0;
                SymbolLab.enabled = false;
                this.gameObject.SetActive(false);
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IfHotSymbol = false;
            }
        }
    }

    public void ShowSymbol()
    {
        System.TimeSpan ts = new System.TimeSpan(0, 0, m_SymbolTime);
        SymbolLab.text = string.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);
    }
}
