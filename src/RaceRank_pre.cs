/*
 * Keeps a pool of RaceRankBox_pre rows under ListRoot, sized to RaceDB.V_GetReawardNum.
 * CheckEnoughBox creates any missing rows and calls back in to fill them, or hides surplus rows.
 * It then initialises each visible row with its index and enables dragging only above 7 rows.
 * CleanBox destroys every row after a 1 s delay and empties both the pool and RaceDB's reward
 * list, so the next init rebuilds from scratch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RaceRank_pre : ViewBase
{
    int m_NeedShowNum;

    public GameObject RankBoxPre;
    public GameObject ListRoot;
    public UIDraggablePanel ListDrag;

    /// <summary>
    /// Rows stack downward at y = 240 + index * -65, so index 3 sits at y = 45.
    /// </summary>
    int m_BoxHeght = -65;
    int m_StartY = 240;

    List<RaceRankBox_pre> m_RankList = new List<RaceRankBox_pre>();

    int m_CanDragMaxNum = 7;


    void OnEnable()
    {
        F_InitAllRank();
    }

    public void F_InitAllRank()
    {
        safeUseDB();

        m_NeedShowNum = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetReawardNum;

        CheckEnoughBox();
    }

    void CheckEnoughBox()
    {
        if (m_NeedShowNum > m_RankList.Count)
        {
            int startIndex = m_RankList.Count;
            for (int i = startIndex; i < m_NeedShowNum; i++)
            {
                CreateBox(i);
            }
            // Calls back so that the rows just created are activated and filled by the equal-count
            // branch.
            F_InitAllRank();
        }
        else if(m_NeedShowNum < m_RankList.Count)
        {
            for (int i = m_NeedShowNum; i < m_RankList.Count; i++)
            {
                m_RankList[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < m_NeedShowNum; i++)
            {
                m_RankList[i].gameObject.SetActive(true);
                m_RankList[i].F_InitRankBox(i);
            }
            CheckCanDragItem();
        }
        else if(m_NeedShowNum == m_RankList.Count)
        {
            for (int i = 0; i < m_NeedShowNum; i++)
            {
                m_RankList[i].gameObject.SetActive(true);
                m_RankList[i].F_InitRankBox(i);
            }
            CheckCanDragItem();
        }
    }
    void CreateBox(int index)
    {
        GameObject boxObj = Instantiate(RankBoxPre) as GameObject;
        boxObj.name = "RankBox_" + index;
        boxObj.transform.parent = ListRoot.transform;

        boxObj.transform.localPosition = new Vector3(0, m_StartY + index * m_BoxHeght, -1);
        boxObj.transform.localScale = new Vector3(1, 1, 1);

        // Only instances that carry a RaceRankBox_pre join the pool, and others are destroyed at
        // once.
        RaceRankBox_pre temp = boxObj.GetComponentInChildren<RaceRankBox_pre>();
        if (temp != null)
        {
            m_RankList.Add(temp);
        }
        else
        {
            Destroy(boxObj);
        }
    }
    void CheckCanDragItem()
    {
        if (m_NeedShowNum > m_CanDragMaxNum)
        {
            ListDrag.enabled = true;
        }
        else
        {
            ListDrag.enabled = false;
        }
    }

    public void CleanBox()
    {
        for (int i = 0; i < m_RankList.Count; i++)
        {
            // Each GameObject is destroyed after 1 s, but the pool list is emptied immediately.
            Destroy(m_RankList[i].gameObject, 1);
        }
        m_ControlMgr.m_DBMgr.m_RaceDB.m_AllGetRewardInfo.Clear();
        m_RankList.Clear();
    }
}
