/*
 * Spawns a coin-fly effect under this object and first plays a sound when the effects setting is
 * not zero. It uses FlyCoin2 when PhoneHelper.ScenceType is "2" and that prefab is set, and
 * FlyCoin otherwise.
 */
using UnityEngine;

public class ScenceAddCoins_pre : ViewBase
{
    public GameObject FlyCoin;
    public GameObject FlyCoin2;
    public AudioClip FlyCoinsAudioClip;

    // Use this for initialization
    void Start()
    {
        safeUseDB();
    }

    public void F_StartPlay()
    {
        playWinAudio();
        GameObject obj;
        if (m_ControlMgr.m_PhoneHelper.ScenceType == "2" && FlyCoin2 != null)
        {
            obj = (GameObject)GameObject.Instantiate(FlyCoin2);
        }
        else
        {
            obj = (GameObject)GameObject.Instantiate(FlyCoin);
        }
        obj.name = "CoinsFlyEff";
        // Each call makes a new instance at the parent's origin with unit scale and a z of -251.
        // Nothing here removes it.
        obj.transform.parent = this.transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(0, 0, -251);
    }

    void playWinAudio()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(FlyCoinsAudioClip, false);
    }
}
