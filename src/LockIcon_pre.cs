using UnityEngine;

/// <summary>
/// A reel cell held in place for the next spins: shows the locked symbol's picture with the lock
/// frame over it. SlotsRewardMgr creates one per locked cell and destroys it when the lock ends.
/// </summary>
public class LockIcon_pre : ViewBase
{
    public UISprite IconSpr;
    public GameObject LockFrame;

    private string m_IconStr = string.Empty;

    /// <summary>
    /// IconStr is the symbol id at the cell, which is also the symbol's sprite name in the reel
    /// atlas.
    /// </summary>
    public void InitLockIcon(string IconStr)
    {
        safeUseDB();
        m_IconStr = IconStr;
        if (IconSpr != null)
        {
            IconSpr.spriteName = m_IconStr;
            IconSpr.MakePixelPerfect();
            IconSpr.enabled = true;
        }
        if (LockFrame != null)
        {
            LockFrame.SetActive(true);
        }
    }
}
