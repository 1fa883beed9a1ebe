/*
 * Animates a collected point flying between two positions. F_Init sets the tween ends at z -20,
 * shows an effect chosen by CollectEff and starts a 0.1-second delay. Update then turns on the
 * position and scale tweens and the point effect once. TweenFinished tells the parent
 * "EndWalletPoint" and destroys this object.
 */
using UnityEngine;



public class CollectSpriteIcon_pre : ViewBase
{
	public GameObject[] EffLists;
	public TweenPosition DiaPointAnim;
	public TweenScale DiaPoingScale;
	public GameObject PointEff;

    private bool m_IfStartMove = false;
    private bool m_IfDelay = false;
    private float m_DelayTimeGo = 0;
    private float m_DelayTime = 0.1f;

	void Start () 
	{
		safeUseDB();
	}

    void Update()
    {
        if (m_IfDelay)
        {
            m_DelayTimeGo += Time.deltaTime;
            if (m_DelayTimeGo > m_DelayTime)
            {
                m_DelayTimeGo = 0;
                m_IfDelay = false;
                // The delay hands off to the move flag, which Update clears on the same frame so
                // the tweens are enabled once.
                m_IfStartMove = true;
            }
        }
        if (m_IfStartMove)
        {
            m_IfStartMove = false;
            DiaPointAnim.enabled = true;
            DiaPoingScale.enabled = true;
			PointEff.SetActive(true);
        }
    }

    public void F_Init(float fromX, float fromY, float toX, float toY)
    {
        safeUseDB();
        DiaPointAnim.from = new Vector3(fromX, fromY, -20);
        DiaPointAnim.to = new Vector3(toX, toY, -20);
        m_IfDelay = true;
		if(m_ControlMgr.m_DBMgr.m_slotsDB.CollectEff >= 1)
		{
			// CollectEff is 1-based: 2 shows EffLists[1], and 0 or less shows no effect.
			EffLists[m_ControlMgr.m_DBMgr.m_slotsDB.CollectEff-1].SetActive(true);
		}
    }

	void TweenFinished()
	{
        transform.parent.SendMessage("EndWalletPoint");
        // Destroy runs after the message, so the parent is notified while this object still
        // exists.
        Destroy(gameObject);
	}

    void TweenFinish()
    {
        int num = 0;
        foreach (int sum in m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotPos.Keys)
        {
            num = num + m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotPos[sum];
        }
    }
}
