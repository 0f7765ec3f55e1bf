using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using eMonitor.Models;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary;
using JalvaTec.eForms.PowerBIReport;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Monitor;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Provider;
using JalvaTec.Util;
using CteConnectionVO = JalvaTec.Services.Business.OutputConnection.CteConnectionVO;
using EventEnum = JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum;
using ILogDocumentService = JalvaTec.Services.Business.LogDocument.ILogDocumentService;
using LogDocumentForActionVO = JalvaTec.Services.Business.LogDocument.LogDocumentForActionVO;
using LogDocumentStatusEnum = JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum;
using MdfeConnectionVO = JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO;
using NFeConnectionVO = JalvaTec.eForms.VO.Connection.OutputConnection.NfeConnectionVO;

namespace eMonitor.Controllers {
    public partial class EntryDocumentsController : AbstractController {

        /// <summary>
        /// Decides whether the recipient manifestation should be generated for a document, and
        /// hands back the document's connection through the out parameter when its process is
        /// found.
        /// </summary>
        private bool GenerateManifestation(long documentId, EventEnum eventType, out NFeConnectionVO connection) {
            connection = null;

            // A document with no process yields false and leaves the connection null, so callers
            // have to allow for a null connection.
            var process = Helpers.Helper.GetDocumentProcess(documentId);

            if (process != null) {

                // The connection is filled in before the event type is checked, so it is set even
                // when the method goes on to return false.
                connection = Helpers.Helper.GetDocumentConnection(process);

                var serviceLogDocument = ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument) as ILogDocumentService;

                // Only the manual-declaration event can give true; every other event type falls
                // through to the final false.
                if (eventType.IsEqualsAny(EventEnum.NFeOperationConfirm)) {
                    // A blocked document always needs the manifestation, whatever other statuses
                    // it has.
                    if (serviceLogDocument.HasStatus(process.LogDocId, LogDocumentStatusEnum.EntryAuthorized))
                        return true;
                    else
                        return !(serviceLogDocument.HasStatus(process.LogDocId,
                            LogDocumentStatusEnum.EntryFailed.GetHashCode(),
                            LogDocumentStatusEnum.EntryRejectedConfirmation.GetHashCode()));
                }
            }

            return false;
        }

        #region Métodos

        /// <summary>
        /// Realiza o carregamento da lista de documentos e gera as informações para qual URL,
        /// será postado as informações dos documentos.
        /// </summary>
        /// <param name="documentIds">Id dos documentos</param>
        /// <param name="allSearch">Informa se a lista dos documentos será toda a lista do documento ou apenas os selecionados</param>
        /// <param name="form">Informações do filtro</param>
        /// <param name="operationTitle">Nome da operação</param>
        /// <param name="url">URL que terá o post com os dados</param>
        /// <param name="eventManifestation">Tipo de evento</param>
        private void LoadDataAndSetViewBag(long[] documentIds, bool allSearch, EntryDocumentsFilterModel form,
            string operationTitle, string url, EventEnum eventManifestation) {
            // This list drives both the session copy and the flags below, so the same documents
            // are used for display and for the next step.
            var documents = GetDocumentsFromAction(documentIds, allSearch, form);
            // The next request reads the documents back from the session under "Params".
            // Session.Add replaces any earlier list, so only the latest operation's documents are
            // kept.
            Session.Add("Params", documents);
            ViewBag.OperationTitle = operationTitle;
            ViewBag.Url = url;
            // Both flags start false and change only from inside the scan below, so an empty list
            // leaves both false.
            ViewBag.MissingCNPJ = false;
            ViewBag.GenerateManifestation = false;

            //Informa que o CNPJ do destinatario é inválido ou não está cadastrado no eForms
            documents.FirstOrDefault(doc => {
                // Once a document lacking a recipient tax ID is found, the flag stays true for the
                // rest of the scan.
                if (!ViewBag.MissingCNPJ) ViewBag.MissingCNPJ = string.IsNullOrEmpty(doc.CNPJDest);

                // The service lookups run only until one document needs the manifestation. After
                // that this check is skipped for the remaining documents.
                if (!ViewBag.GenerateManifestation)
                    ViewBag.GenerateManifestation = GenerateManifestation(doc.DocumentId, eventManifestation);

                // The scan stops only when both flags are true; otherwise every document is
                // visited.
                if (ViewBag.MissingCNPJ && ViewBag.GenerateManifestation) return true;
                return false;
            });
        }

        /// <summary>
        /// Seta informações sobre o resultado da operação.
        /// </summary>
        /// <param name="result">Resultado</param>
        /// <param name="hasError">Informa se existe erro ou não</param>
        /// <param name="tag">Nome para os controles jquery</param>
        /// <param name="errorMessage">Mensagem de erro</param>
        /// <param name="successMessage">Mensagem de sucesso</param>
        private JsonResult SetResultOperation(ref JsonResult result, bool hasError, string tag, string errorMessage,
            string successMessage) {

            // On error the result data is left as it was, and the model error makes the ModelState
            // check below replace the whole result.
            if (hasError) ModelState.AddModelError(string.Empty, errorMessage);
            else {
                result.Data = new {
                    Tag = tag,
                    Message = successMessage
                };
            }

            // ModelState can also be invalid from errors added before this call, so a success
            // message can still be replaced by the validation result.
            if (!ModelState.IsValid) result = eMonitor.Helpers.ModelStateDictionaryExtension.JsonValidation(ModelState);

            return result;
        }

        /// <summary>
        /// Retornar a lista de documentos utilizadas nas operações
        /// </summary>
        /// <param name="documentIds">Id dos documentso</param>
        /// <param name="allSearch">Informa se a lista dos documentos será toda a lista do documento ou apenas os selecionados</param>
        /// <param name="form">Informações do filtro</param>
        private List<LogDocumentForActionVO> GetDocumentsFromAction(long[] documentIds, bool allSearch,
            EntryDocumentsFilterModel form) {
            // On Informix the documents come from the list cached in session by the search, not
            // from a new query. The filter form is ignored here.
            if (DatabaseContext.Instance.Provider is ConnectorInformixProvider) {
                var listEntryDocuments =
                     (List<LogDocumentMonitorEntryVO>) Helpers.Helper.GetObjectInSession(
                        "EntryDocumentsListInformix");

                // With allSearch every cached entry is used. Otherwise only entries whose id is in
                // documentIds are kept, and ids that are not in the cache are silently dropped.
                return (allSearch ? listEntryDocuments : listEntryDocuments.Where(x => documentIds.Contains(x.DocumentId)))
                    .Select(x => new LogDocumentForActionVO {
                        Cold = (bool) x.Colded,
                        DocKey = x.DocKey,
                        DocNumber = x.DocNumber,
                        DocumentId = x.DocumentId,
                        JobId = x.JobId,
                        Kind = x.GetStatusKind(),
                        CNPJDest = x.CNPJDest,
                        CNPJToma = x.CNPJToma
                    })
                    .ToList();
            }

            // Every other provider queries the service with the filter, the ids and the allSearch
            // flag.
            return FindAllLogDocumentsForActions(documentIds, allSearch, form);
        }

        /// <summary>
        /// Retornar a lista de documentos utilizadas nas operações
        /// </summary>
        /// <param name="documentIds">Id dos documentso</param>
        /// <param name="allSearch">Informa se a lista dos documentos será toda a lista do documento ou apenas os selecionados</param>
        /// <param name="form">Informações do filtro</param>
        private List<LogDocumentForActionVO> FindAllLogDocumentsForActions(long[] documentIds, bool allSearch,
            EntryDocumentsFilterModel form) {

            // The filter form is converted even when only selected ids are used, because the
            // service receives both.
            EntryDocumentFilterVO vo = TransformFilterToData(null, form);

            IEntryDocumentsService serviceEntryDocuments = (IEntryDocumentsService) ConnectorServiceFactory.Instance.GetService(ServiceConst.EntryDocument);
            var documents = serviceEntryDocuments.FindAllLogDocumentForActions(documentIds, allSearch, vo);

            return documents;
        }

        #region Gerar Manifestação
        /// <summary>
        /// Realiza a validação para definir se deve gerar a manifestação do documento ou não na tela de confirm cancel nfe, disconsider, destinformation e declaresmaneulaly
        /// </summary>
        /// <param name="documentId">Id do documento</param>
        /// <param name="eventType">Tipo do evento</param>
        private bool GenerateManifestation(long documentId, EventEnum eventType) {
            // The connection is thrown away; callers of this overload only need the yes/no answer.
            NFeConnectionVO connection;
            return GenerateManifestation(documentId, eventType, out connection);
        }

        /// <summary>
        /// Realiza a validação para definir se deve gerar o evento de prestação de serviço em desacordo ou não na tela de confirm cancel cte, disconsider, destinformation e declaresmaneulaly
        /// </summary>
        /// <param name="documentId">Id do documento</param>
        /// <param name="eventType">Tipo do evento</param>
        /// <param name="connection">Conexão do documento</param>
        private bool GenerateEventServiceInDisagreement(long documentId, EventEnum eventType,
            out CteConnectionVO connection) {
            // This follows the same rules as GenerateManifestation, but for the CT-e connection
            // and the CCE_CTE_23 event.
            connection = null;

            var process = Helpers.Helper.GetDocumentProcess(documentId);

            if (process != null) {
                connection = Helpers.Helper.GetDocumentConnectionCTe(process);

                var serviceLogDocument =
                    ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument) as ILogDocumentService;

                // Any other event type returns false, even though the connection has already been
                // loaded.
                if (eventType == EventEnum.CTeCCe) {
                    // Blocked documents always get the event. Otherwise it is generated only when
                    // neither status 44 nor status 47 is present.
                    if (serviceLogDocument.HasStatus(process.LogDocId,
                        LogDocumentStatusEnum.EntryAuthorized)) return true;
                    else
                        return !(serviceLogDocument.HasStatus(process.LogDocId,
                            LogDocumentStatusEnum.EntryFailed.GetHashCode(),
                            LogDocumentStatusEnum.EntryRejectedConfirmation.GetHashCode()));
                }
            }

            return false;
        }

        /// <summary>
        /// Realiza a validação para definir se deve gerar o evento de cancelamento ou não na prestação de serviços na tela de confirm cancel cte, disconsider, destinformation e declaresmaneulaly
        /// </summary>
        /// <param name="documentId">Id do documento</param>
        /// <param name="eventType">Tipo do evento</param>
        /// <param name="connection">Conexão do documento</param>
        private bool GenerateEventCancelServiceInDisagreement(long documentId, EventEnum eventType,
            out CteConnectionVO connection) {
            // This uses the same decision as the method above, but it is keyed on the
            // service-provision cancellation event.
            connection = null;

            var process = Helpers.Helper.GetDocumentProcess(documentId);

            if (process != null) {
                connection = Helpers.Helper.GetDocumentConnectionCTe(process);

                var serviceLogDocument =
                    ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument) as ILogDocumentService;

                // Only CTeCancelServiceDeliveryInDisagreement can give true here.
                if (eventType == EventEnum.CTeCancelServiceDeliveryInDisagreement) {
                    if (serviceLogDocument.HasStatus(process.LogDocId,
                        LogDocumentStatusEnum.EntryAuthorized)) return true;
                    else
                        return !(serviceLogDocument.HasStatus(process.LogDocId,
                            LogDocumentStatusEnum.EntryFailed.GetHashCode(),
                            LogDocumentStatusEnum.EntryRejectedConfirmation.GetHashCode()));
                }
            }

            return false;
        }
        #endregion

        #endregion
    }
}
