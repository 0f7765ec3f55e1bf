using System;
using System.IO;
using System.Linq;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.DTO.Print;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Executor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.PrintManager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.SpringContext.Application;
using JalvaTec.eFormsMessages;
using NHibernate;
using Spring.Data.NHibernate;
using Spring.Data.NHibernate.Support;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// N3, the New Connector's forms print: a CTe's forms process routed by InstanceManager to the forms batch queue
    /// (FormsBatchQueueManager, FormsBatchSendProcessor) is printed into the local Forms server's folder, and the print
    /// control (PrintControlManager) stores what the impression control reported for it.
    /// </summary>
    [Collection("New Core database")]
    public class CTeFormsTests : IDisposable
    {
        // The connections the engine's threads took stay pooled; the pool is left as the tests found it (other tests
        // of the collection read LAST_INSERT_ID() back on the next pooled connection).
        public void Dispose()
        {
            MySql.Data.MySqlClient.MySqlConnection.ClearAllPools();
        }

        private const string Key = "CTe35191211222333000181570010000000111000000010";

        private static ISessionFactory Factory(ApplicationContext context)
        {
            return (ISessionFactory)context.GetObject("NHibernateSessionFactory");
        }

        private static object Scalar(ISession session, string sql)
        {
            return session.CreateSQLQuery(sql).UniqueResult();
        }

        // Rows of one CTe document (on this database's Connector instance): its job (id: the log document's + 6), log
        // document, process data, forms process and forms connection (a Forms server on this machine, whose file box is
        // the folder given).
        private static long Seed(ISession session, long logDocId, long processId, long connectionId, string folder, ProcessorEnum kind, ProcessStatusEnum status)
        {
            // The Connector instance the host loads at its start (OutCacheManager; it names the batch files).
            session.CreateSQLQuery("INSERT IGNORE INTO TBINSTANCE (ID, NAME, REMOTINGPORT, REGISTERED, SERVICENAME, CONTROLID, VERSIONDLL) VALUES (7505, 'cte-forms', 4199, 1, 'JalvaTeceFormsConnectorServices', 7505, '2.0')").ExecuteUpdate();
            session.CreateSQLQuery("INSERT INTO TBCONNECTION (ID, NAME) VALUES (:id, 'cte-forms')").SetParameter("id", connectionId).ExecuteUpdate();
            session.CreateSQLQuery("INSERT INTO TBFORMCONNECTION (ID, DESTADDRESS, PRINTDIRECT, LOCALDIRECTORY, MAXDOCUMENTSONLOT, LOTTIMEOUT, SORTDOCUMENTS) VALUES (:id, '127.0.0.1', 1, :dir, 1, 0, 0)")
                .SetParameter("id", connectionId).SetParameter("dir", folder).ExecuteUpdate();
            var stored = new TorrelioCteJobVO { JobConfigXmlObject = new JobConfigXmlVO(), AutomaticFieldsConfigXmlObject = new AutomaticFieldsConfigXmlVO(), CteFormularyConfigXmlObject = new CTeFormularyConfigXmlVO() };
            long jobId = logDocId + 6;
            session.CreateSQLQuery("INSERT INTO TBNDDJOB (ID, JOBNAME, KIND, CONFIGXML, AUTOMATICFIELDS, POWERBICONFIG, CTEFORMULARYXML) VALUES (:id, 'cte-forms', :kind, :config, :automatic, :powerbi, :formulary)")
                .SetParameter("id", jobId).SetParameter("kind", (int)TorrelioJobTypeEnum.CTe).SetParameter("config", stored.ConfigXml).SetParameter("automatic", stored.AutomaticFieldsConfigXml)
                .SetParameter("powerbi", stored.PowerBIConfig).SetParameter("formulary", stored.CteFormularyConfigXml).ExecuteUpdate();
            session.CreateSQLQuery("INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, HIDDEN, SERIE, CNPJEMIT, DOCUMENTNUMBERCUT, DOCUMENTSTATUS, LASTINTERACTION) "
                + "VALUES (:id, :job, 11, NOW(), NOW(), 0, 0, 0, 0, 0, 1, 0, 0, 0, NOW())").SetParameter("id", logDocId).SetParameter("job", jobId).ExecuteUpdate();
            session.CreateSQLQuery("INSERT INTO TBPROCESSDATA (PROCESSDATAID, DOCUMENTLEGACY, PROCESSFILENAME) VALUES (:id, '<CTe/>', 'cte-11.xml')").SetParameter("id", processId).ExecuteUpdate();
            session.CreateSQLQuery("INSERT INTO TBPROCESS (PROCESSID, PROCESSDATAID, PROCESSSTATUS, STARTDATE, KIND, JOBID, LOGDOCID, CONNECTIONID) VALUES (:id, :id, :status, NOW(), :kind, :job, :logdoc, :conn)")
                .SetParameter("id", processId).SetParameter("status", (int)status).SetParameter("kind", (int)kind)
                .SetParameter("job", jobId).SetParameter("logdoc", logDocId).SetParameter("conn", connectionId).ExecuteUpdate();
            return jobId;
        }

        private static void Clean(ISession session, long logDocId, long processId, long connectionId, long jobId)
        {
            foreach (var table in new[] { "TBLOGDOCMESSAGE", "TBLOGDOCUMENTSTATUS", "TBLOGDOCUMENTPRINTED", "TBPROCESS", "TBLOGDOCUMENT" })
                session.CreateSQLQuery("DELETE FROM " + table + " WHERE LOGDOCID = :id").SetParameter("id", logDocId).ExecuteUpdate();
            session.CreateSQLQuery("DELETE FROM TBPROCESSDATA WHERE PROCESSDATAID = :id").SetParameter("id", processId).ExecuteUpdate();
            session.CreateSQLQuery("DELETE FROM TBFORMCONNECTION WHERE ID = :id").SetParameter("id", connectionId).ExecuteUpdate();
            session.CreateSQLQuery("DELETE FROM TBCONNECTION WHERE ID = :id").SetParameter("id", connectionId).ExecuteUpdate();
            session.CreateSQLQuery("DELETE FROM TBNDDJOB WHERE ID = :id").SetParameter("id", jobId).ExecuteUpdate();
        }

        // The forms process of the seeded CTe as the receive step hands it on: its forms connection, its printer and the
        // forms data (XMLDataFile) of the document.
        private static FormsProcessorDTO FormsProcess(ApplicationContext context, long jobId, long logDocId, long processId, long connectionId, long printerId)
        {
            var connection = ((IServicesPool)context.GetObject("ServicesPool")).FormsConnectionService.GetById(connectionId);
            var job = new TorrelioCteJobVO { Id = jobId, JobName = "cte-forms", JobConfigXmlObject = new JobConfigXmlVO(), CteFormularyConfigXmlObject = new CTeFormularyConfigXmlVO(),
                                             InputConnection = new InputConnectionVO { Name = "cte-forms" }, TorrelioLinkComponent = new TorrelioLinkComponentVO { OutputConnection = connection } };
            job.CteFormularyConfigXmlObject.Fields.RawData = "#pcl5";
            return new FormsProcessorDTO { TorrelioJob = job, OutputConnection = connection, ProcessID = processId, ProcessDataID = processId, LogDocID = logDocId, PrinterId = printerId,
                                           DocumentKey = Key, DocumentNumber = "11", InputFileName = "cte-11.xml", eXml = "<CTe/>",
                                           XmlData = @"<?xml version=""1.0""?><XMLDataFile><Groups><Group name=""CTe""><Field name=""nCT"">11</Field></Group></Groups></XMLDataFile>" };
        }

        // The instance is alive, as the host keeps it (another test may have stopped it), and the forms batch thread
        // (GLF) is started anew by the engine: a loop an earlier test left, or one the stopped instance ended, is let go.
        private static void StartInstance()
        {
            InstanceManager.InstanceIsAlive = true;
            if (ConnectorServiceThreadManager.Instance.ThreadIsAlive("GLF"))
            {
                ConnectorServiceThreadManager.Instance.RemoveThread("GLF");
                Thread.Sleep(6000);
            }
        }

        // The print control's thread (GCI) is the test's own: its name is taken so that adding a print job starts no
        // thread, and RunPrintControl runs PrintControlManager.Start until no job is left (it then gives the name up).
        private static void TakePrintControlThread()
        {
            if (!ConnectorServiceThreadManager.Instance.ThreadIsAlive("GCI"))
                ConnectorServiceThreadManager.Instance._threadsRunning.Add("GCI");
        }

        private static void RunPrintControl(ApplicationContext context)
        {
            Exception error = null;
            var thread = new Thread(() => { try { ((IThreadManager)context.GetObject("PrintControlManager")).Start(); } catch (Exception e) { error = e; } });
            thread.Start();
            bool ended = thread.Join(90000);
            if (!ended)
                ConnectorServiceThreadManager.Instance.RemoveThread("GCI");
            Assert.True(ended, "the print control still has jobs");
            Assert.Null(error);
        }

        private static bool WaitFor(Func<bool> condition, int seconds)
        {
            for (int i = 0; i < seconds * 2; i++)
            {
                if (condition()) return true;
                Thread.Sleep(500);
            }
            return condition();
        }

        // Print control, a document the impression control never reports: once the configured time has passed the print
        // job is given up, the document gets the "not printed in the configured time" message and its
        // print-confirmation process is aborted.
        [Fact]
        public void PrintJobNeverConfirmed_IsAbortedAfterTheConfiguredTime()
        {
            var context = CTeBatchTests.Context();
            StartInstance();
            var factory = Factory(context);
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                long jobId = Seed(session, 7510, 7511, 7512, Path.GetTempPath(), ProcessorEnum.FormsReceive, ProcessStatusEnum.NotProcessed);
                try
                {
                    var printControl = (IPrintControlManager)context.GetObject("PrintControlManager");
                    TakePrintControlThread();
                    printControl.AddPrintJob(new ReceivePrintProcessDTO { DocumentKey = Key, Kind = (int)LogDocumentStatusEnum.Printed, LogDocID = 7510, ProcessID = 7511,
                                                                          ConnectionID = 7512, DestAddress = "127.0.0.1", StartDate = DateTime.Now.AddDays(-2) });

                    RunPrintControl(context);

                    Assert.Equal((int)ProcessStatusEnum.Aborted, Convert.ToInt32(Scalar(session, "SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = 7511")));
                    Assert.Equal(1, Convert.ToInt32(Scalar(session, "SELECT COUNT(*) FROM TBLOGDOCMESSAGE WHERE LOGDOCID = 7510 AND MSGCODE = " + (int)Messages.DocumentoNaoImpressoNoIntervaloDeTempoConfigurado)));
                    Assert.Equal(0, Convert.ToInt32(Scalar(session, "SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 7510")));
                }
                finally
                {
                    Clean(session, 7510, 7511, 7512, jobId);
                }
            }
        }

        // Early print confirmation (general settings InsertStatusPrintedDocument): a forms process the receive step
        // queues on the forms batch thread is stored as printed as soon as its batch is in the Forms folder, with no
        // print-confirmation process left for the print control.
        [Fact]
        public void EarlyPrintConfirmation_StoresPrintedWhenTheBatchIsPrinted()
        {
            var context = CTeBatchTests.Context();
            StartInstance();
            var folder = Path.Combine(Path.GetTempPath(), "cte-forms-" + Guid.NewGuid().ToString("N"));
            var factory = Factory(context);
            var settings = JalvaTec.eForms.New.Core.Business.Impl.Cache.GeneralSettingsCache.GeneralSettingsConfig.XmlObject;
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                long jobId = Seed(session, 7520, 7521, 7522, folder, ProcessorEnum.COMUM_IMPRESSAO, ProcessStatusEnum.InProcessing);
                session.CreateSQLQuery("INSERT INTO TBPRINTER (ID, NAME) VALUES (7523, 'cte-forms-early')").ExecuteUpdate();
                bool early = settings.InsertStatusPrintedDocument;
                settings.InsertStatusPrintedDocument = true;
                try
                {
                    Assert.NotNull(OutCacheManager.Instance.ConnectorInstance);
                    var queue = (IFormsBatchQueueManager)ConnectorServiceThreadManager.Instance.CreateThread("FormsBatchQueueManager", "GLF", ThreadPriority.Normal, false, null);
                    queue.EnqueueProcessor(FormsProcess(context, jobId, 7520, 7521, 7522, 7523));

                    Assert.True(WaitFor(() => Convert.ToInt32(Scalar(session, "SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 7520 AND KIND = " + (int)LogDocumentStatusEnum.Printed)) == 1, 30), "not stored as printed");
                    Assert.Contains("@cte-forms-early@", Path.GetFileName(Directory.GetFiles(folder).Single()));
                    Assert.Equal(1, Convert.ToInt32(Scalar(session, "SELECT COUNT(*) FROM TBLOGDOCUMENTPRINTED WHERE LOGDOCID = 7520 AND PRINTEDSTATUS = 1")));
                    Assert.Equal(1, Convert.ToInt32(Scalar(session, "SELECT COUNT(*) FROM TBLOGDOCMESSAGE WHERE LOGDOCID = 7520 AND MSGCODE = " + (int)Messages.DocumentoImpresso)));
                    Assert.Equal(0, Convert.ToInt32(Scalar(session, "SELECT COUNT(*) FROM TBPROCESS WHERE LOGDOCID = 7520 AND KIND = " + (int)ProcessorEnum.FormsReceive)));
                }
                finally
                {
                    settings.InsertStatusPrintedDocument = early;
                    Clean(session, 7520, 7521, 7522, jobId);
                    session.CreateSQLQuery("DELETE FROM TBPRINTER WHERE ID = 7523").ExecuteUpdate();
                    if (Directory.Exists(folder)) Directory.Delete(folder, true);
                }
            }
        }

        // A print request of the monitor is validated first (RemotingHelper.ValidProcess): a document authorized in
        // contingency only is printed from its contingency process; one the engine doesn't know is left out.
        [Fact]
        public void PrintValidation_KeepsADocumentAuthorizedInContingency()
        {
            var context = CTeBatchTests.Context();
            var factory = Factory(context);
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                long jobId = Seed(session, 7530, 7531, 7532, Path.GetTempPath(), ProcessorEnum.CTeSend, ProcessStatusEnum.Processed);
                session.CreateSQLQuery("INSERT INTO TBLOGDOCUMENTSTATUS (LOGDOCID, PROCESSID, KIND, DATESTATUS) VALUES (7530, 7531, :kind, NOW())")
                    .SetParameter("kind", (int)LogDocumentStatusEnum.ContingencyAuthorized).ExecuteUpdate();
                try
                {
                    var documents = new System.Collections.Generic.List<long> { 7530, 7539 };
                    new JalvaTec.eForms.New.Core.Business.Impl.Util.RemotingHelper().ValidProcess(documents, JalvaTec.eForms.Remoting.ProcessRemotingType.Print);
                    Assert.Equal(new long[] { 7530 }, documents);
                }
                finally
                {
                    Clean(session, 7530, 7531, 7532, jobId);
                }
            }
        }
    }
}
