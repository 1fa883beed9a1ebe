using UnityEngine;

/// <summary>
/// The speed-up glow over one whole reel while a bonus or scatter may still land on it. It loops
/// the level's speed-up animation (V_SpeedUpAnimName) until Slots_5_4Pre destroys it.
/// </summary>
public class SpeedUpAnim_pre : ViewBase
{
    public UISprite SpecAnimImg;
    public UIAtlas SpeedUpAtlas;

    private AnimHandle m_SpeedUpAnim = new AnimHandle();
    private bool m_PlayAnim = false;
    private int m_RowNum;

    /// <summary>
    /// RowNum is the reel, counted from 0 at the left.
    /// </summary>
    public void F_Init(int RowNum)
    {
        safeUseDB();
        m_RowNum = RowNum;
        SlotsMachineDB slotsDB = m_ControlMgr.m_DBMgr.m_slotsDB;

        // The glow is centred on the reel: the x of the reel's first cell and y 0.
        Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(slotsDB.V_AddIconEachRow[m_RowNum]);
        SpecAnimImg.transform.localPosition = new Vector3(pos.x, 0, -10);

        string resName = slotsDB.V_SpeedUpAnimName;
        UIAtlas atlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (atlas == null)
        {
            Texture2D texture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(slotsDB.V_NowMission.name, resName);
            if (texture == null)
            {
                return;
            }
            atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(texture, resName, SpeedUpAtlas, string.Empty);
        }
        SpecAnimImg.atlas = atlas;
        SpecAnimImg.spriteName = "01";
        SpecAnimImg.MakePixelPerfect();
        SpecAnimImg.enabled = true;

        m_SpeedUpAnim.F_AddAnimAtlas(atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
        m_SpeedUpAnim.AnimPlaySpeed = 12;
        m_SpeedUpAnim.F_StartPlayAnim(true, true);
        m_PlayAnim = true;
    }

    void Update()
    {
        if (m_PlayAnim)
        {
            m_SpeedUpAnim.F_Update();
        }
    }

    void OnDestroy()
    {
        m_SpeedUpAnim.F_StopPlayAnim();
    }
}
