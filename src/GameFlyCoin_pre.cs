/*
 * Moves one coin along a curved three-point path from its current local position, through a
 * jittered midpoint, to m_end. The coin destroys itself when the tween step completes.
 */
using UnityEngine;

public class GameFlyCoin_pre : MonoBehaviour
{

    public Vector3 m_end;
    public Vector3 m_next;
    public float m_time;
    public Holoville.HOTween.EaseType m_ease;
    // Use this for initialization
    void Start()
    {
        Fly();
    }

    void DestroyEnd()
    {
        Destroy(gameObject);
    }

    public void Fly()
    {
        Vector3[] varPath = new Vector3[3];
        varPath[0] = transform.localPosition;
        // Adds a random offset of up to 50 units in x and y. The offset builds up on the field if
        // Fly runs more than once.
        m_next.x += Random.Range(-50f, 50f);
        m_next.y += Random.Range(-50f, 50f);
        varPath[1] = m_next;
        varPath[2] = m_end;
        Holoville.HOTween.HOTween.To(transform, m_time, new Holoville.HOTween.TweenParms().Prop("localPosition", new Holoville.HOTween.Plugins.PlugVector3Path(varPath, Holoville.HOTween.PathType.Curved))
            .Ease(m_ease)
            .OnStepComplete(DestroyEnd));
    }
}
