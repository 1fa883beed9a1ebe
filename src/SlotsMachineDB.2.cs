/*
 * Loads the per-machine SlotsSet XML text for the current mission out of the resource pack and
 * copies its settings into fields of this partial class, where the rest of SlotsMachineDB reads
 * them. ReadSlotsConfig first clears the long-icon table and the special display image. It then
 * fetches the text, loads it into the shared m_xmlDoc and walks a long fixed sequence of sections,
 * each selecting root/<Tag> nodes and copying their attributes. When a tag is absent, most
 * sections reset their fields to an empty string, zero, false or a stated default, though a few
 * optional attributes are left untouched. Sections run in order and several write the same field,
 * so the later one wins; with no text at all, ResetSpecRuleVal is called instead of any parsing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

public partial class SlotsMachineDB : DataBase
{
	/// <summary>
	/// Parses the whole SlotsSet config in one pass and works only through fields, taking no
	/// arguments and returning nothing. It needs m_NowMission and m_ControlMgr.m_ResHelper to be
	/// set before the call, because the mission name is read from the first and the text is fetched
	/// through the second. Any exception stops the method where it is raised, and every section
	/// after that point keeps the values it held before. Such an exception can come from LoadXml,
	/// from a required attribute that is absent, or from a failed int.Parse or float.Parse.
	/// </summary>
	private void ReadSlotsConfig ()
	{
        // Cleared before the text is fetched, so the long-icon table is empty even when the pack
        // has no SlotsSet and the ResetSpecRuleVal branch runs. Entries come back only from
        // LongIcon nodes further down.
        m_CanShowLongIcon.Clear();
        // Emptied up front as well; only a ShowSpec node read near the end of the method sets a
        // new image name.
        V_SpecShowImg = string.Empty;
        string missionName = m_NowMission.name;
        // Looks up the SlotsSet entry in the resource pack named after the current mission. A null
        // result skips every section below and takes the ResetSpecRuleVal branch at the end of the
        // method.
        string xmlInfo = m_ControlMgr.m_ResHelper.F_GetStringInResPack (missionName, "SlotsSet");
		// Logs the raw text before parsing; when the lookup returned null, string concatenation
		// treats it as empty and only the prefix is printed.
		Debug.Log ("SlotsSet:" + xmlInfo);
		if (xmlInfo != null) {
			// Clearing the resolver before LoadXml means that external DTDs or entities referenced
			// by the text are not fetched while the string is parsed.
			m_xmlDoc.XmlResolver = null;
			// Replaces the whole content of the shared m_xmlDoc, so no node from a previously
			// loaded machine can be selected below. Malformed text makes LoadXml throw an
			// XmlException, and then none of the sections run.
			m_xmlDoc.LoadXml (xmlInfo);
            

            // Paths are evaluated from the document node, so root/LongIcon matches only LongIcon
            // elements that are direct children of a top-level element named root. Deeper
            // elements, or a differently named top element, are not found and count as an empty
            // list.
            XmlNodeList nodeList = m_xmlDoc.SelectNodes("root/LongIcon");
            // Every section below repeats this shape. A non-empty list is copied attribute by
            // attribute, while an empty list and a null list each reset the fields to the
            // section's defaults.
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    // Every LongIcon node builds its own LongIcon entry for the table. The shared
                    // fields set in this loop (the two animation names and the icon flag) are
                    // overwritten on each pass, so they end with the last node's values.
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        LongIcon longIconNew = new LongIcon();
                        // id, active and show are required on each node. A missing attribute makes
                        // the indexer return null and reading .Value then throws; an id that is
                        // not an integer makes int.Parse throw.
                        longIconNew.id = int.Parse(nodeList[i].Attributes["id"].Value);
                        longIconNew.active = nodeList[i].Attributes["active"].Value;
                        // show is split on commas without removing empty pieces, so show="a,b,"
                        // gives three entries: a, b and an empty string.
                        longIconNew.show = new List<string>(nodeList[i].Attributes["show"].Value.Split(new char[] { ',' }));
                        // Mirrors the active name into a shared field. With two LongIcon nodes
                        // whose active values are x and y, the table keeps both entries but this
                        // field ends as y.
                        V_LongIconAniName = nodeList[i].Attributes["active"].Value;
                        // freeSpinAct is optional; when it is absent, both the entry and the
                        // shared free-spin animation name are set to empty strings.
                        if (nodeList[i].Attributes["freeSpinAct"] != null)
                        {
                            longIconNew.freeSpinAct = nodeList[i].Attributes["freeSpinAct"].Value;
                            V_LongIconFreeSpinAniName = nodeList[i].Attributes["freeSpinAct"].Value;
                        }
                        else
                        {
                            longIconNew.freeSpinAct = string.Empty;
                            V_LongIconFreeSpinAniName = string.Empty;
                        }
                        // When the icon attribute is present, the shared field V_LoneIconIcon
                        // receives the fixed string "1" rather than the icon value, which is kept
                        // only in the entry. When it is absent, both are set to empty strings.
                        if (nodeList[i].Attributes["icon"] != null)
                        {
                            longIconNew.icon = nodeList[i].Attributes["icon"].Value;
                            V_LoneIconIcon = "1";
                        }
                        else
                        {
                            longIconNew.icon = string.Empty;
                            V_LoneIconIcon = string.Empty;
                        }
                        // Duplicate ids keep the first entry. For nodes with ids 3, 5 and 3, the
                        // table holds the first id-3 node and the id-5 node, while the shared
                        // fields above still took their values from the second id-3 node.
                        if (!m_CanShowLongIcon.ContainsKey(longIconNew.id))
                        {
                            m_CanShowLongIcon.Add(longIconNew.id, longIconNew);
                        }
                    }
                }
                else
                {
                    // An empty LongIcon list clears the table again and resets the icon flag, but
                    // leaves V_LongIconAniName and V_LongIconFreeSpinAniName as they were before
                    // this call.
                    m_CanShowLongIcon.Clear();
                    V_LoneIconIcon = string.Empty;
                }
            }
            else
            {
                // A null list resets only the icon flag; the table was already cleared at the top
                // of the method.
                V_LoneIconIcon = string.Empty;
            }

            nodeList = m_xmlDoc.SelectNodes("root/LockWildSound");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // lockWildSound is required on every LockWildSound node. LockWildType is
                        // optional and resets to empty when missing. With several nodes, both
                        // fields end with the last node's values.
                        m_LockWildSound = nodeList[i].Attributes["lockWildSound"].Value;
                        if (nodeList[i].Attributes["LockWildType"] != null)
                        {
                            V_LockWildSoundType = nodeList[i].Attributes["LockWildType"].Value;
                        }
                        else
                        {
                            V_LockWildSoundType = string.Empty;
                        }
                    }
                }
                else
                {
                    // Both sound fields go back to empty when no LockWildSound element exists, so
                    // no value from an earlier load survives.
                    V_LockWildSoundType = string.Empty;
                    m_LockWildSound = string.Empty;
                }
            }
            else
            {
                V_LockWildSoundType = string.Empty;
                m_LockWildSound = string.Empty;
            }

            //FreeSpin需要锁定的Wild
            nodeList = m_xmlDoc.SelectNodes("root/FreeSpinBigWild");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Parsed as an integer; a non-numeric or missing freeSpinBigWild attribute
                        // throws. Only the last node's number is kept, and 0 is stored whenever
                        // the tag is absent.
                        m_FreeSpinBigWild = int.Parse(nodeList[i].Attributes["freeSpinBigWild"].Value);
                    }
                }
                else
                {
                    m_FreeSpinBigWild = 0;
                }
            }
            else
            {
                m_FreeSpinBigWild = 0;
            }

            //背景开启时需要覆盖的背景
            nodeList = m_xmlDoc.SelectNodes("root/BgTitle");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // bgTitle and bgTitleList are both required and stored as raw strings. The
                        // list value is not split here, so a consumer receives it exactly as
                        // written in the XML.
                        m_BgTitle = nodeList[i].Attributes["bgTitle"].Value;
                        m_BgTitleList = nodeList[i].Attributes["bgTitleList"].Value;
                    }
                }
                else
                {
                    // Both background fields reset together; neither can keep a value while the
                    // other is cleared.
                    m_BgTitle = string.Empty;
                    m_BgTitleList = string.Empty;
                }
            }
            else
            {
                m_BgTitle = string.Empty;
                m_BgTitleList = string.Empty;
            }

            //变化的Wild铺满全屏声音
            nodeList = m_xmlDoc.SelectNodes("root/WildSound");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // wildSound is required; the last WildSound node's value is kept, and an
                        // absent tag leaves an empty string.
                        m_FreeSpinWildSound = nodeList[i].Attributes["wildSound"].Value;
                    }
                }
                else
                {
                    m_FreeSpinWildSound = string.Empty;
                }
            }
            else
            {
                m_FreeSpinWildSound = string.Empty;
            }

            //高倍押注点亮头奖
            nodeList = m_xmlDoc.SelectNodes("root/HighIcon");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // As in the other single-value sections, only the final node survives. Two
                        // HighIcon nodes with high values A and B leave m_HighIcon as B.
                        m_HighIcon = nodeList[i].Attributes["high"].Value;
                    }
                }
                else
                {
                    m_HighIcon = string.Empty;
                }
            }
            else
            {
                m_HighIcon = string.Empty;
            }

            //高倍押注点亮头奖6行
            nodeList = m_xmlDoc.SelectNodes("root/HighIcon6");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Read independently of HighIcon through its own tag and attribute, so a
                        // config can set either, both or neither, and each falls back to an empty
                        // string on its own.
                        m_HighIcon6 = nodeList[i].Attributes["high6"].Value;
                    }
                }
                else
                {
                    m_HighIcon6 = string.Empty;
                }
            }
            else
            {
                m_HighIcon6 = string.Empty;
            }

            //高倍押注点亮头奖X
            nodeList = m_xmlDoc.SelectNodes("root/HighIconX");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    // Cleared only once at least one node is found, then one highIconNum string is
                    // appended per node in document order. Unlike the scalar sections, every node
                    // counts: three nodes with 1, 2 and 3 give a three-entry list.
                    m_HighIconX.Clear();
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        m_HighIconX.Add(nodeList[i].Attributes["highIconNum"].Value);
                    }
                }
                else
                {
                    // An empty or absent HighIconX section leaves the list empty rather than
                    // keeping earlier entries.
                    m_HighIconX.Clear();
                }
            }
            else
            {
                m_HighIconX.Clear();
            }

            //特殊动画
            nodeList = m_xmlDoc.SelectNodes("root/BigAnim");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // bigAnim is required; the last BigAnim node decides the stored name.
                        m_BigAnim = nodeList[i].Attributes["bigAnim"].Value;
                    }
                }
                else
                {
                    m_BigAnim = string.Empty;
                }
            }
            else
            {
                m_BigAnim = string.Empty;
            }

            //长条揭开的时候揭开的特殊动画
            nodeList = m_xmlDoc.SelectNodes("root/LongIconNew");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // longIconNew is required on each LongIconNew node; the last value is
                        // kept, and the field is emptied when the tag is absent.
                        m_LongAnimNew = nodeList[i].Attributes["longIconNew"].Value;
                    }
                }
                else
                {
                    m_LongAnimNew = string.Empty;
                }
            }
            else
            {
                m_LongAnimNew = string.Empty;
            }

            //3*185的情况下，长条揭开的时候揭开的特殊动画
            nodeList = m_xmlDoc.SelectNodes("root/LongIconNew256");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Kept separate from m_LongAnimNew, with its own tag and attribute name;
                        // neither field falls back to the other when one of them is missing.
                        m_LongAnimNew256 = nodeList[i].Attributes["longIconNew256"].Value;
                    }
                }
                else
                {
                    m_LongAnimNew256 = string.Empty;
                }
            }
            else
            {
                m_LongAnimNew256 = string.Empty;
            }

            //需要全屏符号的场景
            nodeList = m_xmlDoc.SelectNodes("root/AddIcon");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Both lists are cleared inside the loop, so with several AddIcon nodes
                        // only the last node's numbers remain; earlier nodes are parsed and then
                        // discarded.
                        m_SlotsIconNumLow.Clear();
                        m_SlotsIconNumHigh.Clear();
                        // RemoveEmptyEntries lets a trailing or doubled comma pass: "1,,4," yields
                        // 1 and 4. Each remaining piece must still be an integer for int.Parse,
                        // and addIconLow must exist on the node.
                        string[] iconNumLow = nodeList[i].Attributes["addIconLow"].Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int j = 0; j < iconNumLow.Length; j++)
                        {
                            m_SlotsIconNumLow.Add(int.Parse(iconNumLow[j]));
                        }
                        // addIconHigh is required as well and is parsed the same way into the high
                        // list. The two lists are filled independently and need not have equal
                        // lengths.
                        string[] iconNumHigth = nodeList[i].Attributes["addIconHigh"].Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int j = 0; j < iconNumHigth.Length; j++)
                        {
                            m_SlotsIconNumHigh.Add(int.Parse(iconNumHigth[j]));
                        }
                        // addIconBgDown is optional; when it is absent, the background name
                        // becomes an empty string.
                        if (nodeList[i].Attributes["addIconBgDown"] != null)
                        {
                            m_addIconBgDown = nodeList[i].Attributes["addIconBgDown"].Value;
                        }
                        else
                        {
                            m_addIconBgDown = string.Empty;
                        }
                    }
                }
                else
                {
                    // An empty or absent AddIcon section clears both number lists and the
                    // background name together.
                    m_SlotsIconNumLow.Clear();
                    m_SlotsIconNumHigh.Clear();
                    m_addIconBgDown = string.Empty;
                }
            }
            else
            {
                m_SlotsIconNumLow.Clear();
                m_SlotsIconNumHigh.Clear();
                m_addIconBgDown = string.Empty;
            }

            //slots面板类型
            nodeList = m_xmlDoc.SelectNodes("root/SlotPanel");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // The integer is cast straight to EM_SlotPanelType. C# accepts any int in
                        // such a cast, so a number with no matching member is stored as is. The
                        // last node decides.
                        m_SlotPanel = (EM_SlotPanelType)(int.Parse(nodeList[i].Attributes["slotPanel"].Value));
                    }
                }
                else
                {
                    // ThreeToFive is the panel type used whenever no SlotPanel element is present.
                    m_SlotPanel = EM_SlotPanelType.ThreeToFive;
                }
            }
            else
            {
                m_SlotPanel = EM_SlotPanelType.ThreeToFive;
            }

            //slots每一行使用的符号
            nodeList = m_xmlDoc.SelectNodes("root/SlotIcon");
            // Cleared before the null check, so the list starts empty on every load whatever the
            // query returns.
            m_SlotIcon.Clear();
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Each node's slotIcon string is split on commas without removing empties,
                        // and all pieces are appended, so nodes accumulate. "a,b" followed by "c"
                        // gives a, b, c, and "a,,b" adds an empty entry between a and b.
                        string[] perLine = nodeList[i].Attributes["slotIcon"].Value.Split(new char[] { ',' });
                        for (int j = 0; j < perLine.Length; j++)
                        {
                            m_SlotIcon.Add(perLine[j]);
                        }
                    }
                }
                // After the config entries, the string "1" is appended when the resource pack of
                // the mission held by the slots DB contains a texture named slots3. This check
                // runs even when no SlotIcon node exists, so the list can consist of that single
                // entry.
                if (m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "slots3") != null)
                {
                    m_SlotIcon.Add("1");
                }
            }

            //BGM和spin声音
            nodeList = m_xmlDoc.SelectNodes("root/BGAndSpinSound");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // sound is required; the last BGAndSpinSound node's value is kept, and the
                        // field is emptied when the tag is absent.
                        m_BGAndSpinMusic = nodeList[i].Attributes["sound"].Value;
                    }
                }
                else
                {
                    m_BGAndSpinMusic = string.Empty;
                }
            }
            else
            {
                m_BGAndSpinMusic = string.Empty;
            }

            //取多wild列表
            nodeList = m_xmlDoc.SelectNodes("root/MultiWild");
            if (nodeList != null)
            {
                // Cleared once before the loop, so Wild_* values from all MultiWild nodes
                // accumulate in one list in document order.
                m_MultiWild.Clear();
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Only the attributes Wild_1, Wild_2, Wild_3, Wild_5 and Wild_7 are looked
                        // at, always in that order, and missing ones are skipped. A node with
                        // Wild_1="a" and Wild_5="b" adds a then b; any other name, such as Wild_4,
                        // is ignored.
                        if (nodeList[i].Attributes["Wild_1"] != null)
                        {
                            m_MultiWild.Add(nodeList[i].Attributes["Wild_1"].Value);
                        }
                        if (nodeList[i].Attributes["Wild_2"] != null)
                        {
                            m_MultiWild.Add(nodeList[i].Attributes["Wild_2"].Value);
                        }
                        if (nodeList[i].Attributes["Wild_3"] != null)
                        {
                            m_MultiWild.Add(nodeList[i].Attributes["Wild_3"].Value);
                        }
                        if (nodeList[i].Attributes["Wild_5"] != null)
                        {
                            m_MultiWild.Add(nodeList[i].Attributes["Wild_5"].Value);
                        }
                        if (nodeList[i].Attributes["Wild_7"] != null)
                        {
                            m_MultiWild.Add(nodeList[i].Attributes["Wild_7"].Value);
                        }
                    }
                }
                else
                {
                    m_MultiWild.Clear();
                }
            }
            else
            {
                m_MultiWild.Clear();
            }

            //wild列是否可以触发FreeSpin
            nodeList = m_xmlDoc.SelectNodes("root/WildFreeSpin");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // The comparison is exact and case-sensitive: only the string true sets
                        // the flag, so True or 1 leaves it false. The attribute is required, and
                        // the last node's value decides.
                        if (nodeList[i].Attributes["wildFreeSpin"].Value == "true")
                            m_WildFreeSpin = true;
                        else
                            m_WildFreeSpin = false;
                    }
                }
                else
                {
                    m_WildFreeSpin = false;
                }
            }
            else
            {
                m_WildFreeSpin = false;
            }

            //高倍押注动画
            nodeList = m_xmlDoc.SelectNodes("root/MultiHigh");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // multiHigh is required and stored as a raw string in m_MutilHigh; the
                        // last node decides.
                        m_MutilHigh = nodeList[i].Attributes["multiHigh"].Value;
                    }
                }
                else
                {
                    m_MutilHigh = string.Empty;
                }
            }
            else
            {
                m_MutilHigh = string.Empty;
            }

            //无Bonus
            nodeList = m_xmlDoc.SelectNodes("root/Bonus");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // The bonus attribute is stored verbatim in m_NoBonus; its value is not
                        // interpreted here, and it is empty when the tag is absent.
                        m_NoBonus = nodeList[i].Attributes["bonus"].Value;
                    }
                }
                else
                {
                    m_NoBonus = string.Empty;
                }
            }
            else
            {
                m_NoBonus = string.Empty;
            }

            //新Wild动画
            nodeList = m_xmlDoc.SelectNodes("root/NewWildAnim");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // newWildAnim is required; the last NewWildAnim node's value is kept,
                        // otherwise the field is empty.
                        m_NewWildAnim = nodeList[i].Attributes["newWildAnim"].Value;
                    }
                }
                else
                {
                    m_NewWildAnim = string.Empty;
                }
            }
            else
            {
                m_NewWildAnim = string.Empty;
            }

            //BeforeBigWinEff
            nodeList = m_xmlDoc.SelectNodes("root/BeforeBigWinEff");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // BeforeBigWinEff must be an integer. -1 is stored when the tag is absent,
                        // so a 0 read from the config stays distinct from no setting at all.
                        m_BeforeBigWinEff = int.Parse(nodeList[i].Attributes["BeforeBigWinEff"].Value);
                    }
                }
                else
                {
                    m_BeforeBigWinEff = -1;
                }
            }
            else
            {
                m_BeforeBigWinEff = -1;
            }



            //钻石bar
            nodeList = m_xmlDoc.SelectNodes("root/Diamonds");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // bar and point are required. collectBonus is optional, and the bonus name
                        // becomes empty when it is missing.
                        m_DiamondBarName = nodeList[i].Attributes["bar"].Value;
                        m_DiamondPointName = nodeList[i].Attributes["point"].Value;
                        if (nodeList[i].Attributes["collectBonus"] != null)
                        {
                            m_DiamondBonusName = nodeList[i].Attributes["collectBonus"].Value;
                        }
                        else
                        {
                            m_DiamondBonusName = string.Empty;
                        }
                    }
                }
                else
                {
                    // All three diamond names reset together when no Diamonds element exists.
                    m_DiamondBarName = string.Empty;
                    m_DiamondPointName = string.Empty;
                    m_DiamondBonusName = string.Empty;
                }
            }
            else
            {
                m_DiamondBarName = string.Empty;
                m_DiamondPointName = string.Empty;
                m_DiamondBonusName = string.Empty;
            }

            //转盘类型bar
            nodeList = m_xmlDoc.SelectNodes("root/TurntableType");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // TurntableType is required and stored as a string; the last node decides.
                        m_TurntableType = nodeList[i].Attributes["TurntableType"].Value;
                    }
                }
                else
                {
                    m_TurntableType = string.Empty;
                }
            }
            else
            {
                m_TurntableType = string.Empty;
            }

            //Wild变化Scattar动画
            nodeList = m_xmlDoc.SelectNodes("root/WildScattar");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // The WildScattar attribute is required; the last node's value is kept,
                        // otherwise the field is empty.
                        m_WildScattar = nodeList[i].Attributes["WildScattar"].Value;
                    }
                }
                else
                {
                    m_WildScattar = string.Empty;
                }
            }
            else
            {
                m_WildScattar = string.Empty;
            }

            //respin
            nodeList = m_xmlDoc.SelectNodes("root/Respin");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // respin is required. respinLab is optional and resets to empty when
                        // missing, on each node in turn.
                        m_Respin = nodeList[i].Attributes["respin"].Value;
                        if (nodeList[i].Attributes["respinLab"] != null)
                        {
                            m_RespinLab = nodeList[i].Attributes["respinLab"].Value;
                        }
                        else
                        {
                            m_RespinLab = string.Empty;
                        }
                    }
                }
                else
                {
                    m_Respin = string.Empty;
                    m_RespinLab = string.Empty;
                }
            }
            else
            {
                m_Respin = string.Empty;
                m_RespinLab = string.Empty;
            }

            //重新开始时替换的icon名字
            nodeList = m_xmlDoc.SelectNodes("root/NewAnim");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // The newAnim attribute of the NewAnim tag is stored in m_New256; the last
                        // node decides.
                        m_New256 = nodeList[i].Attributes["newAnim"].Value;
                    }
                }
                else
                {
                    m_New256 = string.Empty;
                }
            }
            else
            {
                m_New256 = string.Empty;
            }

            //Reveal
            nodeList = m_xmlDoc.SelectNodes("root/Reveal");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // reveal is required; the last Reveal node's value is kept, otherwise the
                        // field is empty.
                        m_Reveal = nodeList[i].Attributes["reveal"].Value;
                    }
                }
                else
                {
                    m_Reveal = string.Empty;
                }
            }
            else
            {
                m_Reveal = string.Empty;
            }

            //CollectThreeWild
            nodeList = m_xmlDoc.SelectNodes("root/CollectThreeWild");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Stored as a string. When the tag is missing the default is "0", not an
                        // empty string, so readers comparing against "0" see the same value for an
                        // absent tag and an explicit zero.
                        HasCollectThreePlay = nodeList[i].Attributes["collectThreeWild"].Value;
                    }
                }
                else
                {
                    HasCollectThreePlay = "0";
                }
            }
            else
            {
                HasCollectThreePlay = "0";
            }

            //spin时随机变化的Wild动画
            nodeList = m_xmlDoc.SelectNodes("root/CompassWild");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // compassWild and compassNorth are both required on each CompassWild node,
                        // and both reset together when the tag is absent.
                        m_CompassWild = nodeList[i].Attributes["compassWild"].Value;
                        m_CompassWildNorth = nodeList[i].Attributes["compassNorth"].Value;
                    }
                }
                else
                {
                    m_CompassWild = string.Empty;
                    m_CompassWildNorth = string.Empty;
                }
            }
            else
            {
                m_CompassWild = string.Empty;
                m_CompassWildNorth = string.Empty;
            }

            //Freespin特效类型
            nodeList = m_xmlDoc.SelectNodes("root/FreeSpinEff");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // freeSpinType and freeSpinEff are required integers. pandaSpc and
                        // changeWild are optional strings that fall back to empty.
                        m_FreeSpinSelectType = int.Parse(nodeList[i].Attributes["freeSpinType"].Value);
                        m_FreeSpinSelectEffType = int.Parse(nodeList[i].Attributes["freeSpinEff"].Value);
                        if (nodeList[i].Attributes["pandaSpc"] != null)
                        {
                            m_pandaSpcType = nodeList[i].Attributes["pandaSpc"].Value;
                        }
                        else
                        {
                            m_pandaSpcType = string.Empty;
                        }
                        if (nodeList[i].Attributes["changeWild"] != null)
                        {
                            m_FreeSpinChangeWild = nodeList[i].Attributes["changeWild"].Value;
                        }
                        else
                        {
                            m_FreeSpinChangeWild = string.Empty;
                        }
                    }
                }
                else
                {
                    m_FreeSpinSelectType = 0;
                    m_FreeSpinSelectEffType = 0;
                    m_pandaSpcType = string.Empty;
                    m_FreeSpinChangeWild = string.Empty;
                    // Logs the pandaSpc value that was just set to empty, so only the _88 suffix
                    // reaches the log.
                    Debug.Log(m_pandaSpcType+ "_88");
                }
            }
            else
            {
                m_FreeSpinSelectType = 0;
                m_FreeSpinSelectEffType = 0;
                m_pandaSpcType = string.Empty;
                m_FreeSpinChangeWild = string.Empty;
                Debug.Log(m_pandaSpcType + "_88");
            }

            //滚轮需要变成的双Wild图片
            nodeList = m_xmlDoc.SelectNodes("root/NtoNWild");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // NtoNWild is required; the last node's value is kept, otherwise the field
                        // is empty.
                        m_NtoNWild = nodeList[i].Attributes["NtoNWild"].Value;
                    }
                }
                else
                {
                    m_NtoNWild = string.Empty;
                }
            }
            else
            {
                m_NtoNWild = string.Empty;
            }

            //线的倍数开关
            nodeList = m_xmlDoc.SelectNodes("root/LineMultiple");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // The value is logged on each node with a lineM suffix, and the last one
                        // is kept as a string; no numeric parsing happens here.
                        m_LineMultipe = nodeList[i].Attributes["LineMultiple"].Value;
                        Debug.Log(m_LineMultipe + "lineM");
                    }
                }
                else
                {
                    m_LineMultipe = string.Empty;
                }
            }
            else
            {
                m_LineMultipe = string.Empty;
            }

            //转的时候会快速变化的Icon
            nodeList = m_xmlDoc.SelectNodes("root/MiddleBigIcon");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    // Cleared once before the loop, so pieces from every MiddleBigIcon node
                    // accumulate in order, while m_MiddleBigIcon keeps only the last node's
                    // unsplit string.
                    m_MiddleBigIconAnimList.Clear();
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        m_MiddleBigIcon = nodeList[i].Attributes["middleBigIcon"].Value;
                        // Split without removing empties: "x,y" adds x and y, and "x," adds x and
                        // an empty string.
                        string[] data = m_MiddleBigIcon.Split(new char[] { ',' });
                        for (int j = 0; j < data.Length; j++)
                        {
                            m_MiddleBigIconAnimList.Add(data[j]);
                        }
                    }
                }
                else
                {
                    // The raw string and the piece list reset together, so they stay consistent
                    // when the tag is absent.
                    m_MiddleBigIcon = string.Empty;
                    m_MiddleBigIconAnimList.Clear();
                }
            }
            else
            {
                m_MiddleBigIcon = string.Empty;
                m_MiddleBigIconAnimList.Clear();
            }

            //Wild的特殊入场动画
            nodeList = m_xmlDoc.SelectNodes("root/WildAnim");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // wildAnim is required; the last WildAnim node decides the stored name.
                        m_WildAnim = nodeList[i].Attributes["wildAnim"].Value;
                    }
                }
                else
                {
                    m_WildAnim = string.Empty;
                }
            }
            else
            {
                m_WildAnim = string.Empty;
            }

            //JackPot bar
            nodeList = m_xmlDoc.SelectNodes("root/JackPot");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // jackPot is required and stored as the JackPot bar name; an absent tag
                        // leaves an empty string.
                        m_JackPotBarName = nodeList[i].Attributes["jackPot"].Value;
                    }
                }
                else
                {
                    m_JackPotBarName = string.Empty;
                }
            }
            else
            {
                m_JackPotBarName = string.Empty;
            }


            //Big icon fly logic
            nodeList = m_xmlDoc.SelectNodes("root/BigIcon");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // FlyEffNum is consulted only when bigIconName is present. Without a name,
                        // the effect number is forced to "0" even if FlyEffNum is set on that
                        // node.
                        if (nodeList[i].Attributes["bigIconName"] != null)
                        {
                            m_BigIconFlyName = nodeList[i].Attributes["bigIconName"].Value;
                            if (nodeList[i].Attributes["FlyEffNum"] != null)
                            {
                                m_BigIconFlyEffNum = nodeList[i].Attributes["FlyEffNum"].Value;
                            }
                            else
                            {
                                // The effect number is kept as a string, with "0" as its default
                                // rather than an empty string.
                                m_BigIconFlyEffNum = "0";
                            }
                        }
                        else
                        {
                            m_BigIconFlyName = string.Empty;
                            m_BigIconFlyEffNum = "0";
                        }
                    }
                }
                else
                {
                    m_BigIconFlyName = string.Empty;
                    m_BigIconFlyEffNum = "0";
                }
            }
            else
            {
                m_BigIconFlyName = string.Empty;
                m_BigIconFlyEffNum = "0";
            }

            //Alight fly logic
            nodeList = m_xmlDoc.SelectNodes("root/Alight");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Follows the same rule as BigIcon, reading the same attribute name
                        // FlyEffNum but from Alight nodes into separate fields.
                        if (nodeList[i].Attributes["alight"] != null)
                        {
                            m_AlightName = nodeList[i].Attributes["alight"].Value;
                            if (nodeList[i].Attributes["FlyEffNum"] != null)
                            {
                                m_AlightEffNum = nodeList[i].Attributes["FlyEffNum"].Value;
                            }
                            else
                            {
                                m_AlightEffNum = "0";
                            }
                        }
                        else
                        {
                            m_AlightName = string.Empty;
                            m_AlightEffNum = "0";
                        }
                    }
                }
                else
                {
                    m_AlightName = string.Empty;
                    m_AlightEffNum = "0";
                }
            }
            else
            {
                m_AlightName = string.Empty;
                m_AlightEffNum = "0";
            }

            //移动Wild
            nodeList = m_xmlDoc.SelectNodes("root/JumpWild");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // When jumpWild is missing, the effect number is zeroed here but then set
                        // again by the next check. A node with jumpWildEffNum and no jumpWild
                        // therefore still yields that number.
                        if (nodeList[i].Attributes["jumpWild"] != null)
                        {
                            m_JumpWild = nodeList[i].Attributes["jumpWild"].Value;
                        }
                        else
                        {
                            m_JumpWild = string.Empty;
                            m_JumpWildEffNum = 0;
                        }
                        if (nodeList[i].Attributes["jumpWildEffNum"] != null)
                        {
                            m_JumpWildEffNum = int.Parse(nodeList[i].Attributes["jumpWildEffNum"].Value);
                        }
                        else
                        {
                            m_JumpWildEffNum = 0;
                        }
                        if (nodeList[i].Attributes["jumpWildFreeSpinMult"] != null)
                        {
                            // jumpWildFreeSpinMult is an optional integer; 0 is stored when it is
                            // missing.
                            V_JumpWildFreeSpinMult = int.Parse(nodeList[i].Attributes["jumpWildFreeSpinMult"].Value);
                        }
                        else
                        {
                            V_JumpWildFreeSpinMult = 0;
                        }
                    }
                }
                else
                {
                    // All three jump-wild values reset together when no JumpWild element exists.
                    m_JumpWild = string.Empty;
                    m_JumpWildEffNum = 0;
                    V_JumpWildFreeSpinMult = 0;
                }
            }
            else
            {
                m_JumpWild = string.Empty;
                m_JumpWildEffNum = 0;
                V_JumpWildFreeSpinMult = 0;
            }

            //名次wild
            nodeList = m_xmlDoc.SelectNodes("root/FlyWildRank");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        if (nodeList[i].Attributes["flyWildRank"] != null)
                        {
                            // flyWildRank is an optional integer, and 0 is stored when the
                            // attribute or the whole tag is missing.
                            m_FlyWildRankNum = int.Parse(nodeList[i].Attributes["flyWildRank"].Value);
                        }
                        else
                        {
                            m_FlyWildRankNum = 0;
                        }
                    }
                }
                else
                {
                    m_FlyWildRankNum = 0;
                }
            }
            else
            {
                m_FlyWildRankNum = 0;
            }

            //若只有Spin则只播放滚轮音效
            nodeList = m_xmlDoc.SelectNodes("root/OnlySpinPlaySound");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        if (nodeList[i].Attributes["onlySpinPlaySound"] != null)
                        {
                            // Stored as a string. Every fallback path uses "false" rather than an
                            // empty string, so readers comparing against "false" get the same
                            // result for an absent tag.
                            OnlySpinPlaySound = nodeList[i].Attributes["onlySpinPlaySound"].Value;
                        }
                        else
                        {
                            OnlySpinPlaySound = "false";
                        }
                    }
                }
                else
                {
                    OnlySpinPlaySound = "false";
                }
            }
            else
            {
                OnlySpinPlaySound = "false";
            }

            //FullScreen
            nodeList = m_xmlDoc.SelectNodes("root/FullScreen");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        if (nodeList[i].Attributes["height"] != null)
                        {
                            // height must be an integer; 1280 is used whenever the tag or the
                            // attribute is missing.
                            FullScreenHeight = int.Parse(nodeList[i].Attributes["height"].Value);
                        }
                        else
                        {
                            FullScreenHeight = 1280;
                        }
                    }
                }
                else
                {
                    FullScreenHeight = 1280;
                }
            }
            else
            {
                FullScreenHeight = 1280;
            }

            //加载所有TopBar
            nodeList = m_xmlDoc.SelectNodes("root/ALLTopCollect");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    // The machine's own names only: none of the previous machine's remain.
                    m_ALLTopCollectName.Clear();
                    // allTopCollect is optional per node. A node without it adds nothing to the
                    // name list but still sets the effect numbers and position arrays below.
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        if(nodeList[i].Attributes["allTopCollect"]!=null)
                        {
                            m_ALLTopCollectName.Add(nodeList[i].Attributes["allTopCollect"].Value);
                        }

                        if (nodeList[i].Attributes["RespinJackPotEffNum"] != null)
                        {
                            // RespinJackPotEffNum is optional, and a node without it sets 0. With
                            // several nodes, the last node decides.
                            JackPotEffNum = int.Parse(nodeList[i].Attributes["RespinJackPotEffNum"].Value);
                        }
                        else
                        {
                            JackPotEffNum = 0;
                        }
                        if (nodeList[i].Attributes["allTopCollectMiniPos"] != null)
                        {
                            // The mini positions are split on commas and each piece is converted
                            // to a short through StrToShort. When the attribute is absent, null is
                            // stored rather than an empty array, so the field can be null.
                            string[] temp = nodeList[i].Attributes["allTopCollectMiniPos"].Value.Split(new char[] { ',' });
                            V_MiniPosArr = System.Array.ConvertAll(temp, new System.Converter<string, short>(StrToShort));
                        }
                        else
                        {
                            V_MiniPosArr = null;
                        }
                        if (nodeList[i].Attributes["allTopCollectMajorPos"] != null)
                        {
                            // Major and grand positions follow the same pattern as the mini
                            // positions. Each is independent of the others and null when its
                            // attribute is missing.
                            V_MajorPosArr = System.Array.ConvertAll(nodeList[i].Attributes["allTopCollectMajorPos"].Value.Split(new char[] { ',' }), new System.Converter<string, short>(StrToShort));
                        }
                        else
                        {
                            V_MajorPosArr = null;
                        }
                        if (nodeList[i].Attributes["allTopCollectGrandPos"] != null)
                        {
                            V_GrandPosArr = System.Array.ConvertAll(nodeList[i].Attributes["allTopCollectGrandPos"].Value.Split(new char[] { ',' }), new System.Converter<string, short>(StrToShort));
                        }
                        else
                        {
                            V_GrandPosArr = null;
                        }
                        // CollectEffNum and ChWildEffNum have no else branch, so when every node
                        // lacks them the fields keep their previous values. CollectEff can be
                        // written again by the OnceJackPotBar and CollectChangeWild sections,
                        // which run later and win when they carry CollectEffNum.
                        if (nodeList[i].Attributes["CollectEffNum"] != null)
                        {
                            CollectEff = int.Parse(nodeList[i].Attributes["CollectEffNum"].Value);
                        }
                        if (nodeList[i].Attributes["ChWildEffNum"] != null)
                        {
                            ChWildEff = int.Parse(nodeList[i].Attributes["ChWildEffNum"].Value);
                        }
                    }
                }
                else
                {
                    // The empty and null branches reset the names and the three effect numbers,
                    // but leave the three position arrays as they were.
                    m_ALLTopCollectName.Clear();
                    CollectEff = 0;
                    ChWildEff = 0;
                    JackPotEffNum = 0;
                }
            }
            else
            {
                m_ALLTopCollectName.Clear();
                CollectEff = 0;
                ChWildEff = 0;
                JackPotEffNum = 0;
            }

            //ALLJackPot
            nodeList = m_xmlDoc.SelectNodes("root/ALLJackPot");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        if (nodeList[i].Attributes["alljackPot"] != null)
                        {
                            // alljackPot and alljackPotType are both optional and reset to empty
                            // when missing; each is checked on its own.
                            m_AllJackPotNmae = nodeList[i].Attributes["alljackPot"].Value;
                        }
                        else
                        {
                            m_AllJackPotNmae = string.Empty;
                        }

                        if (nodeList[i].Attributes["alljackPotType"] != null)
                        {
                            m_AllJackPotBonusType = nodeList[i].Attributes["alljackPotType"].Value;
                        }
                        else
                        {
                            m_AllJackPotBonusType = string.Empty;
                        }
                    }
                }
                else
                {
                    m_AllJackPotNmae = string.Empty;
                    m_AllJackPotBonusType = string.Empty;
                }
            }
            else
            {
                m_AllJackPotNmae = string.Empty;
                m_AllJackPotBonusType = string.Empty;
            }

            //一级JackPot
            nodeList = m_xmlDoc.SelectNodes("root/OneJackPot");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // oneJackPot is required. JackPotType is an optional integer defaulting to
                        // 0. jackPotAnim acts as a presence flag, so any value, even false, sets
                        // m_OneJackPotAnim to true.
                        m_OneJackPotName = nodeList[i].Attributes["oneJackPot"].Value;
                        if (nodeList[i].Attributes["JackPotType"] != null)
                        {
                            m_OneJackPotType = int.Parse(nodeList[i].Attributes["JackPotType"].Value);
                        }
                        else
                        {
                            m_OneJackPotType = 0;
                        }
                        if (nodeList[i].Attributes["jackPotAnim"] != null)
                        {
                            m_OneJackPotAnim = true;
                        }
                        else
                        {
                            m_OneJackPotAnim = false;
                        }

                        if (nodeList[i].Attributes["doubleJackPot"] != null)
                        {
                            // The doubleJackPot list is cleared per node and refilled from its
                            // comma-separated integers, so only the last node's list remains.
                            // Empty pieces are not removed here, so "1,2," makes int.Parse throw
                            // on the trailing piece.
                            m_DoubleJackPotIconList.Clear();
                            string[] temp = nodeList[i].Attributes["doubleJackPot"].Value.Split(new char[] { ',' });
                            for (int j = 0; j < temp.Length; j++)
                            {
                                m_DoubleJackPotIconList.Add(int.Parse(temp[j]));
                            }
                        }
                        else
                        {
                            m_DoubleJackPotIconList.Clear();
                        }
                    }
                }
                else
                {
                    // All four one-jackpot values reset together, including the double-jackpot
                    // icon list.
                    m_OneJackPotAnim = false;
                    m_OneJackPotType = 0;
                    m_OneJackPotName = string.Empty;
                    m_DoubleJackPotIconList.Clear();
                }
            }
            else
            {
                m_OneJackPotAnim = false;
                m_OneJackPotType = 0;
                m_OneJackPotName = string.Empty;
                m_DoubleJackPotIconList.Clear();
            }

            //TimeBar
            nodeList = m_xmlDoc.SelectNodes("root/TimeBar");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // timeBar is required; the last TimeBar node's value is kept, otherwise
                        // the field is empty.
                        m_TimeBarPlay = nodeList[i].Attributes["timeBar"].Value;
                    }
                }
                else
                {
                    m_TimeBarPlay = string.Empty;
                }
            }
            else
            {
                m_TimeBarPlay = string.Empty;
            }

            //Dragons bar
            nodeList = m_xmlDoc.SelectNodes("root/Dragons");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // dragons and dragonsAnim are both required on each node and reset
                        // together when the tag is absent.
                        m_DragonsBarName = nodeList[i].Attributes["dragons"].Value;
                        m_DragonsAnimName = nodeList[i].Attributes["dragonsAnim"].Value;
                    }
                }
                else
                {
                    m_DragonsBarName = string.Empty;
                    m_DragonsAnimName = string.Empty;
                }
            }
            else
            {
                m_DragonsBarName = string.Empty;
                m_DragonsAnimName = string.Empty;
            }

            //FreeSpinTurn
            nodeList = m_xmlDoc.SelectNodes("root/FreeSpinTurn");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // freeSpinTurn is required; the last node decides the stored string.
                        m_FreeSpinTurn = nodeList[i].Attributes["freeSpinTurn"].Value;
                    }
                }
                else
                {
                    m_FreeSpinTurn = string.Empty;
                }
            }
            else
            {
                m_FreeSpinTurn = string.Empty;
            }
			
			// hotSymbol is required on each HotSymbol node; the last value is kept, and an absent
			// tag yields an empty string.
			nodeList = m_xmlDoc.SelectNodes("root/HotSymbol");
			if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        m_HotSymbol = nodeList[i].Attributes["hotSymbol"].Value;
                    }
                }
                else
                {
                    m_HotSymbol = string.Empty;
                }
            }
            else
            {
                m_HotSymbol = string.Empty;
            }
			
			//PositionBonus
            nodeList = m_xmlDoc.SelectNodes("root/PositionBonus");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // positionBonus is required; the last node's value is kept, otherwise the
                        // field is empty.
                        m_PositionBonus = nodeList[i].Attributes["positionBonus"].Value;
                    }
                }
                else
                {
                    m_PositionBonus = string.Empty;
                }
            }
            else
            {
                m_PositionBonus = string.Empty;
            }

            //BounsScatterSpeedUp
            nodeList = m_xmlDoc.SelectNodes("root/BounsScatterSpeedUp");
            if (nodeList != null)
            {
                // NoSpeedUp is cleared for every non-null result, including an empty one, then
                // gets one NoSpeedUpRow string per node. That attribute is required.
                NoSpeedUp.Clear();
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        NoSpeedUp.Add(nodeList[i].Attributes["NoSpeedUpRow"].Value);
                    }
                }
            }
            else
            {
                NoSpeedUp.Clear();
            }

            //RowSpeed
            nodeList = m_xmlDoc.SelectNodes("root/RowSpeedAll");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Speed, FreeSpeed, SlowSpeed and UpSpeed are each optional integers that
                        // fall back to 0 on their own, so a node may set only some of them.
                        if (nodeList[i].Attributes["Speed"] != null)
                        {
                            RowSpeed = int.Parse(nodeList[i].Attributes["Speed"].Value);
                        }
                        else
                        {
                            RowSpeed = 0;
                        }
                        if (nodeList[i].Attributes["FreeSpeed"] != null)
                        {
                            RowFreeSpeed = int.Parse(nodeList[i].Attributes["FreeSpeed"].Value);
                        }
                        else
                        {
                            RowFreeSpeed = 0;
                        }
                        if (nodeList[i].Attributes["SlowSpeed"] != null)
                        {
                            RowSlowSpeed = int.Parse(nodeList[i].Attributes["SlowSpeed"].Value);
                        }
                        else
                        {
                            RowSlowSpeed = 0;
                        }
                        if (nodeList[i].Attributes["UpSpeed"] != null)
                        {
                            RowUpSpeed = int.Parse(nodeList[i].Attributes["UpSpeed"].Value);
                        }
                        else
                        {
                            RowUpSpeed = 0;
                        }

                        if (nodeList[i].Attributes["StopDelayTime"] != null)
                        {
                            // StopDelayTime goes through float.Parse with the current culture, so
                            // whether a value such as 0.5 parses depends on that culture's decimal
                            // separator; missing means 0.
                            RowStopDelayTime = float.Parse(nodeList[i].Attributes["StopDelayTime"].Value);
                        }
                        else
                        {
                            RowStopDelayTime = 0;
                        }
                    }
                }
                else
                {
                    // All five reel-speed values reset to zero together when no RowSpeedAll
                    // element exists.
                    RowSpeed = 0;
                    RowFreeSpeed = 0;
                    RowSlowSpeed = 0;
                    RowStopDelayTime = 0;
                    RowUpSpeed = 0;
                }
            }
            else
            {
                RowSpeed = 0;
                RowFreeSpeed = 0;
                RowSlowSpeed = 0;
                RowStopDelayTime = 0;
                RowUpSpeed = 0;
            }

            //ChangeWild
            nodeList = m_xmlDoc.SelectNodes("root/ChangeWild");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // id is required and must be an integer. The other ChangeWild attributes
                        // are optional and fall back to empty strings.
                        m_ChangeWildInfo.id = int.Parse(nodeList[i].Attributes["id"].Value);
                        if (nodeList[i].Attributes["active"] != null)
                        {
                            m_ChangeWildInfo.active = nodeList[i].Attributes["active"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.active = string.Empty;
                        }
                        if (nodeList[i].Attributes["shoot"] != null)
                        {
                            // shootOffset is read only when shoot exists, and in that case it is
                            // required. Without shoot, both members are set to empty strings.
                            m_ChangeWildInfo.shoot = nodeList[i].Attributes["shoot"].Value;
                            m_ChangeWildInfo.shootOffset = nodeList[i].Attributes["shootOffset"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.shoot = string.Empty;
                            m_ChangeWildInfo.shootOffset = string.Empty;
                        }
                        if (nodeList[i].Attributes["shootBoom"] != null)
                        {
                            m_ChangeWildInfo.shootBoom = nodeList[i].Attributes["shootBoom"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.shootBoom = string.Empty;
                        }
                        if (nodeList[i].Attributes["shootThree"] != null)
                        {
                            m_ChangeWildInfo.shootThree = nodeList[i].Attributes["shootThree"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.shootThree = string.Empty;
                        }
                        if (nodeList[i].Attributes["wonderlandSpc"] != null)
                        {
                            m_ChangeWildInfo.WonderlandSpc = nodeList[i].Attributes["wonderlandSpc"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.WonderlandSpc = string.Empty;
                        }
                        if (nodeList[i].Attributes["freeSpinWild"] != null)
                        {
                            m_ChangeWildInfo.FreeSpinWild = nodeList[i].Attributes["freeSpinWild"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.FreeSpinWild = string.Empty;
                        }
                        if (nodeList[i].Attributes["play"] != null)
                        {
                            m_ChangeWildInfo.Play = nodeList[i].Attributes["play"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.Play = string.Empty;
                        }
                        if (nodeList[i].Attributes["ChangeWildEffNum"] != null)
                        {
                            // ChangeWildEffNum goes into the CollectEffNum member and
                            // FristChangeWildEffNum into FristCollectEffNum; both are kept as
                            // strings.
                            m_ChangeWildInfo.CollectEffNum = nodeList[i].Attributes["ChangeWildEffNum"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.CollectEffNum = string.Empty;
                        }
                        if (nodeList[i].Attributes["FristChangeWildEffNum"] != null)
                        {
                            m_ChangeWildInfo.FristCollectEffNum = nodeList[i].Attributes["FristChangeWildEffNum"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.FristCollectEffNum = string.Empty;
                        }
                    }
                }
                else
                {
                    // An empty ChangeWild section sets the id to 0 and empties every string member
                    // of m_ChangeWildInfo; the null branch below does the same.
                    m_ChangeWildInfo.id = 0;
                    m_ChangeWildInfo.active = string.Empty;
                    m_ChangeWildInfo.shoot = string.Empty;
                    m_ChangeWildInfo.shootOffset = string.Empty;
                    m_ChangeWildInfo.shootBoom = string.Empty;
                    m_ChangeWildInfo.shootThree = string.Empty;
                    m_ChangeWildInfo.WonderlandSpc = string.Empty;
                    m_ChangeWildInfo.FreeSpinWild = string.Empty;
                    m_ChangeWildInfo.Play = string.Empty;
                    m_ChangeWildInfo.FristCollectEffNum = string.Empty;
                    m_ChangeWildInfo.CollectEffNum = string.Empty;
                }
            }
            else
            {
                m_ChangeWildInfo.id = 0;
                m_ChangeWildInfo.active = string.Empty;
                m_ChangeWildInfo.shoot = string.Empty;
                m_ChangeWildInfo.shootOffset = string.Empty;
                m_ChangeWildInfo.shootBoom = string.Empty;
                m_ChangeWildInfo.shootThree = string.Empty;
                m_ChangeWildInfo.WonderlandSpc = string.Empty;
                m_ChangeWildInfo.FreeSpinWild = string.Empty;
                m_ChangeWildInfo.Play = string.Empty;
                m_ChangeWildInfo.FristCollectEffNum = string.Empty;
                m_ChangeWildInfo.CollectEffNum = string.Empty;
            }

            //RankWild
            nodeList = m_xmlDoc.SelectNodes("root/RankWild");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Unlike ChangeWild, id is optional here and defaults to 0. The two
                        // integer members default to -1, which keeps an unset value distinct from
                        // a configured 0.
                        if (nodeList[i].Attributes["id"] != null)
                        {
                            m_ChangeWildInfo2.id = int.Parse(nodeList[i].Attributes["id"].Value);
                        }
                        else
                        {
                            m_ChangeWildInfo2.id = 0;
                        }
                        if (nodeList[i].Attributes["RankWildType"] != null)
                        {
                            m_ChangeWildInfo2.ChangeWildEff = int.Parse(nodeList[i].Attributes["RankWildType"].Value);
                        }
                        else
                        {
                            m_ChangeWildInfo2.ChangeWildEff = -1;
                        }
                        if (nodeList[i].Attributes["RankWildFree"] != null)
                        {
                            m_ChangeWildInfo2.ChangeWildFree = int.Parse(nodeList[i].Attributes["RankWildFree"].Value);
                        }
                        else
                        {
                            m_ChangeWildInfo2.ChangeWildFree = -1;
                        }
                    }
                }
                else
                {
                    m_ChangeWildInfo2.id = 0;
                    m_ChangeWildInfo2.ChangeWildEff = -1;
                    m_ChangeWildInfo2.ChangeWildFree = -1;
                }
            }
            else
            {
                m_ChangeWildInfo2.id = 0;
                m_ChangeWildInfo2.ChangeWildEff = -1;
                m_ChangeWildInfo2.ChangeWildFree = -1;
            }

            //伸展Wild加成
            nodeList = m_xmlDoc.SelectNodes("root/BigRankWild");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // BigRankWild is required on each node; the last value is kept, otherwise
                        // the field is empty.
                        V_BigRankWild = nodeList[i].Attributes["BigRankWild"].Value;
                    }
                }
                else
                {
                    V_BigRankWild = string.Empty;
                }
            }
            else
            {
                V_BigRankWild = string.Empty;
            }

            nodeList = m_xmlDoc.SelectNodes("root/ShowSpec");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // img is required. transparent is an optional float, parsed with the
                        // current culture like other float.Parse calls here, and it defaults to
                        // 1.0 when missing.
                        V_SpecShowImg = nodeList[i].Attributes["img"].Value;
                        if (nodeList[i].Attributes["transparent"] != null)
                        {
                            V_SpecShowTransparent = float.Parse(nodeList[i].Attributes["transparent"].Value);
                        }
                        else
                        {
                            V_SpecShowTransparent = 1.0f;
                        }
                    }
                }
                else
                {
                    // These resets match the clearing of the image at the top of the method, and
                    // they also restore the opacity to 1.0.
                    V_SpecShowImg = string.Empty;
                    V_SpecShowTransparent = 1.0f;
                }
            }
            else
            {
                V_SpecShowImg = string.Empty;
                V_SpecShowTransparent = 1.0f;
            }

            nodeList = m_xmlDoc.SelectNodes("root/FreeSpinAlert");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // start, startPos1, startPos2, end, endPos1, endPos2 and endPos3 are
                        // required and kept as raw strings; only startPos3 is optional.
                        V_FreeSpinStartBg = nodeList[i].Attributes["start"].Value;
                        V_FreeSpinStartPosNum = nodeList[i].Attributes["startPos1"].Value;
                        V_FreeSpinStartPosButton = nodeList[i].Attributes["startPos2"].Value;
                        if (nodeList[i].Attributes["startPos3"] != null)
                        {
                            V_FreeSpinStartPosLab = nodeList[i].Attributes["startPos3"].Value;
                        }
                        else
                        {
                            V_FreeSpinStartPosLab = string.Empty;
                        }
                        V_FreeSpinEndBg = nodeList[i].Attributes["end"].Value;
                        V_FreeSpinEndPosNum = nodeList[i].Attributes["endPos1"].Value;
                        V_FreeSpinEndPosCoin = nodeList[i].Attributes["endPos2"].Value;
                        V_FreeSpinEndPosButton = nodeList[i].Attributes["endPos3"].Value;
                    }
                }
                else
                {
                    // All eight free-spin alert strings reset together when no FreeSpinAlert
                    // element exists.
                    V_FreeSpinStartBg = string.Empty;
                    V_FreeSpinStartPosNum = string.Empty;
                    V_FreeSpinStartPosButton = string.Empty;
                    V_FreeSpinStartPosLab = string.Empty;
                    V_FreeSpinEndBg = string.Empty;
                    V_FreeSpinEndPosNum = string.Empty;
                    V_FreeSpinEndPosCoin = string.Empty;
                    V_FreeSpinEndPosButton = string.Empty;
                }
            }
            else
            {
                V_FreeSpinStartBg = string.Empty;
                V_FreeSpinStartPosNum = string.Empty;
                V_FreeSpinStartPosButton = string.Empty;
                V_FreeSpinStartPosLab = string.Empty;
                V_FreeSpinEndBg = string.Empty;
                V_FreeSpinEndPosNum = string.Empty;
                V_FreeSpinEndPosCoin = string.Empty;
                V_FreeSpinEndPosButton = string.Empty;
            }

            nodeList = m_xmlDoc.SelectNodes("root/FreeSpinRetrigger");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // FreeSpinRetrigger uses the attribute names start and startPos1, as
                        // FreeSpinAlert does, but on its own element and into its own fields.
                        // closeRetrigger is optional.
                        V_FreeSpinRetrigger = nodeList[i].Attributes["start"].Value;
                        V_FreeSpinRetriggerNum = nodeList[i].Attributes["startPos1"].Value;
                        if (nodeList[i].Attributes["closeRetrigger"] != null)
                        {
                            V_FreeSpinRetriggerClose = nodeList[i].Attributes["closeRetrigger"].Value;
                        }
                        else
                        {
                            V_FreeSpinRetriggerClose = string.Empty;
                        }
                    }
                }
                else
                {
                    V_FreeSpinRetrigger = string.Empty;
                    V_FreeSpinRetriggerNum = string.Empty;
                    V_FreeSpinRetriggerClose = string.Empty;
                }
            }
            else
            {
                V_FreeSpinRetrigger = string.Empty;
                V_FreeSpinRetriggerNum = string.Empty;
                V_FreeSpinRetriggerClose = string.Empty;
            }

            //2X2Bonus
            nodeList = m_xmlDoc.SelectNodes("root/Comb2x2");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Comb2x2 and Comb3x3 each fill one member of m_CombAnimInfo from an
                        // attribute named Anim. The two sections are independent, so either can be
                        // empty while the other is set.
                        m_CombAnimInfo.Same2x2 = nodeList[i].Attributes["Anim"].Value;
                    }
                }
                else
                {
                    m_CombAnimInfo.Same2x2 = string.Empty;
                }
            }
            else
            {
                m_CombAnimInfo.Same2x2 = string.Empty;
            }

            //3X3Bonus
            nodeList = m_xmlDoc.SelectNodes("root/Comb3x3");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        m_CombAnimInfo.Same3x3 = nodeList[i].Attributes["Anim"].Value;
                    }
                }
                else
                {
                    m_CombAnimInfo.Same3x3 = string.Empty;
                }
            }
            else
            {
                m_CombAnimInfo.Same3x3 = string.Empty;
            }

            //3X3BigAdmin
            nodeList = m_xmlDoc.SelectNodes("root/BigAdmin3_3");
            // Both lists are cleared before the query, whatever it returns, and a single guard
            // covers both the empty and the null case.
            m_BigIconAdminInfoKeys.Clear();
            m_BigIconAdminIndexKeys.Clear();
            if (nodeList != null && nodeList.Count > 0)
            {
                for (int i = 0; i < nodeList.Count; i++)
                {
                    // bigAdminId is required and bigEffId optional, so the index list can be
                    // shorter than the id list and its entries are not paired by position. Ids 5
                    // and 6, where only the second node has bigEffId 2, give [5, 6] and [2].
                    m_BigIconAdminInfoKeys.Add(int.Parse(nodeList[i].Attributes["bigAdminId"].Value));
                    if (nodeList[i].Attributes["bigEffId"] != null)
                    {
                        m_BigIconAdminIndexKeys.Add(int.Parse(nodeList[i].Attributes["bigEffId"].Value));
                    }
                }
            }

            //3X3BigAdmin
            nodeList = m_xmlDoc.SelectNodes("root/BigAdmin3_3Type");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // bigAdmin3_3Type is required; the last node's value is kept, otherwise
                        // the field is empty.
                        m_BigIconAdminEffType = nodeList[i].Attributes["bigAdmin3_3Type"].Value;
                    }
                }
                else
                {
                    m_BigIconAdminEffType = string.Empty;
                }
            }
            else
            {
                m_BigIconAdminEffType = string.Empty;
            }

            //电影
            nodeList = m_xmlDoc.SelectNodes("root/CombMovie");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Movie, rim and Audio are all required on each CombMovie node, and the
                        // three fields reset together when the tag is absent.
                        V_CombMovie = nodeList[i].Attributes["Movie"].Value;
                        V_CombMovieRim = nodeList[i].Attributes["rim"].Value;
                        V_AudioMovie = nodeList[i].Attributes["Audio"].Value;
                    }
                }
                else
                {
                    V_CombMovie = string.Empty;
                    V_CombMovieRim = string.Empty;
                    V_AudioMovie = string.Empty;
                }
            }
            else
            {
                V_CombMovie = string.Empty;
                V_CombMovieRim = string.Empty;
                V_AudioMovie = string.Empty;
            }

            //Slots背景视频
            nodeList = m_xmlDoc.SelectNodes("root/GameBack");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // movie is required; the last GameBack node decides the background movie
                        // name.
                        V_SlotsBackMovie = nodeList[i].Attributes["movie"].Value;
                    }
                }
                else
                {
                    V_SlotsBackMovie = string.Empty;
                }
            }
            else
            {
                V_SlotsBackMovie = string.Empty;
            }

            //锁定行动画类型
            nodeList = m_xmlDoc.SelectNodes("root/LockWild");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // As with SlotPanel, the integer is cast to EM_LockWildType without any
                        // check that it names a member; None is the default.
                        V_LockWildType = (EM_LockWildType)(int.Parse(nodeList[i].Attributes["wildStyle"].Value));
                    }
                }
                else
                {
                    V_LockWildType = EM_LockWildType.None;
                }
            }
            else
            {
                V_LockWildType = EM_LockWildType.None;
            }

            //修改背景音乐
            nodeList = m_xmlDoc.SelectNodes("root/BGMusic");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // music and freeSpin are both required. The two background sounds reset
                        // together when the tag is absent.
                        V_BGSound = nodeList[i].Attributes["music"].Value;
                        V_BGFreeSound = nodeList[i].Attributes["freeSpin"].Value;
                    }
                }
                else
                {
                    V_BGSound = string.Empty;
                    V_BGFreeSound = string.Empty;
                }
            }
            else
            {
                V_BGSound = string.Empty;
                V_BGFreeSound = string.Empty;
            }

            //小奖音效
            nodeList = m_xmlDoc.SelectNodes("root/WinMusic");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // The win attribute is stored in V_NoWin; the last node decides, and an
                        // absent tag leaves an empty string.
                        V_NoWin = nodeList[i].Attributes["win"].Value;
                    }
                }
                else
                {
                    V_NoWin = string.Empty;
                }
            }
            else
            {
                V_NoWin = string.Empty;
            }

            //无长条的情况
            nodeList = m_xmlDoc.SelectNodes("root/FreeNotLongIcon");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // freeNotLongIcon is required; the last node's value is kept, otherwise
                        // the field is empty.
                        V_FreeNotLongIcon = nodeList[i].Attributes["freeNotLongIcon"].Value;
                    }
                }
                else
                {
                    V_FreeNotLongIcon = string.Empty;
                }
            }
            else
            {
                V_FreeNotLongIcon = string.Empty;
            }
            //spin特殊动画
            nodeList = m_xmlDoc.SelectNodes("root/SpinBonus");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // spinbonus is required, but spinbonusSound, Main, Anim and Btn have no
                        // else branch. When one is missing, its field keeps the value it held
                        // before this call, which may come from an earlier load; only an empty or
                        // absent SpinBonus section resets all five.
                        V_SpinBonus = nodeList[i].Attributes["spinbonus"].Value;
                        if(nodeList[i].Attributes["spinbonusSound"]!=null)
                        {
                            V_SpinBonus2 = nodeList[i].Attributes["spinbonusSound"].Value;
                        }
                        if (nodeList[i].Attributes["Main"] != null)
                        {
                            V_SpinBonusMain = nodeList[i].Attributes["Main"].Value;
                        }
                        if (nodeList[i].Attributes["Anim"] != null)
                        {
                            V_SpinBonusAnim = nodeList[i].Attributes["Anim"].Value;
                        }
                        if (nodeList[i].Attributes["Btn"] != null)
                        {
                            V_SpinBonusBtn = nodeList[i].Attributes["Btn"].Value;
                        }
                    }
                }
                else
                {
                    V_SpinBonus = string.Empty;
                    V_SpinBonus2 = string.Empty;
                    V_SpinBonusMain = string.Empty;
                    V_SpinBonusAnim = string.Empty;
                    V_SpinBonusBtn = string.Empty;
                }
            }
            else
            {
                V_SpinBonus = string.Empty;
                V_SpinBonus2 = string.Empty;
                V_SpinBonusMain = string.Empty;
                V_SpinBonusAnim = string.Empty;
                V_SpinBonusBtn = string.Empty;
            }

            //入场音效
            nodeList = m_xmlDoc.SelectNodes("root/EnterSound");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // enterSound is required; the last EnterSound node decides, otherwise the
                        // field is empty.
                        V_EnterSound = nodeList[i].Attributes["enterSound"].Value;
                    }
                }
                else
                {
                    V_EnterSound = string.Empty;
                }
            }
            else
            {
                V_EnterSound = string.Empty;
            }

            //Scatter变化小游戏类型
            nodeList = m_xmlDoc.SelectNodes("root/MiniGameType");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // MiniGameType is stored as a string; no numeric parsing happens here.
                        V_MiniGameType = nodeList[i].Attributes["MiniGameType"].Value;
                    }
                }
                else
                {
                    V_MiniGameType = string.Empty;
                }
            }
            else
            {
                V_MiniGameType = string.Empty;
            }

            //mulitiply
            nodeList = m_xmlDoc.SelectNodes("root/Mulitiply");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // mulitiply is required and kept as a raw string in V_Mulitiply.
                        V_Mulitiply = nodeList[i].Attributes["mulitiply"].Value;
                    }
                }
                else
                {
                    V_Mulitiply = string.Empty;
                }
            }
            else
            {
                V_Mulitiply = string.Empty;
            }

            //clone
            nodeList = m_xmlDoc.SelectNodes("root/Clone");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // clone is required; the last Clone node's value is kept, otherwise the
                        // field is empty.
                        V_Clone = nodeList[i].Attributes["clone"].Value;
                    }
                }
                else
                {
                    V_Clone = string.Empty;
                }
            }
            else
            {
                V_Clone = string.Empty;
            }

            //FreeSpin图标
            nodeList = m_xmlDoc.SelectNodes("root/ChangeIcon");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // The ChangeIcon tag's changeIcon attribute becomes the free-spin icon
                        // name; the last node decides.
                        V_FreeSpinIconName = nodeList[i].Attributes["changeIcon"].Value;
                    }
                }
                else
                {
                    V_FreeSpinIconName = string.Empty;
                }
            }
            else
            {
                V_FreeSpinIconName = string.Empty;
            }


            //ExtraScattar
            nodeList = m_xmlDoc.SelectNodes("root/ScattarExtra");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // scattarExtra is required and stored verbatim; an absent ScattarExtra tag
                        // leaves an empty string.
                        V_ScattarExtra = nodeList[i].Attributes["scattarExtra"].Value;
                    }
                }
                else
                {
                    V_ScattarExtra = string.Empty;
                }
            }
            else
            {
                V_ScattarExtra = string.Empty;
            }

            //FreeSpinBG
            nodeList = m_xmlDoc.SelectNodes("root/ChangeBG");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // The ChangeBG tag's freeSpin attribute becomes the free-spin resource
                        // name.
                        V_FreeSpinResName = nodeList[i].Attributes["freeSpin"].Value;
                    }
                }
                else
                {
                    V_FreeSpinResName = string.Empty;
                }
            }
            else
            {
                V_FreeSpinResName = string.Empty;
            }

            //FreeSpinEff
            nodeList = m_xmlDoc.SelectNodes("root/ChangeBGEff");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // The ChangeBGEff tag's freeSpinEff attribute is stored as a string,
                        // separately from the integer freeSpinEff read in the FreeSpinEff section.
                        V_FreeSpinResNameEff = nodeList[i].Attributes["freeSpinEff"].Value;
                    }
                }
                else
                {
                    V_FreeSpinResNameEff = string.Empty;
                }
            }
            else
            {
                V_FreeSpinResNameEff = string.Empty;
            }

            //Once
            nodeList = m_xmlDoc.SelectNodes("root/ChangeBGEffOnce");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Each of the four attributes is optional and falls back to empty. The
                        // first two values are written through Debug.LogError, which places them
                        // on the error channel of the Unity log.
                        if (nodeList[i].Attributes["freeSpinEffOnce"] != null)
                        {
                            V_FreeSpinResNameEffOnce = nodeList[i].Attributes["freeSpinEffOnce"].Value;
                            Debug.LogError("FreeSpin动画序号：" + V_FreeSpinResNameEffOnce);
                        }
                        else
                        {
                            V_FreeSpinResNameEffOnce = string.Empty;
                        }
                        if (nodeList[i].Attributes["freeSpinEffAfter"] != null)
                        {
                            V_FreeSpinResNameEffAfter = nodeList[i].Attributes["freeSpinEffAfter"].Value;
                            Debug.LogError("FreeSpinAfter动画序号：" + V_FreeSpinResNameEffAfter);
                        }
                        else
                        {
                            V_FreeSpinResNameEffAfter = string.Empty;
                        }
                        if (nodeList[i].Attributes["freeSpinEffOnceOld"] != null)
                        {
                            V_FreeSpinResNameEffOnceOld = nodeList[i].Attributes["freeSpinEffOnceOld"].Value;
                        }
                        else
                        {
                            V_FreeSpinResNameEffOnceOld = string.Empty;
                        }
                        if (nodeList[i].Attributes["miniGameEffOnce"] != null)
                        {
                            V_MiniGameNameEffOnce = nodeList[i].Attributes["miniGameEffOnce"].Value;
                        }
                        else
                        {
                            V_MiniGameNameEffOnce = string.Empty;
                        }
                    }
                }
                else
                {
                    // All four fields reset together when no ChangeBGEffOnce element exists.
                    V_FreeSpinResNameEffOnce = string.Empty;
                    V_MiniGameNameEffOnce = string.Empty;
                    V_FreeSpinResNameEffOnceOld = string.Empty;
                    V_FreeSpinResNameEffAfter = string.Empty;
                }
            }
            else
            {
                V_FreeSpinResNameEffOnce = string.Empty;
                V_MiniGameNameEffOnce = string.Empty;
                V_FreeSpinResNameEffOnceOld = string.Empty;
                V_FreeSpinResNameEffAfter = string.Empty;
            }

            //BoxAnim
            nodeList = m_xmlDoc.SelectNodes("root/BoxAnim");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        if (nodeList[i].Attributes["boxAnim"] != null)
                        {
                            // boxAnim is an optional integer, logged when present and 0 when
                            // missing. boxAnimNew is an optional string.
                            V_BoxAnimType = int.Parse(nodeList[i].Attributes["boxAnim"].Value);
                            Debug.Log("V_BoxAnimType"+ V_BoxAnimType);
                        }
                        else
                        {
                            V_BoxAnimType = 0;
                        }
                        if (nodeList[i].Attributes["boxAnimNew"] != null)
                        {
                            V_BoxAnimTypeNew = nodeList[i].Attributes["boxAnimNew"].Value;
                        }
                        else
                        {
                            V_BoxAnimTypeNew = string.Empty;
                        }
                    }
                }
                else
                {
                    V_BoxAnimType = 0;
                    V_BoxAnimTypeNew = string.Empty;
                }
            }
            else
            {
                V_BoxAnimType = 0;
                V_BoxAnimTypeNew = string.Empty;
            }

            //StandWildLock
            nodeList = m_xmlDoc.SelectNodes("root/StandWildLock");
            if (nodeList != null)
            {
                // The flag is cleared before the nodes are read, so an empty list leaves it false
                // without needing an else branch.
                V_StandWildLock = false;
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        if (nodeList[i].Attributes["standWildLock"] != null)
                        {
                            // The result is true only when the number equals 0, so
                            // standWildLock="0" gives true and "1" gives false. Later nodes
                            // overwrite earlier ones, and a value that is not an integer throws.
                            V_StandWildLock = int.Parse(nodeList[i].Attributes["standWildLock"].Value) == 0;
                        }
                    }
                }
            }
            else
            {
                V_StandWildLock = false;
            }

            //StandWild
            nodeList = m_xmlDoc.SelectNodes("root/StandWild");
            if (nodeList != null)
            {
                // All eight names are cleared first, so with a single node the second set stays
                // empty.
                V_ZeroResName = string.Empty;
                V_OneResName = string.Empty;
                V_TwoResName = string.Empty;
                V_LoopResName = string.Empty;

                V_ZeroResName1 = string.Empty;
                V_OneResName1 = string.Empty;
                V_TwoResName1 = string.Empty;
                V_LoopResName1 = string.Empty;
                if (nodeList.Count > 0)
                {
                    // Only the first two StandWild nodes are read, by index. One node fills the
                    // first set; two or more fill both sets from nodes 0 and 1, and any further
                    // nodes are ignored. active0, active1, active2 and loop are required on the
                    // nodes that are read.
                    if (nodeList.Count == 1)
                    {
                        V_ZeroResName = nodeList[0].Attributes["active0"].Value;
                        V_OneResName = nodeList[0].Attributes["active1"].Value;
                        V_TwoResName = nodeList[0].Attributes["active2"].Value;
                        V_LoopResName = nodeList[0].Attributes["loop"].Value;
                    }
                    else
                    {
                        V_ZeroResName = nodeList[0].Attributes["active0"].Value;
                        V_OneResName = nodeList[0].Attributes["active1"].Value;
                        V_TwoResName = nodeList[0].Attributes["active2"].Value;
                        V_LoopResName = nodeList[0].Attributes["loop"].Value;

                        V_ZeroResName1 = nodeList[1].Attributes["active0"].Value;
                        V_OneResName1 = nodeList[1].Attributes["active1"].Value;
                        V_TwoResName1 = nodeList[1].Attributes["active2"].Value;
                        V_LoopResName1 = nodeList[1].Attributes["loop"].Value;
                    }
                }
                else
                {
                    V_ZeroResName = string.Empty;
                    V_OneResName = string.Empty;
                    V_TwoResName = string.Empty;
                    V_LoopResName = string.Empty;

                    V_ZeroResName1 = string.Empty;
                    V_OneResName1 = string.Empty;
                    V_TwoResName1 = string.Empty;
                    V_LoopResName1 = string.Empty;
                }
            }
            else
            {
                V_ZeroResName = string.Empty;
                V_OneResName = string.Empty;
                V_TwoResName = string.Empty;
                V_LoopResName = string.Empty;

                V_ZeroResName1 = string.Empty;
                V_OneResName1 = string.Empty;
                V_TwoResName1 = string.Empty;
                V_LoopResName1 = string.Empty;
            }

            //SpeedUp
            nodeList = m_xmlDoc.SelectNodes("root/SpeedUp");
            if (nodeList != null)
            {
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Every SpeedUp attribute is optional. ScattarNum defaults to the string
                        // "0", while the rest default to empty strings.
                        if (nodeList[i].Attributes["speedUp"] != null)
                        {
                            V_SpeedUpAnimName = nodeList[i].Attributes["speedUp"].Value;
                        }
                        else
                        {
                            V_SpeedUpAnimName = string.Empty;
                        }
                        if (nodeList[i].Attributes["speedSound"] != null)
                        {
                            V_SpeedUpSoundName = nodeList[i].Attributes["speedSound"].Value;
                        }
                        else
                        {
                            V_SpeedUpSoundName = string.Empty;
                        }
                        if (nodeList[i].Attributes["speedFiveSound"] != null)
                        {
                            V_SpeedFiveSoundName = nodeList[i].Attributes["speedFiveSound"].Value;
                        }
                        else
                        {
                            V_SpeedFiveSoundName = string.Empty;
                        }
                        if (nodeList[i].Attributes["ScattarNum"] != null)
                        {
                            V_SpeedScattarNum = nodeList[i].Attributes["ScattarNum"].Value;
                        }
                        else
                        {
                            V_SpeedScattarNum = "0";
                        }

                        if (nodeList[i].Attributes["speedUpType"] != null)
                        {
                            V_SpeedUpType = nodeList[i].Attributes["speedUpType"].Value;
                        }
                        else
                        {
                            V_SpeedUpType = string.Empty;
                        }

                        if (nodeList[i].Attributes["firstSpeedUp"] != null)
                        {
                            V_FirstSpeedUpAnimName = nodeList[i].Attributes["firstSpeedUp"].Value;
                        }
                        else
                        {
                            V_FirstSpeedUpAnimName = string.Empty;
                        }

                        if (nodeList[i].Attributes["firstSpeedUp2"] != null)
                        {
                            V_FirstSpeedUpAnimName2 = nodeList[i].Attributes["firstSpeedUp2"].Value;
                        }
                        else
                        {
                            V_FirstSpeedUpAnimName2 = string.Empty;
                        }

                        if (nodeList[i].Attributes["firstSpeedUpNew"] != null)
                        {
                            V_FirstSpeedUpAnimNameNew = nodeList[i].Attributes["firstSpeedUpNew"].Value;
                        }
                        else
                        {
                            V_FirstSpeedUpAnimNameNew = string.Empty;
                        }
                    }
                }
                else
                {
                    // The empty branch resets all eight speed-up fields. Every section from
                    // NoBonusSpeed to KillTBbiankuang sits inside the non-null SpeedUp branch, so
                    // they are read only when the SpeedUp query result is not null.
                    V_SpeedUpAnimName = string.Empty;
                    V_SpeedUpSoundName = string.Empty;
                    V_SpeedFiveSoundName = string.Empty;
                    V_SpeedScattarNum = "0";
                    V_SpeedUpType = string.Empty;
                    V_FirstSpeedUpAnimName = string.Empty;
                    V_FirstSpeedUpAnimName2 = string.Empty;
                    V_FirstSpeedUpAnimNameNew = string.Empty;
                }

                //NoBonusSpeed
                nodeList = m_xmlDoc.SelectNodes("root/NoBonusSpeed");
                if (nodeList != null)
                {
                    if (nodeList.Count > 0)
                    {
                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            if (nodeList[i].Attributes["noBonusSpeed"] != null)
                            {
                                // noBonusSpeed is optional per node, and an empty NoBonusSpeed
                                // list also resets it to empty.
                                V_NoBonusSpeed = nodeList[i].Attributes["noBonusSpeed"].Value;
                            }
                            else
                            {
                                V_NoBonusSpeed = string.Empty;
                            }

                        }
                    }
                    else
                    {
                        V_NoBonusSpeed = string.Empty;
                    }
                }

                //OnceJackPotBar
                nodeList = m_xmlDoc.SelectNodes("root/OnceJackPotBar");
                if (nodeList != null)
                {
                    if (nodeList.Count > 0)
                    {
                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            if (nodeList[i].Attributes["onceJackPotBar"] != null)
                            {
                                // onceJackPotBar is an optional integer defaulting to 0. When this
                                // section carries CollectEffNum, it overwrites the CollectEff set
                                // by ALLTopCollect, and CollectChangeWild can in turn overwrite it
                                // further down.
                                OnceJackPotBarOpen = int.Parse(nodeList[i].Attributes["onceJackPotBar"].Value);
                            }
                            else
                            {
                                OnceJackPotBarOpen = 0;
                            }
                            if (nodeList[i].Attributes["CollectEffNum"] != null)
                            {
                                CollectEff = int.Parse(nodeList[i].Attributes["CollectEffNum"].Value);
                            }
                        }
                    }
                    else
                    {
                        OnceJackPotBarOpen = 0;
                    }
                }
                else
                {
                    OnceJackPotBarOpen = 0;
                }

                //CollectChangeWild
                nodeList = m_xmlDoc.SelectNodes("root/CollectChangeWild");
                if (nodeList != null)
                {
                    if (nodeList.Count > 0)
                    {
                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            if (nodeList[i].Attributes["CollectTitleNum"] != null)
                            {
                                // CollectTitleNum defaults to 0. This is the last section that can
                                // write CollectEff, so its CollectEffNum, when present, is the
                                // value that remains after the call.
                                CollectTitle = int.Parse(nodeList[i].Attributes["CollectTitleNum"].Value);
                            }
                            else
                            {
                                CollectTitle = 0;
                            }
                            if (nodeList[i].Attributes["CollectEffNum"] != null)
                            {
                                CollectEff = int.Parse(nodeList[i].Attributes["CollectEffNum"].Value);
                            }
                        }
                    }
                    else
                    {
                        CollectTitle = 0;
                    }
                }
                else
                {
                    CollectTitle = 0;
                }

                //FreeSpinChange
                nodeList = m_xmlDoc.SelectNodes("root/FreeSpinChange");
                if (nodeList != null)
                {
                    if (nodeList.Count > 0)
                    {
                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            if (nodeList[i].Attributes["FreeSpinChangeNum"] != null)
                            {
                                // FreeSpinChangeNum is an optional integer stored in
                                // FreeSpinChangeTitle, and 0 is used when it is missing.
                                FreeSpinChangeTitle = int.Parse(nodeList[i].Attributes["FreeSpinChangeNum"].Value);
                            }
                            else
                            {
                                FreeSpinChangeTitle = 0;
                            }
                        }
                    }
                    else
                    {
                        FreeSpinChangeTitle = 0;
                    }
                }
                else
                {
                    FreeSpinChangeTitle = 0;
                }

                //FreeSpinPos
                nodeList = m_xmlDoc.SelectNodes("root/FreeSpinPos");
                if (nodeList != null)
                {
                    if (nodeList.Count > 0)
                    {
                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            // FreeSpinPosX and FreeSpinPosY are independent optional integers,
                            // each 0 when missing.
                            if (nodeList[i].Attributes["FreeSpinPosX"] != null)
                            {
                                FreeSpinPosX = int.Parse(nodeList[i].Attributes["FreeSpinPosX"].Value);
                            }
                            else
                            {
                                FreeSpinPosX = 0;
                            }
                            if (nodeList[i].Attributes["FreeSpinPosY"] != null)
                            {
                                FreeSpinPosY = int.Parse(nodeList[i].Attributes["FreeSpinPosY"].Value);
                            }
                            else
                            {
                                FreeSpinPosY = 0;
                            }
                        }
                    }
                    else
                    {
                        FreeSpinPosX = 0;
                        FreeSpinPosY = 0;
                    }
                }
                else
                {
                    FreeSpinPosX = 0;
                    FreeSpinPosY = 0;
                }


                //WildCircleAnim
                nodeList = m_xmlDoc.SelectNodes("root/WildCircleAnim");
                if (nodeList != null)
                {
                    if (nodeList.Count > 0)
                    {
                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            if (nodeList[i].Attributes["CircleAnim"] != null)
                            {
                                // CircleAnim is an optional integer, and it is 0 when missing or
                                // when the WildCircleAnim tag is absent.
                                CircleAnim = int.Parse(nodeList[i].Attributes["CircleAnim"].Value);
                            }
                            else
                            {
                                CircleAnim = 0;
                            }
                        }
                    }
                    else
                    {
                        CircleAnim = 0;
                    }
                }
                else
                {
                    CircleAnim = 0;
                }


                nodeList = m_xmlDoc.SelectNodes("root/OnceSingleWILDAmin");
                if (nodeList != null)
                {
                    if (nodeList.Count > 0)
                    {
                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            // Uses the same exact, case-sensitive test as WildFreeSpin: only true
                            // sets the flag, and the attribute is required.
                            if (nodeList[i].Attributes["onceSingleWILDAmin"].Value == "true")
                                m_OnceSingleWILD = true;
                            else
                                m_OnceSingleWILD = false;
                        }
                    }
                    else
                    {
                        m_OnceSingleWILD = false;
                    }
                }
                else
                {
                    m_OnceSingleWILD = false;
                }
                //KillTBbiankuang
                nodeList = m_xmlDoc.SelectNodes("root/KillTBbiankuang");
                if (nodeList != null)
                {
                    if (nodeList.Count > 0)
                    {
                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            // killTBbiankuang is required and compared with the same
                            // case-sensitive test against true; the last node decides.
                            if (nodeList[i].Attributes["killTBbiankuang"].Value == "true")
                                m_KillTBbiankuang = true;
                            else
                                m_KillTBbiankuang = false;
                        }
                    }
                    else
                    {
                        m_KillTBbiankuang = false;
                    }
                }
                else
                {
                    m_KillTBbiankuang = false;
                }

            }
        }
		else
        {
            // Runs only when the pack gave no SlotsSet text. The long-icon table and special image
            // were already cleared above, and none of the sections in this method run on this
            // path.
            ResetSpecRuleVal();
        }
	}
}
