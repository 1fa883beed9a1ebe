/*
 * Fills three loading-screen tip labels with fixed feature text chosen by the name of the current
 * slot mission. Each time the component is enabled, OnEnable reads the mission through
 * m_ControlMgr.m_DBMgr.m_slotsDB, matches its name against a hard-coded list of string cases, and
 * writes one string to each of Lable1, Lable2 and Lable3. A name with no matching case blanks all
 * three labels, while a null m_NowMission leaves them exactly as they were. The three labels are
 * the only things this code writes, and their text comes from the current mission on every enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// A view component whose only behaviour is OnEnable; m_ControlMgr, which OnEnable uses without
/// declaring it here, is inherited through ViewBase.
/// </summary>
public class UILoadingTips : ViewBase
{
    /// <summary>
    /// The three labels are public, so Unity serializes them and they are wired in the Inspector.
    /// Every path past the null check writes all three, including the default branch, so each must
    /// be assigned; reading or setting text on an unassigned one throws.
    /// </summary>
    public UILabel Lable1;
    /// <summary>
    /// No label is reserved for one kind of tip. For example, LovelyBandits puts its free-game
    /// count on Lable2 while MountOlympia puts it on Lable3, so code or layout must not assume
    /// Lable3 always holds a count.
    /// </summary>
    public UILabel Lable2;
    public UILabel Lable3;

    private static Dictionary<string, int> dd;

    /// <summary>
    /// Unity calls OnEnable every time this component or its GameObject becomes active, so the tips
    /// are refreshed on each showing of the loading view. The current mission must already be set
    /// in m_slotsDB before the view is activated, or the labels show text for whatever mission was
    /// current at that moment.
    /// </summary>
    void OnEnable()
    {
        // With no current mission the method returns before any label is written. The labels then
        // keep whatever they showed last time, or their prefab text on the first enable. The
        // default branch behaves differently: it actively blanks them.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission == null)
        { return; }
        // The guard checks m_NowMission, but the name is read through V_NowMission, a separate
        // member. C# string switches compare ordinally and case-sensitively, so "mermaid" or a
        // name with extra characters falls to default. A null name also falls to default instead
        // of throwing. C# rejects a repeated case label, so each name can appear only once.
        switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name)
        {
            // Same three strings as the FrozenWildII case. Texts are repeated as separate literals
            // rather than shared, so changing a tip that several missions show means editing every
            // case that carries it.
            case "SouthernBeauty":
                // Counts and features in these strings are literal text and are not read from any
                // game data. Changing a game's actual rules therefore leaves its tip unchanged
                // until the string here is edited.
                Lable1.text = "Random WILD Blocks";
                Lable2.text = "Progressive WILD Reels in Free Games";
                Lable3.text = "Win Up to 20 Free Games";
                break;
            // Same three strings as the IcePrincess, SkullMagic and MedusaMoney cases.
            case "LotusDreams":
                Lable1.text = "Random Symbol Bonus";
                Lable2.text = "Giant Symbol for Bigger Win";
                Lable3.text = "Win Up to 8 Free Games";
                break;
            // Same three strings as FairyCrystal, MermaidShell and LovelyBandit. LovelyBandit
            // differs from this name only by the final "s"; because matching is exact, each
            // spelling matches only itself.
            case "LovelyBandits":
                Lable1.text = "Random WILD Feature";
                Lable2.text = "Win Up to 20 Free Games";
                Lable3.text = "Progressive WILD Changers Feature";
                break;
            // Same three strings as the RioCanival4 case.
            case "MightyDragons3":
                Lable1.text = "Expanding WILD Feature";
                Lable2.text = "Wheel Bonus Feature";
                Lable3.text = "Win Up to 6 Free Games";
                break;
            // Here the free-game count sits on Lable3, unlike the case above, where it sits on
            // Lable2.
            case "MountOlympia":
                Lable1.text = "1024 Ways to Win";
                Lable2.text = "Retrigger Up to 8 Free Games";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            // Same three strings as the BonjourParis case.
            case "LuckyParrot":
                Lable1.text = "Random WILD Changer feature";
                Lable2.text = "Fixed WILD reel in free games";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            // Shares Lable2 and Lable3 with TellersFortune; the two cases differ only in Lable1.
            case "JungleWild":
                Lable1.text = "Stacked Symbols";
                Lable2.text = "Win Up to 8 Free Games";
                Lable3.text = "Locking WILD Feature in Free Games";
                break;
            case "TellersFortune":
                Lable1.text = "Lucky Charm Collection Feature";
                Lable2.text = "Win Up to 8 Free Games";
                Lable3.text = "Locking WILD Feature in Free Games";
                break;
            // Not the same text as Mermaid3, which is a separate case with its own strings.
            case "Mermaid":
                Lable1.text = "Stacked Symbols";
                Lable2.text = "Win Up to 12 Free Games";
                Lable3.text = "Large Symbols for Big Wins";
                break;
            // Same three strings as TikiTahiti, OceanWonders2, WildWildVegas and CherrySpring,
            // five cases in all.
            case "PolarMagic":
                Lable1.text = "Twin Symbol Feature";
                Lable2.text = "Win Up to 9 Free Games";
                Lable3.text = "Retrigger Up to 19 More Free Games";
                break;
            case "WolfWild":
                Lable1.text = "Wolf Run WILD Changers";
                Lable2.text = "Freespin Sticky WILD Background";
                Lable3.text = "3 Scatters Win 12 Free Spins";
                break;
            case "RagingBuffalo":
                Lable1.text = "Buffalo Symbol Change Feature";
                Lable2.text = "Win Multipliers in Free Spins";
                Lable3.text = "3 Scatters Win 10 Free Spins";
                break;
            case "RhinoThunder":
                Lable1.text = "Thunder Reel Awards Jackpots";
                Lable2.text = "Thunder Reel Awards Multipliers and WILDS";
                Lable3.text = "Guaranteed Thunder Reel Hit in Free Spins";
                break;
            case "DiamondForever":
                Lable1.text = "Diamond Rain WILD Changers";
                Lable2.text = "Pick a Diamond Bonus";
                Lable3.text = "3 Scatters Win 8 Free Spins";
                break;
            // Same three strings as the EmeraldFairy2 case directly below.
            case "AztecDawn":
                Lable1.text = "Win Streak Respin Feature";
                Lable2.text = "Two WILD Reels in Free Spins";
                Lable3.text = "3 Scatters Win 8 Free Spins";
                break;
            case "EmeraldFairy2":
                Lable1.text = "Win Streak Respin Feature";
                Lable2.text = "Two WILD Reels in Free Spins";
                Lable3.text = "3 Scatters Win 8 Free Spins";
                break;
            case "FredsMisFortune":
                Lable1.text = "Random WILD Changers";
                Lable2.text = "Zombie Walk Jackpot Feature";
                Lable3.text = "3 Scatters Win 8 Free Spins";
                break;
            case "NileRiches":
                Lable1.text = "WILD Multipliers";
                Lable2.text = "Locking WILD in Free Spins";
                Lable3.text = "Win Up to 12 Free Games";
                break;
            // Lable1 here and in WinterMagicII read alike apart from the capitalization of
            // "stack", so the two are distinct literals.
            case "LovelySkullsII":
                Lable1.text = "Full Stack Triggers Wild Reel";
                Lable2.text = "WILD Multipliers in Free Games";
                Lable3.text = "Win Up to 12 Free Spins";
                break;
            case "WinterMagicII":
                Lable1.text = "Full stack Triggers Wild Reel";
                Lable2.text = "Jackpot Bonus Feature";
                Lable3.text = "Win Up to 12 Free Games";
                break;
            case "CuddlyJackpot":
                Lable1.text = "WILD Stack Feature";
                Lable2.text = "Jackpot Bonus Feature";
                Lable3.text = "Win Up to 15 Free Games";
                break;
            case "AmazonTreasureII":
                Lable1.text = "Frog Wild Changer";
                Lable2.text = "Win Multipliers in Free Games";
                Lable3.text = "Win Up to 20 Free Games";
                break;
            case "FortuneII":
                Lable1.text = "Replicating WILD Reel";
                Lable2.text = "Random WILD Changer";
                Lable3.text = "Win Up to 12 Free Games";
                break;
            case "FrozenWildII":
                Lable1.text = "Random WILD Blocks";
                Lable2.text = "Progressive WILD Reels in Free Games";
                Lable3.text = "Win Up to 20 Free Games";
                break;
            case "MinersGold":
                Lable1.text = "Explosive WILD Changer";
                Lable2.text = "Progressive Bonus Wheel Feature";
                Lable3.text = "Win Up to 16 Free Games";
                break;
            // Matches MysticEgypt on Lable2 and Lable3; the Lable1 wording differs slightly
            // between the two.
            case "GloriousRome":
                Lable1.text = "WILD Win Multipliers";
                Lable2.text = "Progressive Jackpot Bonus Feature";
                Lable3.text = "Win Up to 8 Free Games";
                break;
            case "MysticEgypt":
                Lable1.text = "WILD Win Multiplier Feature";
                Lable2.text = "Progressive Jackpot Bonus Feature";
                Lable3.text = "Win Up to 8 Free Games";
                break;
            // Same three strings as the UnicornMagic case. The third line is a feature name rather
            // than a free-game count.
            case "WonderlandMagic":
                Lable1.text = "Bonus Wheel Awards Four Features";
                Lable2.text = "Win Multipliers";
                Lable3.text = "Sticky Wilds";
                break;
            case "UnicornMagic":
                Lable1.text = "Bonus Wheel Awards Four Features";
                Lable2.text = "Win Multipliers";
                Lable3.text = "Sticky Wilds";
                break;
            // Same three strings as the FabulousPeter case.
            case "PoseidonTreasure":
                Lable1.text = "Expanding WILD Respin Feature";
                Lable2.text = "Win Up to 8 Free Spins";
                Lable3.text = "Exanding WILD in Free Spins";
                break;
            case "FabulousPeter":
                Lable1.text = "Expanding WILD Respin Feature";
                Lable2.text = "Win Up to 8 Free Spins";
                Lable3.text = "Exanding WILD in Free Spins";
                break;
            // Same three strings as NileGodNess and DragonGold.
            case "FuWah":
                Lable1.text = "WILD Win Multiplier Feature";
                Lable2.text = "Win Up to 20 Free Spins";
                Lable3.text = "4 Free Spin Options";
                break;
            case "NileGodNess":
                Lable1.text = "WILD Win Multiplier Feature";
                Lable2.text = "Win Up to 20 Free Spins";
                Lable3.text = "4 Free Spin Options";
                break;
            case "DragonGold":
                Lable1.text = "WILD Win Multiplier Feature";
                Lable2.text = "Win Up to 20 Free Spins";
                Lable3.text = "4 Free Spin Options";
                break;
            // Same three strings as the VampireMoney case.
            case "ThreeDragons":
                Lable1.text = "Five-O-Kind Jackpot Feature";
                Lable2.text = "Win Up to 8 Free Spins";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            case "VampireMoney":
                Lable1.text = "Five-O-Kind Jackpot Feature";
                Lable2.text = "Win Up to 8 Free Spins";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            // Same three strings as FrozenJackpot and GoldenKitty.
            case "WildRose":
                Lable1.text = "Reel Jackpot Feature";
                Lable2.text = "Win Up to 13 Free Games";
                Lable3.text = "3 Free Game Options";
                break;
            case "FrozenJackpot":
                Lable1.text = "Reel Jackpot Feature";
                Lable2.text = "Win Up to 13 Free Games";
                Lable3.text = "3 Free Game Options";
                break;
            case "GoldenKitty":
                Lable1.text = "Reel Jackpot Feature";
                Lable2.text = "Win Up to 13 Free Games";
                Lable3.text = "3 Free Game Options";
                break;
            // Same three strings as VampireII and SoaringEagle.
            case "YearOfDragon":
                Lable1.text = "WILD Win Multipliers";
                Lable2.text = "5 Free Game Options";
                Lable3.text = "Win Up to 25 Free Games";
                break;
            case "VampireII":
                Lable1.text = "WILD Win Multipliers";
                Lable2.text = "5 Free Game Options";
                Lable3.text = "Win Up to 25 Free Games";
                break;
            case "SoaringEagle":
                Lable1.text = "WILD Win Multipliers";
                Lable2.text = "5 Free Game Options";
                Lable3.text = "Win Up to 25 Free Games";
                break;
            // Same three strings as the LuckyDevil case.
            case "MedusaII":
                Lable1.text = "WILD Reel Respin Feature";
                Lable2.text = "Match 3 Bonus Game";
                Lable3.text = "Win Up to 15 Free Games";
                break;
            case "LuckyDevil":
                Lable1.text = "WILD Reel Respin Feature";
                Lable2.text = "Match 3 Bonus Game";
                Lable3.text = "Win Up to 15 Free Games";
                break;
            // Matches GoldenPhoenix on Lable1 and Lable2. Lable3 differs: this one lacks the
            // leading "Win".
            case "LadyHood":
                Lable1.text = "Random WILD Multiplier Feature";
                Lable2.text = "Golden Eggs Bonus Game";
                Lable3.text = "Up to 10 Free Games";
                break;
            // The first two lines match UnicornMoon, SantasGift, LuckyValentine and ThunderMoon.
            // Lable3 differs from theirs by its punctuation, so the five are not one shared text.
            case "FestiveLanterns":
                Lable1.text = "Lock and Spin Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "Minor Major and Grand Jackpots";
                break;
            case "IcePrincess":
                Lable1.text = "Random Symbol Bonus";
                Lable2.text = "Giant Symbol for Bigger Win";
                Lable3.text = "Win Up to 8 Free Games";
                break;
            case "SkullMagic":
                Lable1.text = "Random Symbol Bonus";
                Lable2.text = "Giant Symbol for Bigger Win";
                Lable3.text = "Win Up to 8 Free Games";
                break;
            case "MedusaMoney":
                Lable1.text = "Random Symbol Bonus";
                Lable2.text = "Giant Symbol for Bigger Win";
                Lable3.text = "Win Up to 8 Free Games";
                break;
            case "FairyCrystal":
                Lable1.text = "Random WILD Feature";
                Lable2.text = "Win Up to 20 Free Games";
                Lable3.text = "Progressive WILD Changers Feature";
                break;
            case "MermaidShell":
                Lable1.text = "Random WILD Feature";
                Lable2.text = "Win Up to 20 Free Games";
                Lable3.text = "Progressive WILD Changers Feature";
                break;
            case "LovelyBandit":
                Lable1.text = "Random WILD Feature";
                Lable2.text = "Win Up to 20 Free Games";
                Lable3.text = "Progressive WILD Changers Feature";
                break;
            // Same three strings as the FortuneEmperor case.
            case "ZeusThunder":
                Lable1.text = "Random WILD Feature";
                Lable2.text = "Free Game Win Multiplier";
                Lable3.text = "Win Up to 64 Free Games";
                break;
            case "FortuneEmperor":
                Lable1.text = "Random WILD Feature";
                Lable2.text = "Free Game Win Multiplier";
                Lable3.text = "Win Up to 64 Free Games";
                break;
            // Frankenstein, AussieGold, ChiliMagic, ChiliMagic2, ReelKungFu, ReelKungFu2 and
            // PyramidTreasure all set these same three strings, seven cases in all. A numbered
            // variant such as ChiliMagic2 needs its own case because matching is exact.
            case "Frankenstein":
                Lable1.text = "WILD Pays Bonus Feature";
                Lable2.text = "Sticky WILDs in Free Games";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            case "AussieGold":
                Lable1.text = "WILD Pays Bonus Feature";
                Lable2.text = "Sticky WILDs in Free Games";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            case "ChiliMagic":
                Lable1.text = "WILD Pays Bonus Feature";
                Lable2.text = "Sticky WILDs in Free Games";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            case "ChiliMagic2":
                Lable1.text = "WILD Pays Bonus Feature";
                Lable2.text = "Sticky WILDs in Free Games";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            case "ReelKungFu":
                Lable1.text = "WILD Pays Bonus Feature";
                Lable2.text = "Sticky WILDs in Free Games";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            case "ReelKungFu2":
                Lable1.text = "WILD Pays Bonus Feature";
                Lable2.text = "Sticky WILDs in Free Games";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            case "PyramidTreasure":
                Lable1.text = "WILD Pays Bonus Feature";
                Lable2.text = "Sticky WILDs in Free Games";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            // Same three strings as the MonsterBride case.
            case "FaFaFa":
                Lable1.text = "First Reel WILD Replication Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "Two scatters Retrigger Feature";
                break;
            case "MonsterBride":
                Lable1.text = "First Reel WILD Replication Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "Two scatters Retrigger Feature";
                break;
            // Uses the same three texts as JokersFortune, KittyMillions and FairyForest, but with
            // Lable2 and Lable3 swapped. The line order on screen therefore differs between these
            // missions.
            case "BeautifulOutlaws":
                Lable1.text = "Progressive Jackpot Feature";
                Lable2.text = "WILD Reels in Free Spins";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            case "JokersFortune":
                Lable1.text = "Progressive Jackpot Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "WILD Reels in Free Spins";
                break;
            case "KittyMillions":
                Lable1.text = "Progressive Jackpot Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "WILD Reels in Free Spins";
                break;
            case "FairyForest":
                Lable1.text = "Progressive Jackpot Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "WILD Reels in Free Spins";
                break;
            // Same three strings as the WitchyWitch case.
            case "VampireCash":
                Lable1.text = "Replicating Reels Feature";
                Lable2.text = "Win Up to 6 Free Games";
                Lable3.text = "Win Multiplier Feature in Free Games";
                break;
            case "WitchyWitch":
                Lable1.text = "Replicating Reels Feature";
                Lable2.text = "Win Up to 6 Free Games";
                Lable3.text = "Win Multiplier Feature in Free Games";
                break;
            case "GoldenPhoenix":
                Lable1.text = "Random WILD Multiplier Feature";
                Lable2.text = "Golden Eggs Bonus Game";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            // The only case whose Lable3 carries this text.
            case "NileQueen":
                Lable1.text = "WILD Win Multiplier Feature";
                Lable2.text = "Win Up to 20 Free Games";
                Lable3.text = "Progressive Queen's Symbol Feature";
                break;
            // Same three strings as SantasGift, LuckyValentine and ThunderMoon.
            case "UnicornMoon":
                Lable1.text = "Lock and Spin Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "Minor, Major and Grand Jackpots";
                break;
            case "SantasGift":
                Lable1.text = "Lock and Spin Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "Minor, Major and Grand Jackpots";
                break;
            case "LuckyValentine":
                Lable1.text = "Lock and Spin Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "Minor, Major and Grand Jackpots";
                break;
            case "ThunderMoon":
                Lable1.text = "Lock and Spin Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "Minor, Major and Grand Jackpots";
                break;
            // Same three strings as FrozenWild. FrozenWildII is a different case that shares its
            // text with SouthernBeauty instead.
            case "JadePrincess":
                Lable1.text = "Random WILD Blocks Feature";
                Lable2.text = "Win Up to 20 Free Games";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            case "FrozenWild":
                Lable1.text = "Random WILD Blocks Feature";
                Lable2.text = "Win Up to 20 Free Games";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            // Another member of the PolarMagic group; all five cases carry identical text.
            case "TikiTahiti":
                Lable1.text = "Twin Symbol Feature";
                Lable2.text = "Win Up to 9 Free Games";
                Lable3.text = "Retrigger Up to 19 More Free Games";
                break;
            case "SurfCash":
                Lable1.text = "Surf Board Bonus Feature";
                Lable2.text = "Progressive WILD Reel Feature";
                Lable3.text = "Win up to 12 Free Games";
                break;
            case "OceanWonders2":
                Lable1.text = "Twin Symbol Feature";
                Lable2.text = "Win Up to 9 Free Games";
                Lable3.text = "Retrigger Up to 19 More Free Games";
                break;
            case "WildWildVegas":
                Lable1.text = "Twin Symbol Feature";
                Lable2.text = "Win Up to 9 Free Games";
                Lable3.text = "Retrigger Up to 19 More Free Games";
                break;
            case "CherrySpring":
                Lable1.text = "Twin Symbol Feature";
                Lable2.text = "Win Up to 9 Free Games";
                Lable3.text = "Retrigger Up to 19 More Free Games";
                break;
            // Same three strings as KungFuTempleII and MagicRiches. GoldenWestII differs from them
            // only in Lable3.
            case "GoldenWest":
                Lable1.text = "WILD Win Multiplier Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "Three Free Games Options";
                break;
            case "GoldenWestII":
                Lable1.text = "WILD Win Multiplier Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "Four Free Games Options";
                break;
            case "KungFuTempleII":
                Lable1.text = "WILD Win Multiplier Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "Three Free Games Options";
                break;
            case "MagicRiches":
                Lable1.text = "WILD Win Multiplier Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "Three Free Games Options";
                break;
            // Same three strings as JungleWildII. JungleWild is a separate case with different
            // text.
            case "StoneFortune":
                Lable1.text = "WILD Win Multiplier Feature";
                Lable2.text = "WILD Changer Feature";
                Lable3.text = "Win Up to 15 Free Games";
                break;
            case "JungleWildII":
                Lable1.text = "WILD Win Multiplier Feature";
                Lable2.text = "WILD Changer Feature";
                Lable3.text = "Win Up to 15 Free Games";
                break;
            // Shares Lable1 and Lable2 with LovelySkulls; their Lable3 strings are not identical.
            case "WinterMagic":
                Lable1.text = "Full Stack Triggers 2 WILD Stacks";
                Lable2.text = "Win Up to 12 free games";
                Lable3.text = "Stacked Symbols";
                break;
            case "LovelySkulls":
                Lable1.text = "Full Stack Triggers 2 WILD Stacks";
                Lable2.text = "Win Up to 12 free games";
                Lable3.text = "Stacked Symobls";
                break;
            // Same three strings as MagicLeprechaun2. GeniesWish3 shares Lable2 and Lable3 and
            // differs only in Lable1.
            case "MagicLeprechaun":
                Lable1.text = "End of the Rainbow Bonus Game";
                Lable2.text = "Wheel Bonus Feature";
                Lable3.text = "Win Up to 7 Free Games";
                break;
            case "MagicLeprechaun2":
                Lable1.text = "End of the Rainbow Bonus Game";
                Lable2.text = "Wheel Bonus Feature";
                Lable3.text = "Win Up to 7 Free Games";
                break;
            case "GeniesWish3":
                Lable1.text = "Genie Bonus Game";
                Lable2.text = "Wheel Bonus Feature";
                Lable3.text = "Win Up to 7 Free Games";
                break;
            // The only case with this Lable1 text. Its Lable3 names a multiplier rather than a
            // free-game count.
            case "FirePrincess":
                Lable1.text = "Fire Symbol Bonus";
                Lable2.text = "Giant Symbol for Bigger Win";
                Lable3.text = "Win Multiplier in Free Games";
                break;
            // Same three strings as the MedusaGold case.
            case "SnowQueen":
                Lable1.text = "Win Multiplier Up to 10X";
                Lable2.text = "Fixed WILD Reel in Free Games";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            case "MedusaGold":
                Lable1.text = "Win Multiplier Up to 10X";
                Lable2.text = "Fixed WILD Reel in Free Games";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            case "AmazonTreasure":
                Lable1.text = "Leapy Froggy WILD Changer Feature";
                Lable2.text = "Win Up to 20 Free Games";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            case "JungleRaider":
                Lable1.text = "3x3 Giant Symbol Feature";
                Lable2.text = "Win Up to 6 Free Games";
                Lable3.text = "Finish Task to Earn Bonus Coins";
                break;
            // Same three strings as the LuckyDragon case.
            case "PandorasGifts":
                Lable1.text = "Treasure Box Awards WILD Reels";
                Lable2.text = "Win Up to 20 Free Games";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            case "LuckyDragon":
                Lable1.text = "Treasure Box Awards WILD Reels";
                Lable2.text = "Win Up to 20 Free Games";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            // Shares only Lable1 with LilRed; the other two lines differ.
            case "RoseAndBeast":
                Lable1.text = "5 Step Bonus Feature";
                Lable2.text = "WILD Win Multiplier Feature";
                Lable3.text = "Win Up to 7 Free Games";
                break;
            case "LilRed":
                Lable1.text = "5 Step Bonus Feature";
                Lable2.text = "Fixed WILD Reel in Free Games";
                Lable3.text = "Win Up to 9 Free Games";
                break;
            // Same three strings as the BeeWild case.
            case "WonderlandParty3":
                Lable1.text = "Full First Reel Wins 2 Respins";
                Lable2.text = "Win Up to 10 Free Spins";
                Lable3.text = "WILD Changer Feature";
                break;
            case "BeeWild":
                Lable1.text = "Full First Reel Wins 2 Respins";
                Lable2.text = "Win Up to 10 Free Spins";
                Lable3.text = "WILD Changer Feature";
                break;
            // Same three strings as MunichParty2 and TajTreasure.
            case "FortuneKitty":
                Lable1.text = "End-to-end WILD Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            case "MunichParty2":
                Lable1.text = "End-to-end WILD Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            case "TajTreasure":
                Lable1.text = "End-to-end WILD Feature";
                Lable2.text = "Win Up to 10 Free Games";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            case "MagicFortune":
                Lable1.text = "WILD Reel with Win Multiplier";
                Lable2.text = "Sticky WILDs in Free Games";
                Lable3.text = "Win Up to 16 Free Games";
                break;
            // Same three strings as LuckyCracker. VampireNight further down has similar first two
            // lines in different capitalization and a different count, so it is its own literal
            // set.
            case "ArcticWild":
                Lable1.text = "Extra WILDs Feature";
                Lable2.text = "WILD Win Multiplier Feature";
                Lable3.text = "Win Up to 16 Free Games";
                break;
            case "LuckyCracker":
                Lable1.text = "Extra WILDs Feature";
                Lable2.text = "WILD Win Multiplier Feature";
                Lable3.text = "Win Up to 16 Free Games";
                break;
            // The only case with these three lines, though Lable3 matches several other cases.
            case "WildMardigras":
                Lable1.text = "Second Chance to Win Free Games";
                Lable2.text = "WILD Symbol Changer in Free Spins";
                Lable3.text = "Win Up to 16 Free Games";
                break;
            case "JungleMoney":
                Lable1.text = "Extra WILDs Feature";
                Lable2.text = "Two WILD Reels Feature";
                Lable3.text = "Win Up to 16 Free Games";
                break;
            case "VampireNight":
                Lable1.text = "Extra WILDs feature";
                Lable2.text = "WILD Win multiplier feature";
                Lable3.text = "Win Up to 12 Free Games";
                break;
            // Same three strings as ThreePenguins and ThreePuppies.
            case "ThreePandas":
                Lable1.text = "Double and Triple Symbol Feature";
                Lable2.text = "Free Game Options Feature";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            case "ThreePenguins":
                Lable1.text = "Double and Triple Symbol Feature";
                Lable2.text = "Free Game Options Feature";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            case "ThreePuppies":
                Lable1.text = "Double and Triple Symbol Feature";
                Lable2.text = "Free Game Options Feature";
                Lable3.text = "Win Up to 10 Free Games";
                break;
            // Same three strings as the PirateCash case.
            case "FarmFortune":
                Lable1.text = "Fixed WILD reel in free games";
                Lable2.text = "Minor, Major and Grand jackpots";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            case "PirateCash":
                Lable1.text = "Fixed WILD reel in free games";
                Lable2.text = "Minor, Major and Grand jackpots";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            // Same three strings as the WolfMoon case.
            case "MysticCats2":
                Lable1.text = "Fixed WILD Reel in Free Games";
                Lable2.text = "Extra Free Games Feature";
                Lable3.text = "Win Up to 21 Free Games";
                break;
            case "WolfMoon":
                Lable1.text = "Fixed WILD Reel in Free Games";
                Lable2.text = "Extra Free Games Feature";
                Lable3.text = "Win Up to 21 Free Games";
                break;
            // From here down to AlohaBeach, no other case in the switch sets all three of the same
            // strings for any of these missions.
            case "WildSafari2":
                Lable1.text = "Expanding WILD feature";
                Lable2.text = "Spot-A-Zebra bonus game";
                Lable3.text = "Win Up to 10 free games";
                break;
            case "BonjourParis":
                Lable1.text = "Random WILD Changer feature";
                Lable2.text = "Fixed WILD reel in free games";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            case "HattersTrick2":
                Lable1.text = "Hatter's Tea Party bonus game";
                Lable2.text = "Wheel bonus feature";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            case "RioCanival4":
                Lable1.text = "Expanding WILD Feature";
                Lable2.text = "Wheel Bonus Feature";
                Lable3.text = "Win Up to 6 Free Games";
                break;
            case "WitchWays":
                Lable1.text = "Replicating Reel feature";
                Lable2.text = "Stewing Bubble bonus feature";
                Lable3.text = "Win Up to 15 free spins";
                break;
            case "DiamondQueen":
                Lable1.text = "Crack A Safe bonus game";
                Lable2.text = "Collection bonus feature";
                Lable3.text = "Win Up to 8 free spins";
                break;
            case "Mermaid3":
                Lable1.text = "Giant symbol for bigger wins";
                Lable2.text = "Win Up to 10 free spins";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            case "AlohaBeach":
                Lable1.text = "Collection feature";
                Lable2.text = "Replicating Reel feature";
                Lable3.text = "WILD Substitutes for all except Scatter";
                break;
            // Any name without a case, including a null name, lands here. Setting string.Empty
            // rather than returning keeps the previous mission's tips from appearing under a
            // different mission. A new mission shows empty tips until a case is added for its
            // exact name.
            default:
                Lable1.text = string.Empty;
                Lable2.text = string.Empty;
                Lable3.text = string.Empty;
                break;
        }
    }
}
