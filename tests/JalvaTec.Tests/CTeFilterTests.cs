/*
 * Runs the Spring-wired CTe filter processor over a CTe XML written to a temporary file, then
 * reads the outcome back from the queue and the log tables. Job stores a CTe job row, plus the
 * connection row its output connection names. Filter writes the XML and builds the processor from
 * a FilterProcessorDTO that holds the job, the input name and a fresh QueueManager. Each test
 * seeds and runs Process inside one SessionScope. Key and CTe make a document whose Id, access key
 * and nCT agree, unless a test edits one of them.
 */
using System;
using System.IO;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Queue;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.SpringContext.Application;
using NHibernate;
using Spring.Data.NHibernate;
using Spring.Data.NHibernate.Support;
using Xunit;
using FilterException = JalvaTec.Services.Business.Processor.Core.FilterException;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 017's CTeConnectorFilterProcessor over 015's AbstractConnectorFilterProcessor, the filter step of issuing a CTe
    /// (N1), as the New Connector's Spring modules wire it: a claimed input file becomes a stored send process and a
    /// queued CTe send processor.
    /// </summary>
    [Collection("New Core database")]
    public class CTeFilterTests
    {
        /// <summary>
        /// Builds a 43-digit key without its check digit: a fixed 25-digit prefix, the nine digits
        /// given, then a fixed 9-digit tail. The nine digits sit at offsets 25 to 33, which CTe
        /// reads back as nCT.
        /// </summary>
        private static string Key(string number) => "3519121122233300018157001" + number + "100000001";

        /// <summary>
        /// The infCte Id is "CTe" + key + cdv, and cDV repeats cdv. nCT is the key's digits 25 to
        /// 33 parsed as an int, so leading zeros drop: Key("000000012") gives
        /// &lt;nCT&gt;12&lt;/nCT&gt;.
        /// </summary>
        private static string CTe(string key, string cdv) =>
            @"<CTe xmlns=""http://www.portalfiscal.inf.br/cte""><infCte Id=""CTe" + key + cdv + @""" versao=""4.00""><ide><cUF>35</cUF><cCT>00000001</cCT>"
            + "<CFOP>5353</CFOP><natOp>PRESTACAO</natOp><mod>57</mod><serie>1</serie><nCT>" + int.Parse(key.Substring(25, 9)) + "</nCT>"
            + "<dhEmi>2019-12-10T10:00:00-03:00</dhEmi><tpImp>1</tpImp><tpEmis>1</tpEmis><cDV>" + cdv + "</cDV><tpAmb>2</tpAmb><tpCTe>0</tpCTe>"
            + "<procEmi>0</procEmi><verProc>ERP 1.0</verProc><toma3><toma>0</toma></toma3></ide>"
            + "<emit><CNPJ>11222333000181</CNPJ><xNome>EMITENTE</xNome></emit><rem><CNPJ>44555666000181</CNPJ><xNome>REMETENTE</xNome></rem>"
            + "<dest><CNPJ>77888999000181</CNPJ><xNome>DESTINATARIO</xNome></dest></infCte></CTe>";

        /// <summary>
        /// The optional suffix sets the input name's ending; the cancellation test passes
        /// "-ped-can.xml" in place of ".xml".
        /// </summary>
        private static (IProcessor filter, QueueManager queue, string file) Filter(ApplicationContext context, TorrelioCteJobVO job, string xml, string suffix = ".xml")
        {
            // A fresh GUID per call keeps the runs apart in the shared temp folder.
            var file = Path.Combine(Path.GetTempPath(), "cte-filter-" + Guid.NewGuid().ToString("N") + suffix);
            // The XML is written under the input name plus ".filter", while the DTO below carries
            // the name without that suffix.
            File.WriteAllText(file + ".filter", xml);
            var queue = new QueueManager();
            // The QueueManager is created here and returned, so the test can ask afterwards
            // whether the processor queued anything.
            var dto = new FilterProcessorDTO { TorrelioJob = job, InputFileName = file, QueueManager = queue };
            // Spring's GetObject with an argument array passes the DTO to the object's
            // constructor. The returned file name is the path without ".filter".
            return ((IProcessor)context.GetObject("CTeConnectorFilterProcessor", new object[] { dto }), queue, file);
        }

        /// <summary>
        /// Stores the job the filter runs on and returns it with the Id of its new TBNDDJOB row.
        /// </summary>
        private static TorrelioCteJobVO Job(ISession session)
        {
            // Id 7360 is the connection row inserted below. UF 35, CTe 4.00 and ambient 2 line up
            // with the cUF, versao and tpAmb that CTe writes.
            var connection = new CteConnectionVO { ConfigXmlObject = new CteConnectionConfigXmlVO(), Id = 7360, Uf = 35, ConnectionCte400 = true, AmbientType = 2 };
            var job = new TorrelioCteJobVO { JobName = "cte-filter", CertficateName = "cert-cte-filter", EncodeType = JobEncodeTypeEnum.UTF8, JobConfigXmlObject = new JobConfigXmlVO(),
                                             AutomaticFieldsConfigXmlObject = new AutomaticFieldsConfigXmlVO(), CteFormularyConfigXmlObject = new CTeFormularyConfigXmlVO(),
                                             TorrelioLinkComponent = new TorrelioLinkComponentVO { OutputConnection = connection } };
            // The row's XML columns are the job's own serialized config objects, so the stored job
            // matches the one handed to the filter.
            session.CreateSQLQuery("INSERT INTO TBNDDJOB (JOBNAME, KIND, CONFIGXML, AUTOMATICFIELDS, POWERBICONFIG, CTEFORMULARYXML) VALUES ('cte-filter', :kind, :config, :automatic, :powerbi, :formulary)")
                .SetParameter("kind", (int)TorrelioJobTypeEnum.CTe).SetParameter("config", job.ConfigXml).SetParameter("automatic", job.AutomaticFieldsConfigXml)
                .SetParameter("powerbi", job.PowerBIConfig).SetParameter("formulary", job.CteFormularyConfigXml).ExecuteUpdate();
            // LAST_INSERT_ID is read on the same session right after the insert, so it is the id
            // of the job row just added.
            job.Id = Convert.ToInt64(session.CreateSQLQuery("SELECT LAST_INSERT_ID()").UniqueResult());
            // INSERT IGNORE lets the row already exist, as it does on a repeated run or after
            // another test stored it.
            session.CreateSQLQuery("INSERT IGNORE INTO TBCONNECTION (ID, NAME) VALUES (7360, 'cte-filter')").ExecuteUpdate();
            return job;
        }

        // A document whose access key does not match its ide fields stops the whole file: nothing is stored as a
        // specific process or queued, the filter log names the invalid key and the run ends in a FilterException.
        [Fact]
        public void InvalidAccessKey_RejectsFileWithFilterLog()
        {
            // Shared application context with the Spring modules that CTeConnectorFilterProcessor
            // resolves from.
            var context = CTeBatchTests.Context();
            // nCT 12 is the number that the Replace below changes.
            var key = Key("000000012");
            // The check digit is computed over the real key, so only the nCT mismatch can make the
            // key invalid.
            var cdv = DataServiceHelper.CheckVerifierDigit(key);
            var factory = (ISessionFactory)context.GetObject("NHibernateSessionFactory");
            // The seeding, the processor run and the assertions all happen inside this one scope.
            using (new SessionScope(factory, true))
            {
                // Takes the session the surrounding SessionScope holds; false asks for no new one.
                var session = SessionFactoryUtils.GetSession(factory, false);
                var job = Job(session);
                // The key still says 12 while nCT now says 13, so the key no longer matches the
                // ide fields.
                var (filter, queue, _) = Filter(context, job, CTe(key, cdv).Replace("<nCT>12</nCT>", "<nCT>13</nCT>"));

                Assert.Throws<FilterException>(() => filter.Process());

                // The processor was never handed to the queue.
                Assert.False(queue.ExistProcess());
                // No TBLOGDOCUMENT row for the job: the document never became a stored process.
                Assert.Equal(0L, Convert.ToInt64(session.CreateSQLQuery("SELECT COUNT(*) FROM TBLOGDOCUMENT WHERE JOBID = :job").SetParameter("job", job.Id).UniqueResult()));
                // Exactly one TBLOGFILTERDOCUMENT row: the filter log entry of the refused file.
                Assert.Equal(1L, Convert.ToInt64(session.CreateSQLQuery("SELECT COUNT(*) FROM TBLOGFILTERDOCUMENT WHERE JOBID = :job").SetParameter("job", job.Id).UniqueResult()));
            }
        }

        // A job with a final tag and a document that lacks it: the file is refused and its filter log names the
        // missing final tag, not a conversion error.
        [Fact]
        public void MissingFinalTag_FilterLogNamesTheFinalTag()
        {
            var context = CTeBatchTests.Context();
            // A consistent key (nCT 15), so the final tag is the only thing wrong with this file.
            var key = Key("000000015");
            var cdv = DataServiceHelper.CheckVerifierDigit(key);
            var factory = (ISessionFactory)context.GetObject("NHibernateSessionFactory");
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                var job = Job(session);
                // Set on the in-memory job after its row was stored. The processor gets this
                // object through the DTO.
                job.FileFinalTag = "#FIM#";
                // The CTe text holds no "#FIM#".
                var (filter, _, _) = Filter(context, job, CTe(key, cdv));

                // Refusal for the missing final tag surfaces as a FilterException, as for the
                // invalid key.
                Assert.Throws<FilterException>(() => filter.Process());

                // Compares against the general message text for ErroTagFinalizacaoArquivo.
                // GetHashCode on an int-backed enum yields its numeric value. UniqueResult expects
                // a single filter log row for the job.
                Assert.Equal(JalvaTec.Services.Util.MessageFactory.Geral.GetMessage(JalvaTec.eFormsMessages.Messages.ErroTagFinalizacaoArquivo.GetHashCode()),
                    (string)session.CreateSQLQuery("SELECT FILTERMESSAGE FROM TBLOGFILTERDOCUMENT WHERE JOBID = :job").SetParameter("job", job.Id).UniqueResult());
            }
        }

        // A cancellation request (-ped-can.xml) on a connection of event version 3.00 becomes the cancellation event
        // with the two-digit sequence of that version in its Id, so the filter takes it and queues it.
        [Fact]
        public void CancellationRequestOnA300EventConnection_IsQueuedAsItsEvent()
        {
            var context = CTeBatchTests.Context();
            // nCT 21. The check digit is appended here because the cancellation request carries
            // the full 44-digit key.
            var key = Key("000000021");
            key += DataServiceHelper.CheckVerifierDigit(key);
            var factory = (ISessionFactory)context.GetObject("NHibernateSessionFactory");
            using (new SessionScope(factory, true))
            {
                var session = SessionFactoryUtils.GetSession(factory, false);
                var job = Job(session);
                // The name ends with the emitter CNPJ that the key embeds, after a colon.
                job.CertficateName = "CTE FILTRO:11222333000181";
                // A certificate under the job's certificate name is set up first, using a fresh
                // temp path.
                TestCertificate.InstallInMy(Path.Combine(Path.GetTempPath(), "cte-filter-" + Guid.NewGuid().ToString("N")), job.CertficateName);
                ((CteConnectionVO)job.TorrelioLinkComponent.OutputConnection).CabVersionEvent = "3.00";
                // The versao 3.00 cancellation request goes in with the "-ped-can.xml" suffix,
                // which marks it as a cancellation request and not a CTe.
                var (filter, queue, _) = Filter(context, job, @"<cancCTe xmlns=""http://www.portalfiscal.inf.br/cte"" versao=""3.00""><infCanc Id=""ID" + key + @"""><tpAmb>2</tpAmb>"
                    + "<xServ>CANCELAR</xServ><chCTe>" + key + "</chCTe><nProt>135190000000001</nProt><xJust>Cancelamento de teste do conector</xJust></infCanc></cancCTe>", "-ped-can.xml");

                // Unlike the other tests, Process must finish without a FilterException.
                filter.Process();

                // The event was queued.
                Assert.True(queue.ExistProcess());
                // No filter log row: nothing was refused.
                Assert.Equal(0L, Convert.ToInt64(session.CreateSQLQuery("SELECT COUNT(*) FROM TBLOGFILTERDOCUMENT WHERE JOBID = :job").SetParameter("job", job.Id).UniqueResult()));
            }
        }
    }
}
