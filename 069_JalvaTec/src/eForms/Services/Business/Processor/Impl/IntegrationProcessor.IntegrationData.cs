/*
 * Builds the XML payloads that go to the ERP integration for one document, picking the content
 * from the current processor's ProcessType. GetIntegrationData first reads the job kind to choose
 * an output connection, and from it the environment, cancel code and nullify code. A large switch
 * then composes messages through HelperXml builders, log-document queries, schema or TXT parsing,
 * or live consults through the WS managers. A shared tail adds tpEmis, applies CstatCompability,
 * merges additional-data blocks and drops blank entries. Consult branches may rewrite the ref
 * erpIntegrationType, and the tail reads the rewritten value.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Validator.Strategy.XML;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Parser.TXT;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Validation.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public partial class IntegrationProcessor : JalvaTec.Services.Business.Processor.Core.AbstractProcessor, JalvaTec.Services.Business.Processor.Core.IProcessor
    {
        /// <summary>
        /// Returns zero or more XML strings for documentkey; a ProcessType that the switch does not
        /// handle gives an empty list. erpIntegrationType is read only after the switch, where it
        /// decides tpEmis insertion, CstatCompability and additional-data merging. The
        /// IntegrationConsult branch can overwrite it with ReturnCancel or ReturnEvent when the
        /// consulted response holds a cancellation or an event, so the caller receives the kind of
        /// message actually built. The method also writes processor state: _waitingForDocSearch in
        /// the consult branches and _processor.eXml in IntegrationEventRule32.
        /// </summary>
        private IList<string> GetIntegrationData(ref ERPCall erpIntegrationType, string documentkey)
        {
            // Collects every payload. Most cases add one entry, the event consults can add
            // several, and cases that find no status rows add none. Null or whitespace entries are
            // dropped at the end, so a case that forwards an empty eAutXml yields no payload.
            var xmlList = new List<string>();
            // These three stay empty when the job matches none of the kinds below. Entry jobs fill
            // only eEnvironment, and MDFe jobs leave eNullifyCode empty, so the cancel and nullify
            // builders then receive empty codes.
            string eEnvironment = string.Empty;
            string eCancelCode = string.Empty;
            string eNullifyCode = string.Empty;
            // NFe is the default, so entry jobs and unmatched jobs build messages typed as NFe.
            // Only the rejected-send and nullify-rejected cases later reset it from the model
            // digits in the key.
            DocumentType eDocumentType = DocumentType.NFe;
            // Only the connection that matches the job kind is assigned; the others stay null.
            // Cases that read members of nFeConnectionVO, such as the NFe cancellation pattern and
            // IntegrationProcEventFromEventProcess, therefore need an NFe job or an entry job
            // whose output connection is an NFe connection.
            eForms.VO.Connection.OutputConnection.NfeConnectionVO nFeConnectionVO = null;
            CteConnectionVO cteConnectionVO = null;
            MdfeConnectionVO mdfeConnectionVO = null;

            // Both values are read from the document key as received. tpEmis selects the SVC
            // connection path below and is reassigned in IntegrationSendRejectedAwaiting. cnpj is
            // sent as cNPJDestinatario in the event messages that name that argument.
            string tpEmis = GetTpEmis(documentkey);
            string cnpj = GetCNPJFromDocKey(documentkey);
            // Both flags stay false unless the job branch sets them. integrateProc decides whether
            // a send-type message is joined with a source document through CreateProc.
            // integrateProcEvt decides whether event messages carry the full proc event. CTe
            // output jobs set neither flag, and among entry jobs only EntryCTe sets
            // integrateProcEvt, taken from its XML config.
            bool integrateProc = false;
            bool integrateProcEvt = false;

            if (_processor.TorrelioJob is TorrelioNfeJobVO)
            {
                eDocumentType = DocumentType.NFe;

                TorrelioNfeJobVO torrelioNfeJobVO = (TorrelioNfeJobVO)_processor.TorrelioJob;
                // The second argument separates the document flag (false) from the event flag
                // (true). Both calls also pass whether eXml is XML content, as reported by
                // HelperXml.IsXmlContent.
                integrateProc = ShouldIntegrateProcNFe(torrelioNfeJobVO, false, HelperXml.IsXmlContent(_processor.eXml));
                integrateProcEvt = ShouldIntegrateProcNFe(torrelioNfeJobVO, true, HelperXml.IsXmlContent(_processor.eXml));

                // For tpEmis "6" or "7", the SVC connection is looked up by that number together
                // with the job's SVCConnection setting. If the manager returns null, the job's
                // regular output connection is used. Any other tpEmis takes the regular connection
                // directly. Example: tpEmis "6" with no SVC connection found falls back to the
                // regular one.
                if (tpEmis.IsIn("6", "7"))
                    nFeConnectionVO = OutputConnectionManager.Instance.GetNFeSVCConnection(Convert.ToInt32(tpEmis), torrelioNfeJobVO.SVCConnection) ?? (eForms.VO.Connection.OutputConnection.NfeConnectionVO)torrelioNfeJobVO.TORRELIOLinkComponent.OutputConnection;
                else
                    nFeConnectionVO = (eForms.VO.Connection.OutputConnection.NfeConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

                // The environment, cancel code and nullify code come from whichever connection was
                // chosen above, so a document in SVC mode uses the SVC connection's values.
                eEnvironment = nFeConnectionVO.ambientType.ToString();
                eCancelCode = nFeConnectionVO.CabCanceling;
                eNullifyCode = nFeConnectionVO.CabNullify;
            }
            else if (_processor.TorrelioJob is TorrelioCteJobVO)
            {
                eDocumentType = DocumentType.CTe;

                // tpEmis "7" or "8" uses the job's SVC connection only when one is configured;
                // otherwise the regular output connection is used. This choice feeds only the
                // consult calls later, because the environment and codes below are always read
                // from the regular output connection.
                if ((tpEmis == "7" || tpEmis == "8") && ((TorrelioCteJobVO)_processor.TorrelioJob).SVCConnection != null)
                    cteConnectionVO = ((TorrelioCteJobVO)_processor.TorrelioJob).SVCConnection;
                else
                    cteConnectionVO = (CteConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

                eEnvironment = ((CteConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).ambientType.ToString();
                var linkedCanInstitutionCabCanceling = ((CteConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).CabCanceling;
                // The cancel code falls back to CabEvents when CabCanceling is null or empty.
                // Example: CabCanceling "" and CabEvents "E1" give eCancelCode "E1"; a non-empty
                // CabCanceling always wins.
                eCancelCode = string.IsNullOrEmpty(linkedCanInstitutionCabCanceling)
                    ? ((CteConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).CabEvents
                    : linkedCanInstitutionCabCanceling;
                eNullifyCode = ((CteConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).CabNullify;
            }
            else if (_processor.TorrelioJob is TorrelioMDFeJobVO)
            {
                var torrelioMDFeJobVO = (TorrelioMDFeJobVO)_processor.TorrelioJob;
                // One ShouldIntegrateProcMDFe call sets both flags, so MDFe documents and events
                // are either both wrapped or both sent bare. The cancel code is the connection's
                // CabEvents, and no nullify code is set.
                integrateProc = integrateProcEvt = ShouldIntegrateProcMDFe(torrelioMDFeJobVO, HelperXml.IsXmlContent(_processor.eXml));

                eDocumentType = DocumentType.MDFe;
                mdfeConnectionVO = (MdfeConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                eEnvironment = mdfeConnectionVO.AmbientType.ToString();
                eCancelCode = mdfeConnectionVO.CabEvents;
            }
            else if (_processor.TorrelioJob is TorrelioEntryJobVO)
            {
                // Entry jobs take their environment from the processor's own OutputConnection when
                // one exists and is not a ColdConnectionVO. The type tests run in the order NFe,
                // MDFe, then anything else, which is cast to CteConnectionVO; a connection of
                // another type makes that cast throw InvalidCastException.
                if (_processor.OutputConnection != null && !(_processor.OutputConnection is ColdConnectionVO))
                {
                    if (_processor.OutputConnection is VO.Connection.OutputConnection.NfeConnectionVO)
                    {
                        nFeConnectionVO = (VO.Connection.OutputConnection.NfeConnectionVO)_processor.OutputConnection;
                        eEnvironment = nFeConnectionVO.ambientType.ToString();
                    }
                    else if (_processor.OutputConnection is MdfeConnectionVO)
                    {
                        mdfeConnectionVO = (MdfeConnectionVO)_processor.OutputConnection;
                        eEnvironment = mdfeConnectionVO.AmbientType.ToString();
                    }
                    else
                    {
                        cteConnectionVO = (CteConnectionVO)_processor.OutputConnection;
                        eEnvironment = cteConnectionVO.ambientType.ToString();
                        // Only EntryCTe jobs copy IntegrateProcEvt from their XML config. Any
                        // other entry kind with a CTe connection keeps integrateProcEvt false.
                        if (_processor.TorrelioJob.kind == (int)TorrelioJobType.EntryCTe)
                            integrateProcEvt = ((TorrelioEntryCTeJobVO)_processor.TorrelioJob).XMLConfig.IntegrateProcEvt;
                    }
                }
                else
                {
                    // Without a usable output connection, the environment is read from the tpAmb
                    // element of the _eXml field, but only when the raw eXml text contains
                    // "<tpAmb>". A null, empty or tag-free eXml gives "1".
                    if (!string.IsNullOrEmpty(_processor.eXml) && _processor.eXml.Contains("<tpAmb>"))
                        eEnvironment = _eXml.FindElement("tpAmb").ValueOrDefault();
                    else
                        eEnvironment = "1";
                }
            }

            // Each ProcessType selects one way of building payloads, and a value with no case
            // leaves xmlList empty. Fixed-rule cases pass their rule number and message text
            // straight into a HelperXml builder of one family: send, cancel, event, nullify or
            // entry rejection.
            switch (_processor.ProcessType)
            {
                // Fixed cancel rules pass the code as a string, together with eCancelCode and the
                // environment. Rule 1 is sent as "001", while the other rules use their plain
                // number, such as "11" or "46".
                case ProcessorEnum.IntegrationCancelRule1:
                    xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, eCancelCode, "001", "Tempo limite para cancelamento esgotado", eDocumentType, ambiente: eEnvironment));
                    break;
                case ProcessorEnum.IntegrationCancelRule11:
                    xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, eCancelCode, "11", "Erro na conversão do arquivo de cancelamento", eDocumentType, ambiente: eEnvironment));
                    break;
                case ProcessorEnum.IntegrationCancelRule15:
                    xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, eCancelCode, "15", "Documento reenviado pelo ERP", eDocumentType, ambiente: eEnvironment));
                    break;
                case ProcessorEnum.IntegrationCancelRule18:
                    xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, eCancelCode, "18", "Documento em processamento", eDocumentType, ambiente: eEnvironment));
                    break;
                case ProcessorEnum.IntegrationCancelRule28:
                    xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, eCancelCode, "28", "Evento não cadastrado", eDocumentType, ambiente: eEnvironment));
                    break;
                case ProcessorEnum.IntegrationCancelRule29:
                    xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, eCancelCode, "29", "Sequencial do evento não permitido", eDocumentType, ambiente: eEnvironment));
                    break;
                case ProcessorEnum.IntegrationCancelRule46:
                    xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, eCancelCode, "46", "Webservice de cancelamento não foi configurado", eDocumentType, ambiente: eEnvironment));
                    break;
                // Send rules build a send message from the numeric rule and the key's tpEmis. With
                // integrateProc set, CreateProc combines eXml, that message and the job, and the
                // combined XML is sent instead. The same pattern repeats for rules 15 to 27, rule
                // 36, the license rejections and the UF rejection; only rule 24 skips the
                // wrapping.
                case ProcessorEnum.IntegrationSendRule10:
                    string xmlSendRule10 = HelperXml.GetSendXmlERP(documentkey, 10, "Erro no processamento", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlSendRule10, documentkey, _processor.TorrelioJob) : xmlSendRule10);
                    break;
                case ProcessorEnum.IntegrationEventRule35:
                    // The key prefix is rewritten to the prefix of the job kind before the event
                    // is built. The rewritten documentkey stays in effect for the rest of the
                    // method, including the tpEmis lookup in the tail. Entry jobs match none of
                    // the tests and keep the key as received.
                    if (_processor.TorrelioJob is TorrelioMDFeJobVO)
                        documentkey = "MDFe" + documentkey.RemoveDocumentKeyPrefix();
                    if (_processor.TorrelioJob is TorrelioNfeJobVO)
                        documentkey = "NFe" + documentkey.RemoveDocumentKeyPrefix();
                    if (_processor.TorrelioJob is TorrelioCteJobVO)
                        documentkey = "CTe" + documentkey.RemoveDocumentKeyPrefix();

                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 35, "Erro no processamento do evento", eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationSendRule15:
                    string xmlSendRule15 = HelperXml.GetSendXmlERP(documentkey, 15, "Documento reenviado pelo ERP", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlSendRule15, documentkey, _processor.TorrelioJob) : xmlSendRule15);
                    break;
                case ProcessorEnum.IntegrationSendRule16:
                    string xmlSendRule16 = HelperXml.GetSendXmlERP(documentkey, 16, "Série de contingência não cadastrada", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlSendRule16, documentkey, _processor.TorrelioJob) : xmlSendRule16);
                    break;
                case ProcessorEnum.IntegrationSendRule17:
                    string xmlSendRule17 = HelperXml.GetSendXmlERP(documentkey, 17, "Documento já abortado", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlSendRule17, documentkey, _processor.TorrelioJob) : xmlSendRule17);
                    break;
                case ProcessorEnum.IntegrationSendRule18:
                    string xmlSendRule18 = HelperXml.GetSendXmlERP(documentkey, 18, "Documento em processamento", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlSendRule18, documentkey, _processor.TorrelioJob) : xmlSendRule18);
                    break;
                case ProcessorEnum.IntegrationSendRule19:
                // IntegrationSendAborted shares rule 19 with IntegrationSendRule19.
                // IntegrationReturnAborted below shares rule 20 in the same way.
                case ProcessorEnum.IntegrationSendAborted:
                    string xmlSendRule19 = HelperXml.GetSendXmlERP(documentkey, 19, "Documento pendente de envio abortado", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlSendRule19, documentkey, _processor.TorrelioJob) : xmlSendRule19);
                    break;
                case ProcessorEnum.IntegrationSendRule20:
                case ProcessorEnum.IntegrationReturnAborted:
                    string xmlSendRule20 = HelperXml.GetSendXmlERP(documentkey, 20, "Documento pendente de retorno abortado", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlSendRule20, documentkey, _processor.TorrelioJob) : xmlSendRule20);
                    break;
                case ProcessorEnum.IntegrationSendRule21:
                    string xmlSendRule21 = HelperXml.GetSendXmlERP(documentkey, 21, "Série reservada para contingência", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlSendRule21, documentkey, _processor.TorrelioJob) : xmlSendRule21);
                    break;
                case ProcessorEnum.IntegrationSendRule22:
                case ProcessorEnum.IntegrationCancelRule22:
                case ProcessorEnum.IntegrationEventRule22:
                    // Loads the log documents that share this semantic key within the job. The
                    // filter then removes three groups: the current log document, any document
                    // marked BlockedDocumentKey, and any document whose key has "01" at offset 7
                    // and equal 8-character spans at offsets 29 and 38. The last group is removed
                    // only when HasNullifyProcess confirms it; such a key without a nullify
                    // process stays. Keys that reach that check must be at least 46 characters
                    // long for Substring to succeed.
                    var logDocListRule22 = _processor.LogDocumentService.FindAllLogDocumentBySemanticKey(_processor.TorrelioJob.id, documentkey, true);
                    // Removendo da lista o logdocument atual e logdoc que está vindo de uma inutilização para não gerar falso positivo:
                    logDocListRule22.RemoveAll(doc => doc.DocumentId == _processor.LogDocID || _processor.LogDocumentService.HasStatus(doc.DocumentId, LogDocumentStatusEnum.BlockedDocumentKey)
                        // Verificando se existe algum processo de inutilizacao que confirme se é realmente um documento inutilizado:
                        || ((doc.DocumentKey.Substring(7, 2) == "01" && doc.DocumentKey.Substring(29, 8) == doc.DocumentKey.Substring(38, 8)) && _processor.ProcessService.HasNullifyProcess(doc.DocumentId)));
                    // The last surviving entry supplies the second key that all three rule-22
                    // builders receive next to documentkey. If the filter empties the list,
                    // indexing at Count - 1 throws ArgumentOutOfRangeException. The exact
                    // ProcessType then picks the send, event or cancel builder;
                    // IntegrationCancelRule22 takes the final else.
                    var logDocument = logDocListRule22[logDocListRule22.Count - 1];
                    if (_processor.ProcessType == ProcessorEnum.IntegrationSendRule22)
                    {
                        // The send variant also passes the second key, the tpEmis of documentkey
                        // and a fifteen-zero nProt string.
                        string xmlSendRule22 = HelperXml.GetSendXmlERP(documentkey, 22, "Chave de acesso diverge da chave anterior", eDocumentType, eEnvironment, logDocument.DocumentKey, GetTpEmis(documentkey), "000000000000000");
                        xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlSendRule22, documentkey, _processor.TorrelioJob) : xmlSendRule22);
                    }
                    else if (_processor.ProcessType == ProcessorEnum.IntegrationEventRule22)
                        xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 22, "Chave de acesso diverge da chave anterior", eEnvironment, _processor.eXml, logDocument.DocumentKey, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    else
                        xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, eCancelCode, "22", "Chave de acesso diverge da chave anterior", eDocumentType, logDocument.DocumentKey, eEnvironment));
                    break;
                case ProcessorEnum.IntegrationCancelRule27:
                    xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, eCancelCode, "27", "Documento bloqueado por expiração de certificado", eDocumentType, ambiente: eEnvironment));
                    break;
                case ProcessorEnum.IntegrationCancelRule34:
                    xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, eCancelCode, "34", "Não foi possível assinar o documento", eDocumentType, ambiente: eEnvironment));
                    break;
                // Rule 24 is never wrapped with CreateProc, even when integrateProc is set.
                case ProcessorEnum.IntegrationSendRule24:
                    string xmlSendRule24 = HelperXml.GetSendXmlERP(documentkey, 24, "Documento não consta na base de processamento", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(xmlSendRule24);
                    break;
                case ProcessorEnum.IntegrationSendRule25:
                    string xmlSendRule25 = HelperXml.GetSendXmlERP(documentkey, 25, "Documento está pendente de envio", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlSendRule25, documentkey, _processor.TorrelioJob) : xmlSendRule25);
                    break;
                case ProcessorEnum.IntegrationSendRule26:
                    string xmlSendRule26 = HelperXml.GetSendXmlERP(documentkey, 26, "Documento está pendente de retorno", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlSendRule26, documentkey, _processor.TorrelioJob) : xmlSendRule26);
                    break;
                case ProcessorEnum.IntegrationSendRule27:
                    string xmlSendRule27 = HelperXml.GetSendXmlERP(documentkey, 27, "Documento bloqueado por expiração de certificado", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlSendRule27, documentkey, _processor.TorrelioJob) : xmlSendRule27);
                    break;
                case ProcessorEnum.IntegrationSendRule36:
                    string xmlSendRule36 = HelperXml.GetSendXmlERP(documentkey, 36, "Falha de comunicação com o AD-e", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlSendRule36, documentkey, _processor.TorrelioJob) : xmlSendRule36);
                    break;
                // The enum names carry 110 and 56, but these send messages use codes 37 and 38.
                // The message code comes from the literals, not from the enum name.
                case ProcessorEnum.IntegrationLicenseRejectRule110:
                    string xmlIntegrationLicenseRejectRule110 = HelperXml.GetSendXmlERP(documentkey, 37, "Licença está expirada, favor contatar o responsável pela solução", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlIntegrationLicenseRejectRule110, documentkey, _processor.TorrelioJob) : xmlIntegrationLicenseRejectRule110);
                    break;
                case ProcessorEnum.IntegrationLicenseRejectRule56:
                    string xmlIntegrationLicenseRejectRule56 = HelperXml.GetSendXmlERP(documentkey, 38, "CNPJ não está contemplado no licenciamento", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlIntegrationLicenseRejectRule56, documentkey, _processor.TorrelioJob) : xmlIntegrationLicenseRejectRule56);
                    break;
                // Entry-style license rejections use the input file name and fixed RejectMessages
                // texts instead of a numbered rule.
                case ProcessorEnum.IntegrationLicenseRejectRule159:
                    xmlList.Add(HelperXml.GetEntryDocumentRejectionXml(_processor.InputFileName, documentkey, RejectMessages.ProducKeyExpired));
                    break;
                case ProcessorEnum.IntegrationLicenseRejectRule160:
                    xmlList.Add(HelperXml.GetEntryDocumentRejectionXml(_processor.InputFileName, documentkey, RejectMessages.CNPJNotInProductKey));
                    break;
                case ProcessorEnum.IntegrationSubstitution:
                    // Asks for the log document id linked to this one for a substitution, using
                    // the processor's TpEmis. A negative id means none was found yet.
                    var abortedLogDocId = _processor.LogDocumentService.GetRelatedLogDocIdForSubstitutionIntegration(_processor.LogDocID, _processor.TpEmis);

                    // When the first lookup fails, polls up to 90 more times. Each pass queries,
                    // increments the counter and then sleeps one second, so this thread can block
                    // for about 90 seconds before giving up with a negative id.
                    if (abortedLogDocId < 0)
                    {
                        var i = 0;
                        while (abortedLogDocId < 0 && i < 90) // i < 90 que é um tempo de 1min30s
                        {
                            abortedLogDocId = _processor.LogDocumentService.GetRelatedLogDocIdForSubstitutionIntegration(_processor.LogDocID, _processor.TpEmis);
                            i++;
                            Thread.Sleep(1000);
                        }
                    }

                    // A second poll of the same shape waits for the log document record itself. If
                    // both polls fail, abortedLogDoc stays null and GetAbortXml receives a null
                    // second key through the ?. operator.
                    var abortedLogDoc = _processor.LogDocumentService.FindLogDocumentById(abortedLogDocId);
                    if (abortedLogDoc == null)
                    {
                        var i = 0;
                        while (abortedLogDoc == null && i < 90) // i < 90 que é um tempo de 1min30s
                        {
                            abortedLogDoc = _processor.LogDocumentService.FindLogDocumentById(abortedLogDocId);
                            i++;
                            Thread.Sleep(1000);
                        }
                    }
                    xmlList.Add(HelperXml.GetAbortXml(documentkey, abortedLogDoc?.DocumentKey));
                    break;
                // eAutXml holds the stored return. With integrateProc set, CreateProc joins it to
                // eXml; otherwise it is forwarded as is.
                case ProcessorEnum.IntegrationSendFromSendProcessRetXml:
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, _processor.eAutXml, documentkey, _processor.TorrelioJob) : _processor.eAutXml);
                    break;
                // These results are already stored in eAutXml and are forwarded unchanged. A null
                // or blank value is removed by the final cleanup, leaving no payload.
                case ProcessorEnum.IntegrationCancelFromCancelProcessRetXml:
                case ProcessorEnum.IntegrationCancelFromCanInuProcessRetXml:
                case ProcessorEnum.IntegrationNullifyFromNullifyProcessRetXml:
                case ProcessorEnum.IntegrationNullifyFromCanInuProcessRetXml:
                case ProcessorEnum.IntegrationAuditorNFeRejection:
                case ProcessorEnum.IntegrationAuditorNFeReturn:
                case ProcessorEnum.IntegrationADeRejection:
                case ProcessorEnum.IntegrationEPECAuthorized:
                    xmlList.Add(_processor.eAutXml);
                    break;
                case ProcessorEnum.IntegrationConsultEventFromProcess:
                case ProcessorEnum.IntegrationEventFromEventProcessRetXml:
                    var eventResult = string.Empty;
                    // Entry jobs use the CTe proc-event builder when integrateProcEvt is set.
                    // Output jobs use the MDFe builder for MDFe jobs and the NFe builder
                    // otherwise. CTe output jobs never set integrateProcEvt, so they always
                    // forward eAutXml.
                    if (_processor.TorrelioJob is TorrelioEntryJobVO)
                    {
                        eventResult = integrateProcEvt ? HelperXml.CreateProcEventoCTe(_processor.eXml, _processor.eAutXml) : _processor.eAutXml;
                    }
                    else
                        eventResult = integrateProcEvt ? _processor.TorrelioJob is TorrelioMDFeJobVO ? HelperXml.CreateProcEventoMDFe(_processor.eXml, _processor.eAutXml) : HelperXml.CreateProcEventoNFe(_processor.eXml, _processor.eAutXml) : _processor.eAutXml;
                    xmlList.Add(eventResult);
                    break;
                // Checkout events and their cancellation join eXml and eAutXml through the NFe
                // checkout builders only when integrateProcEvt is set; otherwise eAutXml is
                // forwarded.
                case ProcessorEnum.IntegrationEventCheckout:
                    string xmlIntegrationEventCheckout = integrateProcEvt ? HelperXml.CreateProcCheckoutNFe(_processor.eXml, _processor.eAutXml) : _processor.eAutXml;
                    xmlList.Add(xmlIntegrationEventCheckout);
                    break;
                case ProcessorEnum.IntegrationCancCheckout:
                    string xmlIntegrationCancCheckout = integrateProcEvt ? HelperXml.CreateProcCancCheckoutNFe(_processor.eXml, _processor.eAutXml) : _processor.eAutXml;
                    xmlList.Add(xmlIntegrationCancCheckout);
                    break;
                // The proc XML is already in eXml, so it is forwarded unchanged.
                case ProcessorEnum.IntegrationEventFromEventProcessProcXml:
                    xmlList.Add(_processor.eXml);
                    break;
                case ProcessorEnum.IntegrationSendRejected:
                case ProcessorEnum.IntegrationSendSchemaFail:
                case ProcessorEnum.IntegrationSendDuplicated:
                case ProcessorEnum.IntegrationSendForbidden:
                case ProcessorEnum.IntegrationSendSpecificCStat:
                    // Rejected is the starting kind, and the inner switch replaces it for the
                    // other four ProcessTypes, so kind names the status rows to read. The inner
                    // switch has no case for IntegrationSendRejected, which therefore keeps
                    // Rejected.
                    var kind = LogDocumentStatusEnum.Rejected;
                    switch (_processor.ProcessType)
                    {
                        case ProcessorEnum.IntegrationSendSchemaFail:
                            kind = LogDocumentStatusEnum.SchemaFail;
                            break;
                        case ProcessorEnum.IntegrationSendDuplicated:
                            kind = LogDocumentStatusEnum.Duplicated;
                            break;
                        case ProcessorEnum.IntegrationSendForbidden:
                            kind = LogDocumentStatusEnum.Forbidden;
                            break;
                        case ProcessorEnum.IntegrationSendSpecificCStat:
                            kind = LogDocumentStatusEnum.SpecificCStatForIntegration;
                            break;
                    }
                    List<LogDocumentStatusVO> logStatusList;
                    // Rejected sends look only at the latest Rejected rows tied to NFeSend or
                    // MDFeSend processes, while the other kinds read all rows of their kind. Only
                    // the first row is used below.
                    if (_processor.ProcessType == ProcessorEnum.IntegrationSendRejected)
                        logStatusList = _processor.LogDocumentService.FindLastLogDocumentStatusByKindAndProcessKind(_processor.LogDocID, new ProcessorEnum[] { ProcessorEnum.NFeSend, ProcessorEnum.MDFeSend }, kind);
                    else
                        logStatusList = _processor.LogDocumentService.FindAllLogDocumentStatusByKind(_processor.LogDocID, kind);
                    string eAutString = _processor.eAutXml;
                    // nProt is read from eAutXml after its namespaces are stripped. A null or
                    // whitespace eAutXml skips parsing, and non-blank text that is not XML makes
                    // XDocument.Parse throw. A missing or empty result is then replaced by the
                    // fifteen-zero string, so the send message always carries an nProt.
                    string nProtEnvi = !string.IsNullOrWhiteSpace(eAutString) ? (XDocument.Parse(eAutString.RemoveNamespaceFromXml()).FindElement("nProt").ValueOrDefault()) : string.Empty;
                    nProtEnvi = string.IsNullOrEmpty(nProtEnvi) ? "000000000000000" : nProtEnvi;
                    if (logStatusList.Count > 0)
                    {
                        var msgType = MessageFactoryType.NFe;
                        // Characters 20 and 21 of the key, taken after its prefix is removed,
                        // choose the message catalog and the document type: "55" gives NFe, "57"
                        // gives CTe and "58" gives MDFe. Any other pair leaves the catalog at NFe
                        // and eDocumentType as set from the job. Example: a 44-digit key with "57"
                        // at index 20 switches both to CTe. The key must be at least 22 characters
                        // long after prefix removal.
                        var modelo = documentkey.RemoveDocumentKeyPrefix().Substring(20, 2);
                        switch (modelo)
                        {
                            case "55":
                                msgType = MessageFactoryType.NFe;
                                eDocumentType = DocumentType.NFe;
                                break;
                            case "57":
                                msgType = MessageFactoryType.CTe;
                                eDocumentType = DocumentType.CTe;
                                break;
                            case "58":
                                msgType = MessageFactoryType.MDFe;
                                eDocumentType = DocumentType.MDFe;
                                break;
                        }
                        // For output jobs the catalog follows the job kind instead of the key,
                        // except for Forbidden, which keeps the key-derived catalog. Entry jobs
                        // always keep the key-derived catalog. eDocumentType stays key-derived in
                        // every case.
                        if (!(_processor.TorrelioJob is TorrelioEntryJobVO) && kind != LogDocumentStatusEnum.Forbidden)
                            msgType = _processor.TorrelioJob is TorrelioNfeJobVO ? MessageFactoryType.NFe : _processor.TorrelioJob is TorrelioCteJobVO ? MessageFactoryType.CTe : MessageFactoryType.MDFe;

                        // The first row's CStat becomes the message code, and its catalog
                        // description becomes the message text.
                        var msgAut = _processor.LogDocumentService.FindMsgDescriptionByCode(_processor.LogDocID, logStatusList[0].CStat, msgType);
                        string xmlSchemaFail = HelperXml.GetSendXmlERP(documentkey, logStatusList[0].CStat, msgAut, eDocumentType, eEnvironment, tpEmis: GetTpEmis(documentkey), nProt: nProtEnvi);
                        xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlSchemaFail, documentkey, _processor.TorrelioJob) : xmlSchemaFail);
                    }
                    else
                    {
                        // When there is no status row of that kind, no payload is built; only a
                        // debug line is written.
                        _log.DebugFormat("Não será criado processo de integração, pois o documento com LogDocId {0} e Kind {1} não existem na tabela de status.", _processor.LogDocID, (int)kind);
                    }
                    break;
                case ProcessorEnum.IntegrationSendRejectedAwaiting:
                    tpEmis = GetTpEmis(documentkey);
                    // tpEmis is read again from the key. With tpEmis "4" the lookup takes
                    // EPECRejected and SchemaFail rows; otherwise it takes Rejected and SchemaFail
                    // rows.
                    var logStatusListAwaiting = _processor.LogDocumentService.FindAllLogDocumentStatusByKind(_processor.LogDocID, tpEmis.Equals("4") ? LogDocumentStatusEnum.EPECRejected : LogDocumentStatusEnum.Rejected,
                                                                                                                                    LogDocumentStatusEnum.SchemaFail);

                    // Sorting by StatusDate descending makes the first element the newest matching
                    // row, whichever of the two kinds it has.
                    logStatusListAwaiting = logStatusListAwaiting.OrderByDescending(x => x.StatusDate).ToList();

                    if (logStatusListAwaiting.Count > 0)
                    {
                        // The message is built for the parent log document's key and that key's
                        // tpEmis, not for documentkey. It always uses the NFe catalog and a
                        // fifteen-zero nProt, and it is never wrapped with CreateProc.
                        var inetialLdId = _processor.LogDocumentService.GetParentLogDocId(_processor.LogDocID);
                        var logDocInetial = _processor.LogDocumentService.FindLogDocumentById(inetialLdId);
                        var msgAut = _processor.LogDocumentService.FindMsgDescriptionByCode(_processor.LogDocID, logStatusListAwaiting[0].CStat, MessageFactoryType.NFe);
                        string xmlSchemaFail = HelperXml.GetSendXmlERP(logDocInetial.DocumentKey, logStatusListAwaiting[0].CStat, msgAut, eDocumentType, eEnvironment, tpEmis: GetTpEmis(logDocInetial.DocumentKey), nProt: "000000000000000");
                        xmlList.Add(xmlSchemaFail);
                    }
                    else
                    {
                        _log.DebugFormat("Não será criado processo de integração, pois o documento com LogDocId {0} e Kind {1} não existem na tabela de status.",
                                            _processor.LogDocID, tpEmis.Equals("4") ? LogDocumentStatusEnum.EPECRejected.GetHashCode() : LogDocumentStatusEnum.Rejected.GetHashCode());
                    }
                    break;
                case ProcessorEnum.IntegrationSendRejectedByADe:
                    // Uses the first RejectedByADe row, with its text taken from the ADe message
                    // factory. The status list must not be empty, because the first element is
                    // indexed without a check.
                    var logDataRejeitedByADe = _processor.LogDocumentService.FindAllLogDocumentStatusByKind(_processor.LogDocID, LogDocumentStatusEnum.RejectedByADe);
                    string xmlIntegrationSendRejectedByADe = HelperXml.GetSendXmlERP(documentkey, logDataRejeitedByADe[0].CStat, MessageFactory.ADe.GetMessage(logDataRejeitedByADe[0].CStat),
                                                                                eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlIntegrationSendRejectedByADe, documentkey, _processor.TorrelioJob) : xmlIntegrationSendRejectedByADe);
                    break;
                case ProcessorEnum.IntegrationCancelRejected:
                case ProcessorEnum.IntegrationCancelSpecificCStat:
                    var kindCancel = LogDocumentStatusEnum.Rejected;
                    if (_processor.ProcessType == ProcessorEnum.IntegrationCancelSpecificCStat)
                        kindCancel = LogDocumentStatusEnum.SpecificCStatForIntegration;
                    var logStatusListCancel = _processor.LogDocumentService.FindAllLogDocumentStatusByKind(_processor.LogDocID, kindCancel);
                    // The catalog is chosen by job kind first, then by the prefix of the
                    // processor's DocumentKey, and defaults to MDFe. Example: an entry job whose
                    // key starts with "CTe" uses the CTe catalog.
                    var msgTypeCancel = _processor.TorrelioJob is TorrelioNfeJobVO || _processor.DocumentKey.StartsWith("NFe") ? MessageFactoryType.NFe
                        : _processor.TorrelioJob is TorrelioCteJobVO || _processor.DocumentKey.StartsWith("CTe") ? MessageFactoryType.CTe : MessageFactoryType.MDFe;
                    var cStatCancel = logStatusListCancel[0].CStat;
                    var msgCancel = _processor.LogDocumentService.FindMsgDescriptionByCode(_processor.LogDocID, cStatCancel, msgTypeCancel);

                    // When catalog text exists, the cancel message also gets DateTime.Now and that
                    // text. Otherwise the shorter overload builds it from the CStat alone.
                    if (!string.IsNullOrEmpty(msgCancel))
                        xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, logStatusListCancel[0].CStat, eDocumentType, eCancelCode, eEnvironment, DateTime.Now, msgCancel));
                    else
                        xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, logStatusListCancel[0].CStat, eDocumentType, eCancelCode, eEnvironment));

                    break;
                case ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema:
                case ProcessorEnum.IntegrationNullifyConversionError:
                    NewProcessVO originalProcess = null;
                    // One case is reported against a different process. It applies to a
                    // contingency send that failed schema validation, when the job waits for
                    // authorization or forbidden and the log document has no EPECAuthorized status
                    // yet. The error then goes against the parent log document's NFeSend process:
                    // its key replaces documentkey, and its registry process supplies the original
                    // document. Every other case uses the current registry process.
                    if (_processor.ProcessType == ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema && _processor.TpEmis.IsContingency(_processor.TorrelioJob) && ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(_processor.TorrelioJob) && !_processor.LogDocumentService.HasStatus(_processor.LogDocID, LogDocumentStatusEnum.EPECAuthorized))
                    {
                        var inetialLdId = _processor.LogDocumentService.GetParentLogDocId(_processor.LogDocID);
                        var nfeSendId = _processor.ProcessService.GetProcessWithProcessData(inetialLdId, ProcessorEnum.NFeSend);
                        var nfeSend = _processor.ProcessService.GetProcess(nfeSendId);
                        documentkey = nfeSend.DocumentKey;
                        originalProcess = _processor.ProcessService.GetProcessWithoutLogDocument(nfeSend.RegistryProcessID);
                    }
                    else
                    {
                        originalProcess = _processor.ProcessService.GetProcessWithoutLogDocument(_processor.RegistryProcessID);
                    }
                    // The registry process's OriginalDocument is preferred; a missing process or
                    // blank text falls back to eXml. Only the TXT path below reads xmlOriginal,
                    // while the XML path validates eXml.
                    var xmlOriginal = originalProcess != null && !string.IsNullOrWhiteSpace(originalProcess.OriginalDocument) ? originalProcess.OriginalDocument : _processor.eXml;
                    // The input file extension, compared after lowercasing, decides between schema
                    // validation and TXT parsing.
                    if (_processor.InputFileName.ToLower().EndsWith(".xml"))
                    {
                        string eventXsdPath;
                        XmlValidation strategy;
                        string schemaName;
                        string version;
                        string xsdSubPath;

                        // NFe jobs validate with XmlNFeEventValidation. Any other job kind takes
                        // the MDFe path and casts its output connection to MdfeConnectionVO.
                        if (_processor.TorrelioJob is TorrelioNfeJobVO)
                        {
                            // An eXml containing "<enviNFe" selects the enviNFe_v schema name;
                            // otherwise nfe_v is used. The version is appended later.
                            if (_processor.eXml.Contains("<enviNFe"))
                                schemaName = @"\enviNFe_v";
                            else
                                schemaName = @"\nfe_v";
                            strategy = new XmlNFeEventValidation();
                            eForms.VO.Connection.OutputConnection.NfeConnectionVO outputConnection = (eForms.VO.Connection.OutputConnection.NfeConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                            version = outputConnection.CabReceipt;
                            // The schema version is the connection's CabReceipt, and schemas are
                            // looked up under ConnectorFolder\schemas\nfe\<version>. The subfolder
                            // that sorts highest under the default string comparer is used. With
                            // no subfolder, eventXsdPath is null and the schema path begins with
                            // the schema name alone. A missing version folder makes
                            // Directory.GetDirectories throw.
                            xsdSubPath = RegConfig.Instance.ConnectorFolder + @"\schemas\nfe\" + version;
                            eventXsdPath = Directory.GetDirectories(xsdSubPath).OrderByDescending(x => x).FirstOrDefault();
                        }
                        else
                        {
                            if (_processor.eXml.Contains("<enviMDFe"))
                                schemaName = @"\enviMDFe_v";
                            else
                                schemaName = @"\mdfe_v";
                            MdfeConnectionVO outputConnection = (MdfeConnectionVO)_processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                            // MDFe uses CabSynchronous as the version and the schemas\mdfe folder,
                            // with the same highest-subfolder choice as NFe.
                            version = outputConnection.CabSynchronous;
                            xsdSubPath = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + version;
                            eventXsdPath = Directory.GetDirectories(xsdSubPath).OrderByDescending(x => x).FirstOrDefault();
                            strategy = new XmlMDFeEventValidation();

                            // Keys "1" to "4" map to the four modal schema files in the same
                            // folder and version. The map is handed to the MDFe validator through
                            // ModalSchemaPath.
                            var schemaPath = new Dictionary<string, string>();
                            schemaPath.Add("1", eventXsdPath + @"\mdfeModalRodoviario_v" + version + ".xsd");
                            schemaPath.Add("2", eventXsdPath + @"\mdfeModalAereo_v" + version + ".xsd");
                            schemaPath.Add("3", eventXsdPath + @"\mdfeModalAquaviario_v" + version + ".xsd");
                            schemaPath.Add("4", eventXsdPath + @"\mdfeModalFerroviario_v" + version + ".xsd");
                            ((XmlMDFeEventValidation)strategy).ModalSchemaPath = schemaPath;
                        }

                        // Validation runs on the decompressed eXml. The schema path is folder plus
                        // name plus version plus ".xsd". Example: folder F, name \mdfe_v and
                        // version 3.00 give F\mdfe_v3.00.xsd.
                        strategy.Content = _processor.eXml.DeCompress();
                        strategy.SchemaPath = eventXsdPath + schemaName + version + ".xsd";
                        strategy.Validate();

                        // Each validation error becomes a TransformError holding the element's
                        // line number, full path, parent name, element name and message. The
                        // parent name is empty when the element has no parent.
                        var transformErrorList = new List<TransformError>();
                        foreach (AbstractErrorResult erro in strategy.Result.GetErrors())
                        {
                            var parentName = string.Empty;
                            var element = erro.Element;
                            if (element.Parent != null)
                            {
                                parentName = element.Parent;
                            }
                            var valueError = erro.Element;
                            transformErrorList.Add(new TransformError(valueError.LineNumber, element.FullPath, parentName, erro.Element.Name, erro.Message));
                        }

                        xmlList.Add(HelperXml.GetConversionErrorIntegrationXml(documentkey, _processor.InputFileName, transformErrorList));
                    }
                    else
                    {
                        // The TXT path parses the original document with send-document validation
                        // switched on, so the parser's ConversionErrors describe what failed.
                        TXTParser parser = new TXTParser();
                        parser.TorrelioJob = _processor.TorrelioJob;
                        parser.Document = xmlOriginal;
                        parser.DocumentPath = _processor.InputFileName.ToLower();
                        parser.ValidateSendDocuments = true;

                        // The job's FileFinalTag is stripped only when the trimmed document ends
                        // with it. Remove cuts from the tag's last occurrence to the end, which
                        // also drops trailing whitespace. Example: "A|B\nEND\n" with tag "END"
                        // becomes "A|B\n".
                        if (!string.IsNullOrEmpty(_processor.TorrelioJob.FileFinalTag))
                            if (parser.Document.TrimEnd().EndsWith(_processor.TorrelioJob.FileFinalTag))
                                parser.Document = parser.Document.Remove(parser.Document.LastIndexOf(_processor.TorrelioJob.FileFinalTag));

                        parser.Parser();

                        xmlList.Add(HelperXml.GetConversionErrorIntegrationXml(documentkey, _processor.InputFileName, parser.ConversionErrors));
                    }
                    break;
                case ProcessorEnum.IntegrationConversionErrorsFromFilter:
                    // Uses the same TXT parsing as the conversion-error path, but always on eXml
                    // itself rather than on a registry process's original document.
                    var parserFromFilter = new TXTParser();
                    parserFromFilter.TorrelioJob = _processor.TorrelioJob;
                    parserFromFilter.Document = _processor.eXml;
                    parserFromFilter.DocumentPath = _processor.InputFileName.ToLower();
                    parserFromFilter.ValidateSendDocuments = true;

                    if (!string.IsNullOrEmpty(_processor.TorrelioJob.FileFinalTag))
                        if (parserFromFilter.Document.TrimEnd().EndsWith(_processor.TorrelioJob.FileFinalTag))
                            parserFromFilter.Document = parserFromFilter.Document.Remove(parserFromFilter.Document.LastIndexOf(_processor.TorrelioJob.FileFinalTag));

                    parserFromFilter.Parser();

                    xmlList.Add(HelperXml.GetConversionErrorIntegrationXml(documentkey, _processor.InputFileName, parserFromFilter.ConversionErrors));

                    break;
                case ProcessorEnum.IntegrationConsult:
                    // callWS is read only at the end of this case, where a true value suppresses
                    // the fallback 999 message. It is set while a DocSearch result is pending,
                    // after a cStat 000 response, and when the default integration check rejects
                    // the result.
                    bool callWS = false;
                    string protocoloRecebimento = string.Empty;
                    if (_processor.TorrelioJob is TorrelioNfeJobVO)
                    {
                        // With integrateProc set, the stored Document of this key's NFeSend
                        // process becomes the base for CreateProc. A missing process gives null
                        // through ?., and a blank base later disables wrapping.
                        protocoloRecebimento = integrateProc ? _processor.ProcessService.GetProcess(_processor.DocumentKey, ProcessorEnum.NFeSend)?.Document : string.Empty;
                        string autString = string.Empty;
                        // With UseEformsDocSearch on, a consult spreads over several passes.
                        // Without a DocSearchProtocol, a request is created and the pass ends
                        // waiting. With one, the result is fetched; an empty result keeps waiting
                        // and asks for another pass only while waitingCount is below 4. Once
                        // waitingCount reaches 4, an empty result leaves callWS false, so the
                        // fallback 999 message is produced.
                        if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                        {
                            if (!string.IsNullOrEmpty(_processor.DocSearchProtocol))
                            {
                                autString = WSNFeManager.GetAutXmlFromDocSearch(_processor, false, false, true);
                                if (string.IsNullOrEmpty(autString))
                                {
                                    _waitingForDocSearch = true;
                                    if (waitingCount < 4)
                                        callWS = true;

                                }
                                else
                                    _waitingForDocSearch = false;

                            }
                            else
                            {
                                WSNFeManager.CreateRequestToDocSearch(_processor);
                                _waitingForDocSearch = true;
                                callWS = true;
                            }
                        }
                        else
                        {
                            try
                            {
                                // Without DocSearch the consult runs directly. Any exception is
                                // logged at debug level and leaves autString empty, which ends in
                                // the fallback 999 message.
                                autString = WSNFeManager.GetAutXml(documentkey, this, nFeConnectionVO, false, false);
                            }
                            catch (Exception error)
                            {
                                _log.DebugFormat("Ocorreu um erro ao consultar a SEFAZ. MENSAGEM: {0}", error.Message);
                            }
                        }

                        if (!string.IsNullOrEmpty(autString))
                        {
                            // The response checks run in this order: cStat 000, cStat 101 or 151,
                            // infProt, then any cStat. A literal cStat 000 adds a 999 send message
                            // carrying the LogDocID and a fifteen-zero nProt, and it also sets
                            // callWS.
                            if (autString.Contains("<cStat>000</cStat>"))
                            {
                                _log.Debug("Webservice indisponível");
                                _log.Debug("Gerando processo de integração de Erro não catalogado");
                                xmlList.Add(HelperXml.GetSendXmlERP(documentkey, 999, eDocumentType, eEnvironment, _processor.LogDocID, GetTpEmis(documentkey), "000000000000000"));
                                callWS = true;
                            }
                            else if (autString.Contains("<cStat>101</cStat>") || autString.Contains("<cStat>151</cStat>"))
                            {
                                // When the response contains infEvento, only procEventoNFe
                                // elements whose text contains tpEvento 110111 are used, and each
                                // adds one entry. A response with no such element adds nothing
                                // here.
                                if (autString.Contains("<infEvento"))
                                {
                                    var xmlDocument = XDocument.Parse(autString.RemoveNamespaceFromXml());
                                    foreach (XElement autXmlElement in xmlDocument.FindElements("procEventoNFe"))
                                    {
                                        if (autXmlElement.ToString().Contains("<tpEvento>110111</tpEvento>"))
                                        {
                                            var infEvent = autXmlElement.FindChild("retEvento").FindChild("infEvento");


                                            // With IntegrateCancEventsAsCanc set, the event
                                            // becomes a cancel message and erpIntegrationType
                                            // becomes ReturnCancel. cStat and dhRegEvento must
                                            // parse, because int.Parse and DateTime.Parse throw
                                            // otherwise. nProt falls back to 0 when it is absent
                                            // or not numeric. xEvento is preferred over xMotivo as
                                            // the text.
                                            if (((TorrelioNfeJobVO)_processor.TorrelioJob).IntegrateCancEventsAsCanc)
                                            {
                                                var cancProt = 0L;
                                                var cStat = int.Parse(infEvent.FindChild("cStat").ValueOrDefault());
                                                var xMotivo = infEvent.FindChild("xMotivo").ValueOrDefault();
                                                var xEvento = infEvent.FindChild("xEvento").ValueOrDefault();
                                                var xEventDateTime = DateTime.Parse(infEvent.FindChild("dhRegEvento").ValueOrDefault());

                                                long.TryParse(infEvent.FindChild("nProt").ValueOrDefault(), out cancProt);

                                                xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, cStat, DocumentType.NFe, eCancelCode, eEnvironment, xEventDateTime, string.IsNullOrEmpty(xEvento) ? xMotivo : xEvento,
                                                                                              cancProt));
                                                erpIntegrationType = ERPCall.ReturnCancel;
                                            }
                                            else
                                            {
                                                // Otherwise the whole procEventoNFe, or only its
                                                // infEvento, is sent, depending on integrateProcEvt.
                                                // erpIntegrationType becomes ReturnEvent.
                                                xmlList.Add(integrateProcEvt ? autXmlElement.ToString() : infEvent.ToString());
                                                erpIntegrationType = ERPCall.ReturnEvent;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A 101 or 151 response without infEvento is turned into the
                                    // cancellation return pattern, using the NFe connection's
                                    // CabCanceling.
                                    xmlList.Add(HelperXml.GetRetCancPatternNFe(autString, nFeConnectionVO.CabCanceling));
                                    erpIntegrationType = ERPCall.ReturnCancel;
                                }
                            }
                            else if (autString.Contains("infProt"))
                            {
                                var retReception = HelperXml.GetRetReceptionPattern(autString);
                                // Wrapping needs both integrateProc and a non-blank stored send
                                // document. The proc is keyed by the processor's DocumentKey.
                                xmlList.Add(integrateProc && !string.IsNullOrWhiteSpace(protocoloRecebimento) ? HelperXml.CreateProc(protocoloRecebimento, retReception, _processor.DocumentKey, _processor.TorrelioJob) : retReception);
                            }
                            else if (autString.Contains("</cStat>"))
                            {
                                // Any other response with a cStat becomes a send message carrying
                                // its cStat and xMotivo. int.Parse throws when cStat is missing or
                                // not numeric.
                                var xmlDocument = XDocument.Parse(autString.RemoveNamespaceFromXml());
                                var cStat = int.Parse((xmlDocument.FindElement("cStat")).ValueOrDefault());
                                var xMotivo = (xmlDocument.FindElement("xMotivo")).ValueOrDefault();
                                xmlList.Add(HelperXml.GetSendXmlERP(documentkey, cStat, xMotivo, eDocumentType, eEnvironment, GetTpEmis(documentkey)));
                            }

                            if (((TORRELIOEletronicJobVO)_processor.TorrelioJob).Integration is DefaultIntegrationVO)
                            {
                                // This check applies to DefaultIntegrationVO integrations. If
                                // CheckDefaultIntegrationFields rejects the current
                                // erpIntegrationType, all entries built so far are discarded and
                                // callWS is set, so this case returns no payload and no fallback.
                                if (!ERPManager.CheckDefaultIntegrationFields(erpIntegrationType, (DefaultIntegrationVO)((TORRELIOEletronicJobVO)_processor.TorrelioJob).Integration))
                                {
                                    callWS = true;
                                    xmlList.Clear();
                                }
                            }
                        }
                    }
                    else if (_processor.TorrelioJob is TorrelioCteJobVO)
                    {
                        // The CTe consult mirrors the NFe one with four differences. There is no
                        // proc wrapping. A cancellation is recognised by infCanc instead of cStat
                        // 101 or 151. There is no default-integration check. Only
                        // SEFAZConsultException is caught, so other exceptions leave the method.
                        string autString = string.Empty;
                        if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                        {
                            if (!string.IsNullOrEmpty(_processor.DocSearchProtocol))
                            {
                                autString = WSCTeManager.GetAutXmlFromDocSearch(_processor, false, false, true);
                                if (string.IsNullOrEmpty(autString))
                                {
                                    _waitingForDocSearch = true;
                                    if (waitingCount < 4)
                                        callWS = true;
                                }
                                else
                                    _waitingForDocSearch = false;
                            }
                            else
                            {
                                WSCTeManager.CreateRequestToDocSearch(_processor);
                                _waitingForDocSearch = true;
                                callWS = true;
                            }
                        }
                        else
                        {
                            try
                            {
                                autString = WSCTeManager.GetAutXml(documentkey, this, cteConnectionVO, false, false);
                            }
                            catch (SEFAZConsultException error)
                            {
                                _log.DebugFormat("Ocorreu um erro ao consultar a SEFAZ. MENSAGEM: {0}", error.Message);
                            }
                        }

                        if (!string.IsNullOrEmpty(autString))
                        {
                            if (autString.Contains("<cStat>000</cStat>"))
                            {
                                _log.Debug("Webservice indisponível");
                                _log.Debug("Gerando processo de integração de Erro não catalogado");
                                xmlList.Add(HelperXml.GetSendXmlERP(documentkey, 999, eDocumentType, eEnvironment, _processor.LogDocID, GetTpEmis(documentkey), "000000000000000"));
                                callWS = true;
                            }
                            else if (autString.Contains("infCanc"))
                            {
                                xmlList.Add(HelperXml.GetRetCancPatternCTe(autString, eCancelCode));
                                erpIntegrationType = ERPCall.ReturnCancel;
                            }
                            else if (autString.Contains("infProt"))
                            {
                                xmlList.Add(HelperXml.GetRetReceptionPatternCTe(autString));
                            }
                            else if (autString.Contains("</cStat>"))
                            {
                                var xmlDocument = XDocument.Parse(autString.RemoveNamespaceFromXml());
                                var cStat = int.Parse((xmlDocument.FindElement("cStat")).ValueOrDefault());
                                var xMotivo = (xmlDocument.FindElement("xMotivo")).ValueOrDefault();
                                xmlList.Add(HelperXml.GetSendXmlERP(documentkey, cStat, xMotivo, eDocumentType, eEnvironment, GetTpEmis(documentkey)));
                            }
                        }
                    }
                    else if (_processor.TorrelioJob is TorrelioMDFeJobVO)
                    {
                        // MDFe consults can wrap results with the stored MDFeSend document. cStat
                        // 101 or 151 keeps procEventoMDFe elements holding tpEvento 110111, and
                        // cStat 132 keeps those holding 110112 or 310112. Both read infEvento
                        // under retEventoMDFe and set ReturnEvent. Unlike NFe, there is no
                        // cancel-message conversion and no default-integration check.
                        protocoloRecebimento = integrateProc ? _processor.ProcessService.GetProcess(_processor.DocumentKey, ProcessorEnum.MDFeSend)?.Document : string.Empty;
                        string autString = string.Empty;
                        if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                        {
                            if (!string.IsNullOrEmpty(_processor.DocSearchProtocol))
                            {
                                autString = WSMDFeManager.GetAutXmlFromDocSearch(_processor, false, false, true);
                                if (string.IsNullOrEmpty(autString))
                                {
                                    _waitingForDocSearch = true;
                                    if (waitingCount < 4)
                                        callWS = true;
                                }
                                else
                                    _waitingForDocSearch = false;
                            }
                            else
                            {
                                WSMDFeManager.CreateRequestToDocSearch(_processor);
                                _waitingForDocSearch = true;
                                callWS = true;
                            }
                        }
                        else
                        {
                            try
                            {
                                autString = WSMDFeManager.GetAutXml(documentkey, this, mdfeConnectionVO, false, false);
                            }
                            catch (SEFAZConsultException error)
                            {
                                _log.DebugFormat("Ocorreu um erro ao consultar a SEFAZ. MENSAGEM: {0}", error.Message);
                            }
                        }

                        if (!string.IsNullOrEmpty(autString))
                        {
                            if (autString.Contains("<cStat>000</cStat>"))
                            {
                                _log.Debug("Webservice indisponível");
                                _log.Debug("Gerando processo de integração de Erro não catalogado");
                                var Err = HelperXml.GetSendXmlERP(documentkey, 999, eDocumentType, eEnvironment, _processor.LogDocID, GetTpEmis(documentkey), "000000000000000");
                                // Unlike the NFe and CTe branches, the 999 message here is wrapped
                                // when integrateProc is set and a stored send document exists.
                                xmlList.Add(integrateProc && !string.IsNullOrWhiteSpace(protocoloRecebimento) ? HelperXml.CreateProc(protocoloRecebimento, Err, documentkey, _processor.TorrelioJob) : Err);
                                callWS = true;
                            }
                            else if (autString.Contains("<cStat>101</cStat>") || autString.Contains("<cStat>151</cStat>"))
                            {
                                var xmlDocument = XDocument.Parse(autString.RemoveNamespaceFromXml());
                                foreach (XElement autXmlElement in xmlDocument.FindElements("procEventoMDFe"))
                                {
                                    if (autXmlElement.ToString().Contains("<tpEvento>110111</tpEvento>"))
                                    {
                                        var infEvent = autXmlElement.FindChild("retEventoMDFe").FindChild("infEvento");
                                        xmlList.Add(integrateProcEvt ? autXmlElement.ToString() : infEvent.ToString());
                                        erpIntegrationType = ERPCall.ReturnEvent;
                                    }
                                }
                            }
                            else if (autString.Contains("<cStat>132</cStat>"))
                            {
                                var xmlDocument = XDocument.Parse(autString.RemoveNamespaceFromXml());
                                foreach (XElement autXmlElement in xmlDocument.FindElements("procEventoMDFe"))
                                {
                                    if (autXmlElement.ToString().Contains("<tpEvento>110112</tpEvento>") || autXmlElement.ToString().Contains("<tpEvento>310112</tpEvento>"))
                                    {
                                        var infEvent = autXmlElement.FindChild("retEventoMDFe").FindChild("infEvento");
                                        xmlList.Add(integrateProcEvt ? autXmlElement.ToString() : infEvent.ToString());
                                        erpIntegrationType = ERPCall.ReturnEvent;
                                    }
                                }
                            }
                            else if (autString.Contains("infProt"))
                            {
                                var retReception = HelperXml.GetRetReceptionPatternMDFe(autString);
                                xmlList.Add(integrateProc && !string.IsNullOrWhiteSpace(protocoloRecebimento) ? HelperXml.CreateProc(protocoloRecebimento, retReception, _processor.DocumentKey, _processor.TorrelioJob) : retReception);
                            }
                            else if (autString.Contains("</cStat>"))
                            {
                                var xmlDocument = XDocument.Parse(autString.RemoveNamespaceFromXml());
                                var cStat = int.Parse((xmlDocument.FindElement("cStat")).ValueOrDefault());
                                var xMotivo = (xmlDocument.FindElement("xMotivo")).ValueOrDefault();
                                var sender = HelperXml.GetSendXmlERP(documentkey, cStat, xMotivo, eDocumentType, eEnvironment, GetTpEmis(documentkey));
                                xmlList.Add(integrateProc && !string.IsNullOrWhiteSpace(protocoloRecebimento) ? HelperXml.CreateProc(protocoloRecebimento, sender, _processor.DocumentKey, _processor.TorrelioJob) : sender);
                            }
                        }
                    }

                    // The fallback runs when nothing was produced and no branch set callWS.
                    // Examples are an empty autString after a direct consult, a response matching
                    // no pattern, an event response with no matching tpEvento, or an entry job,
                    // which has no consult branch here.
                    if (xmlList.Count == 0 && !callWS)
                    {
                        _log.Debug("Gerando processo de integração de Erro não catalogado");
                        var err = HelperXml.GetSendXmlERP(documentkey, 999, eDocumentType, eEnvironment, _processor.LogDocID, GetTpEmis(documentkey), "000000000000000");
                        xmlList.Add(integrateProc && !string.IsNullOrWhiteSpace(protocoloRecebimento) ? HelperXml.CreateProc(protocoloRecebimento, err, _processor.DocumentKey, _processor.TorrelioJob) : err);
                    }
                    break;
                case ProcessorEnum.IntegrationConsultEvent:
                    // The event consult shares the DocSearch and direct-consult handling of
                    // IntegrationConsult but builds event messages. An empty response gives an
                    // event 999 message at once, and a response without events gives rule 31.
                    // Entry jobs match none of the branches and get no payload.
                    bool callWSEvents = false;
                    if (_processor.TorrelioJob is TorrelioNfeJobVO)
                    {
                        string autString = string.Empty;

                        if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                        {
                            if (!string.IsNullOrEmpty(_processor.DocSearchProtocol))
                            {
                                autString = WSNFeManager.GetAutXmlFromDocSearch(_processor, false, false, true);
                                if (string.IsNullOrEmpty(autString))
                                {
                                    _waitingForDocSearch = true;
                                    if (waitingCount < 4)
                                        callWSEvents = true;
                                }
                                else
                                    _waitingForDocSearch = false;
                            }
                            else
                            {
                                WSNFeManager.CreateRequestToDocSearch(_processor);
                                _waitingForDocSearch = true;
                                callWSEvents = true;
                            }
                        }
                        else
                        {
                            try
                            {
                                autString = WSNFeManager.GetAutXml(documentkey, this, nFeConnectionVO, false, false);
                            }
                            catch (SEFAZConsultException error)
                            {
                                _log.DebugFormat("Ocorreu um erro ao consultar a SEFAZ. MENSAGEM: {0}", error.Message);
                            }
                        }

                        if (!string.IsNullOrEmpty(autString))
                        {
                            if (autString.Contains("<cStat>000</cStat>"))
                            {
                                _log.Debug("Webservice indisponível");
                                _log.Debug("Gerando processo de integração de Erro não catalogado");
                                xmlList.Add(HelperXml.GetSendXmlERP(documentkey, 999, eDocumentType, eEnvironment, _processor.LogDocID, GetTpEmis(documentkey), "000000000000000"));
                                callWSEvents = true;
                            }
                            else
                            {
                                // NFe chooses between proc events and bare ret events by
                                // integrateProc, whereas MDFe below chooses by integrateProcEvt
                                // and CTe always takes ret events. Since the list is empty before
                                // this call, a zero count means the response held no events.
                                xmlList.AddRange(integrateProc ? HelperXml.GetProcEventsFromAutXml(autString) : HelperXml.GetRetEventXmls(autString, true));
                                if (xmlList.Count == 0)
                                {
                                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 31, "Documento sem eventos vinculados", eEnvironment, _processor.eXml, processProcEvt: false, cNPJDestinatario: cnpj));
                                }
                            }
                        }
                        else
                        {
                            // The DocSearch waiting path also leaves autString empty, so a pass
                            // still waiting for DocSearch produces this 999 event message as well.
                            xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 999, "Não houve retorno da SEFAZ", eEnvironment, _processor.eXml, processProcEvt: false, cNPJDestinatario: cnpj));
                        }
                    }
                    else if (_processor.TorrelioJob is TorrelioMDFeJobVO)
                    {
                        string autString = string.Empty;

                        if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                        {
                            if (!string.IsNullOrEmpty(_processor.DocSearchProtocol))
                            {
                                autString = WSMDFeManager.GetAutXmlFromDocSearch(_processor, false, false, true);
                                if (string.IsNullOrEmpty(autString))
                                {
                                    _waitingForDocSearch = true;
                                    if (waitingCount < 4)
                                        callWSEvents = true;
                                }
                                else
                                    _waitingForDocSearch = false;
                            }
                            else
                            {
                                WSMDFeManager.CreateRequestToDocSearch(_processor);
                                _waitingForDocSearch = true;
                                callWSEvents = true;
                            }
                        }
                        else
                        {
                            try
                            {
                                autString = WSMDFeManager.GetAutXml(documentkey, this, mdfeConnectionVO, false, false);
                            }
                            catch (SEFAZConsultException error)
                            {
                                _log.DebugFormat("Ocorreu um erro ao consultar a SEFAZ. MENSAGEM: {0}", error.Message);
                            }
                        }

                        if (!string.IsNullOrEmpty(autString))
                        {
                            if (autString.Contains("<cStat>000</cStat>"))
                            {
                                _log.Debug("Webservice indisponível");
                                _log.Debug("Gerando processo de integração de Erro não catalogado");
                                xmlList.Add(HelperXml.GetSendXmlERP(documentkey, 999, eDocumentType, eEnvironment, _processor.LogDocID, GetTpEmis(documentkey), "000000000000000"));
                                callWSEvents = true;
                            }
                            else
                            {
                                xmlList.AddRange(integrateProcEvt ? HelperXml.GetProcEventsFromAutXml(autString) : HelperXml.GetRetEventXmls(autString, true));
                                if (xmlList.Count == 0)
                                {
                                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 31, "Documento sem eventos vinculados", eEnvironment, _processor.eXml, processProcEvt: false, cNPJDestinatario: cnpj));
                                }
                            }
                        }
                        else
                        {
                            xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 999, "Não houve retorno da SEFAZ", eEnvironment, _processor.eXml, processProcEvt: false, cNPJDestinatario: cnpj));
                        }
                    }
                    else if (_processor.TorrelioJob is TorrelioCteJobVO)
                    {
                        string autString = string.Empty;
                        if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                        {
                            if (!string.IsNullOrEmpty(_processor.DocSearchProtocol))
                            {
                                autString = WSCTeManager.GetAutXmlFromDocSearch(_processor, false, false, true);
                                if (string.IsNullOrEmpty(autString))
                                {
                                    _waitingForDocSearch = true;
                                    if (waitingCount < 4)
                                        callWSEvents = true;
                                }
                                else
                                    _waitingForDocSearch = false;
                            }
                            else
                            {
                                WSCTeManager.CreateRequestToDocSearch(_processor);
                                _waitingForDocSearch = true;
                                callWSEvents = true;
                            }
                        }
                        else
                        {
                            try
                            {
                                autString = WSCTeManager.GetAutXml(documentkey, this, cteConnectionVO, false, false);
                            }
                            catch (SEFAZConsultException error)
                            {
                                _log.DebugFormat("Ocorreu um erro ao consultar a SEFAZ. MENSAGEM: {0}", error.Message);
                            }
                        }

                        if (!string.IsNullOrEmpty(autString))
                        {
                            if (autString.Contains("<cStat>000</cStat>"))
                            {
                                _log.Debug("Webservice indisponível");
                                _log.Debug("Gerando processo de integração de Erro não catalogado");
                                xmlList.Add(HelperXml.GetSendXmlERP(documentkey, 999, eDocumentType, eEnvironment, _processor.LogDocID, GetTpEmis(documentkey), "000000000000000"));
                                callWSEvents = true;
                            }
                            else
                            {
                                xmlList.AddRange(HelperXml.GetRetEventXmls(autString, true));
                                if (xmlList.Count == 0)
                                {
                                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 31, "Documento sem eventos vinculados", eEnvironment, _processor.eXml, processProcEvt: false, cNPJDestinatario: cnpj));
                                }
                            }
                        }
                        else
                        {
                            xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 999, "Não houve retorno da SEFAZ", eEnvironment, _processor.eXml, processProcEvt: false, cNPJDestinatario: cnpj));
                        }
                    }
                    break;
                case ProcessorEnum.IntegrationNullifyRejected:
                    // Nullify rejections read the Rejected rows and, as rejected sends do, take
                    // the catalog and document type from the model digits of the key. The first
                    // row's CStat and its text go into the nullify message, which is built from
                    // eXml with eNullifyCode.
                    var logDataList = _processor.LogDocumentService.FindAllLogDocumentStatusByKind(_processor.LogDocID, LogDocumentStatusEnum.Rejected);

                    if (logDataList.Count > 0)
                    {
                        var msgNullify = MessageFactoryType.NFe;
                        var modelo = documentkey.RemoveDocumentKeyPrefix().Substring(20, 2);
                        switch (modelo)
                        {
                            case "55":
                                msgNullify = MessageFactoryType.NFe;
                                eDocumentType = DocumentType.NFe;
                                break;
                            case "57":
                                msgNullify = MessageFactoryType.CTe;
                                eDocumentType = DocumentType.CTe;
                                break;
                            case "58":
                                msgNullify = MessageFactoryType.MDFe;
                                eDocumentType = DocumentType.MDFe;
                                break;
                        }
                        var msgAut = _processor.LogDocumentService.FindMsgDescriptionByCode(_processor.LogDocID, logDataList[0].CStat, msgNullify);
                        xmlList.Add(HelperXml.GetNullifyXmlERP(_processor.eXml, logDataList[0].CStat, msgAut, eDocumentType, eNullifyCode, eEnvironment));
                    }
                    else
                        _log.DebugFormat("Não será criado processo de integração, pois o documento com LogDocId {0} e Kind {1} não existem na tabela de status.", _processor.LogDocID, (int)LogDocumentStatusEnum.Rejected);
                    break;
                case ProcessorEnum.IntegrationNullifyRule18:
                    // Fixed nullify rules build from eXml rather than from the key, with
                    // eNullifyCode, which is empty for MDFe and entry jobs.
                    xmlList.Add(HelperXml.GetNullifyXmlERP(_processor.eXml, 18, "Documento em processamento", eDocumentType, eNullifyCode, eEnvironment));
                    break;
                case ProcessorEnum.IntegrationNullifyRule19:
                    xmlList.Add(HelperXml.GetNullifyXmlERP(_processor.eXml, 19, "Documento reenviado pelo ERP", eDocumentType, eNullifyCode, eEnvironment));
                    break;
                case ProcessorEnum.IntegrationNullifyRule27:
                    xmlList.Add(HelperXml.GetNullifyXmlERP(_processor.eXml, 27, "Documento bloqueado por expiração de certificado", eDocumentType, eNullifyCode, eEnvironment));
                    break;
                case ProcessorEnum.IntegrationEPECRejected:
                    var logDataEPECList = _processor.LogDocumentService.FindAllLogDocumentStatusByKind(_processor.LogDocID, LogDocumentStatusEnum.EPECRejected);
                    var logEPEC = _processor.LogDocumentService.FindLogDocumentById(_processor.LogDocID);
                    // Builds from the first EPECRejected row, the emitter CNPJ of the log document
                    // and a fifteen-zero nProt. The job is cast to TorrelioNfeJobVO, so this case
                    // expects NFe jobs.
                    var xml = HelperXml.GetEPECNFeXmlERP(documentkey, logDataEPECList[0].CStat, logEPEC.CNPJEmit.ToString(), eEnvironment, "000000000000000");
                    // When the job asks for conciliation-pending integration and eAutXml mentions
                    // chNFePend, each chNFePend under infEvento is copied in front of the closing
                    // retEPECErp tag. Example: pending keys K1 and K2 give
                    // <chNFePend>K1</chNFePend><chNFePend>K2</chNFePend></retEPECErp>.
                    if (((TorrelioNfeJobVO)_processor.TorrelioJob).GenerateEPECConciliationPendingIntegration && _processor.eAutXml.IndexOf("chNFePend") > -1)
                    {
                        var xDocument = XDocument.Parse(_processor.eAutXml.RemoveNamespaceFromXml());
                        StringBuilder keys = new StringBuilder();
                        xDocument.FindElement("infEvento").FindChildren("chNFePend").ForEach(x => keys.Append("<chNFePend>" + x.Value + "</chNFePend>"));
                        xml = xml.Replace("</retEPECErp>", keys?.ToString() + "</retEPECErp>");
                    }
                    xmlList.Add(xml);
                    break;
                case ProcessorEnum.IntegrationCheckFileContentErrorModalFormNotCadastred:
                case ProcessorEnum.IntegrationCheckFileContentErrorBadFormXML:
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidNFeKey:
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidCTeKey:
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidProcEmi:
                case ProcessorEnum.IntegrationCheckFileContentErrorFinalTag:
                case ProcessorEnum.IntegrationInvalidNFeNullifyId:
                case ProcessorEnum.IntegrationInvalidCTeNullifyId:
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidTpEmis:
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidMDFeKey:
                    // File-content errors pass the ProcessType itself to the builder, together
                    // with the key and the input file name, and the builder picks the error from
                    // the ProcessType.
                    xmlList.Add(HelperXml.GetConversionErrorIntegrationXml(documentkey, _processor.InputFileName, _processor.ProcessType));
                    break;
                case ProcessorEnum.IntegrationEventRule1:
                    // Fixed event rules pass the rule, its text, eXml, integrateProcEvt and the
                    // key's CNPJ. Rule 24 below also passes tpEmis, and rule 31 always sends
                    // processProcEvt false.
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 1, "Tempo limite para cancelamento esgotado", eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationEventRule3:
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 3, "Cadastro de conexão de saída inexistente", eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationEventRule15:
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 15, "Documento reenviado pelo ERP", eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationEventRule16:
                    // Rule 16 forwards the last ret event stored for this log document instead of
                    // building one. A null result is removed by the final cleanup.
                    string XmlIntegrationEventRule16 = _processor.EventService.GetLastRetEvent(_processor.LogDocID);
                    xmlList.Add(XmlIntegrationEventRule16);
                    break;
                case ProcessorEnum.IntegrationEventRule18:
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 18, "Documento em processamento", eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationEventRule24:
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 24, "Documento não consta na base de processamento", eEnvironment, _processor.eXml, GetTpEmis(documentkey),
                                                                                                                                                            processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationEventRule27:
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 27, "Documento bloqueado por expiração de certificado", eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationEventRule28:
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 28, "Evento não cadastrado", eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationEventRule29:
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 29, "Sequencial do evento não permitido", eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationEventRule30:
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 30, "Evento não permitido", eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationEventRule31:
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 31, "Documento sem eventos vinculados", eEnvironment, _processor.eXml, processProcEvt: false, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationEventRule32:
                    // Rule 32 first checks whether eXml parses as XML. A .txt input whose text
                    // does not parse is run through TXTParser. The first parsed document
                    // containing documentkey replaces _processor.eXml, so the event message and
                    // any later reader of eXml see only that document. With no match, eXml stays
                    // raw.
                    var IsXmlContent = false;
                    if (!string.IsNullOrEmpty(_processor.eXml))
                    {
                        try
                        {
                            XDocument.Parse(_processor.eXml);
                            IsXmlContent = true;
                        }
                        catch
                        {
                        }
                    }
                    //Verifica se essa mensagem é de um TXT
                    if (_processor.InputFileName.ToLower().EndsWith(".txt") && !IsXmlContent)
                    {
                        var parser = new TXTParser();
                        parser.TorrelioJob = _processor.TorrelioJob;
                        parser.Document = _processor.eXml;
                        parser.DocumentPath = _processor.InputFileName.ToLower();
                        parser.ValidateSendDocuments = true;

                        if (!string.IsNullOrEmpty(_processor.TorrelioJob.FileFinalTag))
                            if (parser.Document.TrimEnd().EndsWith(_processor.TorrelioJob.FileFinalTag))
                                parser.Document = parser.Document.Remove(parser.Document.LastIndexOf(_processor.TorrelioJob.FileFinalTag));

                        parser.Parser();

                        foreach (string parsedXml in parser.xmlData)
                        {
                            if (parsedXml.Contains(documentkey))
                            {
                                _processor.eXml = parsedXml;
                                break;
                            }
                        }
                    }
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 32, "ID do evento inválido", eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationEventRule33:
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 33, "Tipo do evento não permitido", eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationEventRule34:
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 34, "Não foi possível assinar o documento", eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationEventSpecificCStat:
                    // Reads rows of either SpecificCStatForIntegration or RejectedEvent for this
                    // log document.
                    var logSpecificItems = _processor.LogDocumentService.FindAllLogDocumentStatusByKind(_processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration, LogDocumentStatusEnum.RejectedEvent);
                    // The event catalog follows the job kind. A kind outside the listed ones falls
                    // back to the DocumentKey prefix and defaults to MDFe.
                    var msgTypeEvent = MessageFactoryType.NFe;
                    switch ((TorrelioJobType)_processor.TorrelioJob.kind)
                    {
                        case TorrelioJobType.NFe:
                        case TorrelioJobType.EntryNFe:
                            msgTypeEvent = MessageFactoryType.NFe;
                            break;
                        case TorrelioJobType.MDFe:
                            msgTypeEvent = MessageFactoryType.MDFe;
                            break;
                        case TorrelioJobType.CTe:
                        case TorrelioJobType.EntryCTe:
                        case TorrelioJobType.EntryCTeOS:
                            msgTypeEvent = MessageFactoryType.CTe;
                            break;
                        default:
                            if (_processor.DocumentKey.StartsWith("NFe"))
                            {
                                msgTypeEvent = MessageFactoryType.NFe;
                            }
                            else if (_processor.DocumentKey.StartsWith("CTe"))
                            {
                                msgTypeEvent = MessageFactoryType.CTe;
                            }
                            else
                            {
                                msgTypeEvent = MessageFactoryType.MDFe;
                            }
                            break;
                    }



                    // A null list or no rows gives an event 999 message. Otherwise the first row's
                    // CStat is used, with catalog text when the catalog has any.
                    if (logSpecificItems is null || !logSpecificItems.Any())
                    {
                        xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 999, eEnvironment, _processor.eXml, integrateProcEvt));
                    }
                    else
                    {
                        var cStat = logSpecificItems.FirstOrDefault().CStat;
                        var msgCancelEvent = _processor.LogDocumentService.FindMsgDescriptionByCode(_processor.LogDocID, cStat, msgTypeEvent);

                        if (string.IsNullOrEmpty(msgCancelEvent))
                            xmlList.Add(HelperXml.GetEventXmlERP(documentkey, cStat, eEnvironment, _processor.eXml, integrateProcEvt));
                        else
                            xmlList.Add(HelperXml.GetEventXmlERP(documentkey, cStat, msgCancelEvent, eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt));
                    }
                    break;
                case ProcessorEnum.IntegrationEventSpecificCStatForCanInu:
                    // The last SpecificCStatForIntegration row supplies the CStat. The catalog
                    // follows job kind, then key prefix, as in the cancel-rejected case.
                    var logSpecificCanInuStatusItems = _processor.LogDocumentService.FindAllLogDocumentStatusByKind(_processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration);
                    var msgTypeCanInu = _processor.TorrelioJob is TorrelioNfeJobVO || _processor.DocumentKey.StartsWith("NFe") ? MessageFactoryType.NFe
                                                                       : _processor.TorrelioJob is TorrelioCteJobVO || _processor.DocumentKey.StartsWith("CTe") ? MessageFactoryType.CTe : MessageFactoryType.MDFe;
                    var cStatCanInu = logSpecificCanInuStatusItems.LastOrDefault().CStat;
                    var msgCanInu = _processor.LogDocumentService.FindMsgDescriptionByCode(_processor.LogDocID, cStatCanInu, msgTypeCanInu);
                    // Instead of eXml, the event is built over XML that
                    // EventsHelper.ConvertCancToEvt converts from the cancellation. The call uses
                    // the processor's DocumentKey, "0", xMotivoCanc from the _eXml field, the
                    // additional data and the time-limit XML.
                    var canc = EventsHelper.ConvertCancToEvt(_processor.DocumentKey, "0", _eXml.FindElement("xMotivoCanc").ValueOrDefault(), _processor.AddDataXml, _processor.TimeLimitXml, _processor.TorrelioJob);

                    if (string.IsNullOrEmpty(msgCanInu))
                        xmlList.Add(HelperXml.GetEventXmlERP(documentkey, cStatCanInu, eEnvironment, canc, integrateProcEvt));
                    else
                        xmlList.Add(HelperXml.GetEventXmlERP(documentkey, cStatCanInu, msgCanInu, eEnvironment, canc, processProcEvt: integrateProcEvt));
                    break;
                case ProcessorEnum.IntegrationCancelFromRejectEventProcessRetXml:
                    var logData = _processor.LogDocumentService.FindAllLogDocumentStatusByKind(_processor.LogDocID, LogDocumentStatusEnum.SpecificCStatForIntegration);
                    // Builds an event message from the first SpecificCStatForIntegration row, then
                    // parses it again to read cStat, xMotivo, xEvento and dhRegEvento for an
                    // NFe-typed cancel message. xEvento is preferred over xMotivo as the text, and
                    // cStat and dhRegEvento must parse.
                    var eventXml = HelperXml.GetEventXmlERP(documentkey, logData[0].CStat, eEnvironment, _processor.eXml, integrateProcEvt);
                    var XmlDocument = XDocument.Parse(eventXml.RemoveNamespaceFromXml());
                    var cStatRejectEvent = int.Parse((XmlDocument.FindElement("cStat")).ValueOrDefault());
                    var xMotivoRejectEvent = (XmlDocument.FindElement("xMotivo")).ValueOrDefault();
                    var xEventoRejectEvent = (XmlDocument.FindElement("xEvento")).ValueOrDefault();
                    var xEventDateTimeRejectEvent = DateTime.Parse((XmlDocument.FindElement("dhRegEvento")).ValueOrDefault());
                    xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, cStatRejectEvent, DocumentType.NFe, eCancelCode, eEnvironment, xEventDateTimeRejectEvent, string.IsNullOrEmpty(xEventoRejectEvent) ? xMotivoRejectEvent : xEventoRejectEvent));
                    break;
                case ProcessorEnum.IntegrationCancelFromEventProcessRetXml:
                    var cancProtocol = 0L;
                    var xmlCancel = _processor.eAutXml;
                    // Reads the same fields directly from eAutXml. nProt is optional here and
                    // falls back to 0 through ?. and TryParse, while cStat and dhRegEvento must
                    // parse.
                    var XmlDocumentCancel = XDocument.Parse(xmlCancel.RemoveNamespaceFromXml());
                    var cStatEvent = int.Parse((XmlDocumentCancel.FindElement("cStat")).ValueOrDefault());
                    var xMotivoEvent = (XmlDocumentCancel.FindElement("xMotivo")).ValueOrDefault();
                    var xEventoEvent = (XmlDocumentCancel.FindElement("xEvento")).ValueOrDefault();
                    var xEventDateTimeEvent = DateTime.Parse((XmlDocumentCancel.FindElement("dhRegEvento")).ValueOrDefault());

                    long.TryParse(XmlDocumentCancel.FindElement("nProt")?.ValueOrDefault(), out cancProtocol);

                    xmlList.Add(HelperXml.GetCancelXmlERP(documentkey, cStatEvent, DocumentType.NFe, eCancelCode, eEnvironment, xEventDateTimeEvent, string.IsNullOrEmpty(xEventoEvent) ? xMotivoEvent : xEventoEvent, cancProtocol));
                    break;
                case ProcessorEnum.IntegrationProcEventRule35:
                    // Builds a proc event with rule 35 for the NFe connection and an empty last
                    // argument.
                    xmlList.Add(CreateFakeProcEvent(documentkey, nFeConnectionVO, "35", "Não foram encontrados eventos de manifestação do destinatário", ""));
                    break;
                case ProcessorEnum.IntegrationProcEventFromEventProcess:
                    // Joins eXml and eAutXml through the B2B helper using the NFe connection's
                    // CabEvents, so nFeConnectionVO must be set.
                    xmlList.Add(B2BHelper.GetXmlEventB2BNFe(_processor.eXml, _processor.eAutXml, nFeConnectionVO.CabEvents));
                    break;
                case ProcessorEnum.EntryERPIntegrationRejectRule22:
                    xmlList.Add(HelperXml.GetEntryDocumentRejectionXml(_processor.InputFileName, documentkey, 22, "Chave de acesso diverge da chave anterior"));
                    break;
                case ProcessorEnum.EntryERPIntegrationRejectRule24:
                    xmlList.Add(HelperXml.GetEntryDocumentRejectionXml(_processor.InputFileName, documentkey, 24, "Documento não consta na base de processamento"));
                    break;
                case ProcessorEnum.EntryERPIntegrationRejectRule27:
                    xmlList.Add(HelperXml.GetEntryDocumentRejectionXml(_processor.InputFileName, documentkey, 27, "Documento bloqueado por expiração de certificado"));
                    break;
                case ProcessorEnum.EntryERPIntegrationReject:
                    // An eXml that already contains an <erro> element is forwarded as the
                    // rejection; otherwise the rule 27 rejection is built.
                    if (!string.IsNullOrEmpty(_processor.eXml) && _processor.eXml.Contains("<erro>"))
                    {
                        xmlList.Add(_processor.eXml);
                    }
                    else
                    {
                        xmlList.Add(HelperXml.GetEntryDocumentRejectionXml(_processor.InputFileName, documentkey, 27, "Documento bloqueado por expiração de certificado"));
                    }
                    break;
                case ProcessorEnum.EntryERPIntegrationRejectRule37:
                    xmlList.Add(HelperXml.GetEntryDocumentRejectionXml(_processor.InputFileName, documentkey, 37, "Tipo de consulta inválido"));
                    break;
                case ProcessorEnum.EntryERPIntegrationRejectRule38:
                    xmlList.Add(HelperXml.GetEntryDocumentRejectionXml(_processor.InputFileName, documentkey, 38, "Não foram encontrados processos de integração para o documento consultado"));
                    break;
                case ProcessorEnum.EntryERPIntegrationRejectRule39:
                    xmlList.Add(HelperXml.GetEntryDocumentRejectionXml(_processor.InputFileName, documentkey, 39, "Documento com CNPJ não cadastrado"));
                    break;
                case ProcessorEnum.IntegrationEventRule38:
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 38, "Evento de confirmação bloqueado devido documento estar cancelado na Sefaz", eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationEventRule39:
                    xmlList.Add(HelperXml.GetEventXmlERP(documentkey, 39, "CNPJ do evento não cadastrado", eEnvironment, _processor.eXml, processProcEvt: integrateProcEvt, cNPJDestinatario: cnpj));
                    break;
                case ProcessorEnum.IntegrationBol:
                    // Builds GetXmlBol output for the key with the status fixed at
                    // StatusBoleto.Sucesso.
                    xmlList.Add(HelperXml.GetXmlBol(documentkey, StatusBoleto.Sucesso));
                    break;
                case ProcessorEnum.IntegrationRejectUFBeforeSend:
                    // Rule 43 is a send message and follows the usual CreateProc wrapping.
                    string xmlIntegrationRejectUFBeforeSend = HelperXml.GetSendXmlERP(documentkey, 43, "Documento com UF diferente da saída cadastrada no job", eDocumentType, eEnvironment, GetTpEmis(documentkey));
                    xmlList.Add(integrateProc ? HelperXml.CreateProc(_processor.eXml, xmlIntegrationRejectUFBeforeSend, documentkey, _processor.TorrelioJob) : xmlIntegrationRejectUFBeforeSend);
                    break;
            }

            // The tail sees erpIntegrationType after any change by the consult branches. For
            // ReturnSend, ReturnCancel and ReturnEvent, every entry passes through
            // CstatCompability with the job; other return kinds are left as built.
            if (erpIntegrationType.IsEqualsAny(ERPCall.ReturnSend, ERPCall.ReturnCancel, ERPCall.ReturnEvent))
            {
                for (int i = 0; i < xmlList.Count; i++)
                {
                    if (erpIntegrationType == ERPCall.ReturnSend && !integrateProc)
                    {
                        if (!xmlList[i].Contains("<tpEmis>"))
                        {
                            // For ReturnSend without integrateProc, an entry with no tpEmis
                            // element gets one after each closing xMotivo, using the possibly
                            // rewritten documentkey. Example: <xMotivo>X</xMotivo> with tpEmis 1
                            // becomes <xMotivo>X</xMotivo><tpEmis>1</tpEmis>. An entry without
                            // xMotivo is unchanged.
                            xmlList[i] = xmlList[i].Replace("</xMotivo>", "</xMotivo><tpEmis>" + GetTpEmis(documentkey) + "</tpEmis>");
                        }
                    }
                    xmlList[i] = HelperXml.CstatCompability(_processor.TorrelioJob, xmlList[i]);
                }
            }

            //Verifica se integração tem obrigatoriedade de Adicionar Dados em CLI
            if (_processor.TorrelioJob is TorrelioNfeJobVO && ((TorrelioNfeJobVO)_processor.TorrelioJob).AddDadosAdicToIntegrations && !string.IsNullOrWhiteSpace(_processor.AddDataXml))
            {
                // Runs only for NFe jobs with AddDadosAdicToIntegrations set and a non-blank
                // AddDataXml. The as cast gives null for integrations not derived from
                // AbstractIntegrationVO, which skips the merge.
                AbstractIntegrationVO integration = ((TORRELIOEletronicJobVO)_processor.TorrelioJob).Integration as AbstractIntegrationVO;
                if (integration != null)
                {
                    // Any integration other than DefaultIntegrationVO is cast to
                    // DatabaseIntegrationVO to read its file type. That file type must equal
                    // lowercase "xml" exactly.
                    var integrationFileType = integration is DefaultIntegrationVO ? ((DefaultIntegrationVO)integration).FileType : ((DatabaseIntegrationVO)integration).TypeFile;

                    // This list is wider than the one in the compatibility step above: it adds
                    // ReturnInut, ReturnDPEC, ReturnEPEC and ReturnAuditorNFe.
                    if (integrationFileType == "xml" && erpIntegrationType.IsEqualsAny(ERPCall.ReturnSend, ERPCall.ReturnCancel, ERPCall.ReturnEvent, ERPCall.ReturnInut, ERPCall.ReturnDPEC, ERPCall.ReturnEPEC, ERPCall.ReturnAuditorNFe))
                    {
                        var FieldAddData = XElement.Parse(_processor.AddDataXml);

                        for (int i = 0; i < xmlList.Count; i++)
                        {
                            var XmlDocument = XDocument.Parse(xmlList[i]);
                            XmlDocument.Root.Add(FieldAddData);
                            // The whole AddDataXml element is appended to each entry's root, so
                            // every entry must parse as XML. Removing xmlns="" drops the empty
                            // namespace declaration that LINQ to XML writes for a namespace-less
                            // element under a default-namespaced root. Line breaks from the
                            // indented ToString output are also removed.
                            xmlList[i] = XmlDocument.ToString().Replace(" xmlns=\"\"", string.Empty).Replace("\n", "").Replace("\r", "");
                        }
                    }
                }
            }

            // Applies regardless of the job flags. When AddDataXml contains the text
            // CampoAdicional, ComprovanteEntrega is removed from it and the CampoAdicional element
            // is detached. If that element has child elements, it is appended to every entry.
            if (_processor.AddDataXml.IndexOf("CampoAdicional") > -1)
            {
                var xmlAddData = XDocument.Parse(_processor.AddDataXml);
                xmlAddData.FindElement("ComprovanteEntrega")?.Remove();
                var xParent = (xmlAddData.FindElement("CampoAdicional"));
                // Detaching first leaves the element without a parent. LINQ to XML adds a
                // parentless element directly and clones one that already has a parent, so each
                // entry after the first gets its own copy.
                xParent.Remove();
                if (xParent.HasElements)
                {
                    for (int i = 0; i < xmlList.Count; i++)
                    {
                        xmlAddData = XDocument.Parse(xmlList[i]);
                        xmlAddData.Root.Add(xParent);
                        // Applies the same clean-up of empty namespace declarations and line
                        // breaks as the full-block merge.
                        xmlList[i] = xmlAddData.ToString().Replace(" xmlns=\"\"", string.Empty).Replace("\n", "").Replace("\r", "");
                    }
                }
            }
            // Drops null, empty and whitespace entries from any case, so the caller can receive an
            // empty list.
            xmlList.RemoveAll(x => string.IsNullOrWhiteSpace(x));
            return xmlList;
        }
    }
}
