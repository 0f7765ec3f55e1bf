/*
 * Turns a RepositoryContext into NHibernate sessions. The constructor picks a database strategy
 * from the provider, then gets a session factory cached per table name in
 * NHibernateSessionManager, so later contexts for the same table reuse it. Building a factory uses
 * the strategy's connection settings, automapping and configuration hook. OpenSession hands out
 * new sessions and wraps any failure in DatabaseConnectionException.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using JalvaTec.DocSearch.Domain.Helpers;
using JalvaTec.DocSearch.Domain.Repository;
using NHibernate;
using NHibernate.Cfg;
using System;
using System.Data;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    public class NHibernateContext
    {
        /// <summary>
        /// Static, so factory creation is serialized across all contexts.
        /// </summary>
        private static readonly object _lock = new object();
        private RepositoryContext _context;
        private IDatabaseStrategy _strategy;
        private ISessionFactory _factory;

        public NHibernateContext(RepositoryContext context)
        {
            _context = context;

            // Must run before GetFactory, because CreateSessionFactory calls into _strategy.
            SetStrategyPattern();
            _factory = GetFactory();
        }

        /// <summary>
        /// Returns a new opened DB session.
        /// The session must be closed by the caller.
        /// </summary>
        /// <exception cref=”DatabaseConnectionException”></exception>
        public ISession OpenSession()
        {
            ISession session = null;

            try
            {
                session = _factory.OpenSession();

                // Callers thus get a session with an open connection or an exception, never a
                // disconnected session.
                if (session.Connection.State != ConnectionState.Open)
                    throw new Exception("Session is not connected.");

                return session;
            }
            catch (Exception Ex)
            {
                // The session opened before the failure is disposed before the error is wrapped
                // and rethrown.
                session?.Dispose();
                session = null;
                throw new DatabaseConnectionException("Erro ao conectar no banco de dados", Ex);
            }
        }

        private void SetStrategyPattern()
        {
            // An unlisted provider leaves _strategy null; if no factory is cached for the table,
            // building one then fails and surfaces as DatabaseConnectionException.
            switch (_context.Provider)
            {
                case DBProvidersEnum.SQLServer:
                    _strategy = new SQLDatabaseStrategy();
                    break;
                case DBProvidersEnum.Oracle:
                    _strategy = new OracleDatabaseStrategy();
                    break;
                case DBProvidersEnum.Informix:
                    _strategy = new InformixDatabaseStrategy();
                    break;
                case DBProvidersEnum.MySql:
                    _strategy = new MySqlDatabaseStrategy();
                    break;
                default:
                    break;
            }
        }

        private ISessionFactory GetFactory()
        {
            // Factories are keyed by table name alone, whatever the provider or connection string.
            NHibernateSessionManager.Instance.TryGetValue(_context.TableName, out ISessionFactory factory);

            if (factory == null)
            {
                lock (_lock)
                {
                    try
                    {
                        // On a miss, a new factory is built under the shared lock.
                        factory = CreateSessionFactory();
                    }
                    catch (Exception Ex)
                    {
                        throw Ex;
                    }
                }
            }

            // Also runs on a hit, storing the same factory again; on a miss it caches the new
            // factory for later contexts.
            NHibernateSessionManager.Instance[_context.TableName] = factory;

            return factory;
        }

        private ISessionFactory CreateSessionFactory()
        {
            ISessionFactory sessionFactory;

            try
            {
                // Every part of the configuration comes from the chosen strategy; any failure
                // while building becomes DatabaseConnectionException.
                sessionFactory = Fluently.Configure()
                    .Database(_strategy.GetPersistenceConfigurer(_context.ConnectionString))
                    .Mappings((m) => m.AutoMappings.Add(_strategy.GetPersistenceMapping(_context.TableName)))
                    .ExposeConfiguration(config => _strategy.ExposeConfiguration(config))
                    .BuildSessionFactory();
            }
            catch (Exception Ex)
            {
                throw new DatabaseConnectionException("Erro ao criar o contexto com o banco de dados", Ex);
            }

            return sessionFactory;
        }
    }
}
