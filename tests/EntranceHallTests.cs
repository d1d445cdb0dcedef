// Scene 0, the entrance hall (jobs E1 to E8 of ../shared/jobs.md), through the scene builder of the start.
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
    /// <summary>
    /// Each test gets a fresh GameRun on scene 0 with its own temporary home, the game's static
    /// fields reset and random seed 7. It drives the game with Feed lines: key names, "type",
    /// "click", "slide" and "mouse" commands, or "" for a frame with nothing held.
    /// </summary>
    public class EntranceHallTests
    {
        /// <summary>
        /// Selects the current slot and types a name into the input that opens. The 2 s wait lets
        /// the slot file be written and the scene change start.
        /// </summary>
        static void CreateSlot(GameRun run, string name)
        {
            run.Feed("Select", "type " + name);
            run.Wait(2f);
        }

        [Fact]
        public void E1_StartOpensTheHall_AndEscapePlaysTheEndingAndQuits()
        {
            using var run = new GameRun();
            // Two seconds let the fader finish, so its image is disabled. The entry group then
            // shows nine Text components.
            run.Wait(2f);
            Assert.False(GameRun.Named("GlobalFader").GetComponent<Image>().enabled);
            Assert.True(GameRun.Named("EntryGroup").activeSelf);
            Assert.Equal(9, GameRun.Named("EntryGroup").GetComponentsInChildren<Text>().Length);
            Assert.True(GameRun.Named("GuideNote").activeSelf);
            Assert.True(GameRun.Find<Button>("QuitButton").interactable);

            // Escape starts the ending. After 0.7 s the Ending object is shown and Quit is locked,
            // and 1 s later the engine holds a quit request.
            run.Feed("Escape");
            run.Wait(0.7f);
            Assert.True(GameRun.Named("Ending").activeSelf);
            Assert.False(GameRun.Find<Button>("QuitButton").interactable);
            run.Wait(1f);
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void E1_E2_SelectOnAVacantSlotAsksAName_WritesTheSlot_AndLoadsTheHomeBase()
        {
            using var run = new GameRun();
            run.Wait(2f);
            // Select on the vacant first slot opens the name input. Typing a name and waiting 1.5
            // s writes GameStatus1 into the run's save folder.
            run.Feed("Select");
            Assert.True(GameRun.Named("EntryInput").activeSelf);
            run.Feed("type Pilot");
            run.Wait(1.5f);
            Assert.True(File.Exists(Path.Combine(run.SaveFolder, "GameStatus1")));
            // The load of scene 1 may still be pending or already done, so either state passes.
            // The prefs keep entry index 0, which maps to file GameStatus1.
            Assert.True(Engine.PendingScene == 1 || Engine.CurrentScene == 1);
            Assert.Equal(0, PlayerPrefs.GetInt("UserPrefs_CurrentEntry", -1));
        }

        [Fact]
        public void E2_AnEmptyNameIsRefused_AndTheMenuComesBack()
        {
            using var run = new GameRun();
            run.Wait(2f);
            // A name of only spaces is refused. No file is written, no scene is pending (-1), and
            // the Quit button and the click dispatcher are active again.
            run.Feed("Select", "type   ");
            run.Wait(0.5f);
            Assert.False(File.Exists(Path.Combine(run.SaveFolder, "GameStatus1")));
            Assert.Equal(-1, Engine.PendingScene);
            Assert.True(GameRun.Find<Button>("QuitButton").interactable);
            Assert.True((bool)Host.Field(GameRun.Find<MouseClickDispatcher>(), "isActive"));
            // A second Select must open the input again, so the refusal leaves the menu usable.
            run.Feed("Select");
            Assert.True(GameRun.Named("EntryInput").activeSelf);
        }

        [Fact]
        public void E2_TheSelectorMoves_ModifyRenames_AndTheChosenSlotIsKept()
        {
            using var run = new GameRun();
            run.Wait(2f);
            // The empty lines release the key between presses, so each Down counts as a new press.
            // The sequence ends on entry index 3, shown as EntryName4 and saved as GameStatus4.
            run.Feed("Down", "", "Down", "", "Select5", "", "Up");
            Assert.Equal(3, (int)Host.Field(GameRun.Find<PlayerEntryManagerM>(), "itsCurrentEntry"));
            CreateSlot(run, "Pilot");
            // Restart runs the game again on the same home folder. The kept index of 3 must
            // therefore come from the saved prefs, not from memory.
            run.Restart();
            run.Wait(2f);
            Assert.Equal(3, (int)Host.Field(GameRun.Find<PlayerEntryManagerM>(), "itsCurrentEntry"));
            Assert.Equal("Pilot", GameRun.Named("EntryName4").GetComponent<Text>().text);
            // Modify with a new name rewrites the slot. TestEntryName reads the name straight from
            // GameStatus4, and the menu label must match it.
            run.Feed("Modify", "type Ace");
            run.Wait(0.5f);
            Assert.Equal("Ace", Holder.TestEntryName("GameStatus4"));
            Assert.Equal("Ace", GameRun.Named("EntryName4").GetComponent<Text>().text);
        }

        [Fact]
        public void E3_ValuesSetThroughTheRecordsComeBackAfterCloseAndOpen()
        {
            using var run = new GameRun();
            // Sets a value in each record through the holder and closes to save. It then reopens
            // the same file and reads every value back.
            GameStatusHolder holder = Holder;
            holder.MakeEntry("GameStatus2", "Keeper");
            holder.OpenStatus("GameStatus2");
            holder.SetAudioVolume(33);
            holder.SetWalkSpeed(6);
            holder.SetMeddlerMode(false);
            holder.RefSortieStatus().SetShortLevel(5);
            holder.RefSortieStatus().SetTotalSortie(1234);
            holder.RefArmamentStatus().SetWreckCount(8, 3);
            // the NPC record is left at its defaults: it saves nothing, and the sortie record's index is written over its own
            holder.RefMailStatus().AddMailLog(203, true);
            holder.RefWeaklingStatus().SetAll(2, 5);
            // Ids 0 through 99 go through AddOccurrence of both records, so the save covers the id
            // 99 that is read back below.
            for (int id = 0; id < 100; id++)
            {
                holder.RefArmamentStatus().AddOccurrence(id);
                holder.RefCatalogStatus().AddOccurrence(id);
            }
            holder.CloseStatus();

            holder.OpenStatus("GameStatus2");
            Assert.Equal("Keeper", holder.GetEntryName());
            Assert.Equal(33, holder.GetAudioVolume());
            Assert.Equal(6, holder.GetWalkSpeed());
            Assert.False(holder.GetMeddlerMode());
            Assert.Equal(5, holder.RefSortieStatus().GetShortLevel());
            Assert.Equal(1234, holder.RefSortieStatus().GetTotalSortie());
            Assert.Equal(3, holder.RefArmamentStatus().GetWreckCount(8));
            Assert.Equal(5, holder.RefMailStatus().GetUnreadCount());
            Assert.Equal(5, holder.RefWeaklingStatus().GetWeaklingCount());
            Assert.Equal(99, holder.RefArmamentStatus().GetOccurrence(99));
            Assert.Equal(99, holder.RefCatalogStatus().GetOccurrence(99));
            holder.CloseStatus();
        }

        [Fact]
        public void E3_ADamagedFileGivesTheDefaults()
        {
            using var run = new GameRun();
            GameStatusHolder holder = Holder;
            // The slot is saved once with a volume of 10 and short level 7. The file is then cut
            // to its first 13 bytes.
            holder.MakeEntry("GameStatus3", "Broken");
            holder.OpenStatus("GameStatus3");
            holder.SetAudioVolume(10);
            holder.RefSortieStatus().SetShortLevel(7);
            holder.CloseStatus();
            string file = Path.Combine(run.SaveFolder, "GameStatus3");
            byte[] data = File.ReadAllBytes(file);
            File.WriteAllBytes(file, data[..13]);

            // The cut file still yields the name, but the sortie record falls back to level 1.
            // Closing writes a full file again, longer than 13 bytes.
            holder.OpenStatus("GameStatus3");
            Assert.Equal("Broken", holder.GetEntryName());
            Assert.Equal(1, holder.RefSortieStatus().GetShortLevel());
            holder.CloseStatus();
            Assert.True(new FileInfo(file).Length > 13);

            // Seven arbitrary bytes make even the name unreadable, so TestEntryName returns "".
            // Opening the file gives volume 60 and logs the load failure.
            File.WriteAllBytes(file, new byte[] { 1, 2, 3, 4, 5, 6, 7 });
            Assert.Equal("", holder.TestEntryName("GameStatus3"));
            holder.OpenStatus("GameStatus3");
            Assert.Equal(60, holder.GetAudioVolume());
            Assert.True(run.Printed("Load data not avail."));
        }

        [Fact]
        public void E4_MigrateTurnsOldPrefsIntoASlotFile()
        {
            using var run = new GameRun();
            // Writes old prefs for slot 2 into the prefs file, each line holding key, type and
            // value separated by tabs.
            File.WriteAllLines(run.PrefsFile, new[] { "UserPrefs_2_EntryName\tstring\tVeteran", "UserPrefs_2_99B00\tstring\t1500 1",
                "UserPrefs_2_00A00\tstring\t4 3 2 9", "UserPrefs_2_00A01\tstring\t12 -3" });
            // Restart makes the game read the written prefs file at startup.
            run.Restart();
            run.Wait(2f);
            run.Feed("Migrate");
            run.Wait(2f);
            // Migrate fills GameStatus2 from those prefs. The lists give short level 4 and last
            // result 2 from "4 3 2 9" and total sortie 12 from "12 -3". The volume is 50 with no
            // volume key given, and slot 1 stays empty.
            Assert.True(run.Printed("Migrate hit Veteran"));
            Assert.Equal("Veteran", GameRun.Named("EntryName2").GetComponent<Text>().text);
            Holder.OpenStatus("GameStatus2");
            Assert.Equal(50, Holder.GetAudioVolume());
            Assert.Equal(4, Holder.RefSortieStatus().GetShortLevel());
            Assert.Equal(12, Holder.RefSortieStatus().GetTotalSortie());
            Assert.Equal(2, Holder.RefSortieStatus().GetLastResult());
            Holder.CloseStatus();
            Assert.Equal("", Holder.TestEntryName("GameStatus1"));
        }

        [Fact]
        public void E5_HelpOpens_TabsTurnThePages_AndCloseReturnsToTheMenu()
        {
            using var run = new GameRun();
            run.Wait(2f);
            run.Feed("Help");
            // The empty Feed passes a frame so the help panel is open before it is checked.
            run.Feed("");
            Assert.True(GameRun.Named("HelpPanel").activeSelf);
            Image content = GameRun.Find<Image>("HelpContent");
            Sprite first = content.sprite;
            // Host.Click must report a hit on PageButton3. The shown sprite then changes, and that
            // tab's button is locked while its page is shown.
            Assert.True(Host.Click("PageButton3"));
            Assert.NotSame(first, content.sprite);
            Assert.False(GameRun.Find<Button>("PageButton3").interactable);
            // After close, the help content is inactive in the hierarchy and the Help button can
            // be used again.
            run.Feed("click CloseButton");
            run.Feed("");
            Assert.False(GameRun.Find<Image>("HelpContent").gameObject.activeInHierarchy);
            Assert.True(GameRun.Find<Button>("HelpButton").interactable);
        }

        [Fact]
        public void E6_TheAudioSliderSetsTheSavedVolumeOfTheSlot()
        {
            using var run = new GameRun();
            run.Wait(2f);
            // With no slot yet, the volume slider is locked. After creating slot 1 and reloading
            // scene 0, it is enabled at 60.
            run.Feed("click AudioButton", "");
            Assert.False(GameRun.Find<Slider>("AudioVolumeSlider").interactable);
            run.Feed("click CloseButtonA");
            run.Wait(0.2f);
            CreateSlot(run, "Ears");
            Engine.LoadScene(0);
            run.Wait(2f);
            run.Feed("click AudioButton", "");
            Assert.True(GameRun.Find<Slider>("AudioVolumeSlider").interactable);
            Assert.Equal(60f, GameRun.Find<Slider>("AudioVolumeSlider").value);
            // Sliding to 25 and closing saves 25 into GameStatus1, which is checked by opening
            // that file directly.
            run.Feed("slide AudioVolumeSlider 25", "click CloseButtonA");
            run.Wait(0.2f);
            Holder.OpenStatus("GameStatus1");
            Assert.Equal(25, Holder.GetAudioVolume());
            Holder.CloseStatus();
        }

        [Fact]
        public void E6_AWindowSizeToggleResizes_AndTheCamerasAreLetterboxed()
        {
            using var run = new GameRun();
            run.Wait(2f);
            run.Feed("click WinSizeButton", "");
            // Toggle 1 gives a screen width of 1920 and locks itself as the current choice.
            run.Feed("click WinSizeToggle1");
            run.Wait(1f);
            Assert.Equal(1920, Screen.width);
            Assert.False(GameRun.Find<Toggle>("WinSizeToggle1").interactable);
            // A square 1000 by 1000 window must give the main camera a full-width rect (x 0) with
            // a height under 0.6, so the bars fall above and below.
            Screen.SetResolution(1000, 1000, false);
            run.Wait(1f);
            Rect rect = GameRun.Named("MainCamera").GetComponent<Camera>().rect;
            Assert.Equal(0f, rect.x, 3);
            Assert.True(rect.height < 0.6f);
            Assert.True(GameRun.Named("WinSizeToggle4").activeSelf);
            Assert.True(GameRun.Find<Button>("FitButton").interactable);
        }

        [Fact]
        public void E7_GuideTogglesTheGuideBody_AndItIsKept()
        {
            using var run = new GameRun();
            run.Wait(2f);
            Assert.True(GameRun.Named("GuideBody").activeSelf);
            // Guide hides CenterGuide and stores 0 in UserPrefs_OperationGuide. The empty line
            // releases the key, so the second Guide counts as a new press and shows the guide
            // again.
            run.Feed("Guide");
            Assert.False(GameRun.Find<Image>("CenterGuide").gameObject.activeInHierarchy);
            Assert.Equal(0, PlayerPrefs.GetInt("UserPrefs_OperationGuide", 1));
            run.Feed("", "Guide");
            Assert.True(GameRun.Find<Image>("CenterGuide").gameObject.activeInHierarchy);
        }

        [Fact]
        public void E8_TheReceiverUnderTheMouseGetsClicks_AndTheCursorFollowsItsType()
        {
            using var run = new GameRun();
            run.Wait(2f);
            // The cursor textures come from the manager's private array. Cursor.current is
            // compared with the entries at the Scene0 indices.
            Texture2D[] cursors = (Texture2D[])Host.Field(GameRun.Find<MouseCursorManager>(), "itsCursorM");
            var clicks = new System.Collections.Generic.List<int>();
            bool? entered = null;
            int holds = 0;
            // Hooks the Quit button's receiver to collect clicks, store enter and leave as a
            // nullable bool, and count holds. Enter and hold messages are switched on in both the
            // receiver and the dispatcher, or those callbacks would not be called.
            GameRun.Find<MouseClickReceiver>("QuitButton").SetDelegate(clicks.Add, null, b => entered = b, b => holds++);
            Host.SF(GameRun.Find<MouseClickReceiver>("QuitButton"), "isEnterMessageEnable", true);
            Host.SF(GameRun.Find<MouseClickReceiver>("QuitButton"), "isHoldMessageEnable", true);
            Host.SF(GameRun.Find<MouseClickDispatcher>(), "isHoldMessageEnable", true);

            // The mouse at (80, 40) is over the Quit button, so the "on" cursor shows and an enter
            // is reported.
            run.Feed("mouse 80 40");
            Assert.Same(cursors[Scene0.CursorOn], Cursor.current);
            Assert.True(entered);
            // One press, a release, then three held frames must give the click codes 0 and 10 in
            // that order and at least two hold calls.
            run.Feed("Mouse0", "", "Mouse0", "Mouse0", "Mouse0");
            Assert.Equal(new[] { 0, 10 }, clicks);
            Assert.True(holds >= 2);
            // Moving to (640, 400), off the button, restores the normal cursor and reports a leave
            // (false).
            run.Feed("mouse 640 400");
            Assert.Same(cursors[Scene0.CursorNormal], Cursor.current);
            Assert.False(entered);
        }
    }
}
