/*
 * Sets up one card in the redouble game. Its face comes from V_PointSort at DoubleIndex, and a
 * true Result also slides and scales the card into place.
 */
using UnityEngine;

public class pai_pre : ViewBase
{
    public TweenScale PaiScl;
    public TweenPosition paiPos;
    public UISprite PaiSprite;

    public void InitPai(bool Result,int DoubleIndex, int PaiAdd)
    {
        string PaiName = string.Empty;
        if (Result)
        {
            // PaiAdd offsets each card. For example, 2 gives x −340 and z −0.5, so later cards sit
            // further left and in front.
            paiPos.from = new Vector3(0, 0, -0.3f - 0.1f * PaiAdd);
            paiPos.to = new Vector3(-280 - 30 * PaiAdd, 0, -0.3f - 0.1f * PaiAdd);
            paiPos.enabled = true;
            PaiScl.enabled = true;
        }

        // The face is the server's result for this card's pick.
        PaiName = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PointSort[DoubleIndex];
        PaiSprite.spriteName = PaiName;
    }

	void Start () {
	
	}

    void Update()
    {
    }
}
