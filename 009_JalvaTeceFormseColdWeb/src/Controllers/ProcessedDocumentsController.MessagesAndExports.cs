/*
 * Supplies the processed-documents controller with helpers for sending documents by e-mail,
 * zipping generated files and exporting search results as semicolon-separated text. Store access
 * follows one pattern: the method gets the cold service from ConnectorServiceFactory and gives it
 * connection data that StoreContext looks up for this controller and metadata name, before any
 * query. The CSV path starts in WriteFileContent, which writes the header through
 * WriteFileColumns, then pages through search results and calls GetLastTpEventInCold for each row.
 * Results reach the view through shared state: _alerts on success, ViewData entries for validation
 * errors and the nullify flag, and _gridColumns for the available columns.
 */
using ICSharpCode.SharpZipLib.Zip;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.eColdWeb.Classes;
using JalvaTec.eForms.eColdWeb.Models;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using System.Xml.XPath;

namespace JalvaTec.eForms.eColdWeb.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        private readonly string _IDRelatedFieldName = "IDE_ID_RELATED";
        /// <summary>
        /// These are XSLT virtual-path prefixes under Content/Xslts, with one p_ and one c_ variant
        /// per document kind; each is only the start of a path, so the rest of the file name must
        /// be appended before it can be resolved.
        /// </summary>
        private readonly string _nfeTransformSourcePrefixP = "~/Content/Xslts/p_nfe_";
        private readonly string _cteTransformSourcePrefixP = "~/Content/Xslts/p_cte_";
        private readonly string _cteSimpTransformSourcePrefixP = "~/Content/Xslts/p_cteSimp_";
        private readonly string _cteOSTransformSourcePrefixP = "~/Content/Xslts/p_cteOS_";
        private readonly string _mdfeTransformSourcePrefixP = "~/Content/Xslts/p_mdfe_";
        private readonly string _nfeTransformSourcePrefixC = "~/Content/Xslts/c_nfe_";
        private readonly string _cteTransformSourcePrefixC = "~/Content/Xslts/c_cte_";
        private readonly string _cteSimpTransformSourcePrefixC = "~/Content/Xslts/c_cteSimp_";
        private readonly string _cteOSTransformSourcePrefixC = "~/Content/Xslts/c_cteOS_";
        private readonly string _mdfeTransformSourcePrefixC = "~/Content/Xslts/c_mdfe_";
        /// <summary>
        /// This item-level nfe prefix has no p_ counterpart.
        /// </summary>
        private readonly string _itemNfeTransformSourcePrefixC = "~/Content/Xslts/item_nfe_";

        /// <summary>
        /// These are user-facing texts for the request dialogs; the two that contain {0} are format
        /// strings that expect a document count or the selected document.
        /// </summary>
        private readonly string _downloadRequestMessage = "- Clique em \"Concluir\" e verifique o andamento da sua solicitação no menu \"Solicitações\"";
        private readonly string _moreThanOneDocumentMessage = "- {0} documentos selecionados";
        private readonly string _simpleDownloadRequestMessage = "- Clique em \"Concluir\" para salvar seu documento";
        private readonly string _oneDocumentMessage = "- Documento Selecionado: {0}";
        private readonly string _emailRequestMessage = "- Clique em \"Concluir\" para enviar o e-mail";
        private readonly string _informationMessage = "As solicitações finalizadas há mais de 48h serão excluídas.";

        #region pdfxml

        /// <summary>
        /// Packs every listed file into one archive at maximum compression and returns its path,
        /// which reuses the first file's folder and name with a .zip extension, so C:\tmp\123.pdf
        /// gives C:\tmp\123.zip. fileList must hold at least one path, because fileList[0] is read
        /// first. Each source file is deleted right after it is added, so none of the listed files
        /// exist on return, and File.Create overwrites any zip of the same name.
        /// </summary>
        private string GenerateZipFile(List<string> fileList)
        {
            string returnOfWork = Path.Combine(Path.GetDirectoryName(fileList[0]),
                                               Path.GetFileNameWithoutExtension(fileList[0]) + ".zip");
            using (var zip = new ZipOutputStream(System.IO.File.Create(returnOfWork)))
            {
                zip.SetLevel(9);
                foreach (string fileName in fileList)
                {
                    // .pdf and .jpg files are copied byte for byte, and every other extension is
                    // treated as text.
                    if (Path.GetExtension(fileName).IsIn(".pdf", ".jpg"))
                    {
                        var zipEntry = new ZipEntry(Path.GetFileName(fileName));
                        zipEntry.DateTime = DateTime.Now;
                        zip.PutNextEntry(zipEntry);
                        var buffer = System.IO.File.ReadAllBytes(fileName);
                        zip.Write(buffer, 0, buffer.Length);
                    }
                    else
                    {
                        // Text is read with encoding detection, re-encoded as UTF-8 and prefixed
                        // with the UTF-8 byte order mark. The memory buffer is sized exactly to
                        // BOM plus content, so GetBuffer returns only those bytes.
                        byte[] byteArray = Encoding.UTF8.GetBytes(System.IO.File.ReadAllText(fileName));
                        int count = Encoding.UTF8.GetPreamble().Length + byteArray.Length;
                        var memoryStream = new MemoryStream(new byte[count], 0, count, true, true);
                        memoryStream.Write(Encoding.UTF8.GetPreamble(), 0, Encoding.UTF8.GetPreamble().Length);
                        memoryStream.Write(byteArray, 0, byteArray.Length);
                        byte[] buffer = memoryStream.GetBuffer();

                        var zipEntry = new ZipEntry(Path.GetFileName(fileName));
                        zipEntry.DateTime = DateTime.Now;
                        zip.PutNextEntry(zipEntry);
                        zip.Write(buffer, 0, buffer.Length);
                    }
                    Utils.DeleteFile(fileName);
                }
            }
            return returnOfWork;
        }

        private bool IsPDFDownloadRequest(DownloadModel download)
        {
            // Only the chkDanfeDacte and chkAssociatedDocs options count here.
            return download.chkDanfeDacte || download.chkAssociatedDocs;
        }
        #endregion
        #region searchResults
        /// <summary>
        /// Decides whether events are shown. Metadata without events gives false, and metadata with
        /// events during an all-documents search gives true without a store query. Otherwise the
        /// store is asked about the selected ids, and an empty selection gives false.
        /// </summary>
        private bool ShowEvents(ColdMetadataVO metadata, bool isAllSearch, string[] selectIds)
        {
            if (metadata.HasEvent && isAllSearch) return true;
            else if (!metadata.HasEvent) return false;

            var coldConnection = StoreContext.GetColdConnection(this, metadata.name);
            var coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            coldService.ConnectionData = (ColdConnectionVO)coldConnection.Clone();

            if (selectIds.Length == 0)
                return false;

            // The text before each id's first underscore is its OID, so "4521_x" becomes 4521; a
            // prefix that is not numeric makes Convert.ToInt64 throw.
            var oids = selectIds.Select(x => Convert.ToInt64(x.Split('_')[0])).ToArray();
            var resultado = coldService.HaveEventsByOid(coldService.ConnectionData.Tablename, oids);

            return resultado;
        }

        #endregion
        #region email
        /// <summary>
        /// Validates the e-mail form in a fixed order and stops at the first failure. The failure
        /// message goes into ViewData["lblCountValidator"] rather than escaping, so the caller sees
        /// only that entry or _alerts. At least one format checkbox, a receiver, a subject and a
        /// body are required. With exactly one document the attachments are generated and sent at
        /// once, and with any other count a named request is stored through InsertRequestEmail
        /// instead.
        /// </summary>
        private void SendEmail(EmailModel email)
        {
            try
            {
                if (!email.chkDanfeDacte && !email.chkAssociatedDocs && !email.chkProc && !email.chkProcCanc && !email.chkProcEvent) throw new BusinessException("Nenhum formato de documento foi selecionado.");

                if (string.IsNullOrEmpty(email.txtReceiver)) throw new BusinessException("O campo de e-mail do destinatário deve ser preenchido.");
                string[] receivers = email.txtReceiver.Split(';');

                if (receivers.Count() == 0) throw new BusinessException("O campo de e-mail do destinatário deve ser preenchido.");

                Array.ForEach(receivers, e =>
                {
                    // The final label must be 2 to 4 letters, so an address ending in .info passes
                    // and one ending in .museum does not.
                    Regex regex = new Regex(@"^[a-z0-9_\+-]+(\.[a-z0-9_\+-]+)*@[a-z0-9-]+(\.[a-z0-9]+)*\.([a-z]{2,4})$");
                    Match match = regex.Match(e.ToLower());
                    if (!match.Success) throw new BusinessException("Um ou mais endereços de e-mail do destinatário não são válidos.");
                });

                if (string.IsNullOrEmpty(email.txtSubject)) throw new BusinessException("O campo assunto deve ser preenchido.");
                if (string.IsNullOrEmpty(email.txtBody)) throw new BusinessException("O campo mensagem deve ser preenchido.");
                if (email.hfCountDocs == 1)
                {
                    // Only email.id[0] is used, matching the one-document case; the generator
                    // receives every format flag plus AllEvents and the simplified-header option.
                    var pdfxmlGenerator = new PDFXMLGenerator(this, email.chkDanfeDacte, email.chkAssociatedDocs, email.chkProc,
                         email.chkProcCanc, email.chkProcEvent, email.AllEvents, email.id[0], email.chkSimplifiedHeader);

                    email.attachmentFileNames = pdfxmlGenerator.GetDocumentFile().ToArray();
                    var server = new ServerMail();
                    var emailService = (IEmailService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Email);
                    // The sending account is the one chosen in ddlEmailAccount, loaded through the
                    // email service.
                    server.EmailAccount = emailService.FindEmailAccountById(email.ddlEmailAccount);
                    server.SendColdEmail(email.txtReceiver, email.txtSubject, email.txtBody, email.attachmentFileNames);
                    _alerts = "E-mail enviado com sucesso!";
                }
                else
                {
                    // A stored request needs a name of 1 to 100 characters.
                    if (string.IsNullOrEmpty(email.txtRequestName) || email.txtRequestName.Length > 100) throw new BusinessException("Informe a identificação para esta solicitação.");
                    InsertRequestEmail(email);
                    _alerts = "Solicitação criada com sucesso!";
                }
            }
            catch (BusinessException exc)
            {
                ViewData["lblCountValidator"] = exc.Message;
            }
            catch (Exception exg)
            {
                ViewData["lblCountValidator"] = exg.Message;
            }
        }
        #endregion
        #region exportXML
        /// <summary>
        /// Strips every non-digit character, so "12.345.678/0001-90" becomes "12345678000190".
        /// </summary>
        private string SomeNumeric(string str)
        {
            Regex s = new Regex("[^\\d]");
            return s.Replace(str, "");
        }
        #endregion
        #region exportCSV

        /// <summary>
        /// Writes the header row. For each grid column that is visible and listed in
        /// visibleColumns, it writes the description followed by ';', in _gridColumns order. It
        /// then writes "Último Evento" if listed, then a line break. The data rows in
        /// WriteFileContent walk the same filter, so the two must stay in the same order.
        /// </summary>
        private void WriteFileColumns(StringBuilder str, List<string> visibleColumns)
        {
            foreach (ColdFieldVO column in _gridColumns.Where(column => column.visible && visibleColumns.Contains(column.description)))
            {
                str.AppendFormat("{0};", column.description);
            }
            if (visibleColumns.Contains("Último Evento"))
                str.Append("Último Evento");

            str.Append(Environment.NewLine);
        }

        /// <summary>
        /// Appends the CSV header and rows for documentsIds to str. It returns the first document's
        /// key with its prefix removed, or an empty string if page 1 has no rows. Rows come in
        /// pages of 1000, and times is the ceiling of count/1000, so 2500 ids give 3 pages and 0
        /// ids give none, leaving just the header.
        /// </summary>
        private string WriteFileContent(StringBuilder str, List<long> documentsIds)
        {
            string documentKey = string.Empty;

            int times = (int)(Math.Ceiling(documentsIds.Count / 1000.0));
            ColdMetadataVO metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            var connectionData = StoreContext.GetColdConnection(this, metadata.name);

            IColdService coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            coldService.ConnectionData = connectionData;

            List<string> visibleColumns = connectionData.coldConfigXml.csvReportConfig.VisibleColumns;
            // When the connection's CSV config lists no columns, every visible grid column is used
            // plus the last-event column.
            if (visibleColumns.Count() == 0)
            {
                visibleColumns = _gridColumns.Where(column => column.visible).Select(x => x.description).ToList();
                visibleColumns.Add("Último Evento");
            }

            WriteFileColumns(str, visibleColumns);
            for (int i = 1; i <= times; i++)
            {
                // The id list is passed only when there are at most two pages (2000 ids or fewer);
                // for larger selections an empty list is passed instead.
                DataTable data = GetSearchResults(i, 1000, times < 3 ? documentsIds : new List<long>(), string.Empty, string.Empty);
                ColdHelper.ChangeColumnDataType(data, false, metadata, true);
                if (data.Rows.Count > 0)
                {
                    // Only the first row of page 1 supplies the returned document key.
                    if (i == 1)
                        documentKey = GetDocumentKey(Convert.ToInt32(data.Rows[0]["OID"])).RemoveDocumentKeyPrefix();

                    foreach (DataRow row in data.Rows)
                    {
                        foreach (ColdFieldVO column in _gridColumns.Where(column => column.visible && visibleColumns.Contains(column.description)))
                        {
                            // These three columns pass through InsertHTMLCharacter and
                            // RemoveInvalidCharacters before writing, while the others use their
                            // default string form.
                            if (column.databaseName == "EMIT_XNOME" || column.databaseName == "DEST_XNOME" || column.databaseName == "IDE_NATOP")
                            {
                                var cell = row[column.databaseName].ToString();
                                cell = ColdHelper.InsertHTMLCharacter(cell);
                                cell = ColdHelper.RemoveInvalidCharacters(cell);
                                str.AppendFormat("{0};", cell);
                            }
                            else
                                str.AppendFormat("{0};", row[column.databaseName]);
                        }

                        if (visibleColumns.Contains("Último Evento"))
                            str.AppendFormat("{0};", GetLastTpEventInCold(Convert.ToInt32(row["OID"]), coldService));

                        str.Append(Environment.NewLine);
                    }
                }
                // Each page's table is disposed before the next page is fetched.
                data.Dispose();
            }

            return documentKey;
        }

        /// <summary>
        /// Returns the code of the most recent event by DhRegEvento whose TpEvento is not 0. It
        /// returns an empty string when the document has no events or only type-0 events. The
        /// existence check comes first, so documents without events skip the full event query.
        /// </summary>
        private string GetLastTpEventInCold(long oid, IColdService coldService)
        {
            var coldConnection = coldService.ConnectionData;
            var existEvent = coldService.HaveEventsByOid(oid, coldConnection.Tablename);
            if (existEvent)
            {
                var eventVO = coldService.FindEventsByOid(oid, coldConnection.Tablename).OrderByDescending(x => x.DhRegEvento).FirstOrDefault(v => v.TpEvento != 0);
                return eventVO == null ? string.Empty : ((EventEnum)eventVO.TpEvento).GetTpEventoCode();
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets ViewData["showNullify"] to true only when the user's config does not hide the
        /// option and existColdInut is true. Every other case sets it to false, so the view always
        /// finds the entry.
        /// </summary>
        private void ShowNullify(ColdUserEntityDTO user, bool existColdInut)
        {
            if (user.Config.Fields.HiddenNullifyCold == false && existColdInut)
                ViewData["showNullify"] = true;
            else ViewData["showNullify"] = false;
        }
        #endregion
    }
}
