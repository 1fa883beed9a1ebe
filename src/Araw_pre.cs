/*
 * Gives a rigidbody a small spin on each trigger hit, then freezes it and snaps it upright once
 * its rotation swings to zero or below.
 */
using UnityEngine;

public class Araw_pre : MonoBehaviour
{
    public Rigidbody arrow;
    bool m_IfStartWork;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (m_IfStartWork)
        {
            // localRotation.z is the quaternion's z component, not an angle in degrees.
            if (transform.localRotation.z <= 0)
            {
                arrow.freezeRotation = true;
                transform.localRotation = Quaternion.identity;
            }
        }
    }

    void OnTriggerEnter(Collider e)
    {
        if (!m_IfStartWork)
        {
            m_IfStartWork = true;
        }
        // Every trigger entry adds negative z torque, the first one included.
        arrow.AddTorque(new Vector3(0, 0, -0.3f));
    }
}
