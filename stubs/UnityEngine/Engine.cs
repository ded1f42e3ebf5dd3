// Stand-in for Unity's player loop: frames, messages by name, coroutines, Instantiate, scenes, and the runner that a host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int frame;
            public bool endOfFrame, done;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Action> afterFrame = new List<Action>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pendingScene;
        static readonly List<Component> pendingAwake = new List<Component>();
        static bool loading;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> ActiveObjects() => objects.Where(g => g.activeInHierarchy).ToList();

        internal static string PathOf(GameObject g) => g.transform._parent == null ? g.name : PathOf(g.transform._parent.gameObject) + "/" + g.name;
        internal static bool Matches(GameObject g, string path) =>
            path.Contains("/") ? (PathOf(g) == path || PathOf(g).EndsWith("/" + path)) : g.name == path;

        /// <summary>A message by name, as Unity sends it: private ones and base classes' count, the most derived wins.</summary>
        internal static void Send(Behaviour c, string name, object arg = null)
        {
            var type = c.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e)
            {
                Exception inner = e;
                while (inner is TargetInvocationException && inner.InnerException != null) inner = inner.InnerException;
                Debug.LogException(inner);
            }
        }

        internal static void Awaken(Component c)
        {
            if (loading) { pendingAwake.Add(c); return; }
            if (c.awoken) return;
            c.awoken = true;
            if (!(c is Behaviour b)) return;
            Send(b, "Awake");
            if (b.isActiveAndEnabled) Send(b, "OnEnable");
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (was != now) Walk(g, now);
        }
        static void Walk(GameObject g, bool now)
        {
            foreach (var c in g.components.ToList())
            {
                if (now && !c.awoken) Awaken(c);
                else if (c.awoken && c is Behaviour b && b.enabled) Send(b, now ? "OnEnable" : "OnDisable");
            }
            foreach (var child in g.transform.children.ToList())
                if (child.gameObject.activeSelf) Walk(child.gameObject, now);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            Advance(r);
            if (!r.done) routines.Add(r);
            return new Coroutine();
        }
        static void Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) { r.done = true; return; }
            }
            catch (Exception e) { Debug.LogException(e); r.done = true; return; }
            var y = r.body.Current;
            r.frame = Time.frameCount;
            r.endOfFrame = y is WaitForEndOfFrame;
            // Any other yielded value waits just one frame here, including a Coroutine from
            // StartCoroutine, while Unity waits for a yielded coroutine to finish.
            r.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
        }
        static void StepRoutines(bool endOfFrame)
        {
            foreach (var r in routines.ToList())
            {
                if (r.done) continue;
                if (!r.owner.IsAlive || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
                if (r.endOfFrame != endOfFrame) continue;
                if (!endOfFrame && (r.frame == Time.frameCount || Time.time < r.resumeAt - 1e-5f)) continue;
                Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        internal static List<Behaviour> Behaviours() =>
            ActiveObjects().SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.awoken && b.isActiveAndEnabled).ToList();

        /// <summary>
        /// Each frame sends only Start and Update. This stub never sends LateUpdate or FixedUpdate,
        /// while Unity sends LateUpdate every frame and FixedUpdate on its physics steps.
        /// </summary>
        internal static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            foreach (var b in Behaviours())
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
            foreach (var b in Behaviours())
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            StepRoutines(false);
            foreach (var b in Behaviours()) b.EngineUpdate(dt);
            StepRoutines(true);
            foreach (var a in afterFrame.ToList()) a();
            afterFrame.Clear();
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        /// <summary>
        /// Destroying sends neither OnDisable nor OnDestroy here, unlike Unity, which sends them to
        /// the destroyed object's behaviours. A Transform is also removed from its object here,
        /// while Unity refuses to destroy a Transform.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (!(o is GameObject g))
            {
                o.destroyed = true;
                return;
            }
            if (g.destroyed) return;
            foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
            g.destroyed = true;
            g.transform._parent?.children.Remove(g.transform);
            foreach (var comp in g.components) comp.destroyed = true;
            objects.Remove(g);
        }

        internal static void LoadNow(string name)
        {
            foreach (var g in objects.Where(g => g.transform._parent == null && !g.keep && !g.asset).ToList()) DestroyNow(g);
            // The current scene's objects are already destroyed by this point, so an unknown name
            // leaves an empty scene, while Unity logs the error and keeps the current scene.
            if (!builders.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded."); return; }
            Application.loadedLevelName = name;
            loading = true;
            try { build(); }
            finally { loading = false; }
            var list = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (var c in list)
                if (c.IsAlive && c.gameObject.activeInHierarchy) Awaken(c);
        }

        /// <summary>Deep copy of a GameObject with its children and components; references inside the copy point into it.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var copy = CopyTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            copy._name = source.name + "(Clone)";
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            if (copy.activeInHierarchy) Walk(copy, true);
            return (Object)map[original];
        }
        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var g = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            g.activeSelfField = source.activeSelfField;
            g.tag = source.tag;
            map[source] = g;
            foreach (var c in source.components)
            {
                if (c is Transform) { map[c] = g.transform; continue; }
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(g);
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
            {
                var cg = CopyTree(child.gameObject, map);
                cg.transform._parent = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }
        /// <summary>The fields Unity would serialize: public or [SerializeField], not [NonSerialized].</summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly)
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }
        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out var mapped)) return mapped;
            if (v is Events.UnityEventBase e) return e.CopyFor(x => Remap(x, map));
            if (v is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
                return copy;
            }
            // Any other value is shared by reference between the original and the copy, including
            // a List or a plain class instance. Unity's Instantiate gives the copy its own
            // serialized lists and objects, with references into the copied hierarchy remapped
            // there too.
            return v;
        }

        internal static void Reset()
        {
            foreach (var g in objects.ToList()) DestroyNow(g);
            objects.Clear();
            routines.Clear();
            destroyQueue.Clear();
            afterFrame.Clear();
            pendingAwake.Clear();
            pendingScene = null;
            Time.time = 0;
            Time.frameCount = 0;
            Input.axes.Clear();
            Random.InitState(0);
            Resources.cache.Clear();
            PlayerPrefs.values = null;
        }

        /// <summary>Active objects that are not scaled to nothing, in hierarchy order.</summary>
        internal static List<GameObject> Visible()
        {
            var list = new List<GameObject>();
            void Add(GameObject g)
            {
                if (!g.activeInHierarchy || g.transform.localScale.x == 0) return;
                list.Add(g);
                foreach (var c in g.transform.children) Add(c.gameObject);
            }
            foreach (var g in objects.Where(g => g.transform._parent == null).ToList()) Add(g);
            return list;
        }
    }

    /// <summary>
    /// The runner a host (the example, the tests) drives: scenes, frames, pause, input, clicks, the GUI pass,
    /// and the screen as text.
    /// </summary>
    public static class Host
    {
        public static void RegisterScene(string name, Action build) => Engine.builders[name] = build;
        /// <summary>A fresh start: everything goes, saves are read again from disk, then the scene loads.</summary>
        public static void Start(string scene)
        {
            Engine.Reset();
            Engine.LoadNow(scene);
        }
        public static void Frame(float deltaTime = 1f / 30f) => Engine.Frame(deltaTime);
        public static void Wait(float seconds, float deltaTime = 1f / 30f)
        {
            for (int i = Mathf.CeilToInt(seconds / deltaTime - 1e-3f); i > 0; i--) Engine.Frame(deltaTime);
        }
        public static void LoadScene(string name) => Engine.pendingScene = name;
        public static void Pause(bool paused)
        {
            foreach (var b in Engine.Behaviours()) Engine.Send(b, "OnApplicationPause", paused);
        }
        public static void SetAxis(string name, float value) => Input.axes[name] = value;
        /// <summary>A prefab: an object outside the scene, never awake; Instantiate makes live copies.</summary>
        public static GameObject NewPrefab(string name, bool ui = false)
        {
            var g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            g.asset = true;
            return g;
        }
        /// <summary>Clicks the first visible object with that name or path end ("name#2": the second); false if there is none.</summary>
        public static bool Click(string path)
        {
            int hash = path.LastIndexOf('#'), n = 1;
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out n)) path = path.Substring(0, hash);
            var g = Engine.Visible().Where(x => Engine.Matches(x, path)).Skip(Math.Max(n, 1) - 1).FirstOrDefault();
            if (g == null) return false;
            try
            {
                foreach (var h in g.components.OfType<IPointerClickHandler>().ToList()) h.OnPointerClick(new PointerEventData());
                g.GetComponent<Button>()?.Press();
            }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }
        /// <summary>One GUI pass: what OnGUI drew, a line each; a button labelled `press` reports a click.</summary>
        public static List<string> Gui(string press = null)
        {
            GUI.drawn.Clear();
            GUI.press = press;
            foreach (var b in Engine.Behaviours()) Engine.Send(b, "OnGUI");
            GUI.press = null;
            return GUI.drawn.ToList();
        }
        /// <summary>The visible texts, buttons, input fields and animated models, a line each.</summary>
        public static string ScreenText()
        {
            var lines = new List<string> { "== " + Application.loadedLevelName + " ==" };
            foreach (var g in Engine.Visible())
            {
                var parentButton = g.transform._parent?.gameObject.GetComponent<Button>();
                var text = g.GetComponent<Text>();
                var button = g.GetComponent<Button>();
                var input = g.GetComponent<InputField>();
                var anim = g.GetComponent<Animation>();
                if (button != null)
                {
                    var label = g.transform.children.Select(c => c.gameObject.GetComponent<Text>()).FirstOrDefault(t => t != null);
                    lines.Add("[" + g.name + (label != null && label.text != "" ? ": " + label.text : "") + (button.enabled ? "]" : " (off)]"));
                }
                else if (text != null && text.enabled && text.text != "" && parentButton == null)
                    lines.Add(g.name + ": " + text.text.Replace("\n", " "));
                if (input != null) lines.Add(g.name + ": <" + input.text + ">");
                if (anim != null && anim.Current != null)
                {
                    var p = g.transform.position;
                    lines.Add(g.name + ": " + anim.Current + " at (" + p.x.ToString("0.0") + ", " + p.z.ToString("0.0") + ")");
                }
            }
            return string.Join(Environment.NewLine, lines);
        }
    }
}
