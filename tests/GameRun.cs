// A fresh start of the game for one test: the engine, the game's static state, the prefs and a save folder of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One test's fresh game. HOME, Engine.Output and the game's statics are process-wide, so the
    /// assembly attribute above runs tests one at a time.
    /// </summary>
    public sealed class GameRun : IDisposable
    {
        public readonly List<string> Lines = new List<string>();
        public readonly string Home;
        /// <summary>
        /// Read when the run is made, so Dispose can put back the HOME the process had.
        /// </summary>
        readonly string itsHomeBefore = Environment.GetEnvironmentVariable("HOME");

        public GameRun(int scene = 0)
        {
            // A fixed seed makes the entrance hall load the same way every run. OnSlot reseeds
            // before its own scene.
            UnityEngine.Random.InitState(7);
            // A new folder per run, so saves and prefs never pass from one test to the next.
            Home = Path.Combine(Path.GetTempPath(), "fenrilix-test-" + Guid.NewGuid().ToString("N"));
            // SaveFolder lies under this Documents folder.
            Directory.CreateDirectory(Path.Combine(Home, "Documents"));
            // Set before Restart, so setup and the first scene already see the test's home.
            Environment.SetEnvironmentVariable("HOME", Home);
            // Every output line goes into Lines, which Printed searches.
            Engine.Output = Lines.Add;
            Restart(scene);
        }

        /// <summary>The game started again (a new process) on the same home folder, its saves and prefs.</summary>
        public void Restart(int scene = 0)
        {
            // Home and Lines are kept, so saves, prefs and earlier output survive as they would
            // across a real restart. Statics go back to their first values before Host.Setup and
            // the scene load build on them.
            Engine.Reset();
            ResetStatics(typeof(SceneMasterController).Assembly);
            Host.Setup();
            Engine.LoadScene(scene);
        }

        public string PrefsFile => Path.Combine(Home, ".fenrilix-prefs");

        /// <summary>Slot 1 made in the entrance hall (prepared as a test needs), chosen, then a scene opened on it.</summary>
        public static GameRun OnSlot(int scene, float seconds, System.Action<GameStatusHolder> prepare, int seed)
        {
            // The new run opens scene 0, the entrance hall, where the slot is made.
            var run = new GameRun();
            GameStatusHolder holder = Find<GameStatusHolder>();
            holder.MakeEntry("GameStatus1", "Pilot");
            holder.OpenStatus("GameStatus1");
            prepare?.Invoke(holder);
            holder.CloseStatus();
            // Entry 0 is made current. The summary calls this slot 1.
            PlayerPrefs.SetInt("UserPrefs_CurrentEntry", 0);
            // Reseeded just before the scene, so its random draws depend only on the seed, not on
            // what the entrance hall or prepare drew.
            UnityEngine.Random.InitState(seed);
            Engine.LoadScene(scene);
            run.Wait(seconds);
            return run;
        }

        public string SaveFolder => Path.Combine(Home, "Documents", "fenrilix", "UserData");

        /// <summary>
        /// Filled once per process from the first run. Every later Restart goes back to these
        /// values, not to the previous test's.
        /// </summary>
        static List<(FieldInfo field, object value)> itsInitialStatics;

        /// <summary>Puts every static field of the game back to the value it had before the first test ran.</summary>
        static void ResetStatics(Assembly game)
        {
            if (itsInitialStatics == null)
            {
                itsInitialStatics = new List<(FieldInfo, object)>();
                foreach (Type t in game.GetTypes())
                {
                    // Static fields of an open generic type have no value to read.
                    if (t.IsGenericTypeDefinition) continue;
                    // DeclaredOnly lists each static once, on the type that declares it.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Constants and readonly statics are not recorded, so they are never
                        // restored.
                        if (!f.IsLiteral && !f.IsInitOnly) itsInitialStatics.Add((f, Copy(f.GetValue(null))));
                    }
                }
            }
            // Copied again here so a test writing into a restored array never changes the recorded
            // first value.
            foreach (var (field, value) in itsInitialStatics) field.SetValue(null, Copy(value));
        }

        /// <summary>
        /// Arrays are cloned one level deep. Any other reference value is recorded and restored as
        /// the same object.
        /// </summary>
        static object Copy(object value) => value is Array a ? a.Clone() : value;

        /// <summary>Feeds input lines to the host, as the start does.</summary>
        public void Feed(params string[] lines)
        {
            foreach (string line in lines) Host.Feed(line);
        }

        /// <summary>
        /// Invariant culture writes 0.5 with a dot whatever the machine's culture is.
        /// </summary>
        public void Wait(float seconds) => Host.Feed("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));

        public static T Find<T>(string name = null) where T : Component
        {
            // Returns the first match in FindObjectsOfType order, or null when none matches.
            // Inactive objects are not searched.
            foreach (var c in UnityEngine.Object.FindObjectsOfType<T>()) if (name == null || c.name == name) return c;
            return null;
        }

        /// <summary>The scene's save status holder.</summary>
        public static GameStatusHolder Holder => Find<GameStatusHolder>();

        public static T[] FindAll<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>();

        public static GameObject Named(string name) => GameObject.Find(name);

        /// <summary>
        /// Substring match over every line since the run was made, including lines printed before a
        /// Restart.
        /// </summary>
        public bool Printed(string text) => Lines.Exists(l => l.Contains(text));

        public void Dispose()
        {
            Engine.Output = Console.WriteLine;
            Environment.SetEnvironmentVariable("HOME", itsHomeBefore);
            // Only IOException is ignored. A folder still in use is left behind.
            try { Directory.Delete(Home, true); } catch (IOException) { }
        }
    }
}

namespace Tests
{
    public static class Home
    {
        /// <summary>Slot 1 made in the entrance hall (prepared as a test needs), then the home base opened on it.</summary>
        public static GameRun Open(System.Action<GameStatusHolder> prepare = null, int seed = 4) => GameRun.OnSlot(1, 2.5f, prepare, seed);

        /// <summary>
        /// Index order is what RefDirection reports: Up 0, Right 1, Down 2, Left 3. An unknown key
        /// gives -1, so Face feeds it for all 100 frames.
        /// </summary>
        static readonly string[] itsDirections = { "Up", "Right", "Down", "Left" };

        static GamePlayerMotor1 Motor => GameRun.Find<GamePlayerMotor1>();

        /// <summary>Holds a direction until the player faces it.</summary>
        public static void Face(this GameRun run, string key)
        {
            int direction = System.Array.IndexOf(itsDirections, key);
            // At most 100 frames. An empty line follows so the key is no longer fed.
            for (int i = 0; i < 100 && Motor.RefDirection() != direction; i++) run.Feed(key);
            run.Feed("");
        }

        /// <summary>Walks some cells in a direction (as far as the way goes), then stands.</summary>
        public static void Walk(this GameRun run, string key, int cells)
        {
            run.Face(key);
            Vector3 start = Player.position;
            // Stops once the player is cells - 0.9 units from the start: for 2 cells, at 1.1
            // units. The cap of 100 frames per cell ends the walk when a wall stops the player
            // short.
            for (int i = 0; i < 100 * cells && (Player.position - start).magnitude < cells - 0.9f; i++) run.Feed(key);
            run.Feed("");
            run.Wait(0.7f);
        }

        /// <summary>Faces the one beside the player and steps into it: its encounter starts.</summary>
        public static void Meet(this GameRun run, string key)
        {
            run.Face(key);
            run.Hold(key, 0.2f);
            run.Wait(0.5f);
        }

        /// <summary>Holds a button for some seconds.</summary>
        public static void Hold(this GameRun run, string button, float seconds)
        {
            // Truncated. A time that is not a whole number of frame steps is rounded down.
            int frames = (int)(seconds / Engine.FrameStep);
            for (int i = 0; i < frames; i++) run.Feed(button);
            run.Feed("");
        }

        /// <summary>
        /// The floor lies in x and z, so the cell's y is the world z.
        /// </summary>
        public static Vector2Int Cell(Transform t) => new Vector2Int(Mathf.RoundToInt(t.position.x), Mathf.RoundToInt(t.position.z));

        public static Transform Player => GameRun.Named("Player").transform;
    }
}

namespace Tests
{
    public static class Battle
    {
        /// <summary>Slot 1 made in the entrance hall (prepared as a test needs), then the battle field opened on it.</summary>
        public static GameRun Open(System.Action<GameStatusHolder> prepare = null, int seed = 4) => GameRun.OnSlot(2, 4f, prepare, seed);

        public static GameObject Ship => GameRun.Named("PlayerShip");

        /// <summary>An enemy of the field's table woken at a point, as its seed would wake it.</summary>
        public static GameObject Wake(int id, Vector2 position)
        {
            EnemyMother mother = GameRun.Find<EnemyMother>();
            // The prefab comes from the mother's private table. An id outside it throws.
            GameObject prefab = ((GameObject[])Example.Host.Field(mother, "itsEnemies"))[id];
            GameObject enemy = UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity, BattleFieldController.itsEnemySpace);
            // The point gives the prowl area's x and y. Its z is 50.
            enemy.GetComponent<EnemyController>().SetProwlArea(new Vector3(position.x, position.y, 50f));
            return enemy;
        }
    }
}
