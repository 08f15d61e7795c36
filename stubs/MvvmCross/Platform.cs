// Stand-in for MvvmCross 5's platform layer (MvvmCross.Platform*): the IoC container behind Mvx,
// the creatable-types registration, tracing, main-thread dispatch and plugin bootstrapping.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Platform
{
    public static class Mvx
    {
        public static T Resolve<T>() where T : class => (T)MvxSimpleIoCContainer.Instance.Resolve(typeof(T));

        public static void RegisterSingleton<T>(T instance) where T : class =>
            MvxSimpleIoCContainer.Instance.Register(typeof(T), () => instance);

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface =>
            MvxSimpleIoCContainer.Instance.RegisterLazy(typeof(TInterface), typeof(TType));

        public static object IocConstruct(Type type) => MvxSimpleIoCContainer.Instance.IoCConstruct(type);
    }
}

namespace MvvmCross.Platform.IoC
{
    /// <summary>Type registry: singletons, lazy singletons and construction with constructor injection.</summary>
    public class MvxSimpleIoCContainer
    {
        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();

        public static MvxSimpleIoCContainer Instance { get; private set; } = new MvxSimpleIoCContainer();

        public static void Initialize() => Instance = new MvxSimpleIoCContainer();

        public void Register(Type type, Func<object> resolver) => _resolvers[type] = resolver;

        public void RegisterLazy(Type type, Type implementation)
        {
            var lazy = new Lazy<object>(() => IoCConstruct(implementation));
            Register(type, () => lazy.Value);
        }

        public bool CanResolve(Type type) => _resolvers.ContainsKey(type);

        public object Resolve(Type type)
        {
            if (!_resolvers.TryGetValue(type, out var resolver))
                throw new InvalidOperationException("Failed to resolve type " + type.FullName);
            return resolver();
        }

        /// <summary>
        /// Uses the constructor with the most parameters; a parameter the container cannot fill
        /// takes its default when it is optional.
        /// </summary>
        public object IoCConstruct(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var arguments = constructor.GetParameters()
                .Select(p => CanResolve(p.ParameterType) || !p.IsOptional ? Resolve(p.ParameterType) : p.DefaultValue)
                .ToArray();
            return constructor.Invoke(arguments);
        }
    }

    public class MvxPropertyInjector
    {
    }

    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; }
        public Type ImplementationType { get; }
    }

    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly) =>
            assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && t.GetConstructors().Any());

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith) =>
            types.Where(t => t.Name.EndsWith(endingWith));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types) =>
            types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));

        /// <summary>All interfaces of one type share one instance, made on the first resolve.</summary>
        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            foreach (var pair in pairs)
            {
                var lazy = new Lazy<object>(() => Mvx.IocConstruct(pair.ImplementationType));
                foreach (var serviceType in pair.ServiceTypes)
                    MvxSimpleIoCContainer.Instance.Register(serviceType, () => lazy.Value);
            }
        }
    }
}

namespace MvvmCross.Platform.Platform
{
    public enum MvxTraceLevel
    {
        Error
    }

    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string tag, string message);
    }
}

namespace MvvmCross.Platform.Core
{
    /// <summary>Runs actions on the thread whose SynchronizationContext was current when it was made.</summary>
    public class MvxMainThreadDispatcher
    {
        private readonly SynchronizationContext _context = SynchronizationContext.Current;

        public void RequestMainThreadAction(Action action)
        {
            if (_context == SynchronizationContext.Current)
                action();
            else
                _context.Post(_ => action(), null);
        }
    }
}

namespace MvvmCross.Platform.Converters
{
    public abstract class MvxValueConverter
    {
    }
}

namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }

    /// <summary>The platform half of a plugin, found by the name {plugin namespace}.Droid.Plugin.</summary>
    public interface IMvxPlugin
    {
        void Load();
    }

    public interface IMvxBootstrapAction
    {
        void Run();
    }

    public class MvxPluginBootstrapAction<TPluginLoader> : IMvxBootstrapAction where TPluginLoader : IMvxPluginLoader, new()
    {
        public void Run() => new TPluginLoader().EnsureLoaded();
    }
}
