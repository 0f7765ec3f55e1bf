/*
 * Serves the log screens for one document or process (messages, events and extension events) and a
 * report export. Each screen has a view action that loads its starting data and a matching Get
 * action that queries a service and passes the list to a grid helper. View actions log failures
 * and render the Error view. Get actions log failures and return JSON with success set to false
 * and the exception message. Export fills a filter, loads the search result into a PowerBI report
 * table between BeginUpdate and EndUpdate, and returns the report URL.
 */
using JalvaTec.eForms.WebConfigSection.SettingSection;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using JalvaTec.eForms.Security.Claims.Authentication;
using JalvaTec.eForms.Services.DataContract.API.Enum;
using Telerik.Web.Mvc;
using JalvaTec.eForms.PowerBIReport;
using System.Data;
using JalvaTec.eForms.Errors;
using System;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.Security.Configurations;
using eMonitor.Models;
using JalvaTec.eForms.VO.Authentication;


namespace eMonitor.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        #region Messages
        [AuthenticationViewBag]
        [GET("LogDocuments/Messages")]
        public ActionResult Messages(long DocumentId)
        {
            try
            {
                // Each option code is parsed with Convert.ToInt64, so a code that is not numeric
                // throws and the catch renders the Error view instead of the page.
                ViewBag.StatusOptions = this.LogDocumentStatusEnumService.FillOptions().Items.Select(m => new { Value = Convert.ToInt64(m.Code), Text = m.Description }).CastToJsonResult();
                ViewBag.ProcessLogDocStatusTypeOptions = this.ProcessLogDocStatusOptionsSearch.Items.Select(m => new { Value = Convert.ToInt64(m.Code), Text = m.Description }).CastToJsonResult();
                // The view gets the same document id that GetMessages later takes as its
                // parameter.
                ViewBag.DocumentId = DocumentId;
                return View();
            }
            catch (Exception e)
            {
                LogService.Error(base.LoginModel, "ProcessedDocumentsController.Message(): O consulta não realizada.", e);
                return base.View("Error", new HandleErrorInfo(e, "ProcessedDocumentsController", "Message"));
            }
        }

        [GET]
        [Authentication, ResourceAuthorize(ApplicationResource.ResourceId.MonitorMensagens)]
        public async Task<ActionResult> GetMessages(long DocumentId)
        {
            try
            {
                var message = this.DocumentsDetailMessageService.SearchByDocumentId(DocumentId);

                // ToList runs the search once and hands a complete list to the grid helper.
                return ReturnDocumentsDetailMessageModel(message.ToList());
            }
            catch (Exception ex)
            {
                LogService.Error(base.LoginModel, "ProcessedDocumentsController -> GetMessages()", ex);
                return Json(new
                {
                    success = false,
                    message = ex.Message
                }, JsonRequestBehavior.AllowGet);
            }
        }
        #endregion

        #region Events
        [GET("LogDocuments/Envents")]
        [AuthenticationViewBag]
        public ActionResult Events(long ProcessId)
        {
            try
            {
                // The view model is the process record fetched by id, and GetEvents reloads the
                // events for the same process id.
                NewProcessVO item = this.NewProcessService.FetchByProcessId(ProcessId);
                return View(item);
            }
            catch (Exception exception)
            {
                LogService.Error(LoginModel, "ProcessedDocumentsController > Events(): " + exception);
                return View("Error", new HandleErrorInfo(exception, "ProcessedDocumentsController", "Messages"));
            }
        }

        [GET]
        [Authentication, ResourceAuthorize(ApplicationResource.ResourceId.MonitorEventos)]
        public async Task<ActionResult> GetEvents(long ProcessId)
        {
            try
            {
                var message = this.EventsService.SearchByProcessData(ProcessId);

                // Events with EventID 0 or less are dropped, and only the newest event of each
                // type is kept. For example, type A at 10:00 and 11:00 plus one type B event
                // yields two rows: A at 11:00 and B. OrderByDescending is stable, so when
                // timestamps tie, the event that comes first in the service result wins.
                var processLastEvents = message.Where(x => x.EventID > 0).GroupBy(g => g.TpEvento).Select(v => v.OrderByDescending(o => o.DHRegEvento).FirstOrDefault());

                return ReturnEventsModelGrid(processLastEvents.ToList());
            }
            catch (Exception ex)
            {
                LogService.Error(base.LoginModel, "ProcessedDocumentsController -> GetEvents()", ex);
                return Json(new
                {
                    success = false,
                    message = ex.Message
                }, JsonRequestBehavior.AllowGet);
            }
        }
        #endregion

        #region Extension
        [AuthenticationViewBag]
        [GET("LogDocuments/Extension")]
        public ActionResult Extension(long ProcessId)
        {
            try
            {
                // The same process lookup as Events is used, so both pages receive an identical
                // model for a given id.
                NewProcessVO newProcessVO = this.NewProcessService.FetchByProcessId(ProcessId);

                return View(newProcessVO);
            }
            catch (Exception ex)
            {
                LogService.Error(base.LoginModel, "ProcessedDocumentsController.Extension(): O consulta não realizada.", ex);
                return View("Error", new HandleErrorInfo(ex, "ProcessedDocumentsController", "Extension"));
            }
        }

        [GET]
        [Authentication, ResourceAuthorize(ApplicationResource.ResourceId.MonitorEventos)]
        public async Task<ActionResult> GetExtension(long ProcessId)
        {
            try
            {
                var message = this.EventsService.SearchByProcessData(ProcessId);

                // Only events of type 110112 are kept, grouped by ProcessDataID rather than by
                // type, which gives one row per process-data record holding its newest such event.
                var eventExtension = message.Where(x => x.EventID > 0 && x.TpEvento == 110112).GroupBy(g => g.ProcessDataID).Select(v => v.OrderByDescending(o => o.DHRegEvento).FirstOrDefault());

                return ReturnEventExtensionModelGrid(eventExtension.ToList());
            }
            catch (Exception ex)
            {
                LogService.Error(base.LoginModel, "ProcessedDocumentsController -> GetEvents()", ex);
                return Json(new
                {
                    success = false,
                    message = ex.Message
                }, JsonRequestBehavior.AllowGet);
            }
        }
        #endregion

        #region Export
        public ActionResult Export(GridCommand grid, string protocols, string Processes, DateTime? beginDate, DateTime? endDate, int? docSeries, int? docNumber, int? lifeCycle, string cnpj, string uF, string XMLDistAPIDFe, bool? checkEntry, bool? checkExit, bool? checkColded, bool? checkPrinted, bool checkStamped, string DocNumbers, string DocSeries, string DocTypes, string ICMSPresumed, string Number, string Origin, string Serie, int? TotalBlocks)
        {
            // The report app is initialised and registered before the lookup, and a null lookup
            // result skips loading data entirely.
            PowerBIReports.Initialize(ReportApp.eMonitor, base.LoginModel.Property.PowerBICommand);
            PowerBIReports.Add(new PowerBIReport(ReportApp.eMonitor, OnPowerBIEvent));
            PowerBIReport reportApp = PowerBIReports.GetReportApp(ReportApp.eMonitor);
            if (reportApp != null)
            {
                // BeginUpdate and EndUpdate bracket the refill of the report's DataTable, which
                // SearchToExport writes into directly.
                reportApp.BeginUpdate(base.LoginModel.UserModel, "anyParameters");
                // The filter combines every request argument with the OnlyMatrix setting taken
                // from the user's login properties.
                NewProcessFilterVO filter = FillFilterVO(base.LoginModel.Property.OnlyMatrix, grid, protocols, Processes, beginDate, endDate, docSeries, docNumber, lifeCycle, cnpj, uF, XMLDistAPIDFe, checkEntry, checkExit, checkColded, checkPrinted, checkStamped, DocNumbers, DocSeries, DocTypes, ICMSPresumed, Number, Origin
                , Serie, TotalBlocks);
                this.NewProcessService.SearchToExport(filter, reportApp.DataTable);
                reportApp.EndUpdate();
            }

            // The URL is built as the "Default" route, then "/Report/", then the integer value of
            // ReportApp.eMonitor, then the user's session id. It is returned even when no report
            // app was found and no data was loaded.
            return Json(base.Url.RouteUrl("Default") + "/Report/" + (int)ReportApp.eMonitor + "/" + base.LoginModel.UserModel.SessionId);
        }
        #endregion
    }
}
