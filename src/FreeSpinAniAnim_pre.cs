using UnityEngine;

/// <summary>
/// Looping free-spin animation on one cell, or over a reel's long icon when the reel holds one;
/// the reward panel removes it when the free spins end.
/// </summary>
public class FreeSpinAniAnim_pre : ViewBase
{
    public UISprite AnimSprite;
    public UIAtlas ModelAtlas;

    private AnimHandle m_Anim = new AnimHandle();
    private bool m_PlayAnim = false;

    /// <summary>
    /// bigIconStart is the strip place where the reel's long icon starts, -1 when the reel has
    /// none.
    /// </summary>
    public void F_Init(int pos, int rowIndex, int bigIconStart)
    {
        safeUseDB();
        SlotsMachineDB slotsDB = m_ControlMgr.m_DBMgr.m_slotsDB;
        Vector3 iconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(pos);
        string resName = "FreeSpinAni";
        if (bigIconStart > -1)
        {
            // A long icon covers the reel's icon count of places ending at its start place, so
            // its middle is (count - 1) / 2 places above the start.
            int firstIndex = slotsDB.V_AddIconEachRow[rowIndex];
            Vector3 firstPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(firstIndex);
            float middlePlace = bigIconStart - (slotsDB.V_IconEachRow[rowIndex] - 1) / 2f;
            iconPos = new Vector3(firstPos.x, firstPos.y - middlePlace * slotsDB.V_RowPexW, 0f);
            if (slotsDB.V_LongIconFreeSpinAniName != string.Empty)
            {
                resName = slotsDB.V_LongIconFreeSpinAniName;
            }
        }
        AnimSprite.transform.localPosition = new Vector3(iconPos.x, iconPos.y, -1f);

        UIAtlas animAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (animAtlas == null)
        {
            Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(slotsDB.V_NowMission.name, resName);
            if (tex != null)
            {
                animAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tex, resName, ModelAtlas, "FreeSpinAni");
            }
        }
        if (animAtlas == null)
        {
            return;
        }
        AnimSprite.atlas = animAtlas;
        m_Anim.F_AddAnimAtlas(animAtlas);
        m_Anim.F_SetPlayAnimObj(AnimSprite);
        m_Anim.F_StartPlayAnim(true, true);
        m_PlayAnim = true;
    }

    void Update()
    {
        if (m_PlayAnim)
        {
            m_Anim.F_Update();
        }
    }
}
