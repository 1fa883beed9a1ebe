// The game's server stand-in: the player state it keeps in memory (one guest player), with the few rules the
// replies need: levels and experience, bet tiers by level, the hourly claim, the daily wheel, daily tasks, gifts,
// a tournament, the lobby's machines, jackpot pools, notices, banners and quests, and a log of coins received.
// Plain values, not the real game's economy.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Machine
    {
        /// <summary>Unique. A machine offered in several lobby tabs has one entry per tab, its id the tab's
        /// category * 1000 + the regular machine's id (1101 is 101 in the tournament tab): the client matches a
        /// notice's sid to a machine by id % 1000 in the tab shown.</summary>
        public int Id;
        public string Name;
        /// <summary>The lobby tab (MissionDB's mission type): "0" regular, "1" tournament, "2" jackpot, "3" VIP, "4" the early-access quest's.</summary>
        public string Category = "0";
        /// <summary>The icon's name; the lobby's icon file is Icon + ".png" under the stand-in's /icon/.</summary>
        public string Icon;
        public int UnlockLevel;
        /// <summary>Above 0 the machine opens at this VIP level instead of a player level.</summary>
        public int UnlockVip;
        /// <summary>The least bet taken (VIP machines); 0 for none. The lobby offers only the bets from it up.</summary>
        public long MinBet;
        /// <summary>A high-roller machine (in 4): entering it shows the high-roller notice until it is ticked away.</summary>
        public bool HighRoller;
        /// <summary>Tournament machines: 0 daily, 1 season (the lobby tile's race type).</summary>
        public int RaceType;
        /// <summary>The Player.JackpotPools id this machine shows and feeds; 0 for none.</summary>
        public int JackpotPoolId;
        /// <summary>A "coming soon" placeholder tile: shown, not played.</summary>
        public bool ComingSoon;
        /// <summary>The least game version the machine needs (sv); "0" for any.</summary>
        public string NeedVersion = "0";
        /// <summary>Bet tiers chosen before play (btc, "level-bet"): "level-index" entries, four of them, each tier's bet
        /// Player.BetTiers[index], one that its level opens; null for none.</summary>
        public string BetTiers;
        public int Reels = 5;
        public int Rows = 3;
        /// <summary>Icons are drawn from 1..Icons and the icons the machine's bars count.</summary>
        public int Icons = 8;
        /// <summary>Lines played when the spin request does not say.</summary>
        public int Lines = 20;
        public long LastBet;
        /// <summary>The free-spin round: spins left, the round's total, and the coins it has won.</summary>
        public int FreeLeft, FreeAll;
        public long FreeWin;
        /// <summary>The free-spin choices ("id_bonus_count" joined by ',') the scatters offer instead of
        /// FreeSpins; null for none. Choosing holds the choices offered while the one free spin that carries
        /// the choice waits.</summary>
        public string FreeSpinChoices, Choosing;
        /// <summary>The respins a respin series plays (0: the machine has none), those left, and the held
        /// cells' icon and cells.</summary>
        public int Respins, RespinLeft, RespinIcon;
        public int[] RespinCells;
        /// <summary>The spin mission (0 spins: none): win SpinTargetWin within SpinTargetCount spins to
        /// collect SpinTargetBonus; SpinCount and SpinWin are this round's.</summary>
        public int SpinTargetCount, SpinCount;
        public long SpinTargetWin, SpinTargetBonus, SpinWin;

        /// <summary>Counts a spin; a round that runs out of spins short of the target starts again.</summary>
        public void CountTarget(long win)
        {
            if (SpinTargetCount == 0 || SpinWin >= SpinTargetWin) return;
            if (SpinCount >= SpinTargetCount) SpinCount = 0;
            SpinCount++;
            SpinWin = SpinCount == 1 ? win : SpinWin + win;
        }
        /// <summary>The saved respin bets (pl entry 14, EM_NewPlayType.SaveRespinBar), oldest first: a respin drawn
        /// in a free spin is saved at the round's bet and played later through checkRespinSave. Null for none.</summary>
        public List<long> SavedRespins;
        /// <summary>The jackpot panel (pl entry 9, EM_NewPlayType.OneJackPot2): "go_all_minor,major,grand_minorBase,
        /// majorBase,grandBase"; a jackpot pays fixed part + base x the spin's cost; go is what its collect bar holds
        /// of all, which pickups add to (past all it starts again from what is over). Null for none.</summary>
        public string OneJackPot;
        /// <summary>The dragon counters (DragonsBar, pl and play entry 27, EM_NewPlayType.DragonsBar):
        /// "icon_side_now_all" joined by ','; each cell of the counter's reel (side 0 the first, 1 the last) that
        /// shows its icon adds one, up to all. Null for none.</summary>
        public string Dragons;
        /// <summary>The top collect bar (MoveBar, pl and play entry 23, EM_NewPlayType.TopCollectMove):
        /// "all_now_reward"; each cell that shows TopCollectIcon adds one to now, up to all, and a full bar pays its reward
        /// (0 nothing, 1 the pick, MoveBarMniGame_pre) and starts again. Null for none.</summary>
        public string TopCollect;
        public int TopCollectIcon;
        /// <summary>The pick's base prize as a multiple of the spin's cost, which the multiplier picked three times
        /// multiplies.</summary>
        public int MoveBarGame = 10;
        /// <summary>The collect bar of free spins (SpriteBar, pl entry 30, EM_NewPlayType.CollectSprite): the count
        /// collected this round; in a free spin each cell that shows CollectSpriteIcon adds one, up to 9, and the
        /// round's last spin starts it again from 0. Null for none.</summary>
        public string CollectSprite;
        public int CollectSpriteIcon;
        /// <summary>The thunder jackpots (RhinoThunderPlay_pre, pl entry 2, EM_NewPlayType.RhinoThunder):
        /// "mini,minor,major,grand_miniBase,minorBase,majorBase,grandBase"; a jackpot pays fixed part + base x the
        /// spin's cost. Null for none.</summary>
        public string RhinoThunder;
        /// <summary>The hot symbol a paid spin may start (HotSymbol_pre): "icon,per,seconds", its icon, what it pays
        /// per coin of the bet and how long it lasts. Null for none.</summary>
        public string HotSymbol;
        /// <summary>The surf-cash jackpots (SurfCashJackpot_pre, pl entry 1, EM_NewPlayType.SurfCashTurntable):
        /// "mini,minor,major,grand,mega_miniBase,minorBase,majorBase,grandBase,megaBase"; the panel shows each as fixed
        /// part + base x the spin's cost. Null for none.</summary>
        public string SurfCash;
        /// <summary>The four jackpots of the GloriousPlay overlay (pl entry 7, EM_NewPlayType.GloriousPlay):
        /// "mini,minor,major,grand_miniBase,minorBase,majorBase,grandBase"; each shows fixed part + base x the spin's
        /// cost. Null for none.</summary>
        public string GloriousPlay;
        /// <summary>The lobby entry's jt: a machine with four jackpot bases (GloriousPlay) and jt shows them on its
        /// lobby tile (UnionJackpot_pre). Null for none.</summary>
        public string UnionJackpot;
        /// <summary>The win-lock respin jackpots (EmeraldFairyPlay_pre, pl and play entry 4, EM_NewPlayType.WinLockRespin):
        /// "minor,major,grand_minorBase,majorBase,grandBase"; a won series pays fixed part + base x its paid spin's
        /// cost. Null for none.</summary>
        public string WinLockRespin;
        /// <summary>The win-lock respin series under way: the respins left, the jackpot it pays (tier 1 minor .. 3
        /// grand, and coins) and the locked cells "cell-icon"; null cells for none.</summary>
        public int LockRespinLeft, LockRespinTier;
        public long LockRespinCoins;
        public List<string> LockRespinCells;
        /// <summary>The time bar (TimeBar_pre, the timeBar action and each paid spin's root/timeBar, type 22 "Spin {0}
        /// times before time runs out"): TimeBarGo paid spins of TimeBarAll before TimeBarEnds. The spin that fills
        /// it pays TimeBarPrize + TimeBarPerSecond for each second left, credited with it; a bar filled or out of
        /// time makes way for a new one of TimeBarSeconds. TimeBarAll 0 for none.</summary>
        public int TimeBarAll, TimeBarGo, TimeBarSeconds;
        public long TimeBarPrize, TimeBarPerSecond;
        public DateTime TimeBarEnds;
        /// <summary>The jackpots of the wheel panel (CuddlyPlay_pre, pl entry 6, EM_NewPlayType.CuddlyPlay):
        /// "minor,major,grand_minorBase,majorBase,grandBase"; a jackpot pays fixed part + base x the spin's cost.
        /// Null for none.</summary>
        public string CuddlyPlay;
        /// <summary>The buffalo's icon (RangingBuffaloPlay_pre, play entry 32, EM_NewPlayType.RagingBuffalo): in a
        /// free spin the buffalo changes every cell of two other icons into it. 0 for none.</summary>
        public int RagingBuffalo;
        /// <summary>The two-wild collect bars (CollectWildTwoBar_pre, OnlyWildTwoBar_pre): "pos,.._left,.._bet,..", one
        /// ','-entry a reel: the wild it has collected ("1", "0" none), the spins its locked wild has left and the spin's
        /// cost (bet x lines) they hold at; sent as pl and play entries 19 "pos_bet" (EM_NewPlayType.CollectWildTwo) and
        /// 20 "left_bet" (EM_NewPlayType.CollectWildSame). A spin showing CollectWildIcon on a reel that is not locked
        /// collects it: the first lights a dot, the second locks the reel for two spins (left "2", "1", then "0"), which
        /// show the icon on all its cells. A spin at another cost starts every reel over. Null for none.</summary>
        public string CollectWilds;
        public int CollectWildIcon;
        /// <summary>Fred's walkers' jackpots (FredsMis_pre, pl and play entry 5, EM_NewPlayType.FredsMis):
        /// "minor,major,grand_minorBase,majorBase,grandBase"; a jackpot pays fixed part + base x the round's bet
        /// cost. Null for none. In a free spin each cell showing the wild (11), and each cell a walker reached in the
        /// last free spin (shown as the wild), holds a walker that walks one reel left (none on the first reel);
        /// the cells walkers reach turn green. FredsMisWalkers are the cells walkers reached that carry on to the
        /// next free spin, FredsMisGreen the round's green cells; both start again after the round's last spin.</summary>
        public string FredsMis;
        public List<int> FredsMisWalkers = new List<int>(), FredsMisGreen = new List<int>();
        /// <summary>The diamond collect bar (DiamondBar_pre; the lobby's i_n, i_ns and ic_b, the spin's play entry 24,
        /// EM_NewPlayType.WalletBar): "now_full_bonus"; each cell that shows DiamondIcon adds one to now, up to full,
        /// and a bar that fills pays bonus x the spin's bet x lines (its cost) and starts again from 0. Null for none.</summary>
        public string Diamond;
        public int DiamondIcon;
        /// <summary>How many cells a wild prop turns wild (WildPropMain_pre, the spin's usewild); 0 for none.</summary>
        public int WildProp;
        /// <summary>The top bars' jackpots (WildRosePlayer_pre, pl and play entry 17, EM_NewPlayType.WildRosePlayer;
        /// VampireMoneyPlayer_pre, entry 16, EM_NewPlayType.VampireMoneyJackPot): "minor,major,grand_minorBase,
        /// majorBase,grandBase"; a jackpot pays fixed part + base x the spin's cost. Null for none.</summary>
        public string WildRose, VampireMoney;
        /// <summary>The jackpot bets the lobby entry's bj lists (MissionDB's JackpotBet, "bet,bet"), which the client adds
        /// to its bets on entering; null for none.</summary>
        public string JackpotBets;
        /// <summary>The double jackpot the player chose, the index of its icon in the pack's OneJackPot doubleJackPot list
        /// as the spin's selJackpot carries it; -1 for none yet. Kept for the session only: nothing in the client says
        /// what the choice changes, so the stand-in pays no jackpot differently for it.</summary>
        public int SelectedJackpot = -1;
        /// <summary>The once-jackpot bar (OnceJackPotBar_pre, pl and play entry 22, EM_NewPlayType.OnceJackPot):
        /// "minor,major,grand_minorBase,majorBase,grandBase"; the lobby entry's first part is what the bar shows (the
        /// client reads no bases for this entry, so they are 0). OnceCollect is its row's count: each cell of a paid spin
        /// showing OnceCollectIcon adds one, up to OnceCollectFull; a spin that collects and fills the row wins one of
        /// the jackpots (fixed part + base x the spin's cost), and a won jackpot starts the row again. Null for none.</summary>
        public string OnceJackPot;
        public int OnceCollect, OnceCollectIcon;
        /// <summary>The collect-icon jackpot bar (CollectIconJackPotBar_pre, pl and play entry 21,
        /// EM_NewPlayType.CollectIconJackPot): the counts of its four tiers, "mini,minor,major,grand". A paid spin
        /// showing CollectIconIcon adds its cells to one tier, up to CollectIconFull; a full tier starts again with its
        /// next collect. It pays no prize. Null for none.</summary>
        public string CollectIcon;
        public int CollectIconIcon;
        /// <summary>The Medusa respin's icon (MedusaRespinGame_pre, pl and play entry 13, EM_NewPlayType.MedusaRespin): a
        /// won series holds cells showing it through its respins. 0 for none.</summary>
        public int MedusaRespin;
        /// <summary>The Medusa pick's prizes for symbols 1 to 4 as multiples of the spin's cost, "m,m,m,m"
        /// (MedusaRespinGameBonus_pre, the spin's medusa). Null for none.</summary>
        public string MedusaGame;
        /// <summary>The Medusa respin series under way: the respins left and the held cells.</summary>
        public int MedusaLeft;
        public List<int> MedusaCells = new List<int>();
        /// <summary>The new respin's jackpots (ReSpinNew_pre, pl and play entry 18, EM_NewPlayType.ReSpinNew): "minor,major,grand".
        /// A won series holds cells showing the money icon (20) through its respins and pays their values with the
        /// last. Null for none.</summary>
        public string ReSpinNew;
        /// <summary>The new respin series under way: the respins left and the held cells "cell-0-coins".</summary>
        public int ReSpinNewLeft;
        public List<string> ReSpinNewCells = new List<string>();
        /// <summary>How many cells the phoenix ignites (Alight_pre, the spin's alight), each left a wild; 0 for none.</summary>
        public int Alight;
        /// <summary>A mini game: three bonus icons (12) on the middle row win it, played through speacial.</summary>
        public bool MiniGame;
        /// <summary>The mini games won and not played yet (the lobby entry's and the spin's g).</summary>
        public int MiniGamesLeft;
        /// <summary>The mini game is played in the MiniGame scene (the lobby entry's sh "0,0,0,0,1", MissionDB's
        /// IsUseMiniGame), as its pack's GameSet describes it.</summary>
        public bool MiniGameScene;
        /// <summary>Without MiniGameScene, the double-up scene the mini game is played in (the lobby entry's gt,
        /// EM_MiniGameType: 1 Redouble, 2 SameDouble, 3 PicksDouble, 4 PicksMutli), its pack's GameSet declaring the same
        /// type; 0 sends no gt.</summary>
        public int MiniGameType;
        /// <summary>Two wild birds (TwoBirdWild_pre, the spin's flyrank) each turn a reel wild.</summary>
        public bool TwoBirdWild;
        /// <summary>How many stops a jump wild makes after its start cell (JumpWild_pre, the spin's jumpwild); 0 for
        /// none.</summary>
        public int JumpWild;
        /// <summary>A compass wild (CompassWildMain_pre, the spin's compass): a paid spin may stop a compass on a cell;
        /// its needle turns to one of eight directions, numbered 3 x the reel step + the row step (1 down, 4 down
        /// right, 3 right, 2 up right, -1 up, -4 up left, -3 left, -2 down left), and the cells that way to the edge of
        /// the reels turn wild.</summary>
        public bool CompassWild;
        /// <summary>How many reels a big-rank wild covers (BigRankWildMain_pre, the spin's bigrank); 0 for none.</summary>
        public int BigRankWild;
        /// <summary>Big icons fly onto the reels (BigIconFly_pre, BigIconFly2_pre; the spin's bigicon): a paid spin may fly
        /// one of 1*1, 1*3, 2*2 or 3*3 cells onto a random block of the reels.</summary>
        public bool BigIcon;
        /// <summary>Multiplier labels rise from cells as the reels stop (BigIconFly2_pre; the spin's play entry 3), their
        /// sum x the spin's cost paid in a win panel.</summary>
        public bool MultIconFly;
        /// <summary>The five-row gem game (BigIconFly2MiniGame_pre; the spin's play entry 3 "0_rows__coins") opens as a paid
        /// spin starts free spins, its picks' coins starting the round's win.</summary>
        public bool GemGame;
        /// <summary>The most extra free spins a scatter carries (Slots_RowPre's ScattarExtra_pre, the spin's scattarextra;
        /// SlotsSet ScattarExtra): a paid spin's scatters that start free spins may each carry 1 to this many, added to the
        /// round; 0 for none.</summary>
        public int ScatterExtra;
        /// <summary>The unicorn game's data after its wheel's prize (UnicornMagicTurntable_pre, play entry 11,
        /// EM_NewPlayType.UnicornMagicTurntable, read into the mission's UnicornMagicMiniGame): "groups_0_mult_mults", the
        /// multiplier game's reveal groups ("v,v|v,v"), a part the client does not read, the multiplier it pays and the
        /// multipliers it shows. Null for none.</summary>
        public string UnicornMagic;
        /// <summary>How many cells a spin's stand wilds take (StandWildAnim_pre, the spin's standwild); 0 for none.</summary>
        public int StandWild;
        /// <summary>The effect that shows as cells turn wild (the pack's ChangeWild ChangeWildEffNum, the spin's
        /// changewild): 8 TNT on the cells showing 19 or 20 (tnt), 12 wolves (wolfwild), 13 the buffalo with the icons
        /// the cells showed (buffalo); 0 for none.</summary>
        public int ChangeWild;
        /// <summary>The icon a clone writes (Slots_Clone, the spin's clone): a cloned reel's clone slides onto the next reel
        /// (the last reel's onto the one before) and turns its cells into this icon; 0 for none.</summary>
        public int Clone;
        /// <summary>How many cells an icon wild turns wild (IconWildMain_pre, the spin's iconwild); 0 for none.</summary>
        public int IconWild;
        /// <summary>N-to-N wilds (NtoNWildMain_pre, the spin's ntonwild): a paid spin may turn every reel showing the wild
        /// (11) wild.</summary>
        public bool NtoNWild;
        /// <summary>The mystery icon a reveal opens (RevealMain_pre, the spin's reveal; SlotsSet Reveal); 0 for none.</summary>
        public int Reveal;
        /// <summary>How many cells a shooting wild turns wild (SlotsRewardMgr's shots, ShootWild_pre, the spin's changewild;
        /// SlotsSet ChangeWild shoot); 0 for none.</summary>
        public int ShootWild;
        /// <summary>A middle big icon (MiddleBigIconMain_pre; SlotsSet MiddleBigIcon): every spin sends middlebig, "1" when
        /// the big icon's effect plays after the reels stop, else "0".</summary>
        public bool MiddleBigIcon;
        /// <summary>The jackpot bar (JackPotBar_pre; the lobby's and the spin's i_j): "count_target" joined by ',', one
        /// entry a jackpot symbol (mega, grand, major, minor, bell); each cell that shows JackPotIcon + the entry's
        /// index adds one to its count, up to its target, where it stays. Null for none.</summary>
        public string JackPot;
        public int JackPotIcon;
        /// <summary>The jackpot a machine with a jackpot bar pays (JackPotMain_pre, the spin's jackpot), x the spin's
        /// cost.</summary>
        public int JackPotPrize;
        /// <summary>How many cells a position bonus marks (PositionBonusMain_pre, the spin's posbonus): each shows
        /// PositionBonusIcon and pays the spin's cost, part of its win; 0 for none.</summary>
        public int PositionBonus;
        /// <summary>The size of a combined block (CombBlockAnim_pre, the spin's block): 2 or 3, a square of that many
        /// reels and rows whose cells show its top left cell's icon; 0 for none.</summary>
        public int CombBlock;
        /// <summary>A big animation (BigIconAnim_pre, the spin's bigadmin) over three by three cells showing their top
        /// left cell's icon.</summary>
        public bool BigIconAdmin;
        /// <summary>Poseidon's tiles (PoseidonMiniGame_pre, the spin's poseidon): "levels_prizes_picks", the levels
        /// "threshold-mult-picks" joined by ',' (three, rising), the twelve tiles' prizes and the picks it starts with.
        /// Null for none.</summary>
        public string Poseidon;
        /// <summary>The miners' cart and wheel (MinersGoldTurntable_pre, pl and play entry 12,
        /// EM_NewPlayType.MinersGoldTurntable): MinersGold the jackpots "minor,major,grand_bases" (null for none),
        /// MinersWheel the wheel's segments "type-value" (0 the stage's jackpot, 1 a multiplier, 2 coins), and the
        /// stage's broken covers (cells) and the stage (0 to 2).</summary>
        public string MinersGold, MinersWheel;
        public List<int> MinersBroken = new List<int>();
        public int MinersStage;
        /// <summary>The win-multiplier wheel (SpinTurntable_pre, the spin's root/multiplier) and the lucky wheel
        /// (SpinTurntable2_pre, root/lucky), offered after a paid spin that wins.</summary>
        public bool WinMultiply, LuckySpin;

        public bool IsOpenFor(Player p)
        {
            return !ComingSoon && p.Level >= UnlockLevel && p.VipLevel >= UnlockVip;
        }
    }

    /// <summary>A shared jackpot: Values lowest tier first (mini, minor, major, grand).</summary>
    public class JackpotPool
    {
        public int Id;
        public List<long> Values = new List<long>();
        /// <summary>What each tier starts again from once won; null keeps the value.</summary>
        public List<long> Seeds;
        /// <summary>Each tier grows by this share of every bet on its machines, times the tier's number (1..n).</summary>
        public double SharePerTier = 0.01;
    }

    /// <summary>A lobby ticker line: someone won Bonus on a machine. Ids are unique across jackpot and
    /// tournament notices (the client keeps one list of the ids it has shown).</summary>
    public class Notice
    {
        public string Id;
        /// <summary>Jackpot notices: the tier won (1 mini .. 4 grand); tournament notices: the rank.</summary>
        public int Type;
        public int MachineId;
        public string Name;
        public long Bonus;
    }

    /// <summary>A lobby banner panel (SettingDB's propaganda). Type 0 sells the product Value (a pid), 8 opens
    /// the machine Value (an id), 11 opens the friends' invite, 12 opens the piggy bank. Sort runs 1..n; panels with the same AfterLevelId
    /// share one rotating banner, placed after that regular machine (0: before the first).</summary>
    public class Propaganda
    {
        public string Id;
        public int Sort;
        public int Type;
        /// <summary>A .png file name under the stand-in's /panel/.</summary>
        public string Image;
        public string Value = string.Empty;
        public int AfterLevelId;
    }

    /// <summary>A lobby quest. Kind is the node LevelDB.QuestInfoAll_CallBack reads: "simpleQuest" counts spins,
    /// "megawinQuest" counts paid spins winning at least Player.MegaWinRatio times their cost. Reward is paid when
    /// Finish reaches Target. "earlyAccess" (Status "1": LevelId's machine open), "doubleVipPoints" and
    /// "doubleCashBack" (Multiple) only run out; "matchUpHighestFreespin", "matchUpHighestWin" (Status "2": won,
    /// Reward due) and "vsBattle" (Team chosen by chooseVsTeam, TeamA/TeamB scores, Paid: Reward due) are paid
    /// by their bonus actions. A match-up keeps the player's best in Finish (a free-spin round's win, or a spin's
    /// win) and is won once it beats Target, the rival's best; a battle adds each of the player's wins to the
    /// chosen team's score, and its Reward is due once that score reaches Target.</summary>
    public class Quest
    {
        public int Id;
        public string Kind;
        /// <summary>A .png file name under the stand-in's /quest/.</summary>
        public string Resource;
        public long Target;
        public long Finish;
        public long Reward;
        public DateTime EndsAt = DateTime.Now.AddDays(1);
        public bool Paid;
        /// <summary>Set once a lobby reply has carried the paid reward; the quest is then over.</summary>
        public bool Reported;
        public string Status = "0";
        public int Multiple = 2;
        public int LevelId;
        public string Team;
        public long TeamA, TeamB;
        public int SecondsLeft { get { return Math.Max(0, (int)(EndsAt - DateTime.Now).TotalSeconds); } }
    }

    /// <summary>Coins the player received, for the coins tracker.</summary>
    public class CoinChange
    {
        public string Title;
        public long Coins;
        public DateTime Time = DateTime.Now;
    }

    public class DailyTask
    {
        public int Index;
        public string Content;
        /// <summary>"1" counts spins, "2" coins won, "3" coins bet.</summary>
        public string Type;
        public long Target;
        public long Finish;
        public long Bonus;
        public bool Collected;
        /// <summary>Set by the spin that finished it, which sends it with pop "true".</summary>
        public bool Pop;
        public bool Finished { get { return Finish >= Target; } }
    }

    public class RandomActivity
    {
        public int Id = 1;
        /// <summary>RandomActiveInfoBox_pre's kind: 1 buy Pid, 2 the piggy bank, 3 the five-day bonus, 4 coins, 5 coins and the five-day bonus.</summary>
        public int Type = 4;
        public long Coins = 8000;
        public string Pid = "ract_1", Price = "1.99";
        public bool Paid;
    }

    public class Activity
    {
        public int Eid = 1;
        /// <summary>ActiveInfoBox_pre's kind (2 like us, 3 timed purchase, 10 a prop for diamonds, ...).</summary>
        public int Type = 10;
        public string EventValues = string.Empty;
        public int Seconds = 3600;
        public DateTime Start = DateTime.Now;
        public int SecondsLeft { get { return Math.Max(0, Seconds - (int)(DateTime.Now - Start).TotalSeconds); } }
    }

    public class Gift
    {
        public int Id;
        public string From = "Slots";
        public string Msg = "A gift for you";
        public long Coins;
        /// <summary>Diamonds the gift adds as it is collected (getCollectGift's diam, which BagDB.RecvGift_CallBack reads).</summary>
        public int Diamonds;
        public DateTime Time = DateTime.Now;
    }

    public class NewsItem
    {
        public int Index;
        public string Title;
        public string Msg;
        /// <summary>A link the message's button opens (href), with the button's text (hreft); none when null.</summary>
        public string Url;
        public string BtnName;
        public DateTime Time = DateTime.Now;
    }

    /// <summary>A friend the player may send a gift to, once a day.</summary>
    public class Friend
    {
        public string Id;
        public string FBId;
        public string Name;
        public int Level = 1;
        public bool Sent;
        /// <summary>When it was posted (sent as year_month_day_hour_minute_second).</summary>
        public DateTime Time = DateTime.Now;
    }

    public class Tournament
    {
        public string Id = "1";
        public bool Open = true;
        public int LengthSeconds = 24 * 3600;
        public DateTime EndsAt = DateTime.Now.AddHours(12);
        public long Pool = 1000000;
        public int Players { get { return Rivals.Count + 1; } }
        /// <summary>The player's points: coins won while the tournament runs.</summary>
        public long Points;
        public int SecondsLeft { get { return Math.Max(0, (int)(EndsAt - DateTime.Now).TotalSeconds); } }
        /// <summary>The other players of the race; a test may change their points or add and drop some.</summary>
        public List<Rival> Rivals = new List<Rival>
        {
            new Rival { Name = "Anna", UserId = "200001", Points = 600000, VipLevel = 2, Avatar = "3" },
            new Rival { Name = "Ben", UserId = "200002", Points = 300000, VipLevel = 0 },
            new Rival { Name = "Cleo", UserId = "200003", Points = 100000, VipLevel = 1, FbId = "10003" },
        };
        /// <summary>The reward of each paid rank, first place first (winplayers, the end's bonus).</summary>
        public List<long> Rewards = new List<long> { 500000, 300000, 100000 };
        /// <summary>The machine the race's result names (level, range).</summary>
        public string Level = "LotusDreams";
        /// <summary>The player's paid races, "index,machine,rank,reward,date", the first index 1 (getPlayerWins' t_history).</summary>
        public List<string> History = new List<string>();
        /// <summary>The finished race's result that istournament has not sent yet ("rank" etc.); null when none.</summary>
        public Dictionary<string, string> Result;

        public class Rival
        {
            public string Name, UserId, FbId = "0", Avatar = "0";
            public long Points;
            public int VipLevel;
        }

        /// <summary>Everyone in rank order, the player placed after rivals with as many points:
        /// (fbId, points, nick, userId, vipLevel, avatar).</summary>
        public List<string[]> Standings(Player p)
        {
            List<Rival> all = new List<Rival>(Rivals);
            all.Sort((a, b) => b.Points.CompareTo(a.Points));
            int at = all.FindIndex(r => r.Points < Points);
            all.Insert(at < 0 ? all.Count : at, new Rival { Name = p.Name, UserId = p.UserId, Points = Points, VipLevel = p.VipLevel, Avatar = p.Avatar });
            return all.ConvertAll(r => new[] { r.FbId, r.Points.ToString(), r.Name, r.UserId, r.VipLevel.ToString(), r.Avatar });
        }

        /// <summary>A reward as the client shows it: "500K", "1.5M".</summary>
        public static string Short(long coins)
        {
            return coins >= 1000000 ? (coins / 1000000.0).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "M"
                : (coins / 1000.0).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "K";
        }

        /// <summary>Ends the race: the player's rank pays its reward (credited now), kept as the result istournament
        /// sends next, and a new race starts with every score at 0.</summary>
        public void End(Player p)
        {
            List<string[]> st = Standings(p);
            int rank = st.FindIndex(r => r[3] == p.UserId) + 1;
            long reward = rank <= Rewards.Count ? Rewards[rank - 1] : 0;
            p.Coins += reward;
            List<string> top = new List<string>();
            for (int i = 0; i < st.Count && i < Rewards.Count; i++)
                top.Add(st[i][0] + "," + (i + 1) + "," + st[i][1] + "," + Short(Rewards[i]) + "," + st[i][2] + "," + st[i][3] + "," + st[i][4]);
            Result = new Dictionary<string, string> { { "topRank", string.Join("|", top) }, { "level", Level } };
            if (reward > 0)
            {
                Result["rank"] = rank.ToString();
                Result["score"] = Points.ToString();
                Result["bonus"] = reward.ToString();
                Result["vipbonus"] = "0";
                Result["plg"] = p.Coins.ToString();
                History.Add((History.Count + 1) + "," + Level + "," + rank + "," + Short(reward) + "," + DateTime.Now.ToString("yyyy-MM-dd"));
            }
            Id = (int.Parse(Id) + 1).ToString();
            Points = 0;
            foreach (Rival r in Rivals) r.Points = 0;
            EndsAt = DateTime.Now.AddSeconds(LengthSeconds);
        }
    }

    /// <summary>A Facebook friend who plays: Facebook id, nickname, level, VIP level, experience.</summary>
    public class FacebookFriend
    {
        public string Aid;
        public string Name;
        public int Level;
        public int VipLevel;
        public long Exp;
    }

    public class Player
    {
        public string UserId = "100001";
        public string Uuid = string.Empty;
        public string Name = "Guest";
        public string Avatar = "0";
        /// <summary>True until the first loading2 has been answered (its player@isnew).</summary>
        public bool IsNew = true;
        /// <summary>The game version the client last sent with loading2 ("v"); loading2 and getVersion answer
        /// with it, so no forced update is asked for.</summary>
        public string GameVersion = "0";
        /// <summary>The newest version the server offers (loading2 and getVersion); null offers the client's own.</summary>
        public string NewestVersion;
        /// <summary>When true, loading2's root/game carries guide="1", which the client takes as the tutorial
        /// being switched off (SettingDB.V_NoviceTips = 1), so spins go to the server.</summary>
        public bool GuideOff = true;

        public long Coins = 100000;
        public int Diamonds = 0;
        public int Level = 1;
        /// <summary>Total experience.</summary>
        public long Exp = 0;
        public int VipLevel = 0;
        public int VipPoints = 0;
        /// <summary>VIP level n needs VipThresholds[n] points. The client keeps at most seven levels.</summary>
        public List<int> VipThresholds = new List<int> { 0, 100, 500, 2000, 10000, 50000, 200000 };

        /// <summary>All bet tiers; the player may use the first 4 + Level of them.</summary>
        public List<long> BetTiers = new List<long> { 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000 };
        /// <summary>Coins given when a level is reached: LevelUpBonusPerLevel * new level.</summary>
        public long LevelUpBonusPerLevel = 1000;
        public long LastLevelUpBonus = 0;

        /// <summary>The lobby's machines, tab by tab, in the order shown.</summary>
        public List<Machine> Machines = new List<Machine>
        {
            new Machine { Id = 101, Name = "LotusDreams", Icon = "LotusDreams", UnlockLevel = 1, ScatterExtra = 3 },
            new Machine { Id = 102, Name = "LuckyParrot", Icon = "LuckyParrot", UnlockLevel = 1, FreeSpinChoices = "1_0_8,2_0_12,3_0_20", Respins = 3,
                SpinTargetCount = 20, SpinTargetWin = 20000, SpinTargetBonus = 5000, SavedRespins = new List<long>() },
            new Machine { Id = 103, Name = "JungleWild", Icon = "JungleWild", UnlockLevel = 1, BetTiers = "1-0,1-2,5-6,10-9", OneJackPot = "0_10_50000,200000,1000000_10,20,50", CollectSprite = "0", CollectSpriteIcon = 9, HotSymbol = "5,0.5,300" },
            new Machine { Id = 104, Name = "PolarMagic", Icon = "PolarMagic", UnlockLevel = 5, Rows = 4, Dragons = "8_0_0_5,9_0_0_5,10_1_0_5,20_1_0_5", TopCollect = "20_0_1", TopCollectIcon = 7 },
            new Machine { Id = 1101, Name = "LotusDreams", Icon = "LotusDreams", Category = "1", UnlockLevel = 1, RaceType = 0, ScatterExtra = 3 },
            new Machine { Id = 1102, Name = "LuckyParrot", Icon = "LuckyParrot", Category = "1", UnlockLevel = 1, RaceType = 1, FreeSpinChoices = "1_0_8,2_0_12,3_0_20", Respins = 3,
                SpinTargetCount = 20, SpinTargetWin = 20000, SpinTargetBonus = 5000, SavedRespins = new List<long>() },
            new Machine { Id = 2103, Name = "JungleWild", Icon = "JungleWild", Category = "2", UnlockLevel = 1, JackpotPoolId = 1, OneJackPot = "0_10_50000,200000,1000000_10,20,50", CollectSprite = "0", CollectSpriteIcon = 9, HotSymbol = "5,0.5,300" },
            new Machine { Id = 2104, Name = "PolarMagic", Icon = "PolarMagic", Category = "2", UnlockLevel = 5, Rows = 4, JackpotPoolId = 2, Dragons = "8_0_0_5,9_0_0_5,10_1_0_5,20_1_0_5", TopCollect = "20_0_1", TopCollectIcon = 7 },
            new Machine { Id = 3103, Name = "JungleWild", Icon = "JungleWild", Category = "3", UnlockLevel = 1, MinBet = 1000, HighRoller = true, OneJackPot = "0_10_50000,200000,1000000_10,20,50", CollectSprite = "0", CollectSpriteIcon = 9, HotSymbol = "5,0.5,300" },
            new Machine { Id = 3104, Name = "PolarMagic", Icon = "PolarMagic", Category = "3", UnlockLevel = 1, UnlockVip = 1, MinBet = 2000, Rows = 4, Dragons = "8_0_0_5,9_0_0_5,10_1_0_5,20_1_0_5", TopCollect = "20_0_1", TopCollectIcon = 7 },
            new Machine { Id = 4101, Name = "LotusDreams", Icon = "LotusDreams", Category = "4", UnlockLevel = 1, ScatterExtra = 3 },
            new Machine { Id = 105, Name = "ThunderRidge", Icon = "ThunderRidge", UnlockLevel = 1, RhinoThunder = "10000,50000,200000,1000000_5,10,20,50" },
            new Machine { Id = 107, Name = "WaveRider", Icon = "WaveRider", UnlockLevel = 1, SurfCash = "10000,50000,200000,1000000,5000000_5,10,20,50,100" },
            new Machine { Id = 113, Name = "GoldenCrown", Icon = "GoldenCrown", UnlockLevel = 1, GloriousPlay = "20000,100000,500000,2000000_5,10,25,100", UnionJackpot = "1" },
            new Machine { Id = 108, Name = "FairyGlen", Icon = "FairyGlen", UnlockLevel = 1, WinLockRespin = "50000,200000,1000000_10,20,50" },
            new Machine { Id = 106, Name = "ClockTower", Icon = "ClockTower", UnlockLevel = 1, TimeBarAll = 50, TimeBarSeconds = 3600, TimeBarPrize = 50000, TimeBarPerSecond = 10 },
            new Machine { Id = 110, Name = "TeddyTown", Icon = "TeddyTown", UnlockLevel = 1, CuddlyPlay = "50000,200000,1000000_10,20,50" },
            new Machine { Id = 111, Name = "BisonPlains", Icon = "BisonPlains", UnlockLevel = 1, RagingBuffalo = 8 },
            new Machine { Id = 112, Name = "TwinFeathers", Icon = "TwinFeathers", UnlockLevel = 1, Icons = 11, CollectWilds = "0,0,0,0,0_0,0,0,0,0_0,0,0,0,0", CollectWildIcon = 11 },
            new Machine { Id = 109, Name = "MistyTrail", Icon = "MistyTrail", UnlockLevel = 1, Rows = 4, Icons = 11, FredsMis = "20000,100000,500000_10,20,50" },
            new Machine { Id = 114, Name = "GemCavern", Icon = "GemCavern", UnlockLevel = 1, Diamond = "0_20_50", DiamondIcon = 8 },
            new Machine { Id = 120, Name = "MagicWand", Icon = "MagicWand", UnlockLevel = 1, Rows = 4, WildProp = 3 },
            new Machine { Id = 122, Name = "RoseGarden", Icon = "RoseGarden", UnlockLevel = 1, WildRose = "50000,200000,1000000_10,20,50" },
            new Machine { Id = 123, Name = "NightCastle", Icon = "NightCastle", UnlockLevel = 1, VampireMoney = "30000,150000,800000_5,15,40" },
            new Machine { Id = 116, Name = "TwinCrowns", Icon = "TwinCrowns", UnlockLevel = 1, OneJackPot = "0_10_50000,200000,1000000_10,20,50", JackpotBets = "300,4000" },
            new Machine { Id = 117, Name = "OnceUponGold", Icon = "OnceUponGold", UnlockLevel = 1, OnceJackPot = "20000,100000,500000_0,0,0", OnceCollectIcon = 8 },
            new Machine { Id = 118, Name = "IconVault", Icon = "IconVault", UnlockLevel = 1, CollectIcon = "0,0,0,0", CollectIconIcon = 8 },
            new Machine { Id = 119, Name = "SerpentIsle", Icon = "SerpentIsle", UnlockLevel = 1, MedusaRespin = 10, MedusaGame = "5,10,20,50" },
            new Machine { Id = 121, Name = "EchoSpins", Icon = "EchoSpins", UnlockLevel = 1, ReSpinNew = "50000,200000,1000000" },
            new Machine { Id = 124, Name = "PhoenixPeak", Icon = "PhoenixPeak", UnlockLevel = 1, Alight = 3, MiniGame = true },
            new Machine { Id = 125, Name = "BirdsOfPrey", Icon = "BirdsOfPrey", UnlockLevel = 1, TwoBirdWild = true },
            new Machine { Id = 126, Name = "Hopscotch", Icon = "Hopscotch", UnlockLevel = 1, Rows = 4, JumpWild = 2 },
            new Machine { Id = 127, Name = "CompassRose", Icon = "CompassRose", UnlockLevel = 1, CompassWild = true },
            new Machine { Id = 128, Name = "RankAndFile", Icon = "RankAndFile", UnlockLevel = 1, BigRankWild = 2 },
            new Machine { Id = 129, Name = "JadeFlight", Icon = "JadeFlight", UnlockLevel = 1, BigIcon = true },
            new Machine { Id = 130, Name = "GemFlight", Icon = "GemFlight", UnlockLevel = 1, BigIcon = true, MultIconFly = true, GemGame = true },
            new Machine { Id = 115, Name = "BellTower", Icon = "BellTower", UnlockLevel = 1, Icons = 10, JackPot = "0_50,0_40,0_30,0_20,0_10", JackPotIcon = 6, JackPotPrize = 8 },
            new Machine { Id = 148, Name = "StarMane", Icon = "StarMane", UnlockLevel = 1, UnicornMagic = "2,5,0,3,2|5,10,5_0_5_2,3,5,10" },
            new Machine { Id = 149, Name = "BannerBay", Icon = "BannerBay", UnlockLevel = 1 },
            new Machine { Id = 132, Name = "StandingStones", Icon = "StandingStones", UnlockLevel = 1, StandWild = 2 },
            new Machine { Id = 135, Name = "DynamiteGulch", Icon = "DynamiteGulch", UnlockLevel = 1, Icons = 20, ChangeWild = 8 },
            new Machine { Id = 136, Name = "WolfHollow", Icon = "WolfHollow", UnlockLevel = 1, ChangeWild = 12 },
            new Machine { Id = 137, Name = "StampedeRun", Icon = "StampedeRun", UnlockLevel = 1, ChangeWild = 13 },
            new Machine { Id = 131, Name = "MirrorReels", Icon = "MirrorReels", UnlockLevel = 1, Clone = 9 },
            new Machine { Id = 138, Name = "PaintedMesa", Icon = "PaintedMesa", UnlockLevel = 1, IconWild = 3 },
            new Machine { Id = 139, Name = "CopperCreek", Icon = "CopperCreek", UnlockLevel = 1, Icons = 11, NtoNWild = true },
            new Machine { Id = 140, Name = "VeiledIdol", Icon = "VeiledIdol", UnlockLevel = 1, Icons = 9, Reveal = 9 },
            new Machine { Id = 142, Name = "ArcherHill", Icon = "ArcherHill", UnlockLevel = 1, Icons = 11, ShootWild = 2 },
            new Machine { Id = 141, Name = "GrandOrbit", Icon = "GrandOrbit", UnlockLevel = 1, MiddleBigIcon = true },
            new Machine { Id = 143, Name = "CoinSquares", Icon = "CoinSquares", UnlockLevel = 1, PositionBonus = 3 },
            new Machine { Id = 144, Name = "StandingIdols", Icon = "StandingIdols", UnlockLevel = 1, Icons = 10, StandWild = 2 },
            new Machine { Id = 145, Name = "TileHall", Icon = "TileHall", UnlockLevel = 1, CombBlock = 3 },
            new Machine { Id = 146, Name = "GrandFaces", Icon = "GrandFaces", UnlockLevel = 1, BigIconAdmin = true },
            new Machine { Id = 151, Name = "PoolGems", Icon = "PoolGems", UnlockLevel = 1, JackpotPoolId = 1 },
            new Machine { Id = 159, Name = "DoubleDeck", Icon = "DoubleDeck", UnlockLevel = 1, MiniGame = true, MiniGameScene = true },
            new Machine { Id = 160, Name = "HighCard", Icon = "HighCard", UnlockLevel = 1, MiniGame = true, MiniGameType = 1 },
            new Machine { Id = 161, Name = "MatchedPair", Icon = "MatchedPair", UnlockLevel = 1, MiniGame = true, MiniGameType = 2 },
            new Machine { Id = 162, Name = "TreasureDig", Icon = "TreasureDig", UnlockLevel = 1, MiniGame = true, MiniGameType = 3 },
            new Machine { Id = 163, Name = "StackedOdds", Icon = "StackedOdds", UnlockLevel = 1, MiniGame = true, MiniGameType = 4 },
            new Machine { Id = 156, Name = "TridentDeep", Icon = "TridentDeep", UnlockLevel = 1, Poseidon = "3000-2-2,8000-3-2,15000-5-0_500,800,1000,1200,1500,2000,2500,3000,4000,5000,6000,8000_3" },
            new Machine { Id = 157, Name = "MinersRidge", Icon = "MinersRidge", UnlockLevel = 1, Rows = 4, MinersGold = "50000,200000,1000000_10,20,50", MinersWheel = "0-0,2-5000,1-2,2-10000,1-3,2-20000,2-50000,1-5" },
            new Machine { Id = 158, Name = "LuckyWheels", Icon = "LuckyWheels", UnlockLevel = 1, WinMultiply = true, LuckySpin = true },
        };

        public List<JackpotPool> JackpotPools = new List<JackpotPool>
        {
            new JackpotPool { Id = 1, Values = new List<long> { 50000, 200000, 1000000, 5000000 }, Seeds = new List<long> { 50000, 200000, 1000000, 5000000 } },
            new JackpotPool { Id = 2, Values = new List<long> { 80000, 400000, 2000000, 10000000 }, Seeds = new List<long> { 80000, 400000, 2000000, 10000000 } },
        };

        /// <summary>The next id AddJackpotNotice / AddTournamentNotice give.</summary>
        public int NextNoticeId = 1007;
        public List<Notice> JackpotNotices = new List<Notice>
        {
            new Notice { Id = "1001", Type = 4, MachineId = 103, Name = "Lucky Lily", Bonus = 5200000 },
            new Notice { Id = "1002", Type = 2, MachineId = 104, Name = "Max", Bonus = 410000 },
            new Notice { Id = "1003", Type = 3, MachineId = 103, Name = "Rosa", Bonus = 1050000 },
        };
        public List<Notice> TournamentNotices = new List<Notice>
        {
            new Notice { Id = "1004", Type = 1, MachineId = 101, Name = "Sam", Bonus = 300000 },
            new Notice { Id = "1005", Type = 2, MachineId = 102, Name = "Ada", Bonus = 150000 },
            new Notice { Id = "1006", Type = 1, MachineId = 102, Name = "Ken", Bonus = 420000 },
        };

        public List<Propaganda> Propagandas = new List<Propaganda>
        {
            new Propaganda { Id = "1", Sort = 1, Type = 0, Image = "banner_coins.png", Value = "coins_3" },
            new Propaganda { Id = "2", Sort = 2, Type = 12, Image = "banner_piggy.png" },
            new Propaganda { Id = "3", Sort = 3, Type = 8, Image = "banner_junglewild.png", Value = "103" },
            new Propaganda { Id = "4", Sort = 4, Type = 11, Image = "banner_invite.png" },
        };

        public List<Quest> Quests = new List<Quest>
        {
            new Quest { Id = 1, Kind = "simpleQuest", Resource = "quest_spins.png", Target = 100, Reward = 20000 },
            new Quest { Id = 2, Kind = "megawinQuest", Resource = "quest_megawin.png", Target = 3, Reward = 50000, EndsAt = DateTime.Now.AddDays(2) },
            new Quest { Id = 3, Kind = "earlyAccess", Resource = "quest_early.png", Target = 50, Status = "1", LevelId = 4101 },
            new Quest { Id = 4, Kind = "doubleVipPoints", Resource = "quest_vip.png" },
            new Quest { Id = 5, Kind = "doubleCashBack", Resource = "quest_cashback.png" },
            new Quest { Id = 6, Kind = "matchUpHighestFreespin", Resource = "quest_freespin.png", Target = 500, Reward = 30000 },
            new Quest { Id = 7, Kind = "matchUpHighestWin", Resource = "quest_highwin.png", Target = 500, Reward = 40000 },
            new Quest { Id = 8, Kind = "vsBattle", Resource = "quest_battle.png", Target = 3000, Reward = 60000, TeamA = 1200, TeamB = 300 },
        };

        /// <summary>Pays the reward of the running quest of this kind once it is due (a matchUp quest's Status "2",
        /// a battle's Paid) and ends it; false when none is due.</summary>
        public bool PayQuest(string kind)
        {
            Quest q = Quests.Find(x => x.Kind == kind && x.SecondsLeft > 0 && !x.Reported);
            if (q == null || !(kind == "vsBattle" ? q.Paid : q.Status == "2")) return false;
            q.Paid = q.Reported = true;
            Coins += q.Reward;
            TrackCoins("Quest Reward", q.Reward);
            return true;
        }
        /// <summary>A win counts as a mega win from this many times the spin's cost.</summary>
        public long MegaWinRatio = 5;

        /// <summary>Coins received, newest first, at most CoinLogMax rows.</summary>
        public List<CoinChange> CoinLog = new List<CoinChange>
        {
            new CoinChange { Title = "Hourly Bonus", Coins = 2000, Time = DateTime.Now.AddMinutes(-5) },
            new CoinChange { Title = "Daily Gift", Coins = 8000, Time = DateTime.Now.AddMinutes(-6) },
            new CoinChange { Title = "Welcome Bonus", Coins = 90000, Time = DateTime.Now.AddMinutes(-7) },
        };
        public int CoinLogMax = 10;

        /// <summary>Level titles by the level they start at (getPlayerWins' level ranking).</summary>
        public SortedDictionary<int, string> LevelTitles = new SortedDictionary<int, string>
        {
            { 1, "Rookie" }, { 10, "Amateur" }, { 25, "Pro" }, { 50, "Expert" }, { 100, "Master" }, { 200, "Legend" },
        };

        /// <summary>Hourly claim: ClaimCoins every ClaimIntervalSeconds. Claimable at the start.</summary>
        public long ClaimCoins = 1000;
        public int ClaimIntervalSeconds = 3600;
        public DateTime LastClaim = DateTime.Now.AddHours(-1);

        /// <summary>The hourly cocktail in the game screen: CocktailBonus once CocktailSeconds have passed since
        /// the last one. Due at the start.</summary>
        public long CocktailBonus = 2000;
        public int CocktailSeconds = 3600;
        public DateTime LastCocktail = DateTime.Now.AddHours(-1);
        public int CocktailSecondsLeft { get { return Math.Max(0, CocktailSeconds - (int)(DateTime.Now - LastCocktail).TotalSeconds); } }

        /// <summary>The five-day bonus: DayBonusDays days collected in a row (reply attribute day), the next due when not
        /// collected today; the claim that collects it pays DayBonus of the run's day (day 5 from then on).</summary>
        public int DayBonusDays = 2;
        public DateTime LastDayBonus = DateTime.Today.AddDays(-1);
        public List<long> DayBonus = new List<long> { 2000, 4000, 6000, 8000, 10000 };
        /// <summary>The extra spin's product "pid_price_rate" (extraprice), sold through the billing stand-in.</summary>
        public string ExtraSpin = "megaspin_4.99_3";
        public bool DayBonusDue { get { return LastDayBonus.Date != DateTime.Today; } }

        /// <summary>A returning player's welcome-back coins for WelcomeBackDays away, paid with the next login.</summary>
        public long WelcomeBackCoins = 30000;
        public int WelcomeBackDays = 3;

        /// <summary>The daily bar bonus: the day's first login announces it (root/task@bonus, DailyBarDue until paid),
        /// DailyBarBonus_pre shows it on entering a machine and the next spin credits it.</summary>
        public long DailyBarBonus = 10000;
        public DateTime LastDailyBar = DateTime.Today.AddDays(-1);
        public long DailyBarDue;

        /// <summary>The daily wheel's prizes (ten slots of DailyTurntable_pre); one spin a day.</summary>
        public List<long> WheelPrizes = new List<long> { 5000, 10000, 20000, 8000, 50000, 15000, 30000, 100000, 12000, 25000 };
        public DateTime LastWheelDay = DateTime.MinValue;

        public long FbLikeBonus = 5000;
        public bool FbLiked;
        /// <summary>The Facebook bonus a shared link brings (`fb` offers it under FacebookBonusBid, `getfb` pays it
        /// once); 0 for none (expired).</summary>
        public long FacebookBonus = 20000;
        public string FacebookBonusBid = "fb1";
        public bool FacebookBonusCollected;
        /// <summary>The player's Facebook friends who play (getFriendsList), as the Facebook stand-in's profile names them.</summary>
        public List<FacebookFriend> FacebookFriends = new List<FacebookFriend>
        {
            new FacebookFriend { Aid = "10000000000002", Name = "Ann", Level = 12, VipLevel = 2, Exp = 64000 },
            new FacebookFriend { Aid = "10000000000003", Name = "Bob", Level = 5, VipLevel = 0, Exp = 9000 },
        };
        /// <summary>The friends invited (getInviteFriend's "invite", Facebook ids) and the shares posted (getFBShare).</summary>
        public List<string> InvitedFriends = new List<string>();
        public int FbShares;
        /// <summary>What sharing a race's result pays (the level-up reply's shareBonus, which the result then offers; getFBShare).</summary>
        public long ShareBonus = 10000;
        /// <summary>The shares offered for ShareBonus (one a level-up reply) and not yet paid.</summary>
        public int SharesOffered;
        /// <summary>The piggy bank: its product (no '_' in it: the lobby banner joins the fields with '_'),
        /// price, the coins saved, the multiplier a purchase pays them with, and the VIP points it gives.</summary>
        public string PiggyPid = "piggy1";
        public string PiggyPrice = "1.99";
        public long PiggyCoins = 0;
        public int PiggyMultiply = 1;
        public long PiggyVipPoints = 20;
        /// <summary>The mall's free coins (root/freeCoins), collected once a day (getMallFreeCoins).</summary>
        public long MallFreeCoins = 5000;
        public DateTime LastMallFreeCoins = DateTime.MinValue;
        /// <summary>The monthly pass: sold as MonthlyPid for MonthlyPrice, paying MonthlyValue on purchase and
        /// MonthlyCoins a day for MonthlyDays days after (getMonthlyCoins); MonthlyDaysLeft 0 = not held.</summary>
        public string MonthlyPid = "monthly1";
        public string MonthlyPrice = "4.99";
        public long MonthlyValue = 100000;
        public long MonthlyCoins = 10000;
        public int MonthlyDays = 30;
        public int MonthlyDaysLeft;
        public DateTime LastMonthlyCoins = DateTime.MinValue;
        /// <summary>The first-purchase offer the lobby sends (root/first) until it is bought: FirstBuyValue coins and
        /// FirstBuyVip points for FirstBuyPrice, FirstBuySeconds left; no FirstBuyPid, no offer.</summary>
        public string FirstBuyPid = "first_1";
        public string FirstBuyPrice = "0.99";
        public long FirstBuyValue = 200000;
        public long FirstBuyVip = 10;
        public long FirstBuySeconds = 86400;
        public bool FirstBuyBought;
        /// <summary>What a spin short of coins offers (event@flag: 1 the shop, then the offer box, 2 the box, 3 the shop only) and
        /// whether an ad (event@isAd).</summary>
        public int NotEnoughFlag = 1;
        public bool NotEnoughAd;
        /// <summary>Set by a test only: the next purchase verified (status 0) counts as paid and credits its
        /// product; its receipt (pay) is kept, and a second verify of it answers the same again. Nothing else
        /// makes a purchase paid.</summary>
        public bool NextPurchasePaid;
        public Dictionary<string, string> PaidReceipts = new Dictionary<string, string>();
        public long HighestWin;
        public long HighestWinRatio;
        public long Spins;
        public long FreeSpinsWon;
        public long MiniGamesPlayed;
        /// <summary>The summary the quit dialog shows (getLobbyInfo's root/exit): free spins, big wins, badges, VIP points, cash back.</summary>
        public int ExitFreeSpins, ExitBigWins, ExitBadges, ExitVp, ExitCashBack;

        public List<DailyTask> Tasks = NewTasks();
        public long TasksTotalBonus = 10000;
        public bool TasksTotalCollected;

        public List<Gift> Gifts = new List<Gift> { new Gift { Id = 1, Msg = "Welcome gift with 10 diamonds", Coins = 1000, Diamonds = 10 },
            new Gift { Id = 2, From = "Anna", Msg = "Anna sent you coins", Coins = 500 } };
        public List<Friend> Friends = new List<Friend> { new Friend { Id = "200001", FBId = "10001", Name = "Anna", Level = 12 },
            new Friend { Id = "200002", FBId = "10002", Name = "Ben", Level = 8 }, new Friend { Id = "200003", FBId = "10003", Name = "Cleo", Level = 3 } };
        /// <summary>Gifts the player may send a day (friends@all); each is GiftToSend coins.</summary>
        public int GiftSendsPerDay = 10;
        public long GiftToSend = 1000;
        public List<NewsItem> News = new List<NewsItem> { new NewsItem { Index = 1, Title = "Welcome", Msg = "Welcome to the slots!" },
            new NewsItem { Index = 2, Title = "Join us", Msg = "Meet other players on our page.", Url = "http://slots.example/fans", BtnName = "VISIT" } };
        public Tournament Tournament = new Tournament();

        /// <summary>Draws the reels; set a seeded one for repeatable spins.</summary>
        public Random Random = new Random();
        /// <summary>A spin starts this many free spins (three scatters) one time in FreeSpinChance;
        /// 0 never; NextFreeSpins above 0 makes the next paid spin start them.</summary>
        public int FreeSpins = 10, FreeSpinChance = 40, NextFreeSpins;
        /// <summary>A spin shows two scatters and a pick of three boxes one time in ScatterPickChance (0
        /// never); a pick that finds the third scatter (13) starts the free spins. NextScatterPick, the
        /// boxes' icons (the picked one first), makes the next paid spin such a pick.</summary>
        public int ScatterPickChance = 40;
        public string NextScatterPick;
        /// <summary>In a machine with respins, a paid spin holds three equal icons on the middle row for its
        /// respins one time in RespinChance (0 never); NextRespin makes the next paid spin do it.</summary>
        public int RespinChance = 40;
        public bool NextRespin;
        /// <summary>In a machine with a jackpot panel, a paid spin wins one of its jackpots (1 minor, 2 major,
        /// 3 grand) one time in OneJackPotChance (0 never); NextOneJackPot above 0 makes the next paid spin win
        /// that one.</summary>
        public int OneJackPotChance = 100, NextOneJackPot;
        /// <summary>In a machine with a jackpot panel, a paid spin brings pickups to its collect bar one time in
        /// OneJackPotCollectChance (0 never): 1 to 3 random cells carrying 1 to 3 each; NextOneJackPotCollect
        /// ("pos-num,pos-num") makes the next paid spin bring those.</summary>
        public int OneJackPotCollectChance = 5;
        public string NextOneJackPotCollect;
        /// <summary>In a machine with thunder jackpots, a paid spin wins one of them (1 mini, 2 minor, 3 major, 4 grand)
        /// one time in RhinoThunderChance (0 never); NextRhinoThunder above 0 makes the next paid spin win that one.</summary>
        public int RhinoThunderChance = 100, NextRhinoThunder;
        /// <summary>In a machine with a hot symbol, a paid spin starts it one time in HotSymbolChance (0 never);
        /// NextHotSymbol makes the next paid spin start it.</summary>
        public int HotSymbolChance = 50;
        public bool NextHotSymbol;
        /// <summary>In a machine with win-lock respins, a paid spin wins a series that pays one of its jackpots (1 minor,
        /// 2 major, 3 grand) one time in WinLockRespinChance (0 never); NextWinLockRespin above 0 makes the next paid
        /// spin win that one.</summary>
        public int WinLockRespinChance = 100, NextWinLockRespin;
        /// <summary>In a machine with a wheel panel, a paid spin turns the wheel to one of its jackpots (1 minor,
        /// 2 major, 3 grand) one time in CuddlyPlayChance (0 never); NextCuddlyPlay above 0 makes the next paid spin
        /// win that one.</summary>
        public int CuddlyPlayChance = 100, NextCuddlyPlay;
        /// <summary>In a machine with a buffalo, a free spin changes two icons into the buffalo's one time in
        /// RagingBuffaloChance (0 never); NextRagingBuffalo ("icon,icon") makes the next free spin change those.</summary>
        public int RagingBuffaloChance = 5;
        public string NextRagingBuffalo;
        /// <summary>In a machine with Fred's walkers, a free spin that has walkers wins one of their jackpots (1 minor,
        /// 2 major, 3 grand) one time in FredsMisChance (0 never); NextFredsMis above 0 makes the next free spin with
        /// walkers win that one.</summary>
        public int FredsMisChance = 100, NextFredsMis;
        /// <summary>In a machine with a wild prop, a paid spin uses one one time in WildPropChance (0 never), on
        /// Machine.WildProp random cells; NextWildProp ("pos,pos,...") makes the next paid spin use one on those cells.</summary>
        public int WildPropChance = 30;
        public string NextWildProp;
        /// <summary>In a machine with a top bar's jackpots, a paid spin wins one of them (1 minor, 2 major, 3 grand) one
        /// time in WildRoseChance or VampireMoneyChance (0 never); NextWildRose or NextVampireMoney above 0 makes the
        /// next paid spin win that one.</summary>
        public int WildRoseChance = 100, NextWildRose, VampireMoneyChance = 100, NextVampireMoney;
        /// <summary>In a machine with a once-jackpot bar, a paid spin that collects without filling the row wins one of
        /// its jackpots (1 minor, 2 major, 3 grand) one time in OnceJackPotChance (0 never); NextOnceJackPot above 0
        /// makes the next paid spin that collects win that one.</summary>
        public int OnceJackPotChance = 100, NextOnceJackPot;
        /// <summary>In a machine with a collect-icon jackpot bar, a collecting spin adds to a tier drawn at random;
        /// NextCollectIcon above 0 (1 mini .. 4 grand) makes the next one add to that tier.</summary>
        public int NextCollectIcon;
        /// <summary>In a machine with Medusa respins, a paid spin wins a series one time in MedusaRespinChance (0 never);
        /// NextMedusaRespin makes the next paid spin win one.</summary>
        public int MedusaRespinChance = 100;
        public bool NextMedusaRespin;
        /// <summary>In a machine with a Medusa pick, a paid spin that wins a line brings it one time in MedusaGameChance (0
        /// never), its twelve tiles revealing each symbol three times in a random order; NextMedusaGame (the symbols in
        /// pick order, "s,s,...") makes the next paid spin that wins a line bring it.</summary>
        public int MedusaGameChance = 30;
        public string NextMedusaGame;
        /// <summary>In a machine with new respins, a paid spin wins a series one time in ReSpinNewChance (0 never);
        /// NextReSpinNew makes the next paid spin win one.</summary>
        public int ReSpinNewChance = 100;
        public bool NextReSpinNew;
        /// <summary>In a machine with the phoenix, a paid spin ignites Machine.Alight random cells one time in AlightChance
        /// (0 never); NextAlight ("pos,pos,...") makes the next paid spin ignite those cells.</summary>
        public int AlightChance = 20;
        public string NextAlight;
        /// <summary>In a machine with a mini game, a paid spin starts it one time in MiniGameChance (0 never); NextMiniGame
        /// makes the next paid spin start it.</summary>
        public int MiniGameChance = 30;
        public bool NextMiniGame;
        /// <summary>The next mini game's picks (speacial's num: coins, "M_n", "P_n", joined by ','); null draws them.</summary>
        public string NextMiniGamePicks;
        /// <summary>In a machine with the two wild birds, they turn two random reels wild in a paid spin one time in
        /// TwoBirdWildChance (0 never); NextTwoBirdWild ("reel,reel", 0 the first) makes the next paid spin turn those.</summary>
        public int TwoBirdWildChance = 20;
        public string NextTwoBirdWild;
        /// <summary>In a machine with jump wilds, a paid spin starts one one time in JumpWildChance (0 never), from a
        /// random cell over Machine.JumpWild random stops; NextJumpWild ("start-pos_change,pos_change,...") makes the
        /// next paid spin start that one.</summary>
        public int JumpWildChance = 30;
        public string NextJumpWild;
        /// <summary>In a machine with a compass wild, a paid spin stops one on a random cell, turned a random way, one time
        /// in CompassWildChance (0 never); NextCompassWild ("cell_direction") makes the next paid spin stop one there.</summary>
        public int CompassWildChance = 30;
        public string NextCompassWild;
        /// <summary>In a machine with big-rank wilds, a paid spin has one cover Machine.BigRankWild random reels one time
        /// in BigRankWildChance (0 never); NextBigRankWild ("reel,reel", from 0) makes the next paid spin cover those.</summary>
        public int BigRankWildChance = 30;
        public string NextBigRankWild;
        /// <summary>In a machine with big icons, a paid spin flies one onto a random block of the reels one time in
        /// BigIconChance (0 never); NextBigIcon ("size-pos,pos,...", the cell it lands on first) makes the next paid spin
        /// fly that one.</summary>
        public int BigIconChance = 30;
        public string NextBigIcon;
        /// <summary>In a machine with multiplier labels, a paid spin raises one from two random cells (x2 to x5) one time
        /// in MultIconFlyChance (0 never); NextMultIconFly ("reel-cell-mult,...") makes the next paid spin raise those.</summary>
        public int MultIconFlyChance = 30;
        public string NextMultIconFly;
        /// <summary>In a machine with the gem game, a paid spin starts free spins with it one time in GemGameChance (0 never);
        /// NextGemGame (its five rows "row-v,v,v-picked" joined by '|') makes the next paid spin start them with those rows.</summary>
        public int GemGameChance = 30;
        public string NextGemGame;
        /// <summary>In a machine with scatter extras, the scatters of a paid spin that starts free spins carry extra free spins
        /// one time in ScatterExtraChance (0 never); NextScatterExtra ("n,n,n", the scatters' on reels 1, 3 and 5, 0 none)
        /// gives them for the next spin that starts free spins there.</summary>
        public int ScatterExtraChance = 2;
        public string NextScatterExtra;
        /// <summary>In a machine with four jackpots (Machine.GloriousPlay), a paid spin that wins a line wins the bonus game
        /// one time in GloriousPlayChance (0 never); NextGloriousPlay (the tiers its tiles reveal in pick order, 0 mini
        /// .. 3 grand, "t,t,t") makes the next paid spin that wins a line win it with those.</summary>
        public int GloriousPlayChance = 30;
        public string NextGloriousPlay;
        /// <summary>In a machine with the unicorn wheel, a paid spin that wins a line brings the unicorn game one time in
        /// UnicornMagicChance (0 never), its wheel stopping on a random prize (0 wild, 1 girl, 2 man, 3 the multiplier
        /// game); NextUnicornMagic (the prize) makes the next paid spin that wins a line bring it.</summary>
        public int UnicornMagicChance = 30;
        public string NextUnicornMagic;
        /// <summary>In a machine whose top collect bar pays the pick, a paid spin fills the bar one time in MoveBarGameChance
        /// (0 never); its nine tiles reveal the multipliers 2, 3 and 5 three times each in a random order. NextMoveBarGame
        /// (the multipliers in pick order, "m,m,...") makes the next paid spin fill it.</summary>
        public int MoveBarGameChance = 30;
        public string NextMoveBarGame;
        /// <summary>In a machine with surf-cash jackpots, a paid spin brings the surf-cash wheel one time in SurfCashChance
        /// (0 never), with 1 to 3 icons (a pointer each), a random jackpot tier and stop; NextSurfCash "icons_tier_stop"
        /// (tier 0 mini .. 4 mega, stop 0 to 9) makes the next paid spin bring that one.</summary>
        public int SurfCashChance = 30;
        public string NextSurfCash;
        /// <summary>In a machine with stand wilds, a paid spin has Machine.StandWild random cells stand wild one time in
        /// StandWildChance (0 never); NextStandWild ("pos,pos,...") makes the next paid spin stand those.</summary>
        public int StandWildChance = 30;
        public string NextStandWild;
        /// <summary>In a machine whose cells turn wild (Machine.ChangeWild), a paid spin turns three random cells wild one
        /// time in ChangeWildChance (0 never); NextChangeWild ("pos,pos,...") makes the next paid spin turn those.</summary>
        public int ChangeWildChance = 30;
        public string NextChangeWild;
        /// <summary>In a machine with clones, a paid spin clones a random reel one time in CloneChance (0 never);
        /// NextClone ("reel,reel", from 0) makes the next paid spin clone those.</summary>
        public int CloneChance = 30;
        public string NextClone;
        /// <summary>In a machine with icon wilds, a paid spin turns Machine.IconWild random cells wild one time in
        /// IconWildChance (0 never); NextIconWild ("pos,pos,...") makes the next paid spin turn those.</summary>
        public int IconWildChance = 30;
        public string NextIconWild;
        /// <summary>In a machine with N-to-N wilds, a paid spin whose reels show the wild turns those reels wild one time in
        /// NtoNWildChance (0 never); NextNtoNWild makes the next paid spin showing the wild turn them.</summary>
        public int NtoNWildChance = 5;
        public bool NextNtoNWild;
        /// <summary>In a machine with a reveal, a paid spin whose reels show its mystery icon opens them one time in
        /// RevealChance (0 never); NextReveal makes the next paid spin showing the icon open them.</summary>
        public int RevealChance = 3;
        public bool NextReveal;
        /// <summary>In a machine with a shooting wild, a paid spin whose reels show the wild (11) has it shoot
        /// Machine.ShootWild random other cells one time in ShootWildChance (0 never); NextShootWild ("pos,pos,...") makes
        /// the next paid spin showing the wild shoot those.</summary>
        public int ShootWildChance = 5;
        public string NextShootWild;
        /// <summary>In a machine with a middle big icon, a paid spin plays the big icon's effect one time in
        /// MiddleBigIconChance (0 never); NextMiddleBigIcon makes the next paid spin play it.</summary>
        public int MiddleBigIconChance = 10;
        public bool NextMiddleBigIcon;
        /// <summary>In a machine with a jackpot bar, a paid spin wins its jackpot (Machine.JackPotPrize x the cost) one time
        /// in JackPotChance (0 never); NextJackPot makes the next paid spin win it.</summary>
        public int JackPotChance = 200;
        public bool NextJackPot;
        /// <summary>In a machine with a position bonus, a paid spin marks Machine.PositionBonus random cells one time in
        /// PositionBonusChance (0 never); NextPositionBonus ("pos,pos,...") makes the next paid spin mark those cells.</summary>
        public int PositionBonusChance = 30;
        public string NextPositionBonus;
        /// <summary>In a machine with combined blocks, a paid spin shows one at a random place one time in CombBlockChance
        /// (0 never); NextCombBlock (its top left cell) makes the next paid spin show one there.</summary>
        public int CombBlockChance = 30;
        public string NextCombBlock;
        /// <summary>In a machine with a big animation, a paid spin plays one at a random place one time in BigIconAdminChance
        /// (0 never); NextBigIconAdmin (its top left cell) makes the next paid spin play one there.</summary>
        public int BigIconAdminChance = 30;
        public string NextBigIconAdmin;
        /// <summary>In a machine with a jackpot pool, a paid spin wins one of its tiers (1 the lowest) one time in
        /// AllJackPotChance (0 never); NextAllJackPot above 0 makes the next paid spin win that one.</summary>
        public int AllJackPotChance = 200, NextAllJackPot;
        /// <summary>In a machine with Poseidon's tiles, a paid spin that wins a line brings them one time in PoseidonChance
        /// (0 never); NextPoseidon (the first tiles' prize indexes in the order they open, "" for a random order) makes the
        /// next paid spin that wins a line bring them.</summary>
        public int PoseidonChance = 30;
        public string NextPoseidon;
        /// <summary>In a machine with the miners' cart, a paid spin that wins breaks every cover left one time in
        /// MinersGoldChance (0 never), filling the cart; NextMinersGold (the wheel's stops, segment indexes joined by ',',
        /// a multiplier's before the last; "" for random ones) makes the next paid spin that wins fill it.</summary>
        public int MinersGoldChance = 30;
        public string NextMinersGold;
        /// <summary>In a machine with the win-multiplier wheel, a paid spin that wins offers it one time in
        /// WinMultiplyChance (0 never), its base the spin's win and one free turn; NextWinMultiply (the segment, 0 to 15,
        /// its turn stops on) makes the next paid spin that wins offer it.</summary>
        public int WinMultiplyChance = 2;
        public string NextWinMultiply;
        /// <summary>The win-multiplier wheel offered: its base (0 for none), the multiplier its turn won ("1" before),
        /// the turns given and played and the segment the next stops on (null for a random one).</summary>
        public long WinMultiplyBase;
        public string WinMultiplyM = "1", WinMultiplyStop;
        public int WinMultiplyTurns, WinMultiplySpun;
        /// <summary>In a machine with the lucky wheel, a paid spin that wins (and offers no win-multiplier wheel) offers it
        /// one time in LuckySpinChance (0 never); NextLuckySpin makes the next paid spin that wins offer it. Its turn is
        /// bought, and purchases are never paid here.</summary>
        public int LuckySpinChance = 2;
        public bool NextLuckySpin;
        /// <summary>In a machine that saves respins, a free spin saves a respin at its bet one time in
        /// SaveRespinChance (0 never); NextSaveRespin makes the next free spin save one.</summary>
        public int SaveRespinChance = 40;
        public bool NextSaveRespin;

        public static List<DailyTask> NewTasks()
        {
            return new List<DailyTask>
            {
                new DailyTask { Index = 1, Content = "Spin 50 times", Type = "1", Target = 50, Bonus = 2000 },
                new DailyTask { Index = 2, Content = "Win 20,000 coins", Type = "2", Target = 20000, Bonus = 3000 },
                new DailyTask { Index = 3, Content = "Bet 100,000 coins", Type = "3", Target = 100000, Bonus = 5000 },
            };
        }

        // ---- levels and experience ----

        /// <summary>Level n to n + 1 takes LevelStepExp * n experience; a spin gives one per coin bet.</summary>
        public long LevelStepExp = 20000;

        public long LevelSpan(int level) { return LevelStepExp * level; }

        /// <summary>Total experience at which level n starts.</summary>
        public long ExpAtLevel(int level) { return LevelStepExp * level * (level - 1) / 2; }

        public long CutExp { get { return Exp - ExpAtLevel(Level); } }
        public long ExpUp { get { return LevelSpan(Level); } }
        public long CutExpUp { get { return Math.Max(0, ExpUp - CutExp); } }

        /// <summary>Adds experience (a spin's) and pays the bonus of each level it reaches; the levels are taken by
        /// TakeLevels (getSlotLvlUp), which the client asks for once it sees the level's experience.</summary>
        public void AddExp(long exp)
        {
            for (int level = Level + 1; ExpAtLevel(level) <= Exp + exp; level++)
            {
                if (ExpAtLevel(level) <= Exp) continue;
                LastLevelUpBonus = LevelUpBonusPerLevel * level;
                Coins += LastLevelUpBonus;
                TrackCoins("Level " + level + " Bonus", LastLevelUpBonus);
            }
            Exp += exp;
        }

        /// <summary>Takes every level the experience reaches.</summary>
        public void TakeLevels()
        {
            while (Exp >= ExpAtLevel(Level + 1)) Level++;
        }

        public List<long> Bets
        {
            get { return BetTiers.GetRange(0, Math.Min(BetTiers.Count, 4 + Level)); }
        }

        /// <summary>The top bet the next level opens, or the current top bet when none is left.</summary>
        public long NextLevelBet
        {
            get { int n = Math.Min(BetTiers.Count, 4 + Level + 1); return BetTiers[n - 1]; }
        }

        public Machine FindMachine(int id)
        {
            foreach (Machine m in Machines) if (m.Id == id) return m;
            return null;
        }

        public List<Machine> MachinesIn(string category)
        {
            return Machines.FindAll(m => m.Category == category);
        }

        public JackpotPool FindPool(int id)
        {
            foreach (JackpotPool j in JackpotPools) if (j.Id == id) return j;
            return null;
        }

        /// <summary>The level ranking: the title the player's level is in and the next one (the same at the top).</summary>
        public KeyValuePair<int, string> LevelTitle(bool next)
        {
            KeyValuePair<int, string> at = new KeyValuePair<int, string>(1, string.Empty);
            foreach (KeyValuePair<int, string> t in LevelTitles)
            {
                if (t.Key <= Level) { at = t; continue; }
                if (next) return t;
                break;
            }
            return at;
        }

        // ---- what a spin feeds: pools, quests, the coins log ----

        /// <summary>A spin of cost coins on m that won win (roundWin: the win of the free-spin round its last spin
        /// ends, else 0): the machine's pool grows, the quests count.</summary>
        public void CountSpin(Machine m, long cost, long win, long roundWin)
        {
            Spins++;
            if (win > 0) TrackCoins("Win on " + m.Name, win);
            JackpotPool pool = FindPool(m.JackpotPoolId);
            if (pool != null)
                for (int i = 0; i < pool.Values.Count; i++) pool.Values[i] += (long)(cost * pool.SharePerTier * (i + 1));
            foreach (Quest q in Quests)
            {
                if (q.Paid || q.SecondsLeft <= 0) continue;
                if (q.Kind == "matchUpHighestFreespin" || q.Kind == "matchUpHighestWin")
                {
                    q.Finish = Math.Max(q.Finish, q.Kind == "matchUpHighestWin" ? win : roundWin);
                    if (q.Finish > q.Target) q.Status = "2";
                    continue;
                }
                if (q.Kind == "vsBattle" && q.Team != null)
                {
                    if (q.Team == "0") q.TeamA += win; else q.TeamB += win;
                    q.Paid = (q.Team == "0" ? q.TeamA : q.TeamB) >= q.Target;
                    continue;
                }
                if (q.Kind != "simpleQuest" && q.Kind != "megawinQuest") continue;
                if (q.Kind == "simpleQuest") q.Finish++;
                else if (q.Kind == "megawinQuest" && cost > 0 && win >= cost * MegaWinRatio) q.Finish++;
                if (q.Finish < q.Target) continue;
                q.Finish = q.Target;
                q.Paid = true;
                Coins += q.Reward;
                TrackCoins("Quest Reward", q.Reward);
            }
        }

        /// <summary>Logs coins received (nothing for 0 or less), newest first.</summary>
        public void TrackCoins(string title, long coins)
        {
            if (coins <= 0) return;
            CoinLog.Insert(0, new CoinChange { Title = title, Coins = coins });
            while (CoinLog.Count > CoinLogMax) CoinLog.RemoveAt(CoinLog.Count - 1);
        }

        // ---- lobby notices ----

        /// <summary>Adds a jackpot notice (getJackpot) with the next free id, which it returns.</summary>
        public string AddJackpotNotice(string name, int machineId, long bonus, int tier = 4)
        {
            Notice n = new Notice { Id = (NextNoticeId++).ToString(), Type = tier, MachineId = machineId, Name = name, Bonus = bonus };
            JackpotNotices.Add(n);
            return n.Id;
        }

        /// <summary>Adds a tournament notice (getTourNotice) with the next free id, which it returns.</summary>
        public string AddTournamentNotice(string name, int machineId, long bonus, int rank = 1)
        {
            Notice n = new Notice { Id = (NextNoticeId++).ToString(), Type = rank, MachineId = machineId, Name = name, Bonus = bonus };
            TournamentNotices.Add(n);
            return n.Id;
        }

        // ---- hourly claim ----

        public int ClaimSecondsPassed { get { return Math.Max(0, (int)(DateTime.Now - LastClaim).TotalSeconds); } }
        public int ClaimSecondsLeft { get { return Math.Max(0, ClaimIntervalSeconds - ClaimSecondsPassed); } }

        /// <summary>Pays the claim if its interval has passed, the five-day bonus's day if that is due; returns the coins
        /// paid (0 if not yet).</summary>
        public long Claim()
        {
            if (ClaimSecondsLeft > 0) return 0;
            LastClaim = DateTime.Now;
            if (DayBonusDue)
            {
                DayBonusDays = LastDayBonus.Date == DateTime.Today.AddDays(-1) ? DayBonusDays + 1 : 1;
                LastDayBonus = DateTime.Today;
                long day = DayBonus[Math.Min(DayBonusDays, 5) - 1];
                Coins += day;
                TrackCoins("Daily Bonus", day);
                return day;
            }
            Coins += ClaimCoins;
            TrackCoins("Hourly Bonus", ClaimCoins);
            return ClaimCoins;
        }

        /// <summary>Pays the cocktail if it is due; returns false if not yet.</summary>
        public bool Cocktail()
        {
            if (CocktailSecondsLeft > 0) return false;
            LastCocktail = DateTime.Now;
            Coins += CocktailBonus;
            TrackCoins("Hourly Cocktail", CocktailBonus);
            return true;
        }

        // ---- props, badges, the coin gift, rating ----

        /// <summary>The props held, by id (1001 wild, 1002 double), sent with loading2 (root/props).</summary>
        public Dictionary<int, int> Props = new Dictionary<int, int>();
        /// <summary>NextAddProp "id_count" makes the next spin grant that prop.</summary>
        public string NextAddProp;

        /// <summary>Grants NextAddProp (then cleared); returns it, or null.</summary>
        public string GrantProp()
        {
            string grant = NextAddProp;
            NextAddProp = null;
            if (grant == null) return null;
            string[] parts = grant.Split('_');
            int id = int.Parse(parts[0]), had;
            Props[id] = (Props.TryGetValue(id, out had) ? had : 0) + int.Parse(parts[1]);
            return grant;
        }

        /// <summary>The badges (medals): 1 level up, 2 tournaments, 3 free spins, 4 five of a kind, 5 big wins, each
        /// with its level, today's points and the points to the next; NextBadge (a type) makes the next spin earn
        /// that one's next level, which pays Bonus x the level and BadgeVip VIP points.</summary>
        public List<Medal> Medals = new List<Medal> { new Medal { Type = 1 }, new Medal { Type = 2 }, new Medal { Type = 3 }, new Medal { Type = 4 }, new Medal { Type = 5 } };
        public int NextBadge, BadgeVip = 10;

        public class Medal
        {
            public int Type, Level, Point, NextPoint = 10;
            public long Bonus = 20000;
        }

        /// <summary>Earns NextBadge's next level (then cleared) and pays it; returns the medal, or null.</summary>
        public Medal EarnBadge()
        {
            Medal medal = Medals.Find(x => x.Type == NextBadge);
            NextBadge = 0;
            if (medal == null) return null;
            medal.Level++;
            medal.Point = 0;
            Coins += medal.Bonus * medal.Level;
            TrackCoins("Badge Bonus", medal.Bonus * medal.Level);
            return medal;
        }

        /// <summary>A paid spin that leaves fewer coins than SendCoinBelow offers SendCoinValue free coins, up to
        /// SendCoinTimes a day; sendCoin pays the offer once.</summary>
        public long SendCoinBelow = 5000, SendCoinValue = 20000;
        public int SendCoinTimes = 3, SendCoinsToday;
        public bool SendCoinOffered;

        /// <summary>The offer "value,now,all" after a paid spin, or null.</summary>
        public string OfferSendCoin()
        {
            if (Coins >= SendCoinBelow || SendCoinOffered || SendCoinsToday >= SendCoinTimes) return null;
            SendCoinOffered = true;
            return SendCoinValue + "," + (SendCoinsToday + 1) + "," + SendCoinTimes;
        }

        /// <summary>Pays an offered coin gift; returns false if none is offered.</summary>
        public bool SendCoin()
        {
            if (!SendCoinOffered) return false;
            SendCoinOffered = false;
            SendCoinsToday++;
            Coins += SendCoinValue;
            TrackCoins("Free Coins", SendCoinValue);
            return true;
        }

        /// <summary>Rating us pays RateBonus once (the rate task's rateBonus); it finishes the rate task (type 13).</summary>
        public long RateBonus = 10000;
        public bool Rated;

        public bool Rate()
        {
            if (Rated) return false;
            Rated = true;
            Coins += RateBonus;
            TrackCoins("Rate Us", RateBonus);
            foreach (DailyTask t in Tasks)
                if (t.Type == "13") { t.Finish = t.Target; t.Collected = true; }
            return true;
        }

        /// <summary>A rewarded video watched to the end pays AdBonus (getAds' video bonus; getAdBonus with
        /// complete "true"); getAdBonusBag puts it in the gift bag.</summary>
        public long AdBonus = 5000;

        /// <summary>The running activities (getLobbyInfo's root/activities): each's effects ("type_value;..."; 20
        /// "propId,diamonds" sells a prop for diamonds through getPropPurchase) and seconds left from Start. The
        /// indicators read effects 1 (ExpDouble_pre, x2), 3 (CoolDownShopping_pre), 6 (DoubleVip_pre), 8 (TruBo_pre),
        /// 13 (WinDouble_pre), 14 (RaceDouble_pre) and 9 (CollectFast_pre); a tap opens the activity that has the effect. The stand-in
        /// applies none of the doublings.</summary>
        public List<Activity> Activities = new List<Activity>
        {
            new Activity { Eid = 1, Type = 10, EventValues = "20_1001,5;14_2;3_2;8_2;6_2;1_2;9_2", Seconds = 86400 },
            new Activity { Eid = 2, Type = 2, EventValues = "13_2", Seconds = 86400 },
        };
        /// <summary>The random activity a paid hourly claim offers (root/ract; rAct describes it); null offers none.
        /// Kind 4 or 5 pays RandomActivityCoins once through getRb.</summary>
        public RandomActivity RandomActivity;

        // ---- daily tasks ----

        public int TasksLeft
        {
            get { int n = 0; foreach (DailyTask t in Tasks) if (!t.Finished) n++; return n; }
        }

        public void CountTasks(long bet, long win)
        {
            foreach (DailyTask t in Tasks)
            {
                long add = t.Type == "1" ? 1 : t.Type == "2" ? win : t.Type == "13" ? 0 : bet;
                bool was = t.Finished;
                t.Finish = Math.Min(t.Target, t.Finish + add);
                t.Pop = !was && t.Finished;
            }
        }

        /// <summary>Collects a finished task's bonus, or with index 100 the all-tasks bonus; returns the coins.</summary>
        public long CollectTask(int index)
        {
            if (index == 100)
            {
                if (TasksLeft > 0 || TasksTotalCollected) return 0;
                TasksTotalCollected = true;
                Coins += TasksTotalBonus;
                TrackCoins("Daily Tasks Bonus", TasksTotalBonus);
                return TasksTotalBonus;
            }
            foreach (DailyTask t in Tasks)
            {
                if (t.Index != index || !t.Finished || t.Collected) continue;
                t.Collected = true;
                Coins += t.Bonus;
                TrackCoins("Daily Task Bonus", t.Bonus);
                return t.Bonus;
            }
            return 0;
        }

        public void ResetTasks()
        {
            Tasks = NewTasks();
            TasksTotalCollected = false;
        }
    }
}
