// Stand-in for Unity's player loop, Time, Application, coroutines and WWW: the host registers
// scenes, loads them and runs frames of simulated time; each frame wakes, starts and updates the
// scripts, steps the physics, resumes coroutines and invokes, and destroys what was destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

    public static class Engine {
        internal class Invocation {
            public MonoBehaviour target;
            public string method;
            public float at;
        }

        public const float frameStep = 1f / 30f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static bool building;
        static List<Coroutine> running = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingLevel;
        static Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static void Print(string line) {
            Console.WriteLine(line);
        }

        public static void RegisterScene(string name, Action build) {
            scenes[name] = build;
        }

        // Every live object, the kept ones too, for the host's listing.
        public static GameObject[] Objects() {
            return objects.ToArray();
        }

        // Takes an object out of the scene: it is a prefab, copied by Instantiate.
        public static GameObject Prefab(GameObject go) {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
                t.gameObject.prefab = true;
                objects.Remove(t.gameObject);
            }
            return go;
        }

        // Builds a scene the way Unity loads one: the objects are all wired before any Awake. The old
        // scene goes newest root first, so that what an OnDisable or OnDestroy reaches still stands.
        public static void LoadScene(string name) {
            GameObject[] old = objects.ToArray();
            for (int i = old.Length - 1; i >= 0; i--) if (old[i].transform.parent == null && !old[i].keep) Destroy(old[i]);
            Application.loadedLevelName = name;
            List<GameObject> kept = new List<GameObject>(objects);
            building = true;
            try {
                scenes[name]();
            } finally {
                building = false;
            }
            foreach (GameObject go in objects.ToArray()) {
                if (go.transform.parent == null && go.activeInHierarchy && !kept.Contains(go)) Activate(go);
            }
        }

        // Clears everything: a new start of the player, for tests.
        public static void Reset() {
            foreach (GameObject go in objects.ToArray()) Destroy(go);
            objects.Clear();
            invokes.Clear();
            running.Clear();
            doomed.Clear();
            pendingLevel = null;
            Time.Reset();
            Physics.Reset();
        }

        public static void Frame() {
            Time.Advance();
            // Physics moves once per frame by the scaled frame time, and no script's FixedUpdate
            // is ever called, unlike Unity, which steps physics and FixedUpdate on a fixed
            // timestep apart from the frame rate.
            Physics.Simulate(Time.deltaTime);
            foreach (MonoBehaviour b in Behaviours()) {
                if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                object r = Call(b, "Start", null);
                if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, null);
            }
            foreach (MonoBehaviour b in Behaviours()) {
                if (b.started && b.enabled && b && b.gameObject.activeInHierarchy) Call(b, "Update", null);
            }
            ResumeCoroutines(false);
            foreach (MonoBehaviour b in Behaviours()) {
                if (b.started && b.enabled && b && b.gameObject.activeInHierarchy) Call(b, "LateUpdate", null);
            }
            ResumeCoroutines(true);
            foreach (Invocation i in invokes.ToArray()) {
                if (i.at > Time.time) continue;
                invokes.Remove(i);
                if (i.target) Call(i.target, i.method, null);
            }
            foreach (KeyValuePair<Object, float> d in doomed.ToArray()) {
                if (d.Value > Time.time) continue;
                doomed.Remove(d);
                Destroy(d.Key);
            }
            Input.ClearFrame();
            if (pendingLevel != null) {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        public static void Run(float seconds) {
            for (float t = 0; t < seconds; t += frameStep) Frame();
        }

        static List<MonoBehaviour> Behaviours() {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray()) {
                foreach (Component c in go.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            }
            return list;
        }

        internal static void RequestLevel(string name) {
            // An unknown scene throws here, at the call; Unity logs an error and keeps the current
            // level.
            if (!scenes.ContainsKey(name)) throw new ArgumentException("no scene " + name);
            pendingLevel = name;
        }

        internal static Type FindType(string name) {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
                t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
                if (t != null) break;
            }
            types[name] = t;
            return t;
        }

        // Calls a method by name, private ones too, with or without its one argument.
        public static object Call(object target, string methodName, object value) {
            for (Type t = target.GetType(); t != null; t = t.BaseType) {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (m.Name != methodName) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length > 1 || (ps.Length == 0 && value != null) || (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value))) continue;
                    try {
                        return m.Invoke(target, ps.Length == 0 ? null : new object[] { value });
                    } catch (TargetInvocationException e) {
                        // As in Unity, a script's exception is logged and the player goes on.
                        Print("Exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                        return null;
                    }
                }
            }
            return null;
        }

        internal static void Activate(GameObject go) {
            if (!go.activeInHierarchy) return;
            // A child that a script switches on in OnEnable is activated by that call already.
            List<Transform> children = new List<Transform>();
            foreach (Transform child in go.transform) if (child.gameObject.activeSelf) children.Add(child);
            foreach (Component c in go.components.ToArray()) Awaken(c);
            foreach (Transform child in children) Activate(child.gameObject);
        }

        internal static void Awaken(Component c) {
            if (!(c is MonoBehaviour)) return;
            if (!c.awoken) {
                c.awoken = true;
                Call(c, "Awake", null);
            }
            if (((Behaviour)c).enabled && c) Call(c, "OnEnable", null);
        }

        internal static void Deactivate(GameObject go) {
            foreach (Component c in go.components.ToArray()) {
                if (!(c is MonoBehaviour) || !c.awoken) continue;
                foreach (Coroutine co in c.coroutines) co.done = true;
                if (((Behaviour)c).enabled) Call(c, "OnDisable", null);
            }
            foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float t) {
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void Destroy(Object obj) {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go == null) {
                Component c = (Component)obj;
                if (c.awoken && c is Behaviour && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable", null);
                if (c.awoken) Call(c, "OnDestroy", null);
                foreach (Coroutine co in c.coroutines) co.done = true;
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            // Deactivate reaches the children already: off, they are not deactivated again.
            if (go.activeInHierarchy) Deactivate(go);
            go.active = false;
            foreach (Transform child in go.transform) Destroy(child.gameObject);
            foreach (Component c in go.components.ToArray()) {
                if (c.awoken) Call(c, "OnDestroy", null);
                foreach (Coroutine co in c.coroutines) co.done = true;
                c.destroyed = true;
            }
            go.destroyed = true;
            if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
            objects.Remove(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.routine = routine;
            co.methodName = methodName;
            if (routine == null || !owner.gameObject.activeInHierarchy) {
                co.done = true;
                return co;
            }
            owner.coroutines.Add(co);
            running.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co) {
            co.wait = null;
            try {
                if (co.done || !co.routine.MoveNext()) {
                    co.done = true;
                    return;
                }
            } catch (Exception e) {
                Print("Exception: " + e.GetType().Name + ": " + e.Message);
                co.done = true;
                return;
            }
            co.wait = co.routine.Current;
            if (co.wait is WaitForSeconds) ((WaitForSeconds)co.wait).until = Time.time + ((WaitForSeconds)co.wait).seconds;
        }

        static void ResumeCoroutines(bool endOfFrame) {
            foreach (Coroutine co in running.ToArray()) {
                if (co.done) {
                    running.Remove(co);
                    co.owner.coroutines.Remove(co);
                    continue;
                }
                object w = co.wait;
                if ((w is WaitForEndOfFrame) != endOfFrame) continue;
                if (w is WaitForSeconds && ((WaitForSeconds)w).until > Time.time) continue;
                if (w is Coroutine && !((Coroutine)w).done) continue;
                Step(co);
            }
        }
    }

    public class YieldInstruction {
    }

    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object wait;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal float seconds;
        internal float until;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction {
    }

    // Reads a local file at once: the path of the streaming assets is a plain file here.
    public sealed class WWW {
        public byte[] bytes;

        public WWW(string url) {
            // Only a path to an existing local file is read, at once; anything else, a web address
            // too, leaves bytes null. Unity's WWW fetches the address over the network, in the
            // background.
            if (File.Exists(url)) bytes = File.ReadAllBytes(url);
        }
    }

    public static class Time {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float time;
        public static float realtimeSinceStartup;

        internal static void Advance() {
            // Every frame lasts exactly frameStep here, scaled by timeScale; Unity measures
            // deltaTime from the real frame.
            deltaTime = Engine.frameStep * timeScale;
            time += deltaTime;
            realtimeSinceStartup += Engine.frameStep;
        }

        internal static void Reset() {
            timeScale = 1f;
            deltaTime = 0f;
            time = 0f;
            realtimeSinceStartup = 0f;
        }
    }

    public static class Application {
        public static string persistentDataPath = ".";
        public static string streamingAssetsPath = "StreamingAssets";
        public static string loadedLevelName;

        public static void LoadLevel(string name) {
            Engine.Print("Application.LoadLevel(" + name + ")");
            Engine.RequestLevel(name);
        }

        public static void OpenURL(string url) {
            // This only prints; Unity opens the address in the system's browser.
            Engine.Print("Application.OpenURL(" + url + ")");
        }

        public static void Quit() {
            // This only prints and the player runs on; Unity closes the player.
            Engine.Print("Application.Quit");
        }
    }
}
