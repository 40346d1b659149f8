// Stand-in for the Unity engine's player loop, and the small host API that the example and the tests use in
// place of the engine's own player: load a scene through a registered builder, run one frame of a given
// length, set keys, touches, screen size and layers, send OnApplicationPause, mark prefabs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        private static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        private static List<Object> destroyQueue = new List<Object>();
        private static List<Component> wakeQueue;
        private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static string pendingScene;
        internal static int frame;

        /// <summary>Makes the scene of the given name, as the engine loads a scene file.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Set by Application.Quit.</summary>
        public static bool Quitted;
        /// <summary>Exceptions that scripts threw; the engine logs them and goes on.</summary>
        public static List<Exception> Errors = new List<Exception>();

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static List<GameObject> Objects() { return new List<GameObject>(objects); }

        /// <summary>Clears every object, coroutine, key, touch and saved value, as a fresh start of the player.</summary>
        public static void Reset(string playerPrefsPath)
        {
            foreach (GameObject go in Objects())
                if (go.transform.parent == null) destroyTree(go);
            coroutines.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            Physics2D.contacts.Clear();
            Input.Clear();
            Time.timeScale = 1f;
            PlayerPrefs.Open(playerPrefsPath);
            Application.loadedLevelName = null;
            Quitted = false;
            Errors.Clear();
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetLayer(int index, string name) { LayerMask.names[index] = name; }

        /// <summary>Takes the object and its children out of the scene, so it serves as a prefab.</summary>
        public static void Asset(GameObject go) { go.asset = true; }

        public static void PressKey(KeyCode key) { Input.queuedKeys.Add(key); }
        public static void Touch(int finger, float x, float y) { Input.held[finger] = new Vector2(x, y); }
        public static void Release(int finger) { if (Input.held.Remove(finger)) Input.released.Add(finger); }

        public static void ApplicationPause(bool paused)
        {
            foreach (GameObject go in Objects())
                if (go.activeInHierarchy) Send(go, "OnApplicationPause", paused);
        }

        /// <summary>An object by its path from a root ("GUIGame/Hud/PauseButton"), active or not.</summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            foreach (GameObject go in objects)
            {
                if (go.transform.parent != null || go.asset || go.name != names[0]) continue;
                Transform tr = go.transform;
                for (int i = 1; i < names.Length && tr != null; i++) tr = tr.FindChild(names[i]);
                if (tr != null) return tr.gameObject;
            }
            return null;
        }

        /// <summary>The root objects of the scene, for listing it.</summary>
        public static List<GameObject> Roots()
        {
            return objects.FindAll(go => go.transform.parent == null && !go.asset);
        }

        /// <summary>Unloads every object not kept by DontDestroyOnLoad and builds the named scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in Objects())
                if (go.transform.parent == null && !go.dontDestroy && !go.destroyed) destroyTree(go);
            Application.loadedLevelName = name;
            Debug.Log("[scene] " + name);
            wakeQueue = new List<Component>();
            try
            {
                if (SceneBuilder != null) SceneBuilder(name);
            }
            finally
            {
                List<Component> woken = wakeQueue;
                wakeQueue = null;
                foreach (Component c in woken)
                    if (c.gameObject.activeInHierarchy) Wake(c);
            }
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Runs frames of a sixtieth of a second for the given time.</summary>
        public static void Run(float ms)
        {
            for (int i = 0, n = (int)Math.Round(ms * 60f / 1000f); i < n && !Quitted; i++)
                Frame(1000f / 60f);
        }

        /// <summary>
        /// One frame: input, Start, physics, Update, coroutines, LateUpdate, visibility (an enabled renderer in
        /// the main camera's view), destroys, scene load.
        /// </summary>
        public static void Frame(float ms)
        {
            frame++;
            Time.unscaledDeltaTime = ms / 1000f;
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            Input.BeginFrame();

            List<MonoBehaviour> toStart;
            do
            {
                toStart = behaviours().FindAll(b => !b.started);
                foreach (MonoBehaviour b in toStart)
                {
                    if (b.started || !live(b)) continue;
                    b.started = true;
                    Call(b, "Start");
                }
            } while (toStart.Count > 0);
            // Physics steps once per frame, whatever the frame's length, unlike Unity, whose
            // physics runs at a fixed timestep, zero or more times in a frame.
            Physics2D.Step();

            foreach (MonoBehaviour b in behaviours())
                if (b.started && live(b)) Call(b, "Update");

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.steppedFrame == frame) continue;
                if (!co.owner)
                {
                    co.done = true;
                    continue;
                }
                // A coroutine whose object is inactive is only held here and resumes once the
                // object is active again, unlike Unity, which stops every coroutine of a
                // deactivated object.
                if (!co.owner.gameObject.activeInHierarchy) continue;
                object current = co.routine.Current;
                if (current is WaitForSeconds wait)
                {
                    co.waited += Time.deltaTime;
                    if (co.waited < wait.seconds) continue;
                }
                else if (current is Coroutine inner && !inner.done) continue;
                Step(co);
            }
            coroutines.RemoveAll(co => co.done);

            foreach (MonoBehaviour b in behaviours())
                if (b.started && live(b)) Call(b, "LateUpdate");

            Camera cam = Camera.main;
            foreach (GameObject go in Objects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is Renderer r)) continue;
                    bool visible = cam != null && r.enabled && r.bounds.Intersects(cam.ViewBounds());
                    if (visible == r.isVisible) continue;
                    r.isVisible = visible;
                    Send(go, visible ? "OnBecameVisible" : "OnBecameInvisible");
                }
            }

            foreach (Object o in destroyQueue.ToArray())
            {
                if (o is GameObject go) destroyTree(go);
                else if (o is Component c && !c.destroyed)
                {
                    if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            destroyQueue.Clear();

            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        private static bool live(MonoBehaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

        private static List<MonoBehaviour> behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb && mb.enabled) list.Add(mb);
            }
            return list;
        }

        internal static void Destroy(Object obj)
        {
            if (obj) destroyQueue.Add(obj);
        }

        private static void destroyTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform) destroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            go.transform.parent = null;
            objects.Remove(go);
        }

        /// <summary>Awake runs once, when the component is on an active object; during a scene load, after the builder.</summary>
        internal static void Wake(Component c)
        {
            if (wakeQueue != null)
            {
                wakeQueue.Add(c);
                return;
            }
            if (c is MonoBehaviour mb && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        internal static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform child in go.transform) WakeTree(child.gameObject);
        }

        /// <summary>Clones the object with its children and components, pointing references inside it at the clones.</summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = cloneTree(original, null, map);
            clone.name = original.name + "(Clone)";
            foreach (Object copy in map.Values)
            {
                if (!(copy is Component) || copy is Transform) continue;
                for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Only fields whose own type is an engine object are redirected to the
                        // clones. References held in arrays or lists keep pointing at the
                        // original, unlike Unity's Instantiate, which also redirects references
                        // stored in serialized arrays and lists.
                        if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(copy) is Object value && map.TryGetValue(value, out Object mapped))
                            f.SetValue(copy, mapped);
                    }
                }
            }
            WakeTree(clone);
            return clone;
        }

        private static GameObject cloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            go.SetActiveQuietly(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.rotation = src.transform.rotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)c.CloneFields();
                copy.destroyed = false;
                if (copy is MonoBehaviour mb) mb.awoken = mb.started = false;
                if (copy is Renderer r) r.isVisible = false;
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform) cloneTree(child.gameObject, go.transform, map);
            return go;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && found == null) found = m;
            return methods[key] = found;
        }

        /// <summary>Calls a message on the behaviour if its class or a base class has it; an exception is logged.</summary>
        internal static void Call(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), message);
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == args.Length ? args : null);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Send(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, message, args);
        }

        internal static void Step(Coroutine co)
        {
            co.steppedFrame = frame;
            co.waited = 0f;
            try
            {
                if (!co.routine.MoveNext()) co.done = true;
            }
            catch (Exception e)
            {
                co.done = true;
                Errors.Add(e);
                Debug.LogException(e);
            }
        }
    }
}
