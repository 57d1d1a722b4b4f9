// Stand-in for the Unity player's loop: scene and assets, messages, frames, coroutines, destruction,
// and the host's side (screen, pointer, what a frame drew, the PlayerPrefs file, a fresh start).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<Assembly, Dictionary<FieldInfo, object>> statics = new Dictionary<Assembly, Dictionary<FieldInfo, object>>();
        static bool building;
        static Vector2 pointer;
        static bool pointerDown;
        static bool pointerTouch;

        internal static int frame;
        internal static readonly List<string> drawn = new List<string>();

        /// <summary>Set when the game calls Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        // ---- host side ----

        /// <summary>Starts afresh: no objects, assets, time or prefs, and the game's statics as they first were.</summary>
        public static void Reset(Assembly game)
        {
            foreach (GameObject g in scene)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            scene.Clear();
            toDestroy.Clear();
            routines.Clear();
            assets.Clear();
            drawn.Clear();
            frame = 0;
            QuitRequested = false;
            pointerDown = false;
            pointerTouch = false;
            Time.Reset();
            Input.Next(Vector3.zero, false, false);
            GUI.color = Color.white;
            Physics.Reset();
            PlayerPrefs.Open(null);
            // Random restarts from seed 1 on every Reset, so runs repeat exactly; Unity seeds its
            // generator differently on each launch.
            Random.source = new System.Random(1);

            if (!statics.TryGetValue(game, out var saved))
            {
                saved = new Dictionary<FieldInfo, object>();
                foreach (Type t in game.GetTypes().Where(t => !t.ContainsGenericParameters))
                {
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) saved[f] = f.GetValue(null);
                }
                statics[game] = saved;
            }
            foreach (var entry in saved) entry.Key.SetValue(null, entry.Value);
        }

        public static void SetScreen(int width, int height, float dpi)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.dpi = dpi;
        }

        public static void SetPrefsFile(string path) => PlayerPrefs.Open(path);

        /// <summary>Builds a scene: what <paramref name="build"/> creates gets its messages only once all is wired.</summary>
        public static void LoadScene(Action build)
        {
            int first = scene.Count;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject g in scene.Skip(first).ToList())
                if (g.transform.parent == null) Refresh(g);
        }

        /// <summary>Makes an object an asset that Resources.Load finds by its name; an asset gets no messages.</summary>
        public static void RegisterAsset(Object asset)
        {
            if (asset is GameObject root)
                foreach (GameObject g in root.Hierarchy())
                {
                    g.isAsset = true;
                    scene.Remove(g);
                }
            assets[asset.name] = asset;
        }

        /// <summary>The pointer for the next frame, in GUI points (origin top left); a touch also moves the mouse.</summary>
        public static void Pointer(float x, float y, bool down, bool touch)
        {
            pointer = new Vector2(x, y);
            pointerDown = down;
            pointerTouch = touch;
        }

        public static void Frame()
        {
            frame++;
            Time.Advance();
            Input.Next(new Vector3(pointer.x, Screen.height - pointer.y, 0), pointerDown, pointerTouch);
            GUI.NextFrame();
            RunStarts();
            // FixedUpdate and the physics step run exactly once per frame here, and not at all
            // while timeScale is 0. Unity instead runs them as many times as its fixed timestep
            // fits into the elapsed time, which can be zero or several times a frame.
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Step(LiveObjects());
            }
            RunStarts();
            Each("Update");
            foreach (Coroutine c in routines.ToArray())
            {
                if (!routines.Contains(c)) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) routines.Remove(c);
                else if (c.Ready(frame)) Step(c);
            }
            Each("LateUpdate");
            drawn.Clear();
            // OnGUI runs once per frame here. Unity calls it several times a frame, once per GUI
            // event such as layout, repaint and input.
            Each("OnGUI");
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                Destroy(o, true);
            }
        }

        /// <summary>The player stops: OnApplicationQuit to every live behaviour.</summary>
        public static void Quit() => Each("OnApplicationQuit");

        /// <summary>What the last frame showed: its GUI calls, then each enabled renderer the main camera sees.</summary>
        public static List<string> Shown()
        {
            List<string> lines = new List<string>(drawn);
            Camera cam = Camera.main;
            if (cam == null) return lines;
            foreach (GameObject g in LiveObjects())
            {
                Renderer r = g.renderer;
                if (r == null || !r.enabled) continue;
                Vector3 p = cam.WorldToScreenPoint(g.transform.position);
                if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
                    lines.Add($"Renderer {g.name} at ({p.x:F0},{Screen.height - p.y:F0})");
            }
            return lines;
        }

        // ---- the engine's side ----

        internal static List<GameObject> LiveObjects() => scene.FindAll(g => !g.destroyed && g.activeInHierarchy);

        internal static void Created(GameObject g) => scene.Add(g);

        internal static Object LoadAsset(string name, Type type)
        {
            return assets.TryGetValue(name, out Object o) && (type == null || type.IsInstanceOfType(o)) ? o : null;
        }

        internal static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }

        // As Unity's serializer does, a behaviour's public GUIStyle fields are never null.
        internal static void InitFields(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null) f.SetValue(c, new GUIStyle());
        }

        // Awake, OnEnable and OnDisable for what became active or inactive at or below root.
        internal static void Refresh(GameObject root)
        {
            if (building || root.isAsset) return;
            foreach (GameObject g in root.Hierarchy())
            {
                bool on = g.activeInHierarchy && !g.destroyed;
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour m) || m.destroyed) continue;
                    if (on && !m.awoken)
                    {
                        m.awoken = true;
                        Call(m, "Awake");
                    }
                    bool live = on && m.enabled && !m.destroyed;
                    if (live && !m.live)
                    {
                        m.live = true;
                        Call(m, "OnEnable");
                    }
                    else if (!live && m.live)
                    {
                        m.live = false;
                        Call(m, "OnDisable");
                    }
                }
                if (!on) routines.RemoveAll(r => r.owner.gameObject == g);
            }
        }

        internal static void Destroy(Object o, bool now)
        {
            if ((object)o == null || o.destroyed) return;
            if (!now)
            {
                if (!toDestroy.Contains(o)) toDestroy.Add(o);
                return;
            }
            if (o is GameObject root)
            {
                List<GameObject> all = root.Hierarchy();
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour m) Gone(m);
                root.transform.parentTransform?.children.Remove(root.transform);
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                    scene.Remove(g);
                    routines.RemoveAll(r => r.owner.gameObject == g);
                }
            }
            else if (o is Component comp)
            {
                if (comp is MonoBehaviour m) Gone(m);
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                routines.RemoveAll(r => r.owner == comp);
            }
            else o.destroyed = true;
        }

        // OnDisable if it was live, then OnDestroy if it had awoken.
        static void Gone(MonoBehaviour m)
        {
            if (m.live)
            {
                m.live = false;
                Call(m, "OnDisable");
            }
            if (m.awoken) Call(m, "OnDestroy");
        }

        // Clones the whole hierarchy: public fields copied, references into it pointed at the clones.
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> all = source.Hierarchy();
            foreach (GameObject g in all)
            {
                GameObject clone = new GameObject(g.name) { layer = g.layer, tag = g.tag, activeSelf = g.activeSelf };
                map[g] = clone;
                map[g.transform] = clone.transform;
                foreach (Component c in g.components.Skip(1))
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType());
                    copy.gameObject = clone;
                    clone.components.Add(copy);
                    map[c] = copy;
                }
            }
            foreach (GameObject g in all)
            {
                GameObject clone = (GameObject)map[g];
                clone.transform.localPos = g.transform.localPos;
                clone.transform.localRot = g.transform.localRot;
                clone.transform.localScale = g.transform.localScale;
                if (g != source)
                {
                    clone.transform.parentTransform = (Transform)map[g.transform.parentTransform];
                    clone.transform.parentTransform.children.Add(clone.transform);
                }
                for (int i = 1; i < g.components.Count; i++) CopyFields(g.components[i], clone.components[i], map);
            }
            GameObject root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            root.transform.localPos = position;
            root.transform.localRot = rotation;
            Refresh(root);
            return map[original];
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (engine || f.IsPublic) f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object clone) ? clone : o;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        /// <summary>
        /// DoNotWrapExceptions lets an exception from a message escape Frame itself, so the
        /// behaviours after it miss that message. Unity logs such an exception and goes on calling
        /// the rest.
        /// </summary>
        static void Call(Component c, string name) => Find(c.GetType(), name, 0)?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);

        // A message as BroadcastMessage sends it: a method that takes no parameter is called without the argument.
        internal static void Send(Component c, string name, object argument)
        {
            MethodInfo m = argument == null ? null : Find(c.GetType(), name, 1);
            if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, new[] { argument }, null);
            else Call(c, name);
        }

        internal static void SendPhysics(Component c, string name, object argument)
        {
            foreach (Component other in c.gameObject.components.ToArray())
                if (other is MonoBehaviour && !other.destroyed)
                    Find(other.GetType(), name, 1)?.Invoke(other, BindingFlags.DoNotWrapExceptions, null, new[] { argument }, null);
        }

        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour m in Behaviours())
                    if (m.live && !m.started)
                    {
                        m.started = true;
                        Call(m, "Start");
                        any = true;
                    }
            }
        }

        static void Each(string name)
        {
            foreach (MonoBehaviour m in Behaviours())
                if (m.live && m.started) Call(m, name);
        }

        static List<MonoBehaviour> Behaviours() => scene.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                routines.Remove(c);
                return;
            }
            c.Wait(c.routine.Current, frame);
        }
    }
}
