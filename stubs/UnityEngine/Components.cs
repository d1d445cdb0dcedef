// Part of the Unity stand-in (see Engine.cs): renderers, camera, audio, particles. They keep the values set on them;
// audio advances with time, particle systems play, stop and queue the collision events that the host raises.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        Color32[] itsPixels;
        /// <summary>A blank texture (every pixel clear) of the given size.</summary>
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Color32[] GetPixels32() => (Color32[])(itsPixels ?? new Color32[width * height]).Clone();
        public void SetPixels32(Color32[] colors) { itsPixels = (Color32[])colors.Clone(); }
        /// <summary>
        /// Empty here; Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight)
            => Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            if (texture == null || rect.x < 0f || rect.y < 0f || rect.xMax > texture.width || rect.yMax > texture.height)
            {
                Engine.Print("Could not create a sprite: the texture rectangle " + rect + " is outside the texture.");
                return null;
            }
            // Keeps only the texture's name: the rect, pivot, pixels per unit and border are
            // dropped, while a Unity sprite reports them.
            return new Sprite { name = texture.name };
        }
    }
    public enum SpriteMeshType { FullRect, Tight }

    public class Mesh : Object { }
    public class MeshFilter : Component { public Mesh mesh; }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class TextAsset : Object
    {
        public string text { get; }
        /// <summary>The text of a data file, as the project's asset would hold it.</summary>
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [NonSerialized] Material itsMaterial;
        public Material material
        {
            // With none set, this makes a fresh white material; Unity's getter instead clones the
            // renderer's shared material.
            get { return itsMaterial ??= new Material(); }
            set { itsMaterial = value; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class LineRenderer : Renderer
    {
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        Vector3[] itsPositions = new Vector3[2];
        public int positionCount
        {
            get => itsPositions.Length;
            set => Array.Resize(ref itsPositions, value);
        }
        public void SetPosition(int index, Vector3 position) { itsPositions[index] = position; }
        public Vector3 GetPosition(int index) => itsPositions[index];
    }
    public class SpriteMask : Renderer { public Sprite sprite; }
    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float range = 10f;
    }

    public class Camera : Behaviour
    {
        public float depth;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public Color backgroundColor = Color.black;
        /// <summary>Half the height of the view in world units (the view is taken as orthographic).</summary>
        public float orthographicSize = 5f;
        public float aspect => rect.width * Screen.width / Math.Max(1f, rect.height * Screen.height);

        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.itsCameras.ToArray())
                {
                    if (!c.itsDestroyed && c.enabled && c.gameObject.IsLive && c.gameObject.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        /// <summary>
        /// Always an orthographic mapping; Unity projects in perspective for a camera that is not
        /// orthographic.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            return new Vector3(0.5f + local.x / (2f * orthographicSize * aspect), 0.5f + local.y / (2f * orthographicSize), local.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 p) =>
            new Vector3((rect.x + p.x * rect.width) * Screen.width, (rect.y + p.y * rect.height) * Screen.height, p.z);
        public Vector3 ScreenToViewportPoint(Vector3 p) =>
            new Vector3((p.x / Screen.width - rect.x) / rect.width, (p.y / Screen.height - rect.y) / rect.height, p.z);
        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
        public Vector3 ViewportToWorldPoint(Vector3 p) =>
            transform.TransformPoint(new Vector3((p.x - 0.5f) * 2f * orthographicSize * aspect, (p.y - 0.5f) * 2f * orthographicSize, p.z));
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
    }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        /// <summary>A silent clip of the given length, as the project's audio asset would be.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public float spatialBlend;
        public bool loop;
        public bool playOnAwake = true;
        [NonSerialized] bool itsPlaying;
        [NonSerialized] float itsPosition;
        [NonSerialized] float itsOneShotEnd;
        /// <summary>Host side: the clip last played with PlayOneShot.</summary>
        [NonSerialized] public AudioClip lastOneShot;

        public bool isPlaying => itsPlaying || Time.time < itsOneShotEnd;
        public int timeSamples
        {
            get => (int)itsPosition;
            set => itsPosition = value;
        }
        public float time
        {
            get => clip != null && clip.frequency > 0 ? itsPosition / clip.frequency : 0f;
            set => itsPosition = clip != null ? value * clip.frequency : 0f;
        }
        public void Play()
        {
            if (clip == null) return;
            itsPlaying = true;
            itsPosition = 0f;
        }
        public void Stop() { itsPlaying = false; itsPosition = 0f; }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        /// <summary>
        /// volumeScale is ignored and the one-shot's length is taken at pitch 1; in Unity, pitch
        /// makes the playback longer or shorter.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            lastOneShot = clip;
            itsOneShotEnd = Math.Max(itsOneShotEnd, Time.time + clip.length);
        }
        internal override void EngineEnable() { if (playOnAwake && clip != null) Play(); }
        internal override void EngineDisable() { itsPlaying = false; }
        internal void Advance(float dt)
        {
            if (!itsPlaying || clip == null || itsDestroyed || !gameObject.IsLive) return;
            itsPosition += dt * clip.frequency * pitch;
            if (itsPosition >= clip.samples)
            {
                if (loop && clip.samples > 0) itsPosition %= clip.samples;
                else Stop();
            }
        }
    }

    public enum ParticleSystemStopAction { None, Disable, Destroy, Callback }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public enum ParticleSystemShapeType { Sphere = 0, Cone = 4, Box = 5, Mesh = 6, Circle = 10 }

    public struct ParticleCollisionEvent
    {
        public Vector3 intersection;
        public Vector3 normal;
        public Component colliderComponent;
    }

    public class ParticleSystem : Component
    {
        public struct Burst
        {
            public float time;
            public short minCount;
            public short maxCount;
            public Burst(float time, short count) { this.time = time; minCount = count; maxCount = count; }
        }

        public struct MainModule
        {
            readonly ParticleSystem itsSystem;
            internal MainModule(ParticleSystem system) { itsSystem = system; }
            public ParticleSystemStopAction stopAction { get => itsSystem.itsStopAction; set => itsSystem.itsStopAction = value; }
            public float duration { get => itsSystem.itsDuration; set => itsSystem.itsDuration = value; }
            public bool loop { get => itsSystem.itsLoop; set => itsSystem.itsLoop = value; }
            public bool playOnAwake { get => itsSystem.itsPlayOnAwake; set => itsSystem.itsPlayOnAwake = value; }
            public float startLifetimeMultiplier { get => itsSystem.itsLifetime; set => itsSystem.itsLifetime = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem itsSystem;
            internal EmissionModule(ParticleSystem system) { itsSystem = system; }
            public bool enabled { get => itsSystem.itsEmissionEnabled; set => itsSystem.itsEmissionEnabled = value; }
            public Burst GetBurst(int index) => itsSystem.itsBursts[index];
            public void SetBurst(int index, Burst burst)
            {
                if (index == itsSystem.itsBursts.Count) itsSystem.itsBursts.Add(burst);
                else itsSystem.itsBursts[index] = burst;
            }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem itsSystem;
            internal ShapeModule(ParticleSystem system) { itsSystem = system; }
            public Mesh mesh { get => itsSystem.itsShapeMesh; set => itsSystem.itsShapeMesh = value; }
            public ParticleSystemShapeType shapeType { get => itsSystem.itsShapeType; set => itsSystem.itsShapeType = value; }
            public Vector3 position { get => itsSystem.itsShapePosition; set => itsSystem.itsShapePosition = value; }
        }

        public struct CollisionModule
        {
            readonly ParticleSystem itsSystem;
            internal CollisionModule(ParticleSystem system) { itsSystem = system; }
            public bool enabled { get => itsSystem.itsCollisionEnabled; set => itsSystem.itsCollisionEnabled = value; }
            public LayerMask collidesWith { get => itsSystem.itsCollidesWith; set => itsSystem.itsCollidesWith = value; }
        }

        internal ParticleSystemStopAction itsStopAction;
        internal float itsDuration = 1f;
        internal bool itsLoop;
        internal bool itsPlayOnAwake = true;
        internal float itsLifetime = 1f;
        internal bool itsEmissionEnabled = true;
        internal List<Burst> itsBursts = new List<Burst>();
        internal Mesh itsShapeMesh;
        internal ParticleSystemShapeType itsShapeType = ParticleSystemShapeType.Cone;
        internal Vector3 itsShapePosition;
        internal bool itsCollisionEnabled = true;
        internal int itsCollidesWith = -1;
        [NonSerialized] bool itsPlaying;
        [NonSerialized] bool itsEmitting;
        [NonSerialized] float itsElapsed;
        [NonSerialized] float itsDrain;
        [NonSerialized] int itsCount;
        [NonSerialized] readonly List<(GameObject target, ParticleCollisionEvent e)> itsEvents = new List<(GameObject, ParticleCollisionEvent)>();

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public CollisionModule collision => new CollisionModule(this);
        public bool isPlaying => itsPlaying;
        public int particleCount => itsCount;
        public float time => itsElapsed;

        IEnumerable<ParticleSystem> Systems(bool withChildren) =>
            withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in Systems(withChildren)) p.Begin();
        }
        void Begin()
        {
            if (!itsPlaying) itsElapsed = 0f;
            itsPlaying = true;
            itsEmitting = true;
            int burst = 0;
            foreach (Burst b in itsBursts) burst += b.maxCount;
            // particleCount holds the summed burst maxima, at least 1, until the system finishes
            // or is cleared; Unity counts the particles actually alive.
            itsCount = Math.Max(itsCount, Math.Max(1, burst));
        }
        public void Stop() => Stop(true, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (ParticleSystem p in Systems(withChildren)) p.End(stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear);
        }
        void End(bool clear)
        {
            if (!itsPlaying) return;
            itsEmitting = false;
            itsDrain = clear ? 0f : itsLifetime;
            if (clear) itsCount = 0;
        }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren)
        {
            foreach (ParticleSystem p in Systems(withChildren)) p.itsCount = 0;
        }
        public void Simulate(float t) => Simulate(t, true, true);
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                if (restart) p.itsElapsed = 0f;
                p.Begin();
                p.itsElapsed += t;
                p.itsEmitting = false;
                p.itsPlaying = false;
            }
        }

        internal override void EngineEnable() { if (itsPlayOnAwake) Begin(); }
        internal override void EngineDisable() { itsPlaying = false; itsEmitting = false; itsCount = 0; }

        internal void Advance(float dt)
        {
            if (!itsPlaying || itsDestroyed || !gameObject.IsLive) return;
            if (itsEmitting)
            {
                itsElapsed += dt;
                if (!itsLoop && itsElapsed >= itsDuration) End(false);
                return;
            }
            itsDrain -= dt;
            if (itsDrain > 0f) return;
            itsPlaying = false;
            itsCount = 0;
            // Sent whatever the stop action; Unity sends OnParticleSystemStopped only when the
            // stop action is Callback.
            SendMessage("OnParticleSystemStopped", SendMessageOptions.DontRequireReceiver);
            if (itsStopAction == ParticleSystemStopAction.Destroy) Destroy(gameObject);
            else if (itsStopAction == ParticleSystemStopAction.Disable) gameObject.SetActive(false);
        }

        /// <summary>Host side: a particle of this system hit the target's collider, as the engine would report it.</summary>
        public void RaiseCollision(GameObject target, Vector3 intersection, Vector3 normal)
        {
            itsEvents.Add((target, new ParticleCollisionEvent
            {
                intersection = intersection, normal = normal, colliderComponent = target.GetComponent<Collider>()
            }));
            SendMessage("OnParticleCollision", target, SendMessageOptions.DontRequireReceiver);
            itsEvents.RemoveAll(x => x.target == target);
        }

        internal int SafeEventSize() => itsEvents.Count;
        internal int CollisionEvents(GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            foreach (var (target, e) in itsEvents) if (target == go) collisionEvents.Add(e);
            return collisionEvents.Count;
        }
    }

    public static class ParticlePhysicsExtensions
    {
        public static int GetSafeCollisionEventSize(this ParticleSystem ps) => ps.SafeEventSize();
        public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, List<ParticleCollisionEvent> collisionEvents) =>
            ps.CollisionEvents(go, collisionEvents);
    }
}
