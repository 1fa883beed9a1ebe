/*
 * Shows one jackpot value row: a cover, a dollar label and three content slots that are revealed
 * one at a time. InitAllJackpotValue chooses the cover and content textures by Index from the
 * current mission's pack. The caller then calls SetValueTrue for each slot, and showing the last
 * slot also turns on the end object.
 */
using UnityEngine;

public class AllJackPotValue_pre : ViewBase
{
    public UISprite Covert;
    public UISprite[] Content;
    public UILabel ConteneLab;
    public TweenAlpha[] Contentalpha;
    public GameObject[] ContentEff;
    public GameObject ContentEnd;

    public void InitAllJackpotValue(GameObject Father, int Index, string JackpotName)
    {
        safeUseDB();

        ConteneLab.text = "$" + JackpotName;

        // Index selects a texture pair. For example, 2 loads "JackpotValueBg2" for the cover and
        // "JackpotValue2" for the content.
        string atlasResName = "JackpotValueBg" + Index;
        string resPackageName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(resPackageName, atlasResName);
        if (tex != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Covert, atlasResName, tex, "AllPngWH", "AllJackpot");
            Covert.MakePixelPerfect();
        }

        atlasResName = "JackpotValue" + Index;
        tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(resPackageName, atlasResName);
        if (tex != null)
        {
            // All three slots get the same texture, so Content needs at least three entries.
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Content[0], atlasResName, tex, "AllPngWH", "AllJackpot");
            Content[0].MakePixelPerfect();
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Content[1], atlasResName, tex, "AllPngWH", "AllJackpot");
            Content[1].MakePixelPerfect();
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Content[2], atlasResName, tex, "AllPngWH", "AllJackpot");
            Content[2].MakePixelPerfect();
        }
    }

    public void SetValueTrue(int index)
    {
        // Content, Contentalpha and ContentEff are indexed in parallel, so index must be valid in
        // all three arrays.
        Content[index].enabled = true;
        Contentalpha[index].enabled = true;

        ContentEff[index].SetActive(true);

        // With three slots, only index 2 turns on ContentEnd.
        if(index == Content.Length - 1)
        {
            ContentEnd.SetActive(true);
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {

    }
}
