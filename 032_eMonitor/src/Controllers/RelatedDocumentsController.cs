/*
 * Serves the related-documents monitor page: it shows a filter form, looks up each document's
 * chain of related documents (the original and up to two substitutions), pages the results into a
 * Telerik grid and exports them as a CSV file. Load queries the log-document service and fills two
 * session entries: SessionKeys.HelperData holds the raw service records and SessionKeys.Data holds
 * the grid rows built from them. GridAjaxBind and Export read the grid rows, and PrepareFile reads
 * the raw records. PrepareFile builds the file and parks it in SessionKeys.TempBuffer, which
 * GetFile returns later. Load must therefore run before an export, and PrepareFile before GetFile.
 */
using eMonitor.App_GlobalResources;
using eMonitor.Helpers;
using eMonitor.Models;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Telerik.Web.Mvc;

namespace eMonitor.Controllers
{
    public class RelatedDocumentsController : AbstractController
    {
        public ActionResult Index()
        {
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];
            SelectList userJobs = LoadJobs();
            SelectList jobTypes = GetJobTypesList();
            Session.Remove(SessionKeys.Data);
            RelatedDocumentsFilterModel filter = (RelatedDocumentsFilterModel)Helper.GetPreviousFilter("RelatedDocuments");

            if(filter == null)
            {
                filter = new RelatedDocumentsFilterModel(userJobs, jobTypes);
                filter.JobType = -1;
            }
            // This is read from the current user's configuration on every request, so a restored
            // filter never keeps an old permission value.
            filter.AllowSearchERPControl = Helper.GetCurrentUser().Config.Fields.AllowSearchThroughERPIdentifierField;
            RelatedDocumentsModel relatedDocumentsModel = new RelatedDocumentsModel
            {
                Actions = LoadActions(),
                UserJobs = userJobs,
                Filter = filter
            };

            return View(relatedDocumentsModel);
        }

        /// <summary>
        /// Stores only the page number into the filter saved by the last Load. When no filter has
        /// been saved yet, nothing is stored. Returning null makes MVC send an empty response.
        /// </summary>
        public JsonResult SaveCurrentPage(int currentPage)
        {
            RelatedDocumentsFilterModel filter = (RelatedDocumentsFilterModel)Helper.GetPreviousFilter("RelatedDocuments");
            if(filter != null)
            {
                filter.Page = currentPage;
                Helper.SetPreviousFilter("RelatedDocuments", filter);
            }
            return null;
        }

        [HttpPost]
        public JsonResult Load(RelatedDocumentsFilterModel filter)
        {
            // Invalid input returns validation JSON and does not call the service.
            if(!ModelState.IsValid)
            {
                return ModelStateDictionaryExtension.JsonValidation(this.ModelState);
            }
            else
            {
                JsonResult result;
                try
                {
                    ILogDocumentService service = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
                    // The filter is saved before the query, so Index can restore it even if the
                    // query then fails.
                    Helper.SetPreviousFilter("RelatedDocuments", filter);
                    LogDocumentMonitorFilterVO filterVO = new LogDocumentMonitorFilterVO();
                    filterVO.Jobs = Helper.GetSelectedJob(filter.JobId, filter.JobType);
                    filterVO.BeginDate = filter.StartDate;
                    filterVO.EndDate = filter.EndDate;
                    filterVO.UseEmissionDate = filter.UseEmissionDate;
                    filterVO.CNPJRange = filter.CNPJ;
                    // Dots are stripped from the series and number ranges, so "1.234" is sent as
                    // "1234".
                    filterVO.SeriesRange = filter.Serie != null ? filter.Serie.Replace(".", "") : string.Empty;
                    filterVO.DocNumberRange = filter.DocumentNumber != null ? filter.DocumentNumber.Replace(".", "") : string.Empty;
                    // Concatenating null strings gives an empty string, so this is true when any
                    // of number, series or CNPJ is non-empty. For example, Serie "1" with the
                    // other two null gives "1", and the date range is ignored.
                    filterVO.IgnoreDateRange = !string.IsNullOrEmpty(filter.DocumentNumber + filter.Serie + filter.CNPJ);
                    filterVO.ERPControl = filter.ERPControl;
                    filterVO.StatusKind = LogDocumentStatusEnum.Automated;
                    
                    filterVO.JustPendencies = filter.PendentOnly;

                    filterVO.DocKey = filter.DocKey;
                    
                    List<RelatedDocumentsModel> listModel = new List<RelatedDocumentsModel>();

                    List<LogDocumentMonitorVO> list = service.FindAllRelatedDocuments(filterVO);
                    
                    if (list != null && list.Count > 0)
                    {
                        // The pendency filter is applied here to what the service returned. The
                        // filtered list, not the full one, is what gets cached in HelperData and
                        // later exported.
                        if (filterVO.JustPendencies)
                        {
                            var pendents = from d in list where d.ExistsPendency() select d;
                            list = pendents.ToList();
                        }
                        Session[SessionKeys.HelperData] = list;
                        // Each record becomes one grid row built from at most its first three
                        // related documents. Each status is "errorsymbol" when that document is
                        // pending, "true" when it exists and is not pending, and "false" when it
                        // is absent. For example, a record with two related documents gets a first
                        // substitution and SecondSubstitutionOK "false".
                        list.ForEach(delegate (LogDocumentMonitorVO vo)
                        {
                            var model = new RelatedDocumentsModel()
                            {
                                DocumentId = vo.DocumentId,
                                Original = vo.RelatedDocumentList[0].DocKeyFormatted,
                                OriginalDocumentOK = ((vo.RelatedDocumentList[0].Pendency) ? "errorsymbol" : "true")
                            };
                            if(vo.RelatedDocumentList.Count > 1)
                            {
                                model.FirstSubstitution = vo.RelatedDocumentList[1].DocKeyFormatted;
                                model.FirstSubstitutionOK = ((vo.RelatedDocumentList[1].Pendency) ? "errorsymbol" : "true");
                                if(vo.RelatedDocumentList.Count > 2)
                                {
                                    model.SecondSubstitution = vo.RelatedDocumentList[2].DocKeyFormatted;
                                    model.SecondSubstitutionOK = ((vo.RelatedDocumentList[2].Pendency) ? "errorsymbol" : "true");
                                }
                                else
                                {
                                    model.SecondSubstitutionOK = "false";
                                }
                            }
                            else
                            {
                                model.FirstSubstitutionOK = model.SecondSubstitutionOK = "false";
                            }
                            listModel.Add(model);
                        });
                    }
                    else
                    {
                        // With no results, the raw records are dropped and Data still receives an
                        // empty list, so the grid and Export see zero rows.
                        Session.Remove(SessionKeys.HelperData);
                    }
                    Session.Add(SessionKeys.Data, listModel);
                    // Paging is done in memory over the whole result: Page 3 with PageSize 10
                    // skips 20 rows and takes 10, and Total always counts every row.
                    result = Json(new GridModel<RelatedDocumentsModel>()
                    {
                        Data = listModel.Skip((filter.Page - 1) * filter.PageSize).Take(filter.PageSize),
                        Total = listModel.Count()
                    }, JsonRequestBehavior.AllowGet);
                }
                catch(Exception e)
                {
                    // Any failure in the query or the mapping is logged to the event viewer and
                    // returned as a generic validation error, not as an exception.
                    ModelState.AddModelError("", eMonitor.App_GlobalResources.Language._FilterDefaultErrorMessage);
                    JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(e, "e-Monitor");
                    result = ModelStateDictionaryExtension.JsonValidation(this.ModelState);
                }
                return result;
            }
        }

        /// <summary>
        /// Shows the help partial and passes it the system version read from the registry
        /// configuration.
        /// </summary>
        public ActionResult Help()
        {
            ViewBag.Version = JalvaTec.Services.Util.RegConfig.Instance.SystemVersion;

            return PartialView("_Help");
        }

        /// <summary>
        /// Clears only the grid rows. HelperData and any prepared file stay in the session.
        /// </summary>
        public EmptyResult Clear()
        {
            Session.Remove(SessionKeys.Data);
            return new EmptyResult();
        }

        [GridAction]
        public ActionResult GridAjaxBind()
        {
            // Binds the grid to the whole cached row list without paging. When Load has not run or
            // the grid was cleared, it falls back to an empty list.
            var result = new JsonResult();
            result.Data = new Telerik.Web.Mvc.GridModel<RelatedDocumentsModel>(Session[SessionKeys.Data] as List<RelatedDocumentsModel> ?? new List<RelatedDocumentsModel>());
            return result;
        }

        /// <summary>
        /// Builds the job drop-down for one job type from the DataTable returned by Helper.GetJobs.
        /// A jobType of -1 keeps every kind not in the listed constants. Any other value keeps only
        /// jobs of that KIND. In both cases rows with KIND -1 or SORTER 0 are also kept, and the
        /// result is sorted by SORTER and then NAME. The first column becomes the option value and
        /// the second its text.
        /// </summary>
        public JsonResult GetJobsByJobType(int jobType)
        {
            DataTable dt = Helper.GetJobs(true);
            SelectList usedJobs = new SelectList(dt.Select(jobType == -1 ?
                                                            string.Format("(KIND <> {0} AND KIND <> {1} AND KIND <> {2} AND KIND <> {3} AND KIND <> {4} AND KIND <> {5} AND KIND <> {6} AND KIND <> {7}) OR KIND = -1 OR SORTER = 0",
                                                                                    JalvaTec.Util.Constants.Job_Type_DFeDownload,                  //10
                                                                                    JalvaTec.Util.Constants.Job_Type_DFeSendMail,                  //11
                                                                                    JalvaTec.Util.Constants.Job_Type_DFeSearchNfeByCnpjCpf,        //9
                                                                                    JalvaTec.Util.Constants.Job_Type_InboundAutorization,          //5
                                                                                    JalvaTec.Util.Constants.Job_Type_LayoutValidation,             //2
                                                                                    JalvaTec.Util.Constants.Job_Type_Compactation,                 //3
                                                                                    JalvaTec.Util.Constants.Job_Type_SapIntegration,               //0..
                                                                                    JalvaTec.Util.Constants.Job_Type_Import_Productos_eSocial) :   //12..
                                                             string.Format("KIND = {0} OR KIND = -1 OR SORTER = 0", jobType),
                                                             "SORTER ASC, NAME ASC").ToList(),
                                                   "ItemArray[0]",
                                                   "ItemArray[1]");
            return new JsonResult() { Data = usedJobs, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        /// <summary> Obtém a ação de exportar os documentos do resultado da pesquisa </summary>
        /// <param name="documentIds">Lista com os documentos a serem exportados</param>
        /// <param name="allSearch">Exportar todos os documentos da busca?</param>
        /// <returns><see cref="ActionResult"/> resultado da ação do controlador</returns>
        public ActionResult Export(long[] documentIds, bool allSearch)
        {
            try
            {
                // With allSearch set, the ids sent by the client are replaced by the ids of every
                // cached grid row. If no rows are cached, the ids received are kept.
                if (allSearch && Session[SessionKeys.Data] != null)
                    documentIds = (Session[SessionKeys.Data] as List<RelatedDocumentsModel>).
                                            Select((doc) => doc.DocumentId).
                                            ToArray();

                // A null id array becomes an empty one, so the download dialog always gets an
                // array.
                var model = new InvalidEntriesDownloadModel()
                {
                    DocumentIds = documentIds == null ? new long[] { } : documentIds,
                    Type = Models.InvalidEntries.FileDownloadType.Export,
                };
                return PartialView("_Download", model);
            }
            catch (Exception ex)
            {
                JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-Monitor");
                ModelState.AddModelError("", eMonitor.App_GlobalResources.Language.RelatedDocumentsExportDefaultError);
                return ModelStateDictionaryExtension.JsonValidation(this.ModelState);
            }
        }

        /// <summary> Prepara o arquivo para download </summary>
        /// <param name="document">O <see cref="InvalidEntriesDownloadModel"/> contendo as informações do arquivo a ser baixado</param>
        /// <returns>
        /// O <see cref="ActionResult"/> resultado da ação do controlador
        /// </returns>
        public ActionResult PrepareFile(InvalidEntriesDownloadModel document)
        {
            // Both error replies use a Pair whose first item is "Error" and whose second item is
            // the message shown to the user. Success is signalled by a Pair of two empty strings.
            if (string.IsNullOrWhiteSpace(document.FileName))
            {
                return new JsonResult() { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new Services.Util.Pair<string, string>("Error", "Informe o nome do arquivo para download") };
            }

            var helperData = Session[SessionKeys.HelperData] as List<JalvaTec.Services.Business.LogDocument.LogDocumentMonitorVO>;

            if (helperData == null || helperData.Count == 0)
            {
                return new JsonResult() { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new Services.Util.Pair<string, string>("Error", "Não foi possivel localizar nenhum dos documentos selecionados") };
            }
            var toExport = new List<LogDocumentMonitorVO>();


            // With VisibleFields, only the records whose ids were selected are exported. Any other
            // selection exports every record cached by the last Load.
            if (document.Selection == Models.InvalidEntries.FileDownloadExportSelection.VisibleFields)
                toExport = helperData.Where(doc => document.DocumentIds.Contains(doc.DocumentId)).ToList();
            else
                toExport = helperData;

            StringBuilder csvString = new StringBuilder();

            // The header names 17 semicolon-separated columns: CNPJ and emission date, then
            // number, series, emission type, key and pending flag for the original and for each of
            // two substitutions. Rows are not padded, so a record with only the original writes 7
            // fields.
            csvString.AppendLine("CNPJ;DATAEMISSAO;NUMERO;SERIE;EMISSAO;CHAVEORIGINAL;PENDENTE;NUMERO;SERIE;EMISSAO;CHAVESUBSTITUTA1;PENDENTE;NUMERO;SERIE;EMISSAO;CHAVESUBSTITUTA2;PENDENTE");

            foreach (LogDocumentMonitorVO invalidEntry in toExport)
            {
                LogDocumentMonitorVO original = invalidEntry.RelatedDocumentList[0];
                string DocKeyWithoutPrefix = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(original.DocKey);
                // The CNPJ is taken from the original's key after its prefix has been removed. The
                // pending flag is written as "Sim" or "Não".
                string cnpj = Helper.GetCNPJFromDocKey(DocKeyWithoutPrefix);

                csvString.Append(string.Format("{0};{1};{2};{3};{4};{5};{6}", cnpj, GetFormatedDateTime(original.ShowDate), original.DocNumber, original.DocSeries, original.EmissionType, original.DocKey, (original.Pendency) ? "Sim" : "Não"));
                if (invalidEntry.RelatedDocumentList.Count > 1)
                {
                    LogDocumentMonitorVO firstSubst = invalidEntry.RelatedDocumentList[1];
                    csvString.Append(string.Format(";{0};{1};{2};{3};{4}", firstSubst.DocNumber, firstSubst.DocSeries, firstSubst.EmissionType, firstSubst.DocKey, (firstSubst.Pendency) ? "Sim" : "Não"));
                }
                if (invalidEntry.RelatedDocumentList.Count > 2)
                {
                    LogDocumentMonitorVO secondSubst = invalidEntry.RelatedDocumentList[2];
                    csvString.Append(string.Format(";{0};{1};{2};{3};{4}", secondSubst.DocNumber, secondSubst.DocSeries, secondSubst.EmissionType, secondSubst.DocKey, (secondSubst.Pendency) ? "Sim" : "Não"));
                }
                // Ends the row once the original and any substitutions have been appended.
                csvString.AppendLine("");
            }

            string filestring = csvString.ToString();
            var bytes = JalvaTec.Util.uUtil.ConvertStringByteArray(filestring);
            // The file name is the user's name with ".csv" added. The file is kept in the session
            // and not sent here; the client fetches it afterwards through GetFile.
            var fileResult = new FileContentResult(bytes, "application/download");
            fileResult.FileDownloadName = String.Format("{0}.csv", document.FileName);
            Session[SessionKeys.TempBuffer] = fileResult;
            return new JsonResult() { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new Services.Util.Pair<string, string>(string.Empty, string.Empty) };

        }

        /// <summary> Retorna o arquivo para download </summary>
        /// <returns> o <see cref="ActionResult"/> resultado da ação do controlador > <see cref="FileContentResult"/></returns>
        [HttpPost]
        public ActionResult GetFile()
        {
            // Returns whatever PrepareFile last cached, or null when nothing was prepared. The
            // buffer is not cleared, so repeated calls return the same file.
            return Session[SessionKeys.TempBuffer] as ActionResult;
        }


        /// <summary>
        /// Shows only the day when the value falls exactly at midnight; 00:00:00 gives
        /// "dd/MM/yyyy". Any other time, such as 14:05:00, adds "HH:mm:ss".
        /// </summary>
        private string GetFormatedDateTime(DateTime dt)
        {
            if (dt.Hour == 0 && dt.Minute == 0 && dt.Second == 0)
                return dt.ToString("dd/MM/yyyy");
            else
                return dt.ToString("dd/MM/yyyy HH:mm:ss");
        }

        /// <summary>
        /// Builds the page's action list, which holds only the export action. That action loads the
        /// Export URL as content.
        /// </summary>
        private List<DocumentActionModel> LoadActions()
        {
            List<DocumentActionModel> actions = new List<DocumentActionModel>();
            //Action do excel
            actions.Add(new DocumentActionModel()
            {
                Title = Language.InvalidEntriesActionsExport,
                Tooltip = Language.InvalidEntriesActionsExportTT,
                ImageUrl = "icon-svg-file-upload",
                Action = Url.Content("~/RelatedDocuments/Export"),
                Type = "content"
            });

            return actions;
        }

        /// <summary>
        /// Builds the initial job list from Helper.GetJobs and drops the kinds listed in the
        /// constants. Unlike GetJobsByJobType, it has no OR clauses for KIND -1 or SORTER 0 and no
        /// sort expression.
        /// </summary>
        private SelectList LoadJobs()
        {
            var dt = Helper.GetJobs(true);
            
            return new SelectList(
                            dt.Select(string.Format("KIND <> {0} AND KIND <> {1} AND KIND <> {2} AND KIND <> {3} AND KIND <> {4} AND KIND <> {5} AND KIND <> {6} AND KIND <> {7}", 
                                                    JalvaTec.Util.Constants.Job_Type_DFeDownload,                  //10
                                                    JalvaTec.Util.Constants.Job_Type_DFeSendMail,                  //11
                                                    JalvaTec.Util.Constants.Job_Type_DFeSearchNfeByCnpjCpf,        //9
                                                    JalvaTec.Util.Constants.Job_Type_InboundAutorization,          //5
                                                    JalvaTec.Util.Constants.Job_Type_LayoutValidation,             //2
                                                    JalvaTec.Util.Constants.Job_Type_Compactation,                 //3
                                                    JalvaTec.Util.Constants.Job_Type_SapIntegration,               //0..
                                                    JalvaTec.Util.Constants.Job_Type_Import_Productos_eSocial)).   //12..
                            ToList(),
                            "ItemArray[0]",
                            "ItemArray[1]");
        }

        /// <summary>
        /// Exposes the same job-type list as JSON so the client can reload it.
        /// </summary>
        public JsonResult LoadJobTypes()
        {
            var list = this.GetJobTypesList();

            var result = new JsonResult() { Data = list, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            return result;
        }

        public SelectList GetJobTypesList()
        {
            var list = (new[]{
                new { Text = "Todos", Value = -1, Order = 0 },

                new { Text = "NFe", Value = 1, Order = 1 } ,
                new { Text = "CTe", Value = 4, Order = 1 } ,
                new { Text = "MDFe", Value = 7, Order = 1 }
            }).ToList().OrderBy(x => x.Order).ThenBy(x => x.Text);

            return new SelectList(list, "Value", "Text");
        }
    }
}
