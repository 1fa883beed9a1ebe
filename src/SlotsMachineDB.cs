/*
 * Starts a slot spin and computes draw depths for icons. F_RandFromServer has two paths. When
 * V_NoviceTips is 0, it passes a fixed tutorial result string straight to RandResult_CallBack.
 * Otherwise it may log a tutorial event once, builds a Hashtable of spin parameters and posts
 * "spin" with RandResult_CallBack as the callback. Several one-shot selections are cleared as soon
 * as they are added, so each one goes with a single request. CheckAddIcon sorts the icon at a
 * position into the low, high or other list and stores a depth from GetDepth in m_AddIconDList.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 老虎机DB
/// </summary>
public partial class SlotsMachineDB : DataBase
{
    /// <summary>
    /// 从服务器生成
    /// </summary>
    public void F_RandFromServer()
    {
        // InitSlotsLine runs before both the tutorial path and the server path.
        InitSlotsLine();
        //如果是新手引导,调取新手返回数据
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            string returnString = "<root><result  icons=\"5,2,3,4,5,1,5,4,3,4,3,2,5,1,1\"  win=\"" + m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost + "\"  line=\"5,7,2,75|13,7,2,75|15,7,3,625\"  special=\"\"  plg=\"2000\"  exp=\"0\"  cutexp=\"0\"  /> </root>";
            // m_IfSpinOnce is set before the callback runs, as it is on the server path.
            m_IfSpinOnce = true;
            RandResult_CallBack(returnString);
            return;
        }
        else
        { //不是则判断是否过了一次新手引导
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
            {
                // Clearing V_TestSttep5 means the tracking event is sent at most once; level 1
                // sends it as "Tutorial" and higher levels as "Tutorial_Old".
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5 = false;
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("4_ClickSpin_N", "TutorialStep", "Tutorial", 1);
                }
            }
            else if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1 && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5 = false;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("4_ClickSpin_N", "TutorialStep", "Tutorial_Old", 1);
            }
        }
        NetManager.RequestCallbackStringTable requestCallback = RandResult_CallBack;
        Hashtable requestHashtable = new Hashtable();
        requestHashtable.Add("box", "1");                   //伪参数,无效参数
        requestHashtable.Add("line", m_lineNum);            //伪参数,无效参数
        requestHashtable.Add("bet", m_selMult);             //伪参数,无效参数   
        requestHashtable.Add("sid", m_NowMission.Id);     //活动ID,1亚马逊,2牛哔
        requestHashtable.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);       //玩家账户ID   
        requestHashtable.Add("dailyTask", "true");

        // The admin icon value goes with one request only and is then cleared.
        if (m_ControlMgr.m_PhoneHelper.AdminTestValue != null)
        {
            requestHashtable.Add("icons", m_ControlMgr.m_PhoneHelper.AdminTestValue);
            m_ControlMgr.m_PhoneHelper.AdminTestValue = null;
        }

        // The wild prop takes precedence: if both flags are set, only 1001 is sent and m_IfUseCoin
        // stays set for the next spin.
        if (m_IfUseWild)
        {
            m_IfUseWild = false;
            requestHashtable.Add("prop", 1001.ToString());
        }
        else if (m_IfUseCoin)
        {
            m_IfUseCoin = false;
            requestHashtable.Add("prop", 1002.ToString());
        }
        // All five branches send the same lookup from m_SellectFreeSpinIndexOne. Any other
        // m_FreeSpinSelectType leaves m_SendFreeSpinSelect pending.
        if (m_FreeSpinSelectType == 0 && m_SendFreeSpinSelect != -1)
        {
            requestHashtable.Add("selFree", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());
            m_SendFreeSpinSelect = -1;
        }
        else if (m_FreeSpinSelectType == 1 && m_SendFreeSpinSelect != -1)
        {
            requestHashtable.Add("selFree", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());
            m_SendFreeSpinSelect = -1;
        }
        else if (m_FreeSpinSelectType == 2 && m_SendFreeSpinSelect != -1)
        {
            requestHashtable.Add("selFree", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());
            m_SendFreeSpinSelect = -1;
        }
        else if (m_FreeSpinSelectType == 3 && m_SendFreeSpinSelect != -1)
        {
            requestHashtable.Add("selFree", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());
            m_SendFreeSpinSelect = -1;
        }
        else if (m_FreeSpinSelectType == 4 && m_SendFreeSpinSelect != -1)
        {
            requestHashtable.Add("selFree", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());
            m_SendFreeSpinSelect = -1;
        }

        // A jackpot choice is sent only while m_DoubleJackPotIconList has entries; otherwise it
        // stays pending for a later spin.
        if (m_DoubleJackPotIconList.Count > 0)
        {
            if (m_SelectedDoubleJackPot != -1)
            {
                requestHashtable.Add("selJackpot", m_SelectedDoubleJackPot.ToString());
                m_SelectedDoubleJackPot = -1;
            }
        }
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("spin", requestHashtable, requestCallback, true);

        m_IfSpinOnce = true;

        // AllSpinNum counts every spin sent to the server, while AllSpinBet below grows only for
        // paid spins.
        m_ControlMgr.m_PhoneHelper.AllSpinNum++;

        // Any active free spin, free spin count or respin count makes this spin free, so its bet
        // is not added.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin || m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
        {
            Debug.Log("本次SPIN免费");
        }
        else
        {
            m_ControlMgr.m_PhoneHelper.AllSpinBet += m_selMult;
        }
        Debug.LogError("SPIN发送");
    }

    /// <summary>
    /// 获取图层的Depth
    /// </summary>
    /// <param name="position">图片在集合里的位置</param>
    /// <param name="maxrank">图层数</param>
    /// <param name="rank">图层顺序</param>
    /// <returns>Depth值</returns>
    private int GetDepth(int position, int maxrank, int rank)
    {
        // The top rank gets one depth below every other layer. For example, with 5 icons per row,
        // 3 rows and maxrank 2, the result is -(5*3*2+1) = -31.
        if (rank == maxrank)
        {
            return -(m_IconInRowCount * m_RowCount * maxrank + 1);
        }
        else
        {
            int row = F_GetRowNum(position);
            int count = 0;
            // The icons of the rows before this one; for row 0 count is 0 and x equals position.
            for (int i = 0; i < row; i++)
            {
                count += m_IconEachRow[i];
            }
            // x is the column inside the row; for row 0, count is 0.
            int x = position - count;
            // j reverses the row order. Example with 5 icons per row, 3 rows, maxrank 2 and rank
            // 1: row 0, position 2 gives j=2 and x=2, so the depth is -(2*5*2+2+1+1*5) = -28.
            int j = m_RowCount - 1 - row;
            return -(j * m_IconInRowCount * maxrank + x + 1 + rank * m_IconInRowCount);
        }
    }
    /// <summary>
    /// 检查是否要添加图片
    /// </summary>
    /// <param name="i">图片的位置</param>
    private void CheckAddIcon(int i)
    {
        int depth = 0;
        // When both icon lists are empty, no depth is recorded.
        if (m_SlotsIconNumLow.Count > 0 || m_SlotsIconNumHigh.Count > 0)
        {
            // Low icons get rank 1, high icons rank 0, and all other icons rank 2, the single top
            // depth.
            if (m_SlotsIconNumLow.Contains(m_slotsIcon[i]))
            {
                // The ContainsKey check keeps the first depth for a position and avoids the
                // exception Dictionary.Add throws on a duplicate key.
                if (!m_AddIconDList.ContainsKey(i))
                {
                    depth = GetDepth(i, 2, 1);
                    m_AddIconDList.Add(i, depth);
                }
            }
            else if (m_SlotsIconNumHigh.Contains(m_slotsIcon[i]))
            {
                if (!m_AddIconDList.ContainsKey(i))
                {
                    depth = GetDepth(i, 2, 0);
                    m_AddIconDList.Add(i, depth);
                }
            }
            else
            {
                if (!m_AddIconDList.ContainsKey(i))
                {
                    depth = GetDepth(i, 2, 2);
                    m_AddIconDList.Add(i, depth);
                }
            }
        }
    }
}
