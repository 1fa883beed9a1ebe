using UnityEngine;

/// <summary>
/// The driver of a server-described mini-game (RedoubleDB.V_NewMiniGameInfo); its score box
/// (InfoGetScore_pre) is handed it through F_Init. Once the start panel's request is answered (miniGameOk)
/// each pick plays the next of the server's results through RedoubleDB, turns a double-up card (pai_pre)
/// showing it and moves the score and multiplier labels; after the last pick the multiplier flies onto the
/// score, which then shows the server's total, and the end panel (EndWin_pre) opens, whose button goes back
/// to the machine.
/// </summary>
public class MiniPlayMgr : ViewBase, EventHandler
{
    public GameBaseStart_pre StartWin;
    public InfoGetScore_pre ScoreInfo;
    public InfoAddMulit_pre MulitInfo;
    public GameErr_pre ErrInfo;
    public EndWin_pre EndWin;
    public GameObject PaiPre;

    bool m_IsPlaying = false;
    int m_PickNum = 0;
    // The cards that won, stacked aside.
    int m_PaiAdd = 0;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.miniGameOk, this);
        ScoreInfo.F_Init(this);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.miniGameOk && Parameter1 == "1")
        {
            StartWin.gameObject.SetActive(false);
            MulitInfo.F_Init(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_LeftMutil);
            m_IsPlaying = true;
        }
    }

    /// <summary>
    /// A pick: a multiplier game (SelectMutli) reads "M_n" and "P_n" results too, the others count a 0 as a
    /// miss. The picks go on to V_StopGameStepNum, which a "P_n" moves.
    /// </summary>
    void OnClickPick()
    {
        if (!m_IsPlaying)
        {
            return;
        }
        RedoubleDB redouble = m_ControlMgr.m_DBMgr.m_RedoubleDB;
        int num = redouble.V_NewMiniGameInfo.GameType == EM_MiniGameType.SelectMutli ? redouble.F_GetGameSelNum() : redouble.F_GetShowScore();
        GameObject pai = Instantiate(PaiPre) as GameObject;
        pai.transform.parent = transform;
        pai.GetComponent<pai_pre>().InitPai(num != 0, m_PickNum, m_PaiAdd);
        if (num != 0)
        {
            m_PaiAdd++;
        }
        m_PickNum++;
        ScoreInfo.F_changeValue();
        MulitInfo.F_ChangeToValue(redouble.V_LeftMutil);
        ErrInfo.F_checkDateChange();
        if (m_PickNum > redouble.V_StopGameStepNum)
        {
            m_IsPlaying = false;
            MulitInfo.F_EndGameStartAddMutil(ScoreInfo.transform.localPosition, MulitMoveEnd);
        }
    }

    void MulitMoveEnd(string result)
    {
        ScoreInfo.F_ChangeToValue(m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetAllReward);
        EndWin.gameObject.SetActive(true);
    }

    /// <summary>
    /// The end panel's button: back to the machine, which counts the win in as it starts.
    /// </summary>
    void OnClickEnd()
    {
        UnregisterObjEvent(this);
        // The machine's scene shows the spin again and CanSpin counts the last win, which the spin's end had
        // counted already; it is zeroed first, as the Poseidon pick's close does.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin = 0;
        m_ControlMgr.m_DBMgr.F_ChangeScence(ScenceName.Game.ToString());
    }
}
