/*
 * Plays a looping stand-wild frame animation on a sprite, with frames taken from the current
 * mission's resource pack. F_Init has to store the parent reward manager and icon id before Unity
 * runs Start, which reads both. When a long-icon setting is present, Start searches the long-icon
 * config for entries whose show list holds this icon id. It may ask the parent to create stand
 * icons and plays a matching sound. Otherwise it picks a loop resource by icon id. The chosen
 * texture becomes an atlas built from a template atlas, Update advances the AnimHandle each frame,
 * and CheckNeedReptIndex loops playback back to index 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class StandWildAnim_pre : ViewBase {

    public UISprite AnimSprite;
    public UIAtlas StandWildStart;
    public UIAtlas StandWildLoop;
    public UIAtlas StandWildLoop256;
	public UIAtlas LongIconAtlas2;
    public UIAtlas LongIconAtlas;
    public GameObject EffMutil2;
    public GameObject EffMutil3;
    private AnimHandle m_animObj = new AnimHandle();
    /// <summary>
    /// Index at which CheckNeedReptIndex loops back; the long-icon branch sets it to 9 or 10, and
    /// the loop branch keeps 22.
    /// </summary>
    private int m_MaxAnimIndex = 22;
    private int m_NewStartAnimIndex = 1;
    private int m_IconId;
    private SlotsRewardMgr m_Father;
    public void F_Init(SlotsRewardMgr Father,int RowNum,int IconId)
    {
        m_Father=Father;
        m_IconId=IconId;
    }

    void Start () {
        safeUseDB();

        // The mission name selects the resource pack that textures and sounds are loaded from.
        string FileName=m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        string Resname=string.Empty;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LoneIconIcon!=string.Empty)
        {
            // Default name, kept only when no config entry's show list contains this icon id.
            Resname="BigAnim";
            Dictionary< int,SlotsMachineDB.LongIcon> Config= m_ControlMgr.m_DBMgr.m_slotsDB.V_LongIconConfig;

            // Every matching entry overwrites Resname, so the last match in dictionary enumeration
            // order wins; show entries are strings, so icon id 8 matches "8".
            foreach (var pair in Config) {
                for(int v1=0;v1<pair.Value.show.Count;v1++)
                {
                    if(pair.Value.show[v1]==m_IconId.ToString())
                    {
                        // Stand icons are created only outside free spins and only when the
                        // entry's icon is on the board; int.Parse throws if icon is not numeric.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IfIconContains(int.Parse(pair.Value.icon))&& !m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                        {
                            List<int> Pos= m_ControlMgr.m_DBMgr.m_slotsDB.F_IconContainsList(int.Parse(pair.Value.icon));
                            foreach(var v2 in Pos)
                            {
                                // Each position gets a stand icon named "Icon" plus active, e.g.
                                // active "X" gives "IconX".
                                m_Father.CreateIconStand(v2,"Icon"+pair.Value.active);
                            }
                            Resname=pair.Value.active;
                        }
                        else
                        {
                            Resname=pair.Value.active;
                        }

                    }
                }
            }

            Texture2D texture= m_ControlMgr.m_ResHelper.F_GetTextureInResPack(FileName,Resname);

            // A non-empty V_LongAnimNew selects LongIconAtlas2 with loop index 9 and speed 9;
            // otherwise LongIconAtlas with 10 and 10.
            if(m_ControlMgr.m_DBMgr.m_slotsDB.V_LongAnimNew!=string.Empty)
            {
                AnimSprite.atlas=m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(texture,Resname,LongIconAtlas2,"StandWild");
                m_MaxAnimIndex=9;
                m_animObj.AnimPlaySpeed=9;
            }
            else
            {
                AnimSprite.atlas=m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(texture,Resname,LongIconAtlas,"StandWild");
                m_MaxAnimIndex=10;
                m_animObj.AnimPlaySpeed=10;
            }

            string audioResName=m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            // The sound resource is the animation name plus "Sound"; a missing clip leaves the
            // animation silent.
            AudioClip audioClip=m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(audioResName,Resname+"Sound");
            if(audioClip!=null)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(audioClip,false);
            }


        }
        else
        {
            // Icon 8 uses V_LoopResName and other icons use V_LoopResName1, which falls back to
            // V_LoopResName when empty.
            if(m_IconId==8)
            {
                Resname=m_ControlMgr.m_DBMgr.m_slotsDB.V_LoopResName;
            }
            else
            {
                Resname=m_ControlMgr.m_DBMgr.m_slotsDB.V_LoopResName1;
            }

            if(Resname==string.Empty)
            {
                Resname=m_ControlMgr.m_DBMgr.m_slotsDB.V_LoopResName;
            }
            // Both branches load the same texture at speed 11 and differ only in template atlas;
            // m_MaxAnimIndex stays at 22 here.
            if(m_ControlMgr.m_DBMgr.m_slotsDB.V_LongAnimNew256!=string.Empty)
            {
                Texture2D texture= m_ControlMgr.m_ResHelper.F_GetTextureInResPack(FileName,Resname);
                AnimSprite.atlas=m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(texture,Resname,StandWildLoop256,"StandWild");
                m_animObj.AnimPlaySpeed=11;
            }
            else
            {
                Texture2D texture= m_ControlMgr.m_ResHelper.F_GetTextureInResPack(FileName,Resname);
                AnimSprite.atlas=m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(texture,Resname,StandWildLoop,"StandWild");
                m_animObj.AnimPlaySpeed=11;
            }


        }
        m_animObj.F_AddAnimAtlas(AnimSprite.atlas);
        m_animObj.F_SetPlayAnimObj(AnimSprite);
        // CheckNeedReptIndex is passed by name so the handle can call it back on this game object.
        m_animObj.F_StartPlayAnim(true,false,this.gameObject,"CheckNeedReptIndex");
        AnimSprite.MakePixelPerfect();
        ShowMutilWild();
    }
    /// <summary>
    /// Rate 2 shows EffMutil2, rate 3 shows EffMutil3, and any other rate shows neither.
    /// </summary>
    void ShowMutilWild()
    {
        if(m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildRate == 2)
        {
            EffMutil2.SetActive(true);
        }else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildRate == 3)
        {
            EffMutil3.SetActive(true);
        }
    }
    void Update()
    {
        m_animObj.F_Update();
    }
    /// <summary>
    /// Only when playback reaches m_MaxAnimIndex does it rewind to index 1 and restart, e.g. with
    /// V_LongAnimNew set, reaching 9 jumps back to 1.
    /// </summary>
    private void CheckNeedReptIndex()
    {
        if(m_animObj.AnimPlayIndex==m_MaxAnimIndex)
        {
            m_animObj.AnimPlayIndex=m_NewStartAnimIndex;
            m_animObj.F_StartPlayAnim(false,false,this.gameObject,"CheckNeedReptIndex");
        }
    }

}
