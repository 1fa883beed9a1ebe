using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One win of the spin as SlotsWinLineMgr shows it: a paying line (F_InitNewReward) or a special
/// win such as scatters (F_InitSpecReward), with one reward box (RewardBoxNew_pre) on each of its
/// cells. F_ShowAllAnim shows the line and plays its boxes, F_Close hides them again.
/// </summary>
public class ShowRewardRuleNew_pre : ViewBase
{
    public GameObject LineObj;
    public UISprite LineSpr;
    public GameObject RewardBoxPre;

    // Scatter and bonus symbols play their own appearance in the boxes.
    private const int BonusIcon = 12;
    private const int ScatterIcon = 13;

    private int m_LineId = 0;
    private string m_LineBonus = "0";
    private bool m_IsSpec = false;
    private int m_SpecIconId = 0;
    private List<RewardBoxNew_pre> m_BoxList = new List<RewardBoxNew_pre>();

    /// <summary>
    /// LineId is the paying line (0 for a win that is not on a line, whose cells then come from
    /// LineIdList, comma separated); IconNum is how many cells of the line pay.
    /// </summary>
    public void F_InitNewReward(int LineId, int IconNum, string LineIdList, string LineBonus)
    {
        safeUseDB();
        m_LineId = LineId;
        m_LineBonus = LineBonus;
        m_IsSpec = false;
        string[] cells;
        if (m_LineId == 0)
        {
            cells = LineIdList.Split(',');
        }
        else
        {
            cells = m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetRuleInfoById(m_LineId).Split(',');
        }
        CleanBox();
        for (int i = 0; i < IconNum && i < cells.Length; i++)
        {
            int index;
            if (int.TryParse(cells[i], out index))
            {
                CreateBox(index, false);
            }
        }
        if (LineSpr != null && m_LineId > 0)
        {
            LineSpr.spriteName = m_LineId.ToString();
        }
        HideLine();
    }

    /// <summary>
    /// LineIdList holds the win's cells separated by '_'; IconId is the symbol that won.
    /// </summary>
    public void F_InitSpecReward(int LineId, string LineIdList, int IconId)
    {
        safeUseDB();
        m_LineId = LineId;
        m_LineBonus = "0";
        m_IsSpec = true;
        m_SpecIconId = IconId;
        CleanBox();
        string[] cells = LineIdList.Split('_');
        for (int i = 0; i < cells.Length; i++)
        {
            int index;
            if (int.TryParse(cells[i], out index))
            {
                CreateBox(index, true);
            }
        }
        HideLine();
    }

    public int F_GetLineId()
    {
        return m_LineId;
    }

    public string F_GetLineBonus()
    {
        return m_LineBonus;
    }

    public void F_ShowAllAnim()
    {
        if (LineObj != null)
        {
            LineObj.SetActive(!m_IsSpec);
        }
        for (int i = 0; i < m_BoxList.Count; i++)
        {
            m_BoxList[i].gameObject.SetActive(true);
            if (m_IsSpec && m_SpecIconId == BonusIcon)
            {
                m_BoxList[i].F_PlaySpecAnim(true);
            }
            else if (m_IsSpec && m_SpecIconId == ScatterIcon)
            {
                m_BoxList[i].F_PlaySpecAnim(false);
            }
            else
            {
                m_BoxList[i].F_SetBoxShow(true);
            }
        }
    }

    public void F_Close()
    {
        HideLine();
        for (int i = 0; i < m_BoxList.Count; i++)
        {
            if (m_BoxList[i].gameObject.activeSelf)
            {
                m_BoxList[i].F_CloseThisBox();
                m_BoxList[i].gameObject.SetActive(false);
            }
        }
    }

    private void CreateBox(int Index, bool IsSpec)
    {
        if (RewardBoxPre == null)
        {
            return;
        }
        GameObject boxObj = Instantiate(RewardBoxPre) as GameObject;
        boxObj.name = "RewardBox_" + Index;
        boxObj.transform.parent = transform;
        boxObj.transform.localPosition = Vector3.zero;
        boxObj.transform.localScale = Vector3.one;
        RewardBoxNew_pre boxScr = boxObj.GetComponent<RewardBoxNew_pre>();
        if (boxScr == null)
        {
            Destroy(boxObj);
            return;
        }
        if (IsSpec)
        {
            boxScr.F_InitBoxSpec(m_LineId, Index);
        }
        else
        {
            boxScr.F_InitBox(m_LineId, Index);
        }
        // Boxes wait hidden until F_ShowAllAnim.
        boxObj.SetActive(false);
        m_BoxList.Add(boxScr);
    }

    private void HideLine()
    {
        if (LineObj != null)
        {
            LineObj.SetActive(false);
        }
    }

    private void CleanBox()
    {
        for (int i = 0; i < m_BoxList.Count; i++)
        {
            Destroy(m_BoxList[i].gameObject);
        }
        m_BoxList.Clear();
    }
}
