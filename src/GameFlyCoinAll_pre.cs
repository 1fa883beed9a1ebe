/*
 * After Init(true), switches on a batch of coin objects one at a time at random intervals, then
 * stops. FlyAllEnd destroys the whole group.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameFlyCoinAll_pre : MonoBehaviour
{

    public List<GameObject> Flys = new List<GameObject>();

    /// <summary>
    /// Starts at 0.5, which is at least the gap drawn in Init, so the first coin normally appears
    /// on the first frame.
    /// </summary>
    float m_FlyTimeGo = 0.5f;
    float m_FlyTime = 0.2f;
    int m_FlyNumGo;
    bool m_IfStartFly;

    /// <summary>
    /// The number of entries to switch on, so Flys needs at least this many.
    /// </summary>
    int m_m_FlyNum = 4;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (m_IfStartFly)
        {
            m_FlyTimeGo += Time.deltaTime;
            if (m_FlyTimeGo > m_FlyTime)
            {
                Flys[m_FlyNumGo].SetActive(true);
                m_FlyNumGo++;
                // The timer restarts at zero and a new random gap of 0.2 to 0.5 seconds is drawn
                // for the next coin.
                m_FlyTimeGo = 0;
                m_FlyTime = Random.Range(0.2f, 0.5f);
                if (m_FlyNumGo >= m_m_FlyNum)
                {
                    m_IfStartFly = false;
                }
            }
        }
    }

    void FlyAllEnd()
    {
        Destroy(gameObject);
    }

    public void Init(bool fly)
    {
        m_IfStartFly = fly;
        m_FlyTime = Random.Range(0.2f,0.5f);
    }
}
