// Stand-in for Unity's player loop and scene loading (UnityEngine.SceneManagement), with the few
// host-side members (Host) that a program without the editor needs: register scene builders and
// Resources assets, set the save folder, name layers, press keys, run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Host-side members, not Unity's.</summary>
    public static class Host
    {
        public static void RegisterScene(string name, Action build) => Engine.builders[name] = build;
        public static void RegisterResource(string name, Object asset) => Resources.assets[name] = asset;
        public static void SetSaveFolder(string folder) => Application.persistentDataPath = folder;
        public static void NameLayer(int layer, string name) => LayerMask.names[layer] = name;
        public static void PressKey(KeyCode key) => Input.pressed.Add(key);
        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames; i++) Engine.Frame();
        }
    }

    internal static class Engine
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour target, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object target, double at)> timedDestroys = new List<(Object, double)>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string sceneToLoad;
        static bool building;
        internal static bool SceneOpen;
        internal static string SceneName;
        static int frame, fixedSteps;
        internal static double Now => frame / 60.0;

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.inScene && !building) Awake(mb);
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(o => o.Alive && o.inScene).ToList();

        internal static IEnumerable<T> Live<T>() where T : Behaviour =>
            SceneObjects().SelectMany(o => o.components).OfType<T>().Where(c => c.enabled && c.Alive).ToList();

        // ---------- calls by name ----------
        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            }
            return methods[(type, name)] = m;
        }

        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Method(mb.GetType(), name);
            // A missing method is skipped without a word, while Unity's SendMessage with its
            // default option and animation events log an error when nothing receives them.
            if (m == null) return;
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>A message reaches the enabled behaviours of one object, private methods too.</summary>
        internal static void SendMessage(GameObject go, string name, object arg = null)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.enabled && mb.Alive) Call(mb, name, arg);
            }
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        internal static void AwakeAll(GameObject go)
        {
            if (!go.inScene || building) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Awake(mb);
            foreach (Transform child in go.transform.children.ToList()) AwakeAll(child.gameObject);
        }

        // ---------- Instantiate and Destroy ----------
        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, map);
            foreach (Object o in map.Values)
            {
                if (o is Component c) Remap(c, map);
            }
            copy.transform.parentTransform = null;
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue)
            {
                copy.transform.localPosition = position.Value;
                copy.transform.localRotation = rotation;
            }
            MarkScene(copy, parent != null ? parent.gameObject.inScene : SceneOpen);
            AwakeAll(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(map.Count == 0 ? original.name + "(Clone)" : original.name, true) { tag = original.tag, layer = original.layer };
            map[original] = go;
            foreach (Component c in original.components)
            {
                if (!c.Alive) continue;
                Component copy = (Component)c.ShallowCopy();
                if (copy is MonoBehaviour mb) mb.awoken = mb.started = false;
                copy.OnClone();
                go.Attach(copy);
                map[c] = copy;
                if (copy is Transform t) go.transform = t;
            }
            objects.Add(go);
            foreach (Transform child in original.transform.children)
            {
                if (!child.Alive) continue;
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        /// <summary>References into the original hierarchy point at the clone's own objects.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name.Contains("<gameObject>") || f.Name == "parentTransform" || f.Name == "children") continue;
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                }
            }
        }

        static void MarkScene(GameObject go, bool inScene)
        {
            go.inScene = inScene;
            foreach (Transform child in go.transform.children) MarkScene(child.gameObject, inScene);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (t <= 0) destroyQueue.Add(obj);
            else timedDestroys.Add((obj, Now + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.parentTransform?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        // ---------- coroutines and Invoke ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.steppedFrame = frame;
            bool more;
            try
            {
                more = co.owner.Alive && co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co.done = true;
                return;
            }
            co.waitFor = co.routine.Current;
            if (co.waitFor is WaitForSeconds w) co.resumeAt = Now + w.seconds;
        }

        static bool Ready(Coroutine co)
        {
            if (co.done || co.steppedFrame == frame) return false;
            if (!co.owner.Alive) { co.done = true; return false; }
            if (co.waitFor is WaitForSeconds) return Now >= co.resumeAt - 1e-6;
            if (co.waitFor is Coroutine inner) return inner.done;
            return true;
        }

        internal static void Invoke(MonoBehaviour target, string method, float time) => invokes.Add((target, method, Now + time));

        static void RunCoroutinesAndInvokes()
        {
            bool stepped = true;
            while (stepped)
            {
                stepped = false;
                foreach (Coroutine co in coroutines.ToList())
                {
                    if (!Ready(co)) continue;
                    Step(co);
                    stepped = true;
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var inv in invokes.Where(i => Now >= i.at - 1e-6).ToList())
            {
                invokes.Remove(inv);
                if (inv.target.Alive) Call(inv.target, inv.method);
            }
        }

        // ---------- the frame ----------
        static void CallStarts()
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
            {
                if (mb.started || !mb.awoken) continue;
                mb.started = true;
                Call(mb, "Start");
            }
        }

        static void CallAll(string name)
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
            {
                if (mb.started && mb.Alive && mb.enabled) Call(mb, name);
            }
        }

        internal static void Frame()
        {
            frame++;
            Input.down.Clear();
            Input.down.UnionWith(Input.pressed);
            Input.pressed.Clear();
            int due = 5 * frame / 6;
            while (fixedSteps < due)
            {
                fixedSteps++;
                Time.deltaTime = Time.fixedDeltaTime;
                CallStarts();
                CallAll("FixedUpdate");
                Physics2D.Step();
            }
            // Every frame lasts exactly 1/60 s and Now is frame / 60, unlike Unity, whose
            // deltaTime follows measured time.
            Time.deltaTime = 1f / 60;
            CallStarts();
            CallAll("Update");
            RunCoroutinesAndInvokes();
            foreach (Animator a in Live<Animator>()) a.Advance(Time.deltaTime);
            CallAll("LateUpdate");
            foreach (var d in timedDestroys.Where(d => Now >= d.at - 1e-6).ToList())
            {
                timedDestroys.Remove(d);
                destroyQueue.Add(d.target);
            }
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            objects.RemoveAll(o => o.destroyed);
            if (sceneToLoad != null) LoadNow();
        }

        internal static void LoadScene(string name) { sceneToLoad = name; }

        static void LoadNow()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject go in objects.Where(o => o.inScene).ToList()) MarkDestroyed(go);
            objects.RemoveAll(o => o.destroyed);
            coroutines.Clear();
            invokes.Clear();
            timedDestroys.Clear();
            Physics2D.Clear();
            SceneOpen = true;
            SceneName = name;
            building = true;
            try
            {
                // A name with no registered builder throws here, while Unity's LoadScene logs an
                // error for a scene it cannot load.
                builders[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.Where(o => o.inScene && o.transform.parent == null).ToList()) AwakeAll(go);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.SceneName };
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Stand-in for Unity's AudioMixer; the game only names the namespace.</summary>
    public class AudioMixer : Object { }
}
