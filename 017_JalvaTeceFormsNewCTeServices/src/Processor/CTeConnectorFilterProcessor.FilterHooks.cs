using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Linq;
using log4net;
using JalvaTec.DocSearch;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Core.Exceptions;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.CteService.Event;
using JalvaTec.eForms.New.Core.Business.DTO.CTITransfDocumentType;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.DocumentExceptions;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter;
using JalvaTec.eForms.New.CTeServices.Interfaces.Process;
using JalvaTec.eForms.New.CTeServices.Processor.Utility;
using JalvaTec.eForms.New.CTeServices;
using JalvaTec.eForms.New.CTeServices.Processor.Utility.Event;
using JalvaTec.eForms.New.CTeServices.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Processor;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.SEFAZ.WebReferences.Enum;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.License;
using JalvaTec.Validation;
using JalvaTec.eForms.Security;
using Compression = JalvaTec.eForms.New.Core.Util.CompressionHelper;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.New.Util.Cache;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
	/// <summary>
	/// Classe de implementaçãoo de processamento de filtro para o modulo CTe.
	/// </summary>
	public partial class CTeConnectorFilterProcessor : AbstractConnectorFilterProcessor
	{
        #region Overrides
        /// <summary>
        /// Valida se o sequencial do evento é válido, quando o sequencial for inválido o evento processado não será integrado
        /// e o log e exceção serão registrados.
        /// </summary>
        /// <param name="process">Processamento de evento</param>
        /// <param name="eventProcessType">Tipo do evento identificado pelo processador.</param>
        /// <returns>Retorna true quando o sequencial é válido e false quando é inválido.</returns>
        protected override bool ValidateEventSequentialNumber(ProcessVO process, ProcessorEnum eventProcessType)
        {
            bool isInvalidEventSequentialNumber = false;

            //Valida sequencial conforme tipo de evento.
            switch (eventProcessType)
            {
                case ProcessorEnum.EventCanc:
                case ProcessorEnum.EventMultimodalCanc:

                    // Cancellation events (regular and multimodal) accept sequence numbers 1 to 20
                    // inclusive, so 0 and 21 are both blocked.
                    if (process.Event.NSeq < 1 || process.Event.NSeq > 20)
                        isInvalidEventSequentialNumber = true;
                    break;

                case ProcessorEnum.EventCancComplete:
                    // The complementary cancellation event accepts a wider range, 1 to 99
                    // inclusive.
                    if (process.Event.NSeq < 1 || process.Event.NSeq > 99)
                        isInvalidEventSequentialNumber = true;
                    break;

                case ProcessorEnum.EventGoodsDispostitionWithoutRoute:
                case ProcessorEnum.EventGoodsDispostitionWithRoute:

                    // Goods disposition events, with or without route, accept only sequence 1. Any
                    // other event type falls through the switch and is always accepted.
                    if (process.Event.NSeq != 1)
                        isInvalidEventSequentialNumber = true;
                    break;

            }

            //Bloqueio do evento por sequencial preenchido incorretamente.
            if (isInvalidEventSequentialNumber)
            {
                // The detected event type is written to the process before it is persisted, so the
                // stored process and the blocking message carry the specific event kind rather
                // than the generic one.
                process.Kind = eventProcessType;
                _log.DebugFormat("Evento de {0} do arquivo {1} será bloqueado por Sequencial do evento não permitido. Sequencial informado: {2}", eventProcessType, _filterProcessor.InputFileName, process.Event.NSeq);

                // Each record is created only when its Id is below 1, which means it was never
                // saved. This lets a process that was already persisted be blocked without being
                // inserted twice. ProcessData is created first and the process last, because the
                // process refers to both.
                if (process.ProcessData != null && process.ProcessData.Id < 1)
                    process.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() =>_pool.ProcessDataService.Create(process.ProcessData));

                if (process.LogDocument.Id < 1)
                    process.LogDocument = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.Create(process.LogDocument));

                // The process is replaced by the returned instance so that the later status update
                // and the integration process use the Id produced by the service.
                if (process.Id < 1)
                    process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(process));

                // This runs only after the three creates, so it sees saved Ids.
                VerifyEventProcessLogDocIdAndStatus(process, true);

                //Alteração do processo de integração do evento de acordo com a configuração de integração de cancelamento por eventos como cancelamento.
                ProcessorEnum integrationProcessType = ProcessorEnum.Integration;
                // The check is type-guarded, so jobs that are not CTe jobs keep the plain
                // Integration type. Only EventCanc is redirected; multimodal and complementary
                // cancellations are not.
                if (_filterProcessor.TorrelioJob is TorrelioCteJobVO && eventProcessType == ProcessorEnum.EventCanc && ((_filterProcessor.TorrelioJob as TorrelioCteJobVO).JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc))
                    integrationProcessType = ProcessorEnum.IntegrationCancToEventComplete;

                // The integration process is created Inactive so the blocked event is recorded but
                // never integrated.
                _integrationHelper.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, integrationProcessType, null, ProcessStatusEnum.Waiting);

                //Bloqueio do evento
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.SetProcessStatus(process.Id, ProcessStatusEnum.Deferred));

                // The message id is the hash code of the message enum value and is stored as an
                // int.
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, JalvaTec.eFormsMessages.Messages.InvalidEventSequentialNumber.GetHashCode(), null, MessageType.Geral));

                // Returning false tells the caller not to continue integrating this event.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Obtem o adaptador conforme o tipo do documento que será adaptado.
        /// </summary>
        /// <param name="fileExt">Tipo do documento.</param>
        /// <returns>Instancia do adaptador.</returns>
        protected override IAdapter GetAdapter(string fileExt)
        {
            IAdapter adapter = null;

            // Matching ignores case and any dots, so ".XML", "xml" and "Txt" all resolve. Any
            // other extension leaves the adapter null, and the caller receives null.
            switch (fileExt.ToLower().Replace(".", string.Empty))
            {
                case "txt":
                    // The adapter is resolved from the Spring context on every call, so the object
                    // definition name decides the instance.
                    adapter = (IConvertTXTAdapter)SpringFactory.SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetAdapterNameByType(AdapterTypeEnum.CTeConvertTXTAdapter));
                    break;
                case "xml":
                    adapter = (IConvertXMLAdapter)SpringFactory.SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetAdapterNameByType(AdapterTypeEnum.CTeXMLAdapter));
                    break;
            }

            return adapter;
        }

        /// <summary>
        /// Preenche classes do processamento específicas do CTe
        /// </summary>
        /// <param name="eventProcessType">Tipo do evento identificado.</param>
        /// <param name="process">Processamento atual.</param>
        /// <returns>O próprio processamento com as informações preenchidas.</returns>
        protected override ProcessVO FillSpecificProcessDetails(ref ProcessorEnum eventProcessType, ProcessVO process)
        {
            #region Eventos

            // Only generic events are refined here. For other kinds the process is returned as is,
            // and the ref parameter keeps the caller's value.
            if (process.Kind == ProcessorEnum.Event)
            {
                process.Event = new EventVO();

                // The specific type must be known before the event type code is looked up, because
                // that lookup is keyed by the specific type.
                eventProcessType = _eventsHelperCTe.GetSpecificEventProcessType(process.ProcessData.DocumentLegacy);
                process.Event.TpEvento = _eventsHelperCTe.GetEventTypeByProcessType(eventProcessType);
                process.Event.NSeq = _eventsHelperCTe.GetEventSequentialNumber(process.ProcessData.DocumentLegacy);
            }

            #endregion

            return process;
        }

        /// <summary>
        /// Gera a chave do documento a partir do documento original.
        /// </summary>
        /// <param name="documentKey">Chave atual do documento obtida a partir do documento original.</param>
        /// <param name="xdoc">documento convertido.</param>
        /// <returns>Chave do documento formatada.</returns>
        protected override string CreateDocumentKey(string documentKey, XDocument xdoc)
        {
            // The key is rebuilt as cUF, year, a fixed "01", then slices of the incoming key, a
            // fixed "1" and one more slice. The incoming key must be at least 32 characters long,
            // otherwise Substring throws.
            documentKey = xdoc.FindElement("cUF").ValueOrDefault() +
                            xdoc.FindElement("ano").ValueOrDefault() +
                            "01" +
                            documentKey.Substring(4, 14) +
                            documentKey.Substring(18, 2) +
                            documentKey.Substring(20, 3) +
                            documentKey.Substring(23, 9) +
                            "1" +
                            documentKey.Substring(24, 8);

            // The verifier digit is computed over the rebuilt key, without the "CTe" prefix, and
            // then appended after it.
            return "CTe" + documentKey + JalvaTec.eForms.DataServices.Extensions.Helper.DataServiceHelper.CheckVerifierDigit(documentKey);
        }

        /// <summary>
        /// Preenche o tipo do processo de integração quando for necessário.
        /// </summary>
        /// <param name="integrationProcessType">Tipo do processo de integração.</param>
        /// <param name="process">Processamento atual.</param>
        /// <param name="eventProcessType">Tipo do evento identificado pelo processador.</param>
        protected override void FillIntegrationProcessType(ref ProcessorEnum integrationProcessType, ProcessVO process, ProcessorEnum eventProcessType)
        {
            //Para cancelamentos, ou para eventos de cancelamento quando configurada a integração de cancelamento por eventos como cancelamento.
            if (process.Kind == ProcessorEnum.Canc || process.Kind == ProcessorEnum.CancConverted
                || (eventProcessType == ProcessorEnum.EventCanc
                && (_filterProcessor.TorrelioJob as TorrelioCteJobVO).JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc))
                integrationProcessType = ProcessorEnum.CancEvent;
        }

        /// <summary>
        /// Altera dados do processo de acordo com o documento anterior (em caso de Inutilizações).
        /// </summary>
        /// <param name="process">Processo que será processado.</param>
        /// <param name="previousLogDocument">Documento que será alterado.</param>
        protected override void ChangeProcessByPreviousDocument(ProcessVO process, LogDocumentVO previousLogDocument)
        {
            var originalDocumentTxt = string.Empty;

            // Only CTe processes get their XML and TXT content realigned. Every kind still gets
            // the key comparison and the log document swap below.
            if (process.Kind == ProcessorEnum.CTeSend)
            {
                var xdoc = new XmlDocument();
                // Loading the XML and writing OuterXml back normalizes the string, which drops a
                // leading BOM, before any of the text Replace calls that follow.
                xdoc.LoadXml(process.ProcessData.DocumentLegacy);

                //Com intuito de retirar os caracteres BOM da string.
                process.ProcessData.DocumentLegacy = xdoc.OuterXml;

                if (_processorDTO.InputFileName.ToLower().EndsWith(".xml"))
                {
                    xdoc.LoadXml(((FilterProcessorDTO)_processorDTO).OriginalDocument);
                    ((FilterProcessorDTO)_processorDTO).OriginalDocument = xdoc.OuterXml;
                }

                //Variaveis da chave do documento atual.
                string currentCUF = string.Empty, currentYear = string.Empty, currentMonth = string.Empty, currentCnpj = string.Empty,
                        currentModel = string.Empty, currentSerie = string.Empty, currentNumber = string.Empty, currentEmissionType = string.Empty,
                        currentCCT = string.Empty, currentDV = string.Empty;

                //Varíaveis da chave do documento anterior.
                string previousCUF = string.Empty, previousYear = string.Empty, previousMonth = string.Empty, previousCnpj = string.Empty,
                        previousModel = string.Empty, previousSerie = string.Empty, previousNumber = string.Empty, previousEmissionType = string.Empty,
                        previousCCT = string.Empty, previousDV = string.Empty;

                //Extrai informações da chave de acesso.
                this._xmlHelperCTe.SplitAccessKey(process.LogDocument.DocumentKey, out currentCUF, out currentYear, out currentMonth, out currentCnpj, out currentModel, out currentSerie, out currentNumber, out currentEmissionType, out currentCCT, out currentDV);
                this._xmlHelperCTe.SplitAccessKey(previousLogDocument.DocumentKey, out previousCUF, out previousYear, out previousMonth, out previousCnpj, out previousModel, out previousSerie, out previousNumber, out previousEmissionType, out previousCCT, out previousDV);

                AbstractTransformToXmlEngine cteEngine = null;

                // The hard casts assume a CTe job with a CTe output connection. Any other type
                // throws InvalidCastException.
                TorrelioCteJobVO currentJob = (TorrelioCteJobVO)this._filterProcessor.TorrelioJob;
                CteConnectionVO connection = (CteConnectionVO)currentJob.TorrelioLinkComponent.OutputConnection;

                if (connection.ConnectionCte400 == false)
                {
                    cteEngine = new TransformToXmlEngineCTe300();
                }
                else
                {
                    // Only the 4.00 layout needs to look inside the original document, to choose
                    // between the simplified engine (content containing "ENVIOSIMP") and the
                    // full engine.
                    string doc = ((FilterProcessorDTO)this._processorDTO).OriginalDocument;

                    if (doc.Contains("ENVIOSIMP"))
                    {
                        cteEngine = new TransformToXmlEngineCTeSimp400();
                    }
                    else
                    {
                        cteEngine = new TransformToXmlEngineCTe400();
                    }
                }

                // The TXT document fragment is captured before any field is changed. Later it is
                // located by its old text and replaced in the envelope.
                if (_processorDTO.InputFileName.ToLower().EndsWith(".txt"))
                {
                    _filterProcessor.OriginalDocument = cteEngine.ExtractDocumentFromTxtEnv(((FilterProcessorDTO)_processorDTO).OriginalDocument,
                        process.LogDocument.DocumentKey, GeneralSettingsCache.ConversionConfig.XmlObject.DigitVerifierEnabled);

                    // A single trailing CRLF is trimmed, so the captured fragment has no line
                    // break at its end.
                    if (_filterProcessor.OriginalDocument.EndsWith("\r\n"))
                        _filterProcessor.OriginalDocument = _filterProcessor.OriginalDocument.Substring(0, _filterProcessor.OriginalDocument.Length - 2);

                    originalDocumentTxt = _filterProcessor.OriginalDocument;
                }
                else
                {
                    // For XML input, the fragment runs from "<infCte" up to, but not including,
                    // "<verProc". It is taken before the edits so it can be located again in the
                    // original document.
                    int initPos = process.ProcessData.DocumentLegacy.IndexOf("<infCte");

                    if (initPos > -1)
                    {
                        int endPos = process.ProcessData.DocumentLegacy.IndexOf("<verProc");
                        originalDocumentTxt = process.ProcessData.DocumentLegacy.Substring(initPos, endPos - initPos);
                    }
                }

                //Caso a UF da chave seja diferente alteração de UF do log e do value da tag cUF.
                if (currentCUF != previousCUF)
                {
                    // Replace targets the opening tag plus its old value, so only values that
                    // start with the current code are rewritten. The TXT field indexes used below
                    // (1, 11, 2, 12, 9) are positions in the CTe layout line.
                    process.ProcessData.DocumentLegacy = process.ProcessData.DocumentLegacy.Replace("<cUF>" + currentCUF, "<cUF>" + previousCUF);

                    if (_processorDTO.InputFileName.ToLower().EndsWith(".txt"))
                    {
                        _filterProcessor.OriginalDocument = this._xmlHelperCTe.ReplaceValuesInTxtLine(_filterProcessor.OriginalDocument, (int)eConvertionLayout.LayoutCTe, 1, previousCUF);
                    }
                }

                //Caso o tipo de emissão seja diferente, alteração de tipo de emissão da chave e do value da tag tpEmis.
                if (currentEmissionType != previousEmissionType)
                {
                    process.ProcessData.DocumentLegacy = process.ProcessData.DocumentLegacy.Replace("<tpEmis>" + currentEmissionType, "<tpEmis>" + previousEmissionType);

                    if (_processorDTO.InputFileName.ToLower().EndsWith(".txt"))
                    {
                        _filterProcessor.OriginalDocument = this._xmlHelperCTe.ReplaceValuesInTxtLine(_filterProcessor.OriginalDocument, (int)eConvertionLayout.LayoutCTe, 11, previousEmissionType);
                    }
                }

                //Caso o código numérico seja diferente, alteração de código numérico CCT conforme a chave e conforme valor da tag cCT.
                if (currentCCT != previousCCT)
                {
                    process.ProcessData.DocumentLegacy = process.ProcessData.DocumentLegacy.Replace("<cCT>" + currentCCT, "<cCT>" + previousCCT);

                    if (_processorDTO.InputFileName.ToLower().EndsWith(".txt"))
                    {
                        _filterProcessor.OriginalDocument = this._xmlHelperCTe.ReplaceValuesInTxtLine(_filterProcessor.OriginalDocument, (int)eConvertionLayout.LayoutCTe, 2, previousCCT);
                    }
                }

                //Caso o DV seja diferente, alteração do DV conforme a chave e value da tag cDv.
                if (currentDV != previousDV)
                {
                    process.ProcessData.DocumentLegacy = process.ProcessData.DocumentLegacy.Replace("<cDV>" + currentDV, "<cDV>" + previousDV);

                    if (_processorDTO.InputFileName.ToLower().EndsWith(".txt"))
                    {
                        _filterProcessor.OriginalDocument = this._xmlHelperCTe.ReplaceValuesInTxtLine(_filterProcessor.OriginalDocument, (int)eConvertionLayout.LayoutCTe, 12, previousDV);
                    }
                }

                //Caso o ano ou mês sejam diferentes alteração das tags dhEmi.
                if (currentYear != previousYear || currentMonth != previousMonth)
                {
                    string currentDhEmi = XDocument.Parse(process.ProcessData.DocumentLegacy).FindElement("dhEmi").ValueOrDefault();

                    // The date keeps its century and its day and time, and takes the year and
                    // month from the previous key. For example, "2023-05-10T08:00:00" with
                    // previous year "22" and month "04" becomes "2022-04-10T08:00:00". The value
                    // must be at least 7 characters long.
                    string previousDhEmi = currentDhEmi.Substring(0, 2) + previousYear + "-" + previousMonth + currentDhEmi.Substring(7);

                    process.ProcessData.DocumentLegacy = process.ProcessData.DocumentLegacy.Replace("<dhEmi>" + currentDhEmi, "<dhEmi>" + previousDhEmi);

                    if (_processorDTO.InputFileName.ToLower().EndsWith(".txt"))
                    {
                        _filterProcessor.OriginalDocument = this._xmlHelperCTe.ReplaceValuesInTxtLine(_filterProcessor.OriginalDocument, (int)eConvertionLayout.LayoutCTe, 9, previousDhEmi);
                    }
                }
            }

            // Keys are compared without their prefix, so "CTe" plus 44 digits matches the bare
            // digits that appear inside the documents.
            string currentDocumentKey = process.LogDocument.DocumentKey.RemoveDocumentKeyPrefix();
            string previousDocumentKey = previousLogDocument.DocumentKey.RemoveDocumentKeyPrefix();

            //Caso o número seja diferente altera log e a base de dados
            if (currentDocumentKey != previousDocumentKey)
            {
                // Only the current log document loses its status. It is persisted here, before the
                // process is repointed to the previous log document.
                process.LogDocument.DocumentStatus = (int)eDocumentStatus.SemStatus;
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.UpdateById(process.LogDocument, process.LogDocument.GetPropertyInfo(() => process.LogDocument.DocumentStatus)));
            }

            //Alterado a chave e originaldocument para ser considerado como o documento anterior
            if (currentDocumentKey != previousDocumentKey)
                process.ProcessData.DocumentLegacy = process.ProcessData.DocumentLegacy.Replace(currentDocumentKey, previousDocumentKey);

            if (!string.IsNullOrEmpty(_filterProcessor.OriginalDocument))
                _filterProcessor.OriginalDocument = _filterProcessor.OriginalDocument.Replace(currentDocumentKey, previousDocumentKey);

            if (_processorDTO.InputFileName.ToLower().EndsWith(".txt"))
            {
                // The fragment captured before the edits is swapped in the envelope for the edited
                // TXT fragment. If nothing was captured, the envelope is left unchanged.
                if (!string.IsNullOrEmpty(originalDocumentTxt))
                    ((FilterProcessorDTO)this._processorDTO).OriginalDocument = ((FilterProcessorDTO)this._processorDTO).OriginalDocument.Replace(originalDocumentTxt, _filterProcessor.OriginalDocument);
            }
            else
            {
                // The XML fragment is extracted again after the edits and replaces the fragment
                // captured earlier, so the original document holds the updated values.
                int initPos = process.ProcessData.DocumentLegacy.IndexOf("<infCte");

                if (initPos > -1)
                {
                    int endPos = process.ProcessData.DocumentLegacy.IndexOf("<verProc");
                    string NewoOginalDocumentTxt = process.ProcessData.DocumentLegacy.Substring(initPos, endPos - initPos);

                    if (!string.IsNullOrEmpty(NewoOginalDocumentTxt))
                        ((FilterProcessorDTO)this._processorDTO).OriginalDocument = ((FilterProcessorDTO)this._processorDTO).OriginalDocument.Replace(originalDocumentTxt, NewoOginalDocumentTxt);
                }
            }

            // This comes last because every step above reads the current log document's key. From
            // here on, the process is tracked under the previous document.
            process.LogDocument = previousLogDocument;
        }
        #endregion
    }
}
