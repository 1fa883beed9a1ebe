/*
 * Shows the name of the machine pack being downloaded and its progress, refreshed on opening and
 * on every frame from ResHelper, and closes itself as Cancel once ResHelper no longer reports a
 * download.
 */
using UnityEngine;

/// <summary>
/// Pop-up that shows the machine pack being downloaded and how far the download has come.
/// </summary>
public class DownLoadInfo_pre : ViewBase, AlertHandler
{
    public UILabel NameLab;
    public UILabel ProgressLab;
    public UISlider DownLoadSlider;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        ShowProgress();
    }

    void Update()
    {
        ShowProgress();
    }

    void ShowProgress()
    {
        float progress = 0f;
        if (m_ControlMgr.m_ResHelper.downRes != null)
        {
            // Capped below full, so a finished download still reads 99% (progress 1.0 shows
            // "99%").
            progress = Mathf.Min(m_ControlMgr.m_ResHelper.downRes.progress, 0.99f);
        }
        NameLab.text = m_ControlMgr.m_ResHelper.V_DownLoadName;
        DownLoadSlider.sliderValue = progress;
        ProgressLab.text = (progress * 100).ToString("n0") + "%";
        if (!m_ControlMgr.m_ResHelper.V_IsDownFile)
        {
            OnClickClose();
        }
    }

    void OnClickClose()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty);
        // Stops Update, so the result is not set again on every later frame.
        enabled = false;
    }
}
