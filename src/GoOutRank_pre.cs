/*
 * Shows the player's race rank with that rank's reward and offers to leave the race or keep
 * playing. Start reads the rank from the nearby-rank list at the player's own index, then looks up
 * its reward in the full list; every button and the escape event end in OnClickClose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoOutRank_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel rankNum;
    public UILabel winNum;
    private string winReward;
    private string KorW;
    // Use this for initialization
    void Start()
    {
        rankNum.text = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex()).rank;
        // The rank is 1-based, hence the -1; the reward ends in a unit letter, e.g. "1.5K" shows
        // 1,500 and "2M" shows 2,000,000, while any other unit leaves winNum unchanged.
        KorW = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(rankNum.text) - 1).reward.Substring(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(rankNum.text) - 1).reward.Length - 1, 1);
        winReward = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(rankNum.text) - 1).reward.Remove(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(rankNum.text) - 1).reward.Length - 1, 1);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        if (KorW == "K")
        {
            winNum.text = (double.Parse(winReward) * 1000).ToString("n0");
        }
        else if (KorW == "M")
        {
            winNum.text = (double.Parse(winReward) * 1000000).ToString("n0");
        }
    }
    private void OnClickLeave()
    {
        // Goes back through the race panel only when it exists, then closes either way.
        if (GameObject.Find("RaceingPanel"))
        {
            GameObject.Find("RaceingPanel").GetComponent<RaceingPanel_pre>().OnClickBackHome2();
        }
        OnClickClose();
    }
    private void OnClickPlay()
    {
        OnClickClose();
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }
    private void OnClickClose()
    {
        UnregisterObjEvent(this);

        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
    public void F_ShowAlert(string Parameter)//弹出窗需要实现的接口方法
    {

    }
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

}
