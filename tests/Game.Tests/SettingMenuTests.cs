/*
 * Drives the lobby's settings menu through its buttons and the pop-ups they open, checking stored
 * settings, the inbox mark, the phone calls made for support and e-mail, and the quit dialog.
 * InLobby starts a session and returns the session data, which a restart through Host.Start reuses
 * so stored settings can be checked across sessions. Tap opens the menu, presses a button and
 * waits for the menu to close; Open waits for a pop-up and returns it. State is read from
 * ControlMgr.Instance's SettingDB, SoundMgr and PhoneHelper and from recorded AndroidJavaObject
 * calls.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The lobby's settings menu and the pop-ups it opens: settings, inbox mark, about, contact, quit.</summary>
public class SettingMenuTests
{
    internal static string InLobby(System.Action<GameServer.Player> setup = null)
    {
        // The returned data is what the settings test passes to Host.Start to start again with the
        // same stored state.
        string data = TestGame.Start(setup);
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15));
        Host.Wait(1);
        return data;
    }

    /// <summary>
    /// Looked up on every use, so it always finds the menu in the currently loaded scene, including
    /// after a restart.
    /// </summary>
    static SettingSelPanel_pre Menu { get { return Object.FindObjectOfType<SettingSelPanel_pre>(); } }

    /// <summary>Opens the menu, taps one of its buttons, and waits for the menu to close itself.</summary>
    internal static void Tap(string button)
    {
        Host.Command("click SettingSelPanel_pre.OnClickSet", TextWriter.Null);
        // TS is the menu's container; it is active while the menu is open.
        Assert.True(Menu.TS.gameObject.activeSelf);
        Host.Command("click SettingSelPanel_pre." + button, TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => !Menu.TS.gameObject.activeSelf, 3));
    }

    static T Open<T>() where T : Object
    {
        // Fails the test if no pop-up of type T appears within five seconds; otherwise returns the
        // one found.
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<T>() != null, 5));
        return Object.FindObjectOfType<T>();
    }

    [Fact]
    public void SettingsTogglesAreSavedAndSurviveARestartAndTheSoundFollows()
    {
        string data = InLobby();
        Tap("OnClickSetting");
        SettingGame_pre set = Open<SettingGame_pre>();
        // Each click flips one setting: sound off, notifications off, touch spin on.
        Host.Command("click SettingGame_pre.OnClickSound", TextWriter.Null);
        Host.Command("click SettingGame_pre.OnClickNotif", TextWriter.Null);
        Host.Command("click SettingGame_pre.OnClickTouchSpin", TextWriter.Null);
        // Going by the labels checked later, SetOf is the sprite for off and SetNo the sprite for
        // on.
        Assert.Equal(new[] { "SetOf", "SetOf", "SetNo" }, new[] { set.SoundBG.spriteName, set.NotifBG.spriteName, set.TouchSpinBG.spriteName });
        // Turning sound off mutes both the music and the effects.
        Assert.Equal(0, ControlMgr.Instance.m_SoundMgr.V_BGSoundVolume);
        Assert.Equal(0, ControlMgr.Instance.m_SoundMgr.V_EffSoundVolume);
        // The notification setting is passed to the Android side through setGcmOpenStatus, with 0
        // for off.
        Assert.Equal(0, AndroidJavaObject.CallsTo("setGcmOpenStatus").Last().Args[0]);
        Host.Command("click SettingGame_pre.F_ClosedAlert", TextWriter.Null);
        // Quitting and restarting with the same data shows that the settings are kept across
        // sessions.
        Host.Command("quit", TextWriter.Null);

        Host.Start(data, TestGame.Server.Url);
        Assert.True(TestGame.WaitFor(() => Application.loadedLevelName == "Scence" && Object.FindObjectsOfType<MissionBox_pre>().Length > 0, 15));
        Assert.Equal(0, ControlMgr.Instance.m_DBMgr.m_SettingDB.V_Sound);
        Assert.Equal(0, ControlMgr.Instance.m_DBMgr.m_SettingDB.V_Effect);
        Assert.Equal(0, ControlMgr.Instance.m_SoundMgr.V_BGSoundVolume);
        Assert.Equal(0, ControlMgr.Instance.m_SoundMgr.V_EffSoundVolume);
        // The touch-spin setting comes back through PhoneHelper rather than SettingDB.
        Assert.True(ControlMgr.Instance.m_PhoneHelper.IfTouchSpin);
        Tap("OnClickSetting");
        set = Open<SettingGame_pre>();
        Assert.Equal(new[] { "SetOf", "SetOf", "SetNo" }, new[] { set.SoundBG.spriteName, set.NotifBG.spriteName, set.TouchSpinBG.spriteName });
        // The ON and OFF labels match the sprites after the restart.
        Assert.Equal(new[] { "OFF", "OFF", "ON" }, new[] { set.SoundStr.text, set.NotifStr.text, set.TouchSpinStr.text });

        // Sound on again: music and effects come back together.
        Host.Command("click SettingGame_pre.OnClickSound", TextWriter.Null);
        Assert.Equal(1, ControlMgr.Instance.m_SoundMgr.V_BGSoundVolume);
        Assert.Equal(1, ControlMgr.Instance.m_SoundMgr.V_EffSoundVolume);
        Assert.Equal(1, ControlMgr.Instance.m_DBMgr.m_SettingDB.V_Effect);
        Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions));
    }

    [Fact]
    public void WithNothingStoredSoundEffectsAndNotificationsAreOnAndTouchSpinOff()
    {
        InLobby();
        // With nothing stored, sound and effects default to 1, matching the full volumes below.
        Assert.Equal(1, ControlMgr.Instance.m_DBMgr.m_SettingDB.V_Sound);
        Assert.Equal(1, ControlMgr.Instance.m_DBMgr.m_SettingDB.V_Effect);
        Assert.Equal(1, ControlMgr.Instance.m_SoundMgr.V_BGSoundVolume);
        Assert.Equal(1, ControlMgr.Instance.m_SoundMgr.V_EffSoundVolume);
        Assert.False(ControlMgr.Instance.m_PhoneHelper.IfTouchSpin);
        Tap("OnClickSetting");
        SettingGame_pre set = Open<SettingGame_pre>();
        Assert.Equal(new[] { "SetNo", "SetNo", "SetOf" }, new[] { set.SoundBG.spriteName, set.NotifBG.spriteName, set.TouchSpinBG.spriteName });
        // The account label shows the guest's user id.
        Assert.Equal("Guest ID: 100001", set.AccountStr.text);
    }

    [Fact]
    public void TheMenuOpensClosesAndEachButtonOpensItsPopUpAndTheInboxMarkFollowsTheNewestMail()
    {
        InLobby();
        SettingSelPanel_pre menu = Menu;
        Assert.False(menu.TS.gameObject.activeSelf);
        Host.Command("click SettingSelPanel_pre.OnClickSet", TextWriter.Null);
        // While the menu is open its effect layer shows and its background part hides; closing the
        // menu reverses both.
        Assert.True(menu.SettingEff.activeSelf);
        Assert.False(menu.SettingBg.activeSelf);
        // The menu scales in, so it counts as fully open only when its scale reaches 1.
        Assert.True(TestGame.WaitFor(() => menu.TS.transform.localScale.x == 1, 3));
        Host.Command("click SettingSelPanel_pre.OnClickClose", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => !menu.TS.gameObject.activeSelf, 3));
        Assert.True(menu.SettingBg.activeSelf);
        Assert.False(menu.SettingEff.activeSelf);

        // Each pop-up is closed before the next Tap, so only one pop-up is open at a time.
        Tap("OnClickSetting");
        Open<SettingGame_pre>();
        Host.Command("click SettingGame_pre.F_ClosedAlert", TextWriter.Null);
        Tap("OnClickAbout");
        Open<AboutUs_pre>();
        Host.Command("click AboutUs_pre.F_ClosedAlert", TextWriter.Null);
        Tap("OnClickQuit");
        Open<QuitConfirm_pre>();
        Host.Command("click QuitConfirm_pre.OnClickClose", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<QuitConfirm_pre>() == null, 2));

        // The inbox was never opened: the mark shows; opening it stores the time and clears the mark.
        SettingDB db = ControlMgr.Instance.m_DBMgr.m_SettingDB;
        // The inbox count comes from the server, so it is waited for before the mark is checked.
        Assert.True(TestGame.WaitFor(() => db.V_NewInfoNum > 0, 5));
        Host.Command("click SettingSelPanel_pre.OnClickSet", TextWriter.Null);
        Assert.True(menu.IsNewInBox.enabled);
        Host.Command("click SettingSelPanel_pre.OnClickInBox", TextWriter.Null);
        Assert.False(menu.IsNewInBox.enabled);
        // Opening the inbox stores the current time as underscore-separated fields, replacing the
        // all-zero default.
        Assert.NotEqual("0_0_0_0_0_0", db.V_NewsTime);
        Assert.True(TestGame.WaitFor(() => !menu.TS.gameObject.activeSelf, 3));
        // Opened since the newest mail: no mark; opened before it: the mark.
        Host.Command("click SettingSelPanel_pre.OnClickSet", TextWriter.Null);
        Assert.False(menu.IsNewInBox.enabled);
        Host.Command("click SettingSelPanel_pre.OnClickClose", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => !menu.TS.gameObject.activeSelf, 3));
        // A stored time older than the newest mail brings the mark back on the next open.
        db.V_NewsTime = "2000_1_1_0_0_0";
        Host.Command("click SettingSelPanel_pre.OnClickSet", TextWriter.Null);
        Assert.True(menu.IsNewInBox.enabled);
    }

    [Fact]
    public void AboutShowsTheVersionAndContactAndSupportGoThroughThePhone()
    {
        InLobby();
        Tap("OnClickAbout");
        AboutUs_pre about = Open<AboutUs_pre>();
        Assert.Equal("Version 1.2\nCopyright Example Studio. All rights reserved.", about.CopyInfo.text);
        // Support opens a web page through Application.OpenURL, whose last address is recorded.
        Host.Command("click AboutUs_pre.OnClickSupport", TextWriter.Null);
        Assert.Equal("http://support.game.example", Application.LastOpenedURL);
        // A count of SendEmail calls is taken before the click, so each e-mail button adds exactly
        // one call.
        int mails = AndroidJavaObject.CallsTo("SendEmail").Length;
        Host.Command("click AboutUs_pre.OnClickEmail", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => AndroidJavaObject.CallsTo("SendEmail").Length == mails + 1, 5));
        Host.Command("click AboutUs_pre.F_ClosedAlert", TextWriter.Null);

        // The contact pop-up is opened directly through the alert manager, not through the menu.
        ControlMgr.Instance.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ContactUs);
        Open<ContactUs_pre>();
        Host.Command("click ContactUs_pre.OnClickEmail", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => AndroidJavaObject.CallsTo("SendEmail").Length == mails + 2, 5));
        AndroidJavaCall mail = AndroidJavaObject.CallsTo("SendEmail").Last();
        // The first SendEmail argument is the recipient and the third is the subject.
        Assert.Equal("support@example.com", mail.Args[0]);
        // The subject begins with a fixed prefix followed by the guest's id.
        Assert.StartsWith("Support Request 100001_1_", (string)mail.Args[2]);
        Host.Command("click ContactUs_pre.F_ClosedAlert", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<ContactUs_pre>() == null, 2));
    }

    [Fact]
    public void QuitShowsTheSessionSummaryTheAdVariantOnlyWithBothAdConditionsAndQuits()
    {
        // The server's exit summary for this session: free spins, big wins, badges, VIP points and
        // cash back.
        InLobby(p => { p.ExitFreeSpins = 3; p.ExitBigWins = 2; p.ExitBadges = 1; p.ExitVp = 40; p.ExitCashBack = 1500; });
        Tap("OnClickQuit");
        QuitConfirm_pre quit = Open<QuitConfirm_pre>();
        Host.Wait(0.1f);
        Assert.Equal("Free Spin: 3   Big Wins: 2   Badges: 1   VIP Points: 40", quit.YouWon.text);
        // The cash back amount is formatted with separators and wrapped in NGUI colour tags.
        Assert.Equal("Cash Back Earned [ffee00]  $1,500  [-]", quit.YouCashBack.text);
        Assert.True(quit.Quit.activeSelf);
        Assert.False(quit.ADQuit.activeSelf);
        Host.Command("click QuitConfirm_pre.OnClickClose", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<QuitConfirm_pre>() == null, 2));

        // One condition alone keeps the plain dialog; both give the ad one.
        ControlMgr.Instance.m_PhoneHelper.IsADExit = "true";
        Tap("OnClickQuit");
        quit = Open<QuitConfirm_pre>();
        Host.Wait(0.1f);
        Assert.True(quit.Quit.activeSelf);
        Host.Command("click QuitConfirm_pre.OnClickClose", TextWriter.Null);
        Assert.True(TestGame.WaitFor(() => Object.FindObjectOfType<QuitConfirm_pre>() == null, 2));
        // Both conditions together switch to the ad dialog with its free-coins part.
        ControlMgr.Instance.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD = true;
        Tap("OnClickQuit");
        quit = Open<QuitConfirm_pre>();
        Host.Wait(0.1f);
        Assert.False(quit.Quit.activeSelf);
        Assert.True(quit.ADQuit.activeSelf);
        Assert.True(quit.FreeCoins.activeSelf);

        Host.Command("click QuitConfirm_pre.OnClickYes", TextWriter.Null);
        // Exactly one exit call appears among the last three Android calls.
        Assert.Single(AndroidJavaObject.Calls.Skip(AndroidJavaObject.Calls.Count - 3), c => c.Method == "exit");
        // The engine records that the game asked to quit.
        Assert.True(Engine.QuitRequested);
    }
}
