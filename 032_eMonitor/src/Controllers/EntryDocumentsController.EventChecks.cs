/*
 * Private helpers for the entry-documents controller. They use a document's log status to decide
 * whether a confirmation event should be generated, and they query the events service for existing
 * events and sequence numbers. They also build JSON responses. The two status checks look up the
 * document's process, return its connection through an out parameter, and then ask the
 * log-document service about status. The error helpers add a ModelState error before the
 * ModelState is turned into JSON.
 */
using eMonitor.Helpers;
using eMonitor.Models;
using log4net;
using TORRELIO.Certificado.Sdk.Gerenciamento;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.New.Core;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Manager;
using JalvaTec.Util;
using System;
using System.Web.Mvc;
using Telerik.Web.Mvc;

namespace eMonitor.Controllers
{
    public partial class EntryDocumentsController : AbstractController
    {
        private readonly string _informationMessage = "As solicitações finalizadas há mais de 48h serão excluídas.";


        /// <summary>
        /// The connection is set whenever a process is found, even when the result is false. The
        /// result can be true only for NFeCanc events: true if the log document was ever
        /// Authorized, otherwise true unless it is still WaitingToGenerate or Generating. Any other
        /// event type, or a missing process, gives false.
        /// </summary>
        private bool GenerateEventTransportOperationConfirm(long documentId,
                                                         EventEnum eventType,
                                                         out JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO connection)
        {
            connection = null;

            var process = Helper.GetDocumentProcess(documentId);

            if (process != null)
            {
                connection = Helper.GetDocumentConnectionMDFe(process);

                ILogDocumentService service = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

                if (eventType == EventEnum.NFeCanc)
                {
                    if (service.HasStatus(process.LogDocId, LogDocumentStatusEnum.Authorized))
                    {
                        return true;
                    }
                    return !service.HasStatus(process.LogDocId, new int[] { (int)LogDocumentStatusEnum.WaitingToGenerate, (int)LogDocumentStatusEnum.Generating });
                }
            }
            return false;
        }

        /// <summary>
        /// Overload for callers that only need the decision and discard the connection.
        /// </summary>
        private bool NeedGenerateEntryAuthConfirmProcessor(long documentId)
        {
            JalvaTec.eForms.VO.Connection.OutputConnection.NfeConnectionVO connection = null;
            return NeedGenerateEntryAuthConfirmProcessor(documentId, out connection);
        }

        private bool NeedGenerateEntryAuthConfirmProcessor(long documentId, out JalvaTec.eForms.VO.Connection.OutputConnection.NfeConnectionVO connection)
        {
            connection = null;
            var process = Helper.GetDocumentProcess(documentId);

            if (process != null)
            {
                connection = Helper.GetDocumentConnection(process);

                ILogDocumentService service = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

                // An authorized document, or one still queued or being generated, needs no
                // confirmation. This check runs first, so a document that also has
                // WaitingToBeGeneratedManual still returns false.
                if (service.HasStatus(process.LogDocId, new int[] { (int)LogDocumentStatusEnum.Authorized, (int)LogDocumentStatusEnum.WaitingToGenerate,
                    (int)LogDocumentStatusEnum.Generating }))
                {
                    return false;
                }
                // True only when the document is waiting for manual generation.
                return service.HasStatus(process.LogDocId, new int[] { (int)LogDocumentStatusEnum.WaitingToBeGeneratedManual });
            }
            return false;
        }

        /// <summary>
        /// The sequence number defaults to 1, the first occurrence of the event type. Pending
        /// events count as well as received ones.
        /// </summary>
        private bool HasEvent(long documentId, EventEnum eventType, short nSeq = 1)
        {
            IEventService service = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);

            return service.HasPendingOrReceivedEvent(documentId, eventType, nSeq);
        }

        private int GetNseqLastEspecificEvent(long documentId, EventEnum eventType)
        {
            IEventService service = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);
            return service.GetNseqLastEspecificEvent(documentId, eventType);
        }

        /// <summary>
        /// The error is logged and written to the event viewer before the JSON reply is built. It
        /// is attached to ModelState under an empty key, so it is not tied to any single field.
        /// </summary>
        private JsonResult ErrorException(ILog log, Exception ex, string messageException)
        {
            log.Error(messageException, ex);
            JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "Orvanta e-Monitor");
            return JsonValidationError(string.Empty, messageException);
        }

        private ActionResult ReturnJasonResult(string tag, string content)
        {
            JsonResult result = new JsonResult();
            // Without AllowGet, MVC refuses to return JSON to GET requests.
            result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            result.Data = new
            {
                tag = tag,
                content = content
            };
            return result;
        }

        /// <summary>
        /// Always returns false, so a bool validation method can record the error and fail in one
        /// statement.
        /// </summary>
        private bool AddModelStateError(string key, string message)
        {
            ModelState.AddModelError(key, message);
            return false;
        }

        private JsonResult JsonValidationError(string key, string message)
        {
            ModelState.AddModelError(key, message);
            return ModelState.JsonValidation();
        }
    }
}
