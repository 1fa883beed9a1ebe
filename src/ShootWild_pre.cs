using UnityEngine;

/// <summary>
/// One wild shot: flies from where SlotsRewardMgr placed it to the target cell, then reports the
/// cell (CleanShootWildObjAndCreatWild), which leaves a wild there. The shot stays hidden at the
/// target until SlotsRewardMgr removes all shots after the last one lands.
/// </summary>
public class ShootWild_pre : ViewBase
{
    public GameObject ShootEff;
    public GameObject HitEff;

    private int m_Index;
    private Vector3 m_From;
    private Vector3 m_To;
    private bool m_IfMove = false;
    private float m_MoveTimeGo = 0;
    private float m_MoveTime = 0.5f;

    private AudioClip m_ShootAudio;

    /// <summary>
    /// Index is the target cell; toX and toY are its position in the parent's space.
    /// </summary>
    public void F_Init(int Index, float toX, float toY)
    {
        safeUseDB();
        m_Index = Index;
        m_From = transform.localPosition;
        m_To = new Vector3(toX, toY, m_From.z);
        m_MoveTimeGo = 0;
        m_IfMove = true;
        if (ShootEff != null)
        {
            ShootEff.SetActive(true);
        }
        initSoundEff();
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_ShootAudio != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ShootAudio, false);
        }
    }

    void Update()
    {
        if (m_IfMove)
        {
            m_MoveTimeGo += Time.deltaTime;
            float t = Mathf.Clamp01(m_MoveTimeGo / m_MoveTime);
            transform.localPosition = Vector3.Lerp(m_From, m_To, t);
            if (t >= 1f)
            {
                m_IfMove = false;
                ShootEnd();
            }
        }
    }

    private void ShootEnd()
    {
        if (ShootEff != null)
        {
            ShootEff.SetActive(false);
        }
        if (HitEff != null)
        {
            HitEff.SetActive(true);
        }
        if (transform.parent != null)
        {
            transform.parent.gameObject.SendMessage("CleanShootWildObjAndCreatWild", m_Index, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void initSoundEff()
    {
        string misName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_ShootAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(misName, "ShootWild");
    }
}
