/*
 * Chooses which template atlas and size a reel symbol sprite uses when it starts. A three-by-three
 * panel gets IconAtlas2 at 184. Otherwise, a non-empty V_SlotIcon list selects IconAtlas4 if it
 * holds "1" and IconAtlas3 if not, both at 220, and an empty list falls back to IconAtlas at 184.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using System.Runtime.CompilerServices;

public class Img_Icon_pre : ViewBase {
    public UIAtlas IconAtlas;
    public UIAtlas IconAtlas2;
    public UIAtlas IconAtlas3;
    public UIAtlas IconAtlas4;
    public UISprite IconSprite;

    private void Start() {
        safeUseDB();
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree) {
            IconSprite.atlas = IconAtlas2;
            IconSprite.transform.localScale = new Vector3(184, 184, 1);
        }
        else {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0) {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1")) {
                    IconSprite.atlas = IconAtlas4;
                }
                else {
                    IconSprite.atlas = IconAtlas3;
                }
                IconSprite.transform.localScale = new Vector3(220, 220, 1);
            }
            else {
                IconSprite.atlas = IconAtlas;
                IconSprite.transform.localScale = new Vector3(184, 184, 1);
            }
        }
    }

    private void Update() {
    }
}
