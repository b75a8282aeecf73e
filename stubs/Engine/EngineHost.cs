// Stand-in of the game engine, not the engine itself: the host's part. It keeps the running scene,
// calls the scripts by name (Awake, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnMouseDown,
// messages), runs coroutines and loads the levels that the example or a test registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double until;
        }

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<(string name, bool additive)> pendingLoads = new List<(string, bool)>();
        static List<Component> pendingAwake;
        static int frame;

        /// <summary>True while routines run at the end of the frame, the one point where the screen can be read.</summary>
        internal static bool EndOfFrame { get; private set; }

        /// <summary>Every line the game logged.</summary>
        public static readonly List<string> Log = new List<string>();

        public static bool QuitRequested { get; internal set; }

        /// <summary>Starts afresh: no objects, levels, routines, input or log; time 0; the given data folder.</summary>
        public static void Reset(string dataFolder)
        {
            scene.Clear(); levels.Clear(); routines.Clear(); started.Clear();
            destroyQueue.Clear(); pendingLoads.Clear(); Log.Clear();
            pendingAwake = null;
            frame = 0;
            Time.now = 0;
            Screen.width = 1024;
            Screen.height = 768;
            Input.held = Input.heldBefore = false;
            Input.pressed.Clear(); Input.down.Clear(); Input.up.Clear();
            Input.acceleration = new Vector3();
            QuitRequested = false;
            Application.dataFolder = dataFolder;
            Application.loadedLevelName = null;
            PlayerPrefs.Forget();
        }

        public static void RegisterLevel(string name, Action build) => levels[name] = build;

        /// <summary>Loads a level now: destroys the scene's objects (unless additive) and builds it.</summary>
        public static void LoadLevel(string name, bool additive = false)
        {
            if (!levels.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' is not registered");
                return;
            }
            if (!additive)
            {
                foreach (GameObject gameObject in scene.ToArray()) Remove(gameObject);
                Application.loadedLevelName = name;
            }
            Build(build);
        }

        /// <summary>Builds objects as a scene holds them: Awake runs once all are built and set.</summary>
        public static void Build(Action build)
        {
            pendingAwake = new List<Component>();
            try { build(); }
            finally
            {
                List<Component> added = pendingAwake;
                pendingAwake = null;
                foreach (Component component in added) Awake(component);
            }
        }

        /// <summary>Takes an object out of the running scene: it is not found or updated until instantiated.</summary>
        public static GameObject MakePrefab(GameObject gameObject)
        {
            scene.Remove(gameObject);
            gameObject.inScene = false;
            return gameObject;
        }

        public static void HoldMouse(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.held = true;
        }

        public static void ReleaseMouse() => Input.held = false;

        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        public static void Tilt(Vector3 acceleration) => Input.acceleration = acceleration;

        public static void TypeOnKeyboard(string text) => TouchScreenKeyboard.last.text = text;

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>The pointer hit this object: its scripts' OnMouseDown runs.</summary>
        public static void Click(GameObject gameObject) => Send(gameObject, "OnMouseDown", null, false, SendMessageOptions.DontRequireReceiver);

        public static void Frames(int count, float deltaTime = 0.02f)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        /// <summary>Plays frames until done is true (waiting a moment for downloads); false if it never was.</summary>
        public static bool RunUntil(Func<bool> done, int maxFrames = 3000, float deltaTime = 0.02f)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                Frame(deltaTime);
                if (routines.Any(r => r.body.Current is WWW)) Thread.Sleep(2);
            }
            return done();
        }

        public static void Frame(float deltaTime = 0.02f)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            Input.BeginFrame();
            MonoBehaviour[] scripts = Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour script in scripts)
                if (started.Add(script)) Call(script, "Start");
            // FixedUpdate runs exactly once per frame here, whatever deltaTime is. Unity instead
            // runs it on its fixed time step, which can be zero or several times in one frame.
            Each(scripts, "FixedUpdate");
            Each(scripts, "Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (!Alive(routine.owner)) routines.Remove(routine);
                else if (frame > routine.frame && Ready(routine)) Step(routine);
            }
            Each(scripts, "LateUpdate");
            GUI.used = false;
            // OnGUI runs once per frame here. Unity calls it once per GUI event, which is at least
            // twice each frame.
            Each(scripts, "OnGUI");
            EndOfFrame = true;
            foreach (Routine routine in routines.ToArray())
                if (routine.body.Current is WaitForEndOfFrame && Alive(routine.owner)) Step(routine);
            EndOfFrame = false;
            foreach (GameObject gameObject in destroyQueue.ToArray()) Remove(gameObject);
            destroyQueue.Clear();
            var loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (var load in loads) LoadLevel(load.name, load.additive);
            Input.heldBefore = Input.held;
        }

        internal static IEnumerable<GameObject> Live() => scene.Where(o => !o.destroyed);

        internal static void Join(GameObject gameObject)
        {
            scene.Add(gameObject);
            gameObject.inScene = true;
        }

        internal static void Added(Component component)
        {
            if (pendingAwake != null) pendingAwake.Add(component);
            else Awake(component);
        }

        static void Awake(Component component)
        {
            if (component is MonoBehaviour script && script.gameObject.inScene) Call(script, "Awake");
        }

        static void Remove(GameObject gameObject)
        {
            if (gameObject.destroyed) return;
            gameObject.destroyed = true;
            gameObject.inScene = false;
            scene.Remove(gameObject);
            foreach (Component component in gameObject.components) component.destroyed = true;
            foreach (GameObject child in scene.Where(o => o.transform.parent == gameObject.transform).ToArray()) Remove(child);
        }

        /// <summary>
        /// Unlike Unity, this ignores a script's enabled flag, so a disabled script still gets
        /// FixedUpdate, Update, LateUpdate and OnGUI, and its coroutines keep running.
        /// </summary>
        static bool Alive(MonoBehaviour script) => script.gameObject.inScene && !script.gameObject.destroyed;

        static void Each(MonoBehaviour[] scripts, string method)
        {
            foreach (MonoBehaviour script in scripts)
                if (Alive(script)) Call(script, method);
        }

        static void Call(MonoBehaviour script, string method)
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (info != null) Invoke(script, info, new object[0]);
        }

        /// <summary>Calls the named method on every script of the object that has one; an IEnumerator runs as a coroutine.</summary>
        internal static void Send(GameObject gameObject, string method, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo info = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (hasValue ? 1 : 0));
                if (info == null) continue;
                received = true;
                Invoke(script, info, hasValue ? new[] { value } : new object[0]);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        /// <summary>A script's exception is logged and the frame goes on, as the engine does.</summary>
        static void Invoke(MonoBehaviour script, MethodInfo info, object[] arguments)
        {
            object result;
            try { result = info.Invoke(script, arguments); }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return;
            }
            if (result is IEnumerator routine) StartCoroutine(script, routine);
        }

        /// <summary>Runs the routine at once up to its first yield.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            bool more;
            try { more = routine.body.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            if (routine.body.Current is WaitForSeconds wait) routine.until = Time.now + wait.seconds - 1e-6;
        }

        static bool Ready(Routine routine) => routine.body.Current switch
        {
            WaitForSeconds _ => Time.now >= routine.until,
            WWW download => download.isDone,
            WaitForEndOfFrame _ => false,
            _ => true,
        };
    }
}
