using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.SpringFactory;
using NHibernate;
using Spring.Data.NHibernate;
using Spring.Data.NHibernate.Support;
using System;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    /// <summary>
    /// Classe com helpers estaticos para controlar a sessao
    /// </summary>
    public class SessionHelper
    {
        /// <summary>
        /// Método que obtém a sessionFactory.
        /// </summary>
        /// <returns>A session factory corrente.</returns>
        public static ISessionFactory GetSessionFactory()
        {
            // Resolves the object registered as NHibernateSessionFactory; the cast throws if that
            // object is not an ISessionFactory.
            return (ISessionFactory)SpringContextManager.Instance.GetObject("NHibernateSessionFactory");
        }

        /// <summary>
        /// Gets a session factory.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>A session factory.</returns>
        public static ISessionFactory GetSessionFactory(string context)
        {
            return (ISessionFactory)SpringContextManager.Instance.GetObjectFromContext(context, "NHibernateSessionFactory");
        }
        
        /// <summary>
        /// Método que cria uma sessao de escopo
        /// </summary>
        /// <returns>retornam a sessao</returns>
        public static SessionScope CreateSessionScope()
        {
            var sessionFactory = SessionHelper.GetSessionFactory();
            // Passing true opens the session immediately. The caller owns the scope and must
            // dispose it to close the session.
            return new SessionScope(sessionFactory, true);
        }

        /// <summary>
        /// Creates the session scope to context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>the session scope</returns>
        public static SessionScope CreateSessionScopeToContext(string context)
        {
            var sessionFactory = SessionHelper.GetSessionFactory(context);
            return new SessionScope(sessionFactory, true);
        }

        /// <summary>
        /// Gets the session.
        /// </summary>
        /// <returns></returns>
        public static NHibernate.ISession GetCurrentSession()
        {
            // Returns the session bound to the current scope or transaction, and creates a new one
            // when none is bound.
            var session = SessionFactoryUtils.GetSession(SessionHelper.GetSessionFactory(), true);
            return session;
        }

        /// <summary>
        /// Code maintenance: Remove o objeto passado como parametro da sessao
        /// </summary>
        /// <param name="obj"></param>
        public static void RemoveObjectFromSession(Object obj)
        {
            var session = SessionFactoryUtils.GetSession(SessionHelper.GetSessionFactory(), true);
            // An evicted object is detached, so later changes to it are no longer tracked or
            // flushed by this session.
            session.Evict(obj);
        }
    }
}
