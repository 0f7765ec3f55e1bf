/*
 * Produces the JSON rows for the entry-documents grid. When the search button is pressed, the
 * filter form is turned into a filter object and passed to the service, and the full result list
 * is cached in session. Otherwise the cached list is reused, or an empty list if nothing is
 * cached. The list is then sorted in memory by the grid's sort descriptors and sliced to the
 * requested page. Each row on that page is filled with extra fields and mapped to a grid row with
 * padded identifiers, time-zone-adjusted dates, last CSTAT event state and a manifestation colour.
 * The form is kept in session and the total count is returned for paging.
 */
using eMonitor.Helpers;
using eMonitor.Models;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.Web.Mvc;
using System.Web.Mvc;
using System.IdentityModel.Tokens;
using System.Xml.XPath;
using Newtonsoft.Json;
using System.Web;
using JalvaTec.eForms.DataServices.XmlData;
using TORRELIO.Certificado.Sdk.Gerenciamento;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using TORRELIO.eForms.CstatHelper;
using Newtonsoft.Json.Linq;
using System.Xml.Schema;
using System.Runtime.Serialization.Json;
using System.Web.Script.Serialization;
using Microsoft.IdentityModel.Tokens;

namespace eMonitor.Controllers
{
    public partial class EntryDocumentsController : AbstractController
    {
        /// <summary>
        /// Grid request handler. The grid's `command` supplies the sort, the 1-based page number
        /// and the page size, while `form` carries the filter and the `SearchButton` flag that
        /// decides whether to query again or reuse the session cache.
        /// </summary>
        private ActionResult RefreshGridForInformix(EntryDocumentsFilterModel form, IEntryDocumentsService service, GridCommand command)
        {
            var entryDocumentsModel = new List<LogDocumentMonitorEntryVO>();
            if (form.SearchButton)
            {
                var parameters = new LogDocumentMonitorEntryFilterVO();
                parameters.Jobs = Helper.GetSelectedJob(form.JobId, LoadJobs(form.JobType));
                parameters.BeginDate = form.StartDate;
                parameters.EndDate = form.EndDate;
                parameters.UseEmissionDate = form.UseEmissionDate;
                parameters.CNPJRange = form.CNPJEmit;
                parameters.CNPJDestRange = form.CNPJDest;
                parameters.CNPJTomadorRange = form.CNPJToma;
                // Dots are stripped so formatted input matches the stored values, e.g. a series of
                // "1.234" becomes "1234". A null field becomes an empty range.
                parameters.SeriesRange = form.Serie != null ? form.Serie.Replace(".", "") : string.Empty;
                parameters.DocNumberRange = form.DocumentNumber != null ? form.DocumentNumber.Replace(".", "") : string.Empty;
                // The date range is ignored only when the date filter is off and at least one of
                // document number, series or issuer CNPJ is filled. Concatenating nulls gives "",
                // so all three empty yields false. For example, UseDateFilter false with
                // DocumentNumber "123" yields true.
                parameters.IgnoreDateRange = (!form.UseDateFilter && !string.IsNullOrEmpty(form.DocumentNumber + form.Serie + form.CNPJEmit));
                parameters.CurrentStatus = form.OnlyCurrentStatus;
                // StatusId goes through Convert.ToInt16 before the enum cast, so a non-numeric
                // value throws here.
                parameters.StatusKind = (LogDocumentStatusEnum)Convert.ToInt16(form.StatusId);
                parameters.DocumentReceivedId = form.DocumentReceivedId;
                parameters.DocKey = form.DocKey;
                parameters.KeyList = form.ListKey;
                parameters.StartingValue = (!string.IsNullOrWhiteSpace(form.StartingValue)) ? (double?)Convert.ToDouble(form.StartingValue) : null;
                parameters.EndingValue = (!string.IsNullOrWhiteSpace(form.EndingValue)) ? (double?)Convert.ToDouble(form.EndingValue) : null;
                parameters.XPed = form.XPed;
                parameters.OperationType = form.OperationType;

                entryDocumentsModel = service.FindAllLogDocumentStatusDocEntry(parameters);

                // The full unpaged result is cached under this key. The else branch casts the same
                // key back, so any request without SearchButton pages and sorts the last search's
                // results.
                Helper.SetObjectInSession("EntryDocumentsListInformix", entryDocumentsModel);
            }
            else
                entryDocumentsModel = (List<LogDocumentMonitorEntryVO>)Helper.GetObjectInSession("EntryDocumentsListInformix") ?? new List<LogDocumentMonitorEntryVO>();

            // Each descriptor re-sorts the whole list. LINQ OrderBy is stable, so the last
            // descriptor becomes the primary key and earlier ones only break its ties. Member
            // names not listed below are ignored, leaving the order unchanged.
            foreach (SortDescriptor sortDescriptor in command.SortDescriptors)
            {
                // Lower-casing makes the match on the grid column name case-insensitive.
                switch (sortDescriptor.Member.ToLower())
                {
                    case "cnpjemit":
                        entryDocumentsModel = sortDescriptor.SortDirection == ListSortDirection.Ascending ? entryDocumentsModel.OrderBy(x => x.CNPJ).ToList() : entryDocumentsModel.OrderByDescending(x => x.CNPJ).ToList();
                        break;
                    case "serie":
                        entryDocumentsModel = sortDescriptor.SortDirection == ListSortDirection.Ascending ? entryDocumentsModel.OrderBy(x => x.DocSeries).ToList() : entryDocumentsModel.OrderByDescending(x => x.DocSeries).ToList();
                        break;
                    case "docnumber":
                        entryDocumentsModel = sortDescriptor.SortDirection == ListSortDirection.Ascending ? entryDocumentsModel.OrderBy(x => x.DocNumber).ToList() : entryDocumentsModel.OrderByDescending(x => x.DocNumber).ToList();
                        break;
                    case "emissiondate":
                        entryDocumentsModel = sortDescriptor.SortDirection == ListSortDirection.Ascending ? entryDocumentsModel.OrderBy(x => x.EmissionDate).ToList() : entryDocumentsModel.OrderByDescending(x => x.EmissionDate).ToList();
                        break;
                    case "lastinteraction":
                        entryDocumentsModel = sortDescriptor.SortDirection == ListSortDirection.Ascending ? entryDocumentsModel.OrderBy(x => x.ShowDate).ToList() : entryDocumentsModel.OrderByDescending(x => x.ShowDate).ToList();
                        break;
                    case "cnpjdest":
                        entryDocumentsModel = sortDescriptor.SortDirection == ListSortDirection.Ascending ? entryDocumentsModel.OrderBy(x => x.CNPJDest).ToList() : entryDocumentsModel.OrderByDescending(x => x.CNPJDest).ToList();
                        break;
                    case "corporatename":
                        entryDocumentsModel = sortDescriptor.SortDirection == ListSortDirection.Ascending ? entryDocumentsModel.OrderBy(x => x.CorporateName).ToList() : entryDocumentsModel.OrderByDescending(x => x.CorporateName).ToList();
                        break;
                    case "value":
                        entryDocumentsModel = sortDescriptor.SortDirection == ListSortDirection.Ascending ? entryDocumentsModel.OrderBy(x => x.TotalValue).ToList() : entryDocumentsModel.OrderByDescending(x => x.TotalValue).ToList();
                        break;
                    case "totalvaluedfe":
                        entryDocumentsModel = sortDescriptor.SortDirection == ListSortDirection.Ascending ? entryDocumentsModel.OrderBy(x => x.TotalValueDFe).ToList() : entryDocumentsModel.OrderByDescending(x => x.TotalValueDFe).ToList();
                        break;
                    // The Cold and Printed columns sort on the Active property of their objects
                    // rather than on the objects themselves.
                    case "cold":
                        entryDocumentsModel = sortDescriptor.SortDirection == ListSortDirection.Ascending ? entryDocumentsModel.OrderBy(x => x.Colded.Active).ToList() : entryDocumentsModel.OrderByDescending(x => x.Colded.Active).ToList();
                        break;
                    case "autorized":
                        entryDocumentsModel = sortDescriptor.SortDirection == ListSortDirection.Ascending ? entryDocumentsModel.OrderBy(x => x.Authorized).ToList() : entryDocumentsModel.OrderByDescending(x => x.Authorized).ToList();
                        break;
                    case "canceled":
                        entryDocumentsModel = sortDescriptor.SortDirection == ListSortDirection.Ascending ? entryDocumentsModel.OrderBy(x => x.Cancelled).ToList() : entryDocumentsModel.OrderByDescending(x => x.Cancelled).ToList();
                        break;
                    case "printed":
                        entryDocumentsModel = sortDescriptor.SortDirection == ListSortDirection.Ascending ? entryDocumentsModel.OrderBy(x => x.Printed.Active).ToList() : entryDocumentsModel.OrderByDescending(x => x.Printed.Active).ToList();
                        break;
                    case "xped":
                        entryDocumentsModel = sortDescriptor.SortDirection == ListSortDirection.Ascending ? entryDocumentsModel.OrderBy(x => x.XPed).ToList() : entryDocumentsModel.OrderByDescending(x => x.XPed).ToList();
                        break;
                }
            }

            // Page is 1-based. For example, page 3 with PageSize 20 skips 40 rows and takes 20.
            // The result is a deferred query, so it is enumerated again by ToList below and by the
            // foreach loop.
            var pageDocuments = entryDocumentsModel.Skip((command.Page - 1) * command.PageSize).Take(command.PageSize);
            // Extra document fields are loaded only for the rows on the current page, not for the
            // whole cached result.
            service.LoadEntryDocumentFields(pageDocuments.ToList());

            var entryDocumentsGridModel = new List<EntryDocumentsGridModel>();

            Helper.ClearConnections();

            IOutputConnectionService outputConnectionService = JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection) as IOutputConnectionService;

            foreach (var doc in pageDocuments)
            {
                // A null status is replaced with "" so the Equals comparisons in the row
                // initializer do not throw.
                var cstatStatus = service.CheckStatusOfLastCSTATEventByDocumentID(doc.DocumentId) ?? string.Empty;
                int origCode = 0;
                // The last CSTAT code is fetched only for a failed event. An empty code becomes 0,
                // and a non-numeric code throws in Convert.ToInt32. The code is used only to build
                // StatusURL.
                if (cstatStatus == "error")
                {
                    var origCodeString = service.GetLastCSTATEventByDocumentID(doc.DocumentId);
                    origCode = !string.IsNullOrEmpty(origCodeString) ? Convert.ToInt32(origCodeString) : 0;
                }

                // Identifiers are left-padded with zeros: series to 3 digits ("1" to "001"),
                // number to 9, and issuer and recipient CNPJ to 14. An empty recipient CNPJ stays
                // empty. Both dates are shifted by ChangeDateToSpecificTimeZone using the first
                // two digits of the key after its prefix is removed. A key shorter than two
                // characters would throw in Substring. LastEventStatus maps "success" to "true",
                // "error" to "errorsymbol" and anything else, including "", to "false". StatusURL
                // is set only on "error".
                var entryDocumentsGrid = new EntryDocumentsGridModel
                {
                    DocumentId = doc.DocumentId,
                    Serie = doc.DocSeries.PadLeft(3, '0'),
                    DocNumber = doc.DocNumber.PadLeft(9, '0'),
                    CnpjEmit = doc.CNPJ.PadLeft(14, '0'),
                    CnpjDest = string.IsNullOrEmpty(doc.CNPJDest) ? string.Empty : doc.CNPJDest.PadLeft(14, '0'),
                    CorporateName = doc.CorporateName,
                    Value = doc.TotalValue,
                    TotalValueDFe = doc.TotalValueDFe,
                    EmissionDate = JalvaTec.eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(doc.EmissionDate, Convert.ToInt32(doc.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString(),
                    Status = doc.Status,
                    Cold = (bool)doc.Colded,
                    Authorized = (bool)doc.Authorized,
                    Cancelled = (bool)doc.Cancelled,
                    RowColor = doc.MonitorRowColor.ToKnownColor().ToString(),
                    IsBold = false,
                    LastInteraction = JalvaTec.eForms.DataServices.Extensions.Helper.DataServiceHelper.ChangeDateToSpecificTimeZone(doc.ShowDate, Convert.ToInt32(doc.DocKey.RemoveDocumentKeyPrefix().Substring(0, 2))).ToString(),
                    LastEventStatus = cstatStatus.Equals("success") ? "true" : cstatStatus.Equals("error") ? "errorsymbol" : "false",
                    DocKey = doc.DocKey,
                    XPed = doc.XPed,
                    DestName = doc.DestName,
                    StatusURL = cstatStatus == "error" ? FindCstatUrl(origCode, doc.DocModel) : null
                };

                NfeConnectionVO connection = null;
                NfeConnectionVO nfe = null;
                // The NFe connection code is looked up by log document id, and the NFe record is
                // then found by that code.
                nfe = outputConnectionService.FindNfeByCode(outputConnectionService.FindNfeConnectionByLogDocId(doc.DocumentId));
                if (nfe != null)
                {
                    // An event connection is searched for with the NFe's CabEvents and ambient
                    // type, the literal 91 and the NFeEvent processor. It is searched for only
                    // when the NFe record was found.
                    connection = outputConnectionService.FindNfeByCabUFAmbient(nfe.CabEvents, 91, nfe.ambientType, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.NFeEvent);
                }

                // Without a matching event connection, manifestation is shown as blocked with the
                // title "Não suportado", and the manifestation history is not examined.
                if (connection is null)
                {
                    entryDocumentsGrid.Manifestation = "status_blocked";
                    entryDocumentsGrid.ManifestationTitle = "Não suportado";
                }
                else
                {
                    // Gray "Nenhum" is the default when a connection exists. It stays in place
                    // when there is no history, and also when the last event maps to a status
                    // other than the four handled below.
                    entryDocumentsGrid.Manifestation = "status_gray";
                    entryDocumentsGrid.ManifestationTitle = "Nenhum";
                    if(doc.ManifestationHistory.Count > 0)
                    {
                        // Only the last entry of ManifestationHistory decides the colour. Its
                        // TpEvento is cast to int and then to EventEnum before being mapped to a
                        // document status.
                        var hist = EventsHelper.ChooseLogDocumentStatusEnumByTpEvento((EventEnum)(int)doc.ManifestationHistory.Last().TpEvento);
                        switch (hist)
                        {
                            case LogDocumentStatusEnum.OperationConfirm:
                                entryDocumentsGrid.Manifestation = "status_green";
                                entryDocumentsGrid.ManifestationTitle = LogDocumentStatusEnum.OperationConfirm.GetDescription();
                                break;
                            case LogDocumentStatusEnum.OperationNotConfirmed:
                                entryDocumentsGrid.Manifestation = "status_red";
                                entryDocumentsGrid.ManifestationTitle = LogDocumentStatusEnum.OperationNotConfirmed.GetDescription();
                                break;
                            case LogDocumentStatusEnum.IncompleteDocument:
                                entryDocumentsGrid.Manifestation = "status_orange";
                                entryDocumentsGrid.ManifestationTitle = LogDocumentStatusEnum.IncompleteDocument.GetDescription();
                                break;
                            case LogDocumentStatusEnum.OperationUnknown:
                                entryDocumentsGrid.Manifestation = "status_yellow";
                                entryDocumentsGrid.ManifestationTitle = LogDocumentStatusEnum.OperationUnknown.GetDescription();
                                break;
                        }
                    }
                }

                entryDocumentsGridModel.Add(entryDocumentsGrid);
            }

            // The form is stored after the rows are built and is kept separately from the cached
            // result list.
            Helper.SetObjectInSession("EntryDocumentsFilterModel", form);

            // Data holds only the current page's rows, while Total is the count of the full sorted
            // list, so the grid can compute the page count.
            return Json(new GridModel<EntryDocumentsGridModel>()
            {
                Data = entryDocumentsGridModel,
                Total = entryDocumentsModel.Count
            });
        }
    }
}
