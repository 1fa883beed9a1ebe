/*
 * Shows a spin effect as a child of this object while waiting and removes it on request.
 * F_StartPlay creates at most one effect instance, and F_StopPlay destroys it so that a later
 * start can create a new one.
 */
using UnityEngine;

public class WaitSpin_pre : MonoBehaviour
{
    public GameObject SpinEff;
    private GameObject m_IconEff;

    public void F_StopPlay() {
        Destroy(m_IconEff);
    }

    public void F_StartPlay() {
        if (m_IconEff == null) {
            m_IconEff = (GameObject)Instantiate(SpinEff);
            m_IconEff.name = "SpinEff";
            m_IconEff.transform.parent = this.transform;
            m_IconEff.transform.localPosition = new Vector3(7, 0, 0);
            m_IconEff.transform.localScale = new Vector3(0.65f, 1, 1);
        }
    }
}
