/*
 * Serves the processed-documents grid for the Informix data source as JSON. On a search, it turns
 * the posted form into a monitor filter, queries the log document service and caches the full
 * result under a fixed key. On any other request, it reuses that cached list. The list is then
 * sorted by the grid's sort descriptors and cut to the requested page. Each page row is mapped to
 * a grid model with a manifestation badge, which comes from the job's output connection and the
 * document's last manifestation event, and the form is saved as the previous filter before the
 * JSON is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using eMonitor.Helpers;
using JalvaTec.Services.Business.LogDocument;
using Telerik.Web.Mvc;
using System.Web.Hosting;
using TORRELIO.Certificado.Sdk.Consulta;
using eMonitor.Models;
using JalvaTec.eForms.Services.Business.Events;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI;
using JalvaTec.eForms.Core;
using JalvaTec.Util;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace eMonitor.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        #region Data Grinding
        /// <summary>
        /// Returns either a JSON validation error or a GridModel whose Data holds one page and
        /// whose Total is the size of the whole sorted list, so the grid can page through the
        /// cached list without running a new query.
        /// </summary>
        private ActionResult RefreshGridForInformix(DocumentsFilterModel form, ILogDocumentService service, GridCommand command)
        {
            var result = new List<LogDocumentMonitorVO>();

            if (form.SearchButton)
            {
                var filter = new LogDocumentMonitorFilterVO();
                // The selected job id is resolved against the jobs loaded for the form's job type.
                filter.Jobs = Helper.GetSelectedJob(form.JobId, LoadJobs((long)form.JobType));
                filter.BeginDate = form.StartDate;
                filter.EndDate = form.EndDate;
                filter.UseEmissionDate = form.UseEmissionDate;
                filter.CNPJRange = form.CNPJ;
                filter.Dest = form.Dest;
                // Dots are stripped from the series and number ranges, so a masked value such as
                // "1.234" reaches the filter as "1234"; a null field becomes an empty string.
                filter.SeriesRange = form.Serie != null ? form.Serie.Replace(".", string.Empty) : string.Empty;
                filter.DocNumberRange = form.DocumentNumber != null ? form.DocumentNumber.Replace(".", string.Empty) : string.Empty;
                // Date limits are skipped only when the date filter is off and at least one of
                // number, series or CNPJ has text. Concatenating nulls yields an empty string, so
                // all-null fields keep the date range.
                filter.IgnoreDateRange = !form.UseDateFilter && !string.IsNullOrEmpty(form.DocumentNumber + form.Serie + form.CNPJ);
                // StatusId is converted to a 16-bit integer and cast to the enum; a number with no
                // matching member is still cast without error.
                filter.StatusKind = (LogDocumentStatusEnum)Convert.ToInt16(form.StatusId);
                filter.CurrentStatus = form.OnlyCurrentStatus;
                filter.ERPControl = form.ERPControl;
                filter.DocKey = form.DocKey;
                filter.KeyList = form.ListKey;
                filter.StartingValue = !string.IsNullOrWhiteSpace(form.StartingValue) ? Convert.ToDouble(form.StartingValue) : (double?)null;
                filter.EndingValue = !string.IsNullOrWhiteSpace(form.EndingValue) ? Convert.ToDouble(form.EndingValue) : (double?)null;
                filter.XPed = form.XPed;
                filter.DestName = form.DestName;

                // With a key list, the date range comes from the keys and overwrites both the
                // filter and the form (a list with no key of 44 characters keeps the form's
                // dates). The later span check and the saved previous filter then use
                // those derived dates.
                if (!string.IsNullOrWhiteSpace(filter.KeyList))
                {
                    var dateRange = CalculateDateRange(filter.KeyList, filter.BeginDate, filter.EndDate);

                    DateTime beginDate = dateRange.Item1;
                    DateTime endDate = dateRange.Item2;

                    filter.BeginDate   = beginDate;
                    form.StartDate     = beginDate;
                    filter.EndDate     = endDate;
                    form.EndDate       = endDate;
                }

                // EmptyResult stands for "no validation error"; any other result is returned
                // before the cache and the previous filter are touched.
                ActionResult validationResult = new EmptyResult();

                // TimeSpan.Days counts whole days only. A span of 20 days and 23 hours gives Days
                // = 20 and goes straight to the query, while a span of 21 days gives 21 and first
                // counts the matching documents.
                if (form.EndDate.Subtract(form.StartDate).Days > 20)
                {
                    var count = service.CountAllLogDocumentStatus(filter);

                    // Above 200000 matches, nothing is loaded and the error JSON is sent, so the
                    // earlier cached list stays in place for later paging. At or below the limit,
                    // the full list is fetched.
                    if (count > 200000)
                    {
                        validationResult = this.JsonValidationError(string.Empty, "A quantidade de documentos encontrados é superior ao máximo permitido. Configure um filtro mais específico ou um intervalo de datas menos ou igual a 20 dias.");
                    }
                    else
                    {
                        result = service.FindAllLogDocumentStatus(filter);
                    }
                }
                else
                {
                    result = service.FindAllLogDocumentStatus(filter);
                }

                if (!(validationResult is EmptyResult))
                {
                    return validationResult;
                }

                // The whole unpaged result is cached so that later paging and sorting requests,
                // which arrive without SearchButton, can rebuild the grid from it.
                Helper.SetListDocumentsInformix("DocumentsListInformix", result);
            }
            else
            {
                // Without a search, the list from the last successful search is read back; if
                // nothing is cached, the grid shows an empty page with Total 0.
                result = (List<LogDocumentMonitorVO>)Helper.GetListDocumentsInformix("DocumentsListInformix") ?? new List<LogDocumentMonitorVO>();
                
            }

            // Each descriptor re-sorts the whole list in turn, so the last one becomes the primary
            // order. Earlier sorts survive only among ties the later sort leaves, since LINQ
            // ordering is stable. Member names are compared in lower case, and unknown names leave
            // the list unchanged.
            if (command.SortDescriptors.Count > 0)
            {
                foreach (SortDescriptor sort in command.SortDescriptors)
                {
                    switch (sort.Member.ToLower())
                    {
                        case "serie":
                            // Series, number and emitter CNPJ are sorted as 64-bit integers rather
                            // than as text, so "9" comes before "10".
                            result = sort.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? result.OrderBy(x => Convert.ToInt64(x.DocSeries)).ToList() : result.OrderByDescending(x => Convert.ToInt64(x.DocSeries)).ToList();
                            break;
                        case "docnumber":
                            result = sort.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? result.OrderBy(x => Convert.ToInt64(x.DocNumber)).ToList() : result.OrderByDescending(x => Convert.ToInt64(x.DocNumber)).ToList();
                            break;
                        case "emitcnpj":
                            result = sort.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? result.OrderBy(x => Convert.ToInt64(x.EmitCNPJ)).ToList() : result.OrderByDescending(x => Convert.ToInt64(x.EmitCNPJ)).ToList();
                            break;
                        case "dest":
                            result = sort.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? result.OrderBy(x => x.Dest).ToList() : result.OrderByDescending(x => x.Dest).ToList();
                            break;
                        case "cold":
                            result = sort.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? result.OrderBy(x => x.Colded.Active).ToList() : result.OrderByDescending(x => x.Colded.Active).ToList();
                            break;
                        case "printed":
                            result = sort.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? result.OrderBy(x => x.Printed.Active).ToList() : result.OrderByDescending(x => x.Printed.Active).ToList();
                            break;
                        case "lastinteraction":
                            // For dates, values and the text columns below, ties fall back to
                            // DocumentId ascending in both directions, so a descending sort still
                            // lists equal rows by increasing id.
                            result = sort.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? result.OrderBy(x => x.ShowDate).ThenBy(x => x.DocumentId).ToList() : result.OrderByDescending(x => x.ShowDate).ThenBy(x => x.DocumentId).ToList();
                            break;
                        case "emissiondate":
                            result = sort.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? result.OrderBy(x => x.EmissionDate).ThenBy(x => x.DocumentId).ToList() : result.OrderByDescending(x => x.EmissionDate).ThenBy(x => x.DocumentId).ToList();
                            break;
                        case "totalvalue":
                            result = sort.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? result.OrderBy(x => x.TotalValue).ThenBy(x => x.DocumentId).ToList() : result.OrderByDescending(x => x.TotalValue).ThenBy(x => x.DocumentId).ToList();
                            break;
                        case "totalvaluedfe":
                            result = sort.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? result.OrderBy(x => x.TotalValueDFe).ThenBy(x => x.DocumentId).ToList() : result.OrderByDescending(x => x.TotalValueDFe).ThenBy(x => x.DocumentId).ToList();
                            break;
                        case "xped":
                            result = sort.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? result.OrderBy(x => x.XPed).ThenBy(x => x.DocumentId).ToList() : result.OrderByDescending(x => x.XPed).ThenBy(x => x.DocumentId).ToList();
                            break;
                        case "destname":
                            result = sort.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? result.OrderBy(x => x.DestName).ThenBy(x => x.DocumentId).ToList() : result.OrderByDescending(x => x.DestName).ThenBy(x => x.DocumentId).ToList();
                            break;
                    }
                }
            }
            else
            {
                // With no sort requested, the newest ShowDate comes first and ties go by ascending
                // DocumentId.
                result = result.OrderByDescending(x => x.ShowDate).ThenBy(n => n.DocumentId).ToList();
            }

            // Pages are 1-based: page 3 with PageSize 20 skips 40 rows and takes rows 41 to 60,
            // and a page past the end yields no rows.
            var pagedResult = result.Skip((command.Page - 1) * command.PageSize).Take(command.PageSize);
            var documents   = new List<ProcessedDocumentsGridModel>();
            var jobs        = Helper.GetJobs(true);
            // jobDict remembers each job's output id for this request, so the job table is
            // searched once per job rather than once per row.
            var jobDict     = new Dictionary<long, long>();

            // Called once per refresh, before any row of the page asks Helper.GetConnection for
            // its output connection.
            Helper.ClearConnections();

            foreach (var content in pagedResult)
            {
                // Serie and DocNumber are left-padded with zeros, so "7" becomes "007" and "123"
                // becomes "000000123". Both dates are shifted by a time zone chosen from the first
                // two characters of the key, after its prefix is removed, read as an integer.
                // LastEventStatus maps blank to "false", "success" to "true" and anything else to
                // "errorsymbol". Printed is true if any print flag is set, and StatusURL is filled
                // only while the last status is not final.
                var docModel   = new ProcessedDocumentsGridModel()
                {
                    DocumentId         = content.DocumentId,
                    Serie              = content.DocSeries.PadLeft(3, '0'),
                    DocNumber          = content.DocNumber.PadLeft(9,'0'),
                    Dest               = content.Dest,
                    TypeEmission       = content.EmissionType,
                    EmissionDate       = DataServiceHelper.ChangeDateToSpecificTimeZone(content.EmissionDate, Convert.ToInt32(content.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString(),
                    Status             = content.Status,
                    LastEventStatus    = string.IsNullOrWhiteSpace(content.LastEventStatus) ? "false" : content.LastEventStatus.Equals("success") ? "true" : "errorsymbol",
                    Cold               = content.Colded,
                    Printed            = (content.Printed || content.Reprinted || content.PrintedInFS || content.PrintedInFSDA || content.PrintedInDPEC || content.PrintedInSVC || content.PrintedInEPEC || content.PrintedInMDFeContingency) ? true : false,
                    DPECEPEC           = GetDepecStatus(content.GetDPEC_EPECStatus()),
                    LastInteraction    = DataServiceHelper.ChangeDateToSpecificTimeZone(content.ShowDate, Convert.ToInt32(content.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString(),
                    LastRejection      = content.LastRejection,
                    ErpControl         = content.ErpControl,
                    EmitCNPJ           = content.EmitCNPJ,
                    RowColor           = content.GetMonitorRowColor().ToKnownColor().ToString(),
                    IsBold             = false,
                    DocKey             = content.DocKey,
                    TotalValue         = !string.IsNullOrWhiteSpace(content.TotalValue) ? Convert.ToDouble(content.TotalValue) : ((double?)null),
                    TotalValueDFe      = !string.IsNullOrWhiteSpace(content.TotalValueDFe) ? Convert.ToDouble(content.TotalValueDFe) : ((double?)null),
                    XPed               = content.XPed,
                    DestName           = content.DestName,
                    StatusURL          = IsFinalStatus(content.GetLastStatus()) == false ? FindCstatUrl(content.LastRejectionCode, content.DocModel) : null,
                };

                long outputId = 0L;
                if (!jobDict.TryGetValue(content.JobId, out outputId))
                {
                    // Only rows of KIND 1 match. A job with no such row is not added to jobDict,
                    // so it is searched again for each of its rows and keeps outputId 0.
                    DataRow jobRow = (jobs.Select("ID = " + content.JobId.ToString() + " AND KIND = 1")).FirstOrDefault();
                    if (jobRow != null)
                    {
                        outputId = Convert.ToInt64(jobRow["OUTPUTID"]);
                        jobDict.Add(content.JobId, outputId);
                    }
                }

                // An output id of 0, meaning no matching job row, marks the document as not
                // supported, as does an output for which no connection is returned.
                if (outputId != 0)
                {
                    NfeConnectionVO connection = Helper.GetConnection(outputId);

                    if (connection == null)
                    {
                        docModel.Manifestation        = "status_blocked";
                        docModel.ManifestationTitle   = "Não suportado";
                    }
                    else
                    {
                        // Gray "none" is the default for a connected output. It stays when there
                        // is no manifestation history or when the last event maps to any status
                        // not listed below.
                        docModel.Manifestation        = "status_gray";
                        docModel.ManifestationTitle   = "Nenhum";
                        
                        if (content.ManifestationHistory.Count > 0)
                        {
                            // Only the last entry of the manifestation history decides the badge:
                            // its TpEvento is cast to the event enum and mapped to a log document
                            // status, whose description becomes the title.
                            LogDocumentStatusEnum statusEvent = EventsHelper.ChooseLogDocumentStatusEnumByTpEvento((JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum)content.ManifestationHistory.Last().TpEvento);                        
                            switch (statusEvent)
                            {
                                case LogDocumentStatusEnum.OperationConfirm:
                                    docModel.Manifestation = "status_green";
                                    docModel.ManifestationTitle = JalvaTec.Util.Extension.GetDescription(LogDocumentStatusEnum.OperationConfirm);
                                    break;
                                case LogDocumentStatusEnum.OperationNotConfirmed:
                                    docModel.Manifestation = "status_red";
                                    docModel.ManifestationTitle = JalvaTec.Util.Extension.GetDescription(LogDocumentStatusEnum.OperationNotConfirmed);
                                    break;
                                case LogDocumentStatusEnum.OperationKnowledge:
                                    docModel.Manifestation = "status_orange";
                                    docModel.ManifestationTitle = JalvaTec.Util.Extension.GetDescription(LogDocumentStatusEnum.OperationKnowledge);
                                    break;
                                case LogDocumentStatusEnum.OperationUnknown:
                                    docModel.Manifestation = "status_yellow";
                                    docModel.ManifestationTitle = JalvaTec.Util.Extension.GetDescription(LogDocumentStatusEnum.OperationUnknown);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }     
                 }
                 else
                 {
                    docModel.Manifestation        = "status_blocked";
                    docModel.ManifestationTitle   = "Não suportado";
                 }

                documents.Add(docModel);
            }

            // The form, including dates replaced from a key list, is saved as the previous filter
            // on both search and paging requests, but not when the count limit returns an error.
            Helper.SetPreviousFilter("DocumentsFilterModel", form);

            // AllowGet lets the grid fetch this JSON with GET requests; Total is the count of the
            // whole list, not of the page.
            return Json(new GridModel<ProcessedDocumentsGridModel>
            {
                Data = documents,
                Total = result.Count
            }, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
