using UnityEngine;

/// <summary>
/// Level ranking panel of the level bar: the player's level between the level titles around it,
/// and what the next level needs and gives.
/// </summary>
public class CountLevel_pre : ViewBase
{
    public UILabel MyLevelLab;
    public UILabel LeftLevelLab;
    public UILabel LeftNameLab;
    public UILabel RightLevelLab;
    public UILabel RightNameLab;
    public UILabel NextExpLab;
    public UILabel NextBonusLab;
    public UILabel NextBetLab;
    public GameObject NextLevelObj;

    public void InitCountLevel(int myLevel, int leftLevel, int rightLevel, string leftName, string rightName,
        string nextExp, string nextBonus, string nextBet, bool isMaxLevel)
    {
        safeUseDB();
        MyLevelLab.text = myLevel.ToString();
        LeftLevelLab.text = leftLevel.ToString();
        LeftNameLab.text = leftName;
        RightLevelLab.text = rightLevel.ToString();
        RightNameLab.text = rightName;
        NextExpLab.text = nextExp;
        NextBonusLab.text = nextBonus;
        NextBetLab.text = nextBet;
        // At the top level there is no next level to show.
        NextLevelObj.SetActive(!isMaxLevel);
    }

    /// <summary>
    /// The level bar that opened the panel closes it.
    /// </summary>
    void OnClickClose()
    {
        if (transform.parent != null)
        {
            transform.parent.SendMessage("OnClickClose", SendMessageOptions.DontRequireReceiver);
        }
    }
}
