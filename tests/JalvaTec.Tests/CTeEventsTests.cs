/*
 * Runs the CT-e event, nullification, abort, cancel-or-nullify, Cold send and AD-e processors
 * against the New Core MySQL database and a local SefazServer started once for the class. Each
 * database test writes its own job, log document, process data and process rows over plain MySQL
 * connections with fixed ids. It builds a DTO whose ids follow the same offsets: the log document
 * id, +1 for process data and +2 for the process. It resolves the processor from the Spring
 * context with that DTO as constructor argument, runs it inside an NHibernate session scope and
 * reads the outcome back with SQL. Every such test removes its rows in a finally block, which is
 * what lets several tests reuse the same ids.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.Services.Util;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.ADe;
using JalvaTec.eForms.New.CTeServices.Manager.ADe;
using MySql.Data.MySqlClient;
using NHibernate;
using SefazStandIn;
using Spring.Data.NHibernate.Support;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 017's CT-e cancellation, nullification and letter of correction processors (N2) as the New Connector's Spring
    /// modules wire them, sending to the SEFAZ stand-in on a free 127.0.0.1 port (the connection's URLs point at it) and
    /// signing with a certificate made by openssl in Mono's personal store.
    /// </summary>
    [Collection("New Core database")]
    public class CTeEventsTests
    {
        private const string Cnpj = "11222333000181";
        /// <summary>
        /// Subject name of the test certificate; the same name signs the authorised CT-e and the
        /// nullification XML and is set as the job's certificate name.
        /// </summary>
        private const string CertName = "CTE EVENTOS:" + Cnpj;
        private static readonly string SefazUrl;
        private static readonly SefazServer Sefaz;

        /// <summary>
        /// Runs once before the first test of the class: installs the certificate, then finds a
        /// free loopback port by binding a listener to port 0, reading the port the OS chose and
        /// releasing it so the SefazServer can take it. Every URL that Job and Authorise build
        /// starts from SefazUrl.
        /// </summary>
        static CTeEventsTests()
        {
            // A fresh directory per run under the temp path, made unique by a GUID, receives the
            // certificate files.
            var dir = Path.Combine(Path.GetTempPath(), "cte-events-" + Guid.NewGuid().ToString("N"));
            TestCertificate.InstallInMy(dir, CertName);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            SefazUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            Sefaz = SefazServer.Start(SefazUrl);
        }

        /// <summary>A CT-e access key (SP, model 57, series 1, emission type 1) with its check digit.</summary>
        private static string Key(int number)
        {
            // Builds the 43 digits before the check digit: UF 35, the current year and month, the
            // CNPJ, model 57, series 001, the nine-digit number, emission type 1 and an
            // eight-digit code from the same number. For 7411 the number field is 000007411 and
            // the code 00007411; the number starts at index 25, which is where Authorise and Rows
            // read it back.
            var key = "35" + DateTime.Now.ToString("yyMM") + Cnpj + "57" + "001" + number.ToString("D9") + "1" + number.ToString("D8");
            int sum = 0, weight = 2;
            // Modulus 11 walked from the rightmost digit, with weights 2, 3, ..., 9 that then
            // restart at 2.
            for (var i = key.Length - 1; i >= 0; i--)
            {
                sum += (key[i] - '0') * weight;
                weight = weight == 9 ? 2 : weight + 1;
            }
            // A remainder of 0 or 1 gives 11 or 10, which both become the digit 0; a remainder of
            // 4 gives 7. Either way the key ends up 44 characters long.
            var dv = 11 - sum % 11;
            return key + (dv >= 10 ? 0 : dv);
        }

        /// <summary>Authorises the CT-e of the key at the stand-in (synchronous reception) and gives its protocol.</summary>
        private static string Authorise(string key)
        {
            // Signs the infCte element with the test certificate; nCT is the key's number with
            // leading zeros trimmed, so 000007411 becomes 7411.
            var cte = HelperXml.SignElement("<CTe xmlns=\"http://www.portalfiscal.inf.br/cte\"><infCte Id=\"CTe" + key + "\" versao=\"4.00\"><ide><cUF>35</cUF><tpAmb>2</tpAmb>"
                + "<mod>57</mod><serie>1</serie><nCT>" + key.Substring(25, 9).TrimStart('0') + "</nCT><tpEmis>1</tpEmis></ide><emit><CNPJ>" + Cnpj + "</CNPJ></emit></infCte></CTe>", "infCte", CertName);
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/soap+xml; charset=utf-8";
                // Wraps the signed XML in a SOAP 1.2 envelope, cutting it from the first <CTe so
                // that anything the signer returns before that element is dropped.
                var answer = client.UploadString(SefazUrl + "ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx", "<soap12:Envelope xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\"><soap12:Body>"
                    + "<cteDadosMsg xmlns=\"http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoSincV4\">" + cte.Substring(cte.IndexOf("<CTe", StringComparison.Ordinal)) + "</cteDadosMsg></soap12:Body></soap12:Envelope>");
                // Takes the first nProt in the answer; when there is none the group does not match
                // and an empty string is returned.
                return Regex.Match(answer, "<nProt>([0-9]+)</nProt>").Groups[1].Value;
            }
        }

        /// <summary>
        /// Builds an unsigned eventoCTe with sequence 1 in environment 2; the Id joins ID, the
        /// event type, the key and 001, and detail is placed inside detEvento exactly as given.
        /// </summary>
        private static string Event(string key, string tpEvento, string detail)
        {
            return "<eventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"4.00\"><infEvento Id=\"ID" + tpEvento + key + "001\"><cOrgao>35</cOrgao><tpAmb>2</tpAmb>"
                + "<CNPJ>" + Cnpj + "</CNPJ><chCTe>" + key + "</chCTe><dhEvento>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz") + "</dhEvento><tpEvento>" + tpEvento + "</tpEvento>"
                + "<nSeqEvento>1</nSeqEvento><detEvento versaoEvento=\"4.00\">" + detail + "</detEvento></infEvento></eventoCTe>";
        }

        /// <summary>
        /// Builds the job in memory only; jobId links it to the row Rows inserted. The event and
        /// consultation URLs and header versions follow cte400 (4.00 or 3.00), nullification always
        /// uses the 3.00 header, and every URL points at the SefazServer.
        /// </summary>
        private static TorrelioCteJobVO Job(long jobId, bool cte400)
        {
            var connection = new CteConnectionVO { ConfigXmlObject = new CteConnectionConfigXmlVO(), Id = 7400, Uf = 35, ConnectionCte400 = cte400, AmbientType = 2,
                                                   cteReceiptEvents = SefazUrl + "ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx", CabVersionEvent = cte400 ? "4.00" : "3.00",
                                                   cteConsultation = SefazUrl + "ws/CTeConsultaV4/CTeConsultaV4.asmx", CabVersionConsultation = cte400 ? "4.00" : "3.00",
                                                   cteNullify = SefazUrl + "ws/CteInutilizacao/CteInutilizacao.asmx", CabVersionNullify = "3.00" };
            return new TorrelioCteJobVO { Id = jobId, JobName = "cte-events", CertficateName = CertName, JobConfigXmlObject = new JobConfigXmlVO(),
                                          TorrelioLinkComponent = new TorrelioLinkComponentVO { OutputConnection = connection } };
        }

        /// <summary>The test's own SQL, out of the engine sessions' connection pool.</summary>
        private static readonly string Direct = NewCoreDatabase.ConnectionString + ";Pooling=false";

        /// <summary>
        /// Opens a new unpooled connection per call and returns the first column of the first row.
        /// It is also used to run insert and update batches, whose result is ignored.
        /// </summary>
        private static object Scalar(string sql)
        {
            using (var conn = new MySqlConnection(Direct))
            {
                conn.Open();
                using (var cmd = new MySqlCommand(sql, conn))
                    return cmd.ExecuteScalar();
            }
        }

        /// <summary>Inserts the job, the CT-e's log document and its event or nullification process with its data; gives the job id.</summary>
        private static long Rows(long logDocId, string key, int kind, string legacy)
        {
            // Calls CTeBatchTests.Context() before building the job VO whose serialised XML
            // properties fill the new job's columns.
            CTeBatchTests.Context();
            var stored = new TorrelioCteJobVO { JobConfigXmlObject = new JobConfigXmlVO(), AutomaticFieldsConfigXmlObject = new AutomaticFieldsConfigXmlVO(), CteFormularyConfigXmlObject = new CTeFormularyConfigXmlVO() };
            using (var conn = new MySqlConnection(Direct))
            {
                conn.Open();
                // Inserts the job and reads back its generated id in the same command through
                // LAST_INSERT_ID().
                var cmd = new MySqlCommand("INSERT INTO TBNDDJOB (JOBNAME, KIND, CONFIGXML, AUTOMATICFIELDS, POWERBICONFIG, CTEFORMULARYXML) VALUES ('cte-events', @kind, @config, @automatic, @powerbi, @formulary); SELECT LAST_INSERT_ID()", conn);
                cmd.Parameters.AddWithValue("@kind", (int)TorrelioJobTypeEnum.CTe);
                cmd.Parameters.AddWithValue("@config", stored.ConfigXml);
                cmd.Parameters.AddWithValue("@automatic", stored.AutomaticFieldsConfigXml);
                cmd.Parameters.AddWithValue("@powerbi", stored.PowerBIConfig);
                cmd.Parameters.AddWithValue("@formulary", stored.CteFormularyConfigXml);
                var jobId = Convert.ToInt64(cmd.ExecuteScalar());
                // One batch writes three rows: the log document under the caller's id, the process
                // data at id + 1 holding the request XML as DOCUMENTLEGACY, and the process at id
                // + 2 of the given kind with status 0, linked to both. For 7410 this gives process
                // data 7411 and process 7412, the ids EventDto and the tests use.
                cmd = new MySqlCommand("INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, HIDDEN, SERIE, CNPJEMIT, DOCUMENTNUMBERCUT, DOCUMENTSTATUS, LASTINTERACTION, "
                    + "ACCESSKEY, EMISSIONTYPE, MODEL, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV, CNPJEMITSTR) "
                    + "VALUES (@logdoc, @job, @number, NOW(), NOW(), 0, 0, 0, 0, 0, 1, 0, 0, 0, NOW(), @key, 1, 57, 11222333, 1, 81, '" + Cnpj + "'); "
                    + "INSERT INTO TBPROCESSDATA (PROCESSDATAID, DOCUMENTLEGACY) VALUES (@logdoc + 1, @legacy); "
                    + "INSERT INTO TBPROCESS (PROCESSID, PROCESSDATAID, PROCESSSTATUS, STARTDATE, KIND, JOBID, LOGDOCID) VALUES (@logdoc + 2, @logdoc + 1, 0, NOW(), @kind, @job, @logdoc)", conn);
                cmd.Parameters.AddWithValue("@logdoc", logDocId);
                cmd.Parameters.AddWithValue("@job", jobId);
                // DOCUMENTNUMBER is the key's nine-digit number, so Key(7411) stores 7411.
                cmd.Parameters.AddWithValue("@number", Convert.ToInt64(key.Substring(25, 9)));
                cmd.Parameters.AddWithValue("@legacy", legacy);
                cmd.Parameters.AddWithValue("@key", key);
                cmd.Parameters.AddWithValue("@kind", kind);
                cmd.ExecuteNonQuery();
                return jobId;
            }
        }

        /// <summary>
        /// Deletes everything tied to the job in a fixed order. The subqueries find log documents
        /// by JOBID, so the TBLOGDOCUMENT rows must go after events, messages and statuses. The
        /// process data ids are copied to a temporary table first because they are reachable only
        /// through the TBPROCESS rows deleted before them. Rows a test inserts directly with the
        /// same job id or log document, like the extra Cold process, are removed as well.
        /// </summary>
        private static void Clean(long jobId)
        {
            using (var conn = new MySqlConnection(Direct))
            {
                conn.Open();
                var cmd = new MySqlCommand("DELETE FROM TBEVENT WHERE LOGDOCID IN (SELECT LOGDOCID FROM TBLOGDOCUMENT WHERE JOBID = @job); "
                    + "CREATE TEMPORARY TABLE CTEEVENTSDATA AS SELECT PROCESSDATAID FROM TBPROCESS WHERE JOBID = @job AND PROCESSDATAID IS NOT NULL; "
                    + "DELETE FROM TBLOGDOCMESSAGE WHERE LOGDOCID IN (SELECT LOGDOCID FROM TBLOGDOCUMENT WHERE JOBID = @job); "
                    + "DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID IN (SELECT LOGDOCID FROM TBLOGDOCUMENT WHERE JOBID = @job); "
                    + "DELETE FROM TBPROCESS WHERE JOBID = @job; DELETE FROM TBPROCESSDATA WHERE PROCESSDATAID IN (SELECT PROCESSDATAID FROM CTEEVENTSDATA); "
                    + "DROP TEMPORARY TABLE CTEEVENTSDATA; DELETE FROM TBLOGDOCUMENT WHERE JOBID = @job; DELETE FROM TBNDDJOB WHERE ID = @job", conn);
                cmd.Parameters.AddWithValue("@job", jobId);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Resolves the named processor from the Spring context with dto as its constructor
        /// argument and runs Process once inside a SessionScope opened on the context's NHibernate
        /// session factory; the scope is disposed right after.
        /// </summary>
        private static void RunProcessor(string name, object dto)
        {
            var context = CTeBatchTests.Context();
            using (new SessionScope((ISessionFactory)context.GetObject("NHibernateSessionFactory"), true))
                ((IProcessor)context.GetObject(name, new[] { dto })).Process();
        }

        /// <summary>
        /// Follows the offsets Rows wrote (process data at logDocId + 1, process at + 2), prefixes
        /// the key with CTe and passes an EventVO with Id -1 of the same event type.
        /// </summary>
        private static EventProcessorDTO EventDto(TorrelioCteJobVO job, long logDocId, string key, EventEnum type, string xml)
        {
            return new EventProcessorDTO { TorrelioJob = job, LogDocID = logDocId, ProcessDataID = logDocId + 1, ProcessID = logDocId + 2, DocumentKey = "CTe" + key,
                                           EventType = type, Event = new EventVO { Id = -1, TpEvento = type }, eXml = xml, OutputConnection = job.TorrelioLinkComponent.OutputConnection };
        }

        // N2, a rejection: SEFAZ does not know the CT-e (217); the event keeps the rejection, the document gets the
        // rejected event status and is finalised.
        [Fact]
        public void Cancel_UnknownDocument_Rejected()
        {
            var key = Key(7411);
            var xml = Event(key, "110111", "<evCancCTe><descEvento>Cancelamento</descEvento><nProt>135260000009999</nProt><xJust>Cancelamento de teste do conector</xJust></evCancCTe>");
            // The process kind and the DOCUMENTLEGACY XML stored here match the processor and DTO
            // run below.
            var jobId = Rows(7410, key, (int)ProcessorEnum.CTeCancelEvent, xml);
            try
            {
                // Authorise is not called first, so the SefazServer has no record of this key.
                RunProcessor("CTeCancelEventProcessor", EventDto(Job(jobId, true), 7410, key, EventEnum.CTeCanc, xml));
                Assert.Equal(217L, Convert.ToInt64(Scalar("SELECT CSTAT FROM TBEVENT WHERE LOGDOCID = 7410")));
                Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 7410 AND CSTAT = 217 AND KIND = " + (int)LogDocumentStatusEnum.RejectedEvent)));
                Assert.Equal((long)LogDocumentPendingStatusEnum.Finalized, Convert.ToInt64(Scalar("SELECT DOCUMENTSTATUS FROM TBLOGDOCUMENT WHERE LOGDOCID = 7410")));
            }
            finally
            {
                Clean(jobId);
            }
        }

        // N2, an event of the common event processor: an insuccess event for a CT-e SEFAZ does not know (217) leaves
        // its process in error.
        [Fact]
        public void Insuccess_UnknownDocument_ProcessInError()
        {
            var key = Key(7451);
            var xml = Event(key, "110190", "<evIECTe><descEvento>Insucesso na Entrega do CT-e</descEvento><nProt>135260000009999</nProt>"
                + "<dhTentativaEntrega>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz") + "</dhTentativaEntrega><tpMotivo>1</tpMotivo></evIECTe>");
            // Uses ids 7450 to 7452, which the abort and Cold tests also use; the finally cleanup
            // in each test keeps their rows apart.
            var jobId = Rows(7450, key, (int)ProcessorEnum.CTeInsucessEvent, xml);
            try
            {
                RunProcessor("CTeInsucessEventProcessor", EventDto(Job(jobId, true), 7450, key, EventEnum.CTeInsuccess, xml));
                Assert.Equal(217L, Convert.ToInt64(Scalar("SELECT CSTAT FROM TBEVENT WHERE LOGDOCID = 7450")));
                // Process 7452 is the one Rows created at log document id + 2.
                Assert.Equal((long)ProcessStatusEnum.Error, Convert.ToInt64(Scalar("SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = 7452")));
            }
            finally
            {
                Clean(jobId);
            }
        }

        // N2, an event: the letter of correction of an authorised CT-e is registered (135) with its protocol, and the
        // document gets the processed event status.
        [Fact]
        public void LetterOfCorrection_RegisteredAndStored()
        {
            var key = Key(7421);
            // Authorises the key first so the correction refers to a CT-e the SefazServer knows;
            // the returned protocol is not used.
            Authorise(key);
            var xml = Event(key, "110110", "<evCCeCTe><descEvento>Carta de Correcao</descEvento><infCorrecao><grupoAlterado>ide</grupoAlterado><campoAlterado>natOp</campoAlterado>"
                + "<valorAlterado>Prestacao de servico</valorAlterado></infCorrecao><xCondUso>A Carta de Correcao e disciplinada pelo Art. 58-B do CONVENIO/SINIEF 06/89</xCondUso></evCCeCTe>");
            var jobId = Rows(7420, key, (int)ProcessorEnum.CTeCCeEvent, xml);
            try
            {
                RunProcessor("CTeCCeEventProcessor", EventDto(Job(jobId, true), 7420, key, EventEnum.CTeCCe, xml));
                Assert.Equal(135L, Convert.ToInt64(Scalar("SELECT CSTAT FROM TBEVENT WHERE LOGDOCID = 7420")));
                // Checks only that NPROT is stored and comes back as a long, not its value.
                Assert.IsType<long>(Scalar("SELECT NPROT FROM TBEVENT WHERE LOGDOCID = 7420"));
                Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 7420 AND KIND = " + (int)LogDocumentStatusEnum.ProcessedEvent)));
            }
            finally
            {
                Clean(jobId);
            }
        }

        // N2, nullification: the signed request for a number of a 3.00 connection is homologated (102); the number's log
        // document gets the nullified status and the process is finished.
        [Fact]
        public void Nullify_Homologated()
        {
            var key = Key(7431);
            // The XML helper comes from the same Spring context, so the Id and the signature are
            // built the way the engine builds them.
            var xmlHelper = (JalvaTec.eForms.New.ICTeServices.Interfaces.Util.IXmlHelperCTe)CTeBatchTests.Context().GetObject("XmlHelperCTe");
            var id = xmlHelper.GetInutIDCTe("CTe" + key);
            var xml = "<inutCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"3.00\"><infInut Id=\"" + id + "\"><tpAmb>2</tpAmb><xServ>INUTILIZAR</xServ><cUF>35</cUF>"
                + "<ano>" + DateTime.Now.ToString("yy") + "</ano><CNPJ>" + Cnpj + "</CNPJ><mod>57</mod><serie>1</serie><nCTIni>7431</nCTIni><nCTFin>7431</nCTFin>"
                + "<xJust>Inutilizacao de teste do conector</xJust></infInut></inutCTe>";
            // Signs with the test certificate through the helper's nullification signing method;
            // the signed XML is what Rows stores and the DTO carries.
            xml = xmlHelper.SignXML(xml, CertName, false, xmlHelper.SignXmlNullifyCTe);
            var jobId = Rows(7430, key, (int)ProcessorEnum.CTeNullify, xml);
            try
            {
                // false gives the 3.00 header versions that the request itself declares.
                var job = Job(jobId, false);
                RunProcessor("CTeNullifyProcessor", new CTeProcessorDTO { TorrelioJob = job, LogDocID = 7430, ProcessDataID = 7431, ProcessID = 7432, DocumentKey = "CTe" + key,
                                                                          eXml = xml, OutputConnection = job.TorrelioLinkComponent.OutputConnection });
                Assert.Equal((long)ProcessStatusEnum.Processed, Convert.ToInt64(Scalar("SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = 7432")));
                Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 7430 AND CSTAT = 102")));
            }
            finally
            {
                Clean(jobId);
            }
        }

        // N2, abort: an ERP abort request item names the CT-e by its key only (its DTO has no log document id); the
        // abort message and status go to the log document of the key, and the process is finished.
        [Fact]
        public void Abort_ByKey_StatusOnTheDocumentOfTheKey()
        {
            // Key(7451) yields number 7451, matching the process data id 7451 that Rows creates;
            // only the key goes into the request.
            var key = Key(7451);
            var xml = "<chave>" + key + "</chave>";
            var jobId = Rows(7450, key, (int)ProcessorEnum.CTeAbort, xml);
            try
            {
                // Neither LogDocID nor DocumentKey is set, so log document 7450 can be reached
                // only through the key inside the request XML.
                RunProcessor("CTeAbortProcessor", new CTeProcessorDTO { TorrelioJob = Job(jobId, true), ProcessDataID = 7451, ProcessID = 7452, eXml = xml });
                Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 7450 AND KIND = " + (int)LogDocumentStatusEnum.AbortRequested)));
                Assert.Equal((long)ProcessStatusEnum.Processed, Convert.ToInt64(Scalar("SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = 7452")));
            }
            finally
            {
                Clean(jobId);
            }
        }

        // N2, cancel-or-nullify: with the job validating schemas, a request whose reasons are shorter than 15 characters
        // is rejected by the schema check on the document's log document, and the process is finished.
        [Fact]
        public void CancelOrInut_ShortReason_SchemaRejected()
        {
            var key = Key(7471);
            // Both reasons are five characters long, under the 15 the schema requires.
            var xml = "<cteCancInut><chCTe>" + key + "</chCTe><xMotivoCanc>Curto</xMotivoCanc><xMotivoInut>Curto</xMotivoInut></cteCancInut>";
            var jobId = Rows(7470, key, (int)ProcessorEnum.CTeInutilizacao, xml);
            try
            {
                var job = Job(jobId, false);
                // The flag is set on the in-memory job the DTO carries, not on the stored job row.
                job.JobConfigXmlObject.Fields.ValidateSchemasDocumentsBeforeSend = true;
                RunProcessor("CTeCancelOrInutProcessor", new CTeProcessorDTO { TorrelioJob = job, LogDocID = 7470, ProcessDataID = 7471, ProcessID = 7472, DocumentKey = "CTe" + key,
                                                                               eXml = xml, OutputConnection = job.TorrelioLinkComponent.OutputConnection });
                // The rejection is recorded on log document 7470, the one named by LogDocID.
                Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 7470 AND CSTAT = 215 AND KIND = " + (int)LogDocumentStatusEnum.Rejected)));
                Assert.Equal((long)ProcessStatusEnum.Processed, Convert.ToInt64(Scalar("SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = 7472")));
            }
            finally
            {
                Clean(jobId);
            }
        }

        // N2, B2B: a cancellation request and the SEFAZ answer to it make one procCancCTe holding both.
        [Fact]
        public void CancellationB2B_JoinsTheRequestAndTheAnswer()
        {
            var key = Key(7461);
            var xmlHelper = (JalvaTec.eForms.New.ICTeServices.Interfaces.Util.IXmlHelperCTe)CTeBatchTests.Context().GetObject("XmlHelperCTe");
            // Needs no database rows and no server: the helper builds the cancellation request
            // from a 3.00 connection in environment 2, the key, the protocol being cancelled and
            // the reason.
            var canc = xmlHelper.CreateXmlCancelCTe(new CteConnectionVO { CabVersionCanceling = "3.00", AmbientType = 2 }, "CTe" + key, "135260000009999", "Cancelamento de teste do conector");
            // The answer carries its own protocol, different from the cancelled one, so the last
            // assertion shows which part of the joined XML it was read from.
            var ret = xmlHelper.GetCompleteXmlCancCTe("<retEventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"3.00\"><infEvento><tpAmb>2</tpAmb><verAplic>SP-CTe</verAplic><cOrgao>35</cOrgao><cStat>135</cStat>"
                + "<xMotivo>Evento registrado e vinculado a CT-e</xMotivo><chCTe>" + key + "</chCTe><dhRegEvento>2026-01-02T10:00:00-03:00</dhRegEvento><nProt>135260000010000</nProt></infEvento></retEventoCTe>", "CTe" + key, "3.00", true);
            var proc = System.Xml.Linq.XElement.Parse(xmlHelper.GetXmlCancB2B(canc, ret, "3.00"));
            System.Xml.Linq.XNamespace cte = "http://www.portalfiscal.inf.br/cte";
            Assert.Equal("procCancCTe", proc.Name.LocalName);
            // The key is read from the request part and the protocol from the answer part of the
            // procCancCTe.
            Assert.Equal(key, (string)proc.Element(cte + "cancCTe").Element(cte + "infCanc").Element(cte + "chCTe"));
            Assert.Equal("135260000010000", (string)proc.Element(cte + "retCancCTe").Element(cte + "infCanc").Element(cte + "nProt"));
        }

        // N2, the nullification's Cold send while the Cold web service is out of reach: it is queued again, and the
        // archived CT-e gets the nullification's Cold message once, not again on each retry.
        [Fact]
        public void ColdSendNullify_ColdUnreachable_MessageNotRepeatedOnRetry()
        {
            var key = Key(7451);
            var id = ((JalvaTec.eForms.New.ICTeServices.Interfaces.Util.IXmlHelperCTe)CTeBatchTests.Context().GetObject("XmlHelperCTe")).GetInutIDCTe("CTe" + key);
            var jobId = Rows(7450, key, (int)ProcessorEnum.CTeColdSendEventNullify, "<inutCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"3.00\"><infInut Id=\"" + id + "\"><tpAmb>2</tpAmb>"
                + "<xServ>INUTILIZAR</xServ><cUF>35</cUF><ano>" + DateTime.Now.ToString("yy") + "</ano><CNPJ>" + Cnpj + "</CNPJ><mod>57</mod><serie>1</serie><nCTIni>7451</nCTIni>"
                + "<nCTFin>7451</nCTFin><xJust>Inutilizacao de teste do conector</xJust></infInut></inutCTe>");
            try
            {
                // Sets up what a nullification's Cold send works on: a Cold process 7453 with
                // status 1, a Colded status row pointing at it, and the SEFAZ answer stored
                // compressed in RETXML of process data 7451.
                Scalar("INSERT INTO TBPROCESS (PROCESSID, PROCESSSTATUS, STARTDATE, KIND, JOBID, LOGDOCID) VALUES (7453, 1, NOW(), " + (int)ProcessorEnum.ColdSendCte + ", " + jobId + ", 7450); "
                    + "INSERT INTO TBLOGDOCUMENTSTATUS (LOGDOCID, PROCESSID, KIND, DATESTATUS) VALUES (7450, 7453, " + (int)LogDocumentStatusEnum.Colded + ", NOW()); "
                    + "UPDATE TBPROCESSDATA SET RETXML = '" + JalvaTec.eForms.New.Core.Util.CompressionHelper.Compress("<retInutCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"3.00\">"
                    + "<infInut><tpAmb>2</tpAmb><cStat>102</cStat><xMotivo>Inutilizacao homologada</xMotivo></infInut></retInutCTe>", System.Text.Encoding.UTF8) + "' WHERE PROCESSDATAID = 7451");
                var job = Job(jobId, false);
                // The job gets an executor and the DTO a QueueManager holding a Cold queue, both
                // built directly rather than from the context.
                job.Executor = new JalvaTec.eForms.New.Core.Business.Model.VO.Executor.JobExecutorVO();
                var dto = new JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold.ColdProcessorDTO { TorrelioJob = job, LogDocID = 7450, ProcessDataID = 7451, ProcessID = 7452,
                    DocumentKey = "CTe" + key, QueueManager = new JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.QueueManager { ColdQueue = new JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue.ColdQueueManager() },
                    OutputConnection = new JalvaTec.eForms.New.Core.Business.Model.VO.Cold.ColdConnectionVO { Id = 7454, WebServiceAddress = "http://127.0.0.1:1/ColdWebService.asmx" } };
                var context = CTeBatchTests.Context();
                // Both runs share one session scope and one processor instance, so the second
                // Process call acts on the same DTO as the first.
                using (new SessionScope((ISessionFactory)context.GetObject("NHibernateSessionFactory"), true))
                {
                    var processor = (IProcessor)context.GetObject("CTeColdSendNullifyProcessor", new object[] { dto });
                    processor.Process();
                    // Moves LastExecution ten minutes back before the second run; the single
                    // message counted afterwards shows that the second run added none.
                    dto.LastExecution = DateTime.Now.AddMinutes(-10);
                    processor.Process();
                }
                Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBLOGDOCMESSAGE WHERE LOGDOCID = 7450 AND MSGCODE = " + (int)JalvaTec.eFormsMessages.Messages.InutilizacaoInseridaCold)));
            }
            finally
            {
                Clean(jobId);
            }
        }

        // N2, AD-e: with the job set to reject documents when the AD-e is out of reach, a CT-e put in the AD-e send
        // queue (as the send processor does), the AD-e send service not answering, is rejected by the AD-e, its process
        // ends in error and the AD-e is marked offline for the environment.
        [Fact]
        public void ADe_Unreachable_DocumentRejected()
        {
            var key = Key(7441);
            // A minimal CTe holding only infCte with the key's Id serves both as the stored
            // request and as the DTO's eXml.
            var cte = "<CTe xmlns=\"http://www.portalfiscal.inf.br/cte\"><infCte Id=\"CTe" + key + "\" versao=\"4.00\"/></CTe>";
            var jobId = Rows(7440, key, (int)ProcessorEnum.CTeSend, cte);
            var job = Job(jobId, true);
            job.JobConfigXmlObject.Fields.ADeContingencyOption = (int)ADeContingencyOptionEnum.RejectDocuments;
            // Same free-port probe as the static constructor, but nothing listens afterwards, so
            // the AD-e homologation send URL leads nowhere. The URL is written into
            // GeneralSettingsCache and is not restored after the test.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            GeneralSettingsCache.ADeConfig.XmlObject.WebServicesHomolog.SendUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/ADe/EnviADe.asmx";
            probe.Stop();
            var context = CTeBatchTests.Context();
            // Set true only for this test's duration and cleared in finally.
            InstanceManager.InstanceIsAlive = true;
            try
            {
                // The queue manager is resolved with the job as constructor argument and then only
                // enqueues the send processor; the send runs outside this call, which is why the
                // test polls below.
                var queue = (IADeQueueManager)context.GetObject("ADeQueueManager", new object[] { job });
                var dto = new CTeProcessorDTO { TorrelioJob = job, LogDocID = 7440, ProcessDataID = 7441, ProcessID = 7442, DocumentKey = "CTe" + key, eXml = cte,
                                                OutputConnection = job.TorrelioLinkComponent.OutputConnection };
                using (new SessionScope((ISessionFactory)context.GetObject("NHibernateSessionFactory"), true))
                    queue.AddProcessorToSend((IProcessor)context.GetObject("CTeSendProcessor", new object[] { dto }));
                // Polls the process status every 200 ms, at most 100 times (about 20 seconds),
                // until it reads Error; the assertions run whether or not that state was reached.
                for (var i = 0; i < 100 && Convert.ToInt64(Scalar("SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = 7442")) != (long)ProcessStatusEnum.Error; i++)
                    System.Threading.Thread.Sleep(200);
                Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 7440 AND KIND = " + (int)LogDocumentStatusEnum.RejectedByADe)));
                Assert.Equal((long)ProcessStatusEnum.Error, Convert.ToInt64(Scalar("SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = 7442")));
                // Reads the online flag for this job from the shared ADeStatusManager instance.
                Assert.False(ADeStatusManager.GetInstance().IsADeOnline(job));
            }
            finally
            {
                InstanceManager.InstanceIsAlive = false;
                Clean(jobId);
            }
        }
    }
}
