using UnityEngine;

/// <summary>
/// The lobby's machine list, on its "ScencePanel" object.
/// </summary>
public class SelScenceMgr : ViewBase
{
    /// <summary>
    /// Rebuilds the machine tiles from MissionDB's list.
    /// </summary>
    public void InitAllMissionBox()
    {
    }
}
