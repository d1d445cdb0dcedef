// Scene 2, the battle field: the objects its scene file would hold, in the order their Awakes need. The ship waits
// above the field (z = 100) at the home point (0, 0) until its warp brings it down.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Host;

namespace Example
{
    /// <summary>
    /// Builds the battle field entirely in code. Each object is created before the components that
    /// are given a reference to it, so several components are added only after their targets exist.
    /// </summary>
    public static class Scene2
    {
        /// <summary>
        /// Layer given both to the ship's root object and to its ShipBody child.
        /// </summary>
        public const int PlayerLayer = 8;

        /// <summary>
        /// Works in stages: cameras and shared providers, the game space, the console UI, the ship,
        /// and the BattleField object whose components receive all of these. It ends by wiring the
        /// wreck buttons and registering the Watch lines that turn the scene's state into text.
        /// </summary>
        public static void Build()
        {
            // The camera stands at z = -50, in front of the field at z = 0 and the backdrop at z =
            // 10. An orthographic size of 30 shows 60 units from bottom to top.
            GameObject mainCamera = Make("MainCamera", null, new Vector3(0f, 0f, -50f), typeof(Camera), typeof(ScreenManagerCamera));
            // The MainCamera tag is what Unity's Camera.main looks up.
            mainCamera.tag = "MainCamera";
            mainCamera.GetComponent<Camera>().orthographicSize = 30f;
            // The letterbox camera's standard size is 1280 x 720, a 16:9 frame.
            SF(Make("LetterboxCamera", null, typeof(Camera)).AddComponent<ScreenManager>(), "itsStandardSize", new Vector2Int(1280, 720));

            SF(Make("SpriteProvider", null).AddComponent<GameSpriteProvider2>(), "itsBaseTexture", Blank(1024, 1024));
            SF(Make("ArmamentSprites", null).AddComponent<ArmamentSpritesProvider>(), "itsAlphaTexture", Blank(256, 256));
            GameObject audio = Make("AudioPlayer", null, typeof(AudioSource));
            // With playOnAwake off, the source stays silent until something plays it.
            audio.GetComponent<AudioSource>().playOnAwake = false;
            Clips(audio.AddComponent<AudioClipPlayer2>());
            Ui("GlobalFader", null, 0f, 0f, typeof(Image), typeof(FaderSpriteSetup), typeof(GlobalFader)).GetComponent<Image>().color = Color.black;

            GameObject space = Make("GameSpace", null);
            // The enemies' hub. EnemyMother receives it as itsEnemyHub, and CountEnemies and
            // Nearest read its direct children.
            Transform enemies = Make("GameEnemies", space.transform).transform;
            // Kept so the ship's HomePointerController can be handed this mark.
            GameObject homeMark = Make("HomeMark", space.transform, typeof(SpriteRenderer), typeof(HomeMarkSetup));
            PortalDefender portalDefender = Make("HomePortal", space.transform).AddComponent<PortalDefender>();
            SF(portalDefender, "itsRadius", 20f);
            SF(portalDefender, "itsForce", 30f);
            GameObject buzz = Make("HomeBuzz", space.transform, typeof(AudioSource), typeof(LoopAudio), typeof(PlayerDistanceTest2), typeof(BuzzSoundController));
            buzz.GetComponent<AudioSource>().clip = Silence("Buzz", 1f);

            // the console, with the log the ship writes to
            GameObject console = Ui("Console2", null, 440f, 0f, typeof(AudioSource));
            Quiet(console.GetComponent<AudioSource>(), "Alarm", 0.3f);
            Ui("ConsoleU", console.transform, 0f, 150f, typeof(Image));
            Ui("ConsoleD", console.transform, 0f, -150f, typeof(Image));
            // Read by the 'area' Watch line below.
            Text areaName = Ui("AreaName", console.transform, 0f, 300f, typeof(Text)).GetComponent<Text>();
            GameObject consoleMenu = Ui("ConsoleMenu", console.transform, 0f, 0f);
            TextMeshProUGUI[] menuTexts = Array(10, i => Ui("MenuN" + i, consoleMenu.transform, 20f, 81f - 18f * i, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
            // A second set of ten texts at exactly the MenuN positions. No variable keeps them, so
            // they are reached later by their MenuH names.
            for (int i = 0; i < 10; i++) Ui("MenuH" + i, consoleMenu.transform, 20f, 81f - 18f * i, typeof(TextMeshProUGUI));
            // The pointer starts level with the first menu line, at y = 81.
            Ui("MenuPointer", consoleMenu.transform, 0f, 81f, typeof(Image));
            SF(consoleMenu.AddComponent<ConsoleMenu>(), "isHighlightAvail", true);
            Ui("NavInfo", console.transform, 0f, 250f, typeof(TextMeshProUGUI));
            Transform status = Ui("PlayerStatus", console.transform, 0f, 200f).transform;
            Ui("LifeStatus", status, -60f, 0f, typeof(Image));
            Transform bars = Ui("BarMask", status, 0f, 0f).transform;
            Ui("LifeBar", bars, 0f, 0f, typeof(Image));
            Ui("RepairBar", bars, 0f, -10f, typeof(Image));
            // Read by the 'life' Watch line below.
            TextMeshProUGUI lifeValue = Ui("LifeValue", status, 60f, 0f, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            Ui("RepairValue", status, 60f, -10f, typeof(TextMeshProUGUI));
            Transform[] logLines = Array(5, i => Ui("BattleLog" + i, console.transform, -400f, 44f - 22f * i, typeof(Text)).transform);
            // One log component is shared: the ship's WreckCollector and ArmamentManagerS and the
            // BattleFieldController are all given it below.
            BattleLogManager battleLog = console.AddComponent<BattleLogManager>();
            SF(battleLog, "itsLogLine", logLines);
            GameObject guard = Inactive(Ui("WreckGuard", console.transform, 0f, -250f, typeof(Image)));
            // Ten wreck slots built by WreckDisplay, at x = -180 to 180 in steps of 40.
            GameObject[] wreckDisplays = Array(10, i => WreckDisplay(console.transform, i));
            WreckConsoleManager wreckConsole = console.AddComponent<WreckConsoleManager>();
            SF(wreckConsole, "itsWreckDisplay", wreckDisplays);
            SF(wreckConsole, "itsGuardPlane", guard);
            // Created at the root rather than under the console. SortieManagerS receives this
            // FieldNameAction later.
            FieldNameAction fieldName = Ui("FieldName", null, 0f, 100f, typeof(Text)).AddComponent<FieldNameAction>();
            // The same mask goes to ConsoleMotor as a GameObject here and to ConsoleManager2 as
            // its Image further down.
            GameObject consoleMask = Ui("ConsoleMask", console.transform, 0f, 0f, typeof(Image));
            SF(console.AddComponent<ConsoleMotor>(), "itsMask", consoleMask);
            Text frameRate = Ui("FrameRate", console.transform, 0f, -300f, typeof(Text)).GetComponent<Text>();
            console.AddComponent<FrameRateMonitor>();
            SF(console.AddComponent<GameMonitorAction>(), "itsFrameRateText", frameRate);

            // the ship
            GameObject wreck = WreckPrefab();
            // Ship also hands back the ship's LifeManager, which PlayerStatusDisplay is given
            // below.
            GameObject ship = Ship(space.transform, wreck, out LifeManager life);
            SF(ship.GetComponent<WreckCollector>(), "itsWreckConsole", wreckConsole);
            SF(ship.GetComponent<WreckCollector>(), "itsBattleLog", battleLog);
            SF(ship.GetComponent<ArmamentManagerS>(), "itsConsoleMenu", consoleMenu.GetComponent<ConsoleMenu>());
            SF(ship.GetComponent<ArmamentManagerS>(), "itsBattleLog", battleLog);
            SF(console.AddComponent<NavInfoDisplay>(), "itsTarget", ship.transform);
            SF(console.AddComponent<PlayerStatusDisplay>(), "itsLifeManager", life);
            // The radar starts inactive. ConsoleManager2 receives it as itsRaderPlane.
            GameObject radar = Inactive(Make("RadarPlane", null));
            SF(Make("RadarGuide", radar.transform, typeof(SpriteRenderer)).AddComponent<RadarGuideMotor>(), "itsPlayer", ship.transform);
            // Parented to the ship, so the home pointer moves with it.
            GameObject pointer = Make("HomePointerBase", ship.transform);
            Make("HomePointer", pointer.transform, typeof(SpriteRenderer));
            SF(pointer.AddComponent<HomePointerController>(), "itsHomeMark", homeMark);
            SF(mainCamera.AddComponent<PlayerFollowerMotor2>(), "itsTarget", ship.transform);
            // The backdrop sits at z = 10, behind the field at z = 0.
            GameObject backdrop = Make("Backdrop", space.transform, new Vector3(0f, 0f, 10f), typeof(SpriteRenderer), typeof(AudioSource), typeof(LoopAudio));
            Quiet(backdrop.GetComponent<AudioSource>(), "Bgm", 4f);
            SF(backdrop.AddComponent<BackdropMotor2>(), "itsPlayer", ship.transform);
            // Added only after the mask and the radar exist, since both are handed to it next.
            ConsoleManager2 consoleManager = console.AddComponent<ConsoleManager2>();
            SF(consoleManager, "itsMaskImage", consoleMask.GetComponent<Image>());
            SF(consoleManager, "itsRaderPlane", radar);

            // the battle field's own object, in the project's script execution order
            GameObject field = Make("BattleField", null);
            GameStatusHolder holder = field.AddComponent<GameStatusHolder>();
            // The holder gets the two roots built above: the game space and the console.
            SF(holder, "itsGameWorld", new[] { space, console });
            UserData(field);
            field.AddComponent<PlayerEntryManagerS>();
            field.AddComponent<AudioVolumeManager>();
            field.AddComponent<BattleSettings>();
            Mouse(field, 2);
            EnemyMother mother = field.AddComponent<EnemyMother>();
            SF(mother, "itsEnemies", Enemies.Table());
            SF(mother, "itsObstacles", Enemies.Obstacles());
            SF(mother, "itsEnemySeed", Prefab("EnemySeed", typeof(PlayerDistanceTest2), typeof(EnemySeedAction)));
            SF(mother, "itsObstacleSeed", Prefab("ObstacleSeed", typeof(PlayerDistanceTest2), typeof(ObstacleSeedAction)));
            SF(mother, "itsWreck", wreck);
            SF(mother, "itsPickupEffect", Scene1.Effect("PickupEffect"));
            SF(mother, "itsRetrieveEffect", Scene1.Effect("RetrieveEffect"));
            SF(mother, "itsEnemyHub", enemies);
            // Every other target is the ship's Transform, but EnemyMother gets the ship's
            // GameObject.
            SF(mother, "itsTarget", ship);
            // The sortie manager and the ship refer to each other. The sortie manager is created
            // after the ship, and the ship's controller is given it afterwards.
            SortieManagerS sortie = field.AddComponent<SortieManagerS>();
            SF(sortie, "itsConsole", consoleManager);
            SF(sortie, "itsFieldName", fieldName);
            SF(ship.GetComponent<GamePlayerController2>(), "itsSortieManager", sortie);
            BattleFieldController controller = field.AddComponent<BattleFieldController>();
            SF(controller, "itsPlayer", ship.GetComponent<GamePlayerController2>());
            SF(controller, "itsConsole", consoleManager);
            SF(controller, "itsBattleLog", battleLog);
            SF(controller, "itsGameSpace", space);
            // Scene id 2, the value the battle-field tests expect from Engine.CurrentScene during
            // the battle.
            SF(field.AddComponent<SceneMasterController>(), "itsSceneId", 2);

            for (int i = 0; i < 10; i++)
            {
                // A copy per pass is needed. The lambda captures variables, and the for loop's i
                // is a single variable shared by every pass, so without index each button would
                // call WreckButton(10).
                int index = i;
                // The child name looked up here must match the one WreckDisplay gives the button.
                OnClick(wreckDisplays[i].transform.Find("WreckButton").GetComponent<Button>(), () => wreckConsole.WreckButton(index));
            }

            // what the screen shows
            Transform shipT = ship.transform;
            // Coordinates are rounded to the nearest 5: x = 12.4 gives 2.48, which rounds to 2 and
            // shows as 10. RoundToInt sends halves to the even number, so 12.5 also shows 10. A z
            // above 50, such as the starting 100, adds 'above the field'.
            Watch("ship", () => shipT ? "(" + Mathf.RoundToInt(shipT.position.x / 5f) * 5 + ", " + Mathf.RoundToInt(shipT.position.y / 5f) * 5 + ")" + (shipT.position.z > 50f ? " above the field" : "") : "lost");
            // An empty text gives null rather than an empty string; the area line does the same.
            Watch("life", () => lifeValue.text == "" ? null : lifeValue.text);
            Watch("area", () => areaName.text == "" ? null : areaName.text);
            Watch("armament", () => MenuLine(consoleMenu.GetComponent<ConsoleMenu>(), menuTexts));
            // One Watch line per log line. text is declared inside the loop, so each lambda keeps
            // its own Text.
            foreach (Transform line in logLines)
            {
                Text text = line.GetComponent<Text>();
                Watch("battle log", () => text.text == "" ? null : text.text);
            }
            // With no children this gives null instead of '0 awake, 0 waiting'.
            Watch("enemies", () => enemies.childCount == 0 ? null : CountEnemies(enemies));
            Watch("nearest enemy", () => Nearest(enemies, shipT));
            // Counts every StalkingfireController in the scene afresh on each call, whatever its
            // parent.
            Watch("missiles", () => UnityEngine.Object.FindObjectsOfType<StalkingfireController>().Length + " in flight");
            Contacts.Install();
        }

        /// <summary>
        /// Puts each direct child of the hub into one class, checked in the order seed, wreck, live
        /// enemy. A child with both a seed and a controller counts as a seed, and a child with none
        /// of them is not counted. For example, 2 live enemies, 3 seeds and no wrecks give '2
        /// awake, 3 waiting'.
        /// </summary>
        static string CountEnemies(Transform hub)
        {
            int seeds = 0, awake = 0, wrecks = 0;
            foreach (Transform t in hub)
            {
                if (t.GetComponent<EnemySeedAction>() || t.GetComponent<ObstacleSeedAction>()) seeds++;
                else if (t.GetComponent<EnemyWreckController>()) wrecks++;
                else if (t.GetComponent<EnemyController>()) awake++;
            }
            // The wreck count is appended only when at least one wreck is found.
            return awake + " awake, " + seeds + " waiting" + (wrecks > 0 ? ", " + wrecks + " wrecks" : "");
        }

        /// <summary>
        /// Looks among the hub's direct children that carry an EnemyController for the one nearest
        /// the ship. It returns that child's name, life and distance, or null when the ship is
        /// gone, no such child exists, or the nearest is 300 or more away.
        /// </summary>
        static string Nearest(Transform hub, Transform ship)
        {
            if (!ship) return null;
            float nearest = float.PositiveInfinity;
            string name = null;
            foreach (Transform t in hub)
            {
                if (!t.GetComponent<EnemyController>()) continue;
                // The cast to Vector2 drops z, so the distance is measured across the field plane
                // even while the ship is at z = 100.
                float d = ((Vector2)(t.position - ship.position)).magnitude;
                LifeManager life = t.GetComponent<LifeManager>();
                // The strict < keeps the first of equally near enemies. The name loses '(Clone)',
                // and a life rate of 0.456 adds ', life 46%,'.
                if (d < nearest) { nearest = d; name = t.name.Replace("(Clone)", "") + (life ? ", life " + Mathf.RoundToInt(life.GetLifeRate() * 100f) + "%," : ""); }
            }
            // With no candidate, nearest stays infinite and the result is null. A distance of 123
            // shows as RoundToInt(12.3) x 10 = 120.
            return nearest < 300f ? name + " at " + Mathf.RoundToInt(nearest / 10f) * 10 : null;
        }

        /// <summary>
        /// Builds one wreck slot at x = -180 + 40 x index: index 0 sits at -180 and index 9 at 180.
        /// The slot holds a button that starts non-interactable and an inactive enemy icon.
        /// </summary>
        static GameObject WreckDisplay(Transform console, int index)
        {
            GameObject display = Ui("WreckDisplay" + index, console, -180f + 40f * index, -250f);
            // Build and the tests' path WreckDisplay0/WreckButton both look this button up by its
            // WreckButton name.
            GameObject button = Ui("WreckButton", display.transform, 0f, 0f, typeof(Image), typeof(Button), typeof(MouseClickReceiver), typeof(Collider2D), typeof(WreckButtonSensor));
            button.GetComponent<Button>().interactable = false;
            button.AddComponent<UiButtonSwitcher>();
            GameObject icon = Inactive(Ui("EnemyIcon", display.transform, 0f, 40f, typeof(Image)));
            Ui("EnemyIconFrame", icon.transform, 0f, 0f, typeof(Image));
            Ui("EnemyIconImage", icon.transform, 0f, 0f, typeof(Image));
            return display;
        }

        /// <summary>
        /// A wreck is a root with a Rigidbody plus a kinematic Wreck child that carries the
        /// collider and DamageDetector, on Enemies.WreckLayer with tag WreckBody.
        /// </summary>
        static GameObject WreckPrefab()
        {
            GameObject w = Prefab("EnemyWreck", typeof(Rigidbody));
            w.GetComponent<Rigidbody>().linearDamping = 0.5f;
            GameObject body = Make("Wreck", w.transform, typeof(Rigidbody), typeof(Collider), typeof(DamageDetector));
            body.layer = Enemies.WreckLayer;
            body.tag = "WreckBody";
            // Only the root's Rigidbody is left non-kinematic.
            body.GetComponent<Rigidbody>().isKinematic = true;
            body.GetComponent<Collider>().radius = 1.5f;
            Armaments.Defences(body.GetComponent<DamageDetector>(), true);
            Make("RadarBlip", w.transform, typeof(SpriteRenderer));
            Make("CatchEffect", w.transform, typeof(SpriteRenderer), typeof(CatchEffectMotor));
            Thrust(w, body, 0f, 0f, 1f);
            Life(w, 10f);
            w.AddComponent<EnemyWreckController>();
            return w;
        }

        /// <summary>
        /// Builds the ship under the game space and returns it. The ship's LifeManager comes back
        /// through life for the console's status display.
        /// </summary>
        static GameObject Ship(Transform space, GameObject wreck, out LifeManager life)
        {
            // z = 100 is above the 50 that the 'ship' Watch line treats as above the field.
            GameObject ship = Make("PlayerShip", space, new Vector3(0f, 0f, 100f), typeof(Rigidbody));
            ship.tag = "Player";
            ship.layer = PlayerLayer;
            Rigidbody rb = ship.GetComponent<Rigidbody>();
            rb.linearDamping = 0.3f;
            rb.angularDamping = 3f;
            GameObject body = Make("ShipBody", ship.transform, typeof(Rigidbody), typeof(Collider), typeof(DamageDetector), typeof(MeshFilter), typeof(MeshRenderer));
            body.GetComponent<MeshFilter>().mesh = new Mesh();
            body.layer = PlayerLayer;
            // As with the wreck, the body child is kinematic and the root Rigidbody is not.
            body.GetComponent<Rigidbody>().isKinematic = true;
            body.GetComponent<Collider>().radius = 2f;
            Armaments.Defences(body.GetComponent<DamageDetector>(), true, 2f, 1f);
            // Two emitters, named Jet1 and Jet2 from i + 1.
            GameObject[] jets = Array(2, i => Armaments.Emitter(ship.transform, "Jet" + (i + 1)));
            LoopAudio jetAudio = Make("JetAudio", ship.transform, typeof(AudioSource)).AddComponent<LoopAudio>();
            jetAudio.GetComponent<AudioSource>().clip = Silence("Jet", 1f);
            Make("RadarBlip", ship.transform, typeof(SpriteRenderer), typeof(RadarBlipMotor));
            ship.AddComponent<PlayerDistanceOrigin2>();
            SF(Thrust(ship, body, 40f, 30f, 2f, jets), "itsJetAudio1", jetAudio);
            life = Life(ship, 100f, 30f, Scene1.Effect("ShipExplosion"));
            ship.AddComponent<LuckManagerP>();
            // A catch radius of 10. In the tests, a wreck released 4 units away is caught and one
            // 40 away is not.
            SF(ship.AddComponent<WreckCatcher>(), "itsRadius", 10f);
            WreckCollector collector = ship.AddComponent<WreckCollector>();
            // The same wreck prefab that EnemyMother receives.
            SF(collector, "itsWreckPrefab", wreck);
            ArmamentManagerS armaments = ship.AddComponent<ArmamentManagerS>();
            SF(armaments, "itsArmamentStorePrefab", Armaments.StorePrefab());
            GameObject portal = Prefab("WarpPortal", typeof(SpriteRenderer), typeof(PortalAction));
            // The warp portal prefab goes to GamePlayerController2, whose sortie manager is set
            // later in Build.
            SF(ship.AddComponent<GamePlayerController2>(), "itsWarpPortal", portal);
            return ship;
        }
    }
}
