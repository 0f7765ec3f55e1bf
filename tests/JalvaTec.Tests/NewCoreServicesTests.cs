/*
 * Resolves New Core services, helpers and DAOs from a Spring context built once, and exercises
 * them inside a session bound by SessionScope over the shared MariaDB database. Each test seeds
 * rows with raw SQL using fixed ids, calls the service or helper, checks both the returned objects
 * and the stored rows, and deletes what it inserted. The tests cover three things: process end
 * dates, looking up a job by its input connection or by id, and the contingency helper's decision
 * to wait for authorization.
 */
using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Enum;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringContext.Application;
using NHibernate;
using Spring.Data.NHibernate;
using Spring.Data.NHibernate.Support;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 015 services and helpers as the New Connector's Spring context joins them: the module XML of the services,
    /// helpers and facade (015) and of the DAOs with their session factory (022), on MariaDB.
    /// </summary>
    [Collection("New Core database")]
    public class NewCoreServicesTests
    {
        private static ApplicationContext _context;

        // The context SpringContextManager builds, limited to the modules these services and helpers need.
        private static ApplicationContext Context()
        {
            // Same caching as in NewCoreProcessorsTests: the first call builds the context and
            // later calls reuse it.
            if (_context != null) return _context;
            var data = new ApplicationContextData { ConnectionString = NewCoreDatabase.ConnectionString, DBProviderKind = DBProvidersEnum.MySql };
            // String objects by id, each built with String.Copy. ConnectionString points at the
            // shared test database, and Provider holds the numeric DBProvidersEnum.MySql.
            data.ConfigurationLocations.Add(@"string://<?xml version=""1.0"" encoding=""utf-8""?><objects xmlns=""http://www.springframework.net"">"
                + @"<object id=""TableName"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value></value></constructor-arg></object>"
                + @"<object id=""AssemblyName"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value></value></constructor-arg></object>"
                + @"<object id=""IsReceiveContext"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>False</value></constructor-arg></object>"
                + @"<object id=""ConnectionString"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>" + NewCoreDatabase.ConnectionString + @"</value></constructor-arg></object>"
                + @"<object id=""Provider"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>" + (int)DBProvidersEnum.MySql + @"</value></constructor-arg></object></objects>");
            data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.Core.Business/JalvaTec.eForms.New.Core.Business.Module/Services.xml");
            // Unlike the processors test, this context also loads the Utils and Facades modules,
            // which define the helpers resolved here by name.
            data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.Core.Business/JalvaTec.eForms.New.Core.Business.Module/Utils.xml");
            data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.Core.Business/JalvaTec.eForms.New.Core.Business.Module/Facades.xml");
            data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.Core.Business.NHibernate.DAO/JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Module/Dao.xml");
            // The name "cte-services" keeps this context apart from the "cte-processors" one.
            return _context = ApplicationContextManager.CreateContext("cte-services", data, false);
        }

        [Fact]
        public void ProcessServiceStampsTheEndDateOnlyWhenAProcessReachesAFinalStatus()
        {
            var factory = (ISessionFactory)Context().GetObject("NHibernateSessionFactory");
            var service = (IProcessService)Context().GetObject("ProcessService");
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                // Both processes start with PROCESSSTATUS 0. Only the update below decides the
                // status of each.
                session.CreateSQLQuery("INSERT INTO TBPROCESS (PROCESSID, PROCESSSTATUS, STARTDATE, KIND) VALUES (7001, 0, NOW(), 1), (7002, 0, NOW(), 1)").ExecuteUpdate();

                var running = new ProcessVO { Id = 7001, ProcessStatus = ProcessStatusEnum.InProcessing };
                // The property info tells UpdateById which property of the object to write, here
                // ProcessStatus.
                service.UpdateById(running, running.GetPropertyInfo(() => running.ProcessStatus));
                var finished = new ProcessVO { Id = 7002, ProcessStatus = ProcessStatusEnum.Processed };
                service.UpdateById(finished, finished.GetPropertyInfo(() => finished.ProcessStatus));

                // The service sets EndDate on the object it was passed: it stays null for
                // InProcessing and is filled for Processed.
                Assert.Null(running.EndDate);
                Assert.NotNull(finished.EndDate);
                // ORDER BY PROCESSID puts row 7001 first and row 7002 second.
                var stored = session.CreateSQLQuery("SELECT PROCESSSTATUS, ENDDATE FROM TBPROCESS WHERE PROCESSID IN (7001, 7002) ORDER BY PROCESSID").List<object[]>();
                // The test expects 5 stored for InProcessing with no ENDDATE, and 1 for Processed
                // with ENDDATE set.
                Assert.Equal(5, Convert.ToInt32(stored[0][0]));
                Assert.Null(stored[0][1]);
                Assert.Equal(1, Convert.ToInt32(stored[1][0]));
                Assert.NotNull(stored[1][1]);
                session.CreateSQLQuery("DELETE FROM TBPROCESS WHERE PROCESSID IN (7001, 7002)").ExecuteUpdate();
            }
        }

        // A CTe job is looked up by the input connection it reads from (of two CTe jobs, the one on the given connection),
        // or by its id.
        [Fact]
        public void JobServiceFindsTheCTeJobOfTheGivenInputConnection()
        {
            CTeBatchTests.Context(); // applies the column additions the job mapping reads
            var factory = (ISessionFactory)Context().GetObject("NHibernateSessionFactory");
            var service = (IJobService)Context().GetObject("JobService");
            // Its ConfigXml, AutomaticFieldsConfigXml, PowerBIConfig and CteFormularyConfigXml
            // values fill the XML columns of both job rows, so loading a mapped job reads valid
            // content.
            var stored = new TorrelioCteJobVO { JobConfigXmlObject = new JobConfigXmlVO(), AutomaticFieldsConfigXmlObject = new AutomaticFieldsConfigXmlVO(), CteFormularyConfigXmlObject = new CTeFormularyConfigXmlVO() };
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                // Each input connection gets a job whose id is the connection id plus 10: 7201
                // gets 7211, and 7202 gets 7212.
                foreach (var input in new[] { 7201, 7202 })
                {
                    session.CreateSQLQuery("INSERT INTO TBCONNECTION (ID, NAME) VALUES (:id, 'cte-input')").SetParameter("id", input).ExecuteUpdate();
                    session.CreateSQLQuery("INSERT INTO TBINPUTCONNECTION (ID) VALUES (:id)").SetParameter("id", input).ExecuteUpdate();
                    session.CreateSQLQuery("INSERT INTO TBNDDJOB (ID, JOBNAME, KIND, INPUTCONNECTIONID, CONFIGXML, AUTOMATICFIELDS, POWERBICONFIG, CTEFORMULARYXML) VALUES (:id, 'cte-input', 4, :input, :config, :automatic, :powerbi, :formulary)")
                        .SetParameter("id", input + 10).SetParameter("input", input).SetParameter("config", stored.ConfigXml).SetParameter("automatic", stored.AutomaticFieldsConfigXml)
                        .SetParameter("powerbi", stored.PowerBIConfig).SetParameter("formulary", stored.CteFormularyConfigXml).ExecuteUpdate();
                }

                try
                {
                    // Connection 7202 must return job 7212, not the other CTe job, which is on
                    // 7201.
                    Assert.Equal(7212, service.FindTorrelioJobByInputConnectionId(7202).Id);
                    // The DAO's id lookup must find the same job 7212.
                    Assert.Equal(7212, ((IJobDAO)Context().GetObject("JobDAO")).FindSimpleJobById(7212).Id);
                }
                finally
                {
                    // Jobs are deleted before the connections they reference.
                    session.CreateSQLQuery("DELETE FROM TBNDDJOB WHERE ID IN (7211, 7212)").ExecuteUpdate();
                    session.CreateSQLQuery("DELETE FROM TBCONNECTION WHERE ID IN (7201, 7202)").ExecuteUpdate();
                }
            }
        }

        // Abort and contingency integration wait for authorization only when the job asks for it and the CTe has a
        // related document (an annulled/substituted pair).
        [Fact]
        public void ContingencyHelperAwaitsAuthorizationOnlyForADocumentWithARelatedOne()
        {
            var factory = (ISessionFactory)Context().GetObject("NHibernateSessionFactory");
            var helper = (IContingencyHelper)Context().GetObject("ContingencyHelper");
            // Only the job config's Fields are read here, so the job needs no database row.
            var job = new TorrelioCteJobVO { JobConfigXmlObject = new JobConfigXmlVO() };
            job.JobConfigXmlObject.Fields.IntegrateSubWhenAuthorizeOrForbidContingency = true;
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                // The document is tied to an auto-increment job, whose id is read back through
                // LAST_INSERT_ID on the same connection.
                session.CreateSQLQuery("INSERT INTO TBNDDJOB (JOBNAME, KIND) VALUES ('cte-related', 4)").ExecuteUpdate();
                var jobId = Convert.ToInt64(session.CreateSQLQuery("SELECT LAST_INSERT_ID()").UniqueResult());
                session.CreateSQLQuery("INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, HIDDEN, SERIE, CNPJEMIT, DOCUMENTNUMBERCUT, DOCUMENTSTATUS, LASTINTERACTION) "
                    + "VALUES (7100, :job, 1, NOW(), NOW(), 0, 0, 0, 0, 0, 1, 0, 0, 0, NOW())").SetParameter("job", jobId).ExecuteUpdate();
                // This TBRELATEDDOCUMENT row gives document 7100 a related document.
                session.CreateSQLQuery("INSERT INTO TBRELATEDDOCUMENT (ID, LOGDOCID) VALUES (7101, 7100)").ExecuteUpdate();

                // The flag is on and 7100 has a related row, so the helper must wait.
                Assert.True(helper.ShouldAwaitAuthorizationOrForbidden(job, 7100));
                // 7199 has no related row, so the same job gives false.
                Assert.False(helper.ShouldAwaitAuthorizationOrForbidden(job, 7199));
                job.JobConfigXmlObject.Fields.IntegrateSubWhenAuthorizeOrForbidContingency = false;
                // With the flag off, even 7100 gives false.
                Assert.False(helper.ShouldAwaitAuthorizationOrForbidden(job, 7100));
                session.CreateSQLQuery("DELETE FROM TBRELATEDDOCUMENT WHERE ID = 7101").ExecuteUpdate();
                session.CreateSQLQuery("DELETE FROM TBLOGDOCUMENT WHERE LOGDOCID = 7100").ExecuteUpdate();
                session.CreateSQLQuery("DELETE FROM TBNDDJOB WHERE ID = :job").SetParameter("job", jobId).ExecuteUpdate();
            }
        }
    }
}
