// Stand-in for the Unity player loop: scenes, frames at 1/60 s of game time, the script life
// cycle, coroutines and end-of-frame destruction. The start (example/) and tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the engine: one world per process.
    /// </summary>
    public static class Player
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        private static readonly List<GameObject> _all = new List<GameObject>();
        private static readonly Dictionary<int, Action> _scenes = new Dictionary<int, Action>();
        private static readonly List<MonoBehaviour> _pendingStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private static List<Action> _nextFrame = new List<Action>();
        private static int? _sceneToLoad;
        private static int _suspended;

        public const float FrameTime = 1f / 60f;

        public static int CurrentScene { get; private set; }

        public static int FrameCount { get; private set; }

        public static float GameTime { get; private set; }

        /// <summary>
        /// Registers the code that builds scene index, as the scene file would.
        /// </summary>
        public static void RegisterScene(int index, Action build)
        {
            _scenes[index] = build;
        }

        /// <summary>
        /// Builds scene index now: every object not kept is destroyed, the builder runs with no
        /// life-cycle calls, then Awake and OnEnable run in creation order.
        /// </summary>
        public static void LoadScene(int index)
        {
            foreach (var root in Roots.ToArray())
            {
                if (!root._kept)
                {
                    DestroyNow(root);
                }
            }
            CurrentScene = index;
            Suspend(true);
            int first = _all.Count;
            try
            {
                _scenes[index]();
            }
            finally
            {
                Suspend(false);
            }
            foreach (var go in _all.Skip(first).Where(g => g.transform.parent == null).ToArray())
            {
                Refresh(go);
            }
        }

        internal static void RequestScene(int index)
        {
            _sceneToLoad = index;
        }

        /// <summary>
        /// Marks a built object as an asset (a prefab): out of the scene, no life cycle, found by
        /// no search; Instantiate makes live copies.
        /// </summary>
        public static T MakeAsset<T>(T obj) where T : Object
        {
            var go = obj as GameObject ?? (obj as Component).gameObject;
            go._asset = true;
            Roots.Remove(go);
            return obj;
        }

        /// <summary>
        /// Runs an action at the start of the next frame (how the stand-ins deliver callbacks).
        /// </summary>
        public static void NextFrame(Action action)
        {
            _nextFrame.Add(action);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        public static void RunSeconds(float seconds)
        {
            RunFrames((int) Math.Ceiling(seconds / FrameTime - 0.001f));
        }

        /// <summary>
        /// Runs frames until the condition holds or the real-time limit passes; returns the condition.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, float realSeconds)
        {
            var begin = DateTime.UtcNow;
            while (!condition())
            {
                if ((DateTime.UtcNow - begin).TotalSeconds > realSeconds)
                {
                    return false;
                }
                Frame();
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>
        /// One frame: delayed callbacks, Start, Update, coroutines, then destruction and scene loads.
        /// </summary>
        public static void Frame()
        {
            FrameCount++;
            GameTime += FrameTime;
            var actions = _nextFrame;
            _nextFrame = new List<Action>();
            foreach (var action in actions)
            {
                Guard(action);
            }
            foreach (var behaviour in _pendingStart.ToArray())
            {
                _pendingStart.Remove(behaviour);
                if (behaviour._live && !behaviour._started)
                {
                    behaviour._started = true;
                    Call(behaviour, "Start");
                    Call(behaviour, "OnApplicationFocus", true);
                }
            }
            foreach (var behaviour in Behaviours().Where(b => b._live && b._started).ToArray())
            {
                if (behaviour._live)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (var coroutine in _coroutines.ToArray())
            {
                if (coroutine.Owner._destroyed || !coroutine.Owner.gameObject.activeInHierarchy)
                {
                    coroutine.Stop();
                }
                else if (coroutine.Ready())
                {
                    coroutine.Step();
                }
            }
            _coroutines.RemoveAll(c => c.Finished);
            foreach (var obj in _destroyQueue.ToArray())
            {
                _destroyQueue.Remove(obj);
                DestroyNow(obj);
            }
            if (_sceneToLoad.HasValue)
            {
                int index = _sceneToLoad.Value;
                _sceneToLoad = null;
                LoadScene(index);
            }
        }

        /// <summary>
        /// Calls OnApplicationQuit on every live script.
        /// </summary>
        public static void Quit()
        {
            foreach (var behaviour in Behaviours().Where(b => b._live).ToArray())
            {
                Call(behaviour, "OnApplicationQuit");
            }
        }

        /// <summary>
        /// The objects at the top of the hierarchy, in creation order.
        /// </summary>
        public static GameObject[] RootObjects() => Roots.ToArray();

        internal static void Register(GameObject go)
        {
            _all.Add(go);
            Roots.Add(go);
        }

        internal static IEnumerable<GameObject> Objects()
        {
            return Roots.ToArray().SelectMany(Tree);
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform._children.ToArray())
            {
                foreach (var g in Tree(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (var go in Objects().Where(g => includeInactive || g.activeInHierarchy))
            {
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (var component in go._components.Where(c => type.IsInstanceOfType(c) && !c._destroyed))
                {
                    yield return component;
                }
            }
        }

        /// <summary>
        /// Every component of the scene objects of type T, inactive ones too (what Zenject searches).
        /// </summary>
        public static List<T> FindAll<T>(bool includeInactive)
        {
            return FindObjects(typeof(T), includeInactive).Cast<T>().ToList();
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Objects().SelectMany(g => g._components.OfType<MonoBehaviour>());
        }

        /// <summary>
        /// Brings the life cycle of go's subtree up to date with its active state.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (_suspended > 0 || IsAsset(go))
            {
                return;
            }
            foreach (var g in Tree(go).ToArray())
            {
                foreach (var behaviour in g._components.OfType<MonoBehaviour>().ToArray())
                {
                    if (behaviour._destroyed)
                    {
                        continue;
                    }
                    if (g.activeInHierarchy && !behaviour._awoken)
                    {
                        behaviour._awoken = true;
                        Call(behaviour, "Awake");
                    }
                    if (g.activeInHierarchy && behaviour.enabled && !behaviour._live && !behaviour._destroyed)
                    {
                        behaviour._live = true;
                        Call(behaviour, "OnEnable");
                        if (!behaviour._started)
                        {
                            _pendingStart.Add(behaviour);
                        }
                    }
                    else if ((!g.activeInHierarchy || !behaviour.enabled) && behaviour._live)
                    {
                        behaviour._live = false;
                        Call(behaviour, "OnDisable");
                        if (!g.activeInHierarchy)
                        {
                            StopCoroutines(behaviour);
                        }
                    }
                }
            }
        }

        internal static bool IsAsset(GameObject go)
        {
            while (go.transform.parent != null)
            {
                go = go.transform.parent.gameObject;
            }
            return go._asset;
        }

        internal static void Suspend(bool on)
        {
            _suspended += on ? 1 : -1;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!_destroyQueue.Contains(obj))
            {
                _destroyQueue.Add(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
            {
                return;
            }
            if (obj is Component component && !(obj is Transform))
            {
                var behaviour = component as MonoBehaviour;
                if (behaviour != null && behaviour._live)
                {
                    behaviour._live = false;
                    Call(behaviour, "OnDisable");
                }
                if (behaviour != null && behaviour._awoken)
                {
                    Call(behaviour, "OnDestroy");
                }
                StopCoroutines(behaviour);
                component._destroyed = true;
                component.gameObject._components.Remove(component);
                return;
            }
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            var tree = Tree(go).ToArray();
            go._activeSelf = false;
            Refresh(go);
            foreach (var g in tree)
            {
                foreach (var behaviour in g._components.OfType<MonoBehaviour>().Where(b => b._awoken))
                {
                    Call(behaviour, "OnDestroy");
                }
            }
            foreach (var g in tree)
            {
                g._destroyed = true;
                g._components.ForEach(c => c._destroyed = true);
                _all.Remove(g);
            }
            if (go.transform._parent != null)
            {
                go.transform._parent._children.Remove(go.transform);
            }
            Roots.Remove(go);
        }

        internal static void Start(Coroutine coroutine)
        {
            if (!coroutine.Owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + coroutine.Owner.name + "' is inactive!");
                coroutine.Stop();
                return;
            }
            coroutine.Step();
            if (!coroutine.Finished)
            {
                _coroutines.Add(coroutine);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var coroutine in _coroutines.Where(c => c.Owner == owner || ReferenceEquals(c.Owner, owner)))
            {
                coroutine.Stop();
            }
        }

        /// <summary>
        /// Calls a message method by name if the script has one; an exception is logged and play
        /// goes on.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!_messages.TryGetValue(key, out var method))
            {
                for (var type = behaviour.GetType(); method == null && type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, args.Select(a => a.GetType()).ToArray(), null);
                }
                _messages[key] = method;
            }
            if (method != null)
            {
                Invoke(behaviour, method, args.Length == 0 ? null : args);
            }
        }

        internal static void Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    /// <summary>
    /// A running coroutine: a stack of enumerators and what the top one waits for.
    /// </summary>
    public sealed class Coroutine
    {
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private Func<bool> _ready = () => true;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _stack.Push(routine);
        }

        internal MonoBehaviour Owner { get; }

        internal bool Finished { get; private set; }

        internal bool Ready() => !Finished && _ready();

        internal void Stop()
        {
            Finished = true;
        }

        internal void Step()
        {
            while (!Finished)
            {
                var top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finished = true;
                    return;
                }
                if (!moved)
                {
                    _stack.Pop();
                    Finished = _stack.Count == 0;
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                int frame = Player.FrameCount;
                if (current is WaitForSeconds wait)
                {
                    float until = Time.time + wait.Seconds;
                    _ready = () => Time.time >= until - 0.0001f;
                }
                else
                {
                    _ready = () => Player.FrameCount > frame;
                }
                return;
            }
        }
    }

    /// <summary>
    /// Waits the given game time in a coroutine.
    /// </summary>
    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }

        internal float Seconds { get; }
    }

    /// <summary>
    /// Waits one frame in a coroutine.
    /// </summary>
    public sealed class WaitForFixedUpdate
    {
    }
}
