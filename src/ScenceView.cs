using System.Collections;
using UnityEngine;

/// <summary>
/// The lobby's view, on its "Camera" object.
/// </summary>
public class ScenceView : ViewBase
{
    /// <summary>
    /// Shown while a machine's information is being checked.
    /// </summary>
    public GameObject CheckMisInfoBg;
    /// <summary>
    /// Shown while a machine's resource pack is being downloaded.
    /// </summary>
    public GameObject CheckMisDownLoadBg;
    /// <summary>
    /// The coins picture shown in the player's corner while no avatar is chosen.
    /// </summary>
    public GameObject CoinsIcon;
    /// <summary>
    /// Cleared while a download is under way.
    /// </summary>
    public bool CanReUpdate = true;
    /// <summary>
    /// Set when the lobby is to look for the activity windows to show again.
    /// </summary>
    public bool m_ifCheckActive;
    /// <summary>
    /// Seconds the lobby has been shown since the last sync.
    /// </summary>
    public int m_PassTime;

    public void CoinsIconOpen(bool IsOpen)
    {
        CoinsIcon.SetActive(IsOpen);
    }

    /// <summary>
    /// Asked each frame after a re-check of the version; the flag says the lobby is to look again
    /// for the activity windows to show.
    /// </summary>
    public void CheckNeedShowOtherWin()
    {
        m_ifCheckActive = false;
    }

    /// <summary>
    /// Asks the server again for the machines' collect state and the player's pay.
    /// </summary>
    public void SyncMissionAndPay()
    {
        safeUseDB();
        Hashtable hashtable = new Hashtable();
        hashtable.Add("box", "1");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotDynamicInfo", hashtable, MissionAndPay_CallBack, false);
    }

    void MissionAndPay_CallBack(string xml)
    {
        m_ControlMgr.m_DBMgr.m_LvDB.UserCollect_CallBack(xml);
    }
}
