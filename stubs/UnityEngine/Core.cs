// Stand-in for UnityEngine's Object, GameObject, Component, Behaviour and MonoBehaviour: a plain
// object model that runs the game's scripts (messages by name, activation, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b) {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object o) {
            return o is Object ? this == (Object)o : o == null && !this;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// Gives the bare name here, unlike Unity, which adds the type in parentheses after the
        /// name.
        /// </summary>
        public override string ToString() {
            return name;
        }

        public static void Destroy(Object obj) {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t) {
            if (obj) Engine.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object obj) {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root.gameObject.keep = true;
        }

        public static Object Instantiate(Object original) {
            GameObject go = original as GameObject ?? ((Component)original).gameObject;
            return Instantiate(original, go.transform.position, go.transform.rotation);
        }

        // Deep copy of the hierarchy; references that point inside it are remapped to the copies.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<GameObject> copies = new List<GameObject>();
            CloneTree(source, map, copies);
            foreach (object copy in map.Values) Remap(copy, map);
            GameObject root = (GameObject)map[source];
            root.transform.parentTransform = null;
            root.name = source.name + "(Clone)";
            root.transform.position = position;
            root.transform.rotation = rotation;
            foreach (GameObject go in copies) Engine.objects.Add(go);
            if (root.activeSelf) Engine.Activate(root);
            return (Object)map[original];
        }

        static void CloneTree(GameObject source, Dictionary<object, object> map, List<GameObject> copies) {
            // This copies every field, private and unserialized ones included. Dictionaries and
            // other collections that are not lists stay shared with the original. Unity differs:
            // it copies only serialized fields and gives the others their initial values.
            GameObject go = (GameObject)source.MemberwiseClone();
            go.keep = false;
            go.prefab = false;
            map[source] = go;
            copies.Add(go);
            foreach (Component c in source.components) {
                Component copy = (Component)c.MemberwiseClone();
                copy.awoken = false;
                copy.started = false;
                copy.coroutines = new List<Coroutine>();
                map[c] = copy;
            }
            foreach (Transform child in source.transform) CloneTree(child.gameObject, map, copies);
        }

        static void Remap(object copy, Dictionary<object, object> map) {
            for (Type t = copy.GetType(); t != null && t != typeof(object); t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object v = f.GetValue(copy);
                    if (v == null || f.FieldType == typeof(List<Coroutine>)) continue;
                    object mapped;
                    if (v is Object && map.TryGetValue(v, out mapped)) {
                        f.SetValue(copy, mapped);
                    } else if (v is Array && !(v is string)) {
                        Array a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++) {
                            object e = a.GetValue(i);
                            if (e != null && map.TryGetValue(e, out mapped)) a.SetValue(mapped, i);
                        }
                        f.SetValue(copy, a);
                    } else if (v is IList && v.GetType().IsGenericType) {
                        IList list = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in (IList)v) list.Add(e != null && map.TryGetValue(e, out mapped) ? mapped : e);
                        f.SetValue(copy, list);
                    }
                }
            }
        }
    }

    public sealed class GameObject : Object {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;
        internal bool prefab;
        Transform mTransform;

        public GameObject() : this("New Game Object") {
        }

        public GameObject(string name) {
            this.name = name;
            mTransform = new Transform();
            mTransform.go = this;
            components.Add(mTransform);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !prefab && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public void SetActive(bool value) {
            if (value == active) return;
            if (value) {
                active = true;
                if (activeInHierarchy) Engine.Activate(this);
            } else {
                bool was = activeInHierarchy;
                active = false;
                if (was) Engine.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(string className) {
            return AddComponent(Engine.FindType(className));
        }

        public Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy && !Engine.building) Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>() where T : Component {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type) {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && c) return c;
            return null;
        }

        public Component GetComponent(string type) {
            Type t = Engine.FindType(type);
            return t == null ? null : GetComponent(t);
        }

        public T[] GetComponents<T>() where T : Component {
            List<T> list = new List<T>();
            foreach (Component c in components) if (c is T && c) list.Add((T)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
            List<T> list = new List<T>();
            if (includeInactive || activeInHierarchy) list.AddRange(GetComponents<T>());
            foreach (Transform child in transform) list.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return list.ToArray();
        }

        public void SendMessage(string methodName) {
            SendMessage(methodName, null);
        }

        // Calls the method on every script of the object, as Unity does for an active object.
        public void SendMessage(string methodName, object value) {
            if (!activeInHierarchy) return;
            // When no script has the method, nothing happens here, unlike Unity, whose default
            // option logs an error for a message with no receiver.
            foreach (Component c in components.ToArray()) {
                if (c is MonoBehaviour) Engine.Call(c, methodName, value);
            }
        }

        public static GameObject Find(string name) {
            string[] path = name.Split(new char[] { '/' }, 2);
            foreach (GameObject go in Engine.objects.ToArray()) {
                if (go.name != path[0] || !go.activeInHierarchy || !go) continue;
                if (path.Length == 1) return go;
                Transform t = go.transform.Find(path[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.objects) if (go.tag == tag && go.activeInHierarchy && go) list.Add(go);
            return list.ToArray();
        }
    }

    public class Component : Object {
        internal GameObject go;
        internal bool awoken;
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public Renderer renderer { get { return go.renderer; } }
        public Collider collider { get { return go.collider; } }
        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public Light light { get { return go.light; } }
        public ParticleSystem particleSystem { get { return go.particleSystem; } }
        public AudioSource audio { get { return go.audio; } }
        public Animation animation { get { return go.animation; } }
        public Camera camera { get { return go.camera; } }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component {
        bool isEnabled = true;

        public bool enabled {
            get { return isEnabled; }
            set {
                if (value == isEnabled) return;
                isEnabled = value;
                if (!awoken || !go.activeInHierarchy) return;
                Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value) {
            return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, value), methodName);
        }

        public void StopCoroutine(string methodName) {
            foreach (Coroutine c in coroutines) if (c.methodName == methodName) c.done = true;
        }

        public void StopAllCoroutines() {
            foreach (Coroutine c in coroutines) c.done = true;
        }

        public void Invoke(string methodName, float time) {
            Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Time.time + time });
        }

        public void CancelInvoke(string methodName) {
            Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        }
    }
}
