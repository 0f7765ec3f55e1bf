/*
 * Builds document events from monitor requests and hands the resulting event XML to the input
 * connection service. The event actions get their services from the service factories, record the
 * user's action against the document, load the job by its code and check the request input (e-mail
 * lists, delivery keys, access key digit, event sequence). They then ask EventsHelper to build the
 * event and pass it on with a numeric event type code. Failures are written to the event viewer
 * and returned as JSON validation errors, and a FormatException gets a message about the date
 * format instead of the generic one. GenerateCCeComplete also creates a log document row for an
 * unknown key and deletes it again if the event fails, while ValidateNSeq only reads the last
 * event sequence for a key.
 */
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Practices.Unity;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.EventReasons;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Log;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using eMonitor.Helpers;
using eMonitor.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using Telerik.Web.Mvc;
using System.Xml;
using System.Xml.Linq;
using Telerik.Web.Mvc.UI;
using static JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.B2BEmailFields;

namespace eMonitor.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        /// <summary>
        /// Creates a correction event for a document already known to the monitor. No verb
        /// attribute restricts it, so ASP.NET MVC routes any HTTP method to it. The action is
        /// logged before the try block, so it is recorded even when building or sending the event
        /// fails afterwards.
        /// </summary>
        public ActionResult GenerateCCe(int jobId, long documentId, string documentKey, string correctionEvent,
            string dateEvent, short sequenceEvent, int reasonId, string email)
        {
            var inputConnection = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            var processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            var jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var eventReasonsService = (IEventReasonsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventReasons);
            var User = eMonitor.Helpers.Helper.GetCurrentUser();

            JalvaTec.eForms.Services.Business.EventReasons.EventReasonsVO eventReasons = null;

            var logService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
            logService.AddAction(documentId, ActionEnum.CreateCCe, User.UserName, User.Domain);

            try
            {
                var job = jobService.FindTorrelioJobByCode(jobId);

                // A reasonId of 0 or less leaves eventReasons null, and ConvertCCeToEvt receives
                // that null.
                if (reasonId > 0)
                    eventReasons = eventReasonsService.FindEventReasonsById(reasonId);

                var emailsB2BFields = new List<B2BEmailFields>();

                var emailList = (email ?? string.Empty).Split(';').ToList();
                foreach (var eachEmail in emailList)
                {
                    if (!string.IsNullOrWhiteSpace(eachEmail) && !eachEmail.EmailIsValid())
                    {
                        return JsonValidationError($"O e-mail '{eachEmail}' está em um formato inválido.");
                    }

                    if (!string.IsNullOrWhiteSpace(eachEmail))
                        emailsB2BFields.Add(new B2BEmailFields() { Value = eachEmail });
                }

                // Convert.ToDateTime throws FormatException for text it cannot parse, which goes
                // to the first catch. A null dateEvent gives DateTime.MinValue instead of an
                // error.
                var xmlEvent = EventsHelper.ConvertCCeToEvt(documentKey, correctionEvent, Convert.ToDateTime(dateEvent), sequenceEvent, job, eventReasons, emailsB2BFields);
                // The explicit cast throws InvalidCastException when the job is not a
                // TorrelioNfeJobVO, and the generic catch handles it. The type code passed here
                // has to match the event built above.
                inputConnection.CreateEventOnInputConnection((JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO)job, xmlEvent, documentKey, 110110);
                return JsonValidationSucess(string.Empty, "Carta de correção gerada com sucesso.");
            }
            catch (FormatException fex)
            {
                // FormatException is caught before Exception so that it gets the date-format hint.
                // Any FormatException raised inside the try lands here, not only one from the
                // date.
                uUtil.WriteExceptionOnEventViewer(fex, "JalvaTec e-Monitor");
                return JsonValidationError($"Erro ao gerar a carta de correção. Verifique se a Data e Hora do evento foram informados corretamente Ex: YYYY-MM-DDTHH:MM:SS-03:00 (-03:00 - Fuso Horário).");
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                return JsonValidationError($"Erro ao gerar a carta de correção. Verifique os logs de eventos para maiores detalhes.");
            }
        }

        /// <summary>
        /// Creates a delivery-failure event for a CT-e that has an authorized process. Its protocol
        /// number comes from that process's stored XML, and the related keys come from nfKeys. Only
        /// POST requests reach this action.
        /// </summary>
        [HttpPost]
        public ActionResult GenerateInsuccess(long documentId, int jobId, string documentKey, string dateEvent, int sequenceEvent, string justification, string nTentativa, string tpMotivo, string dhTentativaEntrega, string nfKeys, string latitude, string longitude, string hashTentativaEntrega, string dhHashTentativaEntrega)
        {
            var evDescription = EventEnum.CTeInsuccess.GetDescription();
            // The same tpEvent value goes to the converter and to CreateEventOnInputConnection, so
            // the event XML and its registration carry the same type code.
            var tpEvent = 110190;

            var inputConnection = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            var processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            var jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var eventReasonsService = (IEventReasonsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventReasons);
            var User = eMonitor.Helpers.Helper.GetCurrentUser();
            var logService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
            logService.AddAction(documentId, ActionEnum.CreateInsuccess, User.UserName, User.Domain);

            try
            {
                var job = jobService.FindTorrelioJobByCode(jobId);
                // Looks up the process stored with Authorized status for this document. Its AutXml
                // is parsed after RemoveNamespaceFromXml, and nProt is then searched by its plain
                // element name.
                var documentProcessId = processService.GetProcessId(documentId, LogDocumentStatusEnum.Authorized);
                var autorized = processService.GetProcess(documentProcessId);
                XDocument automXml = XDocument.Parse(uUtil.RemoveNamespaceFromXml(autorized.AutXml));
                var protNumber = automXml.FindElement("nProt").ValueOrDefault();

                // The keys are checked only after the process lookup and XML parse. Any error
                // message aborts the request, even when other keys in the list were valid.
                var (InfEntrega, ErrorMessage) = getInfEntregaNfKeys(nfKeys);

                if (!string.IsNullOrEmpty(ErrorMessage))
                    return JsonValidationError(ErrorMessage);

                var xmlEvent = EventsHelper.ConvertInsuccessToEvt(job, documentKey,
                    Convert.ToDateTime(dateEvent), sequenceEvent, justification, nTentativa, tpMotivo, dhTentativaEntrega, InfEntrega,
                    tpEvent, protNumber, latitude, longitude, hashTentativaEntrega, dhHashTentativaEntrega);

                // Casting to TorrelioCteJobVO throws InvalidCastException for other job types, and
                // the generic catch returns the message that points to the logs.
                inputConnection.CreateEventOnInputConnection((JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO)job, xmlEvent, documentKey, tpEvent);
                return JsonValidationSucess(string.Empty, $"{evDescription} gerada com sucesso.");
            }
            catch (FormatException fex)
            {
                uUtil.WriteExceptionOnEventViewer(fex, "JalvaTec e-Monitor");
                return JsonValidationError($"Erro ao gerar {evDescription}. Verifique se a Data e Hora do evento foram informados corretamente Ex: YYYY-MM-DDTHH:MM:SS-03:00 (-03:00 - Fuso Horário).");
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                return JsonValidationError($"Erro ao gerar {evDescription}. Verifique os logs de eventos para maiores detalhes.");
            }
        }

        /// <summary>
        /// Creates the event that cancels an earlier delivery-failure event. The protocol of that
        /// earlier event is resolved through getnProtEventInsuccess, and the document's own
        /// protocol comes from the authorized process.
        /// </summary>
        public ActionResult GenerateCancelInsuccess(long documentId, int jobId, string documentKey, string dateEvent, int sequenceEvent, string nProtIE)
        {
            var evDescription = EventEnum.CTeCancDeliveryReceipt.GetDescription();
            var tpEvent = 110191;

            var inputConnection = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            var processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            var jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var eventReasonsService = (IEventReasonsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventReasons);
            var eventsService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);

            var User = eMonitor.Helpers.Helper.GetCurrentUser();
            var logService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
            logService.AddAction(documentId, ActionEnum.CreateCancelInsuccess, User.UserName, User.Domain);

            try
            {
                var job = jobService.FindTorrelioJobByCode(jobId);
                var documentProcessId = processService.GetProcessId(documentId, LogDocumentStatusEnum.Authorized);
                var documentProcessIdInsucesso = processService.GetProcessId(documentId, LogDocumentStatusEnum.Insuccess);
                var autorized = processService.GetProcess(documentProcessId);

                // The result replaces the nProtIE argument. The int sequence is cast to short
                // without a check, so 40000 wraps to -25536.
                nProtIE = getnProtEventInsuccess(eventsService, documentId, (short)sequenceEvent, nProtIE);

                // An empty result stops the request before the authorized XML is parsed or any
                // event is built.
                if (string.IsNullOrEmpty(nProtIE))
                    return JsonValidationError($"O evento de insucesso na entrega sequencial '{sequenceEvent}' não encontrado na base");

                XDocument automXml = XDocument.Parse(uUtil.RemoveNamespaceFromXml(autorized.AutXml));
                var protNumber = automXml.FindElement("nProt").ValueOrDefault();

                // Convert.ToDateTime runs here, after the protocol lookups, so a bad date is
                // reported only once those lookups have succeeded.
                var xmlEvent = EventsHelper.ConvertInsuccessCancelToEvt(job, documentKey,
                    Convert.ToDateTime(dateEvent), sequenceEvent, protNumber, nProtIE, tpEvent);

                inputConnection.CreateEventOnInputConnection((JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO)job, xmlEvent, documentKey, tpEvent);
                return JsonValidationSucess(string.Empty, $"{evDescription} gerada com sucesso.");
            }
            catch (FormatException fex)
            {
                uUtil.WriteExceptionOnEventViewer(fex, "JalvaTec e-Monitor");
                return JsonValidationError($"Erro ao gerar {evDescription}. Verifique se a Data e Hora do evento foram informados corretamente Ex: YYYY-MM-DDTHH:MM:SS-03:00 (-03:00 - Fuso Horário).");
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                return JsonValidationError($"Erro ao gerar {evDescription}. Verifique os logs de eventos para maiores detalhes.");
            }
        }


        /// <summary>
        /// Turns a ';'-separated list of keys into infEntregaIECTe items and returns them with an
        /// error text. The error text is empty when every key passed.
        /// </summary>
        private (List<infEntregaIECTe>, string) getInfEntregaNfKeys(string nfKeys)
        {
            var infEntregaList = new List<infEntregaIECTe>();
            var errorMessage = string.Empty;

            // A null nfKeys makes Split throw NullReferenceException, which reaches the caller's
            // generic catch. An empty string gives an empty list and no error, so the event is
            // built with no delivery keys.
            var keys = nfKeys.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var key in keys)
            {
                string editedKey = key.Trim();
                // All inner whitespace is removed as well, so "1234 5678" becomes "12345678"
                // before its length is checked.
                editedKey = Regex.Replace(editedKey, @"\s+", "");

                // char.IsLetterOrDigit accepts any Unicode letter or digit, not only ASCII
                // characters.
                if (editedKey.Length == 44 && editedKey.All(char.IsLetterOrDigit))
                {
                    var infEntrega = new infEntregaIECTe();
                    infEntrega.chCTe = editedKey;
                    infEntregaList.Add(infEntrega);
                }
                else
                {
                    // Each invalid key overwrites the message, so only the last invalid key is
                    // reported. The message shows the key as typed, before trimming. Valid keys
                    // are still added to the list, but the caller discards them when a message is
                    // set.
                    errorMessage = $"Valor '{key}' não atende aos requisitos: deve ter 44 caracteres válidos.";
                }
            }

            return (infEntregaList, errorMessage);
        }

        /// <summary>
        /// Collects B2B addresses from the ExtraDoc of the authorization process only when the job
        /// has automatic B2B search for CC-e enabled. A job that is not a TORRELIOEletronicJobVO
        /// makes the 'as' cast yield null, and reading the flag then throws NullReferenceException.
        /// The "&lt;b2b" check is done on lowercased text, but FindElements looks for "B2B" as
        /// written. Commas inside each element become ';', so one entry may hold several addresses.
        /// </summary>
        private List<B2BEmailFields> B2BEmailsCCe(string documentKey, IProcessService processService, TorrelioJobVO job)
        {
            var b2BEmailFields = new List<B2BEmailFields>();

            if ((job as TORRELIOEletronicJobVO).SearchAutomaticallyB2BForCCe)
            {
                var process = processService.GetProcess(documentKey, ProcessorEnum.NFeSend);

                if (process != null && !string.IsNullOrWhiteSpace(process.ExtraDoc) && process.ExtraDoc.ToLower().Contains("<b2b"))
                {
                    // XDocument.Parse throws XmlException when ExtraDoc is not well-formed, and
                    // this method does not catch it.
                    var xml = XDocument.Parse(process.ExtraDoc);
                    foreach (var xElement in xml.FindElements("B2B"))
                    {
                        var b2b = xElement.ValueOrDefault().Replace(",", ";");
                        b2BEmailFields.Add(new B2BEmailFields { Value = b2b });
                    }
                }
            }

            return b2BEmailFields;
        }

        private List<B2BEmailFields> B2BEmailsCancel(string documentKey, IProcessService processService, TorrelioJobVO job)
        {
            var b2BEmailFields = new List<B2BEmailFields>();

            if ((job as TORRELIOEletronicJobVO).SearchAutomaticallyB2BForCancel)
            {
                // A TorrelioNfeJobVO job reads the NFeSend process, and any other job type reads
                // the DPSSend process for the same key.
                var process = job is TorrelioNfeJobVO ? processService.GetProcess(documentKey, ProcessorEnum.NFeSend) : processService.GetProcess(documentKey, ProcessorEnum.DPSSend);

                if (process != null && !string.IsNullOrWhiteSpace(process.ExtraDoc) && process.ExtraDoc.ToLower().Contains("<b2b"))
                {
                    // The lowercase "<b2b" check only decides whether to parse. The elements are
                    // then matched by the name "B2B" as written, so a lowercase tag passes the
                    // check but yields no entries.
                    var xml = XDocument.Parse(process.ExtraDoc);
                    foreach (var xElement in xml.FindElements("B2B"))
                    {
                        var b2b = xElement.ValueOrDefault().Replace(",", ";");
                        b2BEmailFields.Add(new B2BEmailFields { Value = b2b });
                    }
                }
            }

            return b2BEmailFields;
        }

        /// <summary>
        /// Semelhante à GenerateCCe por que é criado os eventos, mesmo quando a nota não está na base, 
        /// mas a chave é salvo na tabela LogDocumentVO na base de dados para retroalimentar o monitor.
        /// </summary>
        public ActionResult GenerateCCeComplete(int jobId, string documentKey, string correctionEvent, string dateEvent, short sequenceEvent, int reasonId, string email)
        {
            var inputConnection = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            var logDocService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            var processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
            var jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var eventReasonsService = (IEventReasonsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventReasons);

            // Both variables are declared outside the try so that the catch blocks can see whether
            // this call inserted a log document that they should delete.
            long documentId = 0;
            var mustRemove = false;

            try
            {
                // The last character of the key is compared as a string with the digit that
                // CheckVerifierDigit computes from all the others. A 44-character key sends its
                // first 43 characters to the check. A null or empty key throws inside the try and
                // is handled by the generic catch.
                var verificationDigit = documentKey.Substring(documentKey.Length - 1);
                var verificationKey = DataServiceHelper.CheckVerifierDigit(documentKey.Remove(documentKey.Length - 1));

                if (!verificationDigit.Equals(verificationKey))
                    return JsonValidationError("Chave com dígito verificador inválido. Verifique a integridade da chave informada.");

                JalvaTec.eForms.Services.Business.EventReasons.EventReasonsVO eventReasons = null;

                // An existing log document for this job and key is reused, and mustRemove stays
                // false, so a failure never deletes a row this call did not create.
                var docLog = logDocService.FindLogDocumentByKey(jobId, documentKey);

                if (docLog != null)
                {
                    documentId = docLog.DocumentId;
                }
                else
                {
                    // The inserted row takes the 9 characters starting at index 25 of the key, so
                    // a key shorter than 34 characters throws ArgumentOutOfRangeException here.
                    // mustRemove is set only after the insert returns.
                    documentId = MessagesManager.InsertLogDocument(documentKey, documentKey.Substring(25, 9), jobId, Convert.ToDateTime(dateEvent), LogDocumentPendingStatusEnum.SendPending, null, 0, true);
                    mustRemove = true;
                }

                var User = eMonitor.Helpers.Helper.GetCurrentUser();
                var logService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
                // The action is logged inside the try, unlike in GenerateCCe, because it needs the
                // documentId resolved or inserted above.
                logService.AddAction(documentId, ActionEnum.CreateCCe, User.UserName, User.Domain);

                var job = jobService.FindTorrelioJobByCode(jobId);

                if (reasonId > 0)
                    eventReasons = eventReasonsService.FindEventReasonsById(reasonId);

                var emailsB2BFields = new List<B2BEmailFields>();

                var emailList = (email ?? string.Empty).Split(';').ToList();
                foreach (var eachEmail in emailList)
                {
                    if (!string.IsNullOrWhiteSpace(eachEmail) && !eachEmail.EmailIsValid())
                    {
                        return JsonValidationError($"O e-mail '{eachEmail}' está em um formato inválido.");
                    }

                    if (!string.IsNullOrWhiteSpace(eachEmail))
                        emailsB2BFields.Add(new B2BEmailFields() { Value = eachEmail });
                }

                var xmlEvent = EventsHelper.ConvertCCeToEvt(documentKey, correctionEvent, Convert.ToDateTime(dateEvent), sequenceEvent, job, eventReasons, emailsB2BFields);
                // From here on the method follows GenerateCCe: it checks the e-mail list, builds
                // the correction event and hands it over as an NFe job.
                inputConnection.CreateEventOnInputConnection((JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO)job, xmlEvent, documentKey, 110110);
                return JsonValidationSucess(string.Empty, "Carta de correção gerada com sucesso.");
            }
            catch (FormatException fex)
            {
                uUtil.WriteExceptionOnEventViewer(fex, "JalvaTec e-Monitor");

                // The row is removed only when this call inserted it and got a positive id back.
                if (mustRemove && documentId > 0)
                    logDocService.RemoveLogDocument(documentId);

                return JsonValidationError($"Erro ao gerar a carta de correção. Verifique se a Data e Hora do evento foram informados corretamente Ex: YYYY-MM-DDTHH:MM:SS-03:00 (-03:00 - Fuso Horário).");
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");

                if (mustRemove && documentId > 0)
                    logDocService.RemoveLogDocument(documentId);

                return JsonValidationError($"Erro ao gerar a carta de correção. Verifique os logs de eventos para maiores detalhes.");
            }
        }


        /// <summary>
        /// Returns the last event sequence recorded for the key as JSON, for example { nSeq: 3 },
        /// or 0 when the job has no log document for that key. GET is allowed because the JSON is
        /// built with AllowGet. The sequenceEvent argument does not take part in the lookup.
        /// </summary>
        public JsonResult ValidateNSeq(int jobId, string documentKey, short sequenceEvent)
        {
            var inputConnection = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            var logDocService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
            var jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var eventReasonsService = (IEventReasonsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventReasons);

            int nSeq = 0;

            try
            {
                var docLog = logDocService.FindLogDocumentByKey(jobId, documentKey);

                if (docLog != null)
                {
                    // The sequence comes from the stored log document's id, not from the key
                    // directly.
                    nSeq = logDocService.GetLastNSeqEvent(docLog.DocumentId);
                }

                return Json(new { nSeq }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                // A failed lookup returns a validation error rather than an nSeq of 0, so callers
                // can tell "no events" apart from "lookup failed".
                return JsonValidationError($"Erro ao validar nseq. Verifique os logs de eventos para maiores detalhes.");
            }
        }

        /// <summary>
        /// Creates a cancellation event from the protocol number and justification given in the
        /// request, together with the optional e-mail list. The action is logged before the try, as
        /// in GenerateCCe.
        /// </summary>
        public ActionResult GenerateCancel(int jobId, long documentId, string documentKey, string xJustCanc, string dateEvent, string nProt, string email)
        {
            var inputConnection = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
            var jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            var User = eMonitor.Helpers.Helper.GetCurrentUser();

            var logService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
            logService.AddAction(documentId, ActionEnum.CreateCancel, User.UserName, User.Domain);

            try
            {
                var job = jobService.FindTorrelioJobByCode(jobId);

                var emailsB2BFields = new List<B2BEmailFields>();

                var emailList = (email ?? string.Empty).Split(';').ToList();
                foreach (var eachEmail in emailList)
                {
                    if (!string.IsNullOrWhiteSpace(eachEmail) && !eachEmail.EmailIsValid())
                    {
                        return JsonValidationError($"O e-mail '{eachEmail}' está em um formato inválido.");
                    }

                    if (!string.IsNullOrWhiteSpace(eachEmail))
                        emailsB2BFields.Add(new B2BEmailFields() { Value = eachEmail });
                }

                // Two of the converter's parameters receive empty strings. The date is parsed
                // inline here, so a bad dateEvent raises FormatException during this call.
                var xmlEvent = EventsHelper.ConvertCancToEvt(documentKey, nProt, xJustCanc, "", "", job, Convert.ToDateTime(dateEvent), emailsB2BFields);

                // The cast is to TORRELIOEletronicJobVO, a broader target than the NFe and CT-e
                // casts in the other actions. A job of an unrelated type still throws
                // InvalidCastException, which the generic catch handles.
                inputConnection.CreateEventOnInputConnection((TORRELIOEletronicJobVO)job, xmlEvent, documentKey, 110111);
                return JsonValidationSucess(string.Empty, "Evento de cancelamento criado com sucesso.");
            }
            catch (FormatException fex)
            {
                uUtil.WriteExceptionOnEventViewer(fex, "JalvaTec e-Monitor");
                return JsonValidationError($"Erro ao gerar o evento de cancelamento. Verifique se a Data e Hora do evento foram informados corretamente Ex: YYYY-MM-DDTHH:MM:SS-03:00 (-03:00 - Fuso Horário).");
            }
            catch (Exception e)
            {
                uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                return JsonValidationError($"Erro ao gerar o evento de cancelamento. Verifique os logs de eventos para maiores detalhes.");
            }
        }

    }
}
