// Stand-in for Spring.NET data access (Spring.Data.Common, Spring.Data.Config, Spring.Data.NHibernate,
// Spring.Data.NHibernate.Support): the <db:provider> element, the NHibernate session factory object,
// thread-bound sessions and the template/DAO support; the sessions themselves are NHibernate's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using NHibernate;
using NHibernate.Cfg;
using Spring.Objects.Factory;
using Spring.Objects.Factory.Support;
using Spring.Objects.Factory.Xml;

namespace Spring.Data.Common
{
    public interface IDbProvider
    {
        string ConnectionString { get; set; }
        string ProviderName { get; }
    }

    public class DbProvider : IDbProvider
    {
        public DbProvider(string providerName, string connectionString)
        {
            ProviderName = providerName;
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }
        public string ProviderName { get; private set; }
    }
}

namespace Spring.Data.Config
{
    using Spring.Data.Common;

    /// <summary>&lt;db:provider id provider connectionString/&gt;.</summary>
    public class DatabaseNamespaceParser : INamespaceParser
    {
        public string NamespaceUri
        {
            get { return "http://www.springframework.net/database"; }
        }

        public void ParseElement(XmlElement element, ObjectFactory factory)
        {
            if (element.LocalName != "provider")
                throw new NotSupportedException("<db:" + element.LocalName + "> is not supported");
            string provider = element.GetAttribute("provider");
            string connectionString = element.GetAttribute("connectionString");
            factory.Register(new ObjectDefinition { Id = element.GetAttribute("id"), Creator = () => new DbProvider(provider, connectionString) });
        }
    }
}

namespace Spring.Data.NHibernate
{
    using Spring.Data.Common;
    using Spring.Data.NHibernate.Support;

    /// <summary>
    /// Builds an NHibernate ISessionFactory: HibernateProperties and MappingAssemblies go into a new
    /// Configuration, subclasses finish it in PostProcessConfiguration. The context hands out the
    /// session factory under this object's name.
    /// </summary>
    public class LocalSessionFactoryObject : IFactoryObject, IInitializingObject, IDisposable
    {
        private ISessionFactory _sessionFactory;

        public IDbProvider DbProvider { get; set; }
        public IDictionary HibernateProperties { get; set; }
        public string[] MappingAssemblies { get; set; }
        /// <summary>
        /// Set but ignored in this stub; in Spring.NET, true makes the built factory's
        /// GetCurrentSession return the session Spring has bound to the thread.
        /// </summary>
        public bool ExposeTransactionAwareSessionFactory { get; set; }
        public Configuration Configuration { get; private set; }

        protected virtual Configuration NewConfiguration()
        {
            return new Configuration();
        }

        protected virtual void PostProcessConfiguration(Configuration config)
        {
        }

        public void AfterPropertiesSet()
        {
            Configuration config = NewConfiguration();
            // Only the provider's connection string is copied into the configuration here; in
            // Spring.NET the DbProvider also becomes the source of NHibernate's connections.
            if (DbProvider != null)
                config.SetProperty(global::NHibernate.Cfg.Environment.ConnectionString, DbProvider.ConnectionString);
            if (HibernateProperties != null)
                foreach (DictionaryEntry entry in HibernateProperties)
                    config.SetProperty(entry.Key.ToString(), entry.Value.ToString());
            if (MappingAssemblies != null)
                foreach (string assembly in MappingAssemblies)
                    config.AddAssembly(assembly);

            PostProcessConfiguration(config);
            Configuration = config;
            _sessionFactory = config.BuildSessionFactory();
        }

        public object GetObject()
        {
            return _sessionFactory;
        }

        public Type ObjectType
        {
            get { return typeof(ISessionFactory); }
        }

        public bool IsSingleton
        {
            get { return true; }
        }

        public void Dispose()
        {
            if (_sessionFactory != null)
                _sessionFactory.Dispose();
        }
    }

    /// <summary>Gives DAOs the session factory.</summary>
    public class HibernateTemplate
    {
        public HibernateTemplate()
        {
        }

        public HibernateTemplate(ISessionFactory sessionFactory)
        {
            SessionFactory = sessionFactory;
        }

        public ISessionFactory SessionFactory { get; set; }
    }

    public static class SessionFactoryUtils
    {
        /// <summary>
        /// The session a SessionScope bound to this thread for the factory; without one, a new session
        /// when allowCreate is set (the caller closes it).
        /// </summary>
        public static ISession GetSession(ISessionFactory sessionFactory, bool allowCreate)
        {
            ISession session = SessionScope.GetBoundSession(sessionFactory);
            if (session != null)
                return session;
            if (!allowCreate)
                throw new InvalidOperationException("No NHibernate session bound to thread, and configuration does not allow creation of a new one here");
            return sessionFactory.OpenSession();
        }
    }
}

namespace Spring.Data.NHibernate.Support
{
    /// <summary>
    /// Binds one session per session factory to the current thread until disposed; scopes may nest,
    /// the outermost one closes the session.
    /// </summary>
    public class SessionScope : IDisposable
    {
        [ThreadStatic]
        private static Dictionary<ISessionFactory, ISession> _bound;

        private readonly ISessionFactory _sessionFactory;
        private bool _owner;

        public SessionScope(ISessionFactory sessionFactory, bool open)
        {
            _sessionFactory = sessionFactory;
            if (open)
                Open();
        }

        public bool IsOpen
        {
            get { return GetBoundSession(_sessionFactory) != null; }
        }

        public void Open()
        {
            if (_bound == null)
                _bound = new Dictionary<ISessionFactory, ISession>();
            if (!_bound.ContainsKey(_sessionFactory))
            {
                _bound[_sessionFactory] = _sessionFactory.OpenSession();
                _owner = true;
            }
        }

        public void Close()
        {
            if (!_owner)
                return;
            ISession session;
            if (_bound != null && _bound.TryGetValue(_sessionFactory, out session))
            {
                _bound.Remove(_sessionFactory);
                session.Dispose();
            }
            _owner = false;
        }

        public void Dispose()
        {
            Close();
        }

        internal static ISession GetBoundSession(ISessionFactory sessionFactory)
        {
            ISession session;
            return _bound != null && _bound.TryGetValue(sessionFactory, out session) ? session : null;
        }
    }

    /// <summary>Base of NHibernate DAOs: the template and its session factory.</summary>
    public class HibernateDaoSupport
    {
        private global::Spring.Data.NHibernate.HibernateTemplate _template;

        public ISessionFactory SessionFactory
        {
            get { return _template == null ? null : _template.SessionFactory; }
            set { _template = new global::Spring.Data.NHibernate.HibernateTemplate(value); }
        }

        public global::Spring.Data.NHibernate.HibernateTemplate HibernateTemplate
        {
            get { return _template; }
            set { _template = value; }
        }

        /// <summary>The thread's bound session, or a new one.</summary>
        protected ISession DoGetSession(bool allowCreate)
        {
            return global::Spring.Data.NHibernate.SessionFactoryUtils.GetSession(SessionFactory, allowCreate);
        }
    }
}
