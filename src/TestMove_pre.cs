/*
 * Flies this object endlessly along curved three-point HOTween paths, from its position through
 * m_next to m_end. On each completion it jumps to (600, 300, 0), picks a new random midpoint and
 * duration, and cycles the easing through IndexList.
 */
using UnityEngine;
using Holoville.HOTween;

public class TestMove_pre : MonoBehaviour
{
    public Vector3 m_end;
    public Vector3 m_next;
    //变向点
    public int[] IndexList;
    public float m_time = 0;
    public EaseType m_ease;
    public int index = 0;
    void Start()
    {
        m_time = Random.Range(4f, 5f);
        float x = -300;
        float y = 250;
        m_next.x = x;
        m_next.y = y;
        
        Fly();
    }


    void DestroyEnd()
    {
        index += 1;
        // index grows before use, so the first restart takes IndexList[1 % Length]; an empty
        // IndexList makes the modulo throw.
        m_ease = (EaseType)IndexList[index % IndexList.Length];
        transform.localPosition = new Vector3(600, 300, 0);
        m_time = Random.Range(4f, 5f);
        float x = Random.Range(-300f, 500f);
        float y = Random.Range(-200f, 300f);
        m_next.x = x;
        m_next.y = y;
        Fly();
    }
    public void Fly()
    {
        Vector3[] path = new Vector3[3] { transform.localPosition, m_next, m_end };
        HOTween.To(transform, m_time,
            new TweenParms().Prop("localPosition", new Holoville.HOTween.Plugins.PlugVector3Path(path, PathType.Curved)).Ease(m_ease).OnStepComplete(DestroyEnd));
    }
}
