/*
 * Supplies the option lists and JSON data behind the processed-documents screens: fixed status
 * lists for the document and job filters, an in-memory re-sort of a document list driven by the
 * grid's sort descriptors, helpers that read event and item fields out of document XML, and AJAX
 * actions that feed combo boxes. The printer, print-server and correction-letter reason lists are
 * loaded from services on the first request of a session and kept under Session keys. Later
 * requests in the same session reuse those lists, so changes made elsewhere are not seen until the
 * key is cleared. The printer action also narrows the cached list per user on every call.
 */
using eMonitor.Helpers;
using eMonitor.Models;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.Services.Business.EventReasons;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;
using Telerik.Web.Mvc;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Web.Mvc;
using System.Security.Cryptography;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Data;
using System.Dynamic;
using Newtonsoft.Json;
using ICSharpCode.SharpZipLib.Zip;
using System.Security.Claims;
using JalvaTec.eForms.Services;
using Microsoft.Owin.Security;
using TORRELIO.eForms.CstatHelper;

namespace eMonitor.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        /// <summary>
        /// Busca todos os status do documento
        /// </summary>
        /// <returns>Lista com todos os status do documento</returns>
        private IEnumerable<DocumentStatusModel> LoadStatusDefault()
        {
            var status = new[]
            {
                new DocumentStatusModel{Id = 21, Description = "Todos"},
                new DocumentStatusModel{Id = 128, Description = "Aguardando liberação da placa"},
                new DocumentStatusModel{Id = 172, Description = "Alteração do pagamento do serviço de transporte"},
                new DocumentStatusModel{Id = 0, Description = "Autorizado"},
                new DocumentStatusModel{Id = 90, Description = "Autorizado fora do prazo"},
                new DocumentStatusModel{Id = 32, Description = "Anulado"},
                new DocumentStatusModel{Id = 34, Description = "Anulador"},
                new DocumentStatusModel{Id = 111, Description = "Atualizado automaticamente"},
                new DocumentStatusModel{Id = 132, Description = "Averbação para Exportação"},
                new DocumentStatusModel{Id = 40, Description = "Bloqueado"},
                new DocumentStatusModel{Id = 1, Description = "Cancelado"},
                new DocumentStatusModel{Id = 91, Description = "Cancelado fora do prazo"},
                new DocumentStatusModel{Id = 62, Description = "Cancelamento abortado"},
                new DocumentStatusModel{Id = 208, Description = "Canc. de Conciliação financeira"},
                new DocumentStatusModel{Id = 205, Description = "Canc. de Insucesso"},
                new DocumentStatusModel{Id = 120, Description = "Canc. de Prorrogação 1º prazo aprovado"},
                new DocumentStatusModel{Id = 121, Description = "Canc. de Prorrogação 2º prazo aprovado"},
                new DocumentStatusModel{Id = 116, Description = "Canc. de Prorrogação 1º prazo solicitado"},
                new DocumentStatusModel{Id = 117, Description = "Canc. de Prorrogação 2º prazo solicitado"},
                new DocumentStatusModel{Id = 230, Description = "Canc. da Vinculação do Pagamento CT-e"},
                new DocumentStatusModel{Id = 144, Description = "Carta de Correção"},
                new DocumentStatusModel{Id = 80, Description = "Ciência da operação"},
                new DocumentStatusModel{Id = 207, Description = "Conciliação financeira"},
                new DocumentStatusModel{Id = 79, Description = "Confirmação da operação"},
                new DocumentStatusModel{Id = 3, Description = "Denegado"},
                new DocumentStatusModel{Id = 82, Description = "Desconhecimento da operação"},
                new DocumentStatusModel{Id = 27, Description = "DPEC Autorizado"},
                new DocumentStatusModel{Id = 24, Description = "DPEC em Andamento"},
                new DocumentStatusModel{Id = 28, Description = "DPEC Rejeitado"},
                new DocumentStatusModel{Id = 31, Description = "DPEC Abortado"},
                new DocumentStatusModel{Id = 26, Description = "Duplicidade"},
                new DocumentStatusModel{Id = 99, Description = "Encerrado"},
                new DocumentStatusModel{Id = 85, Description = "Enviado para o auditor"},
                new DocumentStatusModel{Id = 37, Description = "Envio abortado"},
                new DocumentStatusModel{Id = 94, Description = "EPEC Autorizado"},
                new DocumentStatusModel{Id = 98, Description = "EPEC em Andamento"},
                new DocumentStatusModel{Id = 96, Description = "EPEC Abortado"},
                new DocumentStatusModel{Id = 109, Description = "EPEC Bloqueado"},
                new DocumentStatusModel{Id = 108, Description = "EPEC pendente de sincronização"},
                new DocumentStatusModel{Id = 95, Description = "EPEC Rejeitado"},
                new DocumentStatusModel{Id = 72, Description = "Erro não catalogado"},
                new DocumentStatusModel{Id = 74, Description = "Evento processado"},
                new DocumentStatusModel{Id = 138, Description = "Evento autorizado"},
                new DocumentStatusModel{Id = 9, Description = "Falha de Schema"},
                new DocumentStatusModel{Id = 4, Description = "Impresso"},
                new DocumentStatusModel{Id = 137, Description = "Impressão automática bloqueada pelo ERP"},
                new DocumentStatusModel{Id = 30, Description = "Impresso em Contingência DPEC"},
                new DocumentStatusModel{Id = 97, Description = "Impresso em Contingência EPEC"},
                new DocumentStatusModel{Id = 19, Description = "Impresso em Contingência FS"},
                new DocumentStatusModel{Id = 29, Description = "Impresso em Contingência FSDA"},
                new DocumentStatusModel{Id = 101, Description = "Impresso em contingência MDFe"},
                new DocumentStatusModel{Id = 233, Description = "Impresso em Contingência OFFLINE"},
                new DocumentStatusModel{Id = 78, Description = "Impresso em contingência SVC"},
                new DocumentStatusModel{Id = 105, Description = "Inconsistência fiscal AD-e"},
                new DocumentStatusModel{Id = 106, Description = "Inconsistência fiscal Auditor NF-e"},
                new DocumentStatusModel{Id = 6, Description = "Inserido no Cold"},
                new DocumentStatusModel{Id = 204, Description = "Insucesso"},
                new DocumentStatusModel{Id = 7, Description = "Inutilizado"},
                new DocumentStatusModel{Id = 25, Description = "Não Impresso"},
                new DocumentStatusModel{Id = 81, Description = "Operação não realizada"},
                new DocumentStatusModel{Id = 175, Description = "Pagamento da operação de transporte"},
                new DocumentStatusModel{Id = 114, Description = "Ped. de Prorrogação 1º prazo solicitado"},
                new DocumentStatusModel{Id = 115, Description = "Ped. de Prorrogação 2º prazo solicitado"},
                new DocumentStatusModel{Id = 118, Description = "Ped. de Prorrogação 1º prazo aprovado"},
                new DocumentStatusModel{Id = 119, Description = "Ped. de Prorrogação 2º prazo aprovado"},
                new DocumentStatusModel{Id = 38, Description = "Pendente de envio"},
                new DocumentStatusModel{Id = 39, Description = "Pendente de retorno"},
                new DocumentStatusModel{Id = 2, Description = "Rejeitado"},
                new DocumentStatusModel{Id = 5, Description = "Reimpresso"},
                new DocumentStatusModel{Id = 36, Description = "Retorno abortado"},
                new DocumentStatusModel{Id = 83, Description = "Sem eventos"},
                new DocumentStatusModel{Id = 84, Description = "Sem eventos de manifestação do destinatário"},
                new DocumentStatusModel{Id = 33, Description = "Substituído"},
                new DocumentStatusModel{Id = 35, Description = "Substituidor"},
                new DocumentStatusModel{Id = 142, Description = "Tentativas de sincronização do EPEC esgotadas"},
                new DocumentStatusModel{Id = 229, Description = "Vinculação do Pagamento CT-e"}
            };

            // Returned as IEnumerable, so callers see a read-only sequence even though the backing
            // array is mutable.
            return status;
        }

        /// <summary>
        /// Preenche os status no filtro avançado para a recuperação de arquivo do processa
        /// </summary>
        /// <returns>lista com os status</returns>
        private IEnumerable<DocumentStatusModel> LoadStatusFilterJob()
        {
            var status = new[]
            {
                new DocumentStatusModel { Id = 21, Description = "Todos" },
                new DocumentStatusModel { Id = 8, Description = "Erro" },
                new DocumentStatusModel { Id = 38, Description = "Pendente de envio" },
                new DocumentStatusModel { Id = 23, Description = "Processado" },
            };

            return status;
        }
        /// <summary>
        /// Ordena os documentos antes de renderizar a página.
        /// </summary>
        /// <param name="documents">documentos a serem ordenados antes de serem exibidos</param>
        /// <returns>os documentos devidamente ordenados</returns>
        private List<LogDocumentForActionVO> GetSortDocuments(List<LogDocumentForActionVO> documents)
        {
            // With no sort descriptors the else branch applies a default order, so the page always
            // gets a deterministic order.
            if (_command.SortDescriptors.Count > 0)
            {
                // Each descriptor re-sorts the whole current list. LINQ OrderBy is stable, so the
                // last descriptor becomes the primary key and earlier ones survive only as
                // tie-breakers. For example, sorting by serie and then by dest leaves rows ordered
                // by Dest, with rows of equal Dest still in Serie order.
                foreach (SortDescriptor item in _command.SortDescriptors)
                {
                    // Lower-cased so the match ignores the casing of the grid's member name; any
                    // name not in the switch leaves the list untouched.
                    var order = item.Member.ToLower();
                    switch (order)
                    {
                        case "serie":
                            // Converting to Int64 compares values numerically, so 9 comes before
                            // 10 even when the values are stored as text, where "10" would sort
                            // first. A value that cannot be converted makes the conversion throw.
                            documents = (item.SortDirection == ListSortDirection.Ascending) ? documents.OrderBy(x => Convert.ToInt64(x.Serie)).ToList() : documents.OrderByDescending(x => Convert.ToInt64(x.Serie)).ToList();
                            break;
                        case "docnumber":
                            documents = (item.SortDirection == ListSortDirection.Ascending) ? documents.OrderBy(x => Convert.ToInt64(x.DocNumber)).ToList() : documents.OrderByDescending(x => Convert.ToInt64(x.DocNumber)).ToList();
                            break;
                        case "dest":
                            documents = (item.SortDirection == ListSortDirection.Ascending) ? documents.OrderBy(x => x.Dest).ToList() : documents.OrderByDescending(x => x.Dest).ToList();
                            break;
                        case "cold":
                            documents = (item.SortDirection == ListSortDirection.Ascending) ? documents.OrderBy(x => x.Cold).ToList() : documents.OrderByDescending(x => x.Cold).ToList();
                            break;
                        case "printed":
                            documents = (item.SortDirection == ListSortDirection.Ascending) ? documents.OrderBy(x => x.Printed).ToList() : documents.OrderByDescending(x => x.Printed).ToList();
                            break;
                        case "lastinteraction":
                            // DocumentId is a secondary key in ascending order even when the
                            // primary direction is descending, so rows with equal LastInteraction
                            // keep a fixed order between requests.
                            documents = (item.SortDirection == ListSortDirection.Ascending) ? documents.OrderBy(x => x.LastInteraction).ThenBy(x => x.DocumentId).ToList() : documents.OrderByDescending(x => x.LastInteraction).ThenBy(x => x.DocumentId).ToList();
                            break;
                        case "emissiondate":
                            // Same pattern as lastinteraction: equal emission dates fall back to
                            // ascending DocumentId in both directions.
                            documents = (item.SortDirection == ListSortDirection.Ascending) ? documents.OrderBy(x => x.EmissionDate).ThenBy(x => x.DocumentId).ToList() : documents.OrderByDescending(x => x.EmissionDate).ThenBy(x => x.DocumentId).ToList();
                            break;
                    }
                }
            }
            else
            {
                // Default order puts the most recent LastInteraction first, and ties go to the
                // lower DocumentId.
                documents = documents.OrderByDescending(x => x.LastInteraction).ThenBy(n => n.DocumentId).ToList();
            }


            return documents;
        }

        #region "Json/Ajax"

        private string getEventId(string xml)
        {
            // Parsing the whole string means malformed XML throws here, before any lookup.
            var _xmlDocument = XDocument.Parse(xml);
            // The result is the Id attribute of the infEvento element.
            var id = _xmlDocument.FindElement("infEvento").FindAttribute("Id").Value;
            return id;
        }

        private List<ProcessedDocumentsRequestOfExtensionItemModel> getItemDetail(string xml)
        {
            // Starts empty, so a document with no det children returns an empty list instead of
            // null.
            List<ProcessedDocumentsRequestOfExtensionItemModel> listItem = new List<ProcessedDocumentsRequestOfExtensionItemModel>();
            var _xmlDocument = XDocument.Parse(xml);
            // Each det child of infNFe is one line item; the loop maps each one to a model in
            // document order.
            var eventItens = _xmlDocument.FindElement("infNFe").FindChildren("det");
            foreach (var item in eventItens)
            {
                ProcessedDocumentsRequestOfExtensionItemModel _item = new ProcessedDocumentsRequestOfExtensionItemModel();

                // Reads the nItem attribute of det and the text of its xProd and qCom children;
                // values are copied as strings with no numeric parsing.
                _item.nItem = item.FindAttribute("nItem").Value;
                _item.itemName = item.FindChild("xProd").Value;
                _item.itemQtd = item.FindChild("qCom").Value;

                listItem.Add(_item);
            }

            return listItem;
        }

        public JsonResult ComboBoxPrinterAjaxBind()
        {
            // Resolved on every call because it is needed both to fill the cache and for the
            // per-user lookup below.
            var printerService = (IPrinterService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Printer);

            List<PrinterVO> printers;
            // The printer list is fetched only once per session; later calls skip this block and
            // read the cached list.
            if (Session[eMonitor.Helpers.SessionKeys.Printers] == null)
            {
                DocumentsFilterModel filter = (DocumentsFilterModel)Helpers.Helper.GetPreviousFilter("DocumentsFilterModel") ??
                                                new DocumentsFilterModel(LoadJobs())
                                                { StatusId = 21 };

                // The print-server flag is true when the ERP print service path is non-blank.
                var isPrintServer = !string.IsNullOrWhiteSpace(GetPathErpPrintService());

                Session[eMonitor.Helpers.SessionKeys.Printers] = printerService.GetPrinters(filter.RequirePrinterSelection, isPrintServer, filter.AllowDisplayPrinterOnlyLinkedUser, false);
            }

            // The cast uses as, so a Session value of any other type yields null here.
            printers = Session[eMonitor.Helpers.SessionKeys.Printers] as List<PrinterVO>;
            var user = Helpers.Helper.GetCurrentUser();

            // Applied after the cache on every call, so the stored session list is left as fetched
            // and only the returned data is narrowed.
            if (user.Config.Fields.AllowDisplayPrinterOnlyLinkedUser)
            {
                var printerId = printerService.GetPrinterKeyByUserId(user.Id);

                // Keeps printers whose id equals the key linked to the user, or -1. For example, a
                // user linked to key 5 sees printers 5 and -1 only.
                printers = printers.FindAll(x => x.id.IsIn(printerId, -1));
            }

            // AllowGet lets this action answer GET requests with JSON, which MVC refuses by
            // default.
            return new JsonResult { Data = new SelectList(printers, "id", "name"), JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        [HttpPost]
        public ActionResult ComboBoxPrintServerAjaxBind()
        {
            List<FormConnectionVO> printers;
            // Print-server connections are cached per session the same way as printers, with no
            // per-user filtering.
            if (Session[eMonitor.Helpers.SessionKeys.PrintServer] == null)
            {
                var printerService =
                    (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);

                Session[eMonitor.Helpers.SessionKeys.PrintServer] = printerService.GetAllFormsConnections();
            }

            printers = Session[eMonitor.Helpers.SessionKeys.PrintServer] as List<FormConnectionVO>;

            // The default JSON behavior applies here, which suits this POST-only action.
            return new JsonResult { Data = new SelectList(printers, "id", "name") };
        }

        [HttpPost]
        public ActionResult ComboBoxCCeReason()
        {
            List<EventReasonsVO> reason;

            // The reason list, placeholder included, is built once per session and reused
            // afterwards.
            if (Session[eMonitor.Helpers.SessionKeys.CCeReasons] == null)
            {
                var eventReasonService = (IEventReasonsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventReasons);

                var teste = new List<EventReasonsVO>();
                // An Id 0 placeholder entry goes first, so the combo box opens on a prompt and not
                // on a real reason.
                teste.Add(new EventReasonsVO
                {
                    Id = 0,
                    Name = "Selecione um motivo"
                });
                // Service reasons follow the placeholder in the order the service returns them.
                teste.AddRange(eventReasonService.FindAllEventReasons());
                Session[eMonitor.Helpers.SessionKeys.CCeReasons] = teste;
            }

            reason = Session[eMonitor.Helpers.SessionKeys.CCeReasons] as List<EventReasonsVO>;
            var _selectList = new SelectList(reason, "id", "name");

            return new JsonResult { Data = _selectList };
        }

        public ActionResult ShowCCeReasons()
        {
            var useEventReason = false;

            var configService = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            // When no general settings are stored, a default settings object is used in place of
            // null.
            var config = configService.GetConfig<ConfigGeneralSettingsVO>(ParametersType.ParametersGeneralSettings) ?? new ConfigGeneralSettingsVO();
            // Reasons are loaded only when the setting is on, and the service is not called
            // otherwise.
            if (config.UseEventReason)
            {
                var eventReasonService = (IEventReasonsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventReasons);
                var reasons = eventReasonService.FindAllEventReasons();
                // The result is true only when the setting is on and at least one reason exists.
                // An enabled setting with an empty reason list still returns false.
                if (reasons.Count > 0)
                    useEventReason = true;
            }
            return new JsonResult { Data = useEventReason };
        }
        #endregion
    }
}
