using UnityEngine;

/// <summary>
/// Where each result position of the current machine lies on the reel panel: reels side by side,
/// centred, icons from the top down.
/// </summary>
public class RewardConfig
{
    public Vector3 F_GetPosByIconIndex(int Index)
    {
        SlotsMachineDB slots = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB;
        int reel = slots.F_GetRowNum(Index);
        int place = Index - slots.V_AddIconEachRow[reel];
        int iconsOnReel = slots.V_IconEachRow[reel];
        float x = (reel - (slots.V_RowCount - 1) / 2f) * slots.V_RowPexL;
        float y = ((iconsOnReel - 1) / 2f - place) * slots.V_RowPexW;
        return new Vector3(x, y, 0f);
    }
}
