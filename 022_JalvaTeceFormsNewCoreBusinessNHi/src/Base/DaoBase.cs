using System;
using System.Linq;
using System.Reflection;
using NHibernate;
using Spring.Data.NHibernate;
using Spring.Data.NHibernate.Support;

namespace JalvaTec.eForms.New.Core.DAO
{
    /// <summary>
    /// Base of the NHibernate DAOs: the session factory is set by the context (SessionFactory), and
    /// every call works in the session bound to the current thread (a SessionScope), or a new one.
    /// Outside a scope the thread keeps the session it last took, and takes it again while it holds
    /// nothing yet: NHibernate's LINQ queries refer to their session only weakly, so the sources of
    /// one query (a join) share a session that is not collected under them ("Session has already
    /// been garbage collected").
    /// </summary>
    public abstract class DaoBase<T> : HibernateDaoSupport, IDaoBase<T> where T : class
    {
        [ThreadStatic]
        private static ISession _lastSession;

        protected ISession CurrentSession
        {
            get
            {
                if (_lastSession == null || !_lastSession.IsOpen || _lastSession.SessionFactory != SessionFactory
                    || _lastSession.Statistics.EntityCount > 0 || new SessionScope(SessionFactory, false).IsOpen)
                    _lastSession = SessionFactoryUtils.GetSession(SessionFactory, true);
                return _lastSession;
            }
        }

        protected ISession Session
        {
            get { return CurrentSession; }
        }

        public virtual T Create(T entity)
        {
            CurrentSession.Save(entity);
            return entity;
        }

        public virtual T GetById(long id)
        {
            return CurrentSession.Get<T>(id);
        }

        /// <summary>Reads the row with a query instead of the session cache.</summary>
        public virtual T GetByIdHQL(long id)
        {
            return CurrentSession.CreateQuery("from " + typeof(T).Name + " e where e.Id = :id")
                .SetParameter("id", id)
                .UniqueResult<T>();
        }

        public virtual T SaveOrUpdate(T entity)
        {
            CurrentSession.SaveOrUpdate(entity);
            return entity;
        }

        public virtual T Update(T entity)
        {
            CurrentSession.Update(entity);
            return entity;
        }

        /// <summary>
        /// Writes only the given properties of the entity's row, by id, without loading it.
        /// </summary>
        public virtual void UpdateById(T entity, params PropertyInfo[] properties)
        {
            string assignments = string.Join(", ", properties.Select(p => "e." + p.Name + " = :" + p.Name));
            IQuery query = CurrentSession.CreateQuery("update " + typeof(T).Name + " e set " + assignments + " where e.Id = :id");
            foreach (PropertyInfo property in properties)
                query.SetParameter(property.Name, property.GetValue(entity, null));
            query.SetParameter("id", typeof(T).GetProperty("Id").GetValue(entity, null));
            query.ExecuteUpdate();
        }

        public virtual void Delete(T entity)
        {
            CurrentSession.Delete(entity);
        }

        /// <summary>Every row of the entity, unfiltered.</summary>
        public virtual System.Collections.Generic.IList<T> LoadAll()
        {
            return CurrentSession.CreateCriteria<T>().List<T>();
        }
    }
}
