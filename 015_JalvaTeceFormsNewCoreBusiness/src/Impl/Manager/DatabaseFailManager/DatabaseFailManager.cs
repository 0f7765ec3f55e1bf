/*
 * Blocks callers whose database calls failed with a connection-level error until the database
 * answers again, and rethrows any other error. CheckException walks the exception's inner
 * exceptions to the first SQL Server or Oracle exception. For a recoverable one, it parks the
 * calling thread on an AutoResetEvent registered through AddResetEvent. The first registration
 * starts one background task that probes the database every 60 seconds. When a probe succeeds,
 * that task signals and clears every waiting event under the same lock, then resets _task so a
 * later failure starts a fresh poll.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Util.Log;
using NHibernate.Linq;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.DatabaseFailManager
{
    public class DatabaseFailManager
    {
        #region Attributes

        /// <summary>
        /// Non-null while a poll is running; it is set and cleared only under _lockAdd, which keeps
        /// a second task from starting beside the first.
        /// </summary>
        private static Task _task;
        private static object _lockAdd = new object();
        private static object _lockInstance = new object();
        /// <summary>
        /// Events of threads waiting for recovery, shared by every caller and emptied once per
        /// successful poll.
        /// </summary>
        private static List<AutoResetEvent> _eventList = new List<AutoResetEvent>();
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.DataBaseFailManager);

        #endregion

        #region Constructor

        private static DatabaseFailManager _instance;

        public static DatabaseFailManager Instance
        {
            get
            {
                lock (_lockInstance)
                {
                    if (_instance == null)
                    {
                        _log.Debug("Criando gerenciador de recuperação do banco de dados.");
                        _instance = new DatabaseFailManager();
                    }
                }

                return _instance;
            }
        }

        private DatabaseFailManager()
        {
        }

        #endregion

        #region Methods
        public void AddResetEvent(AutoResetEvent resetEvent)
        {
            lock (_lockAdd)
            {
                _eventList.Add(resetEvent);
                if (_task == null)
                {
                    _task = Task.Factory.StartNew((Execute));
                }
            }
        }


        private void Execute()
        {
            CheckDatabaseConnection();
            lock (_lockAdd)
            {
                // Done under _lockAdd, so an event added while the probe finishes is either
                // signaled here or lands in an empty list with _task null and starts a new poll.
                _eventList.ForEach(e => e.Set());
                _eventList.Clear();

                if (_task != null)
                {
                    _task = null;
                }
            }
        }

        private void CheckDatabaseConnection()
        {
            var sessionFactory = SessionHelper.GetSessionFactory();
            while (true)
            {
                try
                {
                    _log.Debug("Tentando reestabelecer uma conexão com o banco de dados...");
                    using (var session = sessionFactory.OpenSession())
                    {
                        // Any query that reaches the database serves as a probe; fetching at most
                        // one Id keeps it cheap, and reaching the break means the connection is
                        // back.
                        var id = session.Query<Model.VO.Process.ProcessVO>().Select(process => process.Id).Take(1).FirstOrDefault();
                        break;
                    }
                }
                catch
                {
                    _log.Debug("Não foi possível reestabelecer uma conexão com o banco de dados.");
                }

                _log.Debug("Aguardando para tentar novamente em 60 segundos.");
                Thread.Sleep(60000);
            }
            _log.Debug("Conexão com o banco de dados reestabelecida com sucesso!");
        }

        public void CheckException(Exception ex)
        {
            var log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            log.ErrorFormat(ExceptionHelper.FormatExceptionMsg(ex));
            if (HandleException(ex))
            {
                AutoResetEvent resetEvent = new AutoResetEvent(false);
                AddResetEvent(resetEvent);
                // Blocks this thread until Execute signals recovery; there is no timeout, so the
                // wait lasts as long as the database stays unreachable.
                resetEvent.WaitOne();
            }
            else
            {
                throw ex;
            }
        }

        private bool HandleException(Exception ex)
        {
            if (ex == null) return false;
            var rootException = FindSpecificException(ex);
            // Class is the SQL Server error severity; only severities above 16 count as
            // recoverable here.
            if (rootException is SqlException && (rootException as SqlException).Class > 16)
                return true;

            // Only the listed Oracle error codes count as recoverable; any other code leads to a
            // rethrow.
            if (rootException is OracleException
                    && (rootException as OracleException).Code.IsIn(3113, 3114, 1034, 12203, 12500))
                return true;

            return false;
        }

        private Exception FindSpecificException(Exception ex)
        {
            // Recurses through InnerException and stops at the first SQL Server or Oracle
            // exception; with none in the chain a plain Exception is returned, so HandleException
            // answers false.
            if (ex is SqlException || ex is OracleException)
                return ex;
            else
                return ex.InnerException != null ? FindSpecificException(ex.InnerException) : new Exception();
        }

        #endregion
    }
}
