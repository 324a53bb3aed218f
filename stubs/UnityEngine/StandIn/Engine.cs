// The stand-in engine's frame loop: what Unity's player does between the scripts. It keeps the scene's
// objects, calls the MonoBehaviour messages, runs coroutines and Invoke, destroys at the end of the frame,
// loads scenes and prefabs from the scene table. Not part of Unity's API: the player drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        /// <summary>Game time that each frame adds.</summary>
        public const float FrameStep = 0.02f;

        internal static float time;
        internal static int frameCount;
        internal static bool buildingAsset;
        internal static string dataFolder;
        internal static string appFolder;
        internal static SceneTable table;
        internal static bool quitRequested;
        internal static bool quitCancelled;

        private static bool assembling;
        private static bool inEndOfFrame;
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invocation> invocations = new List<Invocation>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<KeyValuePair<string, AsyncOperation>> sceneQueue = new List<KeyValuePair<string, AsyncOperation>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        private class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public float At;
            public float Repeat;
        }

        private class ResumeAt
        {
            public float Time;
        }

        /// <summary>
        /// Starts the program: app folder holds Data/ (the scene table, StreamingAssets), data folder is the
        /// persistent data (PlayerPrefs, downloads). Loads scene 0.
        /// </summary>
        public static void Start(string applicationFolder, string persistentFolder)
        {
            appFolder = applicationFolder;
            dataFolder = persistentFolder;
            Directory.CreateDirectory(dataFolder);
            table = SceneTable.Load(Path.Combine(Application.dataPath, "SceneTable.txt"));
            LoadScene(table.SceneName(0), false);
        }

        /// <summary>The program asked to end (Application.Quit).</summary>
        public static bool QuitRequested
        {
            get { return quitRequested; }
        }

        /// <summary>Start of each behaviour not yet started, as Unity runs them before a frame's updates and its input.</summary>
        public static void StartPending()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken && !mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    IEnumerator routine = Call(mb, "Start", null) as IEnumerator;
                    if (routine != null)
                    {
                        StartCoroutine(mb, routine, "Start");
                    }
                }
            }
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            // Each frame adds exactly FrameStep of game time and runs FixedUpdate and the physics
            // step once, where Unity's frames follow real time and may run FixedUpdate zero or
            // several times.
            frameCount++;
            time += FrameStep;
            StartPending();
            CallAll("FixedUpdate");
            Physics.Step();
            CallAll("Update");
            RunInvokes();
            RunCoroutines();
            CallAll("LateUpdate");
            inEndOfFrame = true;
            RunCoroutines();
            inEndOfFrame = false;
            foreach (KeyValuePair<Object, float> entry in destroyQueue.ToArray())
            {
                if (entry.Value <= time)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
            foreach (KeyValuePair<string, AsyncOperation> entry in sceneQueue.ToArray())
            {
                sceneQueue.Remove(entry);
                LoadScene(entry.Key, entry.Value != null);
                if (entry.Value != null)
                {
                    entry.Value.done = true;
                }
            }
            Input.NextFrame();
        }

        /// <summary>The host's input for the next frame: a key pressed for one frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        /// <summary>The host's input from the next frame: a key pressed and held down, or let go.</summary>
        public static void HoldKey(KeyCode key, bool held)
        {
            if (held)
            {
                Input.keysDown.Add(key);
                Input.keysHeld.Add(key);
            }
            else if (Input.keysHeld.Remove(key))
            {
                Input.keysUp.Add(key);
            }
        }

        /// <summary>The host's input for the next frame: a mouse button released at a position.</summary>
        public static void ReleaseMouseButton(int button, Vector3 position)
        {
            Input.mousePosition = position;
            Input.buttonsUp.Add(button);
        }

        /// <summary>The host's window lost or got the focus (another app came to the front, then left): OnApplicationFocus.</summary>
        public static void Focus(bool focused)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    Call(mb, "OnApplicationFocus", focused);
                }
            }
        }

        /// <summary>
        /// Ends the program: OnApplicationQuit, then every object is destroyed; false, and the program goes on,
        /// when a script cancelled the quit there (Application.CancelQuit).
        /// </summary>
        public static bool Quit()
        {
            quitCancelled = false;
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                Call(mb, "OnApplicationQuit", null);
            }
            if (quitCancelled)
            {
                quitRequested = false;
                return false;
            }
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToArray())
            {
                DestroyNow(go);
            }
            return true;
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(g => !g.destroyed).ToArray();
        }

        internal static void Register(GameObject go)
        {
            if (!go.isAsset)
            {
                objects.Add(go);
            }
        }

        internal static void ComponentAdded(Component component)
        {
            MonoBehaviour mb = component as MonoBehaviour;
            if (mb == null || component.gameObject.isAsset)
            {
                return;
            }
            behaviours.Add(mb);
            if (!assembling && mb.gameObject.activeInHierarchy)
            {
                Wake(mb);
            }
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                Call(mb, "OnEnable", null);
            }
        }

        /// <summary>Awake and OnEnable for the active part of a newly assembled hierarchy.</summary>
        internal static void WakeTree(GameObject root)
        {
            foreach (MonoBehaviour mb in Subtree(root, true).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
            {
                Wake(mb);
            }
        }

        private static IEnumerable<GameObject> Subtree(GameObject root, bool activeOnly)
        {
            if (activeOnly && !root.activeSelf)
            {
                yield break;
            }
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
            {
                foreach (GameObject go in Subtree(child.gameObject, activeOnly))
                {
                    yield return go;
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (assembling || go.isAsset || go.activeInHierarchy == wasActive)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                WakeTree(go);
                return;
            }
            foreach (GameObject child in Subtree(go, false).Where(g => g.activeSelf).ToArray())
            {
                foreach (MonoBehaviour mb in child.components.OfType<MonoBehaviour>().ToArray())
                {
                    coroutines.RemoveAll(c => c.owner == mb);
                    if (mb.awoken && mb.enabled)
                    {
                        Call(mb, "OnDisable", null);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour mb = behaviour as MonoBehaviour;
            if (mb != null && mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                Call(mb, mb.enabled ? "OnEnable" : "OnDisable", null);
            }
        }

        private static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    Call(mb, message, null);
                }
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            lock (methods)
            {
                MethodInfo found;
                if (!methods.TryGetValue(key, out found))
                {
                    for (Type t = type; t != null && found == null; t = t.BaseType)
                    {
                        found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                            .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                            .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                    }
                    methods[key] = found;
                }
                return found;
            }
        }

        /// <summary>Calls a method by name, as Unity's messages do; exceptions are logged, as Unity does.</summary>
        internal static object Call(object target, string name, object value)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null)
            {
                return null;
            }
            try
            {
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = parameters.Length == 0 ? null : new[] { value ?? (parameters[0].ParameterType.IsValueType ? Activator.CreateInstance(parameters[0].ParameterType) : null) };
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static object CallMethod(MonoBehaviour target, string name, object value)
        {
            if (FindMethod(target.GetType(), name) == null)
            {
                Debug.LogError("Method " + name + " not found on " + target.GetType().Name);
            }
            return Call(target, name, value);
        }

        internal static bool SendMessage(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!mb.destroyed && FindMethod(mb.GetType(), name) != null)
                {
                    received = true;
                    Call(mb, name, value);
                }
            }
            return received;
        }

        #region coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            Step(coroutine);
            if (!coroutine.finished)
            {
                coroutines.Add(coroutine);
            }
            return coroutine;
        }

        private static void Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.finished = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                coroutine.finished = true;
                return;
            }
            object yielded = coroutine.routine.Current;
            if (yielded is IEnumerator)
            {
                yielded = StartCoroutine(coroutine.owner, (IEnumerator)yielded, null);
            }
            else if (yielded is WaitForSeconds)
            {
                yielded = new ResumeAt { Time = time + ((WaitForSeconds)yielded).seconds };
            }
            coroutine.waitingFor = yielded;
            coroutine.resumeFrame = yielded is WaitForEndOfFrame && !inEndOfFrame ? frameCount : frameCount + 1;
        }

        private static bool Ready(Coroutine coroutine)
        {
            object waiting = coroutine.waitingFor;
            if (waiting is WaitForEndOfFrame)
            {
                return inEndOfFrame && frameCount >= coroutine.resumeFrame;
            }
            if (inEndOfFrame)
            {
                return false;
            }
            if (waiting is ResumeAt)
            {
                return time >= ((ResumeAt)waiting).Time - 1e-4f;
            }
            if (waiting is Coroutine)
            {
                return ((Coroutine)waiting).finished;
            }
            if (waiting is WWW)
            {
                return ((WWW)waiting).isDone;
            }
            if (waiting is AsyncOperation)
            {
                return ((AsyncOperation)waiting).isDone;
            }
            return frameCount >= coroutine.resumeFrame;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.destroyed)
                {
                    coroutine.finished = true;
                }
                if (!coroutine.finished && Ready(coroutine))
                {
                    Step(coroutine);
                }
                if (coroutine.finished)
                {
                    coroutines.Remove(coroutine);
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine coroutine in coroutines.Where(c => c.owner == owner && which(c)).ToArray())
            {
                coroutine.finished = true;
                coroutines.Remove(coroutine);
            }
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            invocations.Add(new Invocation { Target = target, Method = method, At = time + delay, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invocations.RemoveAll(i => i.Target == target && (method == null || i.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invocations.Any(i => i.Target == target && (method == null || i.Method == method));
        }

        private static void RunInvokes()
        {
            foreach (Invocation invocation in invocations.ToArray())
            {
                if (invocation.Target.destroyed)
                {
                    invocations.Remove(invocation);
                }
                else if (invocation.At <= time + 1e-4f && invocations.Contains(invocation) && invocation.Target.gameObject.activeInHierarchy)
                {
                    if (invocation.Repeat < 0f)
                    {
                        invocations.Remove(invocation);
                    }
                    else
                    {
                        invocation.At += Math.Max(invocation.Repeat, FrameStep);
                    }
                    CallMethod(invocation.Target, invocation.Method, null);
                }
            }
        }

        #endregion

        #region destroy, clone, scenes

        internal static void DestroyLater(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyComponent(c);
                }
                go.destroyed = true;
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                objects.Remove(go);
            }
            else if (component is Transform)
            {
                DestroyNow(component.gameObject);
            }
            else if (component != null)
            {
                DestroyComponent(component);
                component.gameObject.components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component component)
        {
            MonoBehaviour mb = component as MonoBehaviour;
            if (mb != null)
            {
                if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    Call(mb, "OnDisable", null);
                }
                if (mb.awoken)
                {
                    Call(mb, "OnDestroy", null);
                }
                behaviours.Remove(mb);
                coroutines.RemoveAll(c => c.owner == mb);
                invocations.RemoveAll(i => i.Target == mb);
            }
            component.destroyed = true;
        }

        /// <summary>Unity's Instantiate: a copy of the hierarchy with its serialized fields, references inside it pointed at the copy.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // An object that is neither a GameObject nor a Component comes back as a new blank
                // instance of its type here, where Unity's Instantiate copies its serialized data.
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasAssembling = assembling;
            bool wasBuildingAsset = buildingAsset;
            assembling = true;
            buildingAsset = false;
            GameObject clone = CopyTree(source, parent, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component)
                {
                    foreach (FieldInfo field in SceneTable.SerializedFields(pair.Key.GetType()))
                    {
                        field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                    }
                }
            }
            assembling = wasAssembling;
            buildingAsset = wasBuildingAsset;
            if (!assembling)
            {
                WakeTree(clone);
            }
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (!source.activeSelf)
            {
                copy.SetActive(false);
            }
            copy.transform.SetParent(parent, false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component added = copy.AddComponent(component.GetType());
                if (component is Behaviour)
                {
                    ((Behaviour)added).enabled = ((Behaviour)component).enabled;
                }
                map[component] = added;
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Other values, instances of serializable classes too, stay shared between original
            // and copy here, where Unity's Instantiate gives the copy its own instances.
            return value;
        }

        /// <summary>Runs code that assembles objects before any of them wakes.</summary>
        internal static void Assemble(Action build)
        {
            bool wasAssembling = assembling;
            assembling = true;
            try
            {
                build();
            }
            finally
            {
                assembling = wasAssembling;
            }
        }

        internal static void QueueScene(string name, AsyncOperation operation)
        {
            sceneQueue.Add(new KeyValuePair<string, AsyncOperation>(name, operation));
        }

        private static void LoadScene(string name, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToArray())
                {
                    DestroyNow(go);
                }
            }
            // Unity writes no such line when it loads a scene.
            Debug.Log("Load scene " + name);
            foreach (GameObject root in table.BuildScene(name))
            {
                WakeTree(root);
            }
        }

        #endregion
    }
}
