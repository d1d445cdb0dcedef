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
    public sealed class GameRun : IDisposable
    {
        public readonly List<string> Lines = new List<string>();
        public readonly string Home;

        public GameRun(int scene = 0)
        {
            Engine.Reset();
            ResetStatics(typeof(SceneMasterController).Assembly);
            UnityEngine.Random.InitState(7);
            Home = Path.Combine(Path.GetTempPath(), "fenrilix-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", Home);
            Engine.Output = Lines.Add;
            Host.Setup();
            Engine.LoadScene(scene);
        }

        public string SaveFolder => Path.Combine(Home, "Documents", "fenrilix", "UserData");

        static List<(FieldInfo field, object value)> itsInitialStatics;

        /// <summary>Puts every static field of the game back to the value it had before the first test ran.</summary>
        static void ResetStatics(Assembly game)
        {
            if (itsInitialStatics == null)
            {
                itsInitialStatics = new List<(FieldInfo, object)>();
                foreach (Type t in game.GetTypes())
                {
                    if (t.IsGenericTypeDefinition) continue;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsLiteral && !f.IsInitOnly) itsInitialStatics.Add((f, Copy(f.GetValue(null))));
                    }
                }
            }
            foreach (var (field, value) in itsInitialStatics) field.SetValue(null, Copy(value));
        }

        static object Copy(object value) => value is Array a ? a.Clone() : value;

        /// <summary>Feeds input lines to the host, as the start does.</summary>
        public void Feed(params string[] lines)
        {
            foreach (string line in lines) Host.Feed(line);
        }

        public void Wait(float seconds) => Host.Feed("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));

        public static T Find<T>(string name = null) where T : Component
        {
            foreach (var c in UnityEngine.Object.FindObjectsOfType<T>()) if (name == null || c.name == name) return c;
            return null;
        }

        public static GameObject Named(string name) => GameObject.Find(name);

        public bool Printed(string text) => Lines.Exists(l => l.Contains(text));

        public void Dispose()
        {
            Engine.Output = Console.WriteLine;
            try { Directory.Delete(Home, true); } catch (IOException) { }
        }
    }
}
