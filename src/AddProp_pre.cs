/*
 * Start reads the prop type, amount and guide flag from the slots database, then Update drives two
 * timers: the first reveals the amount label, and the second, armed by a fade-end callback during
 * the guide, sends StopAutoSpinOutSide and closes. Each fade end sends GetBuyPropResult with 0.
 */
using System;

/// <summary>
/// Granted-item animation. Prop 1001 uses the Wild visuals and 1002 the Double visuals. The value
/// label appears after 3 s; AlphaEnd* then adds the prop to the count and, during the novice guide, closes 3 s
/// later.
/// </summary>
public class AddProp_pre : ViewBase, AlertHandler, EventHandler
{
    public UnityEngine.GameObject WildEff;
    public UnityEngine.GameObject DoubleEff;
    public UnityEngine.GameObject WildHand;
    public UnityEngine.GameObject DoubleHand;
    public UILabel WildAddLab;
    public UILabel DoubleAddLab;

    public UnityEngine.GameObject AddBG;
    public UnityEngine.GameObject WildLab;
    public UnityEngine.GameObject DoubleLab;
    public UnityEngine.GameObject EndLab;

    public UnityEngine.AudioClip CloseSound;

    private float m_DelayAddTime = 3f;
    /// <summary>
    /// In the guide the close waits this long, 6 seconds, measured from the fade end.
    /// </summary>
    private float m_DelayAddTime2 = 6f;

    /// <summary>
    /// 1 for prop 1001 and 2 for 1002; any other V_AddPropType leaves 0, so no effect or label is
    /// shown.
    /// </summary>
    private int m_AddPropType = 0;

    private bool m_IfStartNovice = false;
    private bool m_DelayAddNum = false;
    private float m_DelayAddGo = 0f;

    private bool m_DelayAddNum2 = false;
    private float m_DelayAddGo2 = 0f;

    // Use this for initialization
    private void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropType == 1001)
        {
            m_AddPropType = 1;
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropType == 1002)
        {
            m_AddPropType = 2;
        }

        m_IfStartNovice = m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGuidProp;

        StartAddAnim();
    }

    private void StartAddAnim()
    {
        if (m_AddPropType == 1)
        {
            WildEff.SetActive(true);
        }
        else if (m_AddPropType == 2)
        {
            DoubleEff.SetActive(true);
        }

        m_DelayAddNum = true;
    }

    private void Update()
    {
        if (m_DelayAddNum)
        {
            m_DelayAddGo += UnityEngine.Time.deltaTime;
            // The flag is cleared and the counter reset so the label is set only once.
            if (m_DelayAddGo > m_DelayAddTime)
            {
                m_DelayAddGo = 0;
                m_DelayAddNum = false;
                if (m_AddPropType == 1)
                {
                    WildAddLab.text = "+" + m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropValue.ToString();
                    WildAddLab.gameObject.SetActive(true);
                }
                else if (m_AddPropType == 2)
                {
                    DoubleAddLab.text = "+" + m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropValue.ToString();
                    DoubleAddLab.gameObject.SetActive(true);
                }
            }
        }

        if (m_DelayAddNum2)
        {
            m_DelayAddGo2 += UnityEngine.Time.deltaTime;
            if (m_DelayAddGo2 > m_DelayAddTime2)
            {
                m_DelayAddGo2 = 0;
                m_DelayAddNum2 = false;
                // StopAutoSpinOutSide is sent before OnClickClose returns Cancel.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopAutoSpinOutSide, null, null);
                OnClickClose();
            }
        }
    }

    private void AlphaEndWild()
    {
        WildAddLab.gameObject.SetActive(false);

        // The prop granted is added to the count when the label's fade ends, not when the alert opens.
        m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(1001, m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1001) + m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropValue);

        // In the guide the alert stays open showing AddBG and the tip label and clears
        // V_IfNoviceTipsFifthth; otherwise it closes at once. For example, a count of 2 plus a
        // V_AddPropValue of 5 stores 7.
        if (m_IfStartNovice)
        {
            AddBG.SetActive(true);
            WildLab.SetActive(true);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsFifthth = 0;

            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0", null);
            m_DelayAddNum2 = true;
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0", null);

            OnClickClose();
        }

    }
    private void AlphaEndDouble()
    {
        DoubleAddLab.gameObject.SetActive(false);

        m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(1002, m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1002) + m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropValue);

        // Same as the Wild path for prop 1002, clearing V_IfNoviceTipsSixth; outside the guide it
        // closes before sending GetBuyPropResult, the reverse of the Wild order.
        if (m_IfStartNovice)
        {
            AddBG.SetActive(true);
            DoubleLab.SetActive(true);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsSixth = 0;

            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0", null);
            m_DelayAddNum2 = true;
        }
        else
        {
            this.OnClickClose();

            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0", null);
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
        return;
    }

    public void F_ShowAlert(string Parameter)
    {
    }
    public void F_ClosedAlert()
    {
    }
    private void OnClickCollect()
    {
    }

    private void OnClickClose()
    {
        // The close sound plays unless V_Effect is 0.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound, false);
        }

        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
    }
}
