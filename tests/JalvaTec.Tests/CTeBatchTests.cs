using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Enum;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.CTeServices.Manager.Batch;
using JalvaTec.eForms.New.SpringContext.Application;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.Services.Util;
using NHibernate;
using Spring.Data.NHibernate;
using Spring.Data.NHibernate.Support;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 017's CTeBatchProcessor over 015's AbstractBatchProcessor, the batch step of issuing a CTe (N1), as the New
    /// Connector's Spring modules wire it (CTeProcessors over the 015/022/017 services, helpers, managers and DAOs).
    /// </summary>
    [Collection("New Core database")]
    public class CTeBatchTests
    {
        private static ApplicationContext _context;
        private static int _contexts;

        internal static ApplicationContext Context()
        {
            if (_context != null && ApplicationContextManager.DefaultContext == _context)
                return _context;
            // The column additions of setup/schema/eforms_updates.sql (idempotent) the job and log document mappings read.
            var dir = new System.IO.DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!System.IO.Directory.Exists(System.IO.Path.Combine(dir.FullName, "setup", "schema")))
                dir = dir.Parent;
            using (var conn = new MySql.Data.MySqlClient.MySqlConnection(NewCoreDatabase.ConnectionString))
            {
                conn.Open();
                using (var cmd = new MySql.Data.MySqlClient.MySqlCommand(System.IO.File.ReadAllText(System.IO.Path.Combine(dir.FullName, "setup", "schema", "eforms_updates.sql")), conn))
                    cmd.ExecuteNonQuery();
                // The sequences the session factory draws the ids of the process, event and log document tables from.
                new MySql.Data.MySqlClient.MySqlScript(conn, System.IO.File.ReadAllText(System.IO.Path.Combine(dir.FullName, "setup", "schema", "eforms_sequences.sql"))).Execute();
            }
            _context = ApplicationContextManager.CreateContext("cte-batch-017-" + ++_contexts, Data(), true);
            if (GeneralSettings.Instance.CentralConfig == null)
                GeneralSettings.Instance.CentralConfig = new JalvaTec.eForms.Services.Business.Config.ConfigCentralVO();
            using (new SessionScope((ISessionFactory)_context.GetObject("NHibernateSessionFactory"), true))
                GeneralSettingsCache.LoadCache();
            return _context;
        }

        /// <summary>The New Connector's modules with the CTe engine ones, on the test database.</summary>
        internal static ApplicationContextData Data()
        {
            var data = new ApplicationContextData { ConnectionString = NewCoreDatabase.ConnectionString, DBProviderKind = DBProvidersEnum.MySql };
            data.ConfigurationLocations.Add(@"string://<?xml version=""1.0"" encoding=""utf-8""?><objects xmlns=""http://www.springframework.net"">"
                + @"<object id=""TableName"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value></value></constructor-arg></object>"
                + @"<object id=""AssemblyName"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value></value></constructor-arg></object>"
                + @"<object id=""IsReceiveContext"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>False</value></constructor-arg></object>"
                + @"<object id=""ConnectionString"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>" + NewCoreDatabase.ConnectionString + @"</value></constructor-arg></object>"
                + @"<object id=""Provider"" type=""System.String"" factory-method=""Copy""><constructor-arg index=""0""><value>" + (int)DBProvidersEnum.MySql + @"</value></constructor-arg></object></objects>");
            foreach (var module in new[] { "Services", "Utils", "Facades", "Managers", "Processor" })
                data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.Core.Business/JalvaTec.eForms.New.Core.Business.Module/" + module + ".xml");
            data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.Core.Business.NHibernate.DAO/JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Module/Dao.xml");
            foreach (var module in new[] { "CTeUtils", "CTeManagers", "CTeProcessors", "CTeAdapters" })
                data.ConfigurationLocations.Add("assembly://JalvaTec.eForms.New.CTeServices/JalvaTec.eForms.New.CTeServices.Module/" + module + ".xml");
            return data;
        }

        // N1, batch step: with no SEFAZ address to reach, the send fails; the batch is not sent (no document is
        // finalised) and the job's synchronous connection is marked unstable for its certificate.
        [Fact]
        public void SendFailure_BatchNotSentAndConnectionMarkedUnstable()
        {
            var context = Context();
            var connection = new CteConnectionVO { ConfigXmlObject = new CteConnectionConfigXmlVO(), Id = 7350, Uf = 35, ConnectionCte400 = true, CabVersionSynchronous = "4.00" };
            var job = new TorrelioCteJobVO { Id = 7351, JobName = "cte-batch", CertficateName = "cert-cte-batch", JobConfigXmlObject = new JobConfigXmlVO(),
                                             TorrelioLinkComponent = new TorrelioLinkComponentVO { OutputConnection = connection } };
            var dto = new EletronicSendProcessorDTO { TorrelioJob = job, ProcessID = 7352, LogDocID = 7353, ConnectionID = (int)connection.Id, IsContingency = true,
                                                      DocumentKey = "CTe35191211222333000181570010000000111000000010",
                                                      eXml = @"<CTe xmlns=""http://www.portalfiscal.inf.br/cte""><infCte Id=""CTe35191211222333000181570010000000111000000010"" versao=""4.00""><ide><cUF>35</cUF><nCT>11</nCT><tpEmis>1</tpEmis></ide></infCte></CTe>" };
            UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(connection.Id, job.CertficateName, "1", true);

            var batch = (IBatchProcessor)context.GetObject("CTeBatchProcessor", new object[] { dto, connection });
            bool sent;
            var factory = (ISessionFactory)context.GetObject("NHibernateSessionFactory");
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                var stored = new TorrelioCteJobVO { AutomaticFieldsConfigXmlObject = new AutomaticFieldsConfigXmlVO(), CteFormularyConfigXmlObject = new CTeFormularyConfigXmlVO() };
                session.CreateSQLQuery("INSERT INTO TBNDDJOB (JOBNAME, KIND, CONFIGXML, AUTOMATICFIELDS, POWERBICONFIG, CTEFORMULARYXML) VALUES ('cte-batch', :kind, :config, :automatic, :powerbi, :formulary)")
                    .SetParameter("kind", (int)TorrelioJobTypeEnum.CTe).SetParameter("config", job.ConfigXml).SetParameter("automatic", stored.AutomaticFieldsConfigXml)
                    .SetParameter("powerbi", stored.PowerBIConfig).SetParameter("formulary", stored.CteFormularyConfigXml).ExecuteUpdate();
                var jobId = Convert.ToInt64(session.CreateSQLQuery("SELECT LAST_INSERT_ID()").UniqueResult());
                session.CreateSQLQuery("INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, HIDDEN, SERIE, CNPJEMIT, DOCUMENTNUMBERCUT, DOCUMENTSTATUS, LASTINTERACTION) "
                    + "VALUES (7353, :job, 11, NOW(), NOW(), 0, 0, 0, 0, 0, 1, 0, 0, 0, NOW())").SetParameter("job", jobId).ExecuteUpdate();
                session.CreateSQLQuery("INSERT INTO TBPROCESS (PROCESSID, PROCESSSTATUS, STARTDATE, KIND, JOBID, LOGDOCID) VALUES (7352, 0, NOW(), 1, :job, 7353)").SetParameter("job", jobId).ExecuteUpdate();
                try
                {
                    sent = batch.SendBatch(null, new List<IProcessor> { batch }, true, 7354, DateTime.Now);
                }
                finally
                {
                    session.CreateSQLQuery("DELETE FROM TBLOGDOCMESSAGE WHERE LOGDOCID = 7353").ExecuteUpdate();
                    session.CreateSQLQuery("DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 7353").ExecuteUpdate();
                    session.CreateSQLQuery("DELETE FROM TBPROCESS WHERE PROCESSID = 7352").ExecuteUpdate();
                    session.CreateSQLQuery("DELETE FROM TBLOGDOCUMENT WHERE LOGDOCID = 7353").ExecuteUpdate();
                    session.CreateSQLQuery("DELETE FROM TBNDDJOB WHERE ID = :job").SetParameter("job", jobId).ExecuteUpdate();
                }
            }

            Assert.False(sent);
            Assert.True(UnstableConnectionManager.Instance.IsConnectionUnstable(connection.Id, job.CertficateName, "1", true));
            UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(connection.Id, job.CertficateName, "1", true);
        }

        // N1, EPEC contingency: a pending EPEC CT-e whose EPEC was denied, on a job that keeps the EPEC's dhEmi, gets
        // that dhEmi, is signed again and moves to the contingency queue.
        [Fact]
        public void DeniedEpec_DhEmiRewrittenAndMovedToContingency()
        {
            var context = Context();
            const string cert = "CTE LOTE EPEC:11222333000181";
            TestCertificate.InstallInMy(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cte-batch-" + Guid.NewGuid().ToString("N")), cert);
            var connection = new CteConnectionVO { ConfigXmlObject = new CteConnectionConfigXmlVO(), Id = 7360, Uf = 35, ConnectionCte400 = true, CabVersionEPECReceipt = "4.00" };
            var job = new TorrelioCteJobVO { Id = 7361, JobName = "cte-batch-epec", CertficateName = cert, JobConfigXmlObject = new JobConfigXmlVO(),
                                             TorrelioLinkComponent = new TorrelioLinkComponentVO { OutputConnection = connection } };
            job.JobConfigXmlObject.Fields.UpdateHourOnDhEmiForEpec = true;
            var dto = new EletronicSendProcessorDTO { TorrelioJob = job, ProcessID = 7362, LogDocID = 7363, ProcessDataID = 7364, ConnectionID = (int)connection.Id,
                                                      DocumentKey = "CTe35191211222333000181570010000000124000000010",
                                                      eXml = @"<CTe xmlns=""http://www.portalfiscal.inf.br/cte""><infCte Id=""CTe35191211222333000181570010000000124000000010"" versao=""4.00""><ide><cUF>35</cUF><nCT>12</nCT><dhEmi>2019-12-01T10:00:00-03:00</dhEmi><tpEmis>4</tpEmis></ide><emit><CNPJ>11222333000181</CNPJ></emit></infCte></CTe>" };
            var manager = (CTeBatchQueueManager)context.GetObject("CTeBatchQueueManager", new object[] { dto });
            manager._pendingEPECProcessorsList.Add((IProcessor)context.GetObject("CTeBatchProcessor", new object[] { dto, connection }));
            var factory = (ISessionFactory)context.GetObject("NHibernateSessionFactory");
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                var stored = new TorrelioCteJobVO { AutomaticFieldsConfigXmlObject = new AutomaticFieldsConfigXmlVO(), CteFormularyConfigXmlObject = new CTeFormularyConfigXmlVO() };
                session.CreateSQLQuery("INSERT INTO TBNDDJOB (JOBNAME, KIND, CONFIGXML, AUTOMATICFIELDS, POWERBICONFIG, CTEFORMULARYXML) VALUES ('cte-batch-epec', :kind, :config, :automatic, :powerbi, :formulary)")
                    .SetParameter("kind", (int)TorrelioJobTypeEnum.CTe).SetParameter("config", job.ConfigXml).SetParameter("automatic", stored.AutomaticFieldsConfigXml)
                    .SetParameter("powerbi", stored.PowerBIConfig).SetParameter("formulary", stored.CteFormularyConfigXml).ExecuteUpdate();
                var jobId = Convert.ToInt64(session.CreateSQLQuery("SELECT LAST_INSERT_ID()").UniqueResult());
                session.CreateSQLQuery("INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, HIDDEN, SERIE, CNPJEMIT, DOCUMENTNUMBERCUT, DOCUMENTSTATUS, LASTINTERACTION) "
                    + "VALUES (7363, :job, 12, NOW(), NOW(), 0, 0, 0, 0, 0, 1, 0, 0, 0, NOW())").SetParameter("job", jobId).ExecuteUpdate();
                session.CreateSQLQuery("INSERT INTO TBPROCESSDATA (PROCESSDATAID, DOCUMENTLEGACY) VALUES (7364, :doc), (7365, :epec)").SetParameter("doc", dto.eXml)
                    .SetParameter("epec", dto.eXml.Replace("2019-12-01T10:00:00-03:00", "2019-12-01T11:30:00-03:00")).ExecuteUpdate();
                session.CreateSQLQuery("INSERT INTO TBPROCESS (PROCESSID, PROCESSDATAID, PROCESSSTATUS, STARTDATE, KIND, JOBID, LOGDOCID) VALUES (7366, 7365, 1, NOW(), :kind, :job, 7363)")
                    .SetParameter("kind", (int)ProcessorEnum.PROCESS_EPEC_ADD_LOTS_PROCESSOR).SetParameter("job", jobId).ExecuteUpdate();
                session.CreateSQLQuery("INSERT INTO TBLOGDOCUMENTSTATUS (LOGDOCID, PROCESSID, KIND, DATESTATUS) VALUES (7363, 7366, :kind, NOW())")
                    .SetParameter("kind", (int)LogDocumentStatusEnum.Forbidden).ExecuteUpdate();
                try
                {
                    manager.VerifyAbortToContingencyTypes(job);
                }
                finally
                {
                    session.CreateSQLQuery("DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 7363").ExecuteUpdate();
                    session.CreateSQLQuery("DELETE FROM TBPROCESS WHERE PROCESSID = 7366").ExecuteUpdate();
                    session.CreateSQLQuery("DELETE FROM TBPROCESSDATA WHERE PROCESSDATAID IN (7364, 7365)").ExecuteUpdate();
                    session.CreateSQLQuery("DELETE FROM TBLOGDOCUMENT WHERE LOGDOCID = 7363").ExecuteUpdate();
                    session.CreateSQLQuery("DELETE FROM TBNDDJOB WHERE ID = :job").SetParameter("job", jobId).ExecuteUpdate();
                }
            }

            Assert.Contains("<dhEmi>2019-12-01T11:30:00-03:00</dhEmi>", dto.eXml);
            Assert.Contains("<Signature", dto.eXml);
            Assert.Single(manager.ContingencyProcessorsList);
        }
    }
}
