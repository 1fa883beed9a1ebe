/*
 * Shows a mission icon slot whose sprite callers set through one of three setters: the scene-type
 * icon atlases loaded in Awake, a streamed file, or a resource file. Awake also shows a VIP frame
 * when the needed mission type is "3". In scene type "2" with both frames assigned, it swaps to
 * the tall portrait frame.
 */
using UnityEngine;

public class Img_MissionIcon_pre : ViewBase
{

    public UISprite MissionIcon;
    public GameObject KuangVip;
    public GameObject Kuang;
    public GameObject Kuang2;

    private Texture2D m_MissionTexture;

    UIAtlas[] PrefabIconAtlas = new UIAtlas[3];

    void Awake()
    {
        safeUseDB();
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            PrefabIconAtlas[i] = Resources.Load<UIAtlas>("Game/新UI/" + m_ControlMgr.m_PhoneHelper.ScenceType + "NewIcon" + (i + 1));
        }

        if (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType == "3" && KuangVip != null)
        {
            KuangVip.SetActive(true);
        }

        if (m_ControlMgr.m_PhoneHelper.ScenceType == "2" && Kuang2 != null && Kuang != null)
        {
            Kuang.SetActive(false);
            Kuang2.SetActive(true);
            this.MissionIcon.gameObject.transform.localPosition = new Vector3(0, 20, 0);
            this.MissionIcon.gameObject.transform.localScale = new Vector3(295, 421, 1);
        }
    }

    void OnDestroy()
    {
        PrefabIconAtlas = null;
        MissionIcon.atlas = null;
    }

    public void SetPicPrefab(string missionName)
    {
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            // Unlike Img_MissionIconNew_pre.SetPicPrefab, the sprite changes only when an atlas
            // holds the name, so an unknown name leaves the current sprite shown.
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(missionName))
            {
                MissionIcon.atlas = PrefabIconAtlas[i];
                MissionIcon.spriteName = missionName;
                break;
            }
        }
    }

    public void SetPicFromStream(string m_MissionIconPath, string m_IconId)
    {
        // The stream and resource setters differ only in which ResHelper loader reads the texture;
        // both register it with the atlas manager under "AllPngWH" with the given icon id.
        m_MissionTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromStreamFile(m_MissionIconPath);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, m_MissionIconPath, m_MissionTexture, "AllPngWH", m_IconId);
    }

    public void SetPicFromRes(string m_MissionIconPath, string m_IconId, string Add = "")
    {
        m_MissionTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_MissionIconPath);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, Add + m_MissionIconPath, m_MissionTexture, "AllPngWH", m_IconId);
    }
}
