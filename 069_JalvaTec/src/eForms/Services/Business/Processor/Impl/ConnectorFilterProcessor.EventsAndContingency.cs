/*
 * Screens send documents and events before they reach the output connection, and prepares their
 * XML. The event-type and CNPJ checks and the contingency-series check return false on rejection,
 * after recording it as an integration process with a rule code and NotProcessed status plus a log
 * message or status. The Verify methods return nothing and rewrite process.DocumentDeCompressed in
 * place, adding contingency date and justification tags or homologation placeholder names, so
 * callers must read the document after calling them. Job, connection, log-document and process
 * services are all reached through _filterProcessor.
 */
#region Usings

using JalvaTec.eForms.Remoting;
using System;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Net.Security;
using System.Xml.Linq;
using Newtonsoft.Json;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business.ContingencySeries;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using Newtonsoft.Json.Linq;
using TORRELIO.Space.Base.Domain;
using JalvaTec.eForms.EntryDocuments;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Framework;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Remoting;
using JalvaTec.Util;
using System.Net.Http.Headers;
using JalvaTec.eFormsMessages;
using System.Security.Cryptography.X509Certificates;
using JalvaTec.eForms.Services;
using System.Data;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using MessageType = JalvaTec.eFormsMessages.MessageType;
using Oblato.Parser;

#endregion

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public partial class ConnectorFilterProcessor : FilterProcessor
    {
        #region Private Process/Validate Events Methods

        /// <summary>
        /// Returns true only when eventProcessType is one of the listed NFe or MDFe event kinds;
        /// any other value, including a plain send type, is recorded as rejected under rule 33 and
        /// returns false.
        /// </summary>
        private bool ValidateEventAllowed(NewProcessVO process, ProcessorEnum eventProcessType)
        {
            if (!eventProcessType.IsEqualsAny(
                ProcessorEnum.NFeCCe,
                ProcessorEnum.NFeCancelEvent,
                ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent,
                ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent,
                ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent,
                ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent,
                ProcessorEnum.NFeCheckout,
                ProcessorEnum.NFeCancCheckout,
                ProcessorEnum.NFeInterestedPlayer,
                ProcessorEnum.NFeDeliveryReceiptEvent,
                ProcessorEnum.NFeCancelOfDeliveryReceiptEvent,
                ProcessorEnum.MDFeCancelEvent,
                ProcessorEnum.MDFeCloseEvent,
                ProcessorEnum.MDFeConductorInclusionEvent,
                ProcessorEnum.MDFePaymentAlterationEvent,
                ProcessorEnum.MDFeTransportPaymentEvent,
                ProcessorEnum.MDFeDFeInclusionEvent,
                ProcessorEnum.NFeFinancialConciliationEvent,
                ProcessorEnum.NFeCancelFinancialConciliationEvent,
                ProcessorEnum.NFeInsuccessEvent,
                ProcessorEnum.NFeCancelInsuccessEvent,
                ProcessorEnum.NFeEffectivePaymentEvent,
                ProcessorEnum.NFeCBSTransferEvent,
                ProcessorEnum.NFeIBSTransferEvent,
                ProcessorEnum.NFeGenericCancellationEvent,
                ProcessorEnum.NFeImportALCZFMEvent,
                ProcessorEnum.NFeLossOrTheftBySupplierEvent,
                ProcessorEnum.NFeNoSupplyWithAdvancePaymentEvent,
                ProcessorEnum.NFeUpdateEstimatedDeliveryDateEvent,
                ProcessorEnum.NFePresumedCreditAppropriationEvent,
                ProcessorEnum.NFePaymentLinkEvent
                ))
            {
                _log.DebugFormat("Evento de {0} do arquivo {1} será bloqueado por tipo de evento não permitido neste tipo de job. Job: {2}",
                    eventProcessType, _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);

                // Runs before the integration process and message; the message insert below is
                // keyed by process.LogDocId as it stands after this call.
                VerifyEventProcessLogDocIdAndStatus(process, true);
                // The rejection is recorded for the ERP side as a rule 33 integration process left
                // NotProcessed.
                ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, ProcessorEnum.IntegrationEventRule33, NewProcessStatus.NotProcessed);
                // Stored as an error-status message; unlike the CNPJ rejection, no message type is
                // passed.
                MessagesManager.InsertLogMessage(_filterProcessor.ProcessID,process.LogDocId, Messages.EventTypeNotAllowed, StatusMessages.Erro);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks only the four extension request and extension cancellation events; every other
        /// event type returns true without parsing the XML. For those four, the first element named
        /// CNPJ found in the decompressed document must appear in the job's DFeCNPJs list.
        /// </summary>
        private bool ValidateDFeEventCNPJ(NewProcessVO process, ProcessorEnum eventProcessType)
        {
            if (eventProcessType.IsEqualsAny(
                ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent,
                ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent,
                ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent,
                ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent))
            {
                // Parses the whole decompressed document, so malformed XML throws here instead of
                // returning false.
                string cnpj = XDocument.Parse(process.DocumentDeCompressed).FindElement("CNPJ").ValueOrDefault();
                // The job must be a TorrelioNfeJobVO. With "as", any other type gives null and the
                // member access throws.
                if (!(_filterProcessor.TorrelioJob as TorrelioNfeJobVO).DFeCNPJs.Contains(cnpj))
                {
                    // The log text uses the enum description rather than its name, unlike the
                    // event-type rejection above.
                    _log.DebugFormat("{0} do arquivo {1} será bloqueado, pois o CNPJ não está cadastrado no Job '{2}'",
                        eventProcessType.GetDescription(), _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);

                    VerifyEventProcessLogDocIdAndStatus(process, true);
                    ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, ProcessorEnum.IntegrationEventRule39, NewProcessStatus.NotProcessed);
                    // Flagged with MessageType.JobViolation so this is reported as a job
                    // configuration violation, under rule 39.
                    MessagesManager.InsertLogMessage(_filterProcessor.ProcessID, process.LogDocId, Messages.NfeJobCnpjNotRegistered, StatusMessages.Erro, MessageType.JobViolation);
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Private Validate/Verify Process Methods

        /// <summary>
        /// Splits the access key according to the processor type, then asks whether the key's model
        /// and series form a reserved contingency series. Returns false only when the series is
        /// reserved and the log document has no related document; in that case the block is
        /// recorded on the log document when one exists and as a rule 21 integration process.
        /// </summary>
        private bool ValidateContingencySerie(NewProcessVO process)
        {
            #region Split access key

            string issueCnpj;
            string auxiliaryUf;
            string model;
            string series;
            string auxiliaryUf2;
            string unit;
            string seq;
            string checkCode;
            string auxiliaryUf3;
            string auxiliaryUf4;
            ContingencySeriesType contingencySeriesType;

            // Only NFe and CTe sends are named; every other processor type is split as an MDFe
            // key. The CTe split has no auxiliaryUf4 output.
            switch (process.ProcessorType)
            {
                case ProcessorEnum.NFeSend:
                    HelperXml.SplitAccessKeyNFe(process.DocumentKey, out issueCnpj, out auxiliaryUf, out auxiliaryUf2, out model, out unit,
                        out series, out seq, out auxiliaryUf4, out auxiliaryUf3, out checkCode);
                    contingencySeriesType = ContingencySeriesType.NFe;
                    break;

                case ProcessorEnum.CTeSend:
                    HelperXml.SplitAccessKeyCTe(process.DocumentKey, out issueCnpj, out auxiliaryUf, out auxiliaryUf2, out model, out unit,
                        out series, out seq, out auxiliaryUf3, out checkCode);
                    contingencySeriesType = ContingencySeriesType.CTe;
                    break;

                default: //ProcessorEnum.MDFeSend
                    HelperXml.SplitAccessKeyMDFe(process.DocumentKey, out issueCnpj, out auxiliaryUf, out auxiliaryUf2, out model, out unit,
                        out series, out seq, out auxiliaryUf4, out auxiliaryUf3, out checkCode);
                    contingencySeriesType = ContingencySeriesType.MDFe;
                    break;
            }

            #endregion

            // Convert.ToInt16 throws on a series that is not numeric or exceeds 32767, so a
            // malformed key fails here instead of being blocked.
            if (_contingencySeriesService.ExistsContingencySerie(model, Convert.ToInt16(series),
                contingencySeriesType, true))
            {
                // A document that already has a related document passes even on a reserved series.
                if (!_filterProcessor.LogDocumentService.HasRelatedDocument(process.LogDocId))
                {
                    _log.DebugFormat("Documento bloqueado {0} - Série reservada para contingência", process.DocumentKey);

                    // When no log document has been stored yet but one is attached, it is inserted
                    // with SendPendency and its new DocumentId copied back, so the block can be
                    // recorded against a real id.
                    if (process.LogDocId < 1 && process.LogDoc != null)
                    {
                        _filterProcessor.LogDocumentService.InsertLogDocument(process.LogDoc, true, LogDocumentStatusEnum.SendPendency);
                        process.LogDocId = process.LogDoc.DocumentId;
                    }
                    // If there is still no id, only the integration process below records the
                    // block.
                    if (process.LogDocId > 0)
                    {
                        // The pending status is finalized before the Blocked status and message
                        // are written.
                        _filterProcessor.LogDocumentService.SetDocumentStatus(process.LogDocId, LogDocumentPendingStatusEnum.Finalized);
                        MessagesManager.InsertLogMessageAndStatus(_filterProcessID, process.LogDocId, LogDocumentStatusEnum.Blocked,
                            Messages.ProcessIgnoreBySeriesReservedForContingency, StatusMessages.Erro);
                    }

                    // Created whether or not a log document id was obtained.
                    ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, ProcessorEnum.IntegrationSendRule21, NewProcessStatus.NotProcessed);
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Private Verify/Change Contingency/Dest Tags Methods
        /// <summary>
        /// Adds or aligns the dhCont and xJust contingency tags in NFe and CTe send documents;
        /// other processor types are untouched. When an Automated process exists for the same log
        /// document, its values are copied so a resend matches it; otherwise values come from
        /// ExtraDoc or a generated fallback.
        /// </summary>
        private void VerifyContingencyTags(NewProcessVO process)
        {
            #region NFE

            if (process.ProcessorType == ProcessorEnum.NFeSend)
            {
                // Substring throws if DocumentKey is shorter than 38 characters. Documents whose
                // character at index 37 is "1" are left unchanged.
                string serie = process.DocumentKey.Substring(37, 1);
                if (!serie.IsEqualsAny("1"))
                {
                    XmlManipulation xmlManipulator = new XmlManipulation();

                    // Reuses the dhCont and xJust stored in the Automated process for this log
                    // document, overwriting any values already in the current document.
                    if (_filterProcessor.LogDocumentService.HasStatus(process.LogDocId, LogDocumentStatusEnum.Automated))
                    {
                        long processID = _filterProcessor.ProcessService.GetProcessId(process.LogDocId, LogDocumentStatusEnum.Automated);
                        string processAutomated = _filterProcessor.ProcessService.GetProcess(processID).Document;
                        string dhCont = xmlManipulator.TagSeek(processAutomated, "dhCont", "ide");
                        string xJust = xmlManipulator.TagSeek(processAutomated, "xJust", "ide");

                        // String.Replace swaps every occurrence of the opening tag followed by the
                        // current value. For example "<dhCont>" plus the current value becomes
                        // "<dhCont>" plus the automated value, leaving the closing tag in place.
                        if (process.DocumentDeCompressed.Contains("<dhCont>"))
                        {
                            string dhContCur = xmlManipulator.TagSeek(process.DocumentDeCompressed, "dhCont", "ide");
                            string xJustCur = xmlManipulator.TagSeek(process.DocumentDeCompressed, "xJust", "ide");
                            process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("<dhCont>" + dhContCur, "<dhCont>" + dhCont);
                            process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("<xJust>" + xJustCur, "<xJust>" + xJust);
                        }
                        else
                        {
                            // Insertion relies on a literal "</verProc>"; if that text is absent
                            // the Replace changes nothing and no tags are added.
                            process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("</verProc>",
                                "</verProc><dhCont>" + dhCont + "</dhCont><xJust>" + xJust + "</xJust>");
                        }
                    }
                    else
                    {
                        // A document that already carries dhCont is left as it is when there is no
                        // Automated process.
                        if (!process.DocumentDeCompressed.Contains("<dhCont>"))
                        {
                            string dhCont = null;
                            string xJust = null;

                            string versaoLayout = ((NfeConnectionVO)_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).CabReceipt;

                            // Values supplied in ExtraDoc under dadosAdic as DHCONT and JUSTCONT
                            // take priority; both markers must be present before either is read.
                            if (!string.IsNullOrEmpty(process.ExtraDoc) && process.ExtraDoc.Contains("DHCONT") && process.ExtraDoc.Contains("JUSTCONT"))
                            {
                                dhCont = xmlManipulator.TagSeek(process.ExtraDoc, "DHCONT", "dadosAdic");
                                xJust = xmlManipulator.TagSeek(process.ExtraDoc, "JUSTCONT", "dadosAdic");

                            }

                            // If either value is missing, both are regenerated: xJust gets the
                            // fixed text and dhCont is built from the current time.
                            if (string.IsNullOrEmpty(dhCont) || string.IsNullOrEmpty(xJust))
                            {
                                // en-US culture makes the dot a decimal separator. With CabReceipt
                                // "4.00", 4.00 >= 3.10 selects ChangeDate; with "2.00" the
                                // without-time-zone variant is used.
                                decimal versaoLayoutDecimal = Convert.ToDecimal(versaoLayout, new CultureInfo("en-US"));
                                decimal versao = Convert.ToDecimal("3.10", new CultureInfo("en-US"));

                                xJust = "Falha de comunicacao";

                                if (versaoLayoutDecimal >= versao)
                                {
                                    dhCont = DataServiceHelper.ChangeDate(DateTime.Now, ((NfeConnectionVO)_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).uf);
                                }
                                else
                                {
                                    dhCont = DataServiceHelper.ChangeDateWithoutTimeZone(DateTime.Now, ((NfeConnectionVO)_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).uf);
                                }
                                // Both conversions use the current culture and throw if dhCont or
                                // dhEmi cannot be parsed.
                                DateTime dhContDateTime = Convert.ToDateTime(dhCont);
                                DateTime dhEmiDateTime = Convert.ToDateTime(xmlManipulator.TagSeek(process.DocumentDeCompressed, "dhEmi", "ide"));

                                // dhCont must not precede emission. For dhEmi 10:00:00 and a
                                // generated dhCont of 09:59:30, dhCont becomes 10:00:01 with the
                                // offset written by zzz.
                                if(dhContDateTime < dhEmiDateTime)
                                {
                                    dhCont = dhEmiDateTime.AddSeconds(1).ToString("yyyy-MM-ddTHH:mm:sszzz");
                                }
                            }

                            // Same insertion point as the Automated branch: right after
                            // "</verProc>".
                            process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("</verProc>",
                                "</verProc><dhCont>" + dhCont + "</dhCont><xJust>" + xJust + "</xJust>");

                            // Called only after this fresh insertion, not when values come from
                            // the Automated process or dhCont already exists.
                            ChangeDocumentDate(process);
                        }
                    }
                }
            }

            #endregion

            #region CTE

            if (process.ProcessorType == ProcessorEnum.CTeSend)
            {
                // Same index-37 check as the NFe branch, but skipping "1", "7" and "8".
                string modelo = process.DocumentKey.Substring(37, 1);
                if (!modelo.IsEqualsAny("1", "7", "8"))
                {
                    string auxiliar = ((CteConnectionVO)_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).CabSynchronous;
                    XmlManipulation xmlManipulator = new XmlManipulation();
                    // Only layouts with CabSynchronous above 1.03, parsed invariantly as float,
                    // get contingency tags. "2.00" qualifies; "1.03" does not, because the float
                    // 1.03 widened to double is slightly below 1.03.
                    if (float.Parse(auxiliar, System.Globalization.CultureInfo.InvariantCulture) > 1.03)
                    {
                        // Mirrors the NFe Automated branch, with the CTe insertion point.
                        if (_filterProcessor.LogDocumentService.HasStatus(process.LogDocId, LogDocumentStatusEnum.Automated))
                        {
                            long processID = _filterProcessor.ProcessService.GetProcessId(process.LogDocId, LogDocumentStatusEnum.Automated);
                            string processAutomated = _filterProcessor.ProcessService.GetProcess(processID).Document;
                            string dhCont = xmlManipulator.TagSeek(processAutomated, "dhCont", "ide");
                            string xJust = xmlManipulator.TagSeek(processAutomated, "xJust", "ide");

                            if (process.DocumentDeCompressed.Contains("<dhCont>"))
                            {
                                string dhContCur = xmlManipulator.TagSeek(process.DocumentDeCompressed, "dhCont", "ide");
                                string xJustCur = xmlManipulator.TagSeek(process.DocumentDeCompressed, "xJust", "ide");
                                process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("<dhCont>" + dhContCur, "<dhCont>" + dhCont);
                                process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("<xJust>" + xJustCur, "<xJust>" + xJust);
                            }
                            else
                            {
                                // CTe tags go just before "</ide>" instead of after "</verProc>";
                                // Replace affects every "</ide>" in the text.
                                process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("</ide>",
                                    "<dhCont>" + dhCont + "</dhCont><xJust>" + xJust + "</xJust></ide>");
                            }
                        }
                        else
                        {
                            if (!process.DocumentDeCompressed.Contains("<dhCont>"))
                            {
                                string dhCont = null;
                                string xJust = null;

                                if (!string.IsNullOrEmpty(process.ExtraDoc) && process.ExtraDoc.Contains("DHCONT") && process.ExtraDoc.Contains("JUSTCONT"))
                                {
                                    dhCont = xmlManipulator.TagSeek(process.ExtraDoc, "DHCONT", "dadosAdic");
                                    xJust = xmlManipulator.TagSeek(process.ExtraDoc, "JUSTCONT", "dadosAdic");
                                }

                                // Fallback when ExtraDoc does not supply both values: fixed
                                // justification and a date derived from emission.
                                if (string.IsNullOrEmpty(dhCont) || string.IsNullOrEmpty(xJust))
                                {
                                    xJust = "Falha de comunicacao";

                                    DateTime emissionDate =
                                        HelperXml.GetEmissionDate(process.DocumentDeCompressed, true);

                                    // The job must be a TorrelioCteJobVO for this cast. Without
                                    // CalculateContingencyDate, the emission date and time is used
                                    // as it stands.
                                    if (((TorrelioCteJobVO)_filterProcessor.TorrelioJob).CalculateContingencyDate)
                                    {
                                        // TimeZone is added as minutes to the local clock; -180
                                        // moves it back three hours. If the result falls on a
                                        // later day than emission, the emission date is kept with
                                        // the computed time, so an emission at 23:50 and a
                                        // contingency time of 00:10 next day give 00:10 on the
                                        // emission day.
                                        DateTime contingencyDate = DateTime.Now.AddMinutes(((CteConnectionVO)_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).TimeZone);
                                        if (contingencyDate.Date > emissionDate.Date)
                                            contingencyDate = new DateTime(emissionDate.Year, emissionDate.Month, emissionDate.Day, contingencyDate.Hour, contingencyDate.Minute, contingencyDate.Second);
                                        // Written without an offset, unlike the NFe zzz format.
                                        dhCont = contingencyDate.ToString("yyyy-MM-ddTHH:mm:ss");
                                    }
                                    else
                                    {
                                        dhCont = emissionDate.ToString("yyyy-MM-ddTHH:mm:ss");
                                    }
                                }

                                // Inserted before "</ide>", matching the Automated branch.
                                process.DocumentDeCompressed = process.DocumentDeCompressed.Replace("</ide>",
                                    "<dhCont>" + dhCont + "</dhCont><xJust>" + xJust + "</xJust></ide>");
                            }
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// In homologation with FillDestFieldsNT set, replaces the recipient name in the dest block
        /// and the log document's DestName with the fixed homologation text. The cast throws if the
        /// output connection is not an NfeConnectionVO.
        /// </summary>
        private void VerifyDestTags(NewProcessVO process)
        {
            NfeConnectionVO nfeConexao = (NfeConnectionVO)_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
            if (nfeConexao.ambientType == (int)JalvaTec.eForms.VO.Datacenter.AmbientKindEnum.Homologacao && nfeConexao.FillDestFieldsNT)
            {
                var manipulacaoXml = new XmlManipulation();
                // An empty result means no dest block, and nothing is changed.
                string tag = manipulacaoXml.TagSeekWithTagName(process.DocumentDeCompressed, "dest");
                if (!String.IsNullOrEmpty(tag))
                {
                    string mod_dest = tag;
                    // Rebuilds the exact "<xNome>value</xNome>" text; if the XML writes it
                    // differently, for example with attributes or whitespace, no replacement
                    // happens. The modified block then replaces every identical occurrence of the
                    // original block in the document.
                    string xnome = "<xNome>" + manipulacaoXml.TagSeek(tag, "xNome", "dest") + "</xNome>";
                    mod_dest = mod_dest.Replace(xnome, "<xNome>NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL</xNome>");
                    process.DocumentDeCompressed = process.DocumentDeCompressed.Replace(tag, mod_dest);

                    // Loads the log document by id only when none is attached, so DestName is set
                    // on the VO the caller keeps.
                    process.LogDoc = process.LogDoc ?? _filterProcessor.LogDocumentService.FindLogDocumentById(process.LogDocId);

                    process.LogDoc.DestName = "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                }
            }
        }

        /// <summary>
        /// In homologation, sets every xNome element whose parent is rem, exped, receb or dest to
        /// the fixed CT-e placeholder text. The cast throws if the output connection is not a
        /// CteConnectionVO.
        /// </summary>
        private void VerifyXNomeTags(NewProcessVO process) 
        {
            CteConnectionVO cteConexao = (CteConnectionVO)_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
            if (cteConexao.ambientType == (int)JalvaTec.eForms.VO.Datacenter.AmbientKindEnum.Homologacao)
            {
                var xml = XDocument.Parse(process.DocumentDeCompressed);

                var elements = xml.FindElements("xNome")
                    .Where(item => item.Parent.Name.IsIn("rem", "exped", "receb", "dest"))
                    .Select(item =>
                    {
                        // The change is made inside Select as a side effect; ToList forces the
                        // query to run, without it no element would be changed.
                        item.SetValue("CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");
                        return item;
                    })
                    .ToList();

                // Reserializing through XDocument.ToString drops any XML declaration and reformats
                // the document with indentation.
                process.DocumentDeCompressed = xml.ToString();
            }
        }

        #endregion
    }

}
