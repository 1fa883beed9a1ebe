/*
 * Keeps a pool of history rows under ListRoot sized to SettingDB's history count. F_InitAllHistory
 * reads the count and shows a no-wins tip when it is zero. It then reuses, creates or hides rows,
 * and allows dragging only above three rows. CleamAllHistoryObj destroys the whole pool, so the
 * next init builds every row again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Race场景的历史信息面板
/// </summary>
public class RaceScenceHistory_pre : ViewBase
{
    public GameObject ListRoot;//列表根节点
    public GameObject HistoryBoxPre;//历史信息预制物体
    public UIDraggablePanel ListDrag;
    public UISprite NoWinTip;//没历史记录的提示
    int m_NeedShowNum = 0;//显示数量
    private int m_BoxHeght = -130;//盒子间的偏移值
    private int m_StartY = 90;//起始偏移值
    private List<RaceScenceHistoryBox_pre> m_HistoryList = new List<RaceScenceHistoryBox_pre>();//存储历史信息的盒子
    private int m_CanDragMaxNum=3;//可拖动最多显示几个
    public GameObject Obj;
    public void F_InitAllHistory()//初始化所有历史信息
    {
        Debug.Log("初始化历史信息");
        safeUseDB();
        m_NeedShowNum = m_ControlMgr.m_DBMgr.m_SettingDB.V_GetScenceHistoryNum;
        if (m_NeedShowNum > 0)
        {
            NoWinTip.enabled = false;
        }
        else
        {
            NoWinTip.enabled = true;
        }
        CheckEnoughBox();
        CheckCanDragItem();
    }

    /// <summary>
    /// 检查是否有足够的盒子
    /// </summary>
    private void CheckEnoughBox()
    {
        // Rows hidden by an earlier, smaller count are switched back on before any new rows are
        // added.
        for (int i = 0; i < m_HistoryList.Count && i < m_NeedShowNum; i++)
        {
            m_HistoryList[i].gameObject.SetActive(true);
        }
        if (m_NeedShowNum > m_HistoryList.Count)
        {
            for (int i = m_HistoryList.Count; i < m_NeedShowNum; i++)
            {
                CreateBox(i);
            }
        }
        else if (m_NeedShowNum < m_HistoryList.Count)
        {

            // Surplus boxes are hidden and shown again when the count grows.
            for(int i= m_NeedShowNum;i< m_HistoryList.Count; i++)
            {
                m_HistoryList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 创建一个盒子
    /// </summary>
    private void CreateBox(int index)
    {
        GameObject BoxObj = GameObject.Instantiate(HistoryBoxPre) as GameObject;
        BoxObj.name = "HistoryBox_" + index;
        BoxObj.transform.parent = ListRoot.transform;
        // Rows stack 130 units apart starting from y 90, so index 0 is at y 90 and index 2 at y
        // -170.
        BoxObj.transform.localPosition = new Vector3(0, (m_StartY + index * m_BoxHeght), -1);
        BoxObj.transform.localScale = new Vector3(1, 1, 1);
        RaceScenceHistoryBox_pre BoxObjInfo = BoxObj.GetComponentInChildren<RaceScenceHistoryBox_pre>();
        if (BoxObjInfo != null)
        {
            // The index is bound only here, at creation, so a reused row keeps the index it was
            // built with.
            BoxObjInfo.F_InitHistoryBox(index);
            m_HistoryList.Add(BoxObjInfo);
        }
    }

    //检查是否可以拖动
    private void CheckCanDragItem()
    {
        if (m_NeedShowNum > m_CanDragMaxNum)
        {
            ListDrag.enabled=true;
        }
        else
        {
            ListDrag.enabled = false;
        }
    }

    public void CleamAllHistoryObj()
    {
        for (int i = 0; i < m_HistoryList.Count; i++)
        {
            // Destroy takes effect at the end of the frame, so GetSonNum still counts these
            // children until then.
            GameObject.Destroy(m_HistoryList[i].gameObject);
        }
        m_HistoryList.Clear();
    }

    public int GetSonNum()
    {
        // Counts every child of ListRoot, including hidden rows.
        return ListRoot.transform.childCount;
    }
}
