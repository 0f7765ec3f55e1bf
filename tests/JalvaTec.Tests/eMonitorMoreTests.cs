/*
 * Tests that each seed database rows through eMonitorSite.Execute, sign in to the running site
 * held by the shared eMonitorSite fixture, and drive the screens' HTTP endpoints in the order a
 * user would. Each test checks the returned page or JSON text, then the rows or queued files that
 * the action left behind. Every seeding helper first deletes the rows its fixed IDs or job could
 * have left from an earlier run, children before parents, so reruns start from the same state. The
 * event, cancel and nullify tests share the /tmp/emonitor-input directory, and they clear their
 * own file pattern there before they read back a queued file with Single.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>The eMonitor screens brought into the build later (corrections, invalid entries, the entry documents
    /// list), each reached over HTTP on the running site by a signed-in local user.</summary>
    [Collection("Web sites")]
    public class eMonitorMoreTests : IClassFixture<eMonitorSite>
    {
        private const string CorrectionKey = "35201211222333000181550010000032201000032200";
        /// <summary>
        /// One site instance serves every test in the class through IClassFixture, so each test
        /// below calls SignIn itself before its requests and does not depend on which test ran
        /// before it.
        /// </summary>
        private readonly eMonitorSite site;
        public eMonitorMoreTests(eMonitorSite site) { this.site = site; }

        /// <summary>
        /// Formats today plus an offset as day/month/year, which is how the date filters are
        /// posted. For example, Today(-1) to Today(1) spans yesterday through tomorrow, so it
        /// covers rows inserted with NOW().
        /// </summary>
        private static string Today(int days) => System.DateTime.Today.AddDays(days).ToString("dd/MM/yyyy");

        /// <summary>A rejected document of the test job on the corrections front end (rejection 209, not corrected).</summary>
        private static long RejectedDocument()
        {
            // Discard rows are deleted before the front-end rows because their subquery finds job
            // 3201's IDs in TBAVONFRONTEND. In the reverse order the subquery would match nothing
            // and the discard rows would stay. The one row inserted has rejection 209 and STATUS
            // 1.
            eMonitorSite.Execute("DELETE FROM TBFRONTENDDISCARD WHERE FRONTENDID IN (SELECT ID FROM TBAVONFRONTEND WHERE JOBID = 3201);" +
                "DELETE FROM TBAVONFRONTEND WHERE JOBID = 3201;" +
                "INSERT INTO TBAVONFRONTEND (REGISTRO, MKT, RETURNDATE, CSTAT, DESCRIPTION, STATUS, JOBID, PROCESSID, ORIGINALPROCESSID, DOCUMENTNUMBER, SERIE, EMISSIONDATE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3)" +
                " VALUES (7, 3, NOW(), 209, 'Rejeicao: IE do emitente invalida', 1, 3201, 3220, 3220, 3220, 1, NOW(), 352012112223330, 001815500100000, 32201000032200)");
            // Scalar works here only because job 3201 now holds just this one front-end row. The
            // market-less row of the next test is removed in that test's finally block so this
            // stays true.
            return System.Convert.ToInt64(eMonitorSite.Scalar("SELECT ID FROM TBAVONFRONTEND WHERE JOBID = 3201"));
        }

        /// <summary>
        /// Searches the corrections screen for one status, with the market and reason filters at -1
        /// and a date window around today. Seeded rows carry status 1, and a row marked corrected
        /// moves to status 2.
        /// </summary>
        private string SearchCorrections(int status) =>
            site.Post("/Corrections/Load", $"StatusId={status}&MKTId=-1&ReasonId=-1&StartDate={Today(-1)}&EndDate={Today(1)}&Page=1&PageSize=10");

        // M11: a rejected document is listed on the corrections screen and marked as corrected from there.
        [Fact]
        public void M11_RejectedDocument_IsListed_AndMarkedCorrected()
        {
            // Seeds the rejected row and keeps its generated ID, which every request and query
            // below refers to.
            long id = RejectedDocument();
            site.SignIn(site.UserName, eMonitorSite.Password);
            var index = site.Get("/Corrections/Index");
            // The status 1 search lists the freshly seeded row, since nothing has touched it yet.
            var uncorrected = SearchCorrections(1);
            // allSearch=false makes the action apply to the listed ID alone rather than to the
            // whole search.
            var marked = site.Post("/Corrections/Corrected", $"correctionIds={id}&allSearch=false");

            Assert.True(index.Contains("Correções") && index.Contains("209 - "), index);
            // The JSON shows DOCUMENTNUMBER 3220 padded to nine digits, as "000003220", and keeps
            // the rejection code as a number.
            Assert.True(uncorrected.Contains($"\"Id\":{id},") && uncorrected.Contains("\"DocNumber\":\"000003220\"") && uncorrected.Contains("\"CStat\":209"), uncorrected);
            Assert.True(marked.Contains("marcado(s) como corrigido"), marked);
            // Marking moves STATUS from 1 to 2 in the table itself, not only in the page's reply.
            Assert.Equal(2, System.Convert.ToInt32(eMonitorSite.Scalar($"SELECT STATUS FROM TBAVONFRONTEND WHERE ID = {id}")));
            // The same row now turns up under a status 2 search.
            Assert.Contains($"\"Id\":{id},", SearchCorrections(2));
        }

        // M11: a rejected document kept without a market (MKT stored as NULL) does not stop the corrections screen from
        // opening; its market list offers the markets that are set.
        [Fact]
        public void M11_CorrectionsScreen_Opens_BesideADocumentWithoutMarket()
        {
            // Resets job 3201 and adds the row with market 3, the market the list below must
            // offer.
            RejectedDocument();
            // A second row of the same job with MKT NULL, given its own process IDs and
            // DOCUMENTKEY3 so it stays apart from the first row.
            eMonitorSite.Execute("INSERT INTO TBAVONFRONTEND (REGISTRO, MKT, RETURNDATE, CSTAT, DESCRIPTION, STATUS, JOBID, PROCESSID, ORIGINALPROCESSID, DOCUMENTNUMBER, SERIE, EMISSIONDATE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3)" +
                " VALUES (8, NULL, NOW(), 209, 'Rejeicao: IE do emitente invalida', 1, 3201, 3221, 3221, 3221, 1, NOW(), 352012112223330, 001815500100000, 32211000032210)");
            try
            {
                site.SignIn(site.UserName, eMonitorSite.Password);
                var index = site.Get("/Corrections/Index");

                // The screen renders, and its market list holds an option for market 3 even though
                // a NULL market sits beside it.
                Assert.True(index.Contains("Correções") && index.Contains("<option value=\"3\">3</option>"), index);
            }
            finally
            {
                // Removes only the NULL-market row, which leaves job 3201 with the single row that
                // RejectedDocument's Scalar expects.
                eMonitorSite.Execute("DELETE FROM TBAVONFRONTEND WHERE JOBID = 3201 AND MKT IS NULL");
            }
        }

        // A rejection not registered as discardable can't be discarded; once the rejections screen registers it, the
        // discard goes through under the user's name.
        [Fact]
        public void M11_Discard_OnlyOfARejectionRegisteredAsDiscardable()
        {
            long id = RejectedDocument();
            // Takes the config service from the connector service factory's shared instance, the
            // same settings store the site reads the discardable rejection codes from.
            var config = (JalvaTec.Services.Business.Config.IConfigService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Config);
            // Clears the registered discardable rejection codes, so that rejection 209 is not
            // discardable when the first attempt is made.
            config.RemoveSettings(JalvaTec.Services.DAO.Core.ParametersType.ParametersRejectionCodeSELDERIX);
            try
            {
                site.SignIn(site.UserName, eMonitorSite.Password);
                site.Get("/Corrections/Index");
                SearchCorrections(1);
                // The GET opens the discard dialog for this ID, and the empty POST after it
                // confirms that dialog.
                site.Get($"/Corrections/Discard?correctionIds={id}&allSearch=false");
                var refused = site.Post("/Corrections/Discard", "");
                // Reads STATUS right after the refusal, before 209 is registered, so the test can
                // show that the refused discard changed nothing.
                int statusAfterRefusal = System.Convert.ToInt32(eMonitorSite.Scalar($"SELECT STATUS FROM TBAVONFRONTEND WHERE ID = {id}"));

                // Registers 209 the way the rejections screen does: open the screen, add the code,
                // then save.
                site.Get("/Corrections/Rejetions");
                site.Post("/Corrections/AddRejection", "code=209");
                site.Post("/Corrections/SaveRejections", "");
                site.Get($"/Corrections/Discard?correctionIds={id}&allSearch=false");
                var discarded = site.Post("/Corrections/Discard", "");

                Assert.True(refused.Contains("não está cadastrada como descartável"), refused);
                // The refused discard left the row at status 1.
                Assert.Equal(1, statusAfterRefusal);
                Assert.True(discarded.Contains("descartado(s) com sucesso"), discarded);
                // After registration the same discard sets STATUS to 4.
                Assert.Equal(4, System.Convert.ToInt32(eMonitorSite.Scalar($"SELECT STATUS FROM TBAVONFRONTEND WHERE ID = {id}")));
                // The discard row records the signed-in user's name against the front-end ID.
                Assert.Equal(site.UserName, eMonitorSite.Scalar($"SELECT USERNAME FROM TBFRONTENDDISCARD WHERE FRONTENDID = {id}"));
            }
            finally
            {
                // Clears the codes again so the 209 registered above does not carry over into
                // other tests.
                config.RemoveSettings(JalvaTec.Services.DAO.Core.ParametersType.ParametersRejectionCodeSELDERIX);
            }
        }

        // M11: a rejection the screen does not map is corrected by hand: the document's import text opens for editing, the
        // changed field is named from the import file's groups and fields, and the saved correction goes back to be sent.
        [Fact]
        public void M11_UnmappedRejection_IsCorrectedByHand_AndQueued()
        {
            // Access key stored on the seeded log document.
            const string key = "35201211222333000181550010000032231000032230";
            // Import text of two CRLF-separated lines. The value X on the second line is the one
            // the correction replaces.
            const string text = "NOTAFISCAL;4.00;1\r\n2200;EMITENTE;1;X;123";
            // Deletes in dependency order: corrections and discards by front-end ID, then the
            // front-end rows, then the filter rows joined through their process, then the
            // processes, the process data and the log document. It then seeds an XML process (kind
            // 2) and a text process (kind 99). The rejection 539 row points its ORIGINALPROCESSID
            // at the text process and is inserted with no PROCESSID.
            eMonitorSite.Execute("DELETE FROM TBFRONTENDCORRECTIONS WHERE FRONTENDID IN (SELECT ID FROM TBAVONFRONTEND WHERE JOBID = 3201);" +
                "DELETE FROM TBFRONTENDDISCARD WHERE FRONTENDID IN (SELECT ID FROM TBAVONFRONTEND WHERE JOBID = 3201); DELETE FROM TBAVONFRONTEND WHERE JOBID = 3201;" +
                "DELETE F FROM TBLOGFILTERDOCUMENT F JOIN TBPROCESS P ON P.PROCESSID = F.PROCESSID WHERE P.LOGDOCID = 932230;" +
                "DELETE FROM TBPROCESS WHERE LOGDOCID = 932230; DELETE FROM TBPROCESSDATA WHERE PROCESSDATAID IN (932231, 932241);" +
                "DELETE FROM TBLOGDOCUMENT WHERE LOGDOCID = 932230;" +
                "INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, HIDDEN, SERIE, CNPJEMIT," +
                " DOCUMENTNUMBERCUT, DOCUMENTSTATUS, LASTINTERACTION, ACCESSKEY, EMISSIONTYPE, MODEL, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV, CNPJEMITSTR)" +
                $" VALUES (932230, 3201, 3223, NOW(), NOW(), 0, 0, 0, 0, 0, 1, 11222333000181, 3223, 2, NOW(), '{key}', 1, 55, 11222333, 1, 81, '11222333000181');" +
                $"INSERT INTO TBPROCESSDATA (PROCESSDATAID, DOCUMENTLEGACY, PROCESSFILENAME) VALUES (932231, '<NFe/>', 'nota-3223.xml'), (932241, '{text}', 'nota-3223.txt');" +
                "INSERT INTO TBPROCESS (PROCESSID, PROCESSSTATUS, STARTDATE, KIND, PROCESSDATAID, LOGDOCID, JOBID) VALUES (932231, 1, NOW(), 2, 932231, 932230, 3201), (932241, 1, NOW(), 99, 932241, 932230, 3201);" +
                "INSERT INTO TBAVONFRONTEND (REGISTRO, MKT, RETURNDATE, CSTAT, DESCRIPTION, STATUS, JOBID, ORIGINALPROCESSID, DOCUMENTNUMBER, SERIE, EMISSIONDATE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3)" +
                " VALUES (7, 3, NOW(), 539, 'Rejeicao: duplicidade', 1, 3201, 932241, 3223, 1, NOW(), 352012112223330, 1815500100000, 32231000032230)");
            // Job 3201 was just emptied, so this picks up the single rejection row inserted above.
            long id = System.Convert.ToInt64(eMonitorSite.Scalar("SELECT ID FROM TBAVONFRONTEND WHERE JOBID = 3201"));

            site.SignIn(site.UserName, eMonitorSite.Password);
            // Runs the uncorrected search before it opens the editor, in the same order a user
            // would on the screen.
            SearchCorrections(1);
            // The editor shows the text stored on the original process, as checked at 173.
            var editor = site.Get($"/Corrections/Corretion?correctionIds={id}&allSearch=false");
            var groups = site.Post("/Corrections/_cmbGroupsAjaxLoading", "");
            var fields = site.Post("/Corrections/_cmbFieldsAjaxLoading", "groupId=1");
            // Adds one field change, naming the group and field by the same IDs that the two combo
            // loads above return.
            site.Post("/Corrections/_UnmappedRejectionDetailAjaxInsert", "GroupId=1&GroupName=Identifica%C3%A7%C3%A3o+do+emitente&FieldId=1&FieldName=IE+do+emitente&OldValue=X&NewValue=ISENTO&Notes=ie");
            // Saves the whole edited text. EscapeDataString keeps its CR LF and semicolons intact
            // inside the form body.
            var saved = site.Post("/Corrections/SaveUnmappedCorrections", $"Id={id}&FileContent=" + System.Uri.EscapeDataString(text.Replace("X", "ISENTO")));

            Assert.True(editor.Contains("NOTAFISCAL;4.00;1") && editor.Contains("SaveUnmappedCorrections"), editor);
            Assert.True(groups.Contains("\"Text\":\"Identificação do emitente\",\"Value\":\"1\""), groups);
            Assert.True(fields.Contains("\"Text\":\"IE do emitente\",\"Value\":\"1\""), fields);
            Assert.True(saved.Contains("Correção salva com sucesso."), saved);
            // The correction is stored under the field name and the signed-in user, with the new
            // value.
            Assert.Equal("ISENTO", eMonitorSite.Scalar($"SELECT NEWVALUE FROM TBFRONTENDCORRECTIONS WHERE FRONTENDID = {id} AND FIELDNAME = 'IE do emitente' AND USERNAME = '{site.UserName}'"));
            Assert.Equal(2, System.Convert.ToInt32(eMonitorSite.Scalar($"SELECT STATUS FROM TBAVONFRONTEND WHERE ID = {id}")));
            // PROCESSID was empty when seeded, so the value read here is the new process that the
            // save created.
            long queued = System.Convert.ToInt64(eMonitorSite.Scalar($"SELECT PROCESSID FROM TBAVONFRONTEND WHERE ID = {id}"));
            // That new process has kind 757 and status 0, which is how the saved correction shows
            // up as queued to be sent.
            Assert.Equal(0, System.Convert.ToInt32(eMonitorSite.Scalar($"SELECT PROCESSSTATUS FROM TBPROCESS WHERE PROCESSID = {queued} AND KIND = 757")));
        }

        /// <summary>An entry job (NF-e reception) granted to the test user.</summary>
        private void EntryJob(int id) =>
            eMonitorSite.Execute($"INSERT IGNORE INTO TBNDDJOB (ID, JOBNAME, KIND) VALUES ({id}, 'emonitor-entry-{id}', 10);" +
                $"INSERT IGNORE INTO TBMONITORPERMISSION (USERID, NDDJOBID, DENIED) SELECT ID, {id}, 0 FROM TBUSER WHERE NAME = '{site.UserName}'");

        // M8: a received file the entry refused is listed on the invalid entries screen of its job and exported as CSV.
        [Fact]
        public void M8_InvalidEntry_IsListed_AndExported()
        {
            // EntryJob uses INSERT IGNORE, which skips rows whose key already exists, so repeating
            // it on every run keeps the job and its permission intact.
            EntryJob(3221);
            // One refused file for job 3221 with ORIGINKIND 0, which the export below shows as
            // "E-mail".
            eMonitorSite.Execute("DELETE FROM TBINVALIDENTRYDOCUMENT WHERE JOBID = 3221;" +
                "INSERT INTO TBINVALIDENTRYDOCUMENT (JOBID, ENTRYDATE, ORIGINKIND, MSGCODE, ENTRYTITLE, FILENAME, EMAILSENDER, FILEPATH, CNPJEMITSTR, CNPJDESTSTR)" +
                " VALUES (3221, NOW(), 0, 1, 'Nota 3221', 'nota-3221.xml', 'fornecedor@example.com', '/tmp/nota-3221.xml', '11222333000181', '11444777000161')");

            site.SignIn(site.UserName, eMonitorSite.Password);
            // A single seeded row gives a total of 1, and its sender, title and file name appear
            // in that order in the JSON.
            var grid = site.Post("/InvalidEntries/Load", $"JobId=3221&StartDate={Today(-1)}&EndDate={Today(1)}&Page=1&PageSize=10");
            // Export with Selection=1 prepares the file, and an empty ResultStatus in the reply
            // means it was accepted.
            var prepared = site.Post("/InvalidEntries/PrepareFile", "Type=Export&Selection=1&FileName=entradas");
            // Fetches the file that PrepareFile just built for this signed-in session.
            var csv = site.Post("/InvalidEntries/GetFile", "");

            Assert.True(grid.Contains("\"Sender\":\"fornecedor@example.com\",\"Title\":\"Nota 3221\",\"File\":\"nota-3221.xml\"") && grid.Contains("\"Total\":1"), grid);
            Assert.True(prepared.Contains("\"ResultStatus\":\"\""), prepared);
            Assert.True(csv.Contains("Origem;Remetente;") && csv.Contains("E-mail;fornecedor@example.com;Nota 3221;nota-3221.xml;"), csv);
        }

        /// <summary>
        /// Used both as the ACCESSKEY column and, prefixed with "NFe", as the XML Id and the
        /// DocumentKey posted for download.
        /// </summary>
        private const string EntryKey = "35201211222333000181550010000032221000032220";

        /// <summary>A received NF-e of the user's entry job, authorized (its authorization process holds the XML).</summary>
        private void ReceivedDocument()
        {
            // Deletes the document's actions, statuses, processes and data before the log document
            // itself. It then seeds a kind 41 process that holds the XML, a status row of kind 42
            // and the entry-document row.
            EntryJob(3222);
            eMonitorSite.Execute("DELETE FROM TBENTRYDOCUMENT WHERE LOGDOCID = 932220; DELETE FROM TBLOGDOCUMENTACTION WHERE LOGDOCID = 932220; DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 932220;" +
                "DELETE FROM TBPROCESS WHERE LOGDOCID = 932220; DELETE FROM TBPROCESSDATA WHERE PROCESSDATAID = 932221; DELETE FROM TBLOGDOCUMENT WHERE LOGDOCID = 932220;" +
                "INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, HIDDEN, SERIE, CNPJEMIT," +
                " DOCUMENTNUMBERCUT, DOCUMENTSTATUS, LASTINTERACTION, ACCESSKEY, EMISSIONTYPE, MODEL, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV, CNPJEMITSTR)" +
                $" VALUES (932220, 3222, 3222, NOW(), NOW(), 0, 0, 0, 0, 0, 1, 11222333000181, 3222, 42, NOW(), '{EntryKey}', 1, 55, 11222333, 1, 81, '11222333000181');" +
                $"INSERT INTO TBPROCESSDATA (PROCESSDATAID, DOCUMENTLEGACY, PROCESSFILENAME) VALUES (932221, '<nfeProc><NFe><infNFe Id=\"NFe{EntryKey}\"/></NFe></nfeProc>', 'nota-3222.xml');" +
                "INSERT INTO TBPROCESS (PROCESSID, PROCESSSTATUS, STARTDATE, KIND, PROCESSDATAID, LOGDOCID, JOBID) VALUES (932221, 1, NOW(), 41, 932221, 932220, 3222);" +
                "INSERT INTO TBLOGDOCUMENTSTATUS (LOGDOCID, PROCESSID, KIND, DATESTATUS) VALUES (932220, 932221, 42, NOW());" +
                "INSERT INTO TBENTRYDOCUMENT (LOGDOCID, CORPORATENAME, TOTALVALUE, CNPJDESTSTR, CNPJDESTBASE, CNPJDESTORDEM, CNPJDESTDV, ENTRYTYPE)" +
                " VALUES (932220, 'Fornecedor 3222', 10, '11444777000161', 11444777, 1, 61, 0)");
        }

        // M7: a received document of the user's entry job is listed on the entry documents grid; its detail opens.
        [Fact]
        public void M7_EntryDocumentsGrid_ListsTheReceivedDocument()
        {
            ReceivedDocument();
            site.SignIn(site.UserName, eMonitorSite.Password);
            var index = site.Get("/EntryDocuments/Index");
            // Opens the detail page for the seeded LOGDOCID, and that page shows both the access
            // key and the entry job's name.
            var detail = site.Get("/EntryDocuments/Detail?documentId=932220");
            // StatusId=21 together with a date range from 2000 through 2099, so the row dated
            // NOW() falls inside the filter.
            var grid = site.Post("/EntryDocuments/RefreshGrid", "JobType=10&JobId=3222&StatusId=21&DocumentReceivedId=-1&OperationType=-1&UseDateFilter=true" +
                "&StartDate=01/01/2000&EndDate=31/12/2099&SearchButton=true&page=1&size=10");

            Assert.True(index.Contains("<h2>Documentos de entrada</h2>"), index);
            Assert.True(detail.Contains(EntryKey) && detail.Contains("emonitor-entry-3222"), detail);
            Assert.True(grid.Contains("\"DocumentId\":932220,") && grid.Contains("\"DocNumber\":\"000003222\""), grid);
        }

        // M7: the download of a received document offers the kinds it has (its authorization) and hands the stored XML.
        [Fact]
        public void M7_ReceivedDocumentsAuthorization_IsDownloaded()
        {
            ReceivedDocument();
            site.SignIn(site.UserName, eMonitorSite.Password);
            // The download dialog offers only the kinds this document has. No cancel process was
            // seeded, so ProcCancel must be absent.
            var dialog = site.Get("/EntryDocuments/Download?documentIds=932220&allSearch=false");
            // DownloadType=1 with FormatKey ProcAuthorization returns the XML stored on the
            // authorization process.
            var file = site.Post("/EntryDocuments/GetFile", $"DocumentId=932220&JobId=3222&DocumentKey=NFe{EntryKey}&FormatKey=ProcAuthorization&DownloadType=1");

            Assert.True(dialog.Contains("<option value=\"ProcAuthorization\">Proc Autorização</option>") && !dialog.Contains("ProcCancel"), dialog);
            // EndsWith because the stored XML closes the response, whatever comes before it.
            Assert.True(file.EndsWith($"<nfeProc><NFe><infNFe Id=\"NFe{EntryKey}\"/></NFe></nfeProc>"), file);
            // The download leaves an action row under the signed-in user's name.
            Assert.Equal(site.UserName, eMonitorSite.Scalar("SELECT USERNAME FROM TBLOGDOCUMENTACTION WHERE LOGDOCID = 932220"));
        }

        private const string AuthorizedKey = "35201211222333000181550010000033001000033000";

        /// <summary>An authorized document of the test job, its sending process holding SEFAZ's protocol.</summary>
        private static void AuthorizedDocument()
        {
            // Seeds an authorized document of eMonitorSite.JobId. Its process data holds the
            // protocol in RETXML, which the cancel dialog reads back. Its processes, statuses,
            // actions and events are deleted first, because earlier runs of the cancel and
            // extension tests add events to it.
            eMonitorSite.Execute("DELETE FROM TBEVENT WHERE LOGDOCID = 933300; DELETE FROM TBLOGDOCUMENTACTION WHERE LOGDOCID = 933300; DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = 933300;" +
                "DELETE FROM TBPROCESS WHERE LOGDOCID = 933300; DELETE FROM TBPROCESSDATA WHERE PROCESSDATAID IN (933300, 933301); DELETE FROM TBLOGDOCUMENT WHERE LOGDOCID = 933300;" +
                "INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, HIDDEN, SERIE, CNPJEMIT," +
                " DOCUMENTNUMBERCUT, DOCUMENTSTATUS, LASTINTERACTION, ACCESSKEY, EMISSIONTYPE, MODEL, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV, CNPJEMITSTR)" +
                $" VALUES (933300, {eMonitorSite.JobId}, 3300, NOW(), NOW(), 0, 0, 0, 0, 0, 1, 11222333000181, 3300, 0, NOW(), '{AuthorizedKey}', 1, 55, 11222333, 1, 81, '11222333000181');" +
                "INSERT INTO TBPROCESSDATA (PROCESSDATAID, DOCUMENTLEGACY, RETXML) VALUES (933300, '<NFe/>', '<protNFe><infProt><nProt>135200000003300</nProt><cStat>100</cStat></infProt></protNFe>');" +
                $"INSERT INTO TBPROCESS (PROCESSID, PROCESSSTATUS, STARTDATE, KIND, PROCESSDATAID, LOGDOCID, JOBID) VALUES (933300, 1, NOW(), 2, 933300, 933300, {eMonitorSite.JobId});" +
                "INSERT INTO TBLOGDOCUMENTSTATUS (LOGDOCID, PROCESSID, KIND, DATESTATUS) VALUES (933300, 933300, 0, NOW())");
            // Makes sure the input directory exists, so the GetFiles calls below do not throw on a
            // fresh machine.
            System.IO.Directory.CreateDirectory("/tmp/emonitor-input");
            // Removes files queued for this key by earlier runs, so that Queued can rely on
            // Single.
            foreach (var file in System.IO.Directory.GetFiles("/tmp/emonitor-input", "*" + AuthorizedKey + "*")) System.IO.File.Delete(file);
        }

        /// <summary>
        /// Reads the one event request queued for this key and event code. Single throws if there
        /// is none or more than one.
        /// </summary>
        private static string Queued(string eventCode) =>
            System.IO.File.ReadAllText(System.IO.Directory.GetFiles("/tmp/emonitor-input", "*" + AuthorizedKey + "-" + eventCode + "-ped-evt.xml").Single());

        // M6: the cancel dialog of an authorized document (searched as authorized) opens with its key and SEFAZ's
        // protocol; sent from there, the cancel event is queued on the job's input.
        [Fact]
        public void M6_CancelDialog_OpensWithTheDocumentsProtocol_AndQueuesTheEvent()
        {
            AuthorizedDocument();
            site.SignIn(site.UserName, eMonitorSite.Password);
            // Searches the document as authorized (StatusId=0) before opening the cancel dialog,
            // in the screen's own order.
            site.Post("/ProcessedDocuments/RefreshGrid", $"JobType=1&JobId={eMonitorSite.JobId}&StatusId=0&DocumentNumber=3300&UseDateFilter=true" +
                "&StartDate=01/01/2000&EndDate=31/12/2099&SearchButton=true&page=1&size=10");

            var dialog = site.Post("/ProcessedDocuments/CreateCancel", "documentIds=933300");
            // Takes the documentKey hidden field from the dialog's HTML. An empty string results
            // if the field is missing.
            string documentKey = Regex.Match(dialog, "name=\"documentKey\" value=\"([^\"]*)\"").Groups[1].Value;
            var sent = site.Post("/ProcessedDocuments/GenerateCancel", $"jobId={eMonitorSite.JobId}&documentId=933300&documentKey={documentKey}" +
                "&xJustCanc=Cancelamento+pedido+pelo+cliente&dateEvent=2026-12-15T10:00:00-03:00&nProt=135200000003300&email=");

            // The dialog's key ends with the access key and may carry a prefix. The protocol comes
            // from the seeded RETXML.
            Assert.True(documentKey.EndsWith(AuthorizedKey) && dialog.Contains("name=\"nProt\" value=\"135200000003300\""), dialog);
            Assert.Contains("Evento de cancelamento criado com sucesso.", sent);
            var queued = Queued("110111");
            // The queued event carries the protocol and the justification, with the form's plus
            // signs decoded back to spaces.
            Assert.True(queued.Contains("<nProt>135200000003300</nProt>") && queued.Contains("<xJust>Cancelamento pedido pelo cliente</xJust>"), queued);

            // Sent with no e-mail field at all, the cancel event is queued the same.
            System.IO.File.Delete(System.IO.Directory.GetFiles("/tmp/emonitor-input", "*" + AuthorizedKey + "-110111-ped-evt.xml").Single());
            // The earlier file was deleted just above, so Queued finds only this send's file. The
            // form now has no email field at all.
            sent = site.Post("/ProcessedDocuments/GenerateCancel", $"jobId={eMonitorSite.JobId}&documentId=933300&documentKey={documentKey}" +
                "&xJustCanc=Cancelamento+pedido+pelo+cliente&dateEvent=2026-12-15T10:00:00-03:00&nProt=135200000003300");
            Assert.Contains("Evento de cancelamento criado com sucesso.", sent);
            Assert.Contains("<nProt>135200000003300</nProt>", Queued("110111"));
        }

        // M6: an ICMS extension request takes the sequence after the document's last registered request of that term.
        [Fact]
        public void M6_ExtensionRequest_FollowsTheLastRegisteredRequestsSequence()
        {
            AuthorizedDocument();
            // The enum value is cast to int because TPEVENTO stores the event type as a number.
            int firstTerm = (int)JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeRequestOfExtensionFirstTime;
            // An earlier registered request of the same term with NSEQ 3, so the next request must
            // take 3 + 1 = 4.
            eMonitorSite.Execute("INSERT INTO TBPROCESSDATA (PROCESSDATAID, DOCUMENTLEGACY) VALUES (933301, '<envEvento/>');" +
                "INSERT INTO TBEVENT (EVENTID, TPEVENTO, NSEQ, NPROT, EVENTDATE, LOGDOCID, PROCESSDATAID, COLDED, CSTAT, DHREGEVENTO)" +
                $" VALUES (933301, {firstTerm}, 3, 135200000003301, NOW(), 933300, 933301, 0, 135, NOW())");
            site.SignIn(site.UserName, eMonitorSite.Password);

            // requestType=0 is the term seeded above. The empty dateEvent leaves the date to the
            // action, and itens is "1;2" with the semicolon encoded.
            var sent = site.Post("/ProcessedDocuments/GenerateRequestOfExtension", $"jobId={eMonitorSite.JobId}&documentId=933300&documentKey={AuthorizedKey}" +
                "&requestType=0&nProt=135200000003300&dateEvent=&itens=1%3B2");

            Assert.Contains("Prorrogação de ICMS gerada com sucesso.", sent);
            var queued = Queued("111500");
            // Sequence 4 follows the seeded 3, and the event type is the one matched in the queued
            // file's name.
            Assert.True(queued.Contains("<nSeqEvento>4</nSeqEvento>") && queued.Contains("<tpEvento>111500</tpEvento>"), queued);

            // Sent with the event date the user entered, the request carries that date.
            System.IO.File.Delete(System.IO.Directory.GetFiles("/tmp/emonitor-input", "*" + AuthorizedKey + "-111500-ped-evt.xml").Single());
            // The same request, this time with an entered event date. The previous file was
            // deleted first so Single still holds.
            sent = site.Post("/ProcessedDocuments/GenerateRequestOfExtension", $"jobId={eMonitorSite.JobId}&documentId=933300&documentKey={AuthorizedKey}" +
                "&requestType=0&nProt=135200000003300&dateEvent=2026-01-05T10:00:00-03:00&itens=1%3B2");
            Assert.Contains("Prorrogação de ICMS gerada com sucesso.", sent);
            Assert.Contains("<dhEvento>2026-01-05T", Queued("111500"));
        }

        // M12: the number failures screen shows its actions; a missing number (no key, as the Connector's analysis stores
        // it) checked on the grid and nullified from its button's dialog is queued on the job's input as a -ped-inu.xml
        // with the state of the job's output connection (RS, 43).
        [Fact]
        public void M12_MissingNumber_IsNullifiedFromTheScreensButton_WithTheJobsState()
        {
            // Two missing numbers, 3240 and 3241, in series 8 with status 6 and no key. Only 3240
            // is selected below, so the queued range must not reach 3241.
            eMonitorSite.Execute("DELETE FROM TBDOCNUMBERFAILURE WHERE CNPJSTR = '11222333000181' AND SERIE = 8;" +
                "INSERT INTO TBDOCNUMBERFAILURE (CNPJ, SERIE, VERIFYDATE, DOCUMENTNUMBER, MODEL, STATUS, CNPJBASE, CNPJORDEM, CNPJDV, CNPJSTR)" +
                " VALUES (11222333000181, 8, NOW(), 3240, 55, 6, 11222333, 1, 81, '11222333000181'), (11222333000181, 8, NOW(), 3241, 55, 6, 11222333, 1, 81, '11222333000181')");
            System.IO.Directory.CreateDirectory("/tmp/emonitor-input");
            foreach (var file in System.IO.Directory.GetFiles("/tmp/emonitor-input", "*-ped-inu.xml")) System.IO.File.Delete(file);

            site.SignIn(site.UserName, eMonitorSite.Password);
            var index = site.Get("/NumberFailure/Index");
            var grid = site.Post("/NumberFailure/RefreshGrid", $"CNPJ=11222333000181&Serie=8&DocumentStatus=6&StartDate={Today(-1)}&EndDate={Today(1)}&SearchButton=true&page=1&size=10");
            // Takes the Id of the grid row whose DocumentNumber is 3240. The pattern assumes Id
            // comes first in the row's object and that the row has no nested braces.
            string id = Regex.Match(grid, "\\{\"Id\":(\\d+),[^}]*\"DocumentNumber\":3240,").Groups[1].Value;
            // Follows the CreateNullify address from the button's onclick on the index page, then
            // appends the checked ID as the grid would.
            var dialog = site.Get(Regex.Match(index, "onclick=\"checkedAction\\('([^']*/CreateNullify)'\\)\"").Groups[1].Value + $"?documentIds={id}&allSearch=false");
            // Posts to whatever action the dialog's form names, with the checked ID, the job and a
            // justification.
            var sent = site.Post(Regex.Match(dialog, "<form action=\"([^\"]*)\"").Groups[1].Value, $"ids={id}&isAllSearch=false&jobId={eMonitorSite.JobId}&justify=Numero+nao+utilizado+na+serie");

            Assert.True(index.Contains("checkedAction('/NumberFailure/Export')") && index.Contains("checkedAction('/NumberFailure/CreateNullify')"), index);
            Assert.True(dialog.Contains($"<option value=\"{eMonitorSite.JobId}\">emonitor (NFe)</option>"), dialog);
            Assert.True(sent.Contains("Inutilização gerada com sucesso."), sent);
            var queued = System.IO.File.ReadAllText(System.IO.Directory.GetFiles("/tmp/emonitor-input", "*-ped-inu.xml").Single());
            // Both the start and the end of the range are 3240, which shows that only the checked
            // number was nullified.
            Assert.True(queued.Contains("<cUF>43</cUF>") && queued.Contains("<CNPJ>11222333000181</CNPJ>") && queued.Contains("<serie>8</serie><nNFIni>3240</nNFIni><nNFFin>3240</nNFFin>"), queued);
        }

        // M1: the user grid on MariaDB pages: its second page of one user is another user than its first (the grid's
        // address in lower case, so that the site helper sends the grid's ajax header, which it keeps from /Account/).
        [Fact]
        public void M1_UserGrid_SecondPage_IsAnotherUser()
        {
            site.SignIn(site.UserName, eMonitorSite.Password);
            // size=1 puts exactly one user on each page, so pages 1 and 2 must name two different
            // users. This requires at least two users to exist.
            var first = site.Post("/account/UserManagerRefreshGrid", "page=1&size=1&userName=");
            var second = site.Post("/account/UserManagerRefreshGrid", "page=2&size=1&userName=");

            // Collects the "Name" values of each page's JSON into one list per page.
            var names = new[] { first, second }.Select(page => Regex.Matches(page, "\"Name\":\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList()).ToList();
            Assert.True(names[0].Count == 1 && names[1].Count == 1 && names[0][0] != names[1][0], first + "\n" + second);
        }
    }
}
