using UnityEngine;

/// <summary>
/// Dragon animation over the reels after a spin that lands dragon icons: it plays the machine's
/// dragon animation, then moves the dragon counters of the DragonsBar (one counter by its index,
/// several at once by "999") and tells the reward panel it has finished.
/// </summary>
public class DragonsMain_pre : ViewBase
{
    public UISprite AnimSprite;
    public UIAtlas ModelAtlas;

    /// <summary>
    /// Seconds the animation shows before the counters move, and after that before the end.
    /// </summary>
    public float AnimTime = 2f;
    public float CountTime = 1.5f;

    private GameObject m_Father;
    private AnimHandle m_Anim = new AnimHandle();
    private bool m_PlayAnim = false;
    private AudioClip m_DragonsAudio;

    public void Init(GameObject father)
    {
        safeUseDB();
        m_Father = father;

        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsAnimName;
        if (resName != string.Empty)
        {
            UIAtlas animAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
            if (animAtlas == null)
            {
                Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resName);
                if (tex != null)
                {
                    animAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tex, resName, ModelAtlas, "Dragons");
                }
            }
            if (animAtlas != null)
            {
                AnimSprite.atlas = animAtlas;
                m_Anim.F_AddAnimAtlas(animAtlas);
                m_Anim.F_SetPlayAnimObj(AnimSprite);
                m_Anim.F_StartPlayAnim(true, true);
                m_PlayAnim = true;
            }
        }

        m_DragonsAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "DragonsStart");
        if (m_DragonsAudio != null && m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DragonsAudio, false);
        }

        Invoke("AddDragons", AnimTime);
    }

    void Update()
    {
        if (m_PlayAnim)
        {
            m_Anim.F_Update();
        }
    }

    /// <summary>
    /// The bar adds one counter's step per index message, and only one at a time; when more than
    /// one counter moved, "999" makes it settle all four from the spin's data.
    /// </summary>
    private void AddDragons()
    {
        SlotsMachineDB slotsDB = m_ControlMgr.m_DBMgr.m_slotsDB;
        int[] steps = { slotsDB.V_Dragon1Num, slotsDB.V_Dragon2Num, slotsDB.V_Dragon3Num, slotsDB.V_Dragon4Num };
        int moved = 0;
        int lastIndex = 0;
        for (int i = 0; i < steps.Length; i++)
        {
            if (steps[i] != 0)
            {
                moved++;
                lastIndex = i;
            }
        }
        if (moved == 1)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DargonsEnd, lastIndex.ToString(), null);
        }
        else if (moved > 1)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DargonsEnd, "999", null);
        }
        Invoke("DragonsEnd", CountTime);
    }

    private void DragonsEnd()
    {
        m_PlayAnim = false;
        m_Father.SendMessage("EndDragons");
    }
}
