/*
 * Shows the Facebook invite pop-up. On open it builds rows from LvDB's friend map when that map
 * holds any friends; otherwise it asks Facebook for them if the player is logged in, and the
 * answer comes back as GetFBFriendOK or GetFBFriendNotOK. If neither applies, it shows the
 * no-friend panel. The rows call OnAddInvite and OnRemoveInvite, which keep the id list and the
 * count label in step. A successful invite closes the pop-up; a failed one only hides the wait
 * animation.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Invite pop-up: lists the Facebook friends who can be invited, all ticked at first; the rows'
/// tick and add buttons move a friend in and out of the invite list, and Invite sends the
/// Facebook request to the ticked friends.
/// </summary>
public class InviteSystem_pre : ViewBase, AlertHandler, EventHandler
{
    public AudioClip CloseSound;
    public GameObject WaitAnim;
    public GameObject NoFriendPanel;
    public UIGrid InviteListGrid;
    public Transform InviteListRoot;
    public GameObject InviteItemObj;
    public UILabel InviteNumLab;

    /// <summary>
    /// Ids of the ticked friends, with no duplicates; it is emptied each time the rows are rebuilt.
    /// </summary>
    private List<string> m_FBIDInviteList = new List<string>();
    private List<InviteInfo_pre> m_InviteInfoScr = new List<InviteInfo_pre>();

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.GetFBFriendOK, this);
        RegisterEventHandle(EM_GAMEEVENT.GetFBFriendNotOK, this);
        RegisterEventHandle(EM_GAMEEVENT.InviteSuccessOk, this);
        RegisterEventHandle(EM_GAMEEVENT.InviteSuccessNotOk, this);

        NoFriendPanel.SetActive(false);
        // A null or empty friend map falls through to the Facebook request, which is made only
        // when the player is logged in.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_Friend != null && m_ControlMgr.m_DBMgr.m_LvDB.V_Friend.Count > 0)
        {
            ShowInviteList();
        }
        else if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            WaitAnim.SetActive(true);
            m_ControlMgr.m_FbHelper.FB_GetUserFriend();
        }
        else
        {
            NoFriendPanel.SetActive(true);
        }
        ShowInviteNum();
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        // Closing from outside takes the close button's path, so the close sound plays and the
        // events are unregistered there too.
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.EscCloseAlert:
            // A successful invite closes the pop-up just as the Esc key does.
            case EM_GAMEEVENT.InviteSuccessOk:
                OnClickClose();
                break;
            case EM_GAMEEVENT.GetFBFriendOK:
                ShowInviteList();
                break;
            case EM_GAMEEVENT.GetFBFriendNotOK:
                WaitAnim.SetActive(false);
                NoFriendPanel.SetActive(true);
                break;
            case EM_GAMEEVENT.InviteSuccessNotOk:
                WaitAnim.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// V_Friend maps a friend's id to [name, picture url].
    /// </summary>
    private void ShowInviteList()
    {
        WaitAnim.SetActive(false);
        // Rows and ticked ids are both cleared first, so a repeated GetFBFriendOK rebuilds the
        // list rather than adding to it. Every friend is then ticked again through its row.
        CleanInviteList();
        int index = 0;
        foreach (KeyValuePair<string, List<string>> friend in m_ControlMgr.m_DBMgr.m_LvDB.V_Friend)
        {
            GameObject tempObj = Instantiate(InviteItemObj) as GameObject;
            tempObj.name = "Invite_" + index;
            tempObj.transform.parent = InviteListRoot;
            tempObj.transform.localPosition = new Vector3(0, 0, -1);
            tempObj.transform.localScale = new Vector3(1, 1, 1);
            InviteInfo_pre temp = tempObj.GetComponent<InviteInfo_pre>();
            if (temp != null)
            {
                temp.F_initInviteInfo(friend.Key, friend.Value[0], friend.Value[1], gameObject);
                m_InviteInfoScr.Add(temp);
                // Ticking the row puts the friend in the list through OnAddInvite.
                temp.OnClickAdd();
                temp.F_StartGetIcon();
            }
            index++;
        }
        // The no-friend panel shows when no row got an InviteInfo_pre component, for example when
        // the friend map is empty.
        NoFriendPanel.SetActive(m_InviteInfoScr.Count == 0);
        // Every row was placed at the origin above; the grid spreads them out when it next
        // repositions.
        InviteListGrid.repositionNow = true;
        ShowInviteNum();
    }

    public void OnAddInvite(string FBID)
    {
        // A friend ticked twice is stored once, so the label counts distinct friends.
        if (!m_FBIDInviteList.Contains(FBID))
        {
            m_FBIDInviteList.Add(FBID);
        }
        ShowInviteNum();
    }

    public void OnRemoveInvite(string FBID)
    {
        // Removing an id that is not in the list changes nothing but refreshes the label.
        m_FBIDInviteList.Remove(FBID);
        ShowInviteNum();
    }

    private void ShowInviteNum()
    {
        InviteNumLab.text = m_FBIDInviteList.Count.ToString();
    }

    private void OnClickInvite()
    {
        // Nothing is sent when no friend is ticked.
        if (m_FBIDInviteList.Count == 0)
        {
            return;
        }
        // The wait animation stays up until InviteSuccessNotOk hides it or InviteSuccessOk closes
        // the pop-up.
        WaitAnim.SetActive(true);
        m_ControlMgr.m_PhoneHelper.F_FBInvitFriend(m_FBIDInviteList.ToArray());
    }

    private void CleanInviteList()
    {
        for (int i = 0; i < m_InviteInfoScr.Count; i++)
        {
            Destroy(m_InviteInfoScr[i].gameObject);
        }
        m_InviteInfoScr.Clear();
        m_FBIDInviteList.Clear();
    }

    private void OnClickClose()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound, false);
        }
        // Unregistering before returning Cancel stops later events from reaching this closed
        // pop-up.
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
    }
}
