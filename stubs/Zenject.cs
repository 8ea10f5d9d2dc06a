// Stand-in for Zenject, the dependency-injection container that Unity's ProjectContext and SceneContext
// run the installers into: only the members that SimuZen's installers and the start call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject {
  /// <summary>
  /// This stub injects fields only, while Zenject also injects into constructors, properties and
  /// methods.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field)]
  public class InjectAttribute : Attribute {
    public object Id;
  }

  public interface IFactory<T> {
    T Create();
  }

  public abstract class MonoInstaller : MonoBehaviour {
    public DiContainer Container;

    public abstract void InstallBindings();
  }

  public static class SignalExtensions {
    public static void BindSignal<T>(DiContainer container) => container.Signals.Add(typeof(T));
  }

  public class Binding {
    internal Type[] contracts;
    internal Type concrete, whenInjectedInto;
    internal object id, instance;
    internal bool isInstance, fromPrefab, single;
    internal string prefabName;
  }

  public class Binder<TContract> : Binding {
    public Binder<TContract> To<TConcrete>() where TConcrete : TContract => To(typeof(TConcrete));

    public Binder<TContract> To(Type type) {
      concrete = type;
      return this;
    }

    public Binder<TContract> FromFactory<TFactory>() where TFactory : TContract => To(typeof(TFactory));

    public Binder<TContract> WithId(object bindingId) {
      id = bindingId;
      return this;
    }

    public Binder<TContract> FromPrefab(Object prefab) => FromPrefabResource(prefab?.name);

    public Binder<TContract> FromPrefabResource(string path) {
      fromPrefab = true;
      prefabName = path;
      return this;
    }

    public Binder<TContract> AsSingle() {
      single = true;
      return this;
    }

    public Binder<TContract> AsTransient() {
      single = false;
      return this;
    }

    /// <summary>
    /// NonLazy does nothing in this stub, so objects are built only on first resolve. Zenject
    /// creates non-lazy bindings when the container starts.
    /// </summary>
    public Binder<TContract> NonLazy() => this;

    public Binder<TContract> WhenInjectedInto<T>() {
      whenInjectedInto = typeof(T);
      return this;
    }
  }

  public class DiContainer {
    public readonly HashSet<Type> Signals = new HashSet<Type>();
    private readonly List<Binding> bindings = new List<Binding>();
    private readonly Dictionary<Type, object> singletons = new Dictionary<Type, object>();

    #region Binding
    public Binder<T> Bind<T>() => Add(new Binder<T>(), typeof(T));
    public Binder<T> BindAllInterfaces<T>() => Add(new Binder<T>(), typeof(T).GetInterfaces());
    public Binder<T> BindAllInterfacesAndSelf<T>() => Add(new Binder<T>(), typeof(T).GetInterfaces().Append(typeof(T)).ToArray());
    public Binder<IFactory<T>> BindIFactory<T>() => Bind<IFactory<T>>();

    public Binder<T> BindInstance<T>(T instance) {
      Binder<T> binder = Bind<T>();
      binder.isInstance = true;
      binder.instance = instance;
      return binder;
    }

    private Binder<T> Add<T>(Binder<T> binder, params Type[] contracts) {
      binder.contracts = contracts;
      binder.concrete = typeof(T);
      bindings.Add(binder);
      return binder;
    }
    #endregion

    #region Resolving
    public T Resolve<T>() => ResolveId<T>(null);
    public T ResolveId<T>(object id) => (T) Resolve(typeof(T), id, null);
    public List<T> ResolveAll<T>() => Matches(typeof(T), null, null).Select(binding => (T) Create(binding)).ToList();

    // The host (receiver null) gets no binding that is conditioned on its receiver
    private List<Binding> Matches(Type contract, object id, Type receiver) {
      return bindings.Where(binding => binding.contracts.Contains(contract) && Equals(binding.id, id) &&
        (binding.whenInjectedInto == null || receiver != null && binding.whenInjectedInto.IsAssignableFrom(receiver))).ToList();
    }

    private object Resolve(Type contract, object id, Type receiver) {
      List<Binding> found = Matches(contract, id, receiver);
      if (found.Count != 1)
        throw new InvalidOperationException($"{found.Count} bindings of {contract.Name} (id {id}) for {receiver?.Name ?? "the host"}");
      return Create(found[0]);
    }

    private object Create(Binding binding) {
      if (binding.isInstance) return binding.instance;
      if (binding.single && singletons.TryGetValue(binding.concrete, out object shared)) return shared;

      object created;
      if (binding.fromPrefab) {
        // A prefab binding here makes a new empty GameObject named after the prefab and adds the
        // bound component to it, whereas Zenject instantiates a copy of the prefab itself.
        var gameObject = new GameObject(binding.prefabName ?? binding.concrete.Name);
        created = binding.concrete == typeof(GameObject) ? gameObject : gameObject.AddComponent(binding.concrete);
      } else {
        created = Activator.CreateInstance(binding.concrete);
      }
      if (binding.single) singletons[binding.concrete] = created;

      foreach (FieldInfo field in created.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
        InjectAttribute inject = field.GetCustomAttribute<InjectAttribute>();
        if (inject != null) field.SetValue(created, Resolve(field.FieldType, inject.Id, created.GetType()));
      }
      return created;
    }
    #endregion
  }
}
