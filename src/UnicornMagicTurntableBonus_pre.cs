/*
 * A free-spin result screen: the parameter "0" to "3" shows one of four objects, and any other
 * value shows none. Each label shows the free-spin count. The START collider is enabled two
 * seconds later. Closing opens the mini game when its object is showing and otherwise sends
 * CanSpin, and both paths return forgo.
 */
using UnityEngine;
using System.Security.Cryptography;

public class UnicornMagicTurntableBonus_pre : ViewBase, AlertHandler
{
    public GameObject Wild;
    public GameObject Gril;
    public GameObject Man;
    public GameObject xiaoyouxi;
    public BoxCollider STARTCollider;
    public UILabel[] FreeSpinText;
    public void F_ShowAlert(string Parameter)
    {
        switch (Parameter)
        {
            case "0":
                Wild.SetActive(true);
                break;
            case "1":
                Gril.SetActive(true);
                break;
            case "2":
                Man.SetActive(true);
                break;
            case "3":
                xiaoyouxi.SetActive(true);
                break;
        }

        foreach (UILabel lable in FreeSpinText)
        {
            lable.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin.ToString();
        }
        // STARTCollider is enabled only here, two seconds after the result is shown.
        Invoke("SetSTARTCollider", 2f);
    }

    public void SetSTARTCollider()
    {
        STARTCollider.enabled = true;
    }


    public void OnClickClose()
    {
        // When the mini game result is showing, the mini game pop-up is opened before this screen
        // returns its result; the mini game hands the spin back when it pays.
        if (xiaoyouxi.activeSelf)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnicornMagicMiniGame, string.Empty, null, string.Empty);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty);
    }
}
