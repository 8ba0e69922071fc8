// Stand-in for the Unity engine (UnityEngine): the lifecycle, the frame loop that the host drives,
// scenes that the host builds, Time. A plain stand-in holding only the members that src/ and
// example/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static int building;
        internal static int frameCount;
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();

        // A method of that name on the type or a base below Behaviour, with no parameter, or with
        // one that takes the value: as it is first, else a number for a number, a GameObject for
        // one of its components.
        internal static MethodInfo Find(Type type, string name, object value)
        {
            var key = (type, name, value?.GetType());
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
            {
                var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length == (value == null ? 0 : 1)).ToList();
                m = value == null ? candidates.FirstOrDefault()
                    : candidates.FirstOrDefault(x => x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                    ?? candidates.FirstOrDefault(x => Takes(x.GetParameters()[0].ParameterType, value));
            }
            return methods[key] = m;
        }

        static bool Takes(Type p, object value) => value is GameObject ? typeof(Component).IsAssignableFrom(p)
            : (value is int || value is float) && (p == typeof(int) || p == typeof(float));

        internal static void Invoke(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void Call(Behaviour b, string name, object value = null)
        {
            MethodInfo m = Find(b.GetType(), name, value);
            if (m != null) Invoke(b, m, value == null ? null : new[] { value });
        }

        internal static bool Live(Behaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Enable(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        // The behaviours of an object and of its active children, depth first.
        internal static IEnumerable<Behaviour> Behaviours(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b) yield return b;
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf)
                    foreach (Behaviour b in Behaviours(child.gameObject)) yield return b;
        }

        internal static void Wake(GameObject go)
        {
            if (building > 0 || !go.activeInHierarchy) return;
            foreach (Behaviour b in Behaviours(go).ToArray())
                if (b.enabled && b.gameObject.activeInHierarchy) Enable(b);
        }

        static readonly string[] phases = { "Start", "FixedUpdate", "Update", "LateUpdate" };
        static readonly Dictionary<Type, int> typePhases = new Dictionary<Type, int>();

        // Which of the phases the behaviour's type has, found once a type.
        static bool Has(Behaviour b, int phase)
        {
            Type t = b.GetType();
            if (!typePhases.TryGetValue(t, out int found))
                typePhases[t] = found = Enumerable.Range(0, phases.Length).Sum(i => Find(t, phases[i], null) != null ? 1 << i : 0);
            return (found & (1 << phase)) != 0;
        }

        static void Phase(int phase)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (Has(b, phase) && Live(b) && b.started) Call(b, phases[phase]);
        }

        internal static void Frame()
        {
            frameCount++;
            foreach (Behaviour b in behaviours.ToArray())
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    if (Has(b, 0)) Call(b, "Start");
                }
            Phase(1);
            Physics2D.Contacts();
            Phase(2);
            Phase(3);
            DestroyPending();
            if (SceneManager.pending >= 0) SceneManager.LoadScene(SceneManager.pending);
        }

        static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                GameObject[] batch = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (GameObject go in batch)
                    if (!go.destroyed) Remove(go);
            }
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(g => g.destroyed);
        }

        static void Remove(GameObject go)
        {
            foreach (Behaviour b in Behaviours(go).ToArray())
                if (Live(b)) Call(b, "OnDisable");
            foreach (Behaviour b in Behaviours(go).ToArray())
                if (b.awoken) Call(b, "OnDestroy");
            go.transform.SetParent(null, false);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent is null && !go.destroyed) Remove(go);
            objects.Clear();
            behaviours.Clear();
            toDestroy.Clear();
        }
    }

    /// <summary>What the host calls: one frame of the player loop, and the quit.</summary>
    public static class Application
    {
        public static void Frame() => Engine.Frame();

        // Unity writes PlayerPrefs when the game quits.
        public static void Quit() => PlayerPrefs.Save();
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }

    public class AsyncOperation
    {
        public float progress;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The host tells the stand-in how to build scene N.
        public static Action<int> Build;
        static int active = -1;
        internal static int pending = -1;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // The switch happens at the end of the frame.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            return new AsyncOperation { progress = 0.9f };
        }

        // Destroys every object of the old scene, builds the new one, then wakes it.
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = -1;
            Engine.Clear();
            active = sceneBuildIndex;
            Engine.building++;
            try { Build(sceneBuildIndex); }
            finally { Engine.building--; }
            foreach (Behaviour b in Engine.behaviours.ToArray())
                if (b.enabled && b.gameObject.activeInHierarchy && !b.awoken) Engine.Enable(b);
        }
    }
}
