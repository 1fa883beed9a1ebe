/*
 * Keeps a tick sprite in step with RaceDB.V_IfSendMeResule. Start copies the stored value to the
 * sprite, and each click flips the sprite and writes the new value back.
 */
using UnityEngine;

public class RaceEndMove_pre : ViewBase
{
    public UISprite YesSellect;

    // Use this for initialization
    void Start()
    {
        safeUseDB();

        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IfSendMeResule)
        {
            YesSellect.enabled = true;
        }
        else
        {
            YesSellect.enabled = false;
        }
    }

    void Update()
    {

    }

    void OnClickSend()
    {
        YesSellect.enabled = !YesSellect.enabled;
        m_ControlMgr.m_DBMgr.m_RaceDB.V_IfSendMeResule = YesSellect.enabled;
    }
}
