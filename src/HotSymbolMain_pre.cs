using UnityEngine;

/// <summary>
/// Start animation of the hot symbol: shows the symbol and what it pays at the current bet, then
/// starts the hot-symbol timer on the game screen and tells the reward panel it has finished.
/// </summary>
public class HotSymbolMain_pre : ViewBase
{
    public UISprite SymbolSpr;
    public UILabel SymbolLabPer;

    /// <summary>
    /// Seconds the start animation shows.
    /// </summary>
    public float ShowTime = 3f;

    private GameObject m_Father;

    public void Init(GameObject father)
    {
        safeUseDB();
        m_Father = father;
        SlotsMachineDB slotsDB = m_ControlMgr.m_DBMgr.m_slotsDB;

        SymbolSpr.spriteName = slotsDB.V_HotSymbolIcon.ToString();
        // Same amount as the timer panel: the percentage times the bet, with cents only when
        // there is a fraction.
        float bonus = slotsDB.V_HotSymbolBonusPer * slotsDB.V_PlayCost;
        if ((bonus - (int)bonus) > 0)
        {
            SymbolLabPer.text = "$" + bonus.ToString("n2");
        }
        else
        {
            SymbolLabPer.text = "$" + bonus.ToString("n0");
        }

        AudioClip clip = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(slotsDB.V_NowMission.name, "HotSymbol");
        if (clip != null && m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(clip, false);
        }

        Invoke("ShowEnd", ShowTime);
    }

    private void ShowEnd()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HotSymbol, null, null);
        m_Father.SendMessage("EndHotSymbol");
    }
}
