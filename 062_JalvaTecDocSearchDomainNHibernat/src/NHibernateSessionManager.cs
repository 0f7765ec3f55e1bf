/*
 * Process-wide cache of session factories keyed by table name, reached through a lazily created
 * single instance.
 */
using NHibernate;
using System.Collections.Concurrent;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    public class NHibernateSessionManager : ConcurrentDictionary<string, ISessionFactory>
    {
        private static readonly object _lockObject = new object();
        private static NHibernateSessionManager _instance = null;

        public static NHibernateSessionManager Instance
        {
            get
            {
                // The lock ensures only one instance is created even when first reached from
                // several threads.
                lock (_lockObject)
                {
                    if (_instance == null)
                    {
                        _instance = new NHibernateSessionManager();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Reading a missing table name throws KeyNotFoundException, so lookups that may miss use
        /// TryGetValue, as NHibernateContext does.
        /// </summary>
        public new ISessionFactory this[string tableName]
        {
            get { return base[tableName]; }
            set { base[tableName] = value; }
        }
    }
}
