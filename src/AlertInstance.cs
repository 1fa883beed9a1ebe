/*
 * Spawns the alert prefab as a child when this object wakes, and hands its AlertManager to the
 * shared control manager so other views can reach it.
 */
using UnityEngine;

public class AlertInstance : ViewBase {

    public GameObject m_AlertMgrPre;

    void Awake()
    {
        safeUseDB();
        GameObject  tempAlert = Instantiate(m_AlertMgrPre) as GameObject;

        tempAlert.transform.parent = transform;

        AlertManager myAlert = tempAlert.GetComponentInChildren<AlertManager>();

        if (myAlert != null)
        {
            m_ControlMgr.m_AlertMgr = myAlert;
        }
    }



	void Update () {
	
	}
}
