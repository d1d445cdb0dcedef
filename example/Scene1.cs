// Scene 1, the home base: the objects its scene file would hold, in the order their Awakes need.
// The base is a corridor running north (+z) from the start at (0, 0) to the hangar; the staff stand in its side
// niches (east x = 1, west x = -1), the dormitory girl at the end of a west branch (-4, 6), and the way south
// bends east at a corner (0, -3) to a dead end (4, -3); doors stand between two cells. A way south from (1, -3) leads
// to a room around (62, -24), where the girl also appears, and a way north from (-3, 6) to a ring around the shrine.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Host;

namespace Example
{
    public static class Scene1
    {
        /// <summary>
        /// Scene 1 has only two cursor indices, normal 0 and on 1. Unlike the hall, it has no off
        /// cursor.
        /// </summary>
        public const int CursorNormal = 0, CursorOn = 1;
        /// <summary>
        /// Vector2Int.y holds the world z of a cell, as Cell shows: Operator (1, 4) becomes the
        /// position (1, 0, 4).
        /// </summary>
        public static readonly Vector2Int Terminal = new Vector2Int(-1, 0), Clerk = new Vector2Int(1, 0);
        public static readonly Vector2Int Warehouse = new Vector2Int(1, 2), Medium = new Vector2Int(-1, 2);
        public static readonly Vector2Int Operator = new Vector2Int(1, 4), Elder = new Vector2Int(-1, 4);
        public static readonly Vector2Int Helper = new Vector2Int(1, 6), Girl = new Vector2Int(-4, 6);
        public static readonly Vector2Int Corner = new Vector2Int(0, -3), Deadend = new Vector2Int(4, -3);
        public static readonly Vector2Int GirlsOtherPlace = new Vector2Int(62, -24), Shrine = new Vector2Int(0, 14);

        /// <summary>
        /// The parent of nearly everything in the world. Build sets it before it calls Character or
        /// any other helper that uses it, and those helpers would get null here if they ran first.
        /// </summary>
        static Transform theWorld;

        public static void Build()
        {
            // cameras
            GameObject mainCamera = Make("MainCamera", null, new Vector3(0f, 10f, 0f), typeof(Camera), typeof(ScreenManagerCamera));
            mainCamera.tag = "MainCamera";
            // Tilting 90° about x turns the camera at height 10 straight down onto the x-z floor,
            // with north (+z) at the top.
            mainCamera.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
            SF(Make("LetterboxCamera", null, typeof(Camera)).AddComponent<ScreenManager>(), "itsStandardSize", new Vector2Int(1280, 720));
            // The mini-game camera starts inactive, 1000 units east of the base. The mini-game
            // panel is placed at the same x, so this camera frames it alone.
            GameObject miniGameCamera = Inactive(Make("MiniGameCamera", null, new Vector3(1000f, 0f, -10f), typeof(Camera)));
            miniGameCamera.GetComponent<Camera>().orthographicSize = 360f;

            // providers and the fader
            SF(Make("SpriteProvider", null).AddComponent<GameSpriteProvider1>(), "itsBaseTexture", Blank(1024, 1024));
            GameObject audio = Make("AudioPlayer", null, typeof(AudioSource));
            audio.GetComponent<AudioSource>().playOnAwake = false;
            Clips(audio.AddComponent<AudioClipPlayer1>());
            Ui("GlobalFader", null, 0f, 0f, typeof(Image), typeof(FaderSpriteSetup), typeof(GlobalFader)).GetComponent<Image>().color = Color.black;

            // The GameWorld root is also passed as the world array to the status holder and to the
            // home base controller.
            theWorld = Make("GameWorld", null).transform;

            // the player and the dummy that turns in the hangar
            DummyPlayerMotor dummy = Character("PlayerDummy", null, 0, 8, 1).AddComponent<DummyPlayerMotor>();
            dummy.transform.position = new Vector3(0f, -100f, 8f);
            // The player starts at the corridor's start cell (0, 0) and faces north when standing
            // by.
            GameObject player = Character("Player", null, 0, 0, 1);
            player.AddComponent<PlayerDistanceOrigin1>();
            GamePlayerMotor1 playerMotor = player.AddComponent<GamePlayerMotor1>();
            SF(playerMotor, "itsStandbyDirection", Compass.NORTH);
            SF(playerMotor, "itsDummy", dummy);
            SF(mainCamera.AddComponent<PlayerFollowerMotor1>(), "itsTarget", player.transform);
            Transform playerT = player.transform;

            // what the map's setup needs first
            SF(Make("DoorSetup", null).AddComponent<AutoDoorSetup>(), "itsPlayer", playerT);
            // The placard UI is made inactive. The PlacardSetup object holds it, together with the
            // player's transform.
            GameObject placard = Inactive(Ui("Placard", null, 0f, 101.5f, typeof(Image)));
            PlacardSetup placardSetup = Make("PlacardSetup", null).AddComponent<PlacardSetup>();
            SF(placardSetup, "itsBaseTexture", Blank(512, 512));
            SF(placardSetup, "itsPlacard", placard);
            SF(placardSetup, "itsPlayer", playerT);
            FieldMapStarter starter = Make("FieldMapStarter", null).AddComponent<FieldMapStarter>();
            // The three prefabs are built by the helpers near the end of the file. The seeds that
            // Map places are what the starter turns into tiles.
            SF(starter, "itsFloorPrefab", FloorPrefab());
            SF(starter, "itsWallPrefab", WallPrefab());
            SF(starter, "itsCornerPrefab", CornerPrefab());

            // the log
            GameObject log = Make("GameLog", theWorld);
            Transform logText = Ui("LogText", Ui("LogFrame", log.transform, 0f, -250f, typeof(Image)).transform, 0f, 0f).transform;
            // Seven log lines, 18 units apart, going down from the top of the log text. The log
            // watch reads this same array.
            Text[] logLines = Array(7, i => Ui("LogLine" + i, logText, 0f, -18f * i, typeof(Text)).GetComponent<Text>());
            GameLogManager gameLog = log.AddComponent<GameLogManager>();

            // the home base object (its components come last, below)
            GameObject home = Make("HomeBase", null);
            MailManager mail = home.AddComponent<MailManager>();
            GameStatusHolder holder = home.AddComponent<GameStatusHolder>();
            SF(holder, "itsGameWorld", new[] { theWorld.gameObject });
            UserData(home);
            home.AddComponent<PlayerEntryManagerS>();
            SortieManagerM sortie = home.AddComponent<SortieManagerM>();
            ArmamentManagerM armaments = home.AddComponent<ArmamentManagerM>();
            SF(armaments, "itsArmamentStorePrefab", Armaments.StorePrefab());
            EnemyCatalogManager catalog = home.AddComponent<EnemyCatalogManager>();
            // The armament manager gets the mail and catalog managers only after both have been
            // added to the home object.
            SF(armaments, "itsMailManager", mail);
            SF(armaments, "itsEnemyCatalogManager", catalog);
            SF(home.AddComponent<StrategyGuide>(), "itsMailManager", mail);

            // the staff (WeaklingHelper answers before the console asks it, so the daemon comes first)
            GameObject helper = Npc<HelperDaemonDialog>("HelperDaemon", Helper, 6, Compass.WEST);
            helper.AddComponent<BillboardCharacterJumper>();
            Prompt("HelperPrompt", helper.transform);
            WeaklingHelper weakling = helper.AddComponent<WeaklingHelper>();
            SF(weakling, "itsArmamentManager", armaments);
            SF(weakling, "itsSortieManager", sortie);
            HelperDaemonController daemon = helper.AddComponent<HelperDaemonController>();
            SF(daemon, "itsInEffect", Effect("HelperInEffect"));
            SF(daemon, "itsOutEffect", Effect("HelperOutEffect"));

            // The clerk uses its own dresser type, so Character builds two blank sheets for it
            // instead of one.
            GameObject clerk = Npc<EntranceClerkDialog>("EntranceClerk", Clerk, 0, Compass.WEST, typeof(EntranceClerkDresser), 2);
            clerk.AddComponent<BillboardCharacterJumper>();
            SF(clerk.GetComponent<EntranceClerkDialog>(), "itsWordData", Data("EntranceClerk.txt"));
            Npc<WarehouseManDialog>("WarehouseMan", Warehouse, 1, Compass.WEST);
            // The sign stands at (2, 0, 2), the cell east of the warehouse man's niche at (1, 2).
            SF(Make("WarehouseSign", theWorld, new Vector3(2f, 0f, 2f), typeof(SpriteRenderer)).AddComponent<WarehouseSetup>(), "itsAlphaTexture", Blank(96, 96));
            GameObject operatorNpc = Npc<HangerOperatorDialog>("HangerOperator", Operator, 2, Compass.WEST);
            SF(operatorNpc.GetComponent<HangerOperatorDialog>(), "itsSortieManager", sortie);
            SF(operatorNpc.GetComponent<HangerOperatorDialog>(), "itsArmamentManager", armaments);
            GameObject medium = Npc<HangerMediumDialog>("HangerMedium", Medium, 3, Compass.EAST);
            BillboardCharacterJumper mediumJumper = medium.AddComponent<BillboardCharacterJumper>();
            Prompt("MediumPrompt", medium.transform);
            medium.AddComponent<HangerMediumController>();
            medium.AddComponent<UiObjectPointer>();
            GameObject volumeDisplay = Inactive(Ui("AudioVolumeDisplay", null, 0f, 0f));
            Ui("AudioVolumeText", volumeDisplay.transform, 0f, -40f, typeof(Text));
            Ui("AudioVolumePi", Ui("AudioVolumeMask", volumeDisplay.transform, 0f, 0f, typeof(Image)).transform, 0f, 0f, typeof(Image));
            // The audio setting object is a child of the medium. Its AudioVolumeSetting is given
            // the medium's jumper, the volume display and the medium's object pointer.
            GameObject audioSetting = Make("AudioSetting", medium.transform, typeof(AudioSource));
            Quiet(audioSetting.GetComponent<AudioSource>(), "Kagura", 0.6f);
            audioSetting.AddComponent<AudioVolumeManager>();
            audioSetting.AddComponent<LoopAudio>();
            AudioVolumeSetting volumeSetting = audioSetting.AddComponent<AudioVolumeSetting>();
            SF(volumeSetting, "itsJumper", mediumJumper);
            SF(volumeSetting, "itsVolumeDisplay", volumeDisplay);
            SF(volumeSetting, "itsObjectPointer", medium.GetComponent<UiObjectPointer>());

            GameObject elder = Npc<DormitoryElderDialog>("DormitoryElder", Elder, 4, Compass.EAST);
            SF(elder.GetComponent<DormitoryElderDialog>(), "itsPlayer", playerT);
            SF(elder.GetComponent<DormitoryElderDialog>(), "itsSortieManager", sortie);
            KnowledgeBaseManager knowledge = elder.AddComponent<KnowledgeBaseManager>();
            // Each bound equals the number of files in its base: four A files, two B files.
            SF(knowledge, "itsKnowledgeBaseA", Array(4, i => Data("Knowledge/A" + i + ".txt")));
            SF(knowledge, "itsKnowledgeBoundA", 4);
            SF(knowledge, "itsKnowledgeBaseB", Array(2, i => Data("Knowledge/B" + i + ".txt")));
            SF(knowledge, "itsKnowledgeBoundB", 2);
            elder.AddComponent<DormitoryElderNavigator>();
            SF(elder.AddComponent<DormitoryElderController>(), "itsDoor", EldersDoor());

            // The mini game is built before the girl so that her dialog can be given its manager.
            MiniGameManager miniGame = MiniGame(miniGameCamera);
            // Eight sheets means Character makes eight blank 128×64 textures for the girl's
            // dresser.
            GameObject girl = Npc<DormitoryGirlDialog>("DormitoryGirl", Girl, 5, Compass.EAST, typeof(DormitoryGirlDresser), 8);
            SF(girl.GetComponent<DormitoryGirlDialog>(), "itsWordData", Data("DormitoryGirl.txt"));
            SF(girl.GetComponent<DormitoryGirlDialog>(), "itsMiniGame", miniGame);
            SF(girl.AddComponent<DormitoryGirlSensor>(), "itsPlayer", playerT);
            girl.AddComponent<DormitoryGirlNavigator>();
            girl.AddComponent<DormitoryGirlController>();

            // the console
            GameObject console = Ui("Console1", theWorld, 440f, 0f);
            Ui("ConsoleU", console.transform, 0f, 150f, typeof(Image));
            Ui("ConsoleD", console.transform, 0f, -150f, typeof(Image));
            Text playerName = Ui("PlayerName", console.transform, 0f, 300f, typeof(Text)).GetComponent<Text>();
            foreach (string image in new[] { "CommendationImage", "WeaklingImage", "CommendationLabelImage" }) Inactive(Ui(image, console.transform, 0f, 250f, typeof(Image)));
            GameObject consoleMenu = Ui("ConsoleMenu", console.transform, 0f, 0f);
            // Ten menu lines, 18 units apart, going down from y 81: i = 0 is at 81 and i = 9 at
            // -81. The pointer starts at 81, beside the first line.
            TextMeshProUGUI[] menuTexts = Array(10, i => Ui("MenuN" + i, consoleMenu.transform, 20f, 81f - 18f * i, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
            Ui("MenuPointer", consoleMenu.transform, 0f, 81f, typeof(Image));
            ConsoleMenu menu = consoleMenu.AddComponent<ConsoleMenu>();
            Ui("HelpImageL", Inactive(Ui("HelpCanvasL", console.transform, -500f, 0f)).transform, 0f, 0f, typeof(Image));
            Ui("HelpImageR", Inactive(Ui("HelpCanvasR", console.transform, 0f, 0f)).transform, 0f, 0f, typeof(Image));
            GameObject consoleMask = Ui("ConsoleMask", console.transform, 0f, 0f, typeof(Image));
            SF(console.AddComponent<ConsoleMotor>(), "itsMask", consoleMask);
            CommendationDisplay commendation = console.AddComponent<CommendationDisplay>();
            SF(commendation, "itsArmamentManager", armaments);
            SF(commendation, "itsWeaklingHelper", weakling);
            // The commendation display takes two criteria, 100 and 20, alongside the armament
            // manager and the helper.
            SF(commendation, "itsCriterionW", 100);
            SF(commendation, "itsCriterionL", 20);
            SF(console.AddComponent<ConsoleHelpOverlay>(), "itsHelpTexture", Blank(800, 600));
            ConsoleManager1 consoleManager = console.AddComponent<ConsoleManager1>();
            SF(consoleManager, "itsMaskImage", consoleMask.GetComponent<Image>());

            // the mail box beside the terminal, the terminal, the walking speed, the meddler's guide
            GameObject mailBox = Make("MailBox", theWorld, new Vector3(-1.4f, 0.8f, 0.5f));
            Make("MailUnread", mailBox.transform, typeof(TextMeshPro));
            SF(mail, "itsMailPrompt", Make("MailPrompt", mailBox.transform, typeof(SpriteRenderer)).AddComponent<MailPromptAction>());
            // TerminalParts returns the three subsystems and also hands out the terminal canvas
            // and camera, which the terminal manager and the button wiring below need.
            TerminalSubsystem[] subsystems = TerminalParts(holder, armaments, out GameObject terminalCanvas, out TerminalCameraAction terminalCamera);
            // The terminal stands in the west niche at (-1, 0, 0), with the usual 0.45 collider
            // radius.
            GameObject terminal = Make("Terminal", theWorld, Cell(Terminal), typeof(Collider), typeof(UiObjectPointer));
            terminal.GetComponent<Collider>().radius = 0.45f;
            Make("TerminalWall", terminal.transform, typeof(SpriteRenderer));
            NpcTerminalManager terminalManager = terminal.AddComponent<NpcTerminalManager>();
            SF(terminalManager, "itsCanvas", terminalCanvas.transform);
            SF(terminalManager, "itsCamera", terminalCamera);
            SF(terminalManager, "itsGameLog", gameLog);
            SF(terminalManager, "itsSubsystem", subsystems);
            // The terminal camera's object pointer is the one on the terminal object itself.
            SF(terminalCamera, "itsObjectPointer", terminal.GetComponent<UiObjectPointer>());
            GameObject moveSpeed = Make("MoveSpeed", theWorld);
            Transform moveFrame = Ui("MoveSpeedFrame", moveSpeed.transform, 0f, 0f, typeof(Image)).transform;
            Ui("MoveSpeedMark", moveFrame, 0f, 0f, typeof(Image));
            Ui("MoveSpeedPointer", moveFrame, 0f, 0f, typeof(Image));
            SF(moveSpeed.AddComponent<MoveSpeedSetting>(), "itsHoldTime", 2f);
            SF(Ui("MeddlerGuide", theWorld, 0f, 200f, typeof(Image)).AddComponent<MeddlerGuideController>(), "itsAlphaTexture", Blank(512, 128));

            // the hangar, the shrine, the map
            ChamberController chamber = Chamber(playerT);
            // The shrine sits at cell (0, 14), the centre of the ring that Map lays out three
            // cells out.
            GameObject shrine = Make("LuckyShrine", theWorld, Cell(Shrine), typeof(Collider), typeof(AudioSource), typeof(LoopAudio), typeof(PlayerDistanceTest1));
            Quiet(shrine.GetComponent<AudioSource>(), "Monument", 2f);
            Make("MonumentBody", shrine.transform, typeof(MeshRenderer));
            Make("MonumentShadow", shrine.transform, typeof(SpriteRenderer));
            GameObject light = Make("MonumentLight", shrine.transform, typeof(Light));
            SF(shrine.AddComponent<MonumentMotor>(), "itsLight", light);
            LuckyShrine lucky = shrine.AddComponent<LuckyShrine>();
            SF(lucky, "itsPlayer", playerT);
            SF(lucky, "itsDormitoryGirl", girl.GetComponent<DormitoryGirlDialog>());
            // Map comes after the log because the dead end needs the GameLogManager.
            Map(gameLog);

            // the home base's own components, in the project's script execution order
            SF(sortie, "itsConsoleMenu", menu);
            SF(sortie, "itsMailManager", mail);
            // The home base's mouse handling is given the mini-game camera, not the main camera.
            Mouse(home, 2, miniGameCamera.GetComponent<Camera>());
            HomeBaseController controller = home.AddComponent<HomeBaseController>();
            SF(controller, "itsConsole", consoleManager);
            SF(controller, "itsPlayer", playerMotor);
            SF(controller, "itsChamber", chamber);
            SF(controller, "itsMail", mail);
            SF(controller, "itsGameWorld", new[] { theWorld.gameObject });
            // The medium's dialog can only be given the controller once the controller exists, so
            // this happens here and not beside the rest of the medium's setup.
            SF(medium.GetComponent<HangerMediumDialog>(), "itsHomeBaseController", controller);
            // Scene id 1 matches the scene that the engine loads for the home base.
            SF(home.AddComponent<SceneMasterController>(), "itsSceneId", 1);

            // what the scene wires to the terminal's buttons
            OnClick(Button(terminalCanvas, "MailButton"), () => terminalManager.SelectSubsystem(0));
            OnClick(Button(terminalCanvas, "EquipButton"), () => terminalManager.SelectSubsystem(1));
            OnClick(Button(terminalCanvas, "EnemyButton"), () => terminalManager.SelectSubsystem(2));
            OnClick(Button(terminalCanvas, "CloseButton"), terminalManager.CommandClose);

            // what the screen shows
            WatchLog("log", logLines);
            // A height below -1 counts as "in the hangar". Otherwise x and z are rounded to a
            // cell, so (0.6, 0, 3.4) shows "(1, 3)".
            Watch("player", () => playerT.position.y < -1f ? "in the hangar" : "(" + Mathf.RoundToInt(playerT.position.x) + ", " + Mathf.RoundToInt(playerT.position.z) + ")");
            // An empty player name hides the console line.
            Watch("console", () => playerName.text == "" ? null : playerName.text);
            Watch("area", () => MenuLine(menu, menuTexts));
            foreach (TerminalSubsystem s in subsystems) WatchTerminal(s);
        }

        static void WatchTerminal(TerminalSubsystem subsystem)
        {
            Text[] lines = (Text[])Field(subsystem, "itsLineText");
            Text detail = (Text)Field(subsystem, "itsDetailText");
            // Each line is trimmed and the lines are joined with " | ". The final trim strips
            // separators left by empty lines at the ends: "Inbox", "", "" joins to "Inbox |  | "
            // and shows "Inbox". Empty lines in between remain.
            Watch(subsystem.name, () => subsystem.gameObject.activeInHierarchy ? string.Join(" | ", System.Array.ConvertAll(lines, l => l.text.Trim())).Trim(' ', '|') : null);
            // The detail text shows only while its subsystem is active and the text is not empty.
            Watch(subsystem.name + " says", () => subsystem.gameObject.activeInHierarchy && detail.text != "" ? detail.text : null);
        }

        /// <summary>
        /// Maps a grid cell onto the floor plane, putting cell.y on world z with height 0.
        /// </summary>
        public static Vector3 Cell(Vector2Int cell) => new Vector3(cell.x, 0f, cell.y);

        static Button Button(GameObject canvas, string name)
        {
            // The search includes inactive children, and the first button with a matching name
            // wins. If no name matches, the result is null.
            foreach (Button b in canvas.GetComponentsInChildren<Button>(true)) if (b.name == name) return b;
            return null;
        }

        /// <summary>A billboard character: a sphere collider, a dresser with its sheets, a face, a step sound.</summary>
        static GameObject Character(string name, Type dresser, int x, int z, int sheets)
        {
            // Characters stand on the floor plane at (x, 0, z) under the world root, with a 0.45
            // collider radius.
            GameObject g = Make(name, theWorld, new Vector3(x, 0f, z), typeof(Collider), typeof(AudioSource));
            g.GetComponent<Collider>().radius = 0.45f;
            Quiet(g.GetComponent<AudioSource>(), "Step", 0.1f);
            // The face sprite sits half a unit above the character's position.
            Make("CharacterFace", g.transform, new Vector3(0f, 0.5f, 0f), typeof(SpriteRenderer));
            // When no dresser type is given, the plain BillboardCharacterDresser is used. Any type
            // given must derive from it, or the cast fails.
            var d = (BillboardCharacterDresser)g.AddComponent(dresser ?? typeof(BillboardCharacterDresser));
            // There is always at least one sheet: sheets 0 still gives one 128×64 texture.
            SF(d, "itsBaseTexture", Array(Math.Max(1, sheets), i => Blank(128, 64)));
            return g;
        }

        static GameObject Npc<TDialog>(string name, Vector2Int cell, int dialogId, int facing, Type dresser = null, int sheets = 1) where TDialog : NpcDialogManager
        {
            GameObject g = Character(name, dresser, cell.x, cell.y, sheets);
            // The motor gets the standby facing and the dialog gets its id. The dialog type has to
            // be an NpcDialogManager.
            SF(g.AddComponent<NpcMotor>(), "itsStandbyDirection", facing);
            SF(g.AddComponent<TDialog>(), "itsDialogId", dialogId);
            return g;
        }

        /// <summary>
        /// The prompt sprite floats 1.2 units above its parent.
        /// </summary>
        static void Prompt(string name, Transform parent) =>
            Make(name, parent, new Vector3(0f, 1.2f, 0f), typeof(SpriteRenderer), typeof(MediumPromptAction));

        /// <summary>A short effect that cleans itself up.</summary>
        public static GameObject Effect(string name)
        {
            GameObject e = Prefab(name, typeof(AudioSource), typeof(ParticleSystem));
            // The silent clip, the particle duration and the particle lifetime all last 0.3
            // seconds, so sound and particles end together.
            e.GetComponent<AudioSource>().clip = Silence(name, 0.3f);
            var main = e.GetComponent<ParticleSystem>().main;
            main.duration = 0.3f;
            main.startLifetimeMultiplier = 0.3f;
            e.AddComponent<EffectCleaner>();
            return e;
        }

        static EldersDoorAction EldersDoor()
        {
            // The elder's door stands at (-7, 0, 7). Its locked sprite is visible, and the open
            // state, with the room floor and the sliding leaves, starts inactive.
            GameObject door = Make("EldersDoor", theWorld, new Vector3(-7f, 0f, 7f));
            Make("LockedDoor", door.transform, typeof(SpriteRenderer));
            Transform open = Inactive(Make("OpenDoor", door.transform)).transform;
            Make("RoomFloor", open, typeof(SpriteRenderer));
            DoorMask(open);
            return door.AddComponent<EldersDoorAction>();
        }

        static MiniGameManager MiniGame(GameObject camera)
        {
            GameObject root = Make("MiniGame", theWorld);
            Transform panel = Ui("MiniGamePanel", root.transform, 0f, 0f, typeof(Image)).transform;
            // The panel is moved to x 1000, where the mini-game camera points, so the game is
            // drawn away from the base.
            panel.position = new Vector3(1000f, 0f, 0f);
            foreach (string face in new[] { "PlayerFace1", "PlayerFace2", "PlayerWin1", "PlayerWin2" }) Ui(face, panel, 0f, 200f, typeof(Image));
            var rules = new MiniGameRule[3];
            GameObject rule1 = Inactive(Ui("MiniGameRule1", panel, 0f, 0f));
            Transform back = Ui("GameBack", rule1.transform, 0f, 0f, typeof(Image)).transform;
            // Only rule 1 gets a board and a stone, at (-96, -96) with a 28-unit click radius and
            // target type 0. Rules 2 and 3 are bare inactive objects.
            GameObject stone = Ui("GameStone00", back, -96f, -96f, typeof(Image), typeof(MouseClickReceiver), typeof(Collider2D), typeof(MiniGame1Stone));
            stone.GetComponent<Collider2D>().radius = 28f;
            SF(stone.GetComponent<MouseClickReceiver>(), "itsTargetType", 0);
            rules[0] = rule1.AddComponent<MiniGameRule1>();
            rules[1] = Inactive(Ui("MiniGameRule2", panel, 0f, 0f)).AddComponent<MiniGameRule2>();
            rules[2] = Inactive(Ui("MiniGameRule3", panel, 0f, 0f)).AddComponent<MiniGameRule3>();
            MiniGameManager manager = root.AddComponent<MiniGameManager>();
            // Rule i + 1 is kept at index i of the array handed to the manager.
            SF(manager, "itsGameRule", rules);
            SF(manager, "itsSpriteTexture", Blank(1024, 512));
            SF(manager, "itsCameraObject", camera);
            return manager;
        }

        static TerminalSubsystem[] TerminalParts(GameStatusHolder holder, ArmamentManagerM armaments, out GameObject canvas, out TerminalCameraAction camera)
        {
            GameObject cameraObject = Make("TerminalCamera", null, new Vector3(-1f, 0.6f, -1f), typeof(Camera), typeof(ScreenManagerCamera));
            // The viewport rect covers the middle 80% of the screen, from 0.1 to 0.9 on both axes.
            // The camera starts disabled.
            cameraObject.GetComponent<Camera>().rect = new Rect(0.1f, 0.1f, 0.8f, 0.8f);
            cameraObject.GetComponent<Camera>().enabled = false;
            camera = cameraObject.AddComponent<TerminalCameraAction>();
            SF(camera, "itsZoomSpeed", 2f);

            canvas = Make("TerminalCanvas", theWorld);
            canvas.AddComponent<TerminalSpritesSetup>();
            Transform panel = Ui("TerminalPanel", canvas.transform, 0f, 0f, typeof(Image)).transform;
            Ui("TerminalTitle", panel, 0f, 250f, typeof(Image));
            Transform mainMenu = Ui("MainMenu", panel, 0f, 0f).transform;
            string[] buttons = { "MailButton", "EquipButton", "EnemyButton" };
            // The three menu buttons are placed at y 100, 0 and -100 in the order mail, equip,
            // enemy.
            for (int i = 0; i < 3; i++) TerminalButton(buttons[i], mainMenu, 0f, 100f - 100f * i);
            TerminalButton("CloseButton", panel, 300f, -250f);
            var subsystems = new TerminalSubsystem[3];
            subsystems[0] = Subsystem<TerminalMailSubsystem>("MailPanel", panel, holder);
            subsystems[1] = Subsystem<TerminalEquipSubsystem>("EquipPanel", panel, holder);
            // Only the equip subsystem also gets the armament manager.
            SF(subsystems[1], "itsArmamentManager", armaments);
            subsystems[2] = Subsystem<TerminalEnemySubsystem>("EnemyPanel", panel, holder);
            return subsystems;
        }

        static void TerminalButton(string name, Transform parent, float x, float y)
        {
            GameObject g = Ui(name, parent, x, y, typeof(Image), typeof(Button), typeof(UiButtonSwitcher));
            // Every terminal button starts non-interactable, the close button included.
            g.GetComponent<Button>().interactable = false;
        }

        static T Subsystem<T>(string name, Transform panel, GameStatusHolder holder) where T : TerminalSubsystem
        {
            // Each subsystem panel is created inactive, so its watches stay hidden until it is
            // turned on.
            GameObject g = Inactive(Ui(name, panel, 0f, 0f, typeof(Image)));
            // Eight lines, 30 units apart, going down from y 150 to -60. The detail text sits
            // lower, at -150.
            Text[] lines = Array(8, i => Ui("Line" + i, g.transform, 0f, 150f - 30f * i, typeof(Text)).GetComponent<Text>());
            Text detail = Ui("Detail", g.transform, 0f, -150f, typeof(Text)).GetComponent<Text>();
            T subsystem = g.AddComponent<T>();
            SF(subsystem, "itsStatusHolder", holder);
            SF(subsystem, "itsLineText", lines);
            SF(subsystem, "itsDetailText", detail);
            return subsystem;
        }

        static ChamberController Chamber(Transform player)
        {
            // The chamber is placed at (0, 0, 9), two cells north of the corridor's last floor
            // cell at (0, 7). Its noise is set to loop.
            GameObject chamber = Make("Chamber", theWorld, new Vector3(0f, 0f, 9f), typeof(AudioSource));
            Quiet(chamber.GetComponent<AudioSource>(), "ChamberNoise", 1f).loop = true;
            SF(chamber.AddComponent<ChamberNoiseFader>(), "itsPlayer", player);
            GameObject a26 = Make("ChamberA26r", chamber.transform, typeof(AudioSource));
            Quiet(a26.GetComponent<AudioSource>(), "Launch", 1f);
            Make("A26rBody", a26.transform, typeof(MeshRenderer));
            Make("A26rEngine2", a26.transform, typeof(MeshRenderer));
            ChamberA26rAction action = a26.AddComponent<ChamberA26rAction>();
            // The lamps sit one unit left and right of the chamber and one unit up. They are
            // handed to the A26r action, not to the chamber controller.
            SF(action, "itsLampL", Make("LampL", chamber.transform, new Vector3(-1f, 1f, 0f)).AddComponent<ChamberLampAction>());
            SF(action, "itsLampR", Make("LampR", chamber.transform, new Vector3(1f, 1f, 0f)).AddComponent<ChamberLampAction>());
            Make("ChamberDome", Make("FrontItem", chamber.transform).transform, new Vector3(0f, 2f, 0f)).AddComponent<ChamberDomeMotor>();
            Make("HiddenItem", chamber.transform);
            // The trigger is offset two units south of the chamber, toward the corridor, and is
            // given the player's transform.
            SF(Make("ChamberTrigger", chamber.transform, new Vector3(0f, 0f, -2f)).AddComponent<ChamberTrigger>(), "itsPlayer", player);
            return chamber.AddComponent<ChamberController>();
        }

        static GameObject FloorPrefab()
        {
            GameObject p = Prefab("FieldFloor");
            Make("Floor", p.transform, typeof(SpriteRenderer));
            p.AddComponent<FieldFloorSetup>();
            return p;
        }

        static GameObject WallPrefab()
        {
            GameObject p = Prefab("FieldWall", typeof(Collider));
            p.GetComponent<Collider>().radius = 0.45f;
            // The wall prefab has one sprite for each face: back, front, and an inner and outer
            // sprite on each side.
            foreach (string part in new[] { "Back", "RightIn", "RightOut", "Front", "LeftIn", "LeftOut" }) Make(part, p.transform, typeof(SpriteRenderer));
            p.AddComponent<FieldWallSetup>();
            return p;
        }

        static GameObject CornerPrefab()
        {
            GameObject p = Prefab("FieldCorner", typeof(Collider));
            p.GetComponent<Collider>().radius = 0.45f;
            Make("Corner", p.transform, typeof(SpriteRenderer));
            Make("Floor", p.transform, typeof(SpriteRenderer));
            p.AddComponent<FieldCornerAction>();
            p.AddComponent<FieldCornerSetup>();
            return p;
        }

        /// <summary>The seeds of the map tiles (they become tiles near the player), the doors, the placard, the dead end.</summary>
        static void Map(GameLogManager gameLog)
        {
            Transform map = Make("FieldMap", theWorld).transform;
            // The set absorbs overlaps. The ring's corner cells, such as shrine + (-3, -3), are
            // added twice but kept once, which leaves 24 ring cells.
            var walkable = new HashSet<Vector2Int>();
            // The corridor runs from (0, -2) to (0, 7). (0, -3) is the Corner cell, which gets a
            // corner seed instead of a floor seed.
            for (int z = -2; z <= 7; z++) walkable.Add(new Vector2Int(0, z));
            for (int x = 1; x <= 3; x++) walkable.Add(new Vector2Int(x, -3));
            // The west branch covers (-3, 6) to (-1, 6) and ends beside the girl at (-4, 6).
            for (int x = -3; x <= -1; x++) walkable.Add(new Vector2Int(x, 6));
            // the way to the girl's other place: south from (1, -3), east along z = -19, south into a room around it
            for (int z = -19; z <= -4; z++) walkable.Add(new Vector2Int(1, z));
            for (int x = 2; x <= GirlsOtherPlace.x; x++) walkable.Add(new Vector2Int(x, -19));
            for (int z = -22; z <= -20; z++) walkable.Add(new Vector2Int(GirlsOtherPlace.x, z));
            // A 3×3 room from (61, -25) to (63, -23). The path along x 62 ends at z -20, with the
            // room's north edge at -23.
            for (int x = -1; x <= 1; x++) for (int z = -1; z <= 1; z++) walkable.Add(GirlsOtherPlace + new Vector2Int(x, z));
            // a ring around the lucky shrine, three cells out, joined to the west branch at (-3, 6)
            for (int z = 7; z <= 10; z++) walkable.Add(new Vector2Int(-3, z));
            for (int i = -3; i <= 3; i++)
            {
                foreach (Vector2Int cell in new[] { new Vector2Int(i, -3), new Vector2Int(i, 3), new Vector2Int(-3, i), new Vector2Int(3, i) }) walkable.Add(Shrine + cell);
            }
            // Cells where no wall may go: the staff niches, the corner and the dead end.
            var taken = new HashSet<Vector2Int> { Terminal, Clerk, Warehouse, Medium, Operator, Elder, Helper, Girl, Corner, Deadend };
            foreach (Vector2Int cell in walkable) Seed<FieldFloorSeed>(map, cell, "itsArea", 0);
            // The staff cells are listed as well so that walls also close in the niches, which are
            // not in the walkable set.
            var niches = new List<Vector2Int>(walkable) { Terminal, Clerk, Warehouse, Medium, Operator, Elder, Helper, Girl };
            foreach (Vector2Int cell in niches)
            {
                foreach (Vector2Int step in new[] { new Vector2Int(0, 1), new Vector2Int(1, 0), new Vector2Int(0, -1), new Vector2Int(-1, 0) })
                {
                    Vector2Int wall = cell + step;
                    // Marking each new wall cell as taken stops a second wall on a shared
                    // neighbour. (0, 1) walls in (1, 1), and the Clerk at (1, 0) then skips its
                    // north side.
                    if (walkable.Contains(wall) || taken.Contains(wall)) continue;
                    taken.Add(wall);
                    FieldWallSeed seed = Seed<FieldWallSeed>(map, wall, "itsBack", 0);
                    SF(seed, "itsLeft", 0);
                    SF(seed, "itsRight", 0);
                    SF(seed, "itsFront", 0);
                }
            }
            Seed<FieldCornerSeed>(map, Corner, "itsArea", 0);
            Seed<FieldFloorSeed>(map, new Vector2Int(0, 30), "itsArea", 1);
            // AutoDoor sits at z -1.5, between the floor cells (0, -1) and (0, -2). SideDoor sits
            // at x 2.5, between (2, -3) and (3, -3). The two doors use areas 0 and 1.
            SF(Door("AutoDoor", new Vector3(0f, 0f, -1.5f)).AddComponent<AutoDoorMotor>(), "itsArea", 0);
            SF(Door("SideDoor", new Vector3(2.5f, 0f, -3f)).AddComponent<SideDoorMotor>(), "itsArea", 1);
            // The placard stands on corridor cell (0, 1) with placard index 1.
            SF(Make("Placard", theWorld, Cell(new Vector2Int(0, 1))).AddComponent<PlacardAction>(), "itsPlacardIndex", 1);
            // The dead end at (4, -3) is not walkable. It gets its own collider and is given the
            // log.
            GameObject deadend = Make("Deadend", theWorld, Cell(Deadend), typeof(Collider));
            deadend.GetComponent<Collider>().radius = 0.45f;
            Make("DeadendSign", deadend.transform, typeof(SpriteRenderer));
            SF(deadend.AddComponent<FieldDeadendAction>(), "itsGameLog", gameLog);
        }

        static T Seed<T>(Transform map, Vector2Int cell, string field, object value) where T : FieldMapSeed
        {
            // Names are built from the seed type and the cell, so cell (0, -2) gives
            // "FieldFloorSeed_0_-2". Each seed also gets a PlayerDistanceTest1.
            GameObject g = Make(typeof(T).Name + "_" + cell.x + "_" + cell.y, map, Cell(cell), typeof(PlayerDistanceTest1));
            return SF(g.AddComponent<T>(), field, value);
        }

        static GameObject Door(string name, Vector3 position)
        {
            GameObject door = Make(name, theWorld, position);
            // A door is a bare object under the world root whose sliding leaves come from
            // DoorMask.
            DoorMask(door.transform);
            return door;
        }

        /// <summary>The two leaves of a door, behind the mask that hides them as they slide.</summary>
        static void DoorMask(Transform parent)
        {
            // The leaves are children of the mask, so the SpriteMask sits between the door and
            // both leaves.
            Transform mask = Make("DoorMask", parent, typeof(SpriteMask)).transform;
            Make("LeftDoor", mask, typeof(SpriteRenderer));
            Make("RightDoor", mask, typeof(SpriteRenderer));
        }
    }
}
