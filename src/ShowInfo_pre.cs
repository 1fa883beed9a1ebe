/*
 * Switches between a first object and a second tweened view, either on click or automatically.
 * While the second view is shown, Update flips back after m_showTime seconds. MoveEnd brings back
 * FirstObj and RaceBox only when the toggle is off, so it does nothing after a forward play.
 */
using UnityEngine;

public class ShowInfo_pre : MonoBehaviour
{
    public GameObject FirstObj;
    public TweenPosition SecondTween;
    public BoxCollider RaceBox;
    private bool m_IfShowInfo = false;

    private bool m_IfShowInfo1 = true;//如果为false则屏蔽自动跳动函数
    private bool m_IfShowInfo2 = true;//如果为false则屏蔽自动跳动函数

    private float m_showGo = 0;
    private float m_showTime = 6;

    void Start()
    {
    }

    void Update()
    {
        //自动跳动一段时间
        if (m_IfShowInfo && m_IfShowInfo1 && m_IfShowInfo2)
        {
            m_showGo += Time.deltaTime;
            // The timer resets only when it fires, so with m_showTime 6 the flip comes after just
            // over six seconds of showing.
            if (m_showGo > m_showTime)
            {
                m_showGo = 0;
                OnClickFirst();
            }
        }
    }
    //动画执行完成
    void MoveEnd()
    {
        if (!m_IfShowInfo)
        {
            FirstObj.SetActive(true);
            RaceBox.enabled = true;
        }
    }
    //点击跳转
    void OnClickFirst()
    {
        if (m_IfShowInfo)
        {
            m_IfShowInfo = false;
            SecondTween.Play(false);
        }
        else
        {
            m_IfShowInfo = true;
            FirstObj.SetActive(false);
            SecondTween.Play(true);
        }
    }
}
