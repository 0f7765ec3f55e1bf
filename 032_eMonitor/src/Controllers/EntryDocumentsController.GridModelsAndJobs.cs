/*
 * Turns entry-document data from the service layer into what the monitor screen shows, and turns
 * the screen's filter back into a query object. TransformVOToModel maps each document record to a
 * grid row and calls GetLastManifestation for each row with one shared output-connection service.
 * That call looks up the document's connection setup to choose a coloured status class and title.
 * TransformFilterToData builds the query from the filter form and the Telerik grid command.
 * LoadActions (via GetAction), the two LoadJobs overloads and FindCstatUrl supply the action menu,
 * the job dropdowns and the per-row error-code links.
 */
using eMonitor.App_GlobalResources;
using eMonitor.Helpers;
using eMonitor.Helpers.Actions;
using eMonitor.Models;
using TORRELIO.eForms.CstatHelper.URLs.CTe;
using TORRELIO.eForms.CstatHelper.URLs.MDFe;
using TORRELIO.eForms.CstatHelper.URLs.NFe;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using Telerik.Web.Mvc;
using Events = JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;


namespace eMonitor.Controllers
{
    public partial class EntryDocumentsController : AbstractController
    {

        /// <summary>
        /// Builds one grid row per record, in input order. ToList runs the projection at once, so
        /// every service lookup happens inside this call. Each date column is shifted with
        /// ChangeDateToSpecificTimeZone, using the number formed by the first two characters of the
        /// key left after RemoveDocumentKeyPrefix. If that key has fewer than two characters, or
        /// those characters are not digits, Substring or Convert.ToInt32 throws and no list is
        /// returned.
        /// </summary>
        private List<EntryDocumentsGridModel> TransformVOToModel(List<EntryDocumentManagerVO> documentsVO)
        {
            // Resolved once before the projection, so every row's manifestation lookup reuses the
            // same service instance.
            var outputservice = ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection) as IOutputConnectionService;
            return documentsVO.Select(x =>
                    {
                        // DocNumber and Serie are left-padded with zeros, so "123" becomes
                        // "000000123" and "1" becomes "001"; longer values are unchanged.
                        // StatusURL is filled only when LastEventStatus is exactly "error", and it
                        // may still be null for models that FindCstatUrl does not map.
                        // DhIntegration is filled only when Integration is exactly "true"; any
                        // other value leaves it empty.
                        var model = new EntryDocumentsGridModel
                        {
                            Authorized = x.Authorized,
                            Cancelled = x.Cancelled,
                            CnpjDest = x.CnpjDest,
                            CnpjEmit = x.CnpjEmit,
                            Cold = x.Cold,
                            CorporateName = x.CorporateName,
                            DocNumber = x.DocNumber.PadLeft(9, '0'),
                            DocumentId = x.DocumentId,
                            EmissionDate = JalvaTec.eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(x.EmissionDate, Convert.ToInt32(x.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString(),
                            LastEventStatus = x.LastEventStatus,
                            LastInteraction = JalvaTec.eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(x.LastInteraction, Convert.ToInt32(x.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString(),
                            Serie = x.Serie.PadLeft(3, '0'),
                            Status = x.Status,
                            Value = x.TotalValue,
                            TotalValueDFe = x.TotalValueDFe,
                            RowColor = x.GetRowColor().ToKnownColor().ToString(),
                            IsBold = false,
                            DocKey = x.DocKey,
                            XPed = x.XPed,
                            DestName = x.DestName,
                            StatusURL = (x.LastEventStatus == "error" ? FindCstatUrl(Convert.ToInt32(x.LastEventStatusCode), x.DocModel) : null),
                            Integration = x.Integration,
                            DhIntegration = x.Integration.Equals("true") ?
                                JalvaTec.eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(x.DhIntegration, Convert.ToInt32(x.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString()
                                : String.Empty,
                            Origin = x.Origin.GetDescription(),
                            DhProcess = JalvaTec.eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(x.DhProcess, Convert.ToInt32(x.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString()
                        };
                        // Runs after the row is built because it writes Manifestation and
                        // ManifestationTitle onto that row.
                        GetLastManifestation(model, x, outputservice);
                        return model;
                    }).ToList();
        }

        /// <summary>
        /// Sets the row's manifestation CSS class and title from the document model and its
        /// LastManifestation event. Each branch takes the connection code from the log document id
        /// and loads the matching connection. From that connection it then finds the event
        /// connection. If no event connection is found, the row gets "status_blocked" before the
        /// event is looked at. Models other than 55, 57, 67 and 58 leave both properties untouched.
        /// </summary>
        private void GetLastManifestation(EntryDocumentsGridModel documentGrid, EntryDocumentManagerVO document, IOutputConnectionService outputservice)
        {
            if (document.DocModel == "55")
            {
                NfeConnectionVO nfeConnectionVO = null;
                NfeConnectionVO synchronous = null;
                // FindNfeByCode gets the code from FindNfeConnectionByLogDocId. The result may be
                // null, and the next step guards against that.
                synchronous = outputservice.FindNfeByCode(outputservice.FindNfeConnectionByLogDocId(document.DocumentId));

                // Uses the synchronous connection's CabEvents and ambientType to find the NFe
                // event connection.
                if (synchronous != null)
                    nfeConnectionVO = outputservice.FindNfeByCabUFAmbient(synchronous.CabEvents, 91, synchronous.ambientType, ProcessorEnum.NFeEvent);

                // A null here covers both a missing synchronous connection and a missing event
                // connection.
                if (nfeConnectionVO == null)
                {
                    documentGrid.Manifestation = "status_blocked";
                    documentGrid.ManifestationTitle = "Não suportado";
                    return;
                }

                // Only the four NFe operation events have their own colours; any other value,
                // including no manifestation, falls to gray "Nenhum".
                switch (document.LastManifestation)
                {
                    case Events.EventEnum.NFeOperationKnowledge:
                        documentGrid.Manifestation = "status_green";
                        documentGrid.ManifestationTitle = Extension.GetDescription(LogDocumentStatusEnum.OperationKnowledge);
                        break;
                    case Events.EventEnum.NFeOperationNotConfirmed:
                        documentGrid.Manifestation = "status_red";
                        documentGrid.ManifestationTitle = Extension.GetDescription(LogDocumentStatusEnum.OperationNotConfirmed);
                        break;
                    case Events.EventEnum.NFeOperationUnknown:
                        documentGrid.Manifestation = "status_orange";
                        documentGrid.ManifestationTitle = Extension.GetDescription(LogDocumentStatusEnum.OperationUnknown);
                        break;
                    case Events.EventEnum.NFeOperationConfirm:
                        documentGrid.Manifestation = "status_yellow";
                        documentGrid.ManifestationTitle = Extension.GetDescription(LogDocumentStatusEnum.OperationConfirm);   
                        break;
                    default:
                        documentGrid.Manifestation = "status_gray";
                        documentGrid.ManifestationTitle = "Nenhum";
                        break;
                }
            }
            else if (document.DocModel == "57" || document.DocModel == "67")
            {
                CteConnectionVO cteConnectionVO = null;
                CteConnectionVO cteConnectionSync = null;

                // Models 57 and 67 share this branch. The connection code still comes from
                // FindNfeConnectionByLogDocId.
                cteConnectionSync = outputservice.FindCteByCode(outputservice.FindNfeConnectionByLogDocId(document.DocumentId));

                if (cteConnectionSync != null)
                {
                    // Prefers CabEvents when it is set, and falls back to CabReceiptEvents when it
                    // is null or empty. In both cases it keeps the connection's uf and
                    // ambientType.
                    if (!string.IsNullOrEmpty(cteConnectionSync.CabEvents))
                        cteConnectionVO = outputservice.FindCteByCabUFAmbient(cteConnectionSync.CabEvents, cteConnectionSync.uf, cteConnectionSync.ambientType, new int[] { ProcessorEnum.CTeEvent.GetHashCode() });
                    else
                        cteConnectionVO = outputservice.FindCteByCabUFAmbient(cteConnectionSync.CabReceiptEvents, cteConnectionSync.uf, cteConnectionSync.ambientType, new int[] { ProcessorEnum.CTeEvent.GetHashCode() });
                }

                if (cteConnectionVO == null)
                {
                    documentGrid.Manifestation = "status_blocked";
                    documentGrid.ManifestationTitle = "Não suportado";
                    return;
                }

                // Only the two disagreement events are mapped; anything else shows gray "Nenhum".
                switch (document.LastManifestation)
                {
                    case Events.EventEnum.CTeServiceDeliveryInDisagreement:
                        documentGrid.Manifestation = "status_blue";
                        documentGrid.ManifestationTitle = Extension.GetDescription(LogDocumentStatusEnum.ServiceInDisagreement);
                        break;
                    case Events.EventEnum.CTeCancelServiceDeliveryInDisagreement:
                        documentGrid.Manifestation = "status_red";
                        documentGrid.ManifestationTitle = Extension.GetDescription(LogDocumentStatusEnum.CancelServiceInDisagreement);
                        break;
                    default:
                        documentGrid.Manifestation = "status_gray";
                        documentGrid.ManifestationTitle = "Nenhum";
                        break;
                }
            }
            else if (document.DocModel == "58")
            {
                MdfeConnectionVO mdfeConnectionVO = null;
                MdfeConnectionVO mdfeConnectionSync = null;

                mdfeConnectionSync = outputservice.FindMdfeByCode(outputservice.FindNfeConnectionByLogDocId(document.DocumentId));

                // Same fallback as the CTe branch, except that an empty CabEvents falls back to
                // CabSynchronous.
                if (mdfeConnectionSync != null)
                {
                    if (!string.IsNullOrEmpty(mdfeConnectionSync.CabEvents))
                        mdfeConnectionVO = outputservice.FindMdfeByCabUFAmbient(mdfeConnectionSync.CabEvents, mdfeConnectionSync.Uf, mdfeConnectionSync.AmbientType, ProcessorEnum.MDFeEvent);
                    else
                        mdfeConnectionVO = outputservice.FindMdfeByCabUFAmbient(mdfeConnectionSync.CabSynchronous, mdfeConnectionSync.Uf, mdfeConnectionSync.AmbientType, ProcessorEnum.MDFeEvent);
                }

                if (mdfeConnectionVO == null)
                {
                    documentGrid.Manifestation = "status_blocked";
                    documentGrid.ManifestationTitle = "Não suportado";
                    return;
                }

                // Only MDFeClosing gets a colour of its own.
                switch (document.LastManifestation)
                {
                    case Events.EventEnum.MDFeClosing:
                        documentGrid.Manifestation = "status_darkblue";
                        documentGrid.ManifestationTitle = Extension.GetDescription(LogDocumentStatusEnum.Closed);
                        break;
                    default:
                        documentGrid.Manifestation = "status_gray";
                        documentGrid.ManifestationTitle = "Nenhum";
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the service query from the filter form and, when given, the grid's paging and
        /// sorting. The start date is set to midnight and the end date to 23:59:59 of its day, so
        /// the whole final day falls inside the range whatever time the form held.
        /// </summary>
        private EntryDocumentFilterVO TransformFilterToData(GridCommand command, EntryDocumentsFilterModel filter)
        {
            
            EntryDocumentFilterVO data = new EntryDocumentFilterVO
            {
                CNPJDest = filter.CNPJDest,
                CNPJEmit = filter.CNPJEmit,
                CNPJToma = filter.CNPJToma,
                DocNumber = filter.DocumentNumber,
                EndDate = filter.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59),
                JobId = filter.JobId,
                OnlyCurrentStatus = filter.OnlyCurrentStatus,
                Serie = filter.Serie,
                StartDate = filter.StartDate.Date.AddHours(0).AddMinutes(0).AddSeconds(0),
                Status = filter.StatusId,
                DocumentReceivedId = filter.DocumentReceivedId,
                UseEmissionDate = filter.UseEmissionDate,
                UseFilterDate = string.IsNullOrEmpty($"{filter.DocumentNumber}{filter.Serie}{filter.CNPJDest}{filter.CNPJEmit}{filter.CNPJToma}") || filter.UseDateFilter,
                User = Helpers.Helper.GetCurrentUser(),
                DocKey = filter.DocKey,
                KeyList = filter.ListKey,
                StartingValue = !string.IsNullOrWhiteSpace(filter.StartingValue) ? Convert.ToDouble(filter.StartingValue) : (double?)null,
                EndingValue = !string.IsNullOrWhiteSpace(filter.EndingValue) ? Convert.ToDouble(filter.EndingValue) : (double?)null,
                XPed = filter.XPed,
                DestName = filter.DestName,
                JobType = filter.JobType,
                OperationType = filter.OperationType
            };

            // With a null command, PageSize, CurrentPage and ListSorting keep the VO's defaults.
            // Each sort descriptor becomes Member mapped to "ASC" or "DESC", where any direction
            // other than Ascending counts as "DESC". ToDictionary throws if two descriptors name
            // the same member.
            if (command != null)
            {
                data.PageSize = command.PageSize;
                data.CurrentPage = command.Page;
                data.ListSorting =  command.SortDescriptors
                    .ToDictionary(x =>  x.Member, x => (x.SortDirection == ListSortDirection.Ascending ? "ASC" : "DESC"));
            }

            return data;
        }        
               
        /// <summary>
        /// Builds the action menu in a fixed order, so the list order is the order shown. Each
        /// entry's URL is resolved app-relative through Url.Content, and every entry is marked as
        /// needing a selected document. Reject, Reprocess and SearchEvents use type "action"; the
        /// rest use "content".
        /// </summary>
        private List<DocumentActionModel> LoadActions()
        {
            List<DocumentActionModel> lstActions = new List<DocumentActionModel>();
            

            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsOperationConfirm, App_GlobalResources.Language.EntryDocumentsActionsOperationConfirmed, App_GlobalResources.Language.EntryDocumentsActionsOperationConfirmedTT, "icon-svg-file-add", Url.Content("~/EntryDocuments/OperationConfirmed"), "content", true));
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsOperationUnknown, App_GlobalResources.Language.EntryDocumentsActionsUnknownOperation, App_GlobalResources.Language.EntryDocumentsActionsUnknownOperationTT, "icon-svg-file-add", Url.Content("~/EntryDocuments/UnknownOperation"), "content", true));
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsOperationNotConfirmed, App_GlobalResources.Language.EntryDocumentsActionsOperationNotConfirmed, App_GlobalResources.Language.EntryDocumentsActionsOperationNotConfirmedTT, "icon-svg-file-add", Url.Content("~/EntryDocuments/OperationNotConfirmed"), "content", true));
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsOperationKnowledge, App_GlobalResources.Language.EntryDocumentsActionsKnowledgeOperation, App_GlobalResources.Language.EntryDocumentsActionsKnowledgeOperationTT, "icon-svg-file-add", Url.Content("~/EntryDocuments/KnowledgeOperation"), "content", true));
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsServiceInDisagreement, App_GlobalResources.Language.EntryDocumentsActionsServiceInDisagreement, App_GlobalResources.Language.EntryDocumentsActionsServiceInDisagreementTT, "icon-svg-file-add", Url.Content("~/EntryDocuments/ServiceInDisagreement"), "content", true));
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsCancelServiceInDisagreement, App_GlobalResources.Language.EntryDocumentsActionsCancelServiceInDisagreement, App_GlobalResources.Language.EntryDocumentsActionsCancelServiceInDisagreementTT, "icon-svg-file-add", Url.Content("~/EntryDocuments/CancelServiceInDisagreement"), "content", true));
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsWaitingCanceling, App_GlobalResources.Language.EntryDocumentsActionsReject, App_GlobalResources.Language.EntryDocumentsActionsRejectTT, "icon-svg-file-wait", Url.Content("~/EntryDocuments/Reject"), "action", true));
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsReprocessEntry, App_GlobalResources.Language.EntryDocumentsActionsReprocess, App_GlobalResources.Language.EntryDocumentsActionsReprocessTT, "icon-svg-file-reprocess", Url.Content("~/EntryDocuments/Reprocess"), "action", true));            
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsSearchEvent, App_GlobalResources.Language.EntryDocumentsActionsSearchEvents, App_GlobalResources.Language.EntryDocumentsActionsSearchEventsTT, "icon-svg-file-cloud-download", Url.Content("~/EntryDocuments/SearchEvents"), "action", true));
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsDownloadEntry, App_GlobalResources.Language.EntryDocumentsActionsDownload, App_GlobalResources.Language.EntryDocumentsActionsDownloadTT, "icon-svg-file-download", Url.Content("~/EntryDocuments/Download"), "content", true));            
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsVisualizeEntry, App_GlobalResources.Language.EntryDocumentsActionsVisualize, App_GlobalResources.Language.EntryDocumentsActionsVisualizeTT, "icon-svg-file-pdf", Url.Content("~/EntryDocuments/Visualize"), "content", true));
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsExport, App_GlobalResources.Language.ProcessedDocumentsActionsExport, App_GlobalResources.Language.ProcessedDocumentsActionsExportTT, "icon-svg-file-upload", Url.Content("~/EntryDocuments/ExportCSV"), "content", true));
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsRequests, App_GlobalResources.Language.ProcessedDocumentsActionRequests, App_GlobalResources.Language.ProcessedDocumentsActionRequestsTT, "icon-svg-file-upload", Url.Content("~/EntryDocuments/Requests"), "content", true));
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsTransportOperationConfirm, App_GlobalResources.Language.EntryDocumentsActionsTransportOperationConfirm, App_GlobalResources.Language.EntryDocumentsActionsTransportOperationConfirmTT, "icon-svg-file-add", Url.Content("~/EntryDocuments/TransportOperationConfirm"), "content", true));
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsDFeConsult, App_GlobalResources.Language.ProcessedDocumentsActionsDFeConsult, App_GlobalResources.Language.ProcessedDocumentsActionsDFeConsultTT, "icon-svg-file-add", Url.Content("~/EntryDocuments/ConsultDFe"), "content", true));
            // The financial-events entry uses the same resource text for both title and tooltip.
            lstActions.Add(GetAction(MonitorActionConstants.EntryDocumentsFinancialEvents, App_GlobalResources.Language.CreateFinancialEvents, App_GlobalResources.Language.CreateFinancialEvents, "icon-svg-file-add", Url.Content("~/EntryDocuments/CreateFinancialEvents"), "content", true));

            return lstActions;
        }


        /// <summary>
        /// Plain factory that copies its arguments into a DocumentActionModel. The classAction
        /// value becomes the model's Class.
        /// </summary>
        private DocumentActionModel GetAction(string classAction, string title, string tooltip, string imageURL, string action, string type, bool requiredDocument)
        {
            return new DocumentActionModel
            {
                Class = classAction,
                Title = title,
                Tooltip = tooltip,
                ImageUrl = imageURL,
                Action = action,
                Type = type,
                IsRequiredDocument = requiredDocument
            };
        }

        /// <summary>
        /// Keeps only job rows whose KIND is one of the four listed job types or -1, sorted by
        /// SORTER and then NAME. The SelectList takes each row's first column as the value and its
        /// second column as the text.
        /// </summary>
        private SelectList LoadJobs()
        {
            var dt = Helpers.Helper.GetJobs(true);
            return new SelectList(dt.Select($"KIND = {(int)JalvaTec.eForms.VO.Job.TorrelioJobType.EntryNFe} OR KIND = {(int)JalvaTec.eForms.VO.Job.TorrelioJobType.ConsultDFe} OR KIND = {(int)JalvaTec.eForms.VO.Job.TorrelioJobType.EntryCTe} OR KIND = {(int)JalvaTec.eForms.VO.Job.TorrelioJobType.ReceiveMGVAN} OR KIND = -1", "SORTER ASC, NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");
        }

        /// <summary>
        /// A job type below 1 falls back to the full list above. Otherwise it keeps only rows whose
        /// KIND equals the given type, so the -1 rows are not included.
        /// </summary>
        private SelectList LoadJobs(long selectedJobType)
        {
            if (selectedJobType < 1)
                return LoadJobs();

            var dt = Helpers.Helper.GetJobs(true);
            return new SelectList(dt.Select($"KIND = {selectedJobType}", "SORTER ASC, NAME ASC").ToList(), "ItemArray[0]", "ItemArray[1]");
        }

        /// <summary>
        /// Looks up the error-code help URL in the factory for the document model: 55, 57 or 58.
        /// Any other model, including 67, returns null.
        /// </summary>
        private string FindCstatUrl(int code, string model)
        {
            string cstatUrl = null;

            switch (model)
            {
                case "55":
                    cstatUrl = NFeUrlFactory.Instance.GetUrl(code);
                    break;
                case "57":
                    cstatUrl = CTeUrlFactory.Instance.GetUrl(code);
                    break;
                case "58":
                    cstatUrl = MDFeUrlFactory.Instance.GetUrl(code);
                    break;
            }

            return cstatUrl;
        }
    }
}
