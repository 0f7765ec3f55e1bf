// Stand-in for Spring.NET transactions and AOP (Spring.Transaction, Spring.Transaction.Interceptor,
// Spring.Transaction.Config, Spring.Aop.Config, AopAlliance.Intercept): the attribute and interceptor
// types the code declares, and parsers for the tx/aop XML namespaces.
using System;
using System.Reflection;
using System.Xml;
using Spring.Objects.Factory.Support;
using Spring.Objects.Factory.Xml;

namespace Spring.Transaction
{
    public enum TransactionPropagation
    {
        Required,
        Supports,
        Mandatory,
        RequiresNew,
        NotSupported,
        Never,
        Nested
    }
}

namespace Spring.Transaction.Interceptor
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, Inherited = true)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute()
            : this(Spring.Transaction.TransactionPropagation.Required)
        {
        }

        public TransactionAttribute(Spring.Transaction.TransactionPropagation propagation)
        {
            TransactionPropagation = propagation;
        }

        public Spring.Transaction.TransactionPropagation TransactionPropagation { get; set; }
        public bool ReadOnly { get; set; }
    }
}

namespace AopAlliance.Intercept
{
    public interface IMethodInvocation
    {
        MethodInfo Method { get; }
        object[] Arguments { get; }
        object This { get; }
        object Proceed();
    }

    public interface IMethodInterceptor
    {
        object Invoke(IMethodInvocation invocation);
    }
}

namespace Spring.Transaction.Config
{
    /// <summary>The tx namespace; its elements (attribute-driven, advice) are not woven by this stand-in.</summary>
    public class TxNamespaceParser : INamespaceParser
    {
        public string NamespaceUri
        {
            get { return "http://www.springframework.net/tx"; }
        }

        public void ParseElement(XmlElement element, ObjectFactory factory)
        {
            throw new NotSupportedException("<tx:" + element.LocalName + "> is not supported by the Spring stand-in");
        }
    }
}

namespace Spring.Aop.Config
{
    /// <summary>The aop namespace; its elements (config, advisor) are not woven by this stand-in.</summary>
    public class AopNamespaceParser : INamespaceParser
    {
        public string NamespaceUri
        {
            get { return "http://www.springframework.net/aop"; }
        }

        public void ParseElement(XmlElement element, ObjectFactory factory)
        {
            throw new NotSupportedException("<aop:" + element.LocalName + "> is not supported by the Spring stand-in");
        }
    }
}
