/*
 * Shows a modal error or notice popup whose title, body and button text are chosen by an
 * EM_ErrType code. A caller passes the code as a numeric string to F_ShowAlert, which stores it
 * and fills three cached strings from the string table or other DB values. Start then copies those
 * strings into the labels. Closing runs OnClickClose, which may resync missions, plays a sound,
 * may chain a VIP popup, runs a per-type action such as a scene change, and reports Cancel to the
 * alert manager.
 */
using UnityEngine;
using System;

/// <summary>
/// 显示错误弹窗
/// </summary>
public class GameSysErr_pre : ViewBase, AlertHandler ,EventHandler {

    #region unity参数
    public UILabel FBBTitle2;
    public UILabel TitleLab;
    public UILabel InfoLab;
    public UILabel BtnLab;

    public AudioClip CloseSound;

    #endregion

    #region 变量
    /// <summary>
    /// Holds the type last set by F_ShowAlert. It starts as the enum's zero value, so closing
    /// before any F_ShowAlert call runs the close switches with that value.
    /// </summary>
    private EM_ErrType m_IsErrType = new EM_ErrType();

    /// <summary>
    /// These three strings are written only by SetInfoValue and read only in Start. A case that
    /// leaves one untouched keeps its earlier value, which is empty unless a prior F_ShowAlert call
    /// set it.
    /// </summary>
    private string m_titleStr = string.Empty;

    private string m_InfoStr = string.Empty;

    private string m_BtnStr = string.Empty;

    #endregion

    #region 方法

    // Use this for initialization
    void Start()
    {
        safeUseDB();

        // Lets an EscCloseAlert event close this popup through HandleEventMsg; OnClickClose
        // removes the registration again.
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        // The labels are set only here, so F_ShowAlert must run before Start for its text to
        // appear. A later call changes the fields but not these labels, while FBBTitle2 is written
        // at once by SetInfoValue.
        TitleLab.text = m_titleStr;
        InfoLab.text = m_InfoStr;

        BtnLab.text = m_BtnStr;

    }

    /// <summary>
    /// 弹出弹窗 传string类型 写enum对应数值
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {

        // Parameter must be the enum's integer value as decimal text. int.Parse throws on null or
        // non-numeric text, and a number with no matching member falls to the default case and
        // leaves the strings unchanged.
        safeUseDB();

        //enum类型存ID
        m_IsErrType = (EM_ErrType)int.Parse(Parameter);
        //读表
        SetInfoValue();
    }

    /// <summary>
    /// 关闭弹窗
    /// </summary>
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }


    #endregion

    #region 事件处理
    /// <summary>
    /// 接受事件
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Only EscCloseAlert is acted on; other event ids are ignored.
        switch (EventId)
        {
            case EM_GAMEEVENT.EscCloseAlert:
                OnClickClose();
                break;
        }
    }


    /// <summary>
    /// Runs the reduced close actions of ErrOnCloseSpc and reports Cancel. It skips the sync,
    /// sound, VIP popup and unregistering that OnClickClose does.
    /// </summary>
    private void OnClickCloseForSpc()
    {
        ErrOnCloseSpc();
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
    }

    private void OnClickClose()
    {
        // Runs first, using the stored type, so the network popups resync before the sound, the
        // VIP check and the close actions.
        CheckMisInfoAgain();

        //播放音效
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // The sound plays only when the effect setting is non-zero.
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound, false);
        }

        // A pending VIP level-up opens a VipShowInfo alert with parameter "1" as this popup
        // closes. The flag is not cleared here.
        if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipLvUp)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.VipShowInfo, "1", null, string.Empty);
        }

        // After this, a later EscCloseAlert no longer reaches this popup.
        UnregisterObjEvent(this);
        ErrOnClose();

        //传回事件
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
    }

    /// <summary>
    /// Only the two network types act here. The object named "Camera" is looked up and, if it
    /// carries a ScenceView, its missions and payments are synced.
    /// </summary>
    private void CheckMisInfoAgain()
    {
        //网络不正常弹窗关闭之前
        if (m_IsErrType==EM_ErrType.NetConnectLost || m_IsErrType==EM_ErrType.NetConnectAgain)
        {
            if (GameObject.Find("Camera").GetComponent<ScenceView>())
            {
                GameObject.Find("Camera").GetComponent<ScenceView>().SyncMissionAndPay();
            }
        }
    }

    #endregion

    #region 内部方法
    /// <summary>
    /// 根据内容切换文本
    /// </summary>
    void SetInfoValue()
    {
        // Most cases read title, body and button from the string table by id. Some format live
        // values into the text, and a few take their text straight from DB or phone-helper fields.
        switch (m_IsErrType)
        {
            case EM_ErrType.GameIsPlayed:
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(30017);
                m_InfoStr = m_ControlMgr.m_DBMgr.F_GetStrById(30018);
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(30014);
                break;

            case EM_ErrType.NetConnectLost:
                // Besides choosing text, this case broadcasts NetWorkError. NetConnectAgain shows
                // the same text without the event.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.NetWorkError);
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(30040);
                m_InfoStr = m_ControlMgr.m_DBMgr.F_GetStrById(30041);
                m_BtnStr = "OK";
                break;

            case EM_ErrType.NetConnectAgain:
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(30040);
                m_InfoStr = m_ControlMgr.m_DBMgr.F_GetStrById(30041);
                m_BtnStr = "OK";
                break;

            case EM_ErrType.GameIsNotComp:
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(30009);
                m_InfoStr = m_ControlMgr.m_DBMgr.F_GetStrById(30010);
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(30016);
                break;

            case EM_ErrType.FBUserFirstLogin:
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(10032);
                // Fills the template with the Facebook bonus formatted as "n0" and with the game
                // name. Under an en-US culture, a bonus of 1500000 appears as "1,500,000".
                m_InfoStr = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10029), m_ControlMgr.m_DBMgr.m_LvDB.V_fbGetBonus.ToString("n0"), m_ControlMgr.m_PhoneHelper.m_GameName);
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(30013);

                //VIP判断
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipAddExp != "0")
                {
                    // The VIP gain is shown once, because the value is reset to "0" after display.
                    // A second showing of this type therefore clears FBBTitle2.
                    FBBTitle2.text = "Vip Points +" + m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipAddExp;
                    m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.VipAddExp = "0";
                }
                else
                {
                    //无增加vip乐贝 不显示
                    FBBTitle2.text = string.Empty;
                }

                break;

            case EM_ErrType.FBInitTimeOut:
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(30011);
                m_InfoStr = m_ControlMgr.m_DBMgr.F_GetStrById(30012);
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
                break;

            case EM_ErrType.FBUserLike:
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(10041);
                m_InfoStr = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10040), m_ControlMgr.m_PhoneHelper.m_GameName);
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
                break;

            case EM_ErrType.DownLoadResErr:
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(60026);
                m_InfoStr = m_ControlMgr.m_DBMgr.F_GetStrById(30012);
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
                break;
            case EM_ErrType.FreeSpaceNotEnough:
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(60026);
                m_InfoStr = m_ControlMgr.m_DBMgr.F_GetStrById(10063);
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
                break;

            // BagBonus changes nothing, so the popup keeps whatever text the fields already held.
            case EM_ErrType.BagBonus:
                break;
            case EM_ErrType.accountErr:
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(10079);
                m_InfoStr = m_ControlMgr.m_DBMgr.F_GetStrById(10078);
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(10018);
                break;
            case EM_ErrType.BonusErr:
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(60030);
                m_InfoStr = m_ControlMgr.m_DBMgr.F_GetStrById(60031);
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
                break;
            case EM_ErrType.LevelBetErr:
                // The title includes the current mission's HighRoller value with thousands
                // separators.
                m_titleStr = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60033), m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.HighRoller.ToString("n0"));
                m_InfoStr = m_ControlMgr.m_DBMgr.F_GetStrById(60034);
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
                break;

            case EM_ErrType.FBInvite:
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(10082);
                m_InfoStr = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10083), m_ControlMgr.m_DBMgr.m_FriendGiftDB.V_FBFriendInvitedNum, m_ControlMgr.m_DBMgr.m_FriendGiftDB.V_FBFriendInvitedBonus);
                // Besides setting text, this case grants the invite gift each time the popup is
                // shown with this type.
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(30013);

                //发到背包里
                m_ControlMgr.m_DBMgr.m_BagDB.F_GetGiftById(m_ControlMgr.m_DBMgr.m_FriendGiftDB.V_FBFriendInvitedID);
                break;
            // This case, MaintainNetWork and HadGetReward set no title, so the title is left from
            // a previous showing or stays empty.
            case EM_ErrType.StartGameBag:
                m_InfoStr = m_ControlMgr.m_DBMgr.m_BagDB.V_StartGameBagMsg;
                m_BtnStr = m_ControlMgr.m_DBMgr.m_BagDB.V_StartGameBagBtn;
                break;
            case EM_ErrType.StartGameGcm:
                m_InfoStr = m_ControlMgr.m_DBMgr.m_BagDB.V_gcmBagTex;
                m_BtnStr = m_ControlMgr.m_DBMgr.m_BagDB.V_m_gcmBagBtn;
                break;
            case EM_ErrType.MaintainNetWork:
                m_InfoStr = m_ControlMgr.m_PhoneHelper.V_MaintainText;
                m_BtnStr = m_ControlMgr.m_PhoneHelper.V_ManitainBtn;
                break;
            case EM_ErrType.HadGetReward:
                m_InfoStr = m_ControlMgr.m_DBMgr.F_GetStrById(10084);
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
                break;
            case EM_ErrType.LevelUnlock:
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(10312);
                // LevelUnlock and VipUnlock share a title id and both insert the mission DB's
                // unlock value; only their body templates differ.
                m_InfoStr = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10005), m_ControlMgr.m_DBMgr.m_MissionDB.V_UnlockValue);
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
                break;
            case EM_ErrType.FacebookUnlock:
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(10312);
                m_InfoStr = m_ControlMgr.m_DBMgr.F_GetStrById(10007);
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
                break;
            case EM_ErrType.VipUnlock:
                m_titleStr = m_ControlMgr.m_DBMgr.F_GetStrById(10312);
                m_InfoStr = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60035), m_ControlMgr.m_DBMgr.m_MissionDB.V_UnlockValue);
                m_BtnStr = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
                break;

            // Unlisted types leave all the strings as they were.
            default:
                break;
        }
    }

    /// <summary>
    /// 点击关闭的时候根据特殊条件切换
    /// </summary>
    void ErrOnClose()
    {
        // Only GameIsPlayed, FBInitTimeOut and accountErr act on close. They load the Game scene,
        // load the Quit scene, or send an email through the phone helper.
        switch (m_IsErrType)
        {
            case EM_ErrType.GameIsPlayed:

                m_ControlMgr.m_DBMgr.F_ChangeScence(ScenceName.Game.ToString());

                break;
            case EM_ErrType.NetConnectLost:
                break;

            case EM_ErrType.FBInitTimeOut:
                m_ControlMgr.m_DBMgr.F_ChangeScence(ScenceName.Quit.ToString());
                break;
            case EM_ErrType.accountErr:
                m_ControlMgr.m_PhoneHelper.F_SendEmail();
                break;

            default:
                break;
        }
    }


    /// <summary>
    /// 特殊弹窗逻辑关闭
    /// </summary>
    void ErrOnCloseSpc()
    {
        // Takes the same actions as ErrOnClose, except that GameIsPlayed gets no scene change
        // here.
        switch (m_IsErrType)
        {
            case EM_ErrType.NetConnectLost:
                
                break;
            case EM_ErrType.FBInitTimeOut:
                m_ControlMgr.m_DBMgr.F_ChangeScence(ScenceName.Quit.ToString());
                break;
            case EM_ErrType.accountErr:
                m_ControlMgr.m_PhoneHelper.F_SendEmail();
                break;

            default:
                break;
        }
    }

    #endregion
}
