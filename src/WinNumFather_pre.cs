/*
 * Plays an emphasis animation on the win-number label. SetPlayEff arms it, and PlayAnim runs the
 * position, scale and colour tweens forward and shows the effect only when armed. StopWinNumAnim,
 * also triggered by StartSpin, disarms it and plays the tweens backward. Because stopping clears
 * the flag, SetPlayEff must be called again before each PlayAnim.
 */
using UnityEngine;

public class WinNumFather_pre : ViewBase, EventHandler
{
    public UILabel WinNumLable;

    public GameObject EffObj;

    bool PlayEff;

    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            StopWinNumAnim();
        }
    }

    public void SetPlayEff()
    {
        PlayEff = true;
    }

    public void PlayAnim()
    {
        // Without a prior SetPlayEff, the call does nothing.
        if (!PlayEff)
        {
            return;
        }

        GetComponent<TweenPosition>().Play(true);
        GetComponent<TweenScale>().Play(true);
        WinNumLable.gameObject.GetComponent<TweenColor>().Play(true);
        EffObj.SetActive(true);
    }

    public void StopWinNumAnim()
    {
        PlayEff = false;
        GetComponent<TweenPosition>().Play(false);
        GetComponent<TweenScale>().Play(false);
        WinNumLable.gameObject.GetComponent<TweenColor>().Play(false);
        EffObj.SetActive(false);
    }
}
