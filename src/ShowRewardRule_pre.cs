using UnityEngine;

/// <summary>
/// The older win-line widget: the line drawn over the reels and, for the line shown on its own,
/// its detail (frames and text). SlotsWinLineMgr blinks it through F_OnlyShowLine and
/// F_ShowDetailedInfo.
/// </summary>
public class ShowRewardRule_pre : ViewBase
{
    public GameObject LineObj;
    public GameObject DetailObj;

    public void F_OnlyShowLine(bool IsShow)
    {
        SetActive(LineObj, IsShow);
        SetActive(DetailObj, false);
    }

    public void F_ShowDetailedInfo(bool IsShow)
    {
        SetActive(LineObj, IsShow);
        SetActive(DetailObj, IsShow);
    }

    public void F_Close()
    {
        SetActive(LineObj, false);
        SetActive(DetailObj, false);
    }

    private void SetActive(GameObject Obj, bool IsActive)
    {
        if (Obj != null)
        {
            Obj.SetActive(IsActive);
        }
    }
}
