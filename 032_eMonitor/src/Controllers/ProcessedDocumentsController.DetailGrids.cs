/*
 * Backs the detail panels of the processed-documents screen: the message grid, the ICMS extension
 * request events, the per-job column settings, and helpers that turn extension items into
 * "item;quantity" text and parse them back. Each filter action builds a list, stores it in session
 * and returns an empty result. The matching GridAction bind action later reads the same session
 * key, so the filter call has to come first, and each new filter replaces the list shown before.
 * The detail action parses a stored event XML and picks a partial view by the event type code.
 * Column settings come from the job's profile when it has one, and otherwise from the current
 * user's config.
 */
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;
using TORRELIO.Certificado.Sdk.Gerenciamento;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.PowerBIReport;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Config;
using JalvaTec.eForms.VO.Monitor;
using JalvaTec.eFormsMessages;
using JalvaTec.Services;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Validation;
using System.Text;
using eMonitor.Models;
using eMonitor.Helpers;
using System.Text.RegularExpressions;
using System.Web;
using System.Security;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using Telerik.Web.Mvc;
using Telerik.Web.Mvc.UI;
using Newtonsoft.Json;
using System.Xml.Linq;
using System.Xml.XPath;

namespace eMonitor.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {

        public ActionResult FilterEvents(int filterID, long documentId)
        {
            var logDocumentManager = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            UserEntityDTO user = Helper.GetCurrentUser();
            List<long> jobIdList = new List<long>();
            jobIdList = user.JobIdList.Select(x => (long)x).ToList();
            // The lookup is limited to the current user's job ids, so for a document outside those
            // jobs the result, or its DocKey, may be null, and the null-conditional chain below
            // then yields null strings.
            var logsDocumentMonitor = logDocumentManager.FindLogDocumentStatus(documentId, jobIdList);
            // These are two-character slices of the key with its prefix removed, taken at offset
            // 20 and at offset 0. A non-null key shorter than 22 characters makes Substring throw.
            string state = logsDocumentMonitor?.DocKey?.RemoveDocumentKeyPrefix()?.Substring(20, 2);
            string docModelType = logsDocumentMonitor?.DocKey?.RemoveDocumentKeyPrefix()?.Substring(0, 2);
            // Convert.ToInt32 turns a null string into 0, so a missing key gives model type 0
            // rather than an exception. Non-numeric text would still throw.
            int intDocModelType = Convert.ToInt32(docModelType);

            List<DocumentsDetailMessageModel> detailMesssages = LoadDocumentMessage(logDocumentManager, documentId, state, intDocModelType);

            // -1 keeps every message, 0 keeps only informative ones and 1 keeps only errors. Any
            // other value leaves the session untouched, so the grid keeps showing the previous
            // filter's list.
            switch (filterID)
            {
                case -1:
                    Session.Add(SessionKeys.DetailMessages, detailMesssages);
                    break;
                case 0:
                    Session.Add(SessionKeys.DetailMessages, detailMesssages.Where(x => x.MessageType == MessageType.Informative).ToList());
                    break;
                case 1:
                    Session.Add(SessionKeys.DetailMessages, detailMesssages.Where(x => x.MessageType == MessageType.Error).ToList());
                    break;
            }

            return new EmptyResult();
        }

        [GridAction]
        public ActionResult GridDetailMessageAjaxBind()
        {
            // A missing or wrongly typed session entry binds as an empty grid instead of failing.
            return new JsonResult()
            {
                Data = new GridModel<DocumentsDetailMessageModel>(Session[SessionKeys.DetailMessages] as List<DocumentsDetailMessageModel> ?? new List<DocumentsDetailMessageModel>())
            };
        }

        public ActionResult GetRequestOfExtension(long documentId)
        {
            var model = new RequestOfExtensionDetailModel(){DocumentId = documentId};
            return PartialView("_RequestOfExtensionDetail", model);
        }

        public ActionResult FilterEventRequestExtension(int filterEventId, long documentId)
        {
            EventEnum [] eventsTypes;

            // Each code 15 to 18 selects a request or cancellation event together with its
            // response, so the grid shows both halves of the exchange. Any other code passes an
            // empty event array.
            switch (filterEventId)
            {
                case 15:
                    eventsTypes = new EventEnum[]
                    {
                        EventEnum.NFeRequestOfExtensionFirstTime,
                        EventEnum.NFeResponseOfRequestOfExtensionFirstTime
                    };
                    break;
                case 16:
                    eventsTypes = new EventEnum[]
                    {
                        EventEnum.NFeRequestOfExtensionSecondTime,
                        EventEnum.NFeResponseOfRequestOfExtensionSecondTime
                    };
                    break;
                case 17:
                    eventsTypes = new EventEnum[]
                    {
                        EventEnum.NFeCancelOfRequestOfExtensionFirstTime, 
                        EventEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTime
                    };
                    break;
                case 18:
                    eventsTypes = new EventEnum[]{
                        EventEnum.NFeCancelOfRequestOfExtensionSecondTime, 
                        EventEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTime
                    };
                    break;
                default:
                    eventsTypes = new EventEnum[]{};
                    break;
            }

            var serviceEvent = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);
            // Rows are sorted by the real date before it is turned into "dd/MM/yyyy HH:mm:ss"
            // text, so the order does not depend on string comparison.
            var eventList = serviceEvent.FindEventsByLog(documentId, eventsTypes)
                .OrderBy(x => x.EventDate)
                .Select(x => new EventListModel()
                {
                    EventId = x.EventID,
                    ProcessDataId = x.ProcessDataID,
                    EventType = x.TpEvento,
                    EventTypeDescription = ((EventEnum)x.TpEvento).GetDescription(),
                    EventDate = x.EventDate.ToString("dd/MM/yyyy HH:mm:ss"),
                    Sequential = x.NSeq.ToString(),
                    NumberProtocol = x.NProt.ToString()
                }).ToList();

            // Read back by GridDetailRequestOfExtensionAjaxBind under the same key.
            Session.Add(SessionKeys.RequestOfExtensionFilter, eventList);

            return new EmptyResult();
        }

        [GridAction]
        public ActionResult GridDetailRequestOfExtensionAjaxBind()
        {
            return new JsonResult()
            {
                Data = new GridModel<EventListModel>(Session[SessionKeys.RequestOfExtensionFilter] as List<EventListModel> ?? new List<EventListModel>())
            };
        }

        public ActionResult GetRequestExtensionDetail(long processDataId, int eventType)
        {
            var processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            var documentLegacyXml = processService.GetDocumentLegacyFromProcessData(processDataId); 

            // Namespaces are stripped first so that the lookups below can match elements by local
            // name alone.
            var doc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(documentLegacyXml));
            switch (eventType)
            {
                // Codes 15/16 are requests, 17/18 are cancellations of requests, 19/20 are answers
                // to requests and 21/22 are answers to cancellations. Each pair shares a view
                // model and a partial view.
                case 15:
                case 16:
                    var model = new RequestOfExtensionFirstDetailModel();
                    model.DescEvento = doc.FindElement("descEvento").ValueOrDefault();
                    model.NProt = doc.FindElement("nProt").ValueOrDefault();
                    var itens = doc.FindElements("itemPedido");
                    foreach (var item in itens)
                    {
                        var i = new RequestOfExtensionFirstListDetailModel();
                        i.NumItem = item.FindAttribute("numItem").ValueOrDefault();
                        i.QtdeItem = item.FindChild("qtdeItem").ValueOrDefault();
                        model.Items.Add(i);
                    }
                    return PartialView("_RequestOfExtensionFirstDetail", model);
                case 17:
                case 18:
                    var model2 = new RequestOfExtensionCancelFirstDetailModel();
                    model2.DescEvento = doc.FindElement("descEvento").ValueOrDefault();
                    model2.IdPedido = doc.FindElement("idPedidoCancelado").ValueOrDefault();
                    model2.NProt = doc.FindElement("nProt").ValueOrDefault();
                    return PartialView("_RequestOfExtensionCancelFirstDetail", model2);
                case 19:
                case 20:
                    var model3 = new RequestOfExtensionFirstAnswerDetailModel();
                    model3.DescEvento = doc.FindElement("descEvento").ValueOrDefault();
                    model3.IdPedido = doc.FindElement("idPedido").ValueOrDefault();
                    // Only an exact "0" maps to the after-deadline text, so a missing statPrazo is
                    // shown as within the deadline.
                    model3.StatPrazo = doc.FindElement("statPrazo").ValueOrDefault() == "0" ? "0 - Após o prazo" : "1 - Dentro do prazo";
                    var itens2 = doc.FindElements("itemPedido");
                    foreach (var item in itens2)
                    {
                        var i = new RequestOfExtensionFirstAnswerListDetailModel();
                        i.NumItem = item.FindAttribute("numItem").ValueOrDefault();
                        // Only "1" counts as granted. Any other value, including a missing
                        // element, is shown as "2 - Indeferido".
                        i.StatPedido = item.FindChild("statPedido").ValueOrDefault() == "1" ? "1 - Deferido" : "2 - Indeferido";
                        i.JustStatus = item.FindChild("justStatus").ValueOrDefault();
                        model3.Items.Add(i);
                    }
                    return PartialView("_RequestOfExtensionFirstAnswerDetail", model3);
                case 21:
                case 22:
                    var model4 = new RequestOfExtensionCancelFirstAnswerDetailModel();
                    model4.DescEvento = doc.FindElement("descEvento").ValueOrDefault();
                    model4.IdPedido = doc.FindElement("idPedido").ValueOrDefault();
                    model4.StatPedido = doc.FindElement("statCancPedido").ValueOrDefault() == "1" ? "1 - Deferido" : "2 - Indeferido";
                    model4.JustStatus = doc.FindElement("justStatus").ValueOrDefault();
                    return PartialView("_RequestOfExtensionCancelFirstAnswerDetail", model4);
                default:
                    // An unknown event type renders the answer view with an empty model rather
                    // than raising an error.
                    return PartialView("_RequestOfExtensionFirstAnswerDetail", new RequestOfExtensionFirstAnswerDetailModel());
            }
        }

        public ActionResult Help()
        {
            ViewBag.Version = RegConfig.Instance.SystemVersion;
            return PartialView("_Help");
        }

        public EmptyResult Clear()
        {
            Session.Remove(SessionKeys.Data);
            return new EmptyResult();
        }

        private FieldsVO FieldsByJobId(long jobId)
        {
            UserEntityDTO currentUser = Helper.GetCurrentUser();
            int profileId = 0;            

            if (jobId > 0)
            {
                // Indexing [0] throws when no job row matches, unlike GetGridHiddenColumns, which
                // falls back to the user's fields.
                DataRow row = Helper.GetJobs(true).Select(string.Format("ID = {0}", jobId))[0];
                // A blank PROFILEID counts as 0, which sends the lookup to the current user's
                // configuration.
                profileId = !string.IsNullOrWhiteSpace(Convert.ToString(row["PROFILEID"])) ? Convert.ToInt32(row["PROFILEID"]) : 0;
            }
            
            if (profileId > 0)
            {
                var profile = Helper.GetProFile(profileId);
                return profile.Config.Fields;
            }
            else
            {
                return currentUser.Config.Fields;
            }                  
        }

        public JsonResult GetGridHiddenColumns(int jobId)
        {
            Dictionary<string, string> returnInfo = new Dictionary<string, string>();
            UserEntityDTO currentUser = Helper.GetCurrentUser();
            // A job id that matches no row gives a null row and profile 0, so the user's own field
            // settings are used.
            DataRow row = Helper.GetJobs(true).Select(string.Format("ID = {0}", jobId)).FirstOrDefault();
            int profileId = row != null && !string.IsNullOrWhiteSpace(Convert.ToString(row["PROFILEID"])) ? Convert.ToInt32(row["PROFILEID"]) : 0;

            FieldsVO fields = null;

            if (profileId > 0)
            {
                var profile = Helper.GetProFile(profileId);
                fields = profile.Config.Fields;
            }
            else
            {
                fields = currentUser.Config.Fields;
            }

            // Each value is the flag's ToString text, keyed by the short names the grid script
            // reads.
            returnInfo.Add("Dest", fields.AllowDisplayColumnFilterDest.ToString());
            returnInfo.Add("ErpControl", fields.AllowDisplayErpControlColumn.ToString());
            returnInfo.Add("LastRejection", fields.AllowDisplayColumnLastRejectionOfTheDocument.ToString());
            returnInfo.Add("EmitCNPJ", fields.AllowDisplayEmitCNPJColumn.ToString());
            returnInfo.Add("TotalValueDFe", fields.AllowColumnISIBSCBSEmission.ToString());

            // AllowGet is required because MVC rejects JSON responses to GET requests by default.
            return Json(returnInfo, JsonRequestBehavior.AllowGet);
        }

        #region RequestOfExtenion
        private string getItens(string xml)
        {
            StringBuilder line = new StringBuilder();
            // Only XML that begins exactly with "<evento " followed by a space is parsed. Anything
            // else returns an empty string.
            if (xml.StartsWith("<evento "))
            {
                var doc = XDocument.Parse(xml);
                // Each item becomes one line, "numItem;qtdeItem" plus a newline. For example,
                // items 1 (qty 10) and 2 (qty 5) give "1;10", newline, "2;5", newline.
                // getRequestOfExtensionItens parses this format.
                var itens = doc.FindElement("detEvento").FindChildren("itemPedido");
                foreach (var item in itens)
                {
                    var numItem = item.FindAttribute("numItem").Value;
                    var qtdeItem = item.FindChild("qtdeItem").Value;
                    line.Append(numItem);
                    line.Append(";");
                    line.Append(qtdeItem);
                    line.Append(Environment.NewLine);
                }
            }
            return line.ToString();
        }

        private bool validadeRequestOfExtensionItens(string line)
        {
            bool validado = false;

            // A line with no semicolon is always invalid, which includes an empty line.
            if (line.Contains(";"))
            {
                // Letters anywhere fail the line. For example, "3;abc" is rejected.
                validado = !contemLetras(line);
                // The list includes '-' and ',', so "3;-1" and "3;1,5" are rejected, while '.' is
                // absent, so "3;12.5" passes.
                var strCharEspecial = @"\|!#$%&/()=?»«@£§€{}-'<>_,*";
                foreach (char c in strCharEspecial)
                {
                    if (line.Contains(c))
                        validado = false;
                }
            }

            return validado;
        }

        public bool contemLetras(string texto)
        {
            // Char.IsLetter accepts any Unicode letter, not only ASCII, so accented characters
            // also fail validation.
            if (texto.Where(c => Char.IsLetter(c)).Count() > 0)
                return true;
            else
                return false;
        }

        private List<RequestOfExtensionItens> getRequestOfExtensionItens(string itens)
        {
            List<RequestOfExtensionItens> lista = new List<RequestOfExtensionItens>();
            // StringReader.ReadLine does not return an empty final line after a trailing newline,
            // so text produced by getItens parses without an extra blank line. An empty input
            // gives an empty list.
            using (StringReader reader = new StringReader(itens))
            {
                string line = string.Empty;
                do
                {
                    line = reader.ReadLine();
                    if (line != null)
                    {
                        var validado = validadeRequestOfExtensionItens(line);
                        // The first invalid line aborts the whole parse, and no partial list is
                        // returned.
                        if (!validado)
                            throw new Exception("Formação dos itens da prorrogação de ICMS inválida");

                        // Validation only requires at least one semicolon. For "1;2;3" the first
                        // two parts are kept as item "1" and quantity "2", and the rest is
                        // ignored.
                        var local = line.Split(';');

                        var request = new RequestOfExtensionItens();
                        request.nItem = local[0];
                        request.itemQtd = local[1];                      

                        lista.Add(request);
                    }
                } while (line != null);
            }

            return lista;
        }
        #endregion RequestOfExtenion
    }
}
