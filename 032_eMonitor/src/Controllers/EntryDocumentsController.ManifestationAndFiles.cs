/*
 * Handles the entry-documents screen's bulk actions: queueing a DFe distribution query for one
 * access key, recording NF-e recipient manifestation events for the documents the user selected,
 * downloading a document's content, and printing cold documents as PDFs. The manifestation actions
 * read the selected documents from Session["Params"] and remove that entry before working, so each
 * stored selection feeds one action. They count successes, errors and already-processed items per
 * document and report those counts through SetResultOperation. Cold printing passes data through
 * the session in three steps: Visualize stores the print items under SessionKeys.HelperData,
 * GetFileCold builds one item by index, and GetPDF returns the buffer kept under
 * SessionKeys.TempBuffer and then clears it.
 */
using eMonitor.App_GlobalResources;
using eMonitor.Helpers;
using eMonitor.Models;
using TORRELIO.eForms.CstatHelper;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.Certificates;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.Log;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Telerik.Web.Mvc;
using eFormsMessages = JalvaTec.eFormsMessages;

namespace eMonitor.Controllers
{
    public partial class EntryDocumentsController : AbstractController
    {
        /// <summary>
        /// Builds a distDFeInt request for one document by access key and queues it on the input
        /// connection of the given job. The caller always gets a plain Portuguese status string,
        /// not JSON. Any exception, such as a non-numeric JobId, an unknown job or a short key, is
        /// caught and returned inside that string instead of being thrown.
        /// </summary>
        [HttpPost]
        public string DoConsultDFe(string DocumentKey, string JobId, string tpAmb, string Cnpj)
        {
            try
            {

                IInputConnectionService entryService = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
                JsonResult result = new JsonResult();
                result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
                log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.eMonitor);
                // Drops any selection left for the manifestation actions, so a later action cannot
                // pick it up after this request.
                Session.Remove("Params");



                // First() throws when no job matches the id, and Convert.ToInt32 throws on a
                // non-numeric JobId; the catch below turns either into the error text.
                TorrelioEntryJobVO job = Helper.GetTorrelioEntryJob(Convert.ToInt32(JobId)).First();

                var chNFe = DocumentKey;
                // The cUFAutor value is the first two characters of the access key; a key shorter
                // than two characters makes Substring throw.
                string cUF = chNFe.Substring(0, 2);
                Oblato.Parser.XmlManipulation xmlMaipulator = new Oblato.Parser.XmlManipulation();

                // Each posted value goes through SecurityElement.Escape, so characters such as <,
                // & or quotes become entities and cannot change the request's element structure.
                StringBuilder strBld = new StringBuilder("<distDFeInt xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"1.01\">");
                strBld.Append(string.Format("<tpAmb>{0}</tpAmb>", System.Security.SecurityElement.Escape(tpAmb)));
                strBld.Append(string.Format("<cUFAutor>{0}</cUFAutor>", System.Security.SecurityElement.Escape(cUF)));
                strBld.Append(string.Format("<CNPJ>{0}</CNPJ>", System.Security.SecurityElement.Escape(Cnpj)));
                strBld.Append("<consChNFe>");
                strBld.Append(string.Format("<chNFe>{0}</chNFe>", System.Security.SecurityElement.Escape(chNFe)));
                strBld.Append("</consChNFe>");
                strBld.Append("</distDFeInt>");

                string xmlDfeReq = strBld.ToString();

                const DFeDocumentKindEnum docKind = DFeDocumentKindEnum.NFe;
                // The key for the per-CNPJ consultation limit joins the CNPJ with the document
                // kind, then strips leading zeros from the whole string. For example, Cnpj "0012"
                // gives "12_NFe", and an empty Cnpj gives "_NFe".
                var cacheKey = $"{Cnpj}_{docKind}".TrimStart('0');

                // The limit is checked after the XML is built but before anything is queued, so a
                // request over the limit creates no consultation.
                var reachedConsuLimit = DFeConsultCacheManager.HasReachedConsultLimit(cacheKey);
                if(reachedConsuLimit)
                {
                    return "Limite de consultas avulsas para o CNPJ atingido. Por favor, solicite a consulta após 1 hora.";
                }

                // The raw key is passed along with the request XML, so the service can relate the
                // queued request to this document.
                entryService.CreatePedDfeOnInputConnection(job, xmlDfeReq, chNFe);

                return "Consulta de DFe gerada com sucesso.";
            }
            catch (Exception e)
            {
                return $"Erro ao gerar consulta de DFe: {e}";
            }
        }

        #region Manifestation

        /// <summary>
        /// For each selected document, this may first confirm the entry document, then registers
        /// the 'Operation Confirmation' event at the first free sequence number. Keys containing
        /// "CT" are confirmed only and get no event.
        /// </summary>
        [HttpPost]
        public JsonResult OperationConfirmed(bool ignoreSefaz, string cnpjDest, short nseqRequest, string dateEvent = "")
        {
            JsonResult result = new JsonResult();
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.eMonitor);
            // The selection comes from an earlier request. If it is missing, the cast yields null,
            // the foreach below throws inside the try, and the user gets the default manifestation
            // error.
            List<LogDocumentForActionVO> listDocs = (List<LogDocumentForActionVO>)Session["Params"];
            Session.Remove("Params");

            try
            {
                // totSuccess counts events or confirmations done, totError counts failures, and
                // totProcess counts documents whose allowed sequence numbers are all used up.
                int totSuccess = 0, totError = 0, totProcess = 0;

                foreach (LogDocumentForActionVO vo in listDocs)
                {
                    NfeConnectionVO conn;
                    // ok stays true when no confirmation is needed, so such documents still go on
                    // to the manifestation step.
                    bool ok = true;

                    // The connection returned here is replaced by the one from
                    // GenerateManifestation before an event is created.
                    if (NeedGenerateEntryAuthConfirmProcessor(vo.DocumentId, out conn))
                    {
                        log.DebugFormat("Confirmando documento (LogDocId: {0}) {1}ignorando a SEFAZ. Usuário: {2}.", vo.DocumentId, ignoreSefaz ? string.Empty : "Não ", HttpContext.User.Identity.Name);

                        try
                        {
                            // A false return or an exception both clear ok. That blocks the
                            // manifestation and, for CT keys, counts the document as an error.
                            if (eMonitorActionManager.Confirm(vo.DocumentId, ignoreSefaz))
                            {
                                log.DebugFormat("Documento (LogDocId: {0}) confirmado {1}ignorando a SEFAZ com sucesso.", vo.DocumentId, ignoreSefaz ? string.Empty : "Não ");
                                Helper.LogAction(vo.DocumentId, ActionEnum.Confirm);
                            }
                            else
                            {
                                ok = false;
                                log.DebugFormat("Não foi possivel confirmar o documento (LogDocId: {0}) {1}ignorando a SEFAZ.", vo.DocumentId, ignoreSefaz ? string.Empty : "Não ");
                            }
                        }
                        catch (Exception ex)
                        {
                            ok = false;
                            log.ErrorFormat("Erro ao confirmar o documento (LogDocId: {0}) {1}ignorando a SEFAZ. Detalhes: {2}.", vo.DocumentId, ignoreSefaz ? string.Empty : "Não ", ex);
                        }
                    }

                    // IndexOf matches "CT" anywhere in the key. These documents are counted only
                    // by the confirmation result and skip the manifestation entirely.
                    if (vo.DocKey.IndexOf("CT") > -1)
                    {
                        if (!ok)
                        {
                            totError++;
                        }
                        else
                        {
                            totSuccess++;
                        }
                    }
                    else if (ok && GenerateManifestation(vo.DocumentId, EventEnum.NFeOperationConfirm, out conn))
                    {
                        // The search starts at nseqRequest when it is positive, otherwise at 1,
                        // and never passes 2. For example, with nseqRequest 0 and an event already
                        // at 1, sequence 2 is tried. If 2 exists too, the document counts as
                        // processed. With nseqRequest 3 or more, the loop does not run and the
                        // document is counted nowhere.
                        short seqReq = 1;

                        if (nseqRequest > 0)
                        {
                            seqReq = nseqRequest;
                        }

                        while (seqReq <= 2)
                        {
                            if (!HasEvent(vo.DocumentId, EventEnum.NFeOperationConfirm, seqReq))
                            {
                                log.DebugFormat("Gerando manifestação de 'Confirmação da Operação' para o LogDocId: {0}. Usuário: {1}.", vo.DocumentId, HttpContext.User.Identity.Name);

                                try
                                {
                                    var job = Helper.GetTorrelioEntryJob(vo.JobId).First();
                                    // A cnpjDest sent with the request wins over the document's
                                    // own CNPJDest. The date and sequence are passed through
                                    // unchanged.
                                    EventsHelper.CreateOperationConfirmEventProcess(vo.DocumentId, job, cnpjDest ?? vo.CNPJDest, vo.DocKey, conn, true, dateEvent, seqReq);
                                    totSuccess++;
                                    log.DebugFormat("Evento de manifestação de 'Confirmação da Operação' gerado com sucesso para o LogDocId: {0}.", vo.DocumentId);
                                    Helper.LogAction(vo.DocumentId, ActionEnum.OperationConfirm);
                                    // Ends the search after one creation attempt, so a failure is
                                    // not retried at the next sequence number.
                                    break;
                                }
                                catch (Exception ex)
                                {
                                    totError++;
                                    log.ErrorFormat("Erro ao gerar a manifestação de 'Confirmação da Operação' para o LogDocId: {0}. Detalhes: {1}.", vo.DocumentId, ex.Message);
                                    break;
                                }
                            }
                            else
                            {
                                // Only when sequence 2 is already taken is the document counted as
                                // processed, and a "sequence not allowed" error message is written
                                // against its process.
                                if (seqReq == 2)
                                {
                                    totProcess++;
                                    var processVO = Helper.GetDocumentProcess(vo.DocumentId);
                                    MessagesManager.InsertLogMessage(processVO.ProcessID, vo.DocumentId, eFormsMessages.Messages.SequencialDoEventoNaoPermitido,
                                        eFormsMessages.StatusMessages.Erro,
                                        eFormsMessages.MessageType.Evento,
                                        null);
                                }

                                seqReq++;
                            }

                        }
                    }
                    else
                    {
                        // Reached when confirmation failed or GenerateManifestation returned
                        // false. Both cases count as errors with the same log text.
                        totError++;
                        log.ErrorFormat("Erro ao gerar a manifestação de 'Confirmação da Operação' para o LogDocId: {0}. Documento já foi confirmadado ou está rejeitado.", vo.DocumentId);
                    }
                }

                // Passes totError > 0 as the error flag, along with one message holding all three
                // counts and one holding only the success and processed counts.
                return SetResultOperation(ref result, totError > 0, "Information",
                                                   string.Format(Language.EntryDocumentsManifestationActionMsg_002, totSuccess, totError, totProcess),
                                                   string.Format(Language.EntryDocumentsManifestationActionMsg_001, totSuccess, totProcess));
            }
            catch (Exception ex)
            {
                return ErrorException(log, ex, Language.EntryDocumentsManifestationDefaultError);
            }
        }

        /// <summary>
        /// Registers the 'Unknown Operation' event for each selected document. There is no
        /// confirmation step and no GenerateManifestation check; only a process record for the
        /// document is required, and the connection comes from that process.
        /// </summary>
        [HttpPost]
        public JsonResult UnknownOperation(string cnpjDest, short nseqRequest, string dateEvent = "")
        {
            JsonResult result = new JsonResult();
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.eMonitor);
            List<LogDocumentForActionVO> listDocs = (List<LogDocumentForActionVO>)Session["Params"];
            Session.Remove("Params");

            try
            {
                int totSuccess = 0, totError = 0, totProcess = 0;

                foreach (LogDocumentForActionVO vo in listDocs)
                {
                    var processVO = Helper.GetDocumentProcess(vo.DocumentId);

                    if (processVO != null)
                    {
                        NfeConnectionVO conn = Helper.GetDocumentConnection(processVO);
                        

                        // The sequence rules match OperationConfirmed: start at nseqRequest or 1,
                        // move up while an event already exists, and stop at 2.
                        short seqReq = 1;

                        if (nseqRequest > 0)
                        {
                            seqReq = nseqRequest;
                        }

                        while (seqReq <= 2)
                        {

                            if (!HasEvent(vo.DocumentId, EventEnum.NFeOperationUnknown, seqReq))
                            {
                                log.DebugFormat("Gerando manifestação de 'Desconhecimento da Operação' para o LogDocId: {0}. Usuário: {1}.", vo.DocumentId, HttpContext.User.Identity.Name);

                                try
                                {
                                    var job = Helper.GetTorrelioEntryJob(vo.JobId).First();
                                    // The destination CNPJ falls back from the request value, to
                                    // the document's CNPJDest, to 14 characters starting at offset
                                    // 6 of the key once its prefix is removed. A key too short for
                                    // that makes Substring throw, which is caught below and
                                    // counted as an error.
                                    EventsHelper.CreateOperationUnknownEventProcess(vo.DocumentId, job, cnpjDest ?? vo.CNPJDest ?? vo.DocKey.RemoveDocumentKeyPrefix().Substring(6, 14), vo.DocKey, conn, true, dateEvent, seqReq);
                                    totSuccess++;
                                    log.DebugFormat("Evento de manifestação de 'Desconhecimento da Operação' gerado com sucesso para o LogDocId: {0}.", vo.DocumentId);
                                    Helper.LogAction(vo.DocumentId, ActionEnum.OperationUnknow);
                                    break;
                                }
                                catch (Exception ex)
                                {
                                    totError++;
                                    log.ErrorFormat("Erro ao gerar a manifestação de 'Desconhecimento da Operação' para o LogDocId: {0}. Detalhes: {1}.", vo.DocumentId, ex.Message);
                                    break;
                                }

                            }
                            else
                            {
                                // With both sequence numbers used, the document counts as
                                // processed and an error message is logged against its process;
                                // processVO is known to be non-null here.
                                if (seqReq == 2)
                                {
                                    totProcess++;
                                    MessagesManager.InsertLogMessage(processVO.ProcessID, vo.DocumentId, eFormsMessages.Messages.SequencialDoEventoNaoPermitido,
                                      eFormsMessages.StatusMessages.Erro,
                                      eFormsMessages.MessageType.Evento,
                                      null);
                                }
                                seqReq++;
                            }
                        }
                    }
                    else
                    {
                        // Documents without a process record count as errors. They are logged at
                        // debug level, not as errors.
                        totError++;
                        log.DebugFormat("Erro ao gerar a manifestação de 'Desconhecimento da Operação' para o LogDocId: {0}. Detalhes: Evento não possui status de processado.", vo.DocumentId);
                    }
                }

                return SetResultOperation(ref result, totError > 0, "Information",
                                                   string.Format(Language.EntryDocumentsManifestationActionMsg_002, totSuccess, totError, totProcess),
                                                   string.Format(Language.EntryDocumentsManifestationActionMsg_001, totSuccess, totProcess));
            }
            catch (Exception ex)
            {
                return ErrorException(log, ex, Language.EntryDocumentsManifestationDefaultError);
            }
        }

        /// <summary>
        /// Works like UnknownOperation for the 'Operation Not Confirmed' event and adds the user's
        /// justification to each event. Documents without a process record also count as errors.
        /// </summary>
        [HttpPost]
        public JsonResult OperationNotConfirmed(string justification, string cnpjDest, short nseqRequest, string dateEvent = "")
        {
            JsonResult result = new JsonResult();
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.eMonitor);
            List<LogDocumentForActionVO> listDocs = (List<LogDocumentForActionVO>)Session["Params"];
            Session.Remove("Params");

            try
            {
                int totSuccess = 0, totError = 0, totProcess = 0;

                foreach (LogDocumentForActionVO vo in listDocs)
                {
                    var processVO = Helper.GetDocumentProcess(vo.DocumentId);

                    if (processVO != null)
                    {
                        NfeConnectionVO conn = Helper.GetDocumentConnection(processVO);

                        // The sequence starts at nseqRequest when it is positive, otherwise at 1.
                        // A sequence above 2 is never attempted.
                        short seqReq = 1;

                        if (nseqRequest > 0)
                        {
                            seqReq = nseqRequest;
                        }

                        while (seqReq <= 2)
                        {

                            if (!HasEvent(vo.DocumentId, EventEnum.NFeOperationNotConfirmed, seqReq))
                            {
                                log.DebugFormat("Gerando manifestação de 'Operação não Confirmada' para o LogDocId: {0}. Usuário: {1}.", vo.DocumentId, HttpContext.User.Identity.Name);

                                try
                                {
                                    var job = Helper.GetTorrelioEntryJob(vo.JobId).First();
                                    // The same three-step CNPJ fallback as the unknown-operation
                                    // event, with the justification passed after the connection.
                                    EventsHelper.CreateOperationNotConfirmedEventProcess(vo.DocumentId, job, cnpjDest ?? vo.CNPJDest ?? vo.DocKey.RemoveDocumentKeyPrefix().Substring(6, 14), vo.DocKey, conn, justification, true, dateEvent, seqReq);
                                    totSuccess++;
                                    log.DebugFormat("Evento de manifestação de 'Operação não Confirmada' gerado com sucesso para o LogDocId: {0}.", vo.DocumentId);
                                    Helper.LogAction(vo.DocumentId, ActionEnum.OperationNotConfirmed);
                                    break;
                                }
                                catch (Exception ex)
                                {
                                    totError++;
                                    log.ErrorFormat("Erro ao gerar a manifestação de 'Operação não Confirmada' para o LogDocId: {0}. Detalhes: {1}.", vo.DocumentId, ex.Message);
                                    break;
                                }
                            }
                            else
                            {
                                if (seqReq == 2)
                                {
                                    // Both sequence numbers are taken, so no event is created and
                                    // the process gets a "sequence not allowed" message.
                                    totProcess++;
                                    MessagesManager.InsertLogMessage(processVO.ProcessID, vo.DocumentId, eFormsMessages.Messages.SequencialDoEventoNaoPermitido,
                                      eFormsMessages.StatusMessages.Erro,
                                      eFormsMessages.MessageType.Evento,
                                      null);
                                }
                                seqReq++;
                            }
                        }
                    }
                    else
                    {
                        totError++;
                        log.DebugFormat("Erro ao gerar a manifestação de 'Operação não Confirmada' para o LogDocId: {0}. Detalhes: Evento não possui status de processado.", vo.DocumentId);
                    }
                }

                return SetResultOperation(ref result, totError > 0, "Information",
                                                   string.Format(Language.EntryDocumentsManifestationActionMsg_002, totSuccess, totError, totProcess),
                                                   string.Format(Language.EntryDocumentsManifestationActionMsg_001, totSuccess, totProcess));
            }
            catch (Exception ex)
            {
                return ErrorException(log, ex, Language.EntryDocumentsManifestationDefaultError);
            }
        }

        /// <summary>
        /// Registers the 'Operation Knowledge' event only at sequence 1 with an empty event date.
        /// When GenerateManifestation turns a document down, that document is confirmed instead,
        /// honouring ignoreSefaz.
        /// </summary>
        [HttpPost]
        public JsonResult KnowledgeOperation(bool ignoreSefaz, string cnpjDest)
        {
            JsonResult result = new JsonResult();
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.eMonitor);
            List<LogDocumentForActionVO> listDocs = (List<LogDocumentForActionVO>)Session["Params"];
            Session.Remove("Params");

            try
            {
                int totSuccess = 0, totError = 0, totProcess = 0;

                foreach (LogDocumentForActionVO vo in listDocs)
                {
                    NfeConnectionVO conn;

                    if (GenerateManifestation(vo.DocumentId, EventEnum.NFeOperationKnowledge, out conn))
                    {
                        // An existing sequence-1 event counts the document as processed. Sequence
                        // 2 is never tried and no message is logged.
                        if (!HasEvent(vo.DocumentId, EventEnum.NFeOperationKnowledge, 1))
                        {
                            log.DebugFormat("Gerando manifestação de 'Ciência da Operação' para o LogDocId: {0}. Usuário: {1}.", vo.DocumentId, HttpContext.User.Identity.Name);

                            try
                            {
                                var job = Helper.GetTorrelioEntryJob(vo.JobId).First();
                                // The hard-coded true, empty date and sequence 1 fix the remaining
                                // arguments of this event for every document.
                                EventsHelper.CreateOperationKnowledgeEventProcess(vo.DocumentId, job, cnpjDest ?? vo.CNPJDest, vo.DocKey, conn, true, "", 1);
                                totSuccess++;
                                log.DebugFormat("Evento de manifestação de 'Ciência da Operação' gerado com sucesso para o LogDocId: {0}.", vo.DocumentId);
                                Helper.LogAction(vo.DocumentId, ActionEnum.OperationKnowledge);
                            }
                            catch (Exception ex)
                            {
                                // Only the exception message is logged here, while the
                                // confirmation branch below logs the whole exception.
                                totError++;
                                log.ErrorFormat("Erro ao gerar a manifestação de 'Ciência da Operação' para o LogDocId: {0}. Detalhes: {1}", vo.DocumentId, ex.Message);
                            }
                        }
                        else
                        {
                            totProcess++;
                        }
                    }
                    else
                    {
                        // This fallback counts toward the same success and error totals as the
                        // manifestation, so the final message does not tell the two apart.
                        log.DebugFormat("Confirmando documento (LogDocId: {0}) {1}ignorando a SEFAZ. Usuário: {2}", vo.DocumentId, ignoreSefaz ? string.Empty : "Não ", HttpContext.User.Identity.Name);

                        try
                        {
                            if (eMonitorActionManager.Confirm(vo.DocumentId, ignoreSefaz))
                            {
                                totSuccess++;
                                log.DebugFormat("Documento (LogDocId: {0}) confirmado {1}ignorando a SEFAZ com sucesso.", vo.DocumentId, ignoreSefaz ? string.Empty : "Não ");
                                Helper.LogAction(vo.DocumentId, ActionEnum.Confirm);
                            }
                            else
                            {
                                totError++;
                                log.DebugFormat("Não foi possivel confirmar o documento (LogDocId: {0}) {1}ignorando a SEFAZ.", vo.DocumentId, ignoreSefaz ? string.Empty : "Não ");
                            }
                        }
                        catch (Exception ex)
                        {
                            totError++;
                            log.ErrorFormat("Erro ao confirmar o documento (LogDocId: {0}) {1}ignorando a SEFAZ. Detalhes: {2}", vo.DocumentId, ignoreSefaz ? string.Empty : "Não ", ex);
                        }
                    }
                }

                return SetResultOperation(ref result, totError > 0, "Information",
                                                   string.Format(Language.EntryDocumentsManifestationActionMsg_002, totSuccess, totError, totProcess),
                                                   string.Format(Language.EntryDocumentsManifestationActionMsg_001, totSuccess, totProcess));
            }
            catch (Exception ex)
            {
                return ErrorException(log, ex, Language.EntryDocumentsManifestationDefaultError);
            }
        }
        #endregion


        /// <summary>
        /// Returns the document content as a UTF-8 download. The file extension depends on whether
        /// the content parses as XML, and the download is recorded as an action.
        /// </summary>
        [HttpPost]
        public FileContentResult GetFile(EntryDocumentsDownloadModel document)
        {
            string fileContent = string.Empty;
            string fileName = string.Empty;

            // GetDownloadContent provides both the text and the base file name through its out
            // parameter.
            fileContent = GetDownloadContent(document, out fileName);

            byte[] contentBytes = new byte[0];

            // An empty download keeps an empty byte array.
            if (!string.IsNullOrEmpty(fileContent))
                contentBytes = Encoding.UTF8.GetBytes(fileContent);

            // The generic "application/download" type makes the browser save the file instead of
            // showing it.
            FileContentResult result = new FileContentResult(contentBytes, "application/download");

            // Extension rules, for example: "nota" becomes "nota.xml" when the content is
            // well-formed and "nota.txt" when it is not. A ".xml" name with bad content becomes
            // ".txt", and a ".txt" name is kept as is.
            if (!fileName.ToLower().EndsWith(".txt") && !fileName.ToLower().EndsWith(".xml"))
                result.FileDownloadName = string.Format("{0}.{1}", fileName, HelperXml.CheckWellFormedness(fileContent) ? "xml" : "txt");
            else if (fileName.ToLower().EndsWith(".xml"))
            {
                if (!HelperXml.CheckWellFormedness(fileContent))
                    result.FileDownloadName = fileName.ToLower().Replace(".xml", ".txt");
                else
                    result.FileDownloadName = fileName;
            }
            else
                result.FileDownloadName = fileName;

            // The action is logged after the response is built and before it is returned, whatever
            // the content was.
            Helper.LogAction(document.DocumentId, ActionEnum.Download);

            return result;
        }

        /// <summary>
        /// Checks the selection and stores PDF print items for cold documents in the session, then
        /// returns the partial view that drives printing. The view gets the item count, which it
        /// can use to call GetFileCold once for each index.
        /// </summary>
        public ActionResult Visualize(long[] documentIds, bool allSearch)
        {
            var result = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            try
            {
                if (documentIds == null || !documentIds.Any())
                    return JsonValidationError(string.Empty, Language._ActionSelectADocument);

                // At most 31 documents may be shown. The limit is checked on the posted ids and
                // again after the selection is expanded below.
                if (documentIds.Length > 31)
                    return JsonValidationError(string.Empty, Language.EntryDocumentsVisualizeColdMsg_002);

                // The filter saved by the search screen is used if it exists. Otherwise a new one
                // is built from the loaded jobs with the entry-authorized status.
                var filter = (EntryDocumentsFilterModel)Helper.GetObjectInSession("EntryDocumentsFilterModel") ?? new EntryDocumentsFilterModel(LoadJobs())
                {
                    StatusId = (int)LogDocumentStatusEnum.EntryAuthorized
                };

                var model = filter;

                // allSearch lets the current filter, not only the posted ids, decide which
                // documents are used, so the count can change.
                var documentActions = GetDocumentsFromAction(documentIds, allSearch, model);

                if(documentActions.Count > 31)
                    return JsonValidationError(string.Empty, Language.EntryDocumentsVisualizeColdMsg_002);

                // At least one cold document must be present; documents that are not cold are then
                // dropped.
                if (documentActions.Count(d => d.Cold) <= 0)
                    return JsonValidationError(string.Empty, Language.EntryDocumentsVisualizeColdMsg_003);

                documentActions = documentActions.FindAll(x => x.Cold);

                var printings = new List<PDFPrintingItemVO>();
                var statusSelected = (LogDocumentStatusEnum)model.StatusId;

                // Print items are built only when the filter's status is Total or Parcial. Any
                // other status adds a model error and leaves the list empty.
                if (statusSelected != LogDocumentStatusEnum.Total && statusSelected != LogDocumentStatusEnum.Parcial)
                {
                    ModelState.AddModelError(string.Empty, Language.EntryDocumentsVisualizeColdMsg_001);
                }
                else
                {
                    printings = Helpers.DocumentsHelper.GetPDFPrintingItems(documentActions);
                }

                // The items are stored only when there is at least one and no model error.
                // Otherwise the model-state errors are returned as JSON.
                if (printings.Count > 0 && ModelState.IsValid)
                    Session[SessionKeys.HelperData] = printings;
                else
                    return ModelState.JsonValidation();
                
                // ViewBag.Total is the number of stored items.
                ViewBag.Total = printings.Count;
                return PartialView("_PrintCold");

            }
            catch (Exception ex)
            {
                // The exception goes to the event log, and the user sees only the generic print
                // error.
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                return JsonValidationError(string.Empty, Language.ProcessedDocumentsPrintDefaultError);
            }
        }

        /// <summary>
        /// Builds the PDF for one item that Visualize stored, looked up by its index in the session
        /// list. When CreatePDFFile returns an action, that result is sent back.
        /// </summary>
        public ActionResult GetFileCold(int index)
        {
            var printing = (Session[Helpers.SessionKeys.HelperData] as List<PDFPrintingItemVO>)[index];

            var action = Helpers
                .DocumentsHelper
                .CreatePDFFile(this, printing, false, false, false);

            if (action != null)
                return action;

            // When no file action is produced, the item's access key is returned as JSON instead.
            return Json(printing.AccessKey, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Without a name, the PDF has no download file name. With a name, File sets
        /// "&lt;name&gt;.pdf" as the download name. The index parameter is not used.
        /// </summary>
        public FileContentResult GetPDF(int index, string name = null)
        {

            var content = string.IsNullOrWhiteSpace(name) ?
                new FileContentResult((byte[])Session[SessionKeys.TempBuffer], "application/pdf") :
               File((byte[])Session[SessionKeys.TempBuffer], "application/pdf", $"{name}.pdf");

            // The buffer is removed after it has been read, so each stored PDF can be fetched
            // once; a second call finds no buffer.
            Session.Remove(SessionKeys.TempBuffer);
            return content;
        }
    }
}
