// Scene 1, the home base (jobs H1 to H10 of ../shared/jobs.md), through the scene builders of the start.
using System.Reflection;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
    public class HomeBaseTests
    {
        /// <summary>
        /// Runs the check on the shared Holder only after its status is closed and GameStatus1 is
        /// opened again, so the assertions read the reopened slot and not the status the scene just
        /// changed; tests use it to show that a value was saved.
        /// </summary>
        static void Reopen(System.Action<GameStatusHolder> check)
        {
            GameStatusHolder holder = Holder;
            holder.CloseStatus();
            holder.OpenStatus("GameStatus1");
            check(holder);
        }

        /// <summary>Walks to the medium, meets her and gives the answer to her first question.</summary>
        static void AskTheMedium(GameRun run, string answer)
        {
            // Two steps up and a meeting to the left bring the player to the medium; later tests
            // call this and then feed further choices.
            run.Walk("Up", 2);
            run.Meet("Left");
            // The five-second wait gives the meeting time to run before the answer is fed, and the
            // two seconds after it give the answer time to act before a caller feeds its next
            // choice.
            run.Wait(5f);
            run.Feed(answer);
            run.Wait(2f);
        }

        /// <summary>
        /// Writes a non-public static field through reflection, passing null as the target because
        /// the field is static; if no field has that name, GetField returns null and the call
        /// throws.
        /// </summary>
        static void SetStatic(System.Type type, string field, object value) =>
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);

        [Fact]
        public void H1_TheBaseOpensOnTheSlot_AndSelectSorties()
        {
            using var run = Home.Open();
            Assert.True(run.Printed("console: Pilot"));
            Assert.True(run.Printed("log: Log Start."));
            Assert.True(HomeBaseController.RefOperationAvail());
            run.Feed("Select");
            run.Wait(3f);
            // After three seconds the switch to scene 2 may be queued or already done, so either
            // state passes.
            Assert.True(Engine.PendingScene == 2 || Engine.CurrentScene == 2);
            Assert.True(run.Printed("LuckyShrint:GoToBattle"));
        }

        [Fact]
        public void H1_EscapeGoesBackToTheEntranceHall()
        {
            using var run = Home.Open();
            run.Feed("Escape");
            run.Wait(2f);
            Assert.Equal(0, Engine.CurrentScene);
        }

        [Fact]
        public void H1_H4_TheMediumResetsAClearedGame_AndMail201Comes()
        {
            // A short level of 10 is set before the scene starts; after the reset the test expects
            // one clear and a short level of 1.
            using var run = Home.Open(h => h.RefSortieStatus().SetShortLevel(10));
            AskTheMedium(run, "Select3");
            run.Feed("Select1");
            run.Wait(6f);
            Assert.Equal(0, Engine.CurrentScene);
            // The scene has gone back to scene 0 by now, so the slot is opened directly on Holder
            // instead of through Reopen.
            Holder.OpenStatus("GameStatus1");
            Assert.Equal(1, Holder.RefSortieStatus().GetClearCount());
            Assert.Equal(1, Holder.RefSortieStatus().GetShortLevel());
            Assert.True(run.Printed("AddMailLog 201"));
        }

        [Fact]
        public void H2_ThePlayerStepsOnTheGrid_AndWallsBlock()
        {
            using var run = Home.Open();
            // One step up moves from the start cell to (0,1), and a step right from there is
            // blocked: the cell stays (0,1) and only the facing turns EAST.
            run.Walk("Up", 1);
            Assert.Equal(new Vector2Int(0, 1), Home.Cell(Home.Player));
            run.Walk("Right", 1);
            Assert.Equal(new Vector2Int(0, 1), Home.Cell(Home.Player));
            Assert.Equal(Compass.EAST, GameRun.Find<GamePlayerMotor1>().RefDirection());
            // Two more steps up from (0,1) reach (0,3), so nothing blocks the way north.
            run.Walk("Up", 2);
            Assert.Equal(new Vector2Int(0, 3), Home.Cell(Home.Player));
        }

        [Fact]
        public void H2_ACornerSlides_TheDeadEndSpeaks_AndADoorOpensNearThePlayer()
        {
            using var run = Home.Open();
            // The first step down brings the player near the AutoDoor, and its left half has moved
            // past -0.4 on local x, which this test reads as the door opening.
            run.Walk("Down", 1);
            Transform leftDoor = GameRun.Named("AutoDoor").transform.Find("DoorMask").Find("LeftDoor");
            Assert.True(leftDoor.localPosition.x < -0.4f);
            run.Walk("Down", 1);
            run.Walk("Down", 1);
            // Only Down was walked, yet the cell is (1,-3) and x has moved from 0 to 1; the corner
            // slid the player sideways.
            Assert.Equal(new Vector2Int(1, -3), Home.Cell(Home.Player));
            run.Walk("Right", 3);
            run.Meet("Right");
            Assert.True(run.Printed("これより先には進めません"));
        }

        [Fact]
        public void H2_TheChamberTriggerShowsTheShip_AndThePlacardOpens()
        {
            using var run = Home.Open();
            run.Walk("Up", 1);
            run.Wait(0.5f);
            Assert.True(GameRun.Named("Placard").activeSelf);
            run.Walk("Up", 6);
            run.Wait(0.5f);
            Assert.True(GameRun.Named("ChamberA26r") != null);
        }

        [Fact]
        public void H2_WalkSpeedChanges_AndWalkFixSavesIt()
        {
            using var run = Home.Open();
            // Speed entries are separated by empty entries; the net of two ups and one down, then
            // WalkFix, must leave a stored walk speed of 5.
            run.Feed("WalkUp", "", "WalkUp", "", "WalkDown", "", "WalkFix");
            Assert.True(GameRun.Named("MoveSpeedFrame").activeSelf);
            Reopen(h => Assert.Equal(5, h.GetWalkSpeed()));
        }

        [Fact]
        public void H3_TheLogScrolls_AndAPromptTakesOnlyItsAnswers()
        {
            // Three sorties are set up front, so the reply to the accepted answer must quote 3.
            using var run = Home.Open(h => h.RefSortieStatus().SetTotalSortie(3));
            Text first = GameRun.Find<Text>("LogLine0");
            string top = first.text;
            run.Walk("Up", 4);
            run.Meet("Right");
            run.Wait(3f);
            Assert.NotEqual(top, first.text);
            // Select3 is not a valid answer to this prompt, so no count line may be printed yet;
            // Select1 is accepted next.
            run.Feed("Select3");
            run.Wait(0.5f);
            Assert.False(run.Printed("現在までの出撃回数"));
            run.Feed("Select1");
            run.Wait(2f);
            Assert.True(run.Printed("現在までの出撃回数は 3 回。"));
            GameLogManager log = GameRun.Find<GameLogManager>();
            string last = GameRun.Find<Text>("LogLine6").text;
            // An added line followed at once by an overwrite of the same slot: after a second the
            // old bottom line has moved from LogLine6 to LogLine5 and LogLine6 still reads
            // "First", so "Busy" must not replace it.
            log.AddLog(0, "First", () => { });
            log.OverwriteLog(0, "Busy", () => { });
            run.Wait(1f);
            Assert.Equal(last, GameRun.Find<Text>("LogLine5").text);
            Assert.Equal("First", GameRun.Find<Text>("LogLine6").text);
        }

        [Fact]
        public void H4_TheClerkTalks_AndTheEncounterIsSaved()
        {
            using var run = Home.Open();
            // Only the lines printed after this count are searched, so log lines from opening the
            // scene cannot satisfy the check.
            int before = run.Lines.Count;
            run.Meet("Right");
            run.Wait(2f);
            // GetRange takes the lines from index before to the end; at least one must start with
            // "log: ".
            Assert.Contains(run.Lines.GetRange(before, run.Lines.Count - before), l => l.StartsWith("log: "));
            Reopen(h => Assert.Equal(1, h.RefNpcStatus().RefEncounter(0)));
        }

        [Fact]
        public void H4_TheWarehouseManTalksOnWithEachEncounter()
        {
            using var run = Home.Open();
            run.Walk("Up", 2);
            // Two meetings with the same man must print both of his lines, so the second meeting
            // gives a different line from the first.
            run.Meet("Right");
            run.Wait(2f);
            run.Meet("Right");
            run.Wait(2f);
            Assert.True(run.Printed("おやおや､こんな所に何の用だい。"));
            Assert.True(run.Printed("学術的な価値の無いガラクタばかりだ。"));
        }

        [Fact]
        public void H4_TheMediumTurnsTheMeddlerModeOff()
        {
            using var run = Home.Open();
            // Select2, then Select1, then Select0 walk through the medium's prompts; the saved
            // meddler mode must be false afterwards.
            AskTheMedium(run, "Select2");
            run.Feed("Select1");
            run.Wait(2f);
            run.Feed("Select0");
            run.Wait(2f);
            Reopen(h => Assert.False(h.GetMeddlerMode()));
        }

        [Fact]
        public void H4_TheDaemonOffersHelp_AndTheHelpRaisesTheArmaments()
        {
            // With 25 total sorties the opening prints "Weakling 1" before the player moves.
            using var run = Home.Open(h => h.RefSortieStatus().SetTotalSortie(25));
            Assert.True(run.Printed("Weakling 1"));
            run.Walk("Up", 6);
            run.Meet("Right");
            run.Wait(4f);
            run.Feed("Select1");
            run.Wait(3f);
            Assert.True(run.Printed("AcceptHelp 1"));
            Reopen(h =>
            {
                // After the help is accepted, the next levels for armaments 26 and 33 are both 2,
                // with one weakling at level 0.
                Assert.Equal(2, h.RefArmamentStatus().GetNextLevel(26));
                Assert.Equal(2, h.RefArmamentStatus().GetNextLevel(33));
                Assert.Equal(1, h.RefWeaklingStatus().GetWeaklingCount());
                Assert.Equal(0, h.RefWeaklingStatus().GetWeaklingLevel());
            });
        }

        [Fact]
        public void H4_TheElderTellsHisTopics_ThenGoesToRestThroughHisDoor()
        {
            using var run = Home.Open();
            run.Walk("Up", 4);
            // Four meetings, each with a three-second wait, take the elder through all his topics
            // before the closing line is checked.
            for (int i = 0; i < 4; i++)
            {
                run.Meet("Left");
                run.Wait(3f);
            }
            Assert.True(run.Printed("この寮の長老をしております。"));
            Assert.True(run.Printed("今日の所はこれまでで。"));
            run.Walk("Down", 2);
            // The eight-second wait covers the elder's walk off; his y below -1 shows he has left
            // through his door.
            run.Wait(8f);
            Assert.True(run.Printed("おやすみ。"));
            Assert.True(GameRun.Find<NpcMotor>("DormitoryElder").transform.position.y < -1f);
            Reopen(h => Assert.Equal(1, h.RefNpcStatus().GetOption2(4)));
        }

        [Fact]
        public void H4_AShyGirlRunsAway_AndAFriendlyOneTalks()
        {
            // Option2 of NPC 5 starts at 12 + 10 and is expected back as 12 + 13, so this walk
            // raises it by three.
            using var run = Home.Open(h => h.RefNpcStatus().SetOption2(5, 12 + 10));
            NpcMotor girl = GameRun.Find<NpcMotor>("DormitoryGirl");
            run.Walk("Up", 6);
            run.Wait(11f);
            // After eleven seconds the girl must no longer stand on (-4,6).
            Assert.NotEqual(new Vector2Int(-4, 6), Home.Cell(girl.transform));
            Reopen(h => Assert.Equal(12 + 13, h.RefNpcStatus().GetOption2(5)));
        }

        [Fact]
        public void H4_TheGirlAtHerOtherPlaceIsWalkedTo_AndTalks()
        {
            // Seed 1 with option2 at 12 + 50 puts the girl at Scene1.GirlsOtherPlace when the
            // scene opens, which the next assertion checks.
            using var run = Home.Open(h => h.RefNpcStatus().SetOption2(5, 12 + 50), seed: 1);
            Assert.Equal(Scene1.GirlsOtherPlace, Home.Cell(GameRun.Find<NpcMotor>("DormitoryGirl").transform));
            // The route is three single steps down, then 16 down, 61 right and 4 down; it must end
            // one cell above her, so the meeting faces Down.
            for (int i = 0; i < 3; i++) run.Walk("Down", 1);
            run.Walk("Down", 16);
            run.Walk("Right", 61);
            run.Walk("Down", 4);
            Assert.Equal(Scene1.GirlsOtherPlace + new Vector2Int(0, 1), Home.Cell(Home.Player));
            run.Meet("Down");
            run.Wait(2f);
            Assert.True(run.Printed("log: こんにちは。"));
        }

        [Fact]
        public void H5_TheTerminalReadsMails_EquipsArmaments_AndListsTheCatalog()
        {
            using var run = Home.Open(h =>
            {
                // Armament 58 and catalog entry 26 are registered before the scene opens; the
                // terminal later lists 58 for equipping and shows enemy 26.
                h.RefArmamentStatus().AddOccurrence(58);
                h.RefCatalogStatus().AddOccurrence(26);
            });
            run.Meet("Left");
            run.Wait(3f);
            Assert.True(run.Printed("情報端末にアクセス中です。"));
            run.Feed("click MailButton", "", "Select", "");
            Assert.True(run.Printed("Mail 218 read (3 unread)"));
            // After the mail panel closes, the equip panel opens, Down moves to the next entry and
            // Select equips #58 in slot 01, which Reopen confirms as the equipped arm of slot 1.
            run.Feed("click CloseButton", "", "click EquipButton", "", "Down", "", "Select", "");
            Assert.True(run.Printed("Slot 01 equips #58."));
            run.Feed("click CloseButton", "", "click EnemyButton", "");
            Assert.True(run.Printed("EnemyPanel: > Enemy #26"));
            run.Feed("click CloseButton", "", "click CloseButton");
            run.Wait(3f);
            // Once all panels are closed and three seconds pass, normal operation must be
            // available again.
            Assert.True(HomeBaseController.RefOperationAvail());
            Reopen(h => Assert.Equal(58, h.RefArmamentStatus().GetEquippedArm(1)));
        }

        [Fact]
        public void H6_TheAreaMenuListsTheFieldsUpToTheShortLevel_AndTheChoiceIsSaved()
        {
            // With short level 3, menu entry 3 is enabled and entry 4 is not, so the area menu
            // lists entries up to the short level.
            using var run = Home.Open(h => h.RefSortieStatus().SetShortLevel(3));
            TextMeshProUGUI[] menu = GameRun.Named("ConsoleMenu").GetComponentsInChildren<TextMeshProUGUI>();
            Assert.True(menu[3].enabled);
            Assert.False(menu[4].enabled);
            // Select4 opens the area choice and Select2 picks area 2, which is printed and stored
            // as the current area.
            run.Feed("Select4", "", "Select2", "");
            Assert.True(run.Printed("area: 2  "));
            Reopen(h => Assert.Equal(2, h.RefSortieStatus().GetCurrentArea()));
        }

        [Fact]
        public void H6_AReturnedBattleIsCounted_AndItsMailsCome()
        {
            using var run = Home.Open(h =>
            {
                // The returned battle is staged by setting SortieManager's static result to DONE
                // before the scene opens, with a last result of 1, two consecutive results and 15
                // area wrecks.
                SetStatic(typeof(SortieManager), "itsBattleResult", SortieManager.enumBattleResult.DONE);
                h.RefSortieStatus().SetLastResult(1);
                h.RefSortieStatus().SetConsecutiveResult(2);
                h.RefSortieStatus().SetAreaWreck(15);
            });
            Assert.True(run.Printed("AddMailLog 202"));
            Assert.True(run.Printed("AddMailLog 223"));
            Reopen(h =>
            {
                Assert.Equal(1, h.RefSortieStatus().GetTotalSortie());
                // Two consecutive results plus this returned battle give 3; total sorties go from
                // 0 to 1.
                Assert.Equal(3, h.RefSortieStatus().GetConsecutiveResult());
                Assert.Equal(2, h.RefSortieStatus().GetShortLevel());
                Assert.Equal(1, h.RefStrategyStatus().GetStrategyLevel());
            });
        }

        [Fact]
        public void H7_WrecksBroughtHomeRaiseLevels_FillTheCatalog_AndCountTheBoss()
        {
            using var run = Home.Open(h =>
            {
                // Ten wreck slots with three non-zero entries (66 twice and the boss) give
                // "WreckCount 3"; the zero slots are not counted.
                SetStatic(typeof(ArmamentManager), "itsCollectWrecks", new[] { 66, 66, GlobalData.BossId, 0, 0, 0, 0, 0, 0, 0 });
                h.RefSortieStatus().SetShortLevel(9);
                h.RefSortieStatus().SetCurrentArea(9);
            });
            Assert.True(run.Printed("WreckCount 3"));
            Assert.True(run.Printed("BossWreck"));
            Reopen(h =>
            {
                // Two wrecks of 66 raise its next level to 1 and make 66 the first catalog entry;
                // the boss wreck taken in area 9 at short level 9 lifts the short level to 10.
                Assert.Equal(2, h.RefArmamentStatus().GetWreckCount(66));
                Assert.Equal(1, h.RefArmamentStatus().GetNextLevel(66));
                Assert.Equal(66, h.RefCatalogStatus().GetOccurrence(0));
                Assert.Equal(10, h.RefSortieStatus().GetShortLevel());
            });
            // Loading scene 1 again applies the raised level: "Level Up 66 to 1" prints and 66
            // becomes occurrence 1 of the armaments.
            Engine.LoadScene(1);
            run.Wait(2.5f);
            Assert.True(run.Printed("Level Up 66 to 1"));
            Assert.True(run.Printed("AddMailLog 221"));
            Reopen(h => Assert.Equal(66, h.RefArmamentStatus().GetOccurrence(1)));
        }

        [Fact]
        public void H8_MapTilesGrowNearThePlayer_AndTheConsoleShowsHisStatus()
        {
            using var run = Home.Open();
            // FieldWallSeed_1_1 still exists and has a Collider but no FieldWallSeed component,
            // while FieldFloorSeed_0_30 keeps its seed component.
            Assert.Null(GameRun.Find<FieldWallSeed>("FieldWallSeed_1_1"));
            Assert.NotNull(GameRun.Named("FieldWallSeed_1_1").GetComponent<Collider>());
            Assert.NotNull(GameRun.Find<FieldFloorSeed>("FieldFloorSeed_0_30"));
            Assert.NotNull(GameRun.Find<FieldCornerAction>());
            Assert.Equal("Pilot", GameRun.Find<Text>("PlayerName").text);
            run.Feed("Help");
            Assert.NotNull(GameRun.Named("HelpCanvasL"));
            // Feeding an empty entry after Help must remove HelpCanvasL again.
            run.Feed("");
            Assert.Null(GameRun.Named("HelpCanvasL"));
        }

        [Fact]
        public void H8_AFriendlyGirlBringsLuckToTheSortie()
        {
            // Option2 of NPC 5 set to 12 + 45 must make the sortie print False/True/ from the
            // shrine.
            using var run = Home.Open(h => h.RefNpcStatus().SetOption2(5, 12 + 45));
            run.Feed("Select");
            run.Wait(3f);
            Assert.True(run.Printed("LuckyShrint:GoToBattle False/True/"));
        }

        [Fact]
        public void H8_CirclingTheShrineLightsIt()
        {
            using var run = Home.Open();
            // Up 6, left 3 and up 5 bring the player to the starting corner of the laps.
            run.Walk("Up", 6);
            run.Walk("Left", 3);
            run.Walk("Up", 5);
            // Six laps of a square with sides of six cells each make 24 walks of six steps, 144
            // steps in all, ending at the lap's start if no wall stops the player.
            for (int lap = 0; lap < 6; lap++)
            {
                foreach (string side in new[] { "Up", "Right", "Down", "Left" }) run.Walk(side, 6);
            }
            // itsLuckyFlag is read through Host.Field because it is not public.
            Assert.True((bool)Host.Field(GameRun.Find<LuckyShrine>(), "itsLuckyFlag"));
        }

        [Fact]
        public void H9_TheGirlsMiniGameIsPlayedWithClicks()
        {
            using var run = Home.Open(h => h.RefNpcStatus().SetOption2(5, 12 + 50));
            run.Walk("Up", 6);
            run.Walk("Left", 3);
            run.Wait(11f);
            // The girl is met up to seven times until her invitation is printed; the loop stops
            // earlier once it appears.
            for (int i = 0; i < 7 && !run.Printed("ゲームして遊ばない？"); i++)
            {
                run.Meet("Left");
                run.Wait(2f);
            }
            run.Feed("Select1");
            run.Wait(4f);
            // On failure the message holds every printed line, to show where the talk went
            // instead.
            Assert.True(run.Printed("ゲーム（寝返りmini）を開始します。"), string.Join("\n", run.Lines));
            run.Wait(2f);
            // Only active stones under GameBack are counted, before and after the clicks.
            int before = System.Array.FindAll(GameRun.Named("GameBack").GetComponentsInChildren<MiniGame1Stone>(), s => s.gameObject.activeSelf).Length;
            for (int stone = 0; stone < 16; stone++)
            {
                // The sixteen clicks cover a four-by-four grid from (544,264) in 64-pixel steps;
                // stone 5 gives x = 544 + 1*64 = 608 and y = 264 + 1*64 = 328.
                run.Feed("mouse " + (544 + stone % 4 * 64) + " " + (264 + stone / 4 * 64), "Mouse0", "");
            }
            run.Wait(0.5f);
            int after = System.Array.FindAll(GameRun.Named("GameBack").GetComponentsInChildren<MiniGame1Stone>(), s => s.gameObject.activeSelf).Length;
            // At least two stones must have left the board, since after must be no more than
            // before minus 2.
            Assert.True(after <= before - 2);
            run.Feed("Select0");
            run.Wait(2f);
            Assert.True(run.Printed("終了しました。"));
        }

        [Fact]
        public void H10_TheMediumsDanceSetsTheVolume_AndItIsSaved()
        {
            using var run = Home.Open();
            AskTheMedium(run, "Select1");
            Assert.True(GameRun.Named("AudioVolumeDisplay").activeSelf);
            // Two ups, one down and one more up make a net of two ups, which must show 62 and,
            // after Select0, be saved as the audio volume.
            run.Feed("Up", "", "Up", "", "Down", "", "Up");
            Assert.Equal("62", GameRun.Find<Text>("AudioVolumeText").text);
            run.Feed("Select0");
            run.Wait(3f);
            Reopen(h => Assert.Equal(62, h.GetAudioVolume()));
        }
    }
}
