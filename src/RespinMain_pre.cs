using UnityEngine;

/// <summary>
/// One cell held through a respin: shows the held symbol with its respin effect. Each start
/// (Init, then StartAdmin for every later respin of the series) plays the effect and reports to
/// SlotsRewardMgr: FirstEndRespin once the effect is up, EndRespin when it has played.
/// </summary>
public class RespinMain_pre : ViewBase
{
    public UISprite IconSpr;
    public GameObject RespinEff;

    private GameObject m_Father;
    private int m_Icon;

    private float m_FirstEndTime = 1.0f;
    private float m_EndTime = 2.0f;

    /// <summary>
    /// Icon is the held symbol's id, which is its sprite name in the reel atlas.
    /// </summary>
    public void Init(int Icon, GameObject father)
    {
        safeUseDB();
        m_Icon = Icon;
        m_Father = father;
        if (IconSpr != null)
        {
            IconSpr.spriteName = m_Icon.ToString();
            IconSpr.MakePixelPerfect();
            IconSpr.enabled = true;
        }
        StartAdmin();
    }

    public void StartAdmin()
    {
        if (RespinEff != null)
        {
            RespinEff.SetActive(false);
            RespinEff.SetActive(true);
        }
        CancelInvoke("FirstEnd");
        CancelInvoke("End");
        Invoke("FirstEnd", m_FirstEndTime);
        Invoke("End", m_EndTime);
    }

    void FirstEnd()
    {
        if (m_Father != null)
        {
            m_Father.SendMessage("FirstEndRespin");
        }
    }

    void End()
    {
        if (m_Father != null)
        {
            m_Father.SendMessage("EndRespin");
        }
    }
}
