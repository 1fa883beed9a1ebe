using UnityEngine;

/// <summary>
/// The first-game tutorial on the machine screen, shown while the player has not finished it
/// (SettingDB.V_NoviceTips 0). It points at the bet buttons and the spin button in turn:
/// raise the bet (OnAddOK), lower it (OnMinusOK), spin (OnSpin); when that spin has ended
/// (OnSpinOK) it shows its last tip, marks the tutorial done and closes.
/// </summary>
public class NoviceTipsGame_pre : ViewBase
{
    /// <summary>
    /// One tip per step: 0 raise the bet, 1 lower the bet, 2 spin, 3 done.
    /// </summary>
    public GameObject[] TipsSteps;
    public float DoneTime = 3.0f;

    private const int StepAdd = 0;
    private const int StepMinus = 1;
    private const int StepSpin = 2;
    private const int StepDone = 3;

    // -1 while no tip is shown.
    private int m_Step = -1;
    private bool m_IfSpining = false;

    public void F_Init()
    {
        safeUseDB();
        m_IfSpining = false;
        gameObject.SetActive(true);
        ShowStep(StepAdd);
    }

    public void OnAddOK()
    {
        if (m_Step == StepAdd)
        {
            ShowStep(StepMinus);
        }
    }

    public void OnMinusOK()
    {
        if (m_Step == StepMinus)
        {
            ShowStep(StepSpin);
        }
    }

    /// <summary>
    /// A spin ends the pointing at buttons, whichever tip was up.
    /// </summary>
    public void OnSpin()
    {
        if (m_Step >= StepAdd && m_Step <= StepSpin)
        {
            m_IfSpining = true;
            ShowStep(-1);
        }
    }

    public void OnSpinOK()
    {
        if (!m_IfSpining)
        {
            return;
        }
        m_IfSpining = false;
        ShowStep(StepDone);
        m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
        m_ControlMgr.m_DBMgr.m_SettingDB.SaveNoviceTipsInfo();
        Invoke("CloseTips", DoneTime);
    }

    void CloseTips()
    {
        ShowStep(-1);
        gameObject.SetActive(false);
    }

    private void ShowStep(int Step)
    {
        m_Step = Step;
        for (int i = 0; i < TipsSteps.Length; i++)
        {
            if (TipsSteps[i] != null)
            {
                TipsSteps[i].SetActive(i == Step);
            }
        }
    }
}
