// Stand-in for Zenject and ModestTree: a small reflection container written from the calls in
// src/ (bindings, AsSingle, NonLazy, component and prefab lookups, parent containers, field,
// property, method and constructor injection, signals, installers and contexts).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class InjectAttribute : Attribute
    {
    }

    public class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// One binding: how its object is made, and whether it is made once.
    /// </summary>
    public class Binding
    {
        private readonly DiContainer _container;
        private readonly Type _concrete;
        private Func<object> _factory;
        private bool _single;
        private object _instance;
        private bool _made;

        internal Binding(DiContainer container, Type concrete, bool hasInstance, object instance)
        {
            _container = container;
            _concrete = concrete;
            if (hasInstance)
            {
                _single = true;
                _instance = instance;
                _factory = () =>
                {
                    if (instance != null)
                    {
                        _container.Inject(instance);
                    }
                    return instance;
                };
            }
            else
            {
                _factory = () => _container.Instantiate(_concrete);
            }
        }

        public Binding AsSingle()
        {
            _single = true;
            return this;
        }

        public Binding NonLazy()
        {
            _container.AddRoot(this);
            return this;
        }

        public Binding FromComponentInHierarchy(bool includeInactive = true)
        {
            _factory = () =>
            {
                var found = Player.FindAll<Component>(includeInactive).FirstOrDefault(c => _concrete.IsInstanceOfType(c));
                if (found == null)
                {
                    throw new ZenjectException("Unable to find component " + _concrete.Name + " in the hierarchy");
                }
                return found;
            };
            return this;
        }

        /// <summary>
        /// Instantiates the prefab under the container's parent and injects the copy.
        /// </summary>
        public Binding FromComponentInNewPrefab(UnityEngine.Object prefab)
        {
            _factory = () =>
            {
                var copy = UnityEngine.Object.Instantiate(prefab, _container.DefaultParent);
                var go = copy as GameObject ?? ((Component) copy).gameObject;
                _container.InjectGameObject(go);
                return go.GetComponent(_concrete);
            };
            return this;
        }

        internal object Get()
        {
            if (!_single)
            {
                return _factory();
            }
            if (!_made)
            {
                _made = true;
                _instance = _factory();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Bindings by contract type, with a parent container for what is not bound here.
    /// </summary>
    public class DiContainer
    {
        private readonly Dictionary<Type, List<Binding>> _bindings = new Dictionary<Type, List<Binding>>();
        private readonly List<Binding> _roots = new List<Binding>();

        public DiContainer(DiContainer parent = null)
        {
            Parent = parent;
            BindInstance(this);
        }

        public DiContainer Parent { get; }

        /// <summary>
        /// Where prefabs made by this container go (the project context keeps its own).
        /// </summary>
        public Transform DefaultParent { get; set; }

        public Binding Bind<TContract>() => Add(new[] {typeof(TContract)}, new Binding(this, typeof(TContract), false, null));

        public Binding BindInstance<TContract>(TContract instance)
        {
            return Add(new[] {typeof(TContract)}, new Binding(this, typeof(TContract), true, instance));
        }

        public Binding BindInterfacesAndSelfTo<T>()
        {
            return Add(typeof(T).GetInterfaces().Append(typeof(T)).ToArray(), new Binding(this, typeof(T), false, null));
        }

        public void DeclareSignal<TSignal>()
        {
            Resolve<SignalBus>().DeclareSignal(typeof(TSignal));
        }

        private Binding Add(Type[] contracts, Binding binding)
        {
            foreach (var contract in contracts)
            {
                if (!_bindings.TryGetValue(contract, out var list))
                {
                    _bindings[contract] = list = new List<Binding>();
                }
                list.Add(binding);
            }
            return binding;
        }

        internal void AddRoot(Binding binding)
        {
            _roots.Add(binding);
        }

        /// <summary>
        /// Makes the NonLazy bindings.
        /// </summary>
        public void ResolveRoots()
        {
            foreach (var root in _roots)
            {
                root.Get();
            }
        }

        public T Resolve<T>() => (T) Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (TryResolve(type, out var value))
            {
                return value;
            }
            throw new ZenjectException("Unable to resolve '" + type.Name + "'");
        }

        private bool TryResolve(Type type, out object value)
        {
            for (var container = this; container != null; container = container.Parent)
            {
                if (container._bindings.TryGetValue(type, out var list))
                {
                    // Only the first binding for a type is used in this stub; Zenject itself
                    // throws when one value is asked for and more than one binding matches.
                    value = list[0].Get();
                    return true;
                }
            }
            value = null;
            return false;
        }

        /// <summary>
        /// Makes a T through its constructor; parameters that can't be resolved take their defaults.
        /// </summary>
        public object Instantiate(Type type)
        {
            var constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute)))
                ?? constructors.Where(c => c.IsPublic).OrderByDescending(c => c.GetParameters().Length).First();
            var instance = constructor.Invoke(constructor.GetParameters().Select(Argument).ToArray());
            Inject(instance);
            return instance;
        }

        private object Argument(ParameterInfo parameter)
        {
            if (TryResolve(parameter.ParameterType, out var value))
            {
                return value;
            }
            if (parameter.HasDefaultValue)
            {
                return parameter.DefaultValue;
            }
            throw new ZenjectException("Unable to resolve '" + parameter.ParameterType.Name + "' for " + parameter.Member.DeclaringType.Name);
        }

        /// <summary>
        /// Fills [Inject] fields and properties (readonly ones too), then calls [Inject] methods.
        /// </summary>
        public void Inject(object injectable)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var chain = new List<Type>();
            for (var t = injectable.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (var type in chain)
            {
                foreach (var field in type.GetFields(flags).Where(f => f.IsDefined(typeof(InjectAttribute))))
                {
                    field.SetValue(injectable, Resolve(field.FieldType));
                }
                foreach (var property in type.GetProperties(flags).Where(p => p.IsDefined(typeof(InjectAttribute))))
                {
                    property.SetValue(injectable, Resolve(property.PropertyType));
                }
            }
            foreach (var type in chain)
            {
                foreach (var method in type.GetMethods(flags).Where(m => m.IsDefined(typeof(InjectAttribute))))
                {
                    try
                    {
                        method.Invoke(injectable, method.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
                    }
                    catch (TargetInvocationException e)
                    {
                        throw e.InnerException;
                    }
                }
            }
        }

        internal void InjectGameObject(GameObject go)
        {
            foreach (var behaviour in go.GetComponentsInChildrenAll())
            {
                Inject(behaviour);
            }
        }
    }

    internal static class GameObjectExtensions
    {
        internal static IEnumerable<MonoBehaviour> GetComponentsInChildrenAll(this GameObject go)
        {
            var list = new List<MonoBehaviour>(go.GetComponents<MonoBehaviour>());
            foreach (Transform child in go.transform)
            {
                list.AddRange(child.gameObject.GetComponentsInChildrenAll());
            }
            return list;
        }
    }

    /// <summary>
    /// Declared signals and their subscribers.
    /// </summary>
    public class SignalBus
    {
        private readonly Dictionary<Type, List<Action>> _subscribers = new Dictionary<Type, List<Action>>();

        internal void DeclareSignal(Type type)
        {
            _subscribers[type] = new List<Action>();
        }

        /// <summary>
        /// A callback subscribed twice is kept twice and fired twice in this stub, whereas
        /// Zenject's SignalBus rejects subscribing the same callback to the same signal again.
        /// </summary>
        public void Subscribe<TSignal>(Action callback) => Subscribers(typeof(TSignal)).Add(callback);

        /// <summary>
        /// Removing a callback that was never subscribed does nothing in this stub, while Zenject's
        /// Unsubscribe asserts that the subscription exists (TryUnsubscribe is its lenient form).
        /// </summary>
        public void Unsubscribe<TSignal>(Action callback) => Subscribers(typeof(TSignal)).Remove(callback);

        public void Fire<TSignal>()
        {
            foreach (var callback in Subscribers(typeof(TSignal)).ToArray())
            {
                callback();
            }
        }

        private List<Action> Subscribers(Type type)
        {
            if (!_subscribers.TryGetValue(type, out var list))
            {
                throw new ZenjectException("Signal " + type.Name + " was not declared");
            }
            return list;
        }
    }

    public static class SignalBusInstaller
    {
        public static void Install(DiContainer container)
        {
            container.Bind<SignalBus>().AsSingle();
        }
    }

    /// <summary>
    /// Something that adds bindings to a container.
    /// </summary>
    public interface IInstaller
    {
        DiContainer Container { get; set; }

        void InstallBindings();
    }

    public abstract class MonoInstaller : MonoBehaviour, IInstaller
    {
        public DiContainer Container { get; set; }

        public virtual void InstallBindings()
        {
        }
    }

    public abstract class ScriptableObjectInstaller : ScriptableObject, IInstaller
    {
        public DiContainer Container { get; set; }

        public virtual void InstallBindings()
        {
        }
    }

    public abstract class ScriptableObjectInstaller<TDerived> : ScriptableObjectInstaller
        where TDerived : ScriptableObjectInstaller<TDerived>
    {
    }

    /// <summary>
    /// The container of the whole app, kept across scenes: its Awake runs its installers and makes
    /// the NonLazy bindings.
    /// </summary>
    public class ProjectContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();
        public List<ScriptableObjectInstaller> ScriptableObjectInstallers = new List<ScriptableObjectInstaller>();

        public static ProjectContext Instance { get; private set; }

        public DiContainer Container { get; private set; }

        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            Container = new DiContainer {DefaultParent = transform};
            Run(Container, Installers.Cast<IInstaller>().Concat(ScriptableObjectInstallers));
            Container.ResolveRoots();
        }

        internal static void Run(DiContainer container, IEnumerable<IInstaller> installers)
        {
            foreach (var installer in installers)
            {
                installer.Container = container;
                container.Inject(installer);
                installer.InstallBindings();
            }
        }
    }

    /// <summary>
    /// A scene's container: its Awake runs the installers, injects every script of the scene
    /// (inactive ones too) and makes the NonLazy bindings.
    /// </summary>
    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();

        public DiContainer Container { get; private set; }

        private void Awake()
        {
            // Without a ProjectContext already awake, the scene container gets no parent in this
            // stub, whereas Zenject creates the project context from its resource prefab when a
            // scene context starts.
            Container = new DiContainer(ProjectContext.Instance?.Container);
            ProjectContext.Run(Container, Installers);
            foreach (var behaviour in Player.FindAll<MonoBehaviour>(true).Where(b => b.gameObject.scene == gameObject.scene))
            {
                Container.Inject(behaviour);
            }
            Container.ResolveRoots();
        }
    }
}

namespace ModestTree
{
    public static class Assert
    {
        public static void That(bool condition, string message = "Assert hit!")
        {
            if (!condition)
            {
                throw new Zenject.ZenjectException("Assert hit! " + message);
            }
        }
    }

    public static class StringExtensions
    {
        public static bool IsEmpty(this string value) => string.IsNullOrEmpty(value);
    }
}
