/*
 * Fills up to three RacePlayer_pre rows and the participant count label from RaceDB. Normally the
 * rows show near-rank entries 0, 1 and 2. With V_IsOnlyShowSelf, all three rows are first cleared
 * through F_HideEff, and only the first row shows the player's own entry. F_InitRacePlayerInfo2
 * and F_SelfRacePlayerInfo reset m_IfNotEff after drawing.
 */
using System;
using UnityEngine;

public class RaceStartRacePanel_pre : ViewBase
{
    public RacePlayer_pre PlayerInfo_1;
    public RacePlayer_pre PlayerInfo_2;
    public RacePlayer_pre PlayerInfo_3;

    public UILabel Lab_RaceNum;

    public Boolean V_IsOnlyShowSelf;

    public void F_InitRacePlayerInfo()
    {
        safeUseDB();

        SetInfo();
    }

    public void F_InitRacePlayerInfo2()
    {
        safeUseDB();
        SetInfo();
        // Reset after drawing, so the rows just drawn keep any hidden self image, and it can
        // return on the next refresh.
        PlayerInfo_1.m_IfNotEff = false;
        PlayerInfo_2.m_IfNotEff = false;
        PlayerInfo_3.m_IfNotEff = false;
    }

    void SetInfo()
    {        
        Lab_RaceNum.text = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceInfo.m_PopNum.ToString("n0");

        if (V_IsOnlyShowSelf == false)
        {
            PlayerInfo_1.F_InitRacePlayer(0);
            PlayerInfo_2.F_InitRacePlayer(1);
            PlayerInfo_3.F_InitRacePlayer(2);
        }
        else
        {
            // Hiding sets m_IfNotEff on all three rows before the own entry is drawn, so SelfImg
            // stays off here.
            F_SelfRacePlayerInfoHide();
            int index = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex();
            PlayerInfo_1.F_InitRacePlayer(index);
        }
    }

    public void F_SelfRacePlayerInfo()
    {
        int index = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex();
        PlayerInfo_1.F_InitRacePlayer(index);
        PlayerInfo_1.m_IfNotEff = false;
        PlayerInfo_2.m_IfNotEff = false;
        PlayerInfo_3.m_IfNotEff = false;
    }

    public void F_SelfRacePlayerInfoHide()
    {
        PlayerInfo_1.F_HideEff();
        PlayerInfo_2.F_HideEff();
        PlayerInfo_3.F_HideEff();
    }
}
