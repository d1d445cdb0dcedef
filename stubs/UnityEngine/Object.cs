// Part of the Unity stand-in (see Engine.cs): objects, components, transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public class Object
    {
        static int itsNextId;
        readonly int itsId = ++itsNextId;
        string itsName = "";
        internal bool itsDestroyed;

        public virtual string name { get => itsName; set => itsName = value; }
        public int GetInstanceID() => itsId;

        static bool IsNull(Object o) => o is null || o.itsDestroyed;
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
        public override int GetHashCode() => itsId;
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Engine.Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Engine.Clone(original, parent, position, rotation);
        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        /// <summary>Host side: the scene's components of a type (prefabs left out), for the checks of a test.</summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive = true) where T : Object
        {
            var list = new List<T>();
            foreach (GameObject g in Engine.SceneObjects())
            {
                // The includeInactive parameter defaults to true here, so inactive objects are
                // kept unless false is passed, unlike Unity, where calling FindObjectsOfType
                // without that argument leaves inactive objects out.
                if (g.itsDestroyed || g.itsAsset || !(includeInactive || g.activeInHierarchy)) continue;
                if (g is T self) list.Add(self);
                foreach (Component c in g.itsComponents) if (c is T t && !c.itsDestroyed) list.Add(t);
            }
            return list.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> itsComponents = new List<Component>();
        internal bool itsActiveSelf = true;
        internal bool itsAsset;
        Transform itsTransform;

        /// <summary>
        /// The tag is a plain field in this stub, so any string can be stored, unlike Unity, where
        /// assigning a tag that is not defined in the project's tag list throws.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, false)
        {
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
            }
        }
        internal GameObject(string name, bool rect, bool asset)
        {
            this.name = name;
            itsAsset = asset;
            itsTransform = rect ? new RectTransform() : new Transform();
            itsTransform.Attach(this);
            itsComponents.Add(itsTransform);
            Engine.Register(this);
        }

        public Transform transform => itsTransform;
        public GameObject gameObject => this;
        public bool activeSelf => itsActiveSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = itsTransform; t != null; t = t.parent)
                {
                    if (!t.gameObject.itsActiveSelf) return false;
                }
                return true;
            }
        }
        internal bool IsLive => !itsDestroyed && !itsAsset && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (value == itsActiveSelf) return;
            bool before = IsLive;
            itsActiveSelf = value;
            Engine.ActiveChanged(this, before);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            itsComponents.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in itsComponents)
            {
                if (c is T t && !c.itsDestroyed) return t;
            }
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in itsComponents)
            {
                if (type.IsInstanceOfType(c) && !c.itsDestroyed) return c;
            }
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in itsComponents)
            {
                if (c is T t && !c.itsDestroyed) list.Add(t);
            }
            return list.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(itsTransform, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.itsComponents)
            {
                if (c is T x && !c.itsDestroyed) list.Add(x);
            }
            foreach (Transform child in t.itsChildren.ToArray()) Collect(child, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = itsTransform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public void SendMessage(string methodName) => Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => Messages.Send(this, methodName, null, false, options);
        public void SendMessage(string methodName, object value) => Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Messages.Send(this, methodName, value, true, options);
        public void BroadcastMessage(string methodName) => Messages.Broadcast(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => Messages.Broadcast(this, methodName, null, false, options);
        public void BroadcastMessage(string methodName, object parameter) => Messages.Broadcast(this, methodName, parameter, true, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => Messages.Broadcast(this, methodName, parameter, true, options);

        /// <summary>
        /// Only an exact match on the whole name is found in this stub, unlike Unity, where a name
        /// containing '/' is read as a path and the hierarchy is walked part by part, as
        /// Transform.Find below does.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.SceneObjects())
            {
                if (g.name == name && g.IsLive) return g;
            }
            return null;
        }
        /// <summary>
        /// A tag that no object carries just gives null in this stub, unlike Unity, which throws
        /// when the tag is not defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject g in Engine.SceneObjects())
            {
                if (g.tag == tag && g.IsLive) return g;
            }
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject g in Engine.SceneObjects())
            {
                if (g.tag == tag && g.IsLive) list.Add(g);
            }
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject itsGameObject;
        internal bool itsAwoken;
        internal bool itsEnableCalled;
        internal void Attach(GameObject go) { itsGameObject = go; }
        internal virtual void EngineAwake() { }
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
        internal virtual void EngineDestroy() { }

        public GameObject gameObject => itsGameObject;
        public Transform transform => itsGameObject.transform;
        public override string name { get => itsGameObject.name; set => itsGameObject.name = value; }
        public string tag { get => itsGameObject.tag; set => itsGameObject.tag = value; }

        public T GetComponent<T>() => itsGameObject.GetComponent<T>();
        public Component GetComponent(Type type) => itsGameObject.GetComponent(type);
        public T[] GetComponents<T>() => itsGameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => itsGameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => itsGameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => itsGameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => itsGameObject.GetComponentInParent<T>();

        public void SendMessage(string methodName) => itsGameObject.SendMessage(methodName);
        public void SendMessage(string methodName, SendMessageOptions options) => itsGameObject.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value) => itsGameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => itsGameObject.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName) => itsGameObject.BroadcastMessage(methodName);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => itsGameObject.BroadcastMessage(methodName, options);
        public void BroadcastMessage(string methodName, object parameter) => itsGameObject.BroadcastMessage(methodName, parameter);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => itsGameObject.BroadcastMessage(methodName, parameter, options);
    }

    public class Behaviour : Component
    {
        bool itsEnabled = true;
        public bool enabled
        {
            get => itsEnabled;
            set
            {
                if (value == itsEnabled) return;
                itsEnabled = value;
                Engine.EnabledChanged(this);
            }
        }
    }

    public class Transform : Component, System.Collections.IEnumerable
    {
        Vector3 itsLocalPosition;
        Quaternion itsLocalRotation = Quaternion.identity;
        Vector3 itsLocalScale = Vector3.one;
        Transform itsParent;
        internal readonly List<Transform> itsChildren = new List<Transform>();

        public Transform parent
        {
            get => itsParent;
            set => SetParent(value);
        }
        /// <summary>Host side (what a scene file's hierarchy holds): hangs this transform under another.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (newParent == itsParent) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool before = gameObject.IsLive;
            itsParent?.itsChildren.Remove(this);
            itsParent = newParent;
            if (itsParent != null)
            {
                itsParent.itsChildren.Add(this);
                if (itsParent.gameObject.itsAsset) Engine.MarkAsset(gameObject);
            }
            if (worldPositionStays) { position = pos; rotation = rot; }
            Engine.ActiveChanged(gameObject, before);
        }
        public Transform root
        {
            get { Transform t = this; while (t.itsParent != null) t = t.itsParent; return t; }
        }
        public int childCount => itsChildren.Count;
        public Transform GetChild(int index) => itsChildren[index];
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.itsChildren)
                {
                    if (c.name == part && !c.gameObject.itsDestroyed) { found = c; break; }
                }
                if (found == null) return null;
                t = found;
            }
            return t;
        }
        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.itsParent) if (t == p) return true;
            return false;
        }
        public System.Collections.IEnumerator GetEnumerator() => itsChildren.ToArray().GetEnumerator();

        public Vector3 localPosition { get => itsLocalPosition; set => itsLocalPosition = value; }
        public Quaternion localRotation { get => itsLocalRotation; set => itsLocalRotation = value.normalized; }
        public Vector3 localScale { get => itsLocalScale; set => itsLocalScale = value; }
        public Vector3 localEulerAngles { get => itsLocalRotation.eulerAngles; set => itsLocalRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => itsParent == null ? itsLocalPosition : itsParent.TransformPoint(itsLocalPosition);
            set => itsLocalPosition = itsParent == null ? value : itsParent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => itsParent == null ? itsLocalRotation : itsParent.rotation * itsLocalRotation;
            set => localRotation = itsParent == null ? value : Quaternion.Inverse(itsParent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        // Scale is kept but not applied: the game never scales a transform.
        public Vector3 TransformPoint(Vector3 p) => rotation * p + position;
        public Vector3 InverseTransformPoint(Vector3 p) => Quaternion.Inverse(rotation) * (p - position);
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public Vector3 InverseTransformDirection(float x, float y, float z) => InverseTransformDirection(new Vector3(x, y, z));

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = itsLocalRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = itsLocalRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta;
        /// <summary>
        /// The size is written straight into sizeDelta in this stub, unlike Unity, where sizeDelta
        /// is worked out from the size and the anchors' share of the parent's size. The two agree
        /// only when the anchors on that axis coincide; for example, stretched anchors over a
        /// 200-wide parent with a size of 50 give 50 here but -150 in Unity.
        /// </summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }
}
