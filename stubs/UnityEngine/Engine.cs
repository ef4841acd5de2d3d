// Stand-in for the Unity player loop and scene loading (the engine is not rebuilt here; this class
// has no Unity counterpart). It sends the messages Unity sends (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy), runs coroutines and Invoke, destroys at the end of the frame,
// loads the scenes that the host registers, copies objects for Instantiate, and fills the
// serialized fields a scene leaves unset, as Unity's scene files would hold them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal sealed class SceneRoots
    {
        public Scene scene;
        public readonly List<Transform> roots = new List<Transform>();
    }

    public static class Engine
    {
        /// <summary>The fixed length of a frame, in seconds.</summary>
        public const float FrameStep = 1f / 60f;

        private const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly List<SceneRoots> scenes = new List<SceneRoots>();
        private static SceneRoots kept = new SceneRoots { scene = new Scene("DontDestroyOnLoad", -1) };
        private static SceneRoots assets = new SceneRoots { scene = new Scene("Assets", -1) };
        private static SceneRoots active;
        private static SceneRoots loading;
        private static bool creatingAsset;

        private static readonly List<Behaviour> behaviours = new List<Behaviour>();
        private static readonly Stack<List<Component>> suspended = new Stack<List<Component>>();
        private static readonly List<Object> endOfFrameDestroys = new List<Object>();
        private static readonly List<KeyValuePair<float, Object>> timedDestroys = new List<KeyValuePair<float, Object>>();
        private static readonly Dictionary<int, KeyValuePair<string, Action>> builders = new Dictionary<int, KeyValuePair<string, Action>>();
        private static readonly List<SceneRequest> requests = new List<SceneRequest>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Invocation> invocations = new List<Invocation>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        private sealed class SceneRequest
        {
            public int index;
            public bool additive;
            public int readyFrame;
        }

        private sealed class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public Coroutine handle = new Coroutine();
            public int resumeFrame;
            public float resumeTime = float.NegativeInfinity;
            public Coroutine waitFor;
        }

        private sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float rate;
            public bool done;
        }

        // ---------------------------------------------------------------- the frame

        /// <summary>
        /// One frame: time, input, Start, Update, coroutines, Invoke, LateUpdate, then the end of
        /// the frame (destroys and scene loads).
        /// </summary>
        public static void Step()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameStep;
            Time.unscaledTime += FrameStep;
            // Every frame lasts exactly FrameStep, so deltaTime is always FrameStep times
            // timeScale; Unity measures each frame's real length and caps it.
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();

            foreach (Behaviour b in behaviours.ToArray())
            {
                if (!b.started && b.awoken && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    object result = Send(b, "Start");
                    if (result is IEnumerator routine && b is MonoBehaviour mb)
                    {
                        StartCoroutine(mb, routine);
                    }
                }
            }
            // No FixedUpdate is sent here, unlike Unity's loop, which calls FixedUpdate zero or
            // more times per frame before Update.
            SendToAll("Update");
            RunCoroutines();
            RunInvocations();
            SendToAll("LateUpdate");
            EndOfFrame();
        }

        /// <summary>Runs whole frames until at least that much unscaled time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameStep - 0.0001f);
            for (int i = 0; i < frames && !Application.IsQuitRequested; i++)
            {
                Step();
            }
        }

        private static void SendToAll(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    Send(b, message);
                }
            }
        }

        private static void EndOfFrame()
        {
            for (int i = timedDestroys.Count - 1; i >= 0; i--)
            {
                if (timedDestroys[i].Key <= Time.time)
                {
                    endOfFrameDestroys.Add(timedDestroys[i].Value);
                    timedDestroys.RemoveAt(i);
                }
            }
            foreach (Object o in endOfFrameDestroys.ToArray())
            {
                DestroyNow(o);
            }
            endOfFrameDestroys.Clear();
            foreach (SceneRequest request in requests.ToArray())
            {
                if (request.readyFrame <= Time.frameCount)
                {
                    requests.Remove(request);
                    LoadNow(request);
                }
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>
        /// Destroys every object, scene and asset and starts time again, so a test begins from
        /// nothing.
        /// </summary>
        public static void Reset()
        {
            DestroyRoots(AllScenes(true));
            scenes.Clear();
            active = null;
            loading = null;
            suspended.Clear();
            behaviours.Clear();
            endOfFrameDestroys.Clear();
            timedDestroys.Clear();
            requests.Clear();
            routines.Clear();
            invocations.Clear();
            Time.frameCount = 0;
            Time.time = 0f;
            Time.unscaledTime = 0f;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Input.Clear();
            PlayerPrefs.Reload();
        }

        // ---------------------------------------------------------------- messages

        private static MethodInfo FindMethod(Type type, string name)
        {
            (Type, string) key = (type, name);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(AllInstance))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    {
                        if (found == null || m.GetParameters().Length == 0)
                        {
                            found = m;
                        }
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            methods[key] = found;
            return found;
        }

        private static object Send(Component target, string message)
        {
            MethodInfo m = FindMethod(target.GetType(), message);
            if (m == null || m.GetParameters().Length != 0)
            {
                return null;
            }
            return Call(target, m, null);
        }

        private static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        /// <summary>
        /// Calls a method by name with no argument or one, as SendMessage, Invoke and animation
        /// events do; false when the object has no such method.
        /// </summary>
        internal static bool CallMethod(Component target, string name, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] parameters = m.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                Type p = parameters[0].ParameterType;
                args = new object[] { value != null && p.IsInstanceOfType(value) ? value : (p.IsValueType ? Activator.CreateInstance(p) : null) };
            }
            Call(target, m, args);
            return true;
        }

        private static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is Behaviour)
                {
                    Send(c, "Awake");
                }
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !b.enableSent && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enableSent = true;
                Send(b, "OnEnable");
            }
        }

        private static void Disable(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.enableSent)
            {
                b.enableSent = false;
                Send(b, "OnDisable");
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b)
            {
                behaviours.Add(b);
            }
            if (suspended.Count > 0)
            {
                suspended.Peek().Add(c);
            }
            else
            {
                Wake(c);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || b.destroyed || b.gameObject == null || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (b.enabled)
            {
                Wake(b);
            }
            else
            {
                Disable(b);
            }
        }

        private static void Subtree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Subtree(child.gameObject, into);
            }
        }

        internal static void HierarchyActivityChanged(GameObject go, bool wasActive)
        {
            bool nowActive = go.activeInHierarchy;
            if (nowActive == wasActive)
            {
                return;
            }
            List<GameObject> objects = new List<GameObject>();
            Subtree(go, objects);
            foreach (GameObject o in objects)
            {
                foreach (Component c in o.components.ToArray())
                {
                    if (nowActive)
                    {
                        if (!IsPending(c))
                        {
                            Wake(c);
                        }
                    }
                    else
                    {
                        Disable(c);
                        if (c is MonoBehaviour mb)
                        {
                            StopCoroutine(mb, null);
                        }
                    }
                }
            }
        }

        private static bool IsPending(Component c)
        {
            foreach (List<Component> list in suspended)
            {
                if (list.Contains(c))
                {
                    return true;
                }
            }
            return false;
        }

        private static void Suspend()
        {
            suspended.Push(new List<Component>());
        }

        private static void Resume()
        {
            foreach (Component c in suspended.Pop())
            {
                Wake(c);
            }
        }

        // ---------------------------------------------------------------- objects and scenes

        internal static void Register(GameObject go)
        {
            SceneRoots home;
            if (creatingAsset)
            {
                go.isAsset = true;
                home = assets;
            }
            else
            {
                home = loading ?? active;
                if (home == null)
                {
                    active = home = new SceneRoots { scene = new Scene("Untitled", -1) };
                    scenes.Add(active);
                }
            }
            go.home = home;
            home.roots.Add(go.transform);
        }

        /// <summary>
        /// A prefab: an object kept outside every scene, with no messages, to be copied by
        /// Instantiate. Its children are parented to it as usual.
        /// </summary>
        public static GameObject NewPrefab(string name)
        {
            creatingAsset = true;
            try
            {
                return new GameObject(name);
            }
            finally
            {
                creatingAsset = false;
            }
        }

        private static IEnumerable<SceneRoots> AllScenes(bool withAssets)
        {
            foreach (SceneRoots s in scenes.ToArray())
            {
                yield return s;
            }
            yield return kept;
            if (withAssets)
            {
                yield return assets;
            }
        }

        private static void DestroyRoots(IEnumerable<SceneRoots> of)
        {
            foreach (SceneRoots s in of)
            {
                foreach (Transform root in s.roots.ToArray())
                {
                    DestroyNow(root.gameObject);
                }
            }
        }

        /// <summary>The loaded scenes in load order, then the DontDestroyOnLoad one.</summary>
        public static List<Scene> LoadedScenes()
        {
            List<Scene> list = new List<Scene>();
            foreach (SceneRoots s in AllScenes(false))
            {
                list.Add(s.scene);
            }
            return list;
        }

        /// <summary>Every active object of the loaded scenes, depth first in hierarchy order.</summary>
        public static List<GameObject> ActiveObjects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (SceneRoots s in AllScenes(false))
            {
                foreach (Transform root in s.roots.ToArray())
                {
                    CollectActive(root.gameObject, found);
                }
            }
            return found;
        }

        private static void CollectActive(GameObject go, List<GameObject> found)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            found.Add(go);
            foreach (Transform child in go.transform.children)
            {
                CollectActive(child.gameObject, found);
            }
        }

        internal static IEnumerable<Component> ActiveComponents(Type type)
        {
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled))
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null)
            {
                return;
            }
            Transform root = go.transform.root;
            if (root.gameObject.home == kept || root.gameObject.home == assets)
            {
                return;
            }
            root.gameObject.home.roots.Remove(root);
            kept.roots.Add(root);
            root.gameObject.home = kept;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null))
            {
                return;
            }
            if (t > 0f)
            {
                timedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            }
            else if (!endOfFrameDestroys.Contains(obj))
            {
                endOfFrameDestroys.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = obj as Component;
                // Destroying a Transform only marks it destroyed here, with no message and no
                // error; Unity refuses to destroy a Transform and logs an error.
                if (c == null || c is Transform)
                {
                    obj.destroyed = true;
                    return;
                }
                Disable(c);
                if (c.awoken && c is Behaviour)
                {
                    Send(c, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            List<GameObject> objects = new List<GameObject>();
            Subtree(go, objects);
            foreach (GameObject o in objects)
            {
                foreach (Component c in o.components.ToArray())
                {
                    Disable(c);
                }
            }
            foreach (GameObject o in objects)
            {
                foreach (Component c in o.components.ToArray())
                {
                    if (c.awoken && c is Behaviour)
                    {
                        Send(c, "OnDestroy");
                    }
                    c.destroyed = true;
                }
                o.destroyed = true;
            }
            go.transform.Siblings.Remove(go.transform);
        }

        /// <summary>
        /// The host's builder for a scene: it creates the scene's objects, components and field
        /// values, as Unity's scene file would.
        /// </summary>
        internal static void RegisterScene(int buildIndex, string name, Action build)
        {
            builders[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        internal static void RequestScene(int index, string name, bool additive, bool async)
        {
            if (name != null)
            {
                index = -1;
                foreach (KeyValuePair<int, KeyValuePair<string, Action>> b in builders)
                {
                    // Only an exact scene name matches here; Unity's SceneManager also accepts the
                    // scene's path.
                    if (b.Value.Key == name)
                    {
                        index = b.Key;
                    }
                }
            }
            if (!builders.ContainsKey(index))
            {
                Debug.LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            // An async request always loads at the end of the next frame here; Unity's
            // asynchronous load takes as many frames as the loading needs.
            requests.Add(new SceneRequest { index = index, additive = additive, readyFrame = Time.frameCount + (async ? 1 : 0) });
        }

        internal static Scene ActiveScene
        {
            get { return active == null ? default(Scene) : active.scene; }
        }

        /// <summary>Loads a scene at once; the host uses it for the first scene.</summary>
        public static void LoadScene(int index)
        {
            LoadNow(new SceneRequest { index = index });
        }

        private static void LoadNow(SceneRequest request)
        {
            KeyValuePair<string, Action> builder = builders[request.index];
            if (!request.additive)
            {
                DestroyRoots(scenes.ToArray());
                scenes.Clear();
                behaviours.RemoveAll(b => b.destroyed);
            }
            SceneRoots scene = new SceneRoots { scene = new Scene(builder.Key, request.index) };
            scenes.Add(scene);
            if (!request.additive || active == null)
            {
                active = scene;
            }
            SceneRoots previous = loading;
            loading = scene;
            Suspend();
            try
            {
                builder.Value();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            FillUnset(suspended.Peek());
            loading = previous;
            Resume();
        }

        // ---------------------------------------------------------------- serialized fields

        private static bool IsEngineType(Type t)
        {
            string ns = t.Namespace ?? "";
            return ns == "UnityEngine" || ns.StartsWith("UnityEngine.") || ns == "TMPro";
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableElement(t.GetGenericArguments()[0]);
            }
            return IsSerializableElement(t);
        }

        private static bool IsSerializableElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray || t.IsInterface || t.IsAbstract || t.IsGenericType || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && IsEngineType(t));
        }

        /// <summary>
        /// The fields Unity would save in a scene: public or [SerializeField], not static, readonly
        /// or [NonSerialized], of a type Unity can save.
        /// </summary>
        private static IEnumerable<FieldInfo> SerializedFields(Type type, Type stopAt)
        {
            foreach (FieldInfo f in AllFields(type, stopAt))
            {
                if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType))
                {
                    yield return f;
                }
            }
        }

        /// <summary>
        /// Fills what a scene leaves unset as Unity's scene files hold it: empty strings, arrays
        /// and lists, new serializable objects, and for each engine object reference a blank
        /// placeholder named after the field (a child object holding that component, or an asset
        /// with that name). References to the game's own components stay for the scene to set.
        /// </summary>
        private static void FillUnset(List<Component> components)
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || IsEngineType(c.GetType()))
                {
                    continue;
                }
                foreach (FieldInfo f in SerializedFields(c.GetType(), typeof(MonoBehaviour)))
                {
                    // A [HideInInspector] field is left null here; Unity still serializes such a
                    // field, so a string, array or list there would get an empty value.
                    if (f.GetValue(c) != null || f.IsDefined(typeof(HideInInspector), false))
                    {
                        continue;
                    }
                    object value = DefaultValue(f.FieldType, f.Name, c.gameObject);
                    if (value != null)
                    {
                        f.SetValue(c, value);
                    }
                }
            }
        }

        private static object DefaultValue(Type type, string name, GameObject owner)
        {
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType)
            {
                return Activator.CreateInstance(type);
            }
            if (!typeof(Object).IsAssignableFrom(type))
            {
                return type.IsValueType || type.GetConstructor(Type.EmptyTypes) == null ? null : Activator.CreateInstance(type);
            }
            if (!IsEngineType(type) || type.IsAbstract)
            {
                return null;
            }
            // An unset reference to an engine GameObject or component gets a new child object
            // named after the field, and an unset engine asset reference gets a new asset; in a
            // Unity scene an unassigned reference stays null.
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject placeholder = new GameObject(name);
                placeholder.transform.SetParent(owner.transform, false);
                if (type == typeof(GameObject))
                {
                    return placeholder;
                }
                return placeholder.AddComponent(type);
            }
            if (type.GetConstructor(Type.EmptyTypes) == null)
            {
                return null;
            }
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }

        // ---------------------------------------------------------------- Instantiate

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> copies = new List<KeyValuePair<Component, Component>>();
            Suspend();
            SceneRoots previous = loading;
            loading = loading ?? (parent != null ? parent.root.gameObject.home : null) ?? active;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map, copies);
            }
            finally
            {
                loading = previous;
            }
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in copies)
            {
                bool engineType = IsEngineType(pair.Key.GetType());
                Type stopAt = engineType ? typeof(Component) : typeof(MonoBehaviour);
                IEnumerable<FieldInfo> fields = engineType ? AllFields(pair.Key.GetType(), stopAt) : SerializedFields(pair.Key.GetType(), stopAt);
                foreach (FieldInfo f in fields)
                {
                    f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
                }
                if (pair.Key is Behaviour b)
                {
                    ((Behaviour)pair.Value).enabled = b.enabled;
                }
            }
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            Resume();
            return (Object)map[original];
        }

        private static IEnumerable<FieldInfo> AllFields(Type type, Type stopAt)
        {
            for (Type t = type; t != null && t != stopAt; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AllInstance))
                {
                    yield return f;
                }
            }
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> copies)
        {
            GameObject go = new GameObject(source.name);
            go.active = source.active;
            map[source] = go;
            Transform from = source.transform;
            if (from is RectTransform rect)
            {
                RectTransform to = go.AddComponent<RectTransform>();
                to.sizeDelta = rect.sizeDelta;
                to.anchorMin = rect.anchorMin;
                to.anchorMax = rect.anchorMax;
            }
            go.transform.localPosition = from.localPosition;
            go.transform.localRotation = from.localRotation;
            go.transform.localScale = from.localScale;
            map[from] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(c.GetType());
                clone.Attach(go);
                go.components.Add(clone);
                map[c] = clone;
                copies.Add(new KeyValuePair<Component, Component>(c, clone));
                ComponentAdded(clone);
            }
            foreach (Transform child in from.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map, copies);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        /// <summary>
        /// Copies a field value for Instantiate: references into the copied tree point to the
        /// copies, arrays, lists and serializable objects are copied, anything else is shared.
        /// </summary>
        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value is Delegate)
            {
                return value;
            }
            object mapped;
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            Type type = value.GetType();
            if (value is Object || type.IsValueType)
            {
                return value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (value is IDictionary dictionary && type.IsGenericType)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (DictionaryEntry entry in dictionary)
                {
                    copy[entry.Key] = CopyValue(entry.Value, map);
                }
                return copy;
            }
            if (!type.IsDefined(typeof(SerializableAttribute), false) && !IsEngineType(type))
            {
                return value;
            }
            // Through the map, a [Serializable] object reached from two fields becomes one shared
            // copy; Unity's serializer, without [SerializeReference], gives each field its own
            // separate copy.
            object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            map[value] = clone;
            foreach (FieldInfo f in AllFields(type, typeof(object)))
            {
                f.SetValue(clone, CopyValue(f.GetValue(value), map));
            }
            return clone;
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        private static void Finish(Routine r)
        {
            r.handle.finished = true;
            routines.Remove(r);
        }

        private static void Advance(Routine r)
        {
            while (!r.handle.finished)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(r);
                    return;
                }
                if (r.handle.finished)
                {
                    return;
                }
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0)
                    {
                        Finish(r);
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                r.resumeFrame = Time.frameCount + 1;
                r.resumeTime = float.NegativeInfinity;
                r.waitFor = null;
                if (yielded is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                if (yielded is WaitForSeconds wait)
                {
                    r.resumeTime = Time.time + wait.seconds;
                }
                else if (yielded is Coroutine other && !other.finished)
                {
                    r.waitFor = other;
                }
                return;
            }
        }

        private static void RunCoroutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.handle.finished)
                {
                    continue;
                }
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                {
                    Finish(r);
                    continue;
                }
                if (Time.frameCount >= r.resumeFrame && Time.time >= r.resumeTime && (r.waitFor == null || r.waitFor.finished))
                {
                    Advance(r);
                }
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine handle)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner == owner && (handle == null || r.handle == handle))
                {
                    Finish(r);
                }
            }
        }

        // ---------------------------------------------------------------- Invoke

        internal static void Invoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invocations.Add(new Invocation { owner = owner, method = method, time = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (Invocation i in invocations)
            {
                if (i.owner == owner && (method == null || i.method == method))
                {
                    i.done = true;
                }
            }
            invocations.RemoveAll(i => i.done);
        }

        private static void RunInvocations()
        {
            foreach (Invocation i in invocations.ToArray())
            {
                if (i.done)
                {
                    continue;
                }
                if (i.owner.destroyed)
                {
                    i.done = true;
                    continue;
                }
                if (Time.time >= i.time)
                {
                    if (i.rate < 0f)
                    {
                        i.done = true;
                    }
                    else
                    {
                        i.time = Mathf.Max(i.time + i.rate, Time.time + (i.rate > 0f ? 0f : FrameStep * Time.timeScale * 0.5f));
                    }
                    // CallMethod also accepts a method with one parameter and passes that
                    // parameter's default value; Unity's Invoke calls only methods that take no
                    // parameters.
                    if (!CallMethod(i.owner, i.method, null))
                    {
                        Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                    }
                }
            }
            invocations.RemoveAll(i => i.done);
        }
    }
}
