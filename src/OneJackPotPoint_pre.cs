using UnityEngine;

/// <summary>
/// One pickup of the one-jackpot bar: after a short delay it flies from its reel cell to the bar
/// head carrying its amount, tells the bar (EndWalletPoint) when it lands and removes itself.
/// </summary>
public class OneJackPotPoint_pre : ViewBase
{
    public UILabel NumLab;
    public GameObject PointEff;

    private Vector3 m_From;
    private Vector3 m_To;
    private int m_Num;

    private bool m_IfDelay = false;
    private float m_DelayTimeGo = 0;
    private float m_DelayTime = 0.1f;

    private bool m_IfMove = false;
    private float m_MoveTimeGo = 0;
    private float m_MoveTime = 0.6f;

    public void F_Init(float fromX, float fromY, float toX, float toY, int Num)
    {
        safeUseDB();
        m_From = new Vector3(fromX, fromY, -20);
        m_To = new Vector3(toX, toY, -20);
        m_Num = Num;
        transform.localPosition = m_From;
        if (NumLab != null)
        {
            NumLab.text = m_Num.ToString("n0");
        }
        m_IfDelay = true;
    }

    void Update()
    {
        if (m_IfDelay)
        {
            m_DelayTimeGo += Time.deltaTime;
            if (m_DelayTimeGo > m_DelayTime)
            {
                m_IfDelay = false;
                m_IfMove = true;
                m_MoveTimeGo = 0;
                if (PointEff != null)
                {
                    PointEff.SetActive(true);
                }
            }
        }
        if (m_IfMove)
        {
            m_MoveTimeGo += Time.deltaTime;
            float t = Mathf.Clamp01(m_MoveTimeGo / m_MoveTime);
            transform.localPosition = Vector3.Lerp(m_From, m_To, t);
            if (t >= 1f)
            {
                m_IfMove = false;
                MoveFinished();
            }
        }
    }

    private void MoveFinished()
    {
        // The bar is told before Destroy; the object goes at the end of the frame.
        if (transform.parent != null)
        {
            transform.parent.gameObject.SendMessage("EndWalletPoint", SendMessageOptions.DontRequireReceiver);
        }
        Destroy(gameObject);
    }
}
