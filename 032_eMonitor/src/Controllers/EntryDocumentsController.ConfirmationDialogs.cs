/*
 * Validates a user's request to register a "confirm operation" or "unknown operation"
 * manifestation on selected entry documents, then picks which dialog or result to return. Both
 * public actions follow the same path: read the filter from session, reject an empty selection,
 * call LoadDataAndSetViewBag, then read the Session["Params"] list and ViewBag flags it leaves
 * behind. MDF-e keys and missing CNPJ data stop the flow. For a single document, the result of
 * GetNseqLastEspecificEvent decides between a new manifestation form, a rejection, or a repeat
 * confirmation. ManifestationRquestSimple sends a single-document request to the overload that
 * matches its event type.
 */
using eMonitor.App_GlobalResources;
using eMonitor.Helpers;
using eMonitor.Models;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace eMonitor.Controllers
{
    public partial class EntryDocumentsController : AbstractController
    {
        /// <summary>
        ///     Operação confirmada
        /// </summary>
        public ActionResult OperationConfirmed(long[] documentIds, bool allSearch)
        {
            // The filter is read from session so the data load uses the user's last search; it may
            // be absent, for example on a new session.
            EntryDocumentsFilterModel entryDocumentsFilters =
                (EntryDocumentsFilterModel) Helper.GetObjectInSession("EntryDocumentsFilterModel");


            if (entryDocumentsFilters == null)
            {
                // The fallback uses -1 for DocumentReceivedId and OperationType, and LoadJobs
                // supplies the job list.
                entryDocumentsFilters = new EntryDocumentsFilterModel(LoadJobs())
                {
                    DocumentReceivedId = -1,
                    OperationType = -1
                };
            }


            var filters = entryDocumentsFilters;

            // This check comes before any loading, so an empty or null selection returns a
            // validation message without touching session data.
            if (documentIds == null || documentIds.Length == 0) return JsonValidationError(string.Empty, Language.ProcessDocumentSelectLeastOneDocument);

            // Session["Params"] and the ViewBag flags are read only after this call, so it must
            // stay ahead of every check below.
            LoadDataAndSetViewBag(documentIds, allSearch, filters,
                "Confirmação da operação", Url.Action("OperationConfirmed", "EntryDocuments"),EventEnum.NFeOperationConfirm);
            
            var actionParam = (List<LogDocumentForActionVO>)Session["Params"];

            // The key prefix is compared in lower case, so "MDFe…" and "mdfe…" both match; one
            // MDF-e key in the selection rejects the whole batch.
            if(actionParam.Any(x => x.DocKey.ToLower().StartsWith("mdfe")))
            {
                return JsonValidationError("", "Ação indisponível para documentos MDF-e");
            }

            if (!ViewBag.GenerateManifestation)
                return ReturnJasonResult("Content", Helper.RenderPartialView(this, "_IgnoreSefaz", null));

            // Because the previous step already returns when GenerateManifestation is false, only
            // MissingCNPJ decides this branch.
            if (ViewBag.GenerateManifestation && ViewBag.MissingCNPJ)
                return ReturnJasonResult("Content", Helper.RenderPartialView(this, "_EmptyMissingCNPJ", null));


            //verifica se é permitido 2 manifestações conclusivas do tipo Confirmação da Operação
            if (documentIds.Length == 1)
            {
                //verifica quantas manifestações do mesmo tipo foram feitas, para ver se permite postar
                var seqNextTypeManifestation = GetNseqLastEspecificEvent(documentIds[0], EventEnum.NFeOperationConfirm);

                // A value of 0 means no earlier event of this type was found, so the form opens
                // with sequence "1" and the current local time in ISO 8601 form with its offset.
                if (seqNextTypeManifestation == 0)
                {
                    var manifestationModel = new EntryDocumentManifestationModel
                    {
                        DocumentId = documentIds.FirstOrDefault(),
                        DocumentKey = actionParam[0].DocKey,
                        EventDescription = EventEnum.NFeOperationConfirm.GetDescription(),
                        DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK"),
                        SequenceNumber = "1",
                        EventType = EventEnum.NFeOperationConfirm
                    };

                    return PartialView("_Manifestation", manifestationModel);
                }
                // Set before the checks below so any view rendered afterwards can read the
                // sequence.
                ViewBag.Nseq = seqNextTypeManifestation;

                // Only exactly 2 is rejected here; a value such as 3 continues to the next check.
                if (seqNextTypeManifestation == 2)
                {
                    return JsonValidationError("", "É permitido ao destinatário registrar até 2(duas) manifestações conclusivas por chave de documento");
                }

                // Example: with a value of 1, the document is looked up in the session list. If
                // its last manifestation was also a confirmation, the confirm-again dialog is
                // shown. Otherwise control falls through to the final call.
                if (seqNextTypeManifestation > 0)
                {
                    //valida se o botão Confirmar do formulário vai ser o de Confirmação da Operação ou de Manifestação
                    var doc = (Session[SessionKeys.Data] as List<EntryDocumentManagerVO>).Find(x => x.DocumentId == documentIds[0]);
                    if (doc.LastManifestation == EventEnum.NFeOperationConfirm)
                    {
                        var model = new EntryDocumentManifestationModel()
                        {
                            DocumentId = documentIds[0],
                            EventDescription = EventEnum.NFeOperationConfirm.GetDescription(),
                            EventType = EventEnum.NFeOperationConfirm
                        };

                        return PartialView("_ActionConfirmation", model);
                    }
                }

            }
            

            // Selections of several documents, and single documents that matched no case above,
            // reach this overload with sequence 1 and an empty date.
            return OperationConfirmed(false, null, 1, "");
        }

        /// <summary>
        ///     Solicitação de manifestação para um único documento
        /// </summary>
        public ActionResult ManifestationRquestSimple(long DocumentId, EventEnum EventType, short SequenceEvent = 1, string DateNewEvent = "", string Justification = "")
        {
            // NFeOperationConfirm and NFeOperationUnknown route to their own handlers; every other event
            // type is treated as operation not confirmed and gets the justification.
            if (EventType == EventEnum.NFeOperationConfirm)
                return OperationConfirmed(false, null, SequenceEvent, DateNewEvent);

            // A Justification is forwarded only in the final fallback call; these two handlers do
            // not receive it.
            if (EventType == EventEnum.NFeOperationUnknown)
                return UnknownOperation(null, SequenceEvent, DateNewEvent);

            return OperationNotConfirmed(Justification, null, SequenceEvent, DateNewEvent);
        }

        /// <summary>
        ///     Desconhecimento da operação
        /// </summary>
        public ActionResult UnknownOperation(long[] documentIds, bool allSearch)
        {
            // This mirrors OperationConfirmed: filters come from session, with the same -1
            // defaults when nothing is stored.
            EntryDocumentsFilterModel entryDocumentsFilters =
                (EntryDocumentsFilterModel)Helper.GetObjectInSession("EntryDocumentsFilterModel");


            if (entryDocumentsFilters == null)
            {
                entryDocumentsFilters = new EntryDocumentsFilterModel(LoadJobs())
                {
                    DocumentReceivedId = -1,
                    OperationType = -1
                };
            }


            var filters = entryDocumentsFilters;

            if (documentIds == null || documentIds.Length == 0) return JsonValidationError(string.Empty, Language.ProcessDocumentSelectLeastOneDocument);

            // As in OperationConfirmed, the checks below depend on the session list and ViewBag
            // flags that this call leaves behind.
            LoadDataAndSetViewBag(documentIds, allSearch, filters,
                "Desconhecimento da operação", Url.Action("UnknownOperation", "EntryDocuments"), EventEnum.NFeOperationUnknown);

            var actionParam = (List<LogDocumentForActionVO>)Session["Params"];

            if (actionParam.Any(x => x.DocKey.ToLower().StartsWith("mdfe")))
            {
                return JsonValidationError("", "Ação indisponível para documentos MDF-e");
            }

            // Unlike OperationConfirmed, this action has no _IgnoreSefaz step, so when
            // GenerateManifestation is false it goes on to the sequence checks.
            if (ViewBag.GenerateManifestation && ViewBag.MissingCNPJ)
                return ReturnJasonResult("Content", Helper.RenderPartialView(this, "_EmptyMissingCNPJ", null));

            if (documentIds.Length == 1)
            {
                // The sequence is counted only for events of the unknown-operation type, apart
                // from any confirmation events on the same document.
                var seqNextTypeManifestation = GetNseqLastEspecificEvent(documentIds[0], EventEnum.NFeOperationUnknown);

                if (seqNextTypeManifestation == 0)
                {
                    var manifestationModel = new EntryDocumentManifestationModel
                    {
                        DocumentId = documentIds.FirstOrDefault(),
                        DocumentKey = actionParam[0].DocKey,
                        EventDescription = EventEnum.NFeOperationUnknown.GetDescription(),
                        DateNewEvent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK"),
                        SequenceNumber = "1",
                        EventType = EventEnum.NFeOperationUnknown
                    };

                    return PartialView("_Manifestation", manifestationModel);
                }
                ViewBag.Nseq = seqNextTypeManifestation;

                if (seqNextTypeManifestation == 2)
                {
                    return JsonValidationError("", "É permitido ao destinatário registrar até 2(duas) manifestações conclusivas por chave de documento");
                }

                // If the last manifestation of the document is of a different type, no dialog is
                // returned here and control reaches the final call.
                if (seqNextTypeManifestation > 0)
                {
                    //valida se o botão Confirmar do formulário vai ser o de Confirmação da Operação ou de Manifestação
                    var doc = (Session[SessionKeys.Data] as List<EntryDocumentManagerVO>).Find(x => x.DocumentId == documentIds[0]);
                    if (doc.LastManifestation == EventEnum.NFeOperationUnknown)
                    {
                        var model = new EntryDocumentManifestationModel()
                        {
                            DocumentId = documentIds[0],
                            EventDescription = EventEnum.NFeOperationUnknown.GetDescription(),
                            EventType = EventEnum.NFeOperationUnknown
                        };

                        return PartialView("_ActionConfirmation", model);
                    }
                }

            }

            // Multi-document selections, and single documents not handled above, go to this
            // overload with sequence 1 and an empty date.
            return UnknownOperation(null, 1, "");
        }
    }
}
