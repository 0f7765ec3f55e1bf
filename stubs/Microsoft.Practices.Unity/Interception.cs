// Stand-in for Microsoft.Practices.Unity.InterceptionExtension (Unity 2 interception): the
// Interception extension, Interceptor<VirtualMethodInterceptor>, InterceptionBehavior<T> and the
// behavior pipeline (IInterceptionBehavior, IMethodInvocation, IMethodReturn). Virtual methods of
// the registered class are intercepted through a Castle DynamicProxy class proxy; each call runs
// the behaviors in registration order and then the class's own method.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.DynamicProxy;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    /// <summary>
    /// This extension has an empty body, and Resolve wraps a type whenever its registration carries
    /// an Interceptor member. In Unity, interception takes effect only after the Interception
    /// extension is added to the container.
    /// </summary>
    public class Interception : UnityContainerExtension
    {
    }

    public interface IInterceptor
    {
    }

    public class VirtualMethodInterceptor : IInterceptor
    {
    }

    public class Interceptor<TInterceptor> : InjectionMember, IInterceptorInjectionMember where TInterceptor : IInterceptor, new()
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        object IInterceptorInjectionMember.CreateProxy(Type concrete, object[] arguments, List<IInterceptionBehavior> behaviors)
        {
            // The TInterceptor argument is ignored here: every interceptor type gives a Castle
            // class proxy built from the concrete type and constructor arguments. In Unity,
            // InterfaceInterceptor and TransparentProxyInterceptor wrap an existing instance
            // instead.
            return Generator.CreateClassProxy(concrete, arguments, new BehaviorPipeline(behaviors));
        }
    }

    public class InterceptionBehavior<TBehavior> : InjectionMember, IBehaviorInjectionMember where TBehavior : IInterceptionBehavior
    {
        IInterceptionBehavior IBehaviorInjectionMember.CreateBehavior(UnityContainer container)
        {
            return (IInterceptionBehavior)container.Resolve(typeof(TBehavior));
        }
    }

    public delegate IMethodReturn InvokeInterceptionBehaviorDelegate(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext);

    public delegate InvokeInterceptionBehaviorDelegate GetNextInterceptionBehaviorDelegate();

    public interface IInterceptionBehavior
    {
        /// <summary>
        /// Nothing in this stub calls GetRequiredInterfaces, so the proxy implements no extra
        /// interfaces. Unity adds these interfaces to the generated proxy.
        /// </summary>
        IEnumerable<Type> GetRequiredInterfaces();

        IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext);

        bool WillExecute { get; }
    }

    public interface IParameterCollection
    {
        int Count { get; }

        object this[int index] { get; }

        ParameterInfo GetParameterInfo(int index);
    }

    public interface IMethodInvocation
    {
        IParameterCollection Arguments { get; }

        MethodBase MethodBase { get; }

        object Target { get; }
    }

    public interface IMethodReturn
    {
        object ReturnValue { get; set; }

        Exception Exception { get; set; }
    }

    internal class ParameterCollection : IParameterCollection
    {
        private readonly object[] _values;
        private readonly ParameterInfo[] _parameters;

        public ParameterCollection(object[] values, ParameterInfo[] parameters)
        {
            _values = values;
            _parameters = parameters;
        }

        public int Count => _values.Length;

        public object this[int index] => _values[index];

        public ParameterInfo GetParameterInfo(int index) => _parameters[index];
    }

    internal class MethodInvocation : IMethodInvocation
    {
        public IParameterCollection Arguments { get; set; }

        public MethodBase MethodBase { get; set; }

        public object Target { get; set; }
    }

    internal class MethodReturn : IMethodReturn
    {
        public object ReturnValue { get; set; }

        public Exception Exception { get; set; }
    }

    /// <summary>Runs the behaviors that will execute, then the proxied method; an exception becomes IMethodReturn.Exception.</summary>
    internal class BehaviorPipeline : Castle.DynamicProxy.IInterceptor
    {
        private readonly List<IInterceptionBehavior> _behaviors;

        public BehaviorPipeline(List<IInterceptionBehavior> behaviors)
        {
            _behaviors = behaviors;
        }

        public void Intercept(IInvocation invocation)
        {
            var active = _behaviors.Where(b => b.WillExecute).ToList();
            var input = new MethodInvocation
            {
                Arguments = new ParameterCollection(invocation.Arguments, invocation.Method.GetParameters()),
                MethodBase = invocation.Method,
                Target = invocation.InvocationTarget ?? invocation.Proxy
            };
            int index = 0;
            GetNextInterceptionBehaviorDelegate getNext = null;
            getNext = () =>
            {
                if (index < active.Count)
                {
                    var behavior = active[index++];
                    return (i, next) => behavior.Invoke(i, next);
                }
                return (i, next) => Proceed(invocation);
            };
            var result = getNext()(input, getNext);
            if (result.Exception != null)
                throw result.Exception;
            invocation.ReturnValue = result.ReturnValue;
        }

        private static IMethodReturn Proceed(IInvocation invocation)
        {
            // Each pass calls the class's own implementation again, so a behavior may retry it.
            var result = new MethodReturn();
            try
            {
                invocation.Proceed();
                result.ReturnValue = invocation.ReturnValue;
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            return result;
        }
    }
}
