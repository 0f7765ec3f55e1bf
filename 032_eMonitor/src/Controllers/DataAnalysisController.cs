/*
 * Serves the data-analysis screen: it renders the page and the reprocess dialog, feeds job
 * dropdowns as JSON, creates reprocessing requests and pages the grid of existing requests. Job
 * lists come from the table returned by Helper.GetJobs, filtered with DataTable.Select expressions
 * and wrapped in SelectLists whose value is the row's first column and whose text is its second.
 * LoadJobs fixes the job kinds used by the page, the reprocess dialog and GetJobIds, so the grid
 * only covers jobs of those kinds. Requests and grid queries go through a PowerBIServiceImpl
 * created in each call, and the grid's count, filter and rows are also kept in session.
 */
using eMonitor.Helpers;
using eMonitor.Models.DataAnalysis;
using JalvaTec.eForms.PowerBIReport.Context;
using JalvaTec.eForms.PowerBIReport.Service;
using JalvaTec.eForms.Services.Business.User;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Mvc;

using JalvaTec.eForms.PowerBIReport.Domain.Shared;
using Telerik.Web.Mvc;
using Kentor.AuthServices.Owin;


namespace eMonitor.Controllers
{
    public class DataAnalysisController : AbstractController
    {
        public ActionResult Index()
        {

            // Denied users get the error view without the ViewBag data that OnException sets, so
            // no environment name or exception details are shown.
            if (!CheckAccessPermission())
                return View("~/Views/Shared/Error.cshtml");

            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];

            var jobs = LoadJobs();
            var actions = LoadActions();
            var filter = LoadFilter(jobs);

            var model = new DataAnalysisModel(jobs)
            {
                Actions = actions,
                Filter = filter
            };

            return View(model);
        }


        /// <summary>
        /// This property is static, so one value is shared by every request and user, and
        /// RefreshGrid overwrites it on each call.
        /// </summary>
        private static GridCommand _command { get; set; }

        public ActionResult Reprocess() {

            var jobs = LoadJobs();

            var model = new DataAnalysisReprocessModel(jobs);

            return PartialView("_Reprocess", model);
        }


        #region JSON

        public JsonResult GetJobsByJobType(int jobType)
        {
            // Rows with KIND -1 are included for every job type; jobType is an int, so only a
            // number can reach the filter expression.
            var expression = $"KIND = {jobType} OR KIND = -1";

            return Json(GetSelectList(expression), JsonRequestBehavior.AllowGet);
        }

        #endregion



        

        public JsonResult GetJobsByJobTypeReprocess(int jobTypeReprocess) {

            var expression = string.Format("POWERBICONFIG IS NOT NULL AND KIND = {0}", jobTypeReprocess);
            var jobs = Helpers.Helper.GetJobs(true);

            // Select narrows rows by POWERBICONFIG and kind inside the DataTable, then
            // HasDataAnalysisEnabled drops rows whose CONFIGXML lacks the enabled flag.
            var selecteds = jobs.Select(expression, "SORTER ASC, NAME ASC").Where(HasDataAnalysisEnabled);

            // SelectList evaluates ItemArray[0] and ItemArray[1] on each DataRow, so the first
            // column becomes the option value and the second becomes its text.
            return Json(new SelectList(selecteds, "ItemArray[0]", "ItemArray[1]"), JsonRequestBehavior.AllowGet);
        }

        private bool HasDataAnalysisEnabled(DataRow row)
        {
            if (row == null) return false;

            var spaceXML = row.Field<string>("CONFIGXML");

            // This is a plain case-insensitive substring test, not XML parsing: a lowercase true
            // matches, but whitespace or attributes added inside the element do not.
            return
                !string.IsNullOrEmpty(spaceXML) &&
                spaceXML.IndexOf("<TORRELIOSpaceDataAnalysis>True</TORRELIOSpaceDataAnalysis>", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private List<DataAnalysisActionModel> LoadActions()
        {
            var actions = new List<DataAnalysisActionModel>();

            // Url.Content resolves the ~ prefix against the application root, so the dialog URL
            // still works when the app runs under a virtual directory.
            actions.Add(new DataAnalysisActionModel()
            {
                Title = "Reprocessar dados",
                Tooltip = "Criar solicitação de reprocessamento para análise de dados",
                ImageUrl = "icon-svg-file-reprocess",
                Action = Url.Content("~/DataAnalysis/Reprocess"),
                Type = "content"
            });             

            return actions;
        }

        private DataAnalysisFilterModel LoadFilter(SelectList jobs)
        {
            var model = new DataAnalysisFilterModel(jobs);

            return model;
        }

        #region SELECTLIST

        private SelectList LoadJobs()
        {
            // These are the four job kinds shown on this screen; GetJobIds reuses this list, so
            // changing it also changes which requests the grid loads.
            var expression = string.Format("KIND IN ({0}, {1}, {2}, {3})", 1, 10, 4, 11);

            return GetSelectList(expression);
        }

        private SelectList GetSelectList(string filterExpression)
        {
            var jobs = Helpers.Helper.GetJobs(true);

            // Rows are ordered by SORTER, then NAME, and the resulting DataRow array becomes the
            // SelectList items that GetJobIds later casts back to DataRow.
            var selecteds = jobs.Select(filterExpression, "SORTER ASC, NAME ASC");

            return new SelectList(selecteds, "ItemArray[0]", "ItemArray[1]");
        }

        #endregion


        private bool CheckAccessPermission()
        {
            UserEntityDTO loggedUser = eMonitor.Helpers.Helper.GetCurrentUser();
            return loggedUser.Config.Fields.AllowDisplayScreenForDataAnalysis;
        }

        public ActionResult CreateRequestReprocess(int jobId, DateTime startDate, DateTime endDate) {

            IPowerBIService _powerService = new PowerBIServiceImpl();
            UserEntityDTO user = eMonitor.Helpers.Helper.GetCurrentUser();

            // Only jobs in the current user's JobIdList may be reprocessed; any other job id
            // returns the permission error without calling the service.
            if (user.JobIdList.Contains(jobId))
            {
                // DataFinal adds 23:59:59 to endDate as given, so a midnight value ends that same
                // day at 23:59:59; unlike TransformFilterToData, the time part is not stripped
                // first.
                ReprocessPowerBI reprocess = new ReprocessPowerBI()
                {
                    JobId = jobId,
                    DataCriacao = DateTime.Now,
                    DataInicial = startDate,
                    DataFinal = endDate.AddHours(23).AddMinutes(59).AddSeconds(59),
                    IdSolicitante = user.Id,
                    Solicitante = user.UserName
                };
                try
                {
                    _powerService.InsertReprocessPowerBI(reprocess);
                    return JsonValidationSucess("Information", "Solicitação gerada com sucesso!\nOs documentos reprocessados estarão disponíveis nas Dashboards/Relatórios a partir de amanhã. Por favor, verifique o banco de dados do Análise de Dados para confirmar o reprocessamento.");
                }
                catch(Exception ex)
                {
                    // The exception is discarded, and the caller gets only the generic message.
                    return JsonValidationError("Erro", "Ocorreu um erro ao realizar esta ação!");
                }
            }
            return JsonValidationError("Erro", "Usuário sem permissão para esta solicitação");
        }


        #region JSON VALIDATIONS

        private JsonResult JsonValidationSucess(string key, string message)
        {
            return new JsonResult()
            {
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                Data = new { key, message }
            };
        }

        private JsonResult JsonValidationError(string key, string message)
        {
            // The error goes into this request's ModelState, so the JSON built from it carries
            // every error recorded so far in the request.
            ModelState.AddModelError(key, message);

            return ModelStateDictionaryExtension.NewJsonValidation(ModelState);
        }

        #endregion

        // Filtro do grid de reprocessamento para análise de dados
        [GridAction(EnableCustomBinding = true)]
        public ActionResult RefreshGrid(GridCommand command, DataAnalysisFilterModel form) {
            IPowerBIService _powerService = new PowerBIServiceImpl();
            // Job ids come from LoadJobs rather than from the user's JobIdList, so the grid covers
            // every job of the screen's kinds.
            List<long> jobIdList = GetJobIds();
            try
            {
                _command = command;
                if (jobIdList.Count > 0)
                {
                    DataAnalysisFilter filtroConsulta = TransformFilterToData(command, form);
                    // The count runs first with the same filter as the page query; a zero total
                    // returns early and leaves the session entries untouched.
                    int totalResult = _powerService.CountAllReprocessPowerBIByJobIdList(jobIdList, filtroConsulta);
                    if (totalResult == 0)
                        return View(new GridModel<DataAnalysisGridModel>()
                        {
                            Data = new List<DataAnalysisGridModel>(),
                            Total = 0
                        });
                    Helper.SetSessionCountGrid("CountFromGridDataAnalysis", totalResult);
                    Helper.SetObjectInSession("DataAnalysisFilterModel", form);
                    List<ReprocessPowerBI> reprocessPowerBIs = _powerService.GetReprocessPowerBIByJobIdList(jobIdList, filtroConsulta);
                    List<DataAnalysisGridModel> reprocessList = TransformToDataAnalysisGridModel(reprocessPowerBIs);
                    Session.Add(SessionKeys.Data, reprocessList);
                    return View(new GridModel<DataAnalysisGridModel>()
                    {
                        Data = reprocessList,
                        Total = totalResult
                    });
                }
                else 
                {
                    return View(new GridModel<DataAnalysisGridModel>()
                    {
                        Data = new List<DataAnalysisGridModel>(),
                        Total = 0
                    });
                }                       

            }
            catch (Exception ex)
            {
                // Any failure, including a duplicate sort member in TransformFilterToData, yields
                // an empty grid rather than an error response.
                return View(new GridModel<DataAnalysisGridModel>()
                {
                    Data = new List<DataAnalysisGridModel>(),
                    Total = 0
                });
            }
        }

        public List<long> GetJobIds() 
        {
            var selectListJobs = LoadJobs();
            List<long> jobIdList = new List<long>();
            if (selectListJobs != null && selectListJobs.Items != null)
            {
                foreach (var item in selectListJobs.Items)
                {
                    DataRow row = item as DataRow;
                    if (row != null)
                    {
                        long outputValue;                        
                        // Rows with a null or non-numeric first column are skipped, so this list
                        // can be shorter than the job dropdown.
                        if (row[0] != DBNull.Value && long.TryParse(row[0].ToString(), out outputValue))
                        {
                            jobIdList.Add(outputValue);
                        }
                    }
                }
            }

            return jobIdList; 
        }


        private List<DataAnalysisGridModel> TransformToDataAnalysisGridModel(List<ReprocessPowerBI> reprocess) 
        {
            return reprocess.Select(x => {
                var data = new DataAnalysisGridModel()
                {
                    Id = x.Id,
                    DataCriacao = x.DataCriacao,
                    DataInicial = x.DataInicial,
                    DataFinal = x.DataFinal,
                    Job = x.JobNome,
                    Situacao = GetRequestSituation(x.Situacao),
                    NomeSolicitante = x.Solicitante
                };
                return data;
            }).ToList();
        }

        private DataAnalysisFilter TransformFilterToData(GridCommand command, DataAnalysisFilterModel filterModel) 
        {
            // DataInicial starts at midnight of the start date, since the zero Add calls change
            // nothing. DataFinal ends at 23:59:59 of the end date, so an end date at 15:30 becomes
            // 23:59:59 of that day.
            var dataFiltro = new DataAnalysisFilter()
            {
                
                DataInicial = filterModel.StartDate.Date.AddHours(0).AddMinutes(0).AddSeconds(0),
                DataFinal = filterModel.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59),
                TipoJob = filterModel.JobType,
                JobId = filterModel.JobId
            };
            // Without a command, the filter carries no paging or sorting values.
            if (command != null) 
            {
                dataFiltro.PageSize = command.PageSize;
                dataFiltro.CurrentPage = command.Page;
                // ToDictionary throws if two sort descriptors name the same member; each member
                // maps to ASC or DESC.
                dataFiltro.ListSorting = command.SortDescriptors.ToDictionary(x => x.Member, x => x.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? "ASC" : "DESC");
            }
            return dataFiltro;
        }

        private string GetRequestSituation(short situacao) 
        {
            var result = "";
            // Codes 0 to 3 map to status labels, and any other code yields an empty string.
            switch (situacao)
            {
                case 0:
                    result = "Pendente";
                    break;
                case 1:
                    result = "Em Processamento";
                    break;
                case 2:
                    result = "Finalizado com sucesso";
                    break;
                case 3:
                    result = "Finalizado com erro";
                    break;
                default:
                    result = "";
                    break;
            }
            return result;
        }
    }

}
