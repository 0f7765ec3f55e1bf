/*
 * Runs CTe-specific filter steps: it rejects documents whose CNPJ and series from the access key
 * are reserved for contingency, and it signs the legacy XML according to the process kind or only
 * checks that the certificate exists. The rejection path writes log document, process, status,
 * message and process-data records, then creates a rejection integration. Signing first adjusts
 * event timestamps, computes the delivery hash, picks an output connection and inserts namespaces.
 * Signing runs last in each branch so that the signature covers all earlier edits. Each step
 * rewrites process.ProcessData.DocumentLegacy in place, so later steps see what earlier ones
 * produced. It also blocks event types that this job does not allow.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Impl.Manager;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Util.Helper;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using static JalvaTec.eForms.New.Core.Util.Extension;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringContext;
using JalvaTec.Security;
using JalvaTec.Validation;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using MissingCertificateException = JalvaTec.eForms.VO.MissingCertificateException;
using UFEnum = JalvaTec.eForms.New.Core.Business.Model.Enum.NFeStatesEnum;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum.LogDocumentMessage;
using System.Runtime.Caching;
using JalvaTec.eForms.New.Core.Business.Model.Logging;
using JalvaTec.eForms.New.Core.Business.Model.VO.Certificate;
using JalvaTec.eForms.New.Core.Business.Util.Exceptions;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.Logging;
using JalvaTec.eForms.Util;
using JalvaTec.eFormsMessages;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public partial class CTeConnectorFilterProcessor : AbstractConnectorFilterProcessor
    {
        /// <summary>
        /// Returns false only when the series is reserved for contingency and the log document has
        /// no related document, after recording the rejection; otherwise returns true.
        /// </summary>
        protected override bool ValidateContingencySerie(ProcessVO process)
        {

            // Only the CNPJ and series parts of the key are used; the series goes through
            // Convert.ToInt16, so a non-numeric or out-of-range series throws before any lookup.
            _xmlHelperCTe.SplitAccessKey(process.LogDocument.DocumentKey, out string _, out string _, out string _,
                out string cnpj, out string _, out string serie, out string _, out string _, out string _);

            var seriesKind = ContingencySeriesTypeEnum.CTe;

            if (_databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.ContingencySeriesService.ExistsContingencySerie(cnpj, Convert.ToInt16(serie), seriesKind, true)))
            {
                // A reserved series still passes when the log document already has a related
                // document; only unrelated documents are blocked.
                if (_databaseAccessFacade.InvokeSingleMethod(() =>
                        !_pool.RelatedDocumentService.HasRelatedDocument(process.LogDocument.Id)))
                {
                    _log.DebugFormat("Documento bloqueado {0} - Série reservada para contingência",
                        process.LogDocument.DocumentKey);

                    // insere a mensagem
                    if (process.LogDocument != null && process.LogDocument.Id < 1)
                    {
                        // The log document is persisted first when it has no id, because the
                        // process, status and message records below refer to it; the returned
                        // instance replaces the one on process.
                        process.LogDocument = _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.LogDocumentService.Create(process.LogDocument));
                    }

                    // If creation did not give a positive id, the process, status and message
                    // records are skipped, but process data and the integration below are still
                    // created.
                    if (process.LogDocument.Id > 0)
                    {
                        // Reassigning process makes the later calls use the persisted instance
                        // returned by Create.
                        process = _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.ProcessService.Create(process));

                        // The saved registry process is also kept in the shared field
                        // _filterProcessorRegistryProcess, not only on this process.
                        _filterProcessorRegistryProcess = SaveRegistryProcess(_filterProcessor);
                        process.RegistryProcess = _filterProcessorRegistryProcess;

                        // Only the DocumentStatus property is passed to UpdateById, so the update
                        // is limited to the Finalized status.
                        process.LogDocument.DocumentStatus = (int) LogDocumentPendingStatusEnum.Finalized;
                        _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.LogDocumentService.UpdateById(process.LogDocument,
                                process.LogDocument.GetPropertyInfo(() => process.LogDocument.DocumentStatus)));

                        // The CONTINGENCY error message and the Rejected status that follows
                        // record why the document stopped here.
                        _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument,
                                MessageKindEnum.Geral, StatusMessages.Erro, (int) Messages.CONTINGENCY, null,
                                MessageType.Geral));

                        _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.LogDocumentStatusService.InsertLogStatus(process, process.LogDocument, null,
                                LogDocumentStatusEnum.Rejected));
                    }

                    //Cria o Registro em PROCESSDATA
                    if (process.ProcessDataId < 1)
                    {
                        // Process data is stored only when it has no id yet, so repeated calls do
                        // not insert it twice.
                        _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.ProcessDataService.Create(process.ProcessData));
                    }

                    //Cria Integração (se houver)
                    _integrationHelper.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process,
                        ProcessorEnum.CTE_INTEGRACAO_REJEICAO_SERIE_CONTINGENCIA, null);

                    // False reports the document as blocked; the rejection integration above
                    // carries the contingency-series processor kind.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false when the certificate lookup finds nothing or a MissingCertificateException
        /// is raised. Kinds that no case lists leave the XML unchanged and return true.
        /// </summary>
        protected override bool SignXMLAndValidateCertificate(ProcessVO process)
        {
            try
            {
                switch (process.Kind)
                {
                    case ProcessorEnum.CTeSend:
                        // Technical manager tags are added before the QR code and the signature,
                        // using the output connection's UF, so the signed XML includes them.
                        process.ProcessData.DocumentLegacy = _technicalManagerHelperCTe.AddTechnicalManagerTags(process.ProcessData.DocumentLegacy, TorrelioJobTypeEnum.CTe, ((CteConnectionVO)_filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection).Uf, _log);

                        // The QR code link is added only when the job configuration sets
                        // AddQRCodeValue; the key is passed with its prefix removed.
                        if (((TorrelioCteJobVO) _filterProcessor.TorrelioJob).JobConfigXmlObject.Fields.AddQRCodeValue)
                            process.ProcessData.DocumentLegacy = _xmlHelperCTe.AddQRCodeLink(process.ProcessData.DocumentLegacy, process.LogDocument.DocumentKey.RemoveDocumentKeyPrefix(), (TorrelioCteJobVO) _filterProcessor.TorrelioJob, _log, _xmlHelperCTe.AddQRCodeLink);

                        // Of all the signing calls, only the send path passes a computed online
                        // flag, taken from the connection status for this certificate name and
                        // output connection id; the other calls pass false.
                        process.ProcessData.DocumentLegacy = _xmlHelperCTe.SignXML(process.ProcessData.DocumentLegacy, ((TorrelioCteJobVO) _filterProcessor.TorrelioJob).CertficateName,
                            SettingsOutputConnectionStatusManager.Instance.IsOnline(((TorrelioCteJobVO) _filterProcessor.TorrelioJob).CertficateName, _filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection.Id), _xmlHelperCTe.SignCTe);

                        break;

                    case ProcessorEnum.CTeCancel:
                        process.ProcessData.DocumentLegacy = _xmlHelperCTe.SignXML(process.ProcessData.DocumentLegacy, ((TorrelioCteJobVO) _filterProcessor.TorrelioJob).CertficateName, false, _xmlHelperCTe.SignXmlCancCTe);
                        break;

                    case ProcessorEnum.CTeNullify:
                        process.ProcessData.DocumentLegacy = _xmlHelperCTe.SignXML(process.ProcessData.DocumentLegacy, ((TorrelioCteJobVO) _filterProcessor.TorrelioJob).CertficateName, false, _xmlHelperCTe.SignXmlNullifyCTe);
                        break;

                    case ProcessorEnum.XML_ASSINATURA_CTE_BLOQUEIO_NAO_EMBARQUE:
                    case ProcessorEnum.XML_ASSINATURA_CTE_DESBLOQUEIO_NAO_EMBARQUE:
                    case ProcessorEnum.XML_ASSINATURA_CTE_PRESTACAO_DESACORDO:
                    case ProcessorEnum.XML_ASSINATURA_CTE_REGISTRO_MULTIMODAL:
                    case ProcessorEnum.Event:
                    case ProcessorEnum.XML_ASSINATURA_CTE_EPEC:
                    case ProcessorEnum.XML_ASSINATURA_CTE_EVENTO_INSUCESSO_ENTREGA:

                        // For this tpEvento, dhEvento is rewritten before the parse below, so
                        // docLegado and the signature both use the adjusted date.
                        if (process.ProcessData.DocumentLegacy.Contains("<tpEvento>110111</tpEvento>"))
                            SetDateWithTimeZone(process);

                        XDocument docLegado = XDocument.Parse(process.ProcessData.DocumentLegacy);
                        // Reads the single character at index 34 of chCTe after prefix removal; a
                        // key shorter than 35 characters makes Substring throw.
                        string nuAccessKey = docLegado.FindElement("chCTe").ValueOrDefault().RemoveDocumentKeyPrefix().Substring(34, 1);

                        // For this tpEvento, DocumentLegacy may be replaced with hashed content
                        // before namespaces are inserted and the XML is signed.
                        if (process.ProcessData.DocumentLegacy.Contains("<tpEvento>110180</tpEvento>"))
                            CalculateHashEntrega(process);

                        CteConnectionVO outputConnection;

                        // For '7' or '8' the SVC connection for that digit is looked up from the
                        // job's SVCConnection, e.g. '7' gives GetCTeSVCConnection(7, ...); a null
                        // result falls back to the job's output connection.
                        if (nuAccessKey.IsEqualsAny("7", "8"))
                        {
                            outputConnection =
                                _outputConnectionHelper.GetCTeSVCConnection(Convert.ToInt32(nuAccessKey),
                                    ((TorrelioCteJobVO) _filterProcessor.TorrelioJob).SVCConnection) ?? (CteConnectionVO) _filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection;
                        }
                        else
                        {
                            outputConnection = (CteConnectionVO) _filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection;
                        }

                        // The chosen connection's RemoveEventNamespaces setting controls how
                        // namespaces are inserted, which must happen before signing.
                        process.ProcessData.DocumentLegacy = _xmlHelperCTe.InsertXmlnsCTeTags(process.ProcessData.DocumentLegacy ,outputConnection.ConfigXmlObject.Fields.RemoveEventNamespaces);

                        process.ProcessData.DocumentLegacy =
                            _xmlHelperCTe.SignXML(process.ProcessData.DocumentLegacy,((TorrelioCteJobVO) _filterProcessor.TorrelioJob).CertficateName, false, _xmlHelperCTe.SignXmlEventCTe);
                        break;

                    //Verifica certificado digital
                    case ProcessorEnum.CTE_VERIFICACAO_CERTIFICADO:
                    case ProcessorEnum.CTE_VERIFICAR_CERTIFICADO:
                    case ProcessorEnum.XML_VERIFICAR_VALIDADE_CERTIFICADO:
                    case ProcessorEnum.CTE_VERIFICAR_CERTIFICADO_MOCKLESS:
                    case ProcessorEnum.CTE_VERIFICAR_VALIDADE_CERTIFICADO:
                        // These kinds return the lookup result directly, true only when a
                        // certificate is found by name, and leave the XML untouched.
                        return CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(((TorrelioCteJobVO) _filterProcessor.TorrelioJob).CertficateName, false) != null;

                }
            }
            catch (OperationCanceledException ocex)
            {
                // Cancellation is rethrown so that it propagates instead of becoming a false
                // result.
                throw ocex;
            }
            catch (MissingCertificateException mice)
            {
                // A missing certificate turns into a false result; exceptions of any other type
                // propagate to the caller.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces DocumentLegacy with CalcImgHash output only when ExtraDoc has a non-empty
        /// ComprovanteEntrega under dadosAdic; otherwise the XML is left as is.
        /// </summary>
        private void CalculateHashEntrega(ProcessVO process)
        {
            var contentDeliveryReceipt = string.Empty;
            // The legacy XML is parsed before checking for a receipt, so null or malformed
            // DocumentLegacy throws even when there is no ExtraDoc.
            var xDoc = XDocument.Parse(process.ProcessData?.DocumentLegacy);
            
            if (process.ProcessData?.ExtraDoc != null)
            {
                var xDocExtraDoc = XDocument.Parse(process.ProcessData?.ExtraDoc);
                contentDeliveryReceipt = xDocExtraDoc.FindElement("dadosAdic").FindChild("ComprovanteEntrega")?.ValueOrDefault();
            }
            if (!string.IsNullOrEmpty(contentDeliveryReceipt))
            {
                process.ProcessData.DocumentLegacy = _xmlHelperCTe.CalcImgHash(xDoc, contentDeliveryReceipt);
            }
        }

        /// <summary>
        /// Returns true when the legacy XML has both hashEntrega and dhHashEntrega with a non-empty
        /// hashEntrega under evCECTe, or when ExtraDoc has a non-empty ComprovanteEntrega; either
        /// one suffices.
        /// </summary>
        private bool ValidateContentDeliveryReceiptEvent(ProcessVO process)
        {
            _log.DebugFormat("Validando evento comprovante de entrega Documento {0}", process.LogDocument.DocumentKey);
            bool hasHashEntrega = false;
            bool hasComprovanteEntrega = false;
            string contentImageDeliveryReceipt = string.Empty;
            string contentXmlDeliveryReceipt = string.Empty;

            XDocument xDocLegado = XDocument.Parse(process.ProcessData.DocumentLegacy);

            if (!string.IsNullOrWhiteSpace(process.ProcessData?.ExtraDoc))
            {
                XDocument xDocExtraDoc = XDocument.Parse(process.ProcessData?.ExtraDoc);

                // Presence is checked anywhere in the document, but the value is then read from
                // under dadosAdic, so an element elsewhere yields an empty content.
                hasComprovanteEntrega = xDocExtraDoc.ElementExists("ComprovanteEntrega");

                if (hasComprovanteEntrega)
                {
                    contentImageDeliveryReceipt = xDocExtraDoc.FindElement("dadosAdic").FindChild("ComprovanteEntrega")?.ValueOrDefault();
                }
            }

            // Both hash elements must exist; hashEntrega alone does not count.
            hasHashEntrega = xDocLegado.ElementExists("hashEntrega") && xDocLegado.ElementExists("dhHashEntrega");

            if (hasHashEntrega)
            {
                contentXmlDeliveryReceipt = xDocLegado.FindElement("evCECTe").FindChild("hashEntrega")?.ValueOrDefault();
            }

            if ((hasHashEntrega && !string.IsNullOrEmpty(contentXmlDeliveryReceipt)) ||
                (hasComprovanteEntrega && !string.IsNullOrEmpty(contentImageDeliveryReceipt)))
            {
                _log.DebugFormat("Evento válido Documento {0}", process.LogDocument.DocumentKey);
                return true;
            }

            _log.DebugFormat("Evento sem hash da entrega e sem imagem {0}", process.LogDocument.DocumentKey);
            return false;
        }

        /// <summary>
        /// Shifts dhEvento by a minute offset and, for MT or PA during daylight saving time, adds a
        /// fixed -03:00 offset. The edits are plain string replacements on DocumentLegacy, not
        /// changes to the parsed doc.
        /// </summary>
        private void SetDateWithTimeZone(ProcessVO _process)
        {
            XDocument doc = XDocument.Parse(_process.ProcessData.DocumentLegacy);

            CteConnectionVO connection = (CteConnectionVO) _filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection;

            var dhEventoEmissao = String.Empty;
            // 999 lies outside the ±120 range, so a missing or non-numeric tempoLimite falls back
            // to connection.TimeZone.
            Int32 tempominutos = 999;

            string formatoData = "yyyy-MM-ddTHH:mm:ss";

            var versao = XDocument.Parse(_process.ProcessData.DocumentLegacy).FindElement("eventoCTe").Attribute("versao").ValueOrDefault();

            // Only version 3.00 writes an offset (zzz) into the rewritten date.
            if (versao == "3.00")
                formatoData = "yyyy-MM-ddTHH:mm:sszzz";

            var tempolimite = doc.FindElement("extradoc");

            if (tempolimite != null)
            {
                dhEventoEmissao = tempolimite.FindChild("tempoLimite").ValueOrDefault();
            }

            // A tempoLimite of "n" in any case skips every adjustment; a missing extradoc leaves
            // the string empty, which is not "n", so the connection TimeZone applies.
            if (dhEventoEmissao.ToLower() != "n")
            {
                try
                {
                    tempominutos = Int32.Parse(dhEventoEmissao);
                }
                catch (Exception)
                {
                }

                // Example: tempoLimite "-60" turns dhEvento 10:00:00 into 09:00:00; "300" is out
                // of range and the connection's TimeZone is used instead.
                if (tempominutos < -120 || tempominutos > 120)
                {
                    tempominutos = connection.TimeZone;
                }

                var inf = doc.FindElement("infEvento");

                if (inf != null)
                {
                    var valueDate = inf.FindChild("dhEvento").ValueOrDefault();

                    //UF PARA ALTERAR O HORÁRIO DE ACORDO COM TIMEZONE CONFIGURADO
                    if (tempominutos != 0)
                    {
                        var dateTimeParse = Convert.ToDateTime(valueDate);

                        dateTimeParse = dateTimeParse.AddMinutes(tempominutos);


                        var tempoValido = dateTimeParse.ToString(formatoData);


                        _process.ProcessData.DocumentLegacy = _process.ProcessData.DocumentLegacy.Replace(
                            "<dhEvento>" + valueDate + "</dhEvento", "<dhEvento>" + tempoValido + "</dhEvento");
                        // valueDate takes the rewritten text so the daylight saving replacement
                        // below matches the current content.
                        valueDate = tempoValido;
                    }

                    // Length under 20 means the value has no offset, since yyyy-MM-ddTHH:mm:ss is
                    // 19 characters; the daylight saving test uses the server clock, not the event
                    // date.
                    if ((connection.Uf.Equals((short?) UFEnum.MT) || connection.Uf.Equals((short?) UFEnum.PA)) && DateTime.Now.IsDaylightSavingTime() && valueDate.Length < 20)
                    {
                        var dateTimeParse  = Convert.ToDateTime(valueDate);
                        
                        // Keeps the same clock time and attaches -3 hours; with version 3.00,
                        // 10:00:00 becomes 10:00:00-03:00.
                        DateTimeOffset dtOffset = new DateTimeOffset(dateTimeParse.Ticks, TimeSpan.FromHours(-3));


                        var tempoValido = dtOffset.ToString(formatoData);


                        _process.ProcessData.DocumentLegacy = _process.ProcessData.DocumentLegacy.Replace(
                            "<dhEvento>" + valueDate + "</dhEvento", "<dhEvento>" + tempoValido + "</dhEvento");
                    }
                }
            }

        }

        /// <summary>
        /// Blocks event types that _eventsHelperCTe does not accept for CTe: it stores process data
        /// if needed, creates a general diversion integration, logs TIPO_EVENTO_NAO_PERMITIDO and
        /// returns false.
        /// </summary>
        protected override bool ValidateEventAllowed(ProcessVO process, ProcessorEnum eventProcessType)
        {
            if (!_eventsHelperCTe.IsEventProcessTypeCTe(eventProcessType))
            {
                _log.DebugFormat(
                    "Evento de {0} do arquivo {1} será bloqueado por tipo de evento não permitido neste tipo de job. Job: {2}",
                    eventProcessType, _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.JobName);

                VerifyEventProcessLogDocIdAndStatus(process, true);

                // Process data is created only when it exists and has no id, and the stored
                // instance replaces the one on process.
                if (process.ProcessData != null && process.ProcessData.Id < 1)
                    process.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.ProcessDataService.Create(process.ProcessData));

                _integrationHelper.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process,
                    ProcessorEnum.METODOS_DESVIO_GERAL, null);
                // The message is logged against the shared _filterProcessorProcess together with
                // this process's log document.
                _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.LogDocumentMessageService.InsertLogMessage(_filterProcessorProcess, process.LogDocument,
                        MessageKindEnum.Geral, StatusMessages.Erro, (int) Messages.TIPO_EVENTO_NAO_PERMITIDO, null,
                        MessageType.Geral));
                return false;
            }

            return true;
        }
    }
}
