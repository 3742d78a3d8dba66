// The host side of the engine stand-in: what Unity's player does around the scripts. It keeps every object,
// sends the lifecycle messages, runs the frame loop (Start, FixedUpdate, Update, coroutines, tweens and clips,
// OnGUI, deferred destroys, level loads), builds the scenes and Resources that the host program registers, fills
// null serialized references of a built scene with blank placeholders, and delivers input and pointer events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        internal static event Action<float> AfterUpdate;
        internal static event Action Resetting;

        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Type[]> _scenes = new Dictionary<string, Type[]>();
        static readonly Dictionary<string, Action<List<GameObject>>> _sceneData = new Dictionary<string, Action<List<GameObject>>>();
        static readonly Dictionary<string, Func<string, Object>> _resources = new Dictionary<string, Func<string, Object>>();
        static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        static string _pendingLevel;
        static int _suspended;
        static float _fixedTime;
        internal static bool creatingDetached;

        /// <summary>Exceptions thrown by the scripts' messages and coroutines; Unity logs them and goes on.</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>Addresses handed to Application.OpenURL.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested { get; internal set; }

        /// <summary>Destroys every object and starts the world anew, with Application's folders set.</summary>
        public static void Reset(string dataPath, string persistentDataPath)
        {
            foreach (GameObject go in _objects.ToList()) if (!go.destroyed) DestroyNow(go);
            _objects.Clear(); _behaviours.Clear(); _destroyQueue.Clear(); _loaded.Clear();
            Errors.Clear(); OpenedUrls.Clear();
            _pendingLevel = null; _suspended = 0; _fixedTime = 0; QuitRequested = false;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            Application.dataPath = dataPath;
            Application.persistentDataPath = persistentDataPath;
            Application.loadedLevelName = "";
            Input.Clear();
            EventSystem.current = null;
            Resetting?.Invoke();
        }

        /// <summary>A scene: one root object for each component type, named after it, whose data (what its scene
        /// file would set) the host fills in before it wakes.</summary>
        public static void RegisterScene(string name, Action<List<GameObject>> sceneData, params Type[] rootComponents)
        {
            _scenes[name] = rootComponents;
            _sceneData[name] = sceneData;
        }

        /// <summary>What Resources.Load gives for a path, or for every path under a folder.</summary>
        public static void RegisterResource(string pathOrFolder, Func<string, Object> factory)
        {
            _resources[pathOrFolder.TrimEnd('/')] = factory;
        }

        /// <summary>A prefab: an object outside the scene, with blank placeholders for its references.</summary>
        public static GameObject MakePrefab(string name, params Type[] components)
        {
            GameObject go = NewDetached(name);
            _suspended++;
            try { foreach (Type t in components) go.AddComponent(t); }
            finally { _suspended--; }
            FillPlaceholders(new List<GameObject> { go });
            return go;
        }

        internal static GameObject NewDetached(string name)
        {
            creatingDetached = true;
            try { return new GameObject(name); }
            finally { creatingDetached = false; }
        }

        /// <summary>Loads a registered scene at once (Application.LoadLevel loads at the end of the frame).</summary>
        public static void LoadScene(string name)
        {
            if (!_scenes.TryGetValue(name, out Type[] types))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (GameObject go in Roots().Where(g => !g.keepOnLoad).ToList()) DestroyNow(go);
            Application.loadedLevelName = name;
            var roots = new List<GameObject>();
            _suspended++;
            // Unity builds a scene from its saved file; here each registered type becomes one root
            // object named after it, and Awake and OnEnable wait until placeholders and the
            // registered scene data are in.
            try { foreach (Type t in types) roots.Add(new GameObject(t.Name, t)); }
            finally { _suspended--; }
            FillPlaceholders(roots);
            _sceneData[name]?.Invoke(roots);
            foreach (GameObject go in roots) Awaken(go);
        }

        internal static void RequestLevel(string name) { _pendingLevel = name; }

        /// <summary>Runs frames of the given length for the given number of seconds.</summary>
        public static void Run(float seconds, float frameLength = 0.02f)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / frameLength));
            for (int i = 0; i < frames; i++) Frame(frameLength);
        }

        public static void Frame(float frameLength = 0.02f)
        {
            Time.deltaTime = frameLength * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            foreach (MonoBehaviour b in Live()) if (!b.started && IsLive(b)) { b.started = true; Send(b, "Start"); }
            _fixedTime += Time.deltaTime;
            // Unity limits the fixed steps of one frame through Time.maximumDeltaTime. Here there
            // is no such limit, so a long frame runs one FixedUpdate pass for each whole
            // Time.fixedDeltaTime, and the remainder carries over in _fixedTime.
            while (_fixedTime >= Time.fixedDeltaTime)
            {
                _fixedTime -= Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Live()) if (b.started && IsLive(b)) Send(b, "FixedUpdate");
            }
            foreach (MonoBehaviour b in Live()) if (b.started && IsLive(b)) Send(b, "Update");
            foreach (MonoBehaviour b in _behaviours.ToList())
                foreach (Coroutine c in b.coroutines.ToList()) c.Step();
            AfterUpdate?.Invoke(Time.deltaTime);
            // Unity calls OnGUI at least twice a frame (Layout, then Repaint) and again for each
            // input event. Here it runs once, with MouseDown on a left press and Layout otherwise.
            // The y flip turns Input's bottom-left origin into GUI's top-left one.
            bool press = Input.GetMouseButtonDown(0);
            Event.current = new Event { type = press ? EventType.MouseDown : EventType.Layout,
                mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) };
            foreach (MonoBehaviour b in Live()) if (b.started && IsLive(b)) Send(b, "OnGUI");
            Input.EndFrame();
            foreach (var entry in _destroyQueue.ToList())
            {
                if (entry.Value > Time.time + 0.0001f) continue;
                _destroyQueue.Remove(entry);
                if (entry.Key) DestroyNow(entry.Key);
            }
            if (_pendingLevel != null)
            {
                string level = _pendingLevel;
                _pendingLevel = null;
                LoadScene(level);
            }
        }

        /// <summary>Sends a pointer click to the first object from this one up its parents that handles it.</summary>
        public static void Click(GameObject go, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            Deliver<IPointerClickHandler>(go, button, (h, e) => h.OnPointerClick(e));
        }

        public static void Enter(GameObject go) { Deliver<IPointerEnterHandler>(go, 0, (h, e) => h.OnPointerEnter(e)); }

        public static void Exit(GameObject go) { Deliver<IPointerExitHandler>(go, 0, (h, e) => h.OnPointerExit(e)); }

        static void Deliver<T>(GameObject go, PointerEventData.InputButton button, Action<T, PointerEventData> send)
        {
            var data = new PointerEventData(EventSystem.current) { button = button, position = Input.mousePosition };
            // Unity's raycaster passes over objects under a CanvasGroup that blocks no raycasts.
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.gameObject.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts) return;
            }
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) return;
                var handlers = t.gameObject.components.OfType<T>()
                    .Where(h => !(h is Behaviour b) || b.enabled).ToList();
                if (handlers.Count == 0) continue;
                foreach (T h in handlers)
                {
                    try { send(h, data); }
                    catch (Exception e) { Report(e, h.GetType().Name + "." + typeof(T).Name); }
                }
                return;
            }
        }

        /// <summary>Sends OnApplicationFocus to every live script.</summary>
        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour b in Live()) Send(b, "OnApplicationFocus", focus);
        }

        /// <summary>The first active object of the loaded scenes with this name.</summary>
        public static GameObject Find(string name)
        {
            return _objects.FirstOrDefault(g => !g.destroyed && g.name == name && InScene(g) && g.activeInHierarchy);
        }

        /// <summary>The first live component of this type in the loaded scenes.</summary>
        public static Component FindComponent(Type type)
        {
            // Unlike Unity's FindObjectOfType, this does not skip inactive objects or disabled
            // scripts.
            foreach (GameObject g in _objects)
                if (!g.destroyed && InScene(g))
                    foreach (Component c in g.components)
                        if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public static IEnumerable<GameObject> Roots()
        {
            return _objects.Where(g => !g.destroyed && !g.detached && g.transform.parent == null);
        }

        // ---- internals used by the other engine types ----

        internal static void Register(GameObject go) { _objects.Add(go); }

        internal static bool InScene(GameObject go) { return !go.transform.root.gameObject.detached; }

        static List<MonoBehaviour> Live()
        {
            return _behaviours.Where(b => !b.destroyed && b.enabled && InScene(b.gameObject) && b.gameObject.activeInHierarchy).ToList();
        }

        static bool IsLive(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static void Added(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null) return;
            _behaviours.Add(b);
            if (_suspended == 0 && InScene(c.gameObject) && c.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.onEnableSent && !b.destroyed && b.gameObject.activeInHierarchy) { b.onEnableSent = true; Send(b, "OnEnable"); }
        }

        internal static void Awaken(GameObject go)
        {
            if (!InScene(go) || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour b && !b.destroyed) Wake(b);
            foreach (Transform child in go.transform.children.ToList()) Awaken(child.gameObject);
        }

        /// <summary>Runs a change of active flags or parents and sends the messages it causes.</summary>
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            var before = new List<KeyValuePair<GameObject, bool>>();
            Walk(go, g => before.Add(new KeyValuePair<GameObject, bool>(g, g.activeInHierarchy)));
            change();
            if (!InScene(go) || _suspended > 0) return;
            foreach (var entry in before)
            {
                GameObject g = entry.Key;
                bool now = g.activeInHierarchy;
                if (now == entry.Value) continue;
                foreach (Component c in g.components.ToList())
                {
                    if (!(c is MonoBehaviour b) || b.destroyed) continue;
                    if (now) Wake(b);
                    else Disable(b);
                }
            }
        }

        static void Disable(MonoBehaviour b)
        {
            if (!b.onEnableSent) return;
            b.onEnableSent = false;
            Send(b, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour c)
        {
            var b = c as MonoBehaviour;
            if (b == null || _suspended > 0 || !InScene(b.gameObject) || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b);
            else Disable(b);
        }

        static void Walk(GameObject go, Action<GameObject> visit)
        {
            visit(go);
            foreach (Transform child in go.transform.children.ToList()) Walk(child.gameObject, visit);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            _destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) if (!(c is Transform)) DestroyNow(c);
                go.transform.Detach();
                go.transform.destroyed = true;
                go.destroyed = true;
                _objects.Remove(go);
                return;
            }
            if (obj is Transform) return;
            if (obj is MonoBehaviour b)
            {
                if (b.gameObject.activeInHierarchy && b.enabled) Disable(b);
                if (b.awoken) Send(b, "OnDestroy");
                b.coroutines.Clear();
                _behaviours.Remove(b);
            }
            obj.destroyed = true;
            if (obj is Component comp) comp.gameObject.components.Remove(comp);
        }

        internal static void Report(Exception e, string where)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string text = where + ": " + e.GetType().Name + ": " + e.Message;
            Errors.Add(text + "\n" + e.StackTrace);
            Console.WriteLine("Exception in " + text);
        }

        /// <summary>Calls a message by name, private or public, as Unity does; a Start that is a coroutine runs as one.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                // Any message that returns an IEnumerator is started as a coroutine here, not only
                // Start.
                object result = m.Invoke(b, args);
                if (result is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (Exception e) { Report(e, b.GetType().Name + "." + message); }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            if (_methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                if (found != null) break;
            }
            _methods[key] = found;
            return found;
        }

        // ---- serialized fields and placeholders ----

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsLiteral) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) yield return f;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        /// <summary>Like Unity's loader: serialized strings, arrays, lists and plain serializable classes are never null.</summary>
        internal static void InitSerialized(object target) { InitSerialized(target, 0); }

        static void InitSerialized(object target, int depth)
        {
            if (IsEngineType(target.GetType()) || depth > 6) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                object value = NewValue(f.FieldType, depth);
                if (value != null) f.SetValue(target, value);
            }
        }

        static object NewValue(Type type, int depth)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (typeof(Object).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || !type.IsClass) return null;
            if (!type.IsDefined(typeof(SerializableAttribute), false) || type.GetConstructor(Type.EmptyTypes) == null) return null;
            object value = Activator.CreateInstance(type);
            InitSerialized(value, depth + 1);
            return value;
        }

        /// <summary>Gives each null serialized reference of the objects' scripts a blank object of the field's type:
        /// the one component of that project type in the scene (made once), or a fresh engine object.</summary>
        static void FillPlaceholders(List<GameObject> roots)
        {
            // Unity leaves an unassigned serialized reference null; this fills it instead. The
            // shared dictionary keeps one asset per project type for the whole call. The queue
            // takes each component or project asset made here, so that its own null references are
            // filled in turn.
            var shared = new Dictionary<Type, Object>();
            var queue = new Queue<object>();
            var all = new List<Component>();
            foreach (GameObject root in roots) all.AddRange(root.GetComponentsInChildren<Component>(true));
            foreach (Component c in all) if (!IsEngineType(c.GetType())) queue.Enqueue(c);
            _suspended++;
            try
            {
                while (queue.Count > 0)
                {
                    object target = queue.Dequeue();
                    // Assets queued from Placeholder have no game object, so the placeholders they
                    // need are hung under the first root.
                    GameObject owner = (target as Component)?.gameObject ?? roots[0];
                    foreach (FieldInfo f in SerializedFields(target.GetType()))
                    {
                        Type type = f.FieldType;
                        if (!typeof(Object).IsAssignableFrom(type) || f.GetValue(target) as Object != null) continue;
                        Object value = Placeholder(type, f.Name, owner, all, shared, queue);
                        if (value != null) f.SetValue(target, value);
                    }
                }
            }
            finally { _suspended--; }
        }

        static Object Placeholder(Type type, string fieldName, GameObject owner, List<Component> all,
            Dictionary<Type, Object> shared, Queue<object> queue)
        {
            if (type == typeof(GameObject)) return Child(owner, fieldName, null).gameObject;
            if (type == typeof(Transform) || type == typeof(RectTransform)) return Child(owner, fieldName, null).transform;
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (IsEngineType(type)) return Child(owner, fieldName, type);
                // A project-type reference takes the first live component of that type among the
                // objects being filled, so two fields of one type share it. Only when there is
                // none is one made, as a child named after the type.
                Component existing = all.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
                if (existing != null) return existing;
                if (type.IsAbstract) return null;
                Component made = Child(owner, type.Name, type);
                all.Add(made);
                queue.Enqueue(made);
                return made;
            }
            if (type.IsAbstract) return null;
            if (!IsEngineType(type) && shared.TryGetValue(type, out Object same)) return same;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = fieldName;
            if (!IsEngineType(type)) { shared[type] = asset; InitSerialized(asset); queue.Enqueue(asset); }
            return asset;
        }

        static Component Child(GameObject owner, string name, Type type)
        {
            creatingDetached = !InScene(owner);
            GameObject go;
            try { go = new GameObject(name); }
            finally { creatingDetached = false; }
            go.transform.SetParent(owner.transform, false);
            return type == null ? (Component)go.transform : go.AddComponent(type);
        }

        // ---- Instantiate ----

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            _suspended++;
            try { return CloneObject(source, map); }
            finally { _suspended--; }
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.layer = source.layer;
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component copy = go.AddComponent(c.GetType());
                    if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                    map[c] = copy;
                }
            foreach (Transform child in source.transform.children)
                CloneObject(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        // ---- Resources ----

        internal static Object LoadResource(string path)
        {
            if (_loaded.TryGetValue(path, out Object cached) && cached) return cached;
            Object found = null;
            if (_resources.TryGetValue(path, out Func<string, Object> exact)) found = exact(path);
            else
            {
                string folder = _resources.Keys.Where(k => path.StartsWith(k + "/")).OrderByDescending(k => k.Length).FirstOrDefault();
                if (folder != null) found = _resources[folder](path);
                else
                {
                    // Unity's Resources.Load finds assets of any type built into the player. This
                    // falls back only to .txt and .xml files under dataPath/Resources, read as
                    // TextAsset.
                    foreach (string ext in new[] { ".txt", ".xml" })
                    {
                        string file = System.IO.Path.Combine(Application.dataPath ?? "", "Resources", path + ext);
                        if (System.IO.File.Exists(file)) { found = new TextAsset(System.IO.File.ReadAllText(file)); break; }
                    }
                }
            }
            if (found != null)
            {
                if (string.IsNullOrEmpty(found.name)) found.name = path.Substring(path.LastIndexOf('/') + 1);
                _loaded[path] = found;
            }
            return found;
        }
    }
}
