/*
 * Makes the respin bar's three labels visible and fills them with the remaining and total respin
 * counts. The scene variant reads the current mission's counters, while the two game variants read
 * the slots database counters. ChangeReSpinBarFromGame shows one fewer remaining than
 * InitReSpinBarFromGame.
 */
using UnityEngine;

public class RespinBar_pre : ViewBase {
    public UILabel RespinNum;
    public UILabel RespinAll;
    public UILabel RespinLab;

    public void InitRespinBarFromScence() {
        //获取资料
        safeUseDB();
        //显示
        RespinNum.enabled = true;
		RespinAll.enabled = true;
		RespinLab.enabled = true;
		//设置文字
        RespinNum.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinAll -
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinNum).ToString();
        // Example: RespinAll 4 and RespinNum 1 show 3 remaining and 3 as the total.
        RespinAll.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinAll - 1).ToString();
	}

    public void InitReSpinBarFromGame()
    {
        //获取资料
        safeUseDB();
        //显示
        RespinNum.enabled = true;
        RespinAll.enabled = true;
        RespinLab.enabled = true;
        //设置文字
        RespinNum.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll -
            m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum).ToString();
        RespinAll.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1).ToString();
    }
    public void ChangeReSpinBarFromGame() {

        RespinNum.enabled = true;
        RespinAll.enabled = true;
        RespinLab.enabled = true;
        //设置文字
        RespinNum.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll -
            m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum - 1).ToString();
        // With the same counts, this shows 2 remaining and 3 as the total.
        RespinAll.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1).ToString();
    }

	private void Start () 
	{
	}
	
	void Update () 
	{
	
	}
}
