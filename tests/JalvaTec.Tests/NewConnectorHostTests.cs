using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Remoting;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using SefazStandIn;
using Xunit;
using Console069 = JalvaTec.Services.Business;
using Status = JalvaTec.eForms.New.Core.Business.Model.Enum.LogDocumentStatusEnum;
using Kind = JalvaTec.eForms.New.Core.Business.Model.Enum.ProcessorEnum;
using ProcessStatus = JalvaTec.eForms.New.Core.Business.Model.Enum.ProcessStatusEnum;

namespace JalvaTec.Tests
{
    /// <summary>
    /// The New Connector (CT-e engine) as its host runs it: mono-service over JalvaTec.eForms.New.Connector.Service.exe
    /// (InstanceManager.Start) on the eForms database of the registry's Connector key, with rows as the console writes
    /// them (its 069 services): a CT-e output connection in homologation on the SEFAZ stand-in, a folder input
    /// connection, a link group with a local Forms connection, a job executor and an events executor on the seed's New
    /// Connector instance (port 4199), and a CT-e job (KIND 4) with its formulary, printer and file integration (044's plug-in).
    /// </summary>
    [Collection("eForms")]
    public class NewConnectorHostTests : IClassFixture<NewConnectorHostTests.Host>
    {
        private const string Cnpj = "11222333000181";
        private static int _number = Environment.TickCount % 100000 * 10;
        private readonly Host _host;

        public NewConnectorHostTests(Host host)
        {
            _host = host;
        }

        public sealed class Host : IDisposable
        {
            public readonly string Input, Forms, Erp;
            private readonly string _dir = Path.Combine(Path.GetTempPath(), "newconnector-" + Guid.NewGuid().ToString("N"));
            private readonly string _sefazUrl;
            private SefazServer _sefaz;
            private Process _process;
            private readonly List<int> _executors = new List<int>();
            public readonly StringBuilder Errors = new StringBuilder(), Recovery = new StringBuilder();
            public long JobId;
            private string _executor;

            public Host()
            {
                Input = Path.Combine(_dir, "in");
                Forms = Path.Combine(_dir, "forms");
                Erp = Path.Combine(_dir, "erp");
                Directory.CreateDirectory(Input);
                var cert = "NEW CONNECTOR HOST:" + Cnpj;
                TestCertificate.InstallInMy(_dir, cert);
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                _sefazUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                _sefaz = SefazServer.Start(_sefazUrl);

                // The Connector key as the eForms fixture writes it (the host reads it too; other runs may have changed it).
                using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
                {
                    key.SetValue("Provider", ((int)DBProviders.MySql).ToString());
                    key.SetValue("ConnectionString", ServicesFixture.ConnectionString);
                    if (key.GetValue("Version") == null) key.SetValue("Version", "1.0.0");
                }
                RegisterProviders.RegisterAllProviders();
                DatabaseContext.Instance = null;
                GeneralSettings.Instance.Load();
                Rows(cert, _sefazUrl);
                Start();
            }

            private void Start()
            {
                string bin = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Host).Assembly.Location), "../../../../..", "015_JalvaTeceFormsNewCoreBusiness/Service/bin/Debug/net48"));
                var start = new ProcessStartInfo("mono", "/usr/lib/mono/4.5/mono-service.exe -l:" + Path.Combine(_dir, "host.lock") + " -d:" + bin + " JalvaTec.eForms.New.Connector.Service.exe")
                    { UseShellExecute = false, WorkingDirectory = bin, RedirectStandardOutput = true, RedirectStandardError = true };
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                _process = Process.Start(start);
                // Only the errors are kept (the engine logs every SQL statement).
                DataReceivedEventHandler keep = (s, e) =>
                {
                    if (e.Data != null && Regex.IsMatch(e.Data, " (ERROR|FATAL) ")) lock (Errors) Errors.AppendLine(e.Data);
                    if (e.Data != null && e.Data.Contains("executor " + _executor + " finalizada")) lock (Recovery) Recovery.AppendLine(e.Data);
                };
                _process.OutputDataReceived += keep;
                _process.ErrorDataReceived += keep;
                _process.BeginOutputReadLine();
                _process.BeginErrorReadLine();
            }

            /// <summary>Stops the host and starts it again; Recovery keeps the new start's end of recovery.</summary>
            public void Restart()
            {
                _process.Kill();
                _process.WaitForExit(10000);
                File.Delete(Path.Combine(_dir, "host.lock"));
                lock (Recovery) Recovery.Clear();
                Start();
            }

            /// <summary>The SEFAZ stand-in stops answering at the connection's address, or answers there again.</summary>
            public void Sefaz(bool answers)
            {
                if (answers) _sefaz = SefazServer.Start(_sefazUrl);
                else _sefaz.Dispose();
            }

            /// <summary>The console's rows, through its services (as its connection, job, executor and instance screens save them).</summary>
            private void Rows(string cert, string sefaz)
            {
                T S<T>(string name) => (T)ConnectorServiceFactory.Instance.GetService(name);
                var tag = Guid.NewGuid().ToString("N").Substring(0, 6);
                var input = new Console069.InputConnection.FileInputConnectionVO { name = "newconnector in " + tag, inputFilePath = Input, kind = 0 };
                S<Console069.InputConnection.IInputConnectionService>(ServiceConst.InputConnection).InsertInputConnection(input);
                var outputs = S<Console069.OutputConnection.IOutputConnectionService>(ServiceConst.OutputConnection);
                var cte = new Console069.OutputConnection.CteConnectionVO { name = "newconnector SP " + tag, uf = 35, ambientType = 2, ConnectionCte400 = true, OfflineMsg = "",
                    TagsToRemove = new List<string>(), cteReceipt = sefaz + "CTeRecepcaoV4.asmx", CabReceipt = "4.00", cteRegress = sefaz + "CTeRetRecepcaoV4.asmx", CabRegress = "4.00",
                    CteSynchronous = sefaz + "CTeRecepcaoSincV4.asmx", CabSynchronous = "4.00", cteConsultation = sefaz + "CTeConsultaV4.asmx", CabConsultation = "4.00",
                    cteStatus = sefaz + "CTeStatusServicoV4.asmx", CabStatus = "4.00", cteNullify = sefaz + "CTeInutilizacaoV4.asmx", CabNullify = "4.00",
                    cteReceiptEvents = sefaz + "CTeRecepcaoEventoV4.asmx", CabReceiptEvents = "4.00" };
                outputs.InsertCteConnection(cte);
                var forms = new Console069.OutputConnection.FormConnectionVO { name = "newconnector forms " + tag, DestAddress = "127.0.0.1", LocalDirectory = Forms, Print = true,
                    MaxDocumentsOnBatch = 1, BatchTimeout = 1 };
                outputs.InsertFormsConnection(forms);
                var group = new Console069.TORRELIOLinkComponent.TORRELIOLinkGroupVO { OutputConnection = cte };
                group.TORRELIOLinkComponent.Add(new JalvaTec.eForms.VO.Connection.OutputConnection.TORRELIOLinkComponentVO { OutputConnection = forms });
                var formulary = new JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyCTe();
                formulary.RoadModal300.Burden.FileNameFirstPage = "DACTE.frm";
                formulary.Id = S<Console069.Formulary.IFormularyService>(ServiceConst.Formulary).AddCTeFormulary(formulary);
                var printer = new JalvaTec.eForms.VO.Printer.PrinterVO { name = "newconnector-printer", PrinterKeys = new List<JalvaTec.eForms.VO.Printer.PrinterKeyVO>() };
                printer.id = S<Console069.Printer.IPrinterService>(ServiceConst.Printer).AddPrinter(printer);
                var integration = new Console069.Integration.DefaultIntegrationVO { Name = "newconnector erp " + tag, FilePath = Erp, FileType = "xml", PatternFileNameEnv = "{chave}_env" };
                integration.Id = S<Console069.Integration.IIntegrationService>(ServiceConst.Integration).InsertIntegration(integration);
                var job = new Console069.TorrelioJob.TorrelioCteJobVO { jobName = "newconnector " + tag, kind = 4, InputConnection = input, TORRELIOLinkComponent = group, CertName = cert,
                    JobKey = "newconnector" + tag, EventsJobKey = "newconnectorevt" + tag, VersionDll = "2.0", lotSize = 1, EncodeType = JalvaTec.eForms.VO.Job.JobEncodeType.UTF8,
                    FormularyCTe = formulary, Printer = printer, Integration = integration,
                    FileIntegration = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Host).Assembly.Location), "../../../../../044_JalvaTec/bin/Debug/net48/JalvaTec.eForms.Connector.DefaultIntegration.dll")) };
                S<Console069.TorrelioJob.ITorrelioJobService>(ServiceConst.TorrelioJob).InsertTorrelioJob(job, false);
                JobId = job.id;
                var threads = S<Console069.ThreadTORRELIOJob.IThreadTORRELIOJobService>(ServiceConst.ThreadTORRELIOJob);
                var executor = new JalvaTec.eForms.VO.ThreadJob.ThreadTORRELIOJobVO { name = "newconnector " + tag, jobPriority = 2, VersionDll = "2.0",
                    TorrelioJobs = new List<JalvaTec.eForms.VO.Job.TorrelioJobVO> { job } };
                threads.InsertThreadTORRELIOJob(executor);
                _executor = executor.name;
                executor = threads.GetNewThreadTORRELIOJob().Find(t => t.name == executor.name);
                var events = new JalvaTec.eForms.VO.EventsExecutor.EventsExecutorVO { name = "newconnector evt " + tag, jobPriority = 2, VersionDll = "2.0",
                    TorrelioJobs = new List<JalvaTec.eForms.VO.Job.TorrelioJobVO> { job } };
                S<JalvaTec.eForms.Services.Business.EventsExecutor.IEventsExecutorService>(ServiceConst.EventsExecutor).InsertEventsExecutor(events);
                var instances = S<JalvaTec.eForms.Services.Business.ConnectorInstance.IConnectorInstanceService>(ServiceConst.ConnectorInstance);
                var instance = instances.FindAllNewConnectorInstances()[0];
                instance.ThreadTorrelioJobs.Add(executor);
                instance.EventsExecutors.Add(events);
                instances.UpdateConnectorInstance(instance);
                _executors.AddRange(new[] { executor.id, events.id });
            }

            public void Dispose()
            {
                try { _process.Kill(); _process.WaitForExit(10000); } catch (InvalidOperationException) { }
                _sefaz.Dispose();
                // The executors leave the instance: a later start of the host does not run them.
                Scalar("UPDATE TBTHREADJOB SET INSTANCEID = NULL WHERE ID IN (" + string.Join(",", _executors) + ")");
                Directory.Delete(_dir, true);
            }
        }

        private static object Scalar(string sql, params object[] values)
        {
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString + ";Pooling=false"))
            {
                connection.Open();
                var command = new MySqlCommand(sql, connection);
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                return command.ExecuteScalar();
            }
        }

        private long Count(string where, params object[] values)
        {
            return Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS S JOIN TBLOGDOCUMENT L ON L.LOGDOCID = S.LOGDOCID WHERE L.JOBID = " + _host.JobId + " AND " + where, values));
        }

        private bool WaitFor(Func<bool> condition, int seconds = 120)
        {
            for (int i = 0; i < seconds && !condition(); i++)
                Thread.Sleep(1000);
            return condition();
        }

        /// <summary>A CT-e 4.00 of SP in homologation (road modal), its access key with the modulo 11 check digit.</summary>
        private static string CTe(out string key)
        {
            int number = Interlocked.Increment(ref _number);
            var digits = "35" + DateTime.Now.ToString("yyMM") + Cnpj + "57001" + number.ToString("D9") + "1" + number.ToString("D8");
            int sum = 0, weight = 2;
            for (var i = digits.Length - 1; i >= 0; i--, weight = weight == 9 ? 2 : weight + 1)
                sum += (digits[i] - '0') * weight;
            key = digits + (11 - sum % 11 >= 10 ? 0 : 11 - sum % 11);
            var address = "<xLgr>RUA A</xLgr><nro>10</nro><xBairro>CENTRO</xBairro><cMun>3550308</cMun><xMun>SAO PAULO</xMun><CEP>01001000</CEP><UF>SP</UF>";
            return "<CTe xmlns=\"http://www.portalfiscal.inf.br/cte\"><infCte Id=\"CTe" + key + "\" versao=\"4.00\"><ide><cUF>35</cUF><cCT>" + number.ToString("D8") + "</cCT>"
                + "<CFOP>5353</CFOP><natOp>PRESTACAO DE SERVICO</natOp><mod>57</mod><serie>1</serie><nCT>" + number + "</nCT><dhEmi>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")
                + "</dhEmi><tpImp>1</tpImp><tpEmis>1</tpEmis><cDV>" + key[43] + "</cDV><tpAmb>2</tpAmb><tpCTe>0</tpCTe><procEmi>0</procEmi><verProc>ERP 1.0</verProc>"
                + "<cMunEnv>3550308</cMunEnv><xMunEnv>SAO PAULO</xMunEnv><UFEnv>SP</UFEnv><modal>01</modal><tpServ>0</tpServ><cMunIni>3550308</cMunIni><xMunIni>SAO PAULO</xMunIni>"
                + "<UFIni>SP</UFIni><cMunFim>3509502</cMunFim><xMunFim>CAMPINAS</xMunFim><UFFim>SP</UFFim><retira>1</retira><indIEToma>1</indIEToma><toma3><toma>0</toma></toma3></ide>"
                + "<emit><CNPJ>" + Cnpj + "</CNPJ><IE>111111111111</IE><xNome>EMITENTE</xNome><enderEmit>" + address + "</enderEmit><CRT>3</CRT></emit>"
                + "<rem><CNPJ>44555666000181</CNPJ><IE>222222222222</IE><xNome>REMETENTE</xNome><enderReme>" + address + "</enderReme></rem>"
                + "<dest><CNPJ>77888999000181</CNPJ><IE>333333333333</IE><xNome>DESTINATARIO</xNome><enderDest>" + address + "</enderDest></dest>"
                + "<vPrest><vTPrest>100.00</vTPrest><vRec>100.00</vRec><Comp><xNome>FRETE</xNome><vComp>100.00</vComp></Comp></vPrest>"
                + "<imp><ICMS><ICMS00><CST>00</CST><vBC>100.00</vBC><pICMS>12.00</pICMS><vICMS>12.00</vICMS></ICMS00></ICMS></imp>"
                + "<infCTeNorm><infCarga><vCarga>1000.00</vCarga><proPred>DIVERSOS</proPred><infQ><cUnid>01</cUnid><tpMed>PESO BRUTO</tpMed><qCarga>100.0000</qCarga></infQ></infCarga>"
                + "<infDoc><infNFe><chave>35240144555666000181550010000000011000000016</chave></infNFe></infDoc><infModal versaoModal=\"4.00\"><rodo><RNTRC>12345678</RNTRC></rodo>"
                + "</infModal></infCTeNorm></infCte></CTe>";
        }

        /// <summary>Drops a CT-e into the job folder; gives its key.</summary>
        private string Dropped()
        {
            string key;
            File.WriteAllText(Path.Combine(_host.Input, "cte-" + Guid.NewGuid().ToString("N") + ".xml"), CTe(out key));
            return key;
        }

        /// <summary>Waits for the authorisation of the CT-e dropped (a new one by default); gives its key.</summary>
        private string Authorised(string key = null)
        {
            key = key ?? Dropped();
            Assert.True(WaitFor(() => Count("L.ACCESSKEY = '" + key + "' AND S.KIND = " + (int)Status.Authorized + " AND S.CSTAT = 100") == 1), "not authorised: " + key + _host.Errors);
            return key;
        }

        /// <summary>Waits for the CT-e's print batch (the job's printer between '@') in the local Forms connection's folder.</summary>
        private void Printed(string key)
        {
            Assert.True(WaitFor(() => Directory.Exists(_host.Forms) && Directory.GetFiles(_host.Forms, "*CTe" + key + "@newconnector-printer@*").Length == 1, 60), "nothing printed" + _host.Errors);
        }

        private static string Event(string key, string tpEvento, string detail)
        {
            return "<eventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"4.00\"><infEvento Id=\"ID" + tpEvento + key + "001\"><cOrgao>35</cOrgao><tpAmb>2</tpAmb>"
                + "<CNPJ>" + Cnpj + "</CNPJ><chCTe>" + key + "</chCTe><dhEvento>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz") + "</dhEvento><tpEvento>" + tpEvento + "</tpEvento>"
                + "<nSeqEvento>1</nSeqEvento><detEvento versaoEvento=\"4.00\">" + detail + "</detEvento></infEvento></eventoCTe>";
        }

        // N1: CT-e files dropped in the job folder are read, converted, batched, signed and sent to the SEFAZ stand-in
        // (synchronous 4.00 reception); each batch keeps the stand-in's receipt and the documents are authorised, each
        // integrated by the job's ERP plug-in (044: one send return file, its process Processed); a malformed file is
        // refused by the filter (conversion error logged for the job) and leaves the folder.
        [Fact]
        public void N1_CTeFilesInTheJobFolder_AreAuthorisedAndIntegrated_AndAMalformedOneRefused()
        {
            File.WriteAllText(Path.Combine(_host.Input, "malformed.xml"), "<CTe xmlns=\"http://www.portalfiscal.inf.br/cte\"><infCte versao=\"4.00\"><ide>");
            var keys = new[] { Authorised(), Authorised() };

            foreach (var key in keys)
            {
                Assert.Contains("<cStat>100</cStat>", (string)Scalar("SELECT RECEPTION FROM TBLOT WHERE JOBID = " + _host.JobId + " AND RECEPTION LIKE '%<chCTe>" + key + "</chCTe>%'"));
                Assert.True(WaitFor(() => Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBPROCESS P JOIN TBLOGDOCUMENT L ON L.LOGDOCID = P.LOGDOCID WHERE L.ACCESSKEY = '" + key
                    + "' AND P.KIND = " + (int)Kind.CTEPROCAUHORIZATION + " AND P.PROCESSSTATUS = " + (int)ProcessStatus.Processed)) == 1), "not integrated: " + key + _host.Errors);
                var file = ERPIntegrationPluginTests.WaitForFile(_host.Erp, key + "_env");
                Assert.Contains("<chCTe>" + key + "</chCTe>", File.ReadAllText(file));
                Assert.Single(Directory.GetFiles(Path.GetDirectoryName(file), "*" + key + "_env*"));
            }
            Assert.True(WaitFor(() => !Directory.EnumerateFileSystemEntries(_host.Input, "malformed*").GetEnumerator().MoveNext(), 30));
            Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBLOGFILTERDOCUMENT WHERE JOBID = " + _host.JobId + " AND FILTERMESSAGE = 'Erro na conversão de arquivo'")));
        }

        // N2: for an authorised CT-e, a cancellation and a CC-e (-ped-evt.xml files, read by the events executor) become
        // events stored with the stand-in's protocol (135); an inutCTe file (-ped-inu.xml) nullifies its numbers (102).
        [Fact]
        public void N2_CancellationCCeAndNullificationFiles_BecomeStoredEventsAndANullification()
        {
            var cancelled = Authorised();
            var corrected = Authorised();
            var protocol = Regex.Match((string)Scalar("SELECT RECEPTION FROM TBLOT WHERE RECEPTION LIKE '%<chCTe>" + cancelled + "</chCTe>%'"), "<nProt>([0-9]+)</nProt>").Groups[1].Value;
            int first = Interlocked.Add(ref _number, 3) - 1;
            File.WriteAllText(Path.Combine(_host.Input, cancelled + "-ped-evt.xml"), Event(cancelled, "110111",
                "<evCancCTe><descEvento>Cancelamento</descEvento><nProt>" + protocol + "</nProt><xJust>Cancelamento de teste do conector</xJust></evCancCTe>"));
            File.WriteAllText(Path.Combine(_host.Input, corrected + "-ped-evt.xml"), Event(corrected, "110110", "<evCCeCTe><descEvento>Carta de Correcao</descEvento><infCorrecao>"
                + "<grupoAlterado>ide</grupoAlterado><campoAlterado>natOp</campoAlterado><valorAlterado>Prestacao de servico</valorAlterado></infCorrecao><xCondUso>A Carta de Correcao "
                + "e disciplinada pelo Art. 58-B do CONVENIO/SINIEF 06/89: Fica permitida a utilizacao de carta de correcao, para regularizacao de erro ocorrido na emissao de documentos "
                + "fiscais relativos a prestacao de servico de transporte, desde que o erro nao esteja relacionado com: I - as variaveis que determinam o valor do imposto tais como: base "
                + "de calculo, aliquota, diferenca de preco, quantidade, valor da prestacao;II - a correcao de dados cadastrais que implique mudanca do emitente, tomador, remetente ou do "
                + "destinatario;III - a data de emissao ou de saida.</xCondUso></evCCeCTe>"));
            File.WriteAllText(Path.Combine(_host.Input, "inut-" + first + "-ped-inu.xml"), "<inutCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"4.00\"><infInut Id=\"ID35" + Cnpj
                + "57001" + first.ToString("D9") + (first + 1).ToString("D9") + "\"><tpAmb>2</tpAmb><xServ>INUTILIZAR</xServ><cUF>35</cUF><ano>" + DateTime.Now.ToString("yy") + "</ano>"
                + "<CNPJ>" + Cnpj + "</CNPJ><mod>57</mod><serie>1</serie><nCTIni>" + first + "</nCTIni><nCTFin>" + (first + 1) + "</nCTFin><xJust>Inutilizacao de teste do conector</xJust>"
                + "</infInut></inutCTe>");

            foreach (var key in new[] { cancelled, corrected })
                Assert.True(WaitFor(() => Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBEVENT E JOIN TBLOGDOCUMENT L ON L.LOGDOCID = E.LOGDOCID WHERE L.ACCESSKEY = '" + key
                    + "' AND E.CSTAT = 135 AND E.NPROT IS NOT NULL")) == 1), "no event stored for " + key + _host.Errors);
            Assert.True(WaitFor(() => Count("L.ACCESSKEY = '" + cancelled + "' AND S.KIND = " + (int)Status.EventAuthorized) == 1, 30));
            Assert.True(WaitFor(() => Count("S.KIND = " + (int)Status.Nullify + " AND S.CSTAT = 102 AND L.DOCUMENTNUMBER IN (" + first + ", " + (first + 1) + ")") == 2), "not nullified" + _host.Errors);
        }

        // N3: the authorised CT-e's print batch (the job's printer between '@') lands in the local Forms connection's
        // folder and waits for its confirmation; the print the impression control reports is stored by the print control.
        [Fact]
        public void N3_AuthorisedCTe_PrintBatchInTheFormsFolder_AndPrintStoredOnceReported()
        {
            var key = Authorised();
            Printed(key);
            var logDoc = Scalar("SELECT LOGDOCID FROM TBLOGDOCUMENT WHERE ACCESSKEY = '" + key + "'");

            // The print as the impression control reports it.
            Scalar("INSERT INTO TBLOGDOCUMENTPRINTED (LOGDOCID, PRINTEDSTATUS, PRINTEDDATE) VALUES (" + logDoc + ", 1, NOW())");
            Assert.True(WaitFor(() => Count("L.ACCESSKEY = '" + key + "' AND S.KIND = " + (int)Status.Printed) == 1), "print not stored" + _host.Errors);
        }

        // N1 while the SEFAZ is away: the send of a CT-e fails (nothing answers at the connection's address) and its batch
        // waits in the pending-batch manager, which sends it again until the stand-in answers there and authorises it; its
        // print batch then lands in the Forms folder, as N3's do.
        [Fact]
        public void N1_ACTeWhoseSendFailsWhileTheSefazIsAway_IsAuthorisedOnceItAnswersAgain()
        {
            _host.Sefaz(false);
            var key = Dropped();
            Assert.True(WaitFor(() => _host.Errors.ToString().Contains("ConnectFailure"), 60), "no send failed" + _host.Errors);
            _host.Sefaz(true);
            Authorised(key);
            Printed(key);
        }

        // N3 across a restart: the print confirmations pending when the host stops are recovered when it starts again
        // (its recovery ends without error), and a print the impression control reports afterwards is stored.
        [Fact]
        public void N3_PrintConfirmationsPendingAtARestart_AreRecovered_AndAPrintReportedAfterwardsStored()
        {
            var keys = new[] { Authorised(), Authorised() };
            foreach (var key in keys)
                Assert.True(WaitFor(() => Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBPROCESS P JOIN TBLOGDOCUMENT L ON L.LOGDOCID = P.LOGDOCID WHERE L.ACCESSKEY = @p0 AND P.KIND = @p1"
                    + " AND P.PROCESSSTATUS = @p2", key, (int)Kind.FormsReceive, (int)ProcessStatus.NotProcessed)) == 1, 60), "no print confirmation pending" + _host.Errors);
            _host.Restart();
            Assert.True(WaitFor(() => _host.Recovery.ToString().Contains("finalizada com sucesso")), _host.Recovery + _host.Errors.ToString());

            Scalar("INSERT INTO TBLOGDOCUMENTPRINTED (LOGDOCID, PRINTEDSTATUS, PRINTEDDATE) SELECT LOGDOCID, 1, NOW() FROM TBLOGDOCUMENT WHERE ACCESSKEY = @p0", keys[0]);
            Assert.True(WaitFor(() => Count("L.ACCESSKEY = @p0 AND S.KIND = @p1", keys[0], (int)Status.Printed) == 1), "print not stored" + _host.Errors);
        }

        // N3, EPEC print across a restart: the pending EPEC print of an EPEC-authorised CT-e whose additional data says
        // not to print it is recovered by its executor and finished by the EPEC print manager without printing it.
        [Fact]
        public void N3_PendingEPECPrintOfADocumentNotToBePrinted_IsFinishedUnprinted()
        {
            var key = Authorised();
            const string From = " FROM TBPROCESS P JOIN TBLOGDOCUMENT L ON L.LOGDOCID = P.LOGDOCID WHERE L.ACCESSKEY = @p0 AND P.KIND = @p1";
            // The process data (its extra data compressed, as the engine stores it) and the process, in one session.
            Scalar("INSERT INTO TBPROCESSDATA (PROCESSDATAID, DOCUMENTLEGACY, RETXML, PROCESSFILENAME, EXTRADOC) SELECT NEXTVAL(TBPROCESSDATA_SEQ), D.DOCUMENTLEGACY, D.RETXML, "
                + "D.PROCESSFILENAME, @p2 FROM TBPROCESSDATA D WHERE D.PROCESSDATAID = (SELECT P.PROCESSDATAID" + From + "); INSERT INTO TBPROCESS (PROCESSID, PROCESSDATAID, JOBID, "
                + "LOGDOCID, PROCESSSTATUS, STARTDATE, KIND, CONNECTIONID) SELECT NEXTVAL(TBPROCESS_SEQ), LASTVAL(TBPROCESSDATA_SEQ), P.JOBID, P.LOGDOCID, @p3, NOW(), @p4, P.CONNECTIONID"
                + From, key, (int)Kind.CTEPROCAUHORIZATION, JalvaTec.eForms.New.Core.Util.CompressionHelper.Compress("<extra><dadosAdic><NaoImprimirDocumento>1</NaoImprimirDocumento>"
                + "</dadosAdic></extra>", Encoding.UTF8), (int)ProcessStatus.NotProcessed, (int)Kind.EPECPrint);
            Scalar("INSERT INTO TBLOGDOCUMENTSTATUS (LOGDOCID, KIND, DATESTATUS, CSTAT) SELECT LOGDOCID, @p1, NOW(), 136 FROM TBLOGDOCUMENT WHERE ACCESSKEY = @p0", key, (int)Status.EPECAuthorized);

            _host.Restart();
            Assert.True(WaitFor(() => Convert.ToInt64(Scalar("SELECT COUNT(*)" + From + " AND P.PROCESSSTATUS = @p2", key, (int)Kind.EPECPrint, (int)ProcessStatus.Processed)) == 1, 180),
                "EPEC print not finished" + _host.Errors);
            Assert.Equal(0L, Count("L.ACCESSKEY = @p0 AND S.KIND = @p1", key, (int)Status.PrintedInEPEC));
        }

        // The host answers the monitor's remote control (RemotingImpl) on the instance's port (the seed's New Connector
        // instance: 4199); a document the database doesn't hold is not aborted.
        [Fact]
        public void NewConnectorHost_AnswersOverRemoting()
        {
            if (ChannelServices.GetChannel("tcp") == null)
                ChannelServices.RegisterChannel(new TcpClientChannel(), false);
            var remoting = (IRemoting)Activator.GetObject(typeof(IRemoting), "tcp://127.0.0.1:4199/RemotingImpl");
            bool? aborted = null;
            Exception last = null;
            for (int i = 0; i < 120 && aborted == null; i++)
            {
                try { aborted = remoting.Abort(-1); }
                catch (Exception e) { last = e; Thread.Sleep(1000); }
            }
            Assert.True(aborted.HasValue, _host.Errors.ToString() + last);
            Assert.False(aborted.Value);
        }
    }
}
