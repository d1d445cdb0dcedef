// The host's part of a run, what the Unity editor and the scene files would do: it builds objects, sets their
// serialized fields, wires the UI events that a scene file wires, and turns input lines into frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Host
    {
        // ---- what a scene file holds ----------------------------------------------------------------------

        public static GameObject Make(string name, Transform parent, params Type[] components)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent, false);
            foreach (Type t in components) g.AddComponent(t);
            return g;
        }

        public static GameObject Make(string name, Transform parent, Vector3 localPosition, params Type[] components)
        {
            GameObject g = Make(name, parent, components);
            g.transform.localPosition = localPosition;
            return g;
        }

        /// <summary>A UI object (RectTransform) at a local position in pixels.</summary>
        public static GameObject Ui(string name, Transform parent, float x, float y, params Type[] components)
        {
            var g = new GameObject(name, typeof(RectTransform));
            if (parent != null) g.transform.SetParent(parent, false);
            g.transform.localPosition = new Vector3(x, y, 0f);
            foreach (Type t in components) g.AddComponent(t);
            return g;
        }

        /// <summary>A prefab: an object that never wakes, to be instantiated.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            GameObject g = Engine.MarkPrefab(new GameObject(name));
            foreach (Type t in components) g.AddComponent(t);
            return g;
        }

        public static GameObject Inactive(GameObject g)
        {
            g.SetActive(false);
            return g;
        }

        /// <summary>A field of the type or of a base type, private ones included (null: there is none).</summary>
        public static FieldInfo FindField(Type type, string field, BindingFlags more = 0)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | more);
                if (f != null) return f;
            }
            return null;
        }

        /// <summary>Sets a serialized field, as the scene file would.</summary>
        public static T SF<T>(T target, string field, object value)
        {
            (FindField(target.GetType(), field) ?? throw new MissingFieldException(target.GetType().Name, field)).SetValue(target, value);
            return target;
        }

        /// <summary>Reads a field (for the scene's wiring and the checks of a test).</summary>
        public static object Field(object target, string field) =>
            (FindField(target.GetType(), field, BindingFlags.Static) ?? throw new MissingFieldException(target.GetType().Name, field)).GetValue(target);

        /// <summary>The save files' manager, as each scene holds it.</summary>
        public static UserDataManager UserData(GameObject g)
        {
            UserDataManager userData = g.AddComponent<UserDataManager>();
            SF(userData, "itsFolderName", "UserData");
            SF(userData, "itsFileName", "");
            return userData;
        }

        /// <summary>The console menu's current line as the screen shows it (null: none shown).</summary>
        public static string MenuLine(ConsoleMenu menu, TMPro.TextMeshProUGUI[] texts)
        {
            int current = (int)Field(menu, "itsCurrentMenu");
            return texts[current].enabled && texts[current].text != "" ? texts[current].text : null;
        }

        /// <summary>The mouse of a scene: the cursor manager with its cursors, the dispatcher with its 2D cameras.</summary>
        public static MouseClickDispatcher Mouse(GameObject g, int cursorCount, params Camera[] cameras2D)
        {
            MouseCursorManager cursors = g.AddComponent<MouseCursorManager>();
            SF(cursors, "itsCursorM", Array(cursorCount, i => Blank(32, 32)));
            SF(cursors, "itsCursorW", Array(cursorCount, i => Blank(32, 32)));
            SF(cursors, "itsHotspot", Array(cursorCount, i => Vector2.zero));
            MouseClickDispatcher dispatcher = g.AddComponent<MouseClickDispatcher>();
            SF(dispatcher, "itsCamera2D", cameras2D);
            SF(dispatcher, "itsCamera3D", new Camera[0]);
            SF(dispatcher, "itsMouseCursorManager", cursors);
            return dispatcher;
        }

        /// <summary>A thrust motor driving a body (speeds in units a second, turns in radians a second).</summary>
        public static ThrustMotor Thrust(GameObject g, GameObject body, float speed, float thrust, float rotate, params GameObject[] jets)
        {
            ThrustMotor motor = g.AddComponent<ThrustMotor>();
            SF(motor, "itsBody", body);
            SF(motor, "itsJets", jets);
            SF(motor, "itsMaxSpeed", speed);
            SF(motor, "itsMaxThrust", thrust);
            SF(motor, "itsMaxRotate", rotate);
            SF(motor, "itsExternalForceRate", 1f);
            return motor;
        }

        public static LifeManager Life(GameObject g, float life, float repair = 0f, GameObject explosion = null)
        {
            LifeManager manager = g.AddComponent<LifeManager>();
            SF(manager, "itsMaxLife", life);
            SF(manager, "itsMaxRepair", repair);
            SF(manager, "itsCriticalRate", 0.3f);
            SF(manager, "itsExplosion", explosion);
            return manager;
        }

        /// <summary>Blank art of the right size (the game's art is not in the repository).</summary>
        public static Texture2D Blank(int width, int height) => new Texture2D(width, height);

        /// <summary>A silent clip of the given length (the game's audio is not in the repository).</summary>
        public static AudioClip Silence(string name, float seconds) =>
            AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

        /// <summary>Gives an audio source a silent clip that waits to be played.</summary>
        public static AudioSource Quiet(AudioSource source, string clip, float seconds)
        {
            source.playOnAwake = false;
            source.clip = Silence(clip, seconds);
            return source;
        }

        /// <summary>The text of a data file shipped in data/, as the project's TextAsset would hold it.</summary>
        public static TextAsset Data(string path) =>
            new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "data", path)));

        /// <summary>Gives every AudioClip field of a clip player a silent clip and its volume.</summary>
        public static T Clips<T>(T player) where T : Component
        {
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (f.FieldType == typeof(AudioClip)) f.SetValue(player, Silence(f.Name, 0.5f));
                else if (f.FieldType == typeof(float) && f.Name.EndsWith("Volume")) f.SetValue(player, 0.8f);
            }
            return player;
        }

        public static T[] Array<T>(int count, Func<int, T> make)
        {
            var a = new T[count];
            for (int i = 0; i < count; i++) a[i] = make(i);
            return a;
        }

        // ---- the UI events a scene wires (Button.onClick, InputField.onEndEdit, Slider.onValueChanged) ------

        static readonly Dictionary<string, (Selectable target, Action action)> itsClicks = new Dictionary<string, (Selectable, Action)>();
        static readonly Dictionary<InputField, Action<string>> itsEndEdits = new Dictionary<InputField, Action<string>>();
        static readonly Dictionary<string, (Slider target, Action<float> action)> itsSlides = new Dictionary<string, (Slider, Action<float>)>();

        /// <summary>Wires a button; it is pressed by its name, or by its parent's name and its own ("Parent/Name").</summary>
        public static void OnClick(Selectable target, Action action)
        {
            itsClicks.TryAdd(target.name, (target, action));
            if (target.transform.parent != null) itsClicks[target.transform.parent.name + "/" + target.name] = (target, action);
        }
        public static void OnEndEdit(InputField field, Action<string> action) { itsEndEdits[field] = action; }
        public static void OnValueChanged(Slider slider, Action<float> action) { itsSlides[slider.name] = (slider, action); }

        /// <summary>Presses the named UI button, as a click on it would; false when it cannot be pressed.</summary>
        public static bool Click(string name)
        {
            if (!itsClicks.TryGetValue(name, out var c) || !c.target || !c.target.interactable || !c.target.gameObject.activeInHierarchy) return false;
            if (c.target is Toggle toggle) toggle.isOn = true;
            c.action();
            return true;
        }

        /// <summary>Ends the edit of the focused input field with the text, as its onEndEdit would.</summary>
        public static bool Type(string text)
        {
            InputField field = InputField.focused;
            if (!field || !field.gameObject.activeInHierarchy || !itsEndEdits.TryGetValue(field, out var action)) return false;
            field.text = text;
            field.DeactivateInputField();
            action(text);
            return true;
        }

        /// <summary>Moves the named slider, as dragging its handle would.</summary>
        public static bool Slide(string name, float value)
        {
            if (!itsSlides.TryGetValue(name, out var s) || !s.target || !s.target.interactable || !s.target.gameObject.activeInHierarchy) return false;
            s.target.value = value;
            s.action(s.target.value);
            return true;
        }

        static void ClearEvents()
        {
            itsClicks.Clear();
            itsEndEdits.Clear();
            itsSlides.Clear();
            itsEchoes.Clear();
            Engine.PhysicsStepped = null;
        }

        // ---- what the screen would show: a line when a watched value changes ----------------------------------

        sealed class Echo
        {
            public string Label;
            public Func<string> Value;
            public string Last;
        }

        static readonly List<Echo> itsEchoes = new List<Echo>();

        /// <summary>Prints "label: value" whenever the value changes (null: not shown).</summary>
        public static void Watch(string label, Func<string> value) { itsEchoes.Add(new Echo { Label = label, Value = value }); }

        /// <summary>Prints the new lines of a scrolling log (each line moves up as a new one comes in).</summary>
        public static void WatchLog(string label, Text[] lines)
        {
            string[] last = new string[lines.Length];
            Watch(label, () =>
            {
                string shown = null;
                for (int i = 0; i < lines.Length; i++)
                {
                    string now = lines[i] ? lines[i].text : "";
                    string before = last[i] ?? "";
                    if (now != before && now != "" && (i + 1 >= lines.Length || now != (last[i + 1] ?? ""))) shown = now;
                }
                for (int i = 0; i < lines.Length; i++) last[i] = lines[i] ? lines[i].text : "";
                return shown;
            });
        }

        static void PollEchoes()
        {
            foreach (Echo e in itsEchoes.ToArray())
            {
                string now;
                try { now = e.Value(); }
                catch (Exception) { now = null; }
                if (now != null && now != e.Last) Engine.Output?.Invoke(e.Label + ": " + now);
                e.Last = now ?? e.Last;
            }
        }

        /// <summary>One frame, and what it changed on the screen.</summary>
        public static void Frame()
        {
            Engine.Step();
            PollEchoes();
        }

        // ---- the run ----------------------------------------------------------------------------------------

        /// <summary>Registers the builders of the game's scenes and the layers of its project settings.</summary>
        public static void Setup()
        {
            string[] layers = { "PlayerBody", "PlayerShield", "EnemyBody", "EnemyBodyS", "EnemyShield", "Obstacle", "Wreck" };
            for (int i = 0; i < layers.Length; i++) LayerMask.SetLayerName(8 + i, layers[i]);
            Engine.RegisterScene(0, () => { ClearEvents(); Scene0.Build(); });
            Engine.RegisterScene(1, () => { ClearEvents(); Scene1.Build(); });
            Engine.RegisterScene(2, () => { ClearEvents(); Scene2.Build(); });
        }

        /// <summary>Runs one input line: the buttons held in a frame, or a command.</summary>
        public static void Feed(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            string rest = line.Trim().Length > command.Length ? line.Trim().Substring(command.Length).Trim() : "";
            switch (command)
            {
                case "wait":
                    Input.SetButtons(System.Array.Empty<string>());
                    int frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Engine.FrameStep);
                    for (int i = 0; i < frames && !Engine.QuitRequested && (Engine.PendingScene < 0 || Engine.HasScene(Engine.PendingScene)); i++) Frame();
                    return;
                case "type":
                    if (!Type(rest)) Engine.Output?.Invoke("(no input field has the focus)");
                    break;
                case "click":
                    if (!Click(rest)) Engine.Output?.Invoke("(" + rest + " cannot be pressed)");
                    break;
                case "slide":
                    if (!Slide(words[1], float.Parse(words[2], CultureInfo.InvariantCulture))) Engine.Output?.Invoke("(" + words[1] + " cannot be moved)");
                    break;
                case "mouse":
                    Input.SetMousePosition(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f));
                    break;
                default:
                    var held = new List<string>(words);
                    Input.SetMouseButton(0, held.Remove("Mouse0"));
                    Input.SetMouseButton(1, held.Remove("Mouse1"));
                    Input.SetButtons(held);
                    Frame();
                    return;
            }
            Input.SetButtons(System.Array.Empty<string>());
            Frame();
        }
    }
}
