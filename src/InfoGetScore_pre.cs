/*
 * Shows the running mini-game score in a label styled from the game data, and stops updating it
 * once the mini-game end event arrives.
 */
using UnityEngine;
using System.Collections;

public class InfoGetScore_pre : ViewBase {
	

    public UILabel AllScoreLab;

    private bool m_IsGameEnd = false;

    public MiniPlayMgr m_parentScr;

    Hashtable m_gameInfo;

	void Start () {

        safeUseDB();

        m_gameInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.GameData;

        // Uses the same "r,g,b" format in the range 0 to 255. The checks on AllScoreLab guard a
        // missing label here, but F_ChangeToValue and F_changeValue do not check it.
        if (m_gameInfo.ContainsKey("ScoreLabColor"))
        {
            string[] floorColor = m_gameInfo["ScoreLabColor"].ToString().Split(',');
            float red = float.Parse(floorColor[0]) / 255f;
            float green = float.Parse(floorColor[1]) / 255f;
            float blue = float.Parse(floorColor[2]) / 255f;
            if (AllScoreLab)
            {
                AllScoreLab.color = new Color(red, green, blue);
            }
        }
        if (m_gameInfo.ContainsKey("ScoreLabSize"))
        {
            string[] floorColor = m_gameInfo["ScoreLabSize"].ToString().Split(',');
            float red = float.Parse(floorColor[0]);
            float green = float.Parse(floorColor[1]);
            if (AllScoreLab)
            {
                AllScoreLab.transform.localScale = new Vector3(red, green, 1);
            }

        }

        initScoreInfo();

	}

    /// <summary>
    /// Only stores the parent; nothing in this class calls it.
    /// </summary>
    public void F_Init(MiniPlayMgr parentScr)
    {
        m_parentScr = parentScr;
    }
    /// <summary>
    /// Only miniGameEnd is handled. The flag then stays set for this instance, so later value
    /// updates are dropped.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.miniGameEnd)
        {
            m_IsGameEnd = true;
            
        }       
    } 

    public void F_ChangeToValue(int num)
    {
        if (!m_IsGameEnd)
        {
            // "n0" adds group separators and no decimals, so 1234567 shows as "1,234,567" under an
            // English culture.
            AllScoreLab.text = num.ToString("n0");
        }
    }

    public void F_changeValue()
    {
        if (!m_IsGameEnd)
        {
            // Reads the selected reward from the shared RedoubleDB instead of taking a value as an
            // argument.
            AllScoreLab.text = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_SelectReward.ToString("n0");
        }       
    }

    void initScoreInfo()
    {
        if (AllScoreLab)
        {
            AllScoreLab.text = "0";
        }
    }
}
