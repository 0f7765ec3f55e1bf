using System;
using System.IO;
using System.Threading;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using Microsoft.Win32;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// S1 for received CT-e: the entry documents service (JalvaTec.eForms.EngineServices -n:JalvaTec.eForms.EntryDocumentsService)
    /// validates a CT-e and a CT-e OS against the CT-e 4.00 schemas of its install folder (schemas\cte\400).
    /// </summary>
    [Collection("eForms")]
    public class EntryCTeSchemaTests
    {
        public EntryCTeSchemaTests()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
            {
                key.SetValue("Provider", ((int)DBProviders.MySql).ToString());
                key.SetValue("ConnectionString", ServicesFixture.ConnectionString);
            }
            RegisterProviders.RegisterAllProviders();
            DatabaseContext.Instance = null;
        }

        // An entry CT-e job (its CNPJ list) and an entry CT-e OS job, each with a folder input, on the entry instance's
        // executor, and the CT-e 4.00 connection of RS as the console saves it: the authorised CT-e (road modal) and CT-e OS
        // (rodoOS of a tpServ 6) become entry documents; a CT-e whose key has a letter is an invalid entry for its schema.
        [Fact]
        public void S1_EntryDocumentsService_TakesAnAuthorisedCTeAndCTeOS_AndFilesOneWithABrokenKeyAsInvalid()
        {
            string dir = Path.Combine(Path.GetTempPath(), "entry-cte-" + Guid.NewGuid().ToString("N"));
            string cteIn = Path.Combine(dir, "cte"), osIn = Path.Combine(dir, "cteos"), invalid = Path.Combine(dir, "invalid");
            foreach (var folder in new[] { cteIn, osIn, invalid })
                Directory.CreateDirectory(folder);
            var config = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            var saved = config.GetConfig<ConfigEntryDocumentsVO>(ParametersType.ParametersEntryDocuments);
            var entry = config.GetConfig<ConfigEntryDocumentsVO>(ParametersType.ParametersEntryDocuments) ?? new ConfigEntryDocumentsVO();
            entry.PathInvalidEntry = invalid;
            config.UpdateConfig(ParametersType.ParametersEntryDocuments, entry);
            GeneralSettings.Instance.Load();
            var outputs = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            const string Sefaz = "http://127.0.0.1:8089/ws/";
            if (Convert.ToInt64(ConnectorServiceFixture.Scalar("SELECT COUNT(*) FROM TBCTECONNECTION WHERE UF = 43 AND AMBIENTTYPE = 2 AND CABVERSIONCTESYNCHRONOUS = '4.00'")) == 0)
                outputs.InsertCteConnection(new CteConnectionVO { name = "CT-e RS 4.00", uf = 43, ambientType = 2, ConnectionCte400 = true, OfflineMsg = "",
                    cteReceipt = Sefaz + "CTeRecepcaoV4", cteRegress = Sefaz + "CTeRetRecepcaoV4", cteConsultation = Sefaz + "CTeConsultaV4", cteNullify = Sefaz + "CTeInutilizacaoV4",
                    cteStatus = Sefaz + "CTeStatusServicoV4", cteReceiptEvents = Sefaz + "CTeRecepcaoEventoV4", CteSynchronous = Sefaz + "CTeRecepcaoSincV4",
                    CabReceipt = "4.00", CabRegress = "4.00", CabConsultation = "4.00", CabNullify = "4.00", CabStatus = "4.00", CabReceiptEvents = "4.00", CabSynchronous = "4.00" });
            var inputs = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            var jobs = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            string tag = Path.GetFileName(dir).Substring(0, 20), dest = "98" + (DateTime.Now.Ticks % 1000000).ToString("000000") + "000191";
            var cteFolder = new FileInputConnectionVO { name = tag + "-cte", inputFilePath = cteIn, kind = 0 };
            var osFolder = new FileInputConnectionVO { name = tag + "-os", inputFilePath = osIn, kind = 0 };
            inputs.InsertInputConnection(cteFolder);
            inputs.InsertInputConnection(osFolder);
            var cteJob = new TorrelioEntryCTeJobVO { jobName = tag + "-cte", InputConnection = cteFolder, JobKey = "CTES1" };
            cteJob.XMLConfig.CnpjList.Add(dest);
            cteJob.XMLConfig.ConfirmationERPDirectory = "";
            var osJob = new TorrelioEntryCTeOSJobVO { jobName = tag + "-os", InputConnection = osFolder, JobKey = "CTEOSS1" };
            osJob.XMLConfig.ConfirmationERPDirectory = "";
            jobs.InsertTorrelioEntryJob(cteJob);
            jobs.InsertTorrelioEntryJob(osJob);
            ConnectorServiceFixture.Execute("INSERT INTO TBENTRYINSTANCE (NAME, REGISTERED, SERVICENAME, CONTROLID) SELECT 'entry-cte', 1, 'JalvaTeceFormsEntryDocumentsService', 1 FROM DUAL " +
                    "WHERE NOT EXISTS (SELECT 1 FROM TBENTRYINSTANCE WHERE SERVICENAME = 'JalvaTeceFormsEntryDocumentsService'); " +
                    "INSERT INTO TBENTRYEXECUTOR (NAME, PRIORITY, ENTRYINSTANCEID) SELECT 'entry-cte', 2, MIN(ID) FROM TBENTRYINSTANCE WHERE SERVICENAME = 'JalvaTeceFormsEntryDocumentsService' " +
                    "AND NOT EXISTS (SELECT 1 FROM TBENTRYEXECUTOR WHERE NAME = 'entry-cte'); " +
                    "UPDATE TBNDDJOB SET ENTRYEXECUTORID = (SELECT MIN(ID) FROM TBENTRYEXECUTOR WHERE NAME = 'entry-cte') WHERE ID IN (" + cteJob.id + ", " + osJob.id + ")");
            int number = (int)(DateTime.Now.Ticks % 900000000 + 1);
            Func<string, string, int, string, string> proc = (root, model, n, body) =>
            {
                string key = "43261297000000000191" + model + "001" + n.ToString("000000000") + "112345678";
                key += EngineManagersTests.CheckDigit(key);
                if (n == number + 1) key = key.Substring(0, 43) + "X";
                string document = model == "57" ? "CTe" : "CTeOS";
                return "<" + root + " xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"4.00\"><" + document + (model == "57" ? "" : " versao=\"4.00\"") + "><infCte Id=\"CTe" + key + "\" versao=\"4.00\">" +
                    "<ide><cUF>43</cUF><mod>" + model + "</mod><serie>1</serie><nCT>" + n + "</nCT><dhEmi>2026-12-14T10:00:00-03:00</dhEmi><tpEmis>1</tpEmis><tpAmb>2</tpAmb><modal>01</modal>" +
                    "<tpServ>" + (model == "57" ? "0" : "6") + "</tpServ></ide><emit><CNPJ>97000000000191</CNPJ><IE>1234567890</IE><xNome>TRANSPORTADORA</xNome></emit>" + body +
                    "<vPrest><vTPrest>150.00</vTPrest><vRec>150.00</vRec></vPrest></infCte></" + document + "><protCTe versao=\"4.00\"><infProt><tpAmb>2</tpAmb><verAplic>RS20261214</verAplic>" +
                    "<chCTe>" + key + "</chCTe><dhRecbto>2026-12-14T10:00:05-03:00</dhRecbto><nProt>143260000000001</nProt><cStat>100</cStat><xMotivo>Autorizado o uso do CT-e</xMotivo></infProt></protCTe></" + root + ">";
            };
            string cteBody = "<dest><CNPJ>" + dest + "</CNPJ><xNome>DESTINATARIO</xNome></dest><infCTeNorm><infModal versaoModal=\"4.00\"><rodo><RNTRC>12345678</RNTRC></rodo></infModal></infCTeNorm>";
            string good = Path.Combine(cteIn, "cte.xml"), bad = Path.Combine(cteIn, "cte-bad.xml"), os = Path.Combine(osIn, "cteos.xml");
            File.WriteAllText(good, proc("cteProc", "57", number, cteBody));
            File.WriteAllText(bad, proc("cteProc", "57", number + 1, cteBody));
            File.WriteAllText(os, proc("cteOSProc", "67", number + 2, "<infCTeNorm><infModal versaoModal=\"4.00\"><rodoOS><TAF>123456789012</TAF></rodoOS></infModal></infCTeNorm>"));

            try
            {
                using (var host = EngineManagersTests.Host.Start("069_JalvaTec/EngineServices", "JalvaTec.eForms.EngineServices.exe", "JalvaTec.eForms.EntryDocumentsService"))
                {
                    for (int i = 0; i < 60 && (File.Exists(good) || File.Exists(bad) || File.Exists(os)); i++)
                        Thread.Sleep(1000);

                    Assert.False(File.Exists(good) || File.Exists(bad) || File.Exists(os), host.Output);
                    Func<long, object> entered = job => ConnectorServiceFixture.Scalar("SELECT GROUP_CONCAT(CONCAT(E.CORPORATENAME, ' ', L.DOCUMENTNUMBER)) FROM TBENTRYDOCUMENT E JOIN TBLOGDOCUMENT L ON L.LOGDOCID = E.LOGDOCID WHERE L.JOBID = " + job);
                    Assert.Equal("TRANSPORTADORA " + number, Convert.ToString(entered(cteJob.id)));
                    Assert.Equal("TRANSPORTADORA " + (number + 2), Convert.ToString(entered(osJob.id)));
                    Assert.Equal("cte-bad.xml " + (int)JalvaTec.eForms.Services.Util.RejectMessages.InvalidSchema, Convert.ToString(ConnectorServiceFixture.Scalar("SELECT CONCAT(FILENAME, ' ', MSGCODE) FROM TBINVALIDENTRYDOCUMENT WHERE JOBID = " + cteJob.id)));
                }
            }
            finally
            {
                if (saved != null)
                    config.UpdateConfig(ParametersType.ParametersEntryDocuments, saved);
                else
                    ConnectorServiceFixture.Execute("DELETE FROM TBPARAMETERS WHERE TYPE = " + (int)ParametersType.ParametersEntryDocuments);
                ConnectorServiceFixture.Execute("UPDATE TBNDDJOB SET ENTRYEXECUTORID = NULL WHERE ID IN (" + cteJob.id + ", " + osJob.id + ")");
            }
        }
    }
}
