using UnityEngine;

/// <summary>
/// Gift-panel card for the video bonus; its button forwards to the AD handler on the father.
/// </summary>
public class ADFriendInfo_pre : ViewBase
{
    public UILabel bonus;
    private GameObject father;

    public void BagInfo(string tmpBonus, GameObject tmpFather)
    {
        bonus.text = tmpBonus;
        father = tmpFather;
    }

    private void OnClickButton()
    {
        father.GetComponent<GiftSystem_pre>().OnClickAD();
    }
}
