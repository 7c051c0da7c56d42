// Stand-in for the Unity player: the frame loop that calls the scripts (Awake, OnEnable, Start, Update,
// OnDisable), coroutines, scene loading and end-of-frame destruction, and the host's side of it:
// registering scenes, touches, the back key, a text view of the screen, and the line printer through
// which everything that reaches the phone is shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool stopped;
        internal float resumeAt;
        internal int yieldFrame;

        internal void Resume()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    stopped = true;
                    return;
                }
            }
            catch (Exception e)
            {
                stopped = true;
                Player.Report(e);
                return;
            }

            yieldFrame = Player.frameCount;
            if (routine.Current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
        }

        internal bool Ready(bool endOfFrame)
        {
            switch (routine.Current)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= resumeAt;
                case AsyncOperation a: return !endOfFrame && a.isDone;
                // Any other value, including a nested IEnumerator or a Coroutine, waits only until
                // the next frame, unlike Unity, which waits for the nested routine to finish.
                default: return !endOfFrame && Player.frameCount > yieldFrame;
            }
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Fixed to true, unlike Unity, where it turns true only once the operation completes, so a
        /// routine waiting on it goes on at its next step.
        /// </summary>
        public bool isDone => true;
    }

    public static class Player
    {
        /// <summary>Where the lines of what reaches the phone go.</summary>
        public static Action<string> Print = Console.WriteLine;

        /// <summary>
        /// Time.time advances by this fixed step each frame, where Unity follows elapsed real time.
        /// </summary>
        public const float FrameTime = 0.02f;
        public static int Scene { get; private set; } = -1;
        public static bool QuitRequested { get; internal set; }
        public static string DataPath = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                Environment.SpecialFolderOption.Create), "knife-game");

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int frameCount, pendingScene = -1;
        internal static bool building;

        /// <summary>Ends every object and saved state in memory, for a fresh start on dataPath.</summary>
        public static void Reset(string dataPath)
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            keysUp.Clear();
            scenes.Clear();
            frameCount = 0;
            pendingScene = Scene = -1;
            QuitRequested = false;
            Time.time = 0;
            DataPath = dataPath;
            PlayerPrefs.values = null;
            Advertisements.Advertisement.TestReady = true;
            Advertisements.Advertisement.TestResult = Advertisements.ShowResult.Finished;
        }

        /// <summary>build creates the scene's objects as its scene file holds them.</summary>
        public static void RegisterScene(int index, Action build) => scenes[index] = build;

        /// <summary>Marks a built object and its children as a prefab: a template outside every scene.</summary>
        public static T Prefab<T>(T prefab) where T : Object
        {
            var go = prefab as GameObject ?? (prefab as Component).gameObject;
            go.prefab = true;
            go.live = false;
            objects.Remove(go);
            foreach (var c in go.transform.children) Prefab(c.gameObject);
            return prefab;
        }

        public static void Run(float seconds)
        {
            for (var i = 0; i < Math.Round(seconds / FrameTime) && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.time += FrameTime;
            if (pendingScene >= 0) LoadScene();

            foreach (var b in Running().Where(b => !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }

            // Only Start and Update are sent each frame; Unity also sends FixedUpdate and
            // LateUpdate, which no script gets here.
            foreach (var b in Running().Where(b => b.started).ToList()) Call(b, "Update");

            StepCoroutines(false);
            StepCoroutines(true);

            foreach (var g in destroyQueue.ToList()) Remove(g);
            destroyQueue.Clear();
            keysUp.Clear();
        }

        static IEnumerable<MonoBehaviour> Running() =>
            objects.Where(g => !g.destroyed && !destroyQueue.Contains(g) && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken);

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.stopped || c.owner == null || !c.owner.gameObject.activeInHierarchy) c.stopped = true;
                else if (c.Ready(endOfFrame)) c.Resume();
            }

            coroutines.RemoveAll(c => c.stopped);
        }

        static void LoadScene()
        {
            foreach (var g in objects.Where(g => !Root(g).dontDestroy).ToList()) Remove(g);
            Scene = pendingScene;
            pendingScene = -1;
            building = true;
            try
            {
                scenes[Scene]();
            }
            finally
            {
                building = false;
            }

            var built = objects.Where(g => !g.live).ToList();
            foreach (var g in built) g.live = true;
            foreach (var g in built.Where(g => g.transform.parent == null)) Activate(g);
        }

        static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

        /// <summary>
        /// No OnDisable or OnDestroy is sent to the removed object's scripts, unlike Unity, which
        /// calls both when an object is destroyed or unloaded with its scene.
        /// </summary>
        static void Remove(GameObject g)
        {
            foreach (var c in g.transform.children.ToList()) Remove(c.gameObject);
            g.destroyed = true;
            g.transform.SetParent(null);
            objects.Remove(g);
        }

        /// <summary>Awake (first time) and OnEnable for an object that has become active, then its children.</summary>
        internal static void Activate(GameObject g)
        {
            if (!g.live || !g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }

                if (!b.enabledNow && g.activeInHierarchy)
                {
                    b.enabledNow = true;
                    Call(b, "OnEnable");
                }
            }

            foreach (var c in g.transform.children.ToList()) Activate(c.gameObject);
        }

        internal static void Deactivate(GameObject g)
        {
            if (!g.live) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.enabledNow).ToList())
            {
                b.enabledNow = false;
                Call(b, "OnDisable");
            }

            foreach (var c in g.transform.children.ToList()) Deactivate(c.gameObject);
        }

        static void Call(MonoBehaviour b, string message)
        {
            var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public |
                                                   BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) Guard(() => m.Invoke(b, null));
        }

        /// <summary>Like Unity, an exception in a script is printed and the game goes on.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Print("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }

        /// <summary>The back key, seen by Input.GetKeyUp during the next frame.</summary>
        public static void KeyUp(KeyCode key) => keysUp.Add(key);

        /// <summary>
        /// A touch on the active object named name (name#K: the K-th of that name in Look order) at
        /// the screen point, or at its centre: pointer down and up, then its button's onClick.
        /// </summary>
        public static bool Click(string name, Vector2? point = null)
        {
            var go = Find(name);
            if (go == null) return false;
            var pos = point ?? (Vector2) go.transform.position;
            Input.mousePosition = pos;
            var data = new PointerEventData { position = pos };
            // Handlers and the button are looked up on the named object alone; Unity's event
            // system raycasts at the point and passes each event up to the nearest parent that
            // handles it.
            foreach (var h in go.components.OfType<IPointerDownHandler>().ToList()) Guard(() => h.OnPointerDown(data));
            foreach (var h in go.components.OfType<IPointerUpHandler>().ToList()) Guard(() => h.OnPointerUp(data));
            var button = go.GetComponent<Button>();
            if (button != null) Guard(() => button.onClick.Invoke());
            return true;
        }

        public static GameObject Find(string name) =>
            Shown().Where(p => p.label == name).Select(p => p.go).FirstOrDefault();

        /// <summary>The screen in words: one line for each active object that shows a text or a sprite.</summary>
        public static List<string> Look()
        {
            var lines = new List<string>();
            foreach (var (label, go) in Shown())
            {
                var text = go.GetComponent<Text>();
                var image = go.GetComponent<Image>();
                var line = label + (text != null && text.text != "" ? " \"" + text.text + "\"" : "") +
                           (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : "");
                if (line != label) lines.Add(line);
            }

            return lines;
        }

        static IEnumerable<(string label, GameObject go)> Shown()
        {
            var seen = new Dictionary<string, int>();
            var stack = new Stack<GameObject>(objects.Where(g => g.transform.parent == null && g.activeSelf).Reverse());
            while (stack.Count > 0)
            {
                var g = stack.Pop();
                seen[g.name] = seen.TryGetValue(g.name, out var k) ? k + 1 : 1;
                yield return (seen[g.name] == 1 ? g.name : g.name + "#" + seen[g.name], g);
                foreach (var c in g.transform.children.AsEnumerable().Reverse().Where(c => c.gameObject.activeSelf))
                    stack.Push(c.gameObject);
            }
        }
    }
}
