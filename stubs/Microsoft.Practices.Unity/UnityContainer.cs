// Stand-in for Microsoft.Practices.Unity (Unity 2): UnityContainer with RegisterType, Resolve with
// ParameterOverride, extensions and injection members. A type is built through its public
// constructor with the most parameters; each parameter takes an override of the same name, else is
// resolved from the container. Interception (see Interception.cs) wraps the built type in a proxy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Microsoft.Practices.Unity
{
    public abstract class InjectionMember
    {
    }

    public abstract class ResolverOverride
    {
    }

    public class ParameterOverride : ResolverOverride
    {
        public ParameterOverride(string parameterName, object parameterValue)
        {
            ParameterName = parameterName;
            ParameterValue = parameterValue;
        }

        public string ParameterName { get; }

        public object ParameterValue { get; }
    }

    public abstract class UnityContainerExtension
    {
        public UnityContainer Container { get; internal set; }

        protected internal virtual void Initialize()
        {
        }
    }

    public class UnityContainer : IDisposable
    {
        internal class Registration
        {
            public Type To;
            public List<InjectionMember> Members = new List<InjectionMember>();
        }

        private readonly Dictionary<Type, Registration> _registrations = new Dictionary<Type, Registration>();
        private readonly List<UnityContainerExtension> _extensions = new List<UnityContainerExtension>();
        private bool _disposed;

        public UnityContainer AddNewExtension<TExtension>() where TExtension : UnityContainerExtension, new()
        {
            var extension = new TExtension { Container = this };
            extension.Initialize();
            _extensions.Add(extension);
            return this;
        }

        public UnityContainer RegisterType<TFrom, TTo>(params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            lock (_registrations)
            {
                _registrations[typeof(TFrom)] = new Registration { To = typeof(TTo), Members = injectionMembers.ToList() };
            }
            return this;
        }

        /// <summary>
        /// Only ParameterOverride values are kept and every other override is dropped. Unity also
        /// honors overrides such as DependencyOverride and PropertyOverride.
        /// </summary>
        public T Resolve<T>(params ResolverOverride[] overrides)
        {
            return (T)Resolve(typeof(T), overrides.OfType<ParameterOverride>().ToList());
        }

        private object Resolve(Type type, List<ParameterOverride> overrides)
        {
            if (_disposed)
                throw new ObjectDisposedException(nameof(UnityContainer));

            Registration registration;
            lock (_registrations)
            {
                _registrations.TryGetValue(type, out registration);
            }
            var concrete = registration?.To ?? type;
            if (concrete.IsAbstract || concrete.IsInterface)
                throw new ResolutionFailedException(type, "The type " + type.FullName + " has no registered mapping.");

            // When several constructors share the highest parameter count, this stub takes
            // whichever one GetConstructors lists first. Unity fails with an ambiguity error in
            // that case.
            var constructor = concrete.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault()
                ?? throw new ResolutionFailedException(type, "The type " + concrete.FullName + " has no public constructor.");
            var arguments = constructor.GetParameters().Select(p => ResolveParameter(p, overrides)).ToArray();

            var interceptor = registration?.Members.OfType<IInterceptorInjectionMember>().FirstOrDefault();
            if (interceptor != null)
            {
                var behaviors = registration.Members.OfType<IBehaviorInjectionMember>()
                    .Select(b => b.CreateBehavior(this)).ToList();
                return interceptor.CreateProxy(concrete, arguments, behaviors);
            }
            return constructor.Invoke(arguments);
        }

        internal object Resolve(Type type)
        {
            return Resolve(type, new List<ParameterOverride>());
        }

        private object ResolveParameter(ParameterInfo parameter, List<ParameterOverride> overrides)
        {
            var match = overrides.FirstOrDefault(o => o.ParameterName == parameter.Name);
            if (match != null)
                return Convert(match.ParameterValue, parameter.ParameterType);
            return Resolve(parameter.ParameterType, overrides);
        }

        private static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            if (type.IsEnum)
                return Enum.ToObject(type, value);
            return System.Convert.ChangeType(value, type);
        }

        public void Dispose()
        {
            _disposed = true;
        }
    }

    public class ResolutionFailedException : Exception
    {
        public ResolutionFailedException(Type typeRequested, string message) : base(message)
        {
            TypeRequested = typeRequested.FullName;
        }

        public string TypeRequested { get; }
    }

    internal interface IInterceptorInjectionMember
    {
        object CreateProxy(Type concrete, object[] arguments, List<InterceptionExtension.IInterceptionBehavior> behaviors);
    }

    internal interface IBehaviorInjectionMember
    {
        InterceptionExtension.IInterceptionBehavior CreateBehavior(UnityContainer container);
    }
}
