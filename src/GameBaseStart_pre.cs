/*
 * Places the start button from the mini-game start data, then on click requests the mini-game info
 * once and ignores repeat clicks.
 */
using UnityEngine;
using System.Collections;

public class GameBaseStart_pre : ViewBase {
    public GameObject StartBtn;

    bool m_IsRequest = false;
    Hashtable m_StartWinInfo;

	void Start () {
        safeUseDB();
        m_StartWinInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.StartData;
        InitWin();
    }
    void InitWin()
    {
        // "startBtn" holds "x,y"; for example "120,-40" puts the button at (120, -40) and keeps
        // its z. A missing key or a non-numeric part throws.
        string[] startPosInfo = m_StartWinInfo["startBtn"].ToString().Split(',');
        float temp_StartX = float.Parse(startPosInfo[0]);
        float temp_StartY = float.Parse(startPosInfo[1]);

        StartBtn.transform.localPosition = new Vector3(temp_StartX, temp_StartY, StartBtn.transform.localPosition.z);
    }

    void OnClickStart()
    {
        // m_IsRequest is never cleared here, so only the first click sends the request.
        if (!m_IsRequest)
        {
            m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GetMiniGameInfo();
            m_IsRequest = true;
        }
    }
}
