/*
 * Shows one slot-reel symbol and switches its atlas, sprite, tint and scale according to the slot
 * database and game events. Start picks the base atlas and registers for events only when the
 * ReSpinNew, wild-change or Surf Cash features apply, and Update then polls the same feature
 * checks every frame. HandleEventMsg sets the CanChangeICONAlpha and CanChangeWildIcon flags that
 * the per-frame checks read. StartPropWildAnim, AlphaAnimEnd and ResetPropWildAnim run the prop
 * wild swap in order: fade out, show the wild sprite, then restore the saved sprite.
 */
using System;
using UnityEngine;

public class SlotsIcon_pre : ViewBase, EventHandler
{
    public UIAtlas IconAtlas;
    public UIAtlas IconAtlas2;
    public UIAtlas IconAtlas3;
    public UIAtlas IconAtlas4;
    public UIAtlas PropAtlas;//Prop Atlas
    public UISprite IconSprite;
    public TweenAlpha IconAlpha;

    /// <summary>
    /// Fade-in duration for the tween after the wild sprite has been shown, set to 2 seconds when
    /// the animation starts.
    /// </summary>
    private float m_OldIconAlphaTime;

    /// <summary>
    /// Sprite name saved before the wild swap; empty means there is nothing for ResetPropWildAnim
    /// to restore.
    /// </summary>
    private string m_OldSpritName = string.Empty;
    private bool m_IfStartAnim = false;
    /// <summary>
    /// True only between StartPropWildAnim and the first AlphaAnimEnd call, which separates the two
    /// phases of the animation.
    /// </summary>
    private bool m_IfStartAnimStart = false;
    /// <summary>
    /// Only values above 1 make AlphaAnimEnd restore the original sprite in its second phase.
    /// </summary>
    private int m_TimesIndex = 0;
    # region ReSpin
    private bool CanChangeICONAlpha;
    # endregion
    # region New Wild
    private bool CanChangeWildIcon;
    # endregion
    // Use this for initialization
    void Start()
    {
        // The same atlas and scale choice is repeated in ResetPropWildAnim and AlphaAnimEnd, so a
        // change here must be copied to both.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
        {
            IconSprite.atlas = IconAtlas2;
            IconSprite.transform.localScale = new Vector3(184f, 184f, 1f);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
            {
                IconSprite.atlas = IconAtlas4;// scatter
            }
            else
            {
                IconSprite.atlas = IconAtlas3;// jackpot
            }
            IconSprite.transform.localScale = new Vector3(220f, 220f, 1f);
        }
        else
        {
            IconSprite.atlas = IconAtlas;
            IconSprite.transform.localScale = new Vector3(184f, 184f, 1f);
        }

        # region ReSpin
        // Events are registered only under the same conditions that Update checks, so flags for a
        // disabled feature stay false.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("ReSpinNew"))
        {
            RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
            RegisterEventHandle(EM_GAMEEVENT.ReSpinNewBouns, this);
        }
        # endregion
        # region New Wild
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon != "1")
        {
            RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
            RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        }
        # endregion
    }

    // Update is called once per frame
    void Update()
    {
        # region ReSpin
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("ReSpinNew"))
        {
            CheackICONAlpha();
        }
        # endregion
        # region New Wild
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon != "1")
        {
            CheackWildChangeIcon();
        }
        # endregion
        # region Surf Cash
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("SurfCashJackpot"))
        {
            CheackICONColor();
        }
        # endregion
    }
    # region Surf Cash
    void CheackICONColor()
    {
        if (IconSprite.spriteName == "19")
        {
            // The parent object's name must hold an integer after its first underscore, or Split
            // indexing or int.Parse throws. For example, a parent named "Reel_2" turns sprite "19"
            // into "23".
            IconSprite.spriteName = (21 + int.Parse(transform.parent.name.Split('_')[1])).ToString();
        }
    }
    # endregion
    # region ReSpin
    void CheackICONAlpha()
    {
        // Sprite "20" is never dimmed.
        if (CanChangeICONAlpha && IconSprite.spriteName != "20")
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonus > 0)
            {
                ReSpinIconAlpha(0.7f, 0.7f, 0.7f);
                if (IconSprite.spriteName == "32")
                {
                    // Range with int arguments excludes the upper bound, so the replacement sprite
                    // is a name from "1" to "10".
                    IconSprite.spriteName = UnityEngine.Random.Range(1, 11).ToString();
                }
                // The return skips the undim check below while a respin is still active.
                return;
            }
        }

        // Exact float equality works only because the dimmed colour is always written with the
        // same 0.7f literal.
        if (IconSprite.color.r == 0.7f)
        {
            ReSpinIconAlpha(1f, 1f, 1f);
        }
    }
    # endregion
    # region New Wild
    void CheackWildChangeIcon()
    {
        if (CanChangeWildIcon)
        {
            if (IconSprite.spriteName == "11")
            {
                // Only modes "2" and "3" change sprite "11"; any other mode leaves it unchanged.
                switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon)
                {
                    case "2":
                        IconSprite.spriteName = "21";
                        break;
                    case "3":
                        IconSprite.spriteName = "22";
                        break;
                }
            }
        }
    }
    # endregion
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        # region ReSpin
        if (EventId == EM_GAMEEVENT.CanSpin)
        {
            // Because of operator precedence, the ReSpinNew check applies only to
            // RespinSpinNumNow, so a positive RespinBonus enables dimming on its own.
            if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName.Contains("ReSpinNew")) || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonus > 0)
            {
                CanChangeICONAlpha = true;
            }
            else
            {
                CanChangeICONAlpha = false;
            }
        }
        # endregion
        # region New Wild
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            //在快速点击的情况下WildChangeIcon没有被修改,通过记录开始Spin时是否有MissionFreeSpin来判定
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon != "1")
            {
                CanChangeWildIcon = true;
            }
            else
            {
                CanChangeWildIcon = false;
            }
        }
        // Once the result arrives, the flag no longer depends on free spins, only on the
        // wild-change mode.
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon != "1")
            {
                CanChangeWildIcon = true;
            }
            else
            {
                CanChangeWildIcon = false;
            }
        }
        # endregion
        # region ReSpin
        if (EventId == EM_GAMEEVENT.ReSpinNewBouns)
        {
            // Restores full colour at once, even though the next Update may dim it again if the
            // respin flag is still set.
            ReSpinIconAlpha(1f, 1f, 1f);
        }
        # endregion
    }
    private void ReSpinIconAlpha(float r, float g, float b)
    {
        // The three-argument Color constructor sets alpha to 1, so this changes only the tint and
        // leaves transparency to the tween.
        IconSprite.color = new Color(r, g, b);
    }

    /// <summary>
    /// Reset When spining is end
    /// </summary>
    public void ResetPropWildAnim()//Reset Icon
    {
        // An empty saved name means StartPropWildAnim never ran or the sprite was already
        // restored, so repeated calls do nothing.
        if (m_OldSpritName != string.Empty)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
            {
                IconSprite.atlas = IconAtlas2;
                IconSprite.transform.localScale = new Vector3(184f, 184f, 1f);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
                {
                    IconSprite.atlas = IconAtlas4;// scatter
                }
                else
                {
                    IconSprite.atlas = IconAtlas3;// jackpot
                }
                IconSprite.transform.localScale = new Vector3(220f, 220f, 1f);
            }
            else
            {
                IconSprite.atlas = IconAtlas;
                IconSprite.transform.localScale = new Vector3(184f, 184f, 1f);
            }
            IconSprite.spriteName = m_OldSpritName;
            // Resets the z offset of -13 that AlphaAnimEnd set for the wild sprite.
            IconSprite.transform.localPosition = new Vector3(IconSprite.transform.localPosition.x, IconSprite.transform.localPosition.y, 0f);
            m_OldSpritName = string.Empty;
        }

    }
    /// <summary>
    /// show wild anim
    /// </summary>
    public void StartPropWildAnim(int TimesIndex)
    {
        // A second request during a running animation does not restart it. It reports completion
        // at once so a listener waiting on PropWildAnim is not left waiting.
        if (m_IfStartAnim)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildAnim, "0", null);
            return;
        }

        // Saves the current sprite before any swap, so restoring brings back this name.
        m_OldSpritName = IconSprite.spriteName;
        m_OldIconAlphaTime = 2f;
        IconAlpha.from = 1f;
        IconAlpha.to = 0f;
        m_IfStartAnim = true;
        m_IfStartAnimStart = true;
        m_TimesIndex = TimesIndex;
        // The fade-out takes 0.1 seconds; the longer fade-in duration is applied only in
        // AlphaAnimEnd's second phase.
        IconAlpha.duration = 0.1f;
        IconAlpha.Play(true);
    }
    /// <summary>
    /// pic looping
    /// </summary>
    void AlphaAnimEnd()
    {
        // Each call moves the two-phase sequence forward; calls made when no animation is running
        // do nothing.
        if (m_IfStartAnim)
        {
            if (m_IfStartAnimStart)// animation start
            {
                m_IfStartAnimStart = false;

                // The wild sprite and its height depend on the panel: 184 high for 3x3, 138 for
                // four-to-five and 110 for any other panel.
                IconSprite.atlas = PropAtlas;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
                {
                    IconSprite.spriteName = "Wild5_3";
                    IconSprite.transform.localScale = new Vector3(184f, 184f, 1f);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
                {
                    IconSprite.spriteName = "Wild5_4";
                    IconSprite.transform.localScale = new Vector3(184f, 138f, 1f);
                }
                else// 5x5
                {
                    IconSprite.spriteName = "Wild5_5";
                    IconSprite.transform.localScale = new Vector3(184f, 110f, 1f);
                }
                // Z is set to -13 for the wild sprite; ResetPropWildAnim and the restore below put
                // it back to 0.
                IconSprite.transform.localPosition = new Vector3(IconSprite.transform.localPosition.x, IconSprite.transform.localPosition.y, -13f);
                // Playing in reverse runs the tween from its end value back to its start, fading
                // the wild sprite in over the same 0.1 seconds.
                IconAlpha.Play(false);
            }
            else
            {
                // With m_TimesIndex of 1 or less the wild sprite stays on screen and
                // m_OldSpritName is kept, so ResetPropWildAnim can restore it later.
                if (m_TimesIndex > 1)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
                    {
                        IconSprite.atlas = IconAtlas2;
                        IconSprite.transform.localScale = new Vector3(184f, 184f, 1f);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
                        {
                            IconSprite.atlas = IconAtlas4;// scatter
                        }
                        else
                        {
                            IconSprite.atlas = IconAtlas3;// jackpot
                        }
                        IconSprite.transform.localScale = new Vector3(220f, 220f, 1f);
                    }
                    else
                    {
                        IconSprite.atlas = IconAtlas;
                        IconSprite.transform.localScale = new Vector3(184f, 184f, 1f);
                    }
                    IconSprite.spriteName = m_OldSpritName;
                    IconSprite.transform.localPosition = new Vector3(IconSprite.transform.localPosition.x, IconSprite.transform.localPosition.y, 0f);
                }
                // Sets up a 0-to-1 fade over 2 seconds for the tween's next play; this phase does
                // not start the tween.
                IconAlpha.duration = m_OldIconAlphaTime;
                IconAlpha.from = 0f;
                IconAlpha.to = 1f;
                m_IfStartAnim = false;
                // Sends the same completion event as the early return in StartPropWildAnim, so
                // listeners see a single kind of completion.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildAnim, "0", null);
            }
        }
    }

    private void OnDestroy()
    {
        // Removes this handler from every event registered in Start, so no event reaches a
        // destroyed icon.
        UnregisterObjEvent(this);
    }
}
