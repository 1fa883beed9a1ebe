/*
 * Shows an update prompt. `F_ShowAlert` sets a flag, and `Start` reads that flag to fill the
 * labels either from the phone helper's update message or from DB string entries. Yes goes either
 * to the update link or to `F_GooglePlayPay(0)`. No and `F_ClosedAlert` share `OnClickClose`,
 * which unregisters this view, sends `CheckVerOk` and reports `forgo` to the alert manager. The
 * flag only affects the text if `F_ShowAlert` runs before `Start`.
 */
using System;
using UnityEngine;

public class NeedUpdateVer_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject First;
    public GameObject Second;
    public UILabel InfoLab;
    public UILabel YesBtnLab;
    public UILabel NoBtnLab;
    private bool m_IsPlayNewMission;

    /// <summary>
    /// An update URL that is not empty takes priority. Only when that URL is empty does the pay
    /// call with argument 0 run.
    /// </summary>
    private void OnClickYes()
    {
        if (m_ControlMgr.m_PhoneHelper.m_UpdateUrl != string.Empty)
        {
            m_ControlMgr.m_PhoneHelper.F_GotoNewPlayLike();
        }
        else
        {
            m_ControlMgr.m_PhoneHelper.F_GooglePlayPay(0);
        }
    }

    /// <summary>
    /// Unregistering first means no further Esc events reach this view once `CheckVerOk` is sent
    /// and the alert result is set.
    /// </summary>
    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckVerOk, null, null);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }

    private void OnClickNo()
    {
        OnClickClose();
    }

    public void F_ShowAlert(string Parameter)
    {
        // A parameter of "1" selects the play-needs-update text, and any other integer selects the
        // version-change text. A non-numeric parameter makes `int.Parse` throw.
        m_IsPlayNewMission = int.Parse(Parameter) == 1;
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }



    void Start()
    {
        safeUseDB();
        this.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        if (m_IsPlayNewMission)
        {
            ShowWantPlayNeedUpdate();
        }
        else
        {
            ShowVerChange();
        }


    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
    }

    private void ShowVerChange()
    {
        if (m_ControlMgr.m_PhoneHelper.m_UpdateMsg != String.Empty)
        {
            // For a message like "A_B" the `Second` panel shows "B", and "A_B_C" also shows "B". A
            // message with no underscore, such as "A", shows in full on the `First` panel.
            string[] tempArray = m_ControlMgr.m_PhoneHelper.m_UpdateMsg.Split(new char[] { '_' });
            if (tempArray.Length > 1)
            {
                Second.SetActive(true);
                this.InfoLab.text = tempArray[1];
            }
            else
            {
                First.SetActive(true);
                this.InfoLab.text = m_ControlMgr.m_PhoneHelper.m_UpdateMsg;
            }
        }
        else
        {
            First.SetActive(true);
            this.InfoLab.text = 
            m_ControlMgr.m_DBMgr.F_GetStrById(10011);
        }
        this.YesBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
        this.NoBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(30018);
    }

    private void ShowWantPlayNeedUpdate()
    {
        First.SetActive(true);
        this.InfoLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10058);
        this.YesBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
        this.NoBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10059);
    }
}
