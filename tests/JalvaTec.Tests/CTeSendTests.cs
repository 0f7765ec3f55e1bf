using System;
using System.Collections.Generic;
using System.Security.Cryptography.Xml;
using System.Xml;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Enum;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.SpringContext.Application;
using NHibernate;
using Spring.Data.NHibernate;
using Spring.Data.NHibernate.Support;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// N1, issuing a CTe in homologation: the batch processor (017 CTeBatchProcessor over 015's AbstractBatchProcessor,
    /// as the CTe Spring modules wire it) sends a signed CTe 4.00 to the SEFAZ stand-in, whose output connection
    /// addresses point at 127.0.0.1, and handles the receipt; then the integration step (CTeIntegrationProcessor).
    /// </summary>
    [Collection("New Core database")]
    public class CTeSendTests : IClassFixture<SefazFixture>
    {
        /// <summary>
        /// Issuer CNPJ. It goes into the key's digits 6 to 19 and into emit, and Seed slices the
        /// key back into base, order and check parts.
        /// </summary>
        private const string Cnpj = "11222333000181";
        private readonly SefazFixture _sefaz;
        /// <summary>
        /// Static, so it keeps counting across the per-test instances xUnit creates. Each SignedCTe
        /// call gets a different number and key.
        /// </summary>
        private static int _number;

        /// <summary>
        /// xUnit injects the single SefazFixture instance created for this class.
        /// </summary>
        public CTeSendTests(SefazFixture sefaz)
        {
            _sefaz = sefaz;
        }

        // The receipt steps run in the engine's "Receive" context (the same modules on the receive context's mappings),
        // as the host builds it beside the default one.
        private static ApplicationContext Context()
        {
            // The default context is built first; processors are resolved from it, and it is what
            // this method returns.
            var context = CTeBatchTests.Context();
            // The "Receive" context is created once per process and reused by later calls.
            if (!ApplicationContextManager.ContextExists("Receive"))
            {
                var data = CTeBatchTests.Data();
                // As SpringContextManager.CreateReceiveContext makes it: the receive context's own mappings (003).
                data.ConfigurationLocations[0] = data.ConfigurationLocations[0].Replace("<value>False</value>", "<value>True</value>");
                ApplicationContextManager.CreateContext("Receive", data, false);
            }
            return context;
        }

        /// <summary>
        /// Connection whose id is the test's base id, so the seeded TBCONNECTION row and the lot's
        /// CONNECTIONID refer to it.
        /// </summary>
        private CteConnectionVO Connection(long id)
        {
            var url = _sefaz.BaseUrl + "cte/";
            // ConnectionCte400 with CabVersionSynchronous 4.00 selects the synchronous reception.
            // The asynchronous tests clear both through setUp.
            return new CteConnectionVO { ConfigXmlObject = new CteConnectionConfigXmlVO(), Id = id, Uf = 35, AmbientType = 2, ConnectionCte400 = true, CabVersionSynchronous = "4.00",
                                         CteSynchronous = url + "CTeRecepcaoSincV4.asmx", cteReceipt = url + "CTeRecepcaoV4.asmx", cteRegress = url + "CTeRetRecepcaoV4.asmx",
                                         cteConsultation = url + "CTeConsultaV4.asmx", cteStatus = url + "CTeStatusServicoV4.asmx", cteNullify = url + "CTeInutilizacaoV4.asmx" };
        }

        /// <summary>A CTe 4.00 of SP in homologation, its access key with the modulo 11 check digit, signed as issued.</summary>
        private string SignedCTe(out string key)
        {
            // 43 digits: 2 + 4 (yyMM) + 14 (CNPJ) + 2 + 3 + 9 (number) + 1 + 8. The number sits at
            // offsets 25 to 33; for _number 1 and a tick remainder of 4321 it is "000004322".
            var digits = "35" + DateTime.Now.ToString("yyMM") + Cnpj + "57" + "001" + (++_number + Environment.TickCount % 100000).ToString("D9") + "1" + "12345678";
            // Modulo 11 check digit: weights run 2 to 9 from the rightmost digit leftwards, then
            // wrap back to 2.
            int sum = 0, weight = 2;
            for (var i = digits.Length - 1; i >= 0; i--, weight = weight == 9 ? 2 : weight + 1)
                sum += (digits[i] - '0') * weight;
            // Digit = 11 − sum % 11, with 10 and 11 mapped to 0. Remainder 4 gives 7; remainder 0
            // gives 11, which becomes 0. The key then has 44 characters, and key[43] is the check
            // digit.
            key = digits + (11 - sum % 11 >= 10 ? 0 : 11 - sum % 11);
            // Whitespace is preserved so the signed text is exactly the text that gets sent.
            var doc = new XmlDocument { PreserveWhitespace = true };
            // nCT is the key's number without leading zeros and cDV is key[43], so key and ide
            // agree. The test that changes natOp after signing relies on this document being
            // otherwise valid.
            doc.LoadXml(@"<CTe xmlns=""http://www.portalfiscal.inf.br/cte""><infCte Id=""CTe" + key + @""" versao=""4.00""><ide><cUF>35</cUF><cCT>12345678</cCT><CFOP>5353</CFOP>"
                + "<natOp>PRESTACAO DE SERVICO</natOp><mod>57</mod><serie>1</serie><nCT>" + int.Parse(key.Substring(25, 9)) + "</nCT><dhEmi>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")
                + "</dhEmi><tpImp>1</tpImp><tpEmis>1</tpEmis><cDV>" + key[43] + "</cDV><tpAmb>2</tpAmb><tpCTe>0</tpCTe><procEmi>0</procEmi><verProc>JalvaTec CTe</verProc>"
                + "<modal>01</modal><tpServ>0</tpServ></ide><emit><CNPJ>" + Cnpj + "</CNPJ></emit></infCte></CTe>");
            var signed = (XmlElement)doc.GetElementsByTagName("infCte")[0];
            // RSA-SHA1 signature with the fixture certificate's private key.
            var signer = new SignedXml(doc) { SigningKey = _sefaz.Certificate.PrivateKey };
            signer.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
            // The reference points at the infCte Id ("CTe" + key), so the digest covers infCte
            // alone.
            var reference = new Reference("#CTe" + key) { DigestMethod = SignedXml.XmlDsigSHA1Url };
            // The enveloped transform leaves the Signature element out of the digest, and C14N
            // canonicalizes the rest.
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigC14NTransform());
            signer.AddReference(reference);
            // KeyInfo carries the X509 certificate so the receiver can check the signature without
            // a separate key.
            signer.KeyInfo = new KeyInfo();
            signer.KeyInfo.AddClause(new KeyInfoX509Data(_sefaz.Certificate));
            signer.ComputeSignature();
            // The Signature is appended to the CTe root, after infCte.
            doc.DocumentElement.AppendChild(doc.ImportNode(signer.GetXml(), true));
            return doc.DocumentElement.OuterXml;
        }

        /// <summary>
        /// Runs a query with a single :id parameter and returns its single value.
        /// </summary>
        private static object Scalar(ISession session, string sql, long id)
        {
            return session.CreateSQLQuery(sql).SetParameter("id", id).UniqueResult();
        }

        // N1, send and receipt: the signed CTe goes to the stand-in's synchronous reception, comes back authorised; the
        // document gets the Authorized status and is finalised, the send process is processed with the protocol as its
        // return, and the batch is received.
        [Fact]
        public void SendBatch_SignedCTeInHomologation_AuthorisedAndProtocolStored()
        {
            // Base id 7360: process 7362, log document 7363, lot 7364, process data 7365. The job
            // id comes from LAST_INSERT_ID instead.
            string key;
            var xml = SignedCTe(out key);
            Send(7360, key, xml, (sent, session) =>
            {
                // SendBatch reported the batch as sent.
                Assert.True(sent);
                Assert.Equal(1L, Convert.ToInt64(Scalar(session, "SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = :id AND KIND = " + (int)LogDocumentStatusEnum.Authorized, 7363)));
                Assert.Equal((int)LogDocumentPendingStatusEnum.Finalized, Convert.ToInt32(Scalar(session, "SELECT DOCUMENTSTATUS FROM TBLOGDOCUMENT WHERE LOGDOCID = :id", 7363)));
                Assert.Equal((int)ProcessStatusEnum.Processed, Convert.ToInt32(Scalar(session, "SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = :id", 7362)));
                Assert.Equal((int)BatchStatusEnum.Received, Convert.ToInt32(Scalar(session, "SELECT LOTSTATUS FROM TBLOT WHERE LOTID = :id", 7364)));
                // RETXML is stored compressed and is decompressed before its text is checked.
                var protocol = JalvaTec.eForms.New.Core.Util.CompressionHelper.DeCompress((string)Scalar(session, "SELECT RETXML FROM TBPROCESSDATA WHERE PROCESSDATAID = :id", 7365));
                Assert.Contains("<chCTe>" + key + "</chCTe>", protocol);
                Assert.Contains("<cStat>100</cStat>", protocol);
                Assert.Contains("<nProt>", protocol);
                // The CTe names no recipient: its statistic keeps no recipient CNPJ (not the issuer's).
                Assert.Equal(1L, Convert.ToInt64(session.CreateSQLQuery("SELECT COUNT(*) FROM TBSTATISTICS WHERE ACCESSKEY = :key AND CNPJDESTBASE IS NULL").SetParameter("key", key).UniqueResult()));
            });
        }

        // A CTe altered after signing is refused by SEFAZ (297, signature differs): the batch is rejected, the
        // document is not authorised but left pending its return with the SEFAZ code as its message, and the send
        // process waits.
        [Fact]
        public void SendBatch_SignatureDiffers_RejectedAndLeftPendingWithTheSefazCode()
        {
            string key;
            var xml = SignedCTe(out key).Replace("<natOp>PRESTACAO DE SERVICO</natOp>", "<natOp>OUTRA PRESTACAO</natOp>");
            Send(7380, key, xml, (sent, session) =>
            {
                // The batch still counts as sent even though SEFAZ rejected it.
                Assert.True(sent);
                Assert.Equal(0L, Convert.ToInt64(Scalar(session, "SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = :id AND KIND = " + (int)LogDocumentStatusEnum.Authorized, 7383)));
                // The SEFAZ code 297 becomes the document's message code.
                Assert.Equal(1L, Convert.ToInt64(Scalar(session, "SELECT COUNT(*) FROM TBLOGDOCMESSAGE WHERE LOGDOCID = :id AND MSGCODE = 297", 7383)));
                Assert.Equal((int)LogDocumentPendingStatusEnum.ReceivePending, Convert.ToInt32(Scalar(session, "SELECT DOCUMENTSTATUS FROM TBLOGDOCUMENT WHERE LOGDOCID = :id", 7383)));
                Assert.Equal((int)ProcessStatusEnum.Waiting, Convert.ToInt32(Scalar(session, "SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = :id", 7382)));
                Assert.Equal((int)BatchStatusEnum.Error, Convert.ToInt32(Scalar(session, "SELECT LOTSTATUS FROM TBLOT WHERE LOTID = :id", 7384)));
            });
        }

        // A connection without the synchronous 4.00 reception sends the batch (enviCTe) for a receipt number: the batch
        // is sent and the document waits for its return; the receipt processor it queues (CTeReceiveProcessor of the
        // receive context) asks for the receipt (consReciCTe) and files the authorisation: the send process is
        // processed with the protocol as its return, the document finalised and the batch received.
        [Fact]
        public void SendBatch_AsynchronousConnection_ReceiptProcessorFilesTheAuthorisation()
        {
            string key;
            var xml = SignedCTe(out key);
            // The receive queue is supplied so that the receipt processor SendBatch queues lands
            // where the test can take it.
            var queues = new JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.QueueManager { ReceiveQueue = new JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.ReceiveQueueManager() };
            Send(7390, key, xml, (sent, session) =>
            {
                Assert.True(sent);
                // After the send, the document only has the ReturnPendency status; authorization
                // comes from the receipt below.
                Assert.Equal(1L, Convert.ToInt64(Scalar(session, "SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = :id AND KIND = " + (int)LogDocumentStatusEnum.ReturnPendency, 7393)));
                // Dequeue returns the processor that SendBatch queued.
                var receipt = queues.ReceiveQueue.Dequeue();
                Assert.IsType<JalvaTec.eForms.New.CTeServices.Processor.CTeReceiveProcessor>(receipt);
                // The job's own B2B e-mail account (the receive context's mappings hold no e-mail account to look up).
                ((TorrelioCteJobVO)receipt.ProcessorData.TorrelioJob).EmailAccount = new JalvaTec.eForms.New.Core.Business.Model.VO.Mail.EmailAccountVO { Id = 1, Email = "b2b@example.com" };
                // The receipt runs synchronously, inside the same session scope as the send.
                receipt.Process();

                // Process 7392 only reaches Processed through the receipt.
                Assert.Equal((int)ProcessStatusEnum.Processed, Convert.ToInt32(Scalar(session, "SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = :id", 7392)));
                var protocol = JalvaTec.eForms.New.Core.Util.CompressionHelper.DeCompress((string)Scalar(session, "SELECT RETXML FROM TBPROCESSDATA WHERE PROCESSDATAID = :id", 7395));
                Assert.Contains("<chCTe>" + key + "</chCTe>", protocol);
                Assert.Contains("<cStat>100</cStat>", protocol);
                Assert.Equal((int)LogDocumentPendingStatusEnum.Finalized, Convert.ToInt32(Scalar(session, "SELECT DOCUMENTSTATUS FROM TBLOGDOCUMENT WHERE LOGDOCID = :id", 7393)));
                Assert.Equal((int)BatchStatusEnum.Received, Convert.ToInt32(Scalar(session, "SELECT LOTSTATUS FROM TBLOT WHERE LOTID = :id", 7394)));
            }, connection =>
            {
                // Without the 4.00 flag and synchronous version, the batch goes through reception
                // and a receipt. Receipt and return requests then use version 3.00.
                connection.ConnectionCte400 = false;
                connection.CabVersionSynchronous = null;
                connection.CabVersionReceipt = connection.CabVersionRegress = "3.00";
            }, queues, "<enviCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"3.00\"><idLote>7394</idLote>" + xml + "</enviCTe>");
        }

        // A batch id of 0 takes the lot id of the batch XML (idLote): the receipt the send queues files the return on
        // that lot.
        [Fact]
        public void SendBatch_NoBatchId_TheReceiptFilesTheReturnOnTheLotOfTheXml()
        {
            string key;
            var xml = SignedCTe(out key);
            var queues = new JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.QueueManager { ReceiveQueue = new JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.ReceiveQueueManager() };
            Send(7400, key, xml, (sent, session) =>
            {
                // The receipt is taken from the queue that SendBatch filled.
                var receipt = queues.ReceiveQueue.Dequeue();
                ((TorrelioCteJobVO)receipt.ProcessorData.TorrelioJob).EmailAccount = new JalvaTec.eForms.New.Core.Business.Model.VO.Mail.EmailAccountVO { Id = 1, Email = "b2b@example.com" };
                receipt.Process();
                // Lot 7404 is only named by the XML's idLote, so its Received status shows the
                // return was filed on that lot.
                Assert.Equal((int)BatchStatusEnum.Received, Convert.ToInt32(Scalar(session, "SELECT LOTSTATUS FROM TBLOT WHERE LOTID = :id", 7404)));
            }, connection =>
            {
                connection.ConnectionCte400 = false;
                connection.CabVersionSynchronous = null;
                connection.CabVersionReceipt = connection.CabVersionRegress = "3.00";
            }, queues, "<enviCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"3.00\"><idLote>7404</idLote>" + xml + "</enviCTe>", 0);
        }

        // The integration step, the job's ERP plugin missing: the integration fails, so the process ends in error and
        // the document's message is the integration failure, not the message a success writes.
        [Fact]
        public void Integration_ErpPluginMissing_DocumentGetsTheFailureMessage()
        {
            string key;
            var xml = SignedCTe(out key);
            // The integration processor is resolved from the default context, which is created
            // here if needed.
            var context = Context();
            // FileType xml, with both the send return and errors marked for integration.
            var integration = new JalvaTec.eForms.New.Core.Business.Model.VO.Integration.DefaultIntegrationVO { Config = new JalvaTec.eForms.New.Core.Business.Model.VO.Integration.DefaultIntegrationXmlConfigVO {
                Fields = new JalvaTec.eForms.New.Core.Business.Model.VO.Integration.DefaultIntegrationFieldsVO { FileType = "xml", IntegrateReturnSend = true, IntegrateReturnError = true } } };
            // FileIntegration names a DLL path that does not exist, so the ERP plugin cannot be
            // loaded.
            var job = new TorrelioCteJobVO { JobName = "cte-send", CertficateName = "cert-cte-send", JobConfigXmlObject = new JobConfigXmlVO(), Integration = integration,
                                             FileIntegration = "/nonexistent/erp-plugin.dll", TorrelioLinkComponent = new TorrelioLinkComponentVO { OutputConnection = Connection(7470) } };
            var factory = (ISessionFactory)context.GetObject("NHibernateSessionFactory");
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                // Same rows as a send: log document 7473, process 7472, process data 7475, lot
                // 7474. The job gets the stored row's id.
                var jobId = job.Id = Seed(session, job, 7473, 7472, 7475, 7474, key, xml);
                try
                {
                    session.CreateSQLQuery("INSERT INTO TBINTEGRATION (NAME, INTEGRATIONTYPE, XMLDATA) VALUES ('cte-send', 0, :xml)").SetParameter("xml", integration.XmlData).ExecuteUpdate();
                    // The integration row's id is read back so that finally can delete exactly
                    // that row.
                    integration.Id = Convert.ToInt64(session.CreateSQLQuery("SELECT LAST_INSERT_ID()").UniqueResult());
                    // REPROCESSCTE as the process type, and a document key with the "CTe" prefix,
                    // unlike the bare key Send uses.
                    var dto = new JalvaTec.eForms.New.Core.Business.DTO.Processor.Integration.IntegrationProcessorDTO { TorrelioJob = job, ProcessID = 7472, LogDocID = 7473, ProcessDataID = 7475,
                                                                                                                         DocumentKey = "CTe" + key, ProcessType = ProcessorEnum.REPROCESSCTE, eXml = xml };
                    ((IProcessor)context.GetObject("CTeIntegrationProcessor", new object[] { dto })).Process();

                    // The integration failure leaves the process in Error.
                    Assert.Equal((int)ProcessStatusEnum.Error, Convert.ToInt32(Scalar(session, "SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = :id", 7472)));
                    // UniqueResult expects exactly one message row for the log document: the
                    // failure message, and no success message beside it.
                    Assert.Equal((int)JalvaTec.eFormsMessages.Messages.FAILURE_WHILE_INTEGRATING_PROCESS, Convert.ToInt32(Scalar(session, "SELECT MSGCODE FROM TBLOGDOCMESSAGE WHERE LOGDOCID = :id", 7473)));
                }
                finally
                {
                    // The integration row is deleted before Clean, which does not touch
                    // TBINTEGRATION.
                    session.CreateSQLQuery("DELETE FROM TBINTEGRATION WHERE ID = :id").SetParameter("id", integration.Id).ExecuteUpdate();
                    // Clean takes the job id first, then log document, process, process data and
                    // lot.
                    Clean(session, jobId, 7473, 7472, 7475, 7474);
                }
            }
        }

        /// <summary>
        /// Sends one CTe through the batch processor as Spring wires it, on a job, log document, send process (ids from
        /// id + 1 to id + 5) and batch seeded for it, and checks the outcome in the same session.
        /// </summary>
        private void Send(long id, string key, string xml, Action<bool, ISession> check, Action<CteConnectionVO> setUp = null,
                          JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IQueueManager queues = null, string batchXml = null, long? batchId = null)
        {
            // Also makes sure the "Receive" context exists, for the receipt processors the
            // asynchronous tests run.
            var context = Context();
            var connection = Connection(id);
            // setUp changes the connection before the job and processor capture it.
            if (setUp != null)
                setUp(connection);
            // The Id is a placeholder; Seed's returned row id replaces it below.
            var job = new TorrelioCteJobVO { Id = id + 1, JobName = "cte-send", CertficateName = "cert-cte-send", JobConfigXmlObject = new JobConfigXmlVO(),
                                             TorrelioLinkComponent = new TorrelioLinkComponentVO { OutputConnection = connection } };
            // The DTO refers to the same ids Seed will store: process id + 2, log document id + 3,
            // process data id + 5. A null QueueManager is passed through as is.
            var dto = new CTeProcessorDTO { TorrelioJob = job, ProcessID = id + 2, LogDocID = id + 3, ProcessDataID = id + 5, ConnectionID = (int)connection.Id, DocumentKey = key, eXml = xml, QueueManager = queues };
            // The key identifies the batch's single document.
            dto.IdentifyList = new List<string> { key };
            var batch = (IBatchProcessor)context.GetObject("CTeBatchProcessor", new object[] { dto, connection });
            // The map is filled after the processor exists because its value is the processor
            // itself, keyed by the document's key.
            dto.DicProcessors = new Dictionary<string, IProcessor> { { key, batch } };

            var factory = (ISessionFactory)context.GetObject("NHibernateSessionFactory");
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                // Rows are seeded after the processor is built, inside the scope the send runs in.
                var jobId = job.Id = Seed(session, job, id + 3, id + 2, id + 5, id + 4, key, xml);
                try
                {
                    // batchXml is null unless a test supplies one. The lot id defaults to id + 4,
                    // the seeded TBLOT row. The bool SendBatch returns goes straight to check.
                    check(batch.SendBatch(batchXml, new List<IProcessor> { batch }, true, batchId ?? id + 4, DateTime.Now), session);
                }
                finally
                {
                    // Runs even when an assertion fails, so the ids can be reused on the next run.
                    Clean(session, jobId, id + 3, id + 2, id + 5, id + 4);
                }
            }
        }

        /// <summary>
        /// Stores the rows of one CTe send and returns the new job id. The log document's number
        /// and CNPJ columns are sliced from the 44-digit key.
        /// </summary>
        private static long Seed(ISession session, TorrelioCteJobVO job, long logDocId, long processId, long processDataId, long batchId, string key, string xml)
        {
            // Only supplies default automatic-fields, formulary and PowerBI XML; the job's config
            // comes from the job passed in.
            var stored = new TorrelioCteJobVO { AutomaticFieldsConfigXmlObject = new AutomaticFieldsConfigXmlVO(), CteFormularyConfigXmlObject = new CTeFormularyConfigXmlVO() };
            session.CreateSQLQuery("INSERT INTO TBNDDJOB (JOBNAME, KIND, CONFIGXML, AUTOMATICFIELDS, POWERBICONFIG, CTEFORMULARYXML) VALUES (:name, :kind, :config, :automatic, :powerbi, :formulary)")
                .SetParameter("name", job.JobName).SetParameter("kind", (int)TorrelioJobTypeEnum.CTe).SetParameter("config", job.ConfigXml).SetParameter("automatic", stored.AutomaticFieldsConfigXml)
                .SetParameter("powerbi", stored.PowerBIConfig).SetParameter("formulary", stored.CteFormularyConfigXml).ExecuteUpdate();
            // Read on the same session straight after the insert.
            var jobId = Convert.ToInt64(session.CreateSQLQuery("SELECT LAST_INSERT_ID()").UniqueResult());
            // Number = digits 25 to 33. CNPJ base = digits 6 to 13, order = 14 to 17, check = 18
            // to 19. For 11222333000181 that is 11222333, 1 and 81.
            session.CreateSQLQuery("INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, HIDDEN, SERIE, CNPJEMIT, DOCUMENTNUMBERCUT, DOCUMENTSTATUS, LASTINTERACTION, ACCESSKEY, "
                + "MODEL, EMISSIONTYPE, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV) VALUES (:id, :job, :number, NOW(), NOW(), 0, 0, 0, 0, 0, 1, 0, 0, 0, NOW(), :key, 57, 1, :base, :order, :dv)")
                .SetParameter("id", logDocId).SetParameter("job", jobId).SetParameter("key", key).SetParameter("number", int.Parse(key.Substring(25, 9)))
                .SetParameter("base", long.Parse(key.Substring(6, 8))).SetParameter("order", int.Parse(key.Substring(14, 4))).SetParameter("dv", int.Parse(key.Substring(18, 2))).ExecuteUpdate();
            // DOCUMENTLEGACY holds the exact signed XML.
            session.CreateSQLQuery("INSERT INTO TBPROCESSDATA (PROCESSDATAID, PROCESSFILENAME, DOCUMENTLEGACY) VALUES (:id, 'cte-send.xml', :xml)").SetParameter("id", processDataId).SetParameter("xml", xml).ExecuteUpdate();
            // Status 0 and kind CTeSend: a send process not yet handled.
            session.CreateSQLQuery("INSERT INTO TBPROCESS (PROCESSID, PROCESSSTATUS, STARTDATE, KIND, JOBID, LOGDOCID, PROCESSDATAID) VALUES (:id, 0, NOW(), :kind, :job, :logdoc, :data)")
                .SetParameter("id", processId).SetParameter("kind", (int)ProcessorEnum.CTeSend).SetParameter("job", jobId).SetParameter("logdoc", logDocId).SetParameter("data", processDataId).ExecuteUpdate();
            // INSERT IGNORE, as several tests share connection ids and a row may already exist.
            session.CreateSQLQuery("INSERT IGNORE INTO TBCONNECTION (ID, NAME) VALUES (:id, 'cte-send')").SetParameter("id", job.TorrelioLinkComponent.OutputConnection.Id).ExecuteUpdate();
            // The lot starts InProcessing, and its process list is the send process id as text.
            session.CreateSQLQuery("INSERT INTO TBLOT (LOTID, JOBID, LOTSTATUS, CONNECTIONID, LOTDATE, PROCESSIDLIST) VALUES (:id, :job, :status, :connection, NOW(), :process)").SetParameter("id", batchId).SetParameter("process", processId.ToString())
                .SetParameter("job", jobId).SetParameter("status", (int)BatchStatusEnum.InProcessing).SetParameter("connection", job.TorrelioLinkComponent.OutputConnection.Id).ExecuteUpdate();
            return jobId;
        }

        /// <summary>
        /// Deletes child rows before the rows they point to: messages and statuses, processes,
        /// process data, lot, log document, then job.
        /// </summary>
        private static void Clean(ISession session, long jobId, long logDocId, long processId, long processDataId, long batchId)
        {
            foreach (var table in new[] { "TBLOGDOCMESSAGE", "TBLOGDOCUMENTSTATUS" })
                session.CreateSQLQuery("DELETE FROM " + table + " WHERE LOGDOCID = :id").SetParameter("id", logDocId).ExecuteUpdate();
            // Matches by log document as well as by process id, so process rows the run added for
            // the document are removed too.
            session.CreateSQLQuery("DELETE FROM TBPROCESS WHERE LOGDOCID = :id OR PROCESSID = :pid").SetParameter("id", logDocId).SetParameter("pid", processId).ExecuteUpdate();
            session.CreateSQLQuery("DELETE FROM TBPROCESSDATA WHERE PROCESSDATAID = :id").SetParameter("id", processDataId).ExecuteUpdate();
            session.CreateSQLQuery("DELETE FROM TBLOT WHERE LOTID = :id").SetParameter("id", batchId).ExecuteUpdate();
            session.CreateSQLQuery("DELETE FROM TBLOGDOCUMENT WHERE LOGDOCID = :id").SetParameter("id", logDocId).ExecuteUpdate();
            session.CreateSQLQuery("DELETE FROM TBNDDJOB WHERE ID = :id").SetParameter("id", jobId).ExecuteUpdate();
        }
    }
}
