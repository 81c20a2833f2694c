// Stand-in only, not a Unity class: the host side of the engine. It keeps the scene's objects,
// sends Unity's messages (Awake, Start, FixedUpdate, Update, LateUpdate, OnDestroy,
// OnApplicationPause, OnApplicationQuit) by name through reflection, clones prefabs, and lets a
// program or a test start the scripts, run frames and set the device's input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frameCount;
        internal static float time;
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double fixedTime;

        public static IReadOnlyList<GameObject> Roots
        {
            get { return objects.Where(o => o.transform.parent == null).ToList(); }
        }

        public static IReadOnlyList<Scene> LoadedScenes { get { return SceneManager.loaded; } }

        /// <summary>Runs the scripts' [RuntimeInitializeOnLoadMethod]s around the (empty) first scene.</summary>
        public static void Start(Assembly scripts)
        {
            RunInitializers(scripts, RuntimeInitializeLoadType.BeforeSceneLoad);
            SceneManager.LoadFirstScene();
            RunInitializers(scripts, RuntimeInitializeLoadType.AfterSceneLoad);
        }

        static void RunInitializers(Assembly scripts, RuntimeInitializeLoadType loadType)
        {
            foreach (Type type in scripts.GetTypes())
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var attribute = method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                    if (attribute != null && attribute.loadType == loadType)
                    {
                        Invoke(method, null, null);
                    }
                }
            }
        }

        public static void Frame(float deltaTime)
        {
            frameCount++;
            time += deltaTime;
            Input.mouseDown = Input.mouseHeld && !Input.mouseWasHeld;
            Input.mouseUp = !Input.mouseHeld && Input.mouseWasHeld;
            Input.mouseWasHeld = Input.mouseHeld;

            foreach (MonoBehaviour behaviour in Live())
            {
                if (!behaviour.started && behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            }
            Time.deltaTime = Time.fixedDeltaTime;
            // Unity caps the time fed to fixed steps at Time.maximumDeltaTime; here a long frame
            // runs every step it covers, so with no leftover a 1-second frame runs 50
            // FixedUpdates.
            for (fixedTime += deltaTime; fixedTime >= Time.fixedDeltaTime - 1e-6; fixedTime -= Time.fixedDeltaTime)
            {
                Send("FixedUpdate", null);
            }
            Time.deltaTime = deltaTime;
            Send("Update", null);
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                coroutine.Resume();
            }
            Send("LateUpdate", null);
            while (doomed.Count > 0)
            {
                Object target = doomed[0];
                doomed.RemoveAt(0);
                DestroyNow(target);
            }
        }

        public static void Pause(bool paused) { Send("OnApplicationPause", paused); }
        /// <summary>
        /// Unity follows OnApplicationQuit by destroying every object and sending OnDestroy; here
        /// only OnApplicationQuit is sent and the scene stays as it is.
        /// </summary>
        public static void Quit() { Send("OnApplicationQuit", null); }

        public static void SetMouseButton(bool held) { Input.mouseHeld = held; }
        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

        /// <summary>Destroys every object and clears the stand-in's state; saved PlayerPrefs stay on disk.</summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            doomed.Clear();
            coroutines.Clear();
            frameCount = 0;
            time = 0f;
            fixedTime = 0;
            Time.deltaTime = 0f;
            Input.mousePosition = Vector3.zero;
            Input.mouseHeld = Input.mouseWasHeld = Input.mouseDown = Input.mouseUp = false;
            Input.touches = new Touch[0];
            Screen.width = 640;
            Screen.height = 1136;
            Screen.dpi = 0f;
            Application.platform = RuntimePlatform.LinuxEditor;
            Application.systemLanguage = SystemLanguage.English;
            Application.persistentDataPath = Application.persistentDataPath ?? Path.Combine(Path.GetTempPath(), "UnityStandIn");
            Application.targetFrameRate = -1;
            QualitySettings.vSyncCount = 1;
            PlayerPrefs.Reset();
            Resources.Reset();
            SceneManager.Reset();
            Social.Active = null;
            Handheld.Reset();
            AndroidJavaObject.Reset();
            GooglePlayGames.PlayGamesPlatform.Reset();
        }

        static Player()
        {
            Reset();
        }

        // The awake, active behaviours of the scene, in the order their objects were made.
        static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>()
                .Where(b => b.awake).ToList();
        }

        static void Send(string message, object value)
        {
            foreach (MonoBehaviour behaviour in Live())
            {
                if (behaviour.started && behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, message, value);
                }
            }
        }

        /// <summary>Calls the method of that name on the component's runtime type or its bases, any visibility.</summary>
        internal static bool Call(Component component, string name, object value)
        {
            MethodInfo method;
            if (!methods.TryGetValue((component.GetType(), name), out method))
            {
                for (Type type = component.GetType(); method == null && type != typeof(Component); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[(component.GetType(), name)] = method;
            }
            if (method == null)
            {
                return false;
            }
            Invoke(method, component, method.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }

        static void Invoke(MethodInfo method, object target, object[] arguments)
        {
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>Wakes the components of an active scene object and its active children.</summary>
        internal static void WakeTree(GameObject gameObject)
        {
            if (gameObject.isAsset || gameObject.destroyed || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in gameObject.components.ToArray())
            {
                if (!component.awake)
                {
                    component.awake = true;
                    Call(component, "Awake", null);
                }
            }
            foreach (Transform child in gameObject.transform)
            {
                WakeTree(child.gameObject);
            }
        }

        internal static Object Find(Type type)
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }

        internal static void Destroy(Object target)
        {
            if (!ReferenceEquals(target, null) && !doomed.Contains(target))
            {
                doomed.Add(target);
            }
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            GameObject gameObject = target as GameObject;
            if (gameObject != null)
            {
                foreach (Transform child in gameObject.transform)
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component component in gameObject.components.ToArray())
                {
                    DestroyNow(component);
                }
                gameObject.transform.Link(null);
                objects.Remove(gameObject);
                gameObject.destroyed = true;
                return;
            }
            // A Transform passed to Object.Destroy on its own is removed here like any other
            // component, whereas Unity refuses to destroy a Transform and logs an error.
            Component destroyed = (Component)target;
            if (destroyed.awake)
            {
                Call(destroyed, "OnDestroy", null);
            }
            destroyed.gameObject.components.Remove(destroyed);
            destroyed.destroyed = true;
        }

        /// <summary>Instantiate: copies the whole tree with its serialized fields, then wakes the copy.</summary>
        internal static Object Clone(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, copies);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    foreach (FieldInfo field in SerializedFields(pair.Key.GetType()))
                    {
                        field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), copies));
                    }
                }
            }
            WakeTree(copy);
            return copies[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name) { activeSelf = source.activeSelf };
            copy.transform.Link(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
                }
            }
            foreach (Transform child in source.transform)
            {
                CloneTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        // References into the copied tree point at the copies; arrays and [Serializable] classes are copied deeply.
        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            Object reference = value as Object;
            if (!ReferenceEquals(reference, null))
            {
                Object copy;
                return copies.TryGetValue(reference, out copy) ? copy : reference;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), copies), i);
                }
                return copy;
            }
            if (value != null && value.GetType().IsClass && !(value is string) && value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                foreach (FieldInfo field in SerializedFields(value.GetType()))
                {
                    field.SetValue(copy, CopyValue(field.GetValue(value), copies));
                }
                return copy;
            }
            return value;
        }

        /// <summary>Fields that Unity serializes: public or [SerializeField], neither static, readonly nor [NonSerialized].</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != null && type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false)
                        && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                    {
                        yield return field;
                    }
                }
            }
        }
    }
}
