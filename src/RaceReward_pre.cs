/*
 * Rebuilds a list of reward rows from RaceDB each time F_InitAllReward is called. Old rows are
 * destroyed, and one row per reward place is created from a prefab under ListRoot. Each row is
 * told its index, and dragging is turned on only when there are more rows than fit.
 */
using UnityEngine;
using System.Collections.Generic;                           

/// <summary>
/// 奖励显示面板
/// </summary>
public class RaceReward_pre : ViewBase
{
    public GameObject RewardBoxPre;//奖励盒子预制
    public GameObject ListRoot;//列表根节点
    public UIDraggablePanel ListDrag;
    int m_NeedShowNum = 0;//显示数量
    public UILabel RaceLevel;
    private int m_BoxHeght = -50;//盒子间的偏移值
    private int m_StartY =220;//起始偏移值
    private List<RaceRewardBox_pre> m_RewardList = new List<RaceRewardBox_pre>();//存储历史信息的盒子
    /// <summary>
    /// Above this many rows the list can be dragged; at 8 or fewer it stays fixed.
    /// </summary>
    private int m_CanDragMaxNum = 8;//可拖动最多显示几个
    //初始化所有奖励
    public void F_InitAllReward()
    {
        safeUseDB();
        foreach (var a in m_RewardList)
        {
            GameObject.Destroy(a.gameObject);
        }
        // Destroy is deferred to the end of the frame, but clearing the list at once means every
        // row used below is newly created.
        m_RewardList.Clear();
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_RaceLevel != string.Empty)
        {
            RaceLevel.enabled = true;
            RaceLevel.text = m_ControlMgr.m_DBMgr.m_RaceDB.V_RaceLevel;
        }
        else
        {
            RaceLevel.enabled = false;
        }
        m_NeedShowNum = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetReawardNum;
        CheckEnoughBox();
        for (int i = 0; i < m_NeedShowNum; i++)
        {
            // Relies on each created row having registered in m_RewardList, which needs a
            // RaceRewardBox_pre on the prefab or one of its children.
            m_RewardList[i].F_InitRankBox(i);
        }
        CheckCanDragItem();
    }

    /// <summary>
    /// 检查是否有足够的盒子
    /// </summary>
    private void CheckEnoughBox()
    {
        if (m_NeedShowNum > m_RewardList.Count)
        {
            for (int i = m_RewardList.Count; i < m_NeedShowNum; i++)
            {
                CreateBox(i);
            }
        }
        else if (m_NeedShowNum < m_RewardList.Count)
        {

            for (int i = m_NeedShowNum; i < m_RewardList.Count; i++)
            {
                m_RewardList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 创建一个盒子
    /// </summary>
    private void CreateBox(int index)
    {
        GameObject BoxObj = GameObject.Instantiate(RewardBoxPre) as GameObject;
        BoxObj.name = "RewardBox_" + index;
        BoxObj.transform.parent = ListRoot.transform;
        // Rows stack downward 50 units apart, so index 0 sits at y 220 and index 3 at y 70.
        BoxObj.transform.localPosition = new Vector3(0, (m_StartY + index * m_BoxHeght), -1);
        BoxObj.transform.localScale = new Vector3(1, 1, 1);
        RaceRewardBox_pre BoxObjInfo = BoxObj.GetComponentInChildren<RaceRewardBox_pre>();
        if (BoxObjInfo != null)
        {
            m_RewardList.Add(BoxObjInfo);
        }
    }

    //检查是否可以拖动
    private void CheckCanDragItem()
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
}
