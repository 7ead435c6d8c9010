// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Transform,
// MonoBehaviour, ScriptableObject): a small object model with Unity's life cycle, run by Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object; a destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool _destroyed;
        private string _name;

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        public HideFlags hideFlags { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a._destroyed;
            bool bNull = ReferenceEquals(b, null) || b._destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && _destroyed;

        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T) Cloner.Clone(original, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Instantiate(original, parent);
        }

        /// <summary>
        /// The object goes at the end of the frame, as in Unity.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
            {
                Player.QueueDestroy(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go._kept = true;
                go._scene = -1;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T) Player.FindObjects(typeof(T), false).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            return Player.FindAll<T>(includeInactive).ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Player.FindObjects(type, false).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[]) result;
        }
    }

    /// <summary>
    /// An object in the hierarchy holding components; its transform is always a RectTransform.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _kept;
        internal bool _asset;
        internal int _scene;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            _scene = Player.CurrentScene;
            var rect = new RectTransform();
            rect._gameObject = this;
            _components.Add(rect);
            Player.Register(this);
        }

        public Transform transform => (Transform) _components[0];

        /// <summary>
        /// The scene index of the root (-1 once kept by DontDestroyOnLoad).
        /// </summary>
        internal int scene => transform.parent == null ? _scene : transform.parent.gameObject.scene;

        public string tag { get; set; } = "Untagged";

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// The old Unity spelling of SetActive and activeSelf.
        /// </summary>
        public bool active
        {
            get => activeSelf;
            set => SetActive(value);
        }

        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            Player.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component) Activator.CreateInstance(type, true);
            component._gameObject = this;
            _components.Add(component);
            Player.Refresh(this);
            return component;
        }

        public T GetComponent<T>() => (T) (object) GetComponent(typeof(T));

        public Component GetComponent(Type type) => _components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c._destroyed);

        public T[] GetComponents<T>() => _components.Where(c => c is T && !c._destroyed).Cast<T>().ToArray();

        /// <summary>
        /// Calls the named method on every component that has it, with the argument if it takes one.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var component in _components.ToArray())
            {
                var method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                if (method == null)
                {
                    continue;
                }
                received = true;
                Player.Invoke(component, method, method.GetParameters().Length == 0 ? null : new[] {value});
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            return Player.Objects().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Player.Objects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }

    /// <summary>
    /// Anything attached to a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject => _gameObject;

        public Transform transform => _gameObject.transform;

        public override string name
        {
            get => _gameObject.name;
            set => _gameObject.name = value;
        }

        public string tag
        {
            get => _gameObject.tag;
            set => _gameObject.tag = value;
        }

        public T GetComponent<T>() => _gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => _gameObject.GetComponent(type);
    }

    /// <summary>
    /// A component that can be switched on and off.
    /// </summary>
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                Player.Refresh(gameObject);
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    /// <summary>
    /// A script: Player calls its Awake, OnEnable, Start, Update, OnDisable and OnDestroy, and runs
    /// its coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _live;
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Player.Start(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            Player.StopCoroutines(this);
        }
    }

    /// <summary>
    /// A data asset.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T) CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject) Activator.CreateInstance(type, true);
            instance.name = type.Name;
            return instance;
        }
    }

    /// <summary>
    /// Place, scale and parent of a GameObject.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 position { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        public int childCount => _children.Count;

        public Transform GetChild(int index) => _children[index];

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            else
            {
                Player.Roots.Remove(gameObject);
            }
            _parent = parent;
            if (parent != null)
            {
                parent._children.Add(this);
            }
            else
            {
                Player.Roots.Add(gameObject);
            }
            Player.Refresh(gameObject);
        }

        public void SetAsLastSibling()
        {
            var siblings = _parent != null ? _parent._children : null;
            if (siblings != null)
            {
                siblings.Remove(this);
                siblings.Add(this);
            }
        }

        public int GetSiblingIndex() => _parent != null ? _parent._children.IndexOf(this) : 0;

        public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();
    }

    /// <summary>
    /// The transform of a UI element.
    /// </summary>
    public class RectTransform : Transform
    {
    }
}
