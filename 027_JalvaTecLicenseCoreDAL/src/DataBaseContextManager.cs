/*
 * Keeps named DataBaseContext objects and routes static command calls to the one the calling
 * thread has selected. Each context is registered in a list shared by all threads. Each thread
 * works on its own clones, kept in a thread-static list, so threads never share a
 * DataBaseTransaction. CreateContext registers and clones; SetContext flags a clone as the
 * thread's default or override; GetContext picks the override first, then the default. Most
 * management calls log failures and return false, while command and transaction calls let
 * exceptions through.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using JalvaTec.License.Core.DAL.Oracle;
using JalvaTec.License.Core.DAL.SqlServer;

namespace JalvaTec.License.Core.DAL
{
    public class DataBaseContextManager
    {
        #region Fields

        /// <summary>
        /// Created lazily by Instance on first access.
        /// </summary>
        private static DataBaseContextManager _instance;

        /// <summary>
        /// ThreadStatic gives each thread its own list. It has no initializer because one would run
        /// only for the first thread, so Contexts creates the list on each thread's first use.
        /// </summary>
        [ThreadStatic]
        private static List<DataBaseContext> _contexts;
        /// <summary>
        /// Registry of every created context, shared by all threads. A thread without its own copy
        /// gets a clone from here through SetContext.
        /// </summary>
        private static List<DataBaseContext> _globalContexts = new List<DataBaseContext>();
        /// <summary>
        /// Guards both lists. C# lock is reentrant, so CreateContext can call SetContext while
        /// already holding it.
        /// </summary>
        private static object _lockObject = new Object();

        #endregion

        #region Properties

        public static DataBaseContextManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DataBaseContextManager();
                }
                return _instance;
            }
            private set
            {
                _instance = value;
            }
        }

        private static List<DataBaseContext> Contexts
        {
            get
            {
                if (_contexts == null)
                {
                    _contexts = new List<DataBaseContext>();
                }
                return _contexts;
            }
        }

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Uses TransactionAutomaticFlushEnum.Rollback as the flush mode.
        /// </summary>
        public bool CreateContext(string contextKey, string connectionString, DBProviders providerKind, bool isDefault)
        {
            return CreateContext(contextKey, connectionString, providerKind, isDefault, TransactionAutomaticFlushEnum.Rollback);
        }

        public bool CreateContext(string contextKey, string connectionString, DBProviders providerKind, bool isDefault, TransactionAutomaticFlushEnum transactionAutomaticFlush)
        {
            try
            {
                lock (_lockObject)
                {
                    // Starts as SQL Server, so an enum value not handled by the switch still
                    // yields a provider.
                    DataBaseProvider provider = new SQLServerProvider();

                    switch (providerKind)
                    {
                        case DBProviders.SqlServer:
                            provider = new SQLServerProvider();
                            break;
                        case DBProviders.Oracle:
                        case DBProviders.OracleMS:
                            provider = new OracleProvider();
                            break;
                        case DBProviders.INFORMIX:
                            provider = new DAL.Informix.InformixProvider();
                            break;
                        case DBProviders.MySql:
                            provider = new DAL.MySql.MySqlProvider();
                            break;
                    }

                    provider.StringConnection = connectionString;

                    var context = new DataBaseContext(contextKey, (IProvider)provider, transactionAutomaticFlush);

                    // Names are unique in the global list: an existing entry with the same key is
                    // replaced, not duplicated. The calling thread's list gets the same treatment
                    // with a clone, so this thread and the registry never share one
                    // DataBaseTransaction.
                    var globalCtx = _globalContexts.FirstOrDefault(x => x.Name == contextKey);
                    if (globalCtx != null)
                    {
                        _globalContexts.Remove(globalCtx);
                    }
                    _globalContexts.Add(context);

                    var threadtCtx = Contexts.FirstOrDefault(x => x.Name == contextKey);
                    if (threadtCtx != null)
                    {
                        Contexts.Remove(threadtCtx);
                    }
                    Contexts.Add(context.Clone());



                    // Only isDefault flags the new clone. With false the context is registered,
                    // but GetContext will not pick it until SetContext flags it.
                    if (isDefault)
                    {
                        SetContext(contextKey, isDefault);
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {

                // Any exception, from building the provider onward, is logged and reported as
                // false.
                LogEvent.EventWriteErrorFormat("Erro ao criar o contexto {0}. Erro: {1}", contextKey, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the AppSettings keys ConnectionString and Provider. Provider must hold the integer
        /// value of a DBProviders member.
        /// </summary>
        public bool CreateContextByAppConfig(string contextKey, bool isDefault)
        {
            try
            {
                lock (_lockObject)
                {
                    var connectionString = ConfigurationManager.AppSettings["ConnectionString"];
                    var dbProvider = (DBProviders)Convert.ToInt32(ConfigurationManager.AppSettings["Provider"]);

                    return CreateContext(contextKey, connectionString, dbProvider, isDefault);
                }
            }
            catch (Exception ex)
            {

                LogEvent.EventWriteErrorFormat("Erro ao criar o contexto da conexão default. Erro: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Chooses which context the calling thread's commands use. isDefault true makes it the
        /// single IsDefault entry in this thread's list; false makes it the single IsThread entry,
        /// which GetContext prefers. A context known only globally is first cloned into this
        /// thread's list, which is how another thread gains access. Example: thread 2 calls
        /// SetContext("lic", false) for a context created on thread 1; it gets its own clone
        /// flagged IsThread.
        /// </summary>
        public bool SetContext(string contextKey, bool isDefault)
        {
            try
            {
                lock (_lockObject)
                {
                    var threadContext = Contexts.FirstOrDefault(x => x.Name == contextKey);
                    if (threadContext != null)
                    {
                        if (isDefault)
                        {
                            // Clearing the flag on every entry first keeps at most one flagged
                            // entry of each kind per thread.
                            Contexts.ForEach(y => { y.IsDefault = false; });
                            threadContext.IsDefault = true;
                        }
                        else
                        {
                            Contexts.ForEach(y => { y.IsThread = false; });
                            threadContext.IsThread = true;
                        }

                        return true;
                    }

                    var globalContext = _globalContexts.FirstOrDefault(x => x.Name == contextKey);
                    if (globalContext != null)
                    {
                        var contextToThread = globalContext.Clone();

                        if (isDefault)
                        {
                            if (Contexts.Any())
                            {
                                Contexts.ForEach(y => { y.IsDefault = false; });
                            }

                            contextToThread.IsDefault = true;
                        }
                        else
                        {
                            if (Contexts.Any())
                            {
                                Contexts.ForEach(y => { y.IsThread = false; });
                            }

                            contextToThread.IsThread = true;
                        }

                        Contexts.Add(contextToThread);

                        return true;
                    }

                    // An unknown key logs a warning and returns false rather than throwing.
                    LogEvent.EventWriteWarning(string.Format("O contexto {0} não foi encontrado.", contextKey));
                    return false;
                }
            }
            catch (Exception ex)
            {

                LogEvent.EventWriteErrorFormat("Erro ao adicionar o contexto {0}. Erro: {1}", contextKey, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Affects only the calling thread's list and the global registry. Clones already placed in
        /// other threads' lists stay usable there. Returns true even when the key was not found.
        /// </summary>
        public bool RemoveContext(string contextKey)
        {
            try
            {
                lock (_lockObject)
                {
                    var threadContext = Contexts.FirstOrDefault(x => x.Name == contextKey);
                    if (threadContext != null)
                    {
                        RemoveContextExecution(contextKey);

                        Contexts.Remove(threadContext);
                    }

                    var globalContext = _globalContexts.FirstOrDefault(x => x.Name == contextKey);
                    if (globalContext != null)
                    {
                        _globalContexts.Remove(globalContext);
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {

                LogEvent.EventWriteErrorFormat("Erro ao remover o contexto {0}. Erro: {1}", contextKey, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Unflags the context on this thread but keeps it in the list, so GetContext falls back to
        /// any other flagged entry. A missing key counts as success.
        /// </summary>
        public bool RemoveContextExecution(string contextKey)
        {
            try
            {
                lock (_lockObject)
                {
                    var context = Contexts.FirstOrDefault(x => x.Name == contextKey);
                    if (context == null)
                        return true;

                    context.IsDefault = false;
                    context.IsThread = false;

                    return true;
                }
            }
            catch (Exception ex)
            {
                LogEvent.EventWriteErrorFormat("Erro ao remover o contexto {0}. Erro: {1}", contextKey, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Checks this thread's list first, then the global registry, so a context created on
        /// another thread still counts as existing.
        /// </summary>
        public static bool ExistContext(string contextName)
        {
            lock (_lockObject)
            {
                var instance = Contexts.FirstOrDefault(x => x.Name == contextName);
                if (instance == null)
                {
                    instance = _globalContexts.FirstOrDefault(x => x.Name == contextName);
                }
                return instance != null;
            }
        }

        /// <summary>
        /// Needs a context flagged IsThread or IsDefault on the calling thread. Otherwise
        /// GetContext returns null and reading Provider throws NullReferenceException.
        /// </summary>
        public static IProvider GetProvider()
        {
            return GetContext().Provider;
        }

        /// <summary>
        /// Looks only in the calling thread's list and ignores the flags. Opening and committing a
        /// transaction is the probe. Any failure is logged and reported as false, including an
        /// unknown name, which leaves context null.
        /// </summary>
        public bool TestConnection(string contextName)
        {
            try
            {
                var context = Contexts.FirstOrDefault(x => x.Name == contextName);
                context.OpenTransaction(IsolationLevel.ReadCommitted);
                context.CommitTransaction();
                return true;
            }
            catch (Exception ex)
            {

                LogEvent.EventWriteErrorFormat("Falha ao testar a conexão! Erro: {0}", ex.Message);
                return false;
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// IsThread wins over IsDefault. Example: with "main" flagged IsDefault and "audit" flagged
        /// IsThread, commands go to "audit"; after RemoveContextExecution("audit") they go to
        /// "main". Returns null when neither flag is set.
        /// </summary>
        private static DataBaseContext GetContext()
        {
            lock (_lockObject)
            {
                var thrCnn = Contexts.FirstOrDefault(x => x.IsThread);
                if (thrCnn != null)
                {
                    return thrCnn;
                }

                return Contexts.FirstOrDefault(x => x.IsDefault);
            }
        }
        #endregion

        #region ExecutionCommands

        /// <summary>
        /// Each static command resolves the context again on every call, so a SetContext between
        /// calls redirects later commands.
        /// </summary>
        public static DataSet ExecuteDataSet(string commandText, int timeout = 0)
        {
            return GetContext().ExecuteDataSet(commandText, timeout);
        }

        public static DataSet ExecuteDataSet(string commandText, DataBaseParameters parameters, int timeout = 0)
        {
            return GetContext().ExecuteDataSet(commandText, parameters, timeout);
        }

        public static DataSet ExecuteDataSet(string commandText, DataBaseParameters parameters, IsolationLevel isolationLevel, int timeout = 0)
        {
            return GetContext().ExecuteDataSet(commandText, parameters, isolationLevel, timeout);
        }


        public static IDataReader ExecuteReader(string commandText, int timeout = 0)
        {
            return GetContext().ExecuteReader(commandText, timeout);
        }

        public static IDataReader ExecuteReader(string commandText, DataBaseParameters parameters, int timeout = 0)
        {
            return GetContext().ExecuteReader(commandText, parameters, timeout);
        }

        public static IDataReader ExecuteReader(string commandText, DataBaseParameters parameters, IsolationLevel isolationLevel, int timeout = 0)
        {
            return GetContext().ExecuteReader(commandText, parameters, isolationLevel, timeout);
        }

        public static object ExecuteScalar(string commandText, int timeout = 0)
        {
            return GetContext().ExecuteScalar(commandText, timeout);
        }

        public static object ExecuteScalar(string commandText, DataBaseParameters parameters, int timeout = 0)
        {
            return GetContext().ExecuteScalar(commandText, parameters, timeout);
        }

        public static object ExecuteScalar(string commandText, DataBaseParameters parameters, IsolationLevel isolationLevel, int timeout = 0)
        {
            return GetContext().ExecuteScalar(commandText, parameters, isolationLevel, timeout);
        }

        public static int ExecuteNonQuery(string commandText, int timeout = 0)
        {
            return GetContext().ExecuteNonQuery(commandText, timeout);
        }

        public static int ExecuteNonQuery(string commandText, DataBaseParameters parameters, int timeout = 0)
        {
            return GetContext().ExecuteNonQuery(commandText, parameters, timeout);
        }

        public static int ExecuteNonQuery(string commandText, DataBaseParameters parameters, IsolationLevel isolationLevel, int timeout = 0)
        {
            return GetContext().ExecuteNonQuery(commandText, parameters, isolationLevel, timeout);
        }

        #endregion

        #region TransactionCommands

        /// <summary>
        /// Transaction calls also resolve through GetContext. Open, commands and commit must
        /// therefore run on the same thread with the same flagged context, or they act on different
        /// transactions.
        /// </summary>
        public static void OpenTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadCommitted)
        {
            GetContext().OpenTransaction(isolationLevel);
        }

        public static void CommitTransaction()
        {
            GetContext().CommitTransaction();
        }

        public static void RollbackTransaction()
        {
            GetContext().RollbackTransaction();
        }
        #endregion

        #endregion
    }
}
