/*
 * Tests ProcessorHelper.VerifyProcessForAutoReprocess against real rows on the shared MariaDB
 * database. The Spring context is built once and cached, and yields the NHibernate session factory
 * and the services pool. The test swaps the global automatic-reprocessing settings and restores
 * them in a finally block. Inside one bound session it inserts a job, a log document and a process
 * with raw SQL. It calls the helper with a cStat that is in the configured list, then one that is
 * not, and reads TBLOGDOCUMENTSTATUS after each call.
 */
using System;
using System.Linq;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Enum;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.SpringContext.Application;
using JalvaTec.Services.Util;
using NHibernate;
using Spring.Data.NHibernate;
using Spring.Data.NHibernate.Support;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 015's ProcessorHelper, the step the CTe batch runs on a document the authority rejected: the automatic
    /// reprocessing statuses of the general settings, on the New Core services and DAOs over MariaDB.
    /// </summary>
    [Collection("New Core database")]
    public class NewCoreProcessorsTests
    {
        /// <summary>
        /// Built on first use by Context and then reused by every later call in this class.
        /// </summary>
        private static ApplicationContext _context;

        // The services pool and the DAOs with their session factory, as the New Connector's context joins them.
        private static ApplicationContext Context()
        {
            // Returning the cached context keeps the object definitions and the session factory
            // from being loaded again for each test.
            if (_context != null) return _context;
            var data = new ApplicationContextData { ConnectionString = NewCoreDatabase.ConnectionString, DBProviderKind = DBProvidersEnum.MySql };
            // Inline definitions create String objects by id, each through String.Copy of its
            // constructor argument. ConnectionString repeats the test database's string, and
            // Provider holds the numeric value of DBProvidersEnum.MySql.
            data.ConfigurationLocations.Add(@"string://<?xml version=""1.0"" encoding=""utf-8""?><objects xmlns=""http://www.springframework.net"">"
                + @"<object id=""TableName"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value></value></constructor-arg></object>"
                + @"<object id=""AssemblyName"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value></value></constructor-arg></object>"
                + @"<object id=""IsReceiveContext"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>False</value></constructor-arg></object>"
                + @"<object id=""ConnectionString"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>" + NewCoreDatabase.ConnectionString + @"</value></constructor-arg></object>"
                + @"<object id=""Provider"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>" + (int)DBProvidersEnum.MySql + @"</value></constructor-arg></object></objects>");
            // Only the services module and the DAO module are loaded, which is enough for the pool
            // and the session factory this test reads.
            data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.Core.Business/JalvaTec.eForms.New.Core.Business.Module/Services.xml");
            data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.Core.Business.NHibernate.DAO/JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Module/Dao.xml");
            return _context = ApplicationContextManager.CreateContext("cte-processors", data, false);
        }

        // The Spring definition also sets the CT-e XML helper (017); this step reads the pool only.
        private class Helper : ProcessorHelper
        {
            /// <summary>
            /// Assigns the base class's _pool field directly, so the helper can be made from just
            /// the pool taken out of the context.
            /// </summary>
            public Helper(IServicesPool pool) { _pool = pool; }
        }

        [Fact]
        public void RejectedCStatInTheListSchedulesOneRetryPerAttemptAndAnotherCStatEndsThem()
        {
            var factory = (ISessionFactory)Context().GetObject("NHibernateSessionFactory");
            var helper = new Helper((IServicesPool)Context().GetObject("ServicesPool"));
            var log = log4net.LogManager.GetLogger(typeof(NewCoreProcessorsTests));
            // GeneralSettings.Instance is process-wide, so the current value is kept here and put
            // back in the finally block.
            var saved = GeneralSettings.Instance.AutomaticReprocessingConfig;
            // Turns reprocessing of rejected documents on, with 2 attempts, for cStat 204 and 539
            // only.
            GeneralSettings.Instance.AutomaticReprocessingConfig = new JalvaTec.eForms.Services.Business.Config.ConfigAutomaticReprocessingVO { AutReprocessRejectedDoc = true, NumberOfAttempts = 2, OutputCStatReject = "204,539" };
            try
            {
                // SessionScope opens a session and binds it for the block. GetSession with
                // allowCreate false then returns that bound session, so the SQL inserts and the
                // helper's work use the same session.
                using (new SessionScope(factory, true))
                {
                    var session = SessionFactoryUtils.GetSession(factory, false);
                    session.CreateSQLQuery("INSERT INTO TBNDDJOB (JOBNAME, KIND) VALUES ('cte-rejected', 4)").ExecuteUpdate();
                    // LAST_INSERT_ID is per connection, so it returns the job's auto-increment id
                    // only because it runs on the session's connection.
                    var jobId = Convert.ToInt64(session.CreateSQLQuery("SELECT LAST_INSERT_ID()").UniqueResult());
                    // The fixed ids 7300 and 7301 differ from those the other test classes in this
                    // collection use on the shared database.
                    session.CreateSQLQuery("INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, HIDDEN, SERIE, CNPJEMIT, DOCUMENTNUMBERCUT, DOCUMENTSTATUS, LASTINTERACTION) "
                        + "VALUES (7300, :job, 1, NOW(), NOW(), 0, 0, 0, 0, 0, 1, 0, 0, 0, NOW())").SetParameter("job", jobId).ExecuteUpdate();
                    session.CreateSQLQuery("INSERT INTO TBPROCESS (PROCESSID, PROCESSSTATUS, STARTDATE, KIND) VALUES (7301, 0, NOW(), 1)").ExecuteUpdate();
                    // Load goes through the session's mapping, so the helper works on entities
                    // tied to this session.
                    var process = session.Load<ProcessVO>(7301L);
                    var document = session.Load<LogDocumentVO>(7300L);

                    // 539 is in "204,539". The test expects three status rows, ordered by
                    // DATESTATUS: one AutoReprocessOld, then one AutoReprocess for each of the 2
                    // attempts.
                    helper.VerifyProcessForAutoReprocess(539, log, process, document);
                    // Flush writes the helper's pending changes so the raw SQL query can see them.
                    session.Flush();
                    var kinds = session.CreateSQLQuery("SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 7300 ORDER BY DATESTATUS").List<object>().Select(Convert.ToInt32).ToList();
                    Assert.Equal(new[] { (int)LogDocumentStatusEnum.AutoReprocessOld, (int)LogDocumentStatusEnum.AutoReprocess, (int)LogDocumentStatusEnum.AutoReprocess }, kinds);

                    // 100 is not in the list. Afterwards only the AutoReprocessOld row remains,
                    // and both AutoReprocess rows are gone.
                    helper.VerifyProcessForAutoReprocess(100, log, process, document);
                    session.Flush();
                    kinds = session.CreateSQLQuery("SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 7300").List<object>().Select(Convert.ToInt32).ToList();
                    Assert.Equal(new[] { (int)LogDocumentStatusEnum.AutoReprocessOld }, kinds);

                    // Rows are deleted child first: statuses, process, document, then job.
                    session.CreateSQLQuery("DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 7300").ExecuteUpdate();
                    session.CreateSQLQuery("DELETE FROM TBPROCESS WHERE PROCESSID = 7301").ExecuteUpdate();
                    session.CreateSQLQuery("DELETE FROM TBLOGDOCUMENT WHERE LOGDOCID = 7300").ExecuteUpdate();
                    session.CreateSQLQuery("DELETE FROM TBNDDJOB WHERE ID = :job").SetParameter("job", jobId).ExecuteUpdate();
                }
            }
            finally
            {
                // Runs even when an assertion fails, so later tests see the original settings.
                GeneralSettings.Instance.AutomaticReprocessingConfig = saved;
            }
        }
    }
}
