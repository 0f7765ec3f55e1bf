/*
 * Turns a file received by an entry job into eForms processes. ProcessFilter first restores the
 * original document from the database when it is empty and strips XML prefixes. It then either
 * hands ped-print files to ProcessInputPedPrint, or runs ConvertData, CheckFileContent,
 * CheckFileUltNSU and CheckConversionFilePedDown to build and adjust a list of eXml strings. Each
 * eXml is either passed to a DFe consult manager (distDFeInt requests) or turned into a specific
 * process that must pass license, event, ambient, previous-key, consult-type and certificate
 * checks; a failing check records its own rejection or integration process and the item is
 * skipped. The survivors are inserted in one AddProcess call, and event items then get follow-up
 * work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml.Linq;
using System.Xml.Schema;

using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.DFeService.Helper;
using JalvaTec.eForms.Services.Business.EntryDestConsult.DestConsultManager;
using JalvaTec.eForms.Services.Business.EntryDestConsult.DFeConsultManager;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.SefazStatusConsult;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.License.SupportComponent.Manager;
using JalvaTec.License.VO.Enum;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Parser;
using JalvaTec.Services.Parser.TXT;
using JalvaTec.Services.Util;
using JalvaTec.Util;

using Oblato.Parser;
using MissingCertificateException = JalvaTec.eForms.VO.MissingCertificateException;
using Register = JalvaTec.eForms.VO.Formulary.Register;


namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Works through the base-class members _filterProcessor, _processorVO, _log and
    /// _filterProcessID and base helpers such as CreateSpecificProcess, ValidatePreviousDocumentKey
    /// and the CreateCode* methods. Of the members shown, ProcessFilter, GetNewProcessStatus,
    /// Recovery and Name are overrides.
    /// </summary>
    public class EntryFilterProcessor : FilterProcessor
    {
        #region Declaração de variáveis

        /// <summary>
        /// Overwritten by every ProcessPedDFe* call from the distDFeInt versao attribute. They hold
        /// only the values from the last request handled, not one value per request.
        /// </summary>
        private string SchemaPath;
        private string Version;

        /// <summary>
        /// Static, so the factory lookup runs once for the type and every processor instance shares
        /// these service objects. The output connection service below is looked up per instance
        /// instead.
        /// </summary>
        private static IEntryDestConsultService _consultService = (IEntryDestConsultService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EntryDestConsultService);
        private static IPrinterService _printerService = (IPrinterService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Printer);

        private IOutputConnectionService _outputConService = (IOutputConnectionService)ServiceFactory.Instance.Factory.GetService(ServiceConst.OutputConnection);

        #endregion

        #region Construtor

        /// <summary>
        /// All setup is done by the base class from processorVO. This class adds nothing beyond its
        /// field initialisers.
        /// </summary>
        public EntryFilterProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        #endregion

        #region Processo do filtro de entrada

        /// <summary>
        /// Método que implementa a lógica de filtro do documentos de entrada. Os documentos para entrada geralmente
        /// são arquivos XML, porém podem ser TXT realizar a conversão para XML. Porém como tem a necessidade de análise XML,
        /// este processamento deve ser feita aqui.
        /// </summary>
        protected override void ProcessFilter()
        {
            _log.DebugFormat("Iniciando conversão do documento {0} - Job: {1} ", _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);

            // Kept in a field so helpers such as ValidateAmbient can attach log messages to the
            // filter process itself rather than to the process being created.
            _filterProcessID = _filterProcessor.ProcessID;

            // Caso seja uma importação de ped-print, será verificado se houve a leitura do arquivo original pelo Monitor de pastas corretamente
            // Caso ocorra algum problema no Monitor de pastas, as informações da conversão do arquivo serão recuperadas diretamente do banco de dados 
            if (String.IsNullOrEmpty(_filterProcessor.OriginalDocument))
            {
                // GetProcessWithoutLogDocument reloads the stored filter process by ProcessID, and
                // its OriginalDocument replaces the empty value so every later step works on the
                // same text.
                _filterProcessor.OriginalDocument = _filterProcessor.ProcessService.GetProcessWithoutLogDocument(_filterProcessor.ProcessID).OriginalDocument;
            }

            // Only names ending in .xml get their prefixes removed; the name is compared in lower
            // case, so FILE.XML counts too. This happens before any XDocument parsing or tag
            // search below, and TXT input keeps its content as read.
            if (_filterProcessor.InputFileName.ToLower().EndsWith(".xml"))
                _filterProcessor.OriginalDocument = HelperXml.RemovePrefixesFromXml(_filterProcessor.OriginalDocument);

            // Se o arquivo for um pedido de impressão (ped-print) o fluxo é diferente, já que esse arquivo pode conter várias chaves para impressão
            if (_filterProcessor.InputFileName.ToLower().Contains("ped-print."))
            {
                // ped-print files skip conversion, validation and batch process creation entirely.
                // ProcessInputPedPrint creates or updates the output processes itself.
                ProcessInputPedPrint();
            }
            else
            {
                List<string> eXmlList;
                IParser parser;

                // ConvertData either returns a non-empty list together with the parser that
                // produced it, or throws FilterException after marking the process as Error. The
                // checks below therefore never see a null list.
                ConvertData(out eXmlList, out parser);

                // Order matters here. Well-formedness and emission-type checks run on the raw
                // conversion output. CheckFileUltNSU may then rewrite consNFeDest strings in
                // place, and CheckConversionFilePedDown may remove downloadNFe items, which can
                // leave the list empty.
                CheckFileContent(eXmlList, parser);

                CheckFileUltNSU(eXmlList, parser);

                CheckConversionFilePedDown(eXmlList, parser);

                _log.DebugFormat("Finalizando conversão do documento {0} - Job: {1} ", _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);

                _log.DebugFormat("Iniciando criação dos {0} processos do documento: {1}", eXmlList.Count, _filterProcessor.InputFileName);

                // Items that pass every check collect here and are inserted together after the
                // loop. Items rejected along the way have already produced their own records and
                // are not added.
                var eformsProcessList = new List<NewProcessVO>();
                // Set through the ref argument of ValidatePreviousDocumentKey. When true, the
                // filter process's stored OriginalDocument is refreshed after the batch insert.
                bool updateOriginalDocument = false;
                // Counts distDFeInt requests handed to a consult manager as well as collected
                // processes, so the final logged number can be larger than
                // eformsProcessList.Count.
                int processCount = 0;

                try
                {
                    foreach (var eXml in eXmlList)
                    {
                        
                        // distDFeInt requests never become processes of their own here. Each
                        // ProcessPedDFe* method returns false only when the job's ambient differs
                        // from the request's tpAmb, and that skips the counter. Every other
                        // outcome still increments processCount, including an MDFe job outside the
                        // central ambient or a job kind not in the switch.
                        if (eXml.Contains("distDFeInt"))
                        {
                            switch ((TorrelioJobType)_filterProcessor.TorrelioJob.kind)
                            {
                                case TorrelioJobType.NFe:
                                    if (!this.ProcessPedDFeNFe(eXml, parser)) continue;
                                    break;
                                case TorrelioJobType.CTe:
                                    if (!this.ProcessPedDFeCTe(eXml, parser)) continue;
                                    break;
                                case TorrelioJobType.CTeOS:
                                    if (!this.ProcessPedDFeCTeOS(eXml, parser)) continue;
                                    break;
                                case TorrelioJobType.MDFe:
                                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                    {
                                        if (!this.ProcessPedDFeMDFe(eXml, parser)) continue;
                                    }
                                    break;
                            }
                            
                            processCount++;
                            continue;
                        }

                        // Pega a tag evento para definir o tipo de processador de saída
                        string tpEvento = XDocument.Parse(eXml).FindElement("tpEvento").ValueOrDefault();

                        // Conexão é necessária em todos os eventos, somente quando eXml possuir chCTe ou chNFe é que a conexão de saída será verificada
                        OutputConnectionVO connection = null;

                        // The tpEvento read just above is used twice: here to choose the
                        // connection lookup, and further down to decide whether ValidateAmbient
                        // runs. A document containing <evCECTe is kept out of the NFe branch even
                        // when it also carries chNFe, so it reaches the chCTe test instead. A
                        // document with none of the three keys keeps a null connection.
                        if (eXml.IndexOf("chNFe") > -1 && eXml.IndexOf("<evCECTe") == -1)
                        {
                            // For codes 210200, 210210, 210220 and 210240 the connection comes
                            // from the event's cOrgao; for other codes it comes from the chNFe
                            // key. Either way a lookup happens only when the parser reports
                            // NFeEvent, and any other parser type leaves connection null.
                            connection = tpEvento.IsEqualsAny("210200", "210210", "210220", "210240") ? (parser.ProcessorType == ProcessorEnum.NFeEvent ? GetNFeConnectionWithcOrgao(eXml, parser.ProcessorType) : null) : (parser.ProcessorType == ProcessorEnum.NFeEvent ? GetNFeConnection(eXml, parser.ProcessorType) : null);
                        }
                        else if (eXml.IndexOf("chCTe") > -1)
                        {
                            // Same pattern for CTe. Codes 610110 and 610111 use cOrgao, other
                            // codes use the chCTe key, and only a CTeEvent parser triggers a
                            // lookup.
                            connection = tpEvento.IsEqualsAny("610110", "610111") ? (parser.ProcessorType == ProcessorEnum.CTeEvent ? GetCTeConnectionWithcOrgao(eXml, tpEvento, parser.ProcessorType) : null) : (parser.ProcessorType == ProcessorEnum.CTeEvent ? GetCTeConnection(eXml, tpEvento) : null);
                        }
                        else if (eXml.IndexOf("chMDFe") > -1)
                        {
                            // MDFe events always resolve by cOrgao, and only when the parser
                            // reports MDFeEvent.
                            connection = parser.ProcessorType == ProcessorEnum.MDFeEvent ? GetMDFeConnectionWithcOrgao(eXml, parser.ProcessorType) : null;
                        }

                        // Cria processo no processador de evento específico,  mas depois o processo criado será deletado, pois
                        // o evento específico será criado novamente juntamente com os demais processos fora deste metodo.
                        // Esse processo anterior é criado pois é necessário criar antes de criar um processo específico de evento.
                        ProcessorEnum eventProcessType;
                        // eventProcessType receives the specific event processor type, while
                        // specific.ProcessorType still holds the generic NFeEvent, CTeEvent or
                        // MDFeEvent value. The checks below test the generic value and pass the
                        // specific one along.
                        var specific = CreateSpecificProcess(eXml, out eventProcessType, parser, connection);

                        // Verifica se a licença da central permite processar os tipos de documento no ambiente de produção
                        string tpAmb = new XmlManipulation().TagSeek(eXml, "tpAmb");
                        // Licensing is checked only for send documents in tpAmb "1", compared as
                        // the raw tag text. An event, a consult, or a send with any other tpAmb
                        // skips IsLicenseValid.
                        if (specific.ProcessorType.IsEqualsAny(ProcessorEnum.NFeSend, ProcessorEnum.CTeSend, ProcessorEnum.MDFeSend) && tpAmb == "1")
                        {
                            if (!this.IsLicenseValid(specific, eventProcessType)) continue;
                        }

                        // Each event check creates its own error or integration record before
                        // returning false. The checks run in a fixed order and stop at the first
                        // failure: event ID, allowed type, connection, registration, sequence
                        // number, pending document, then ambient.
                        if (specific.ProcessorType.IsEqualsAny(ProcessorEnum.NFeEvent, ProcessorEnum.CTeEvent, ProcessorEnum.MDFeEvent))
                        {
                            bool eventSimult = false;
                            // Only NFe entry jobs can switch off the simultaneous-event block. For
                            // CTe and MDFe jobs eventSimult stays false, so
                            // ValidatePendingDocument always runs.
                            if (_filterProcessor.TorrelioJob is TorrelioEntryNFeJobVO) eventSimult = ((TorrelioEntryNFeJobVO)_filterProcessor.TorrelioJob).XMLConfig.DontBlockSimultaneousEvent;

                            if (!this.ValidateEventID(specific)) continue;

                            if (!this.ValidateEventAllowed(specific, eventProcessType, (TorrelioEntryJobVO)parser.TorrelioJob)) continue;

                            if (!this.ValidateOutputConnection(connection, specific, eXml)) continue;

                            if (!this.ValidateEventRegistered(connection, specific, eventProcessType)) continue;

                            if (!this.ValidateEventSequentialNumber(specific, eventProcessType)) continue;

                            // O  bloqueio de evento simultâneo valerá somente para os processos oriundos do job De Ped-Print e Ped-Rec  (job de Entrada Genérica)
                            if (!eventSimult)
                            {
                                if (!this.ValidatePendingDocument(specific, eventProcessType)) continue;
                            }

                            // Ambient is checked only for these six event codes, which are the
                            // same codes that resolve their connection through cOrgao above.
                            if (tpEvento.IsEqualsAny("210200", "210210", "210220", "210240", "610110", "610111"))
                            {
                                if (!this.ValidateAmbient(specific, eXml)) continue;
                            }
                        }

                        // Runs for every item type, not just events. It can flip
                        // updateOriginalDocument through ref, and that flag is read after the
                        // batch insert.
                        if (!this.ValidatePreviousDocumentKey(specific, eventProcessType, ref updateOriginalDocument)) continue;

                        // Somente se for uma consulta...
                        // Exibir status Sefaz na rejeição das consultas da cte/nfe somente se for a central
                        if (specific.ProcessorType.IsEqualsAny(ProcessorEnum.NFeConsult, ProcessorEnum.CTeConsult, ProcessorEnum.MDFeConsult))
                        {
                            // Consult items whose tpConsulta is not accepted by
                            // ValidateConsultType are rejected before any signing happens.
                            if (!this.ValidateConsultType(specific)) continue;

                            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            {
                                // In the central ambient, a tpConsulta of 11 also inserts a
                                // Pending row in the Sefaz status table before signing. The
                                // certificate failure branch below looks that row up by document
                                // key and finishes it.
                                if (specific.DocumentDeCompressed.Contains("<tpConsulta>11</tpConsulta>"))
                                {
                                    ProcessSefazStatusConsult(specific);
                                }
                            }
                        }

                        try
                        {
                            // Signing happens only after all checks have passed. A false result
                            // and a MissingCertificateException both end with a code 27
                            // integration process and no process for this item.
                            if (!this.SignXMLAndValidateCertificate(specific))
                            {
                                //On CENTRAL Só inserir o registro na tabela caso a consulta seja do tipo NFeConsult ou CTeConsult. 
                                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && (specific.ProcessorType == ProcessorEnum.NFeConsult || specific.ProcessorType == ProcessorEnum.CTeConsult)) {
                                    
                                    // Only NFeConsult and CTeConsult items in the central ambient
                                    // update the pending status row. The row gets the decompressed
                                    // document as RetXml, an expired-certificate description and
                                    // the Finished status.
                                    SefazStatusConsultVO updateFileName = _filterProcessor.ProcessService.FindRegisterPendingConsultByKey(specific.DocumentKey);
                                    updateFileName.RetXml = specific.DocumentDeCompressed;
                                    updateFileName.DescriptionError = "O Certificado está expirado";
                                    updateFileName.Status = SefazStatusConsultEnum.Finished;
                                    _filterProcessor.ProcessService.UpdateSefazStatusConsult(updateFileName);
                                    _log.DebugFormat("Certificado expirado. Não será criado processo de consulta situação documento para a chave: '{0}'", _filterProcessor.DocumentKey);
                                }

                                this.CreateCode27IntegrationProcessor(specific, eventProcessType);
                                continue;
                            }
                        }
                        catch (MissingCertificateException)
                        {
                            this.CreateCode27IntegrationProcessor(specific, eventProcessType);
                            continue;
                        }

                        // Gravar o documento descomprimido para ser gravado como documento original e também para fazer o log
                        specific.Document = specific.DocumentDeCompressed;

                        // Tratamento específico para eventos
                        if (specific.ProcessorType.IsEqualsAny(ProcessorEnum.NFeEvent, ProcessorEnum.CTeEvent, ProcessorEnum.MDFeEvent)) specific.ProcessorType = eventProcessType;

                        // Add process to list to be created at the end of this convesion
                        eformsProcessList.Add(specific);
                        // An item reaches the list with Document set to its decompressed text. For
                        // events, ProcessorType has been switched from the generic value used by
                        // the checks to the specific event type from CreateSpecificProcess.
                        processCount++;
                    }


                    // An empty list marks the filter process as Processed in the else branch
                    // instead, for example when every item was a distDFeInt request or was
                    // rejected.
                    if (eformsProcessList.Count > 0)
                    {
                        // Assigns the register process ID to each process
                        eformsProcessList.ForEach(especific =>
                        {
                            especific.RegistryProcessID = _filterProcessor.ProcessID;
                            // Items containing downloadNFe are tied to a log document for the
                            // chNFe inside the downloadNFe element. When no entry job has logged
                            // that key yet, one is inserted with SendPendency status and a
                            // Finalized pending status.
                            if (especific.Document.Contains("downloadNFe"))
                            {
                                XDocument xDocument = XDocument.Parse(especific.Document);
                                string keyfetch = xDocument.FindElement("downloadNFe").FindChild("chNFe").Value;
                                LogDocumentVO logDocumentVO = _filterProcessor.LogDocumentService.FindLogDocumentByKeyInEntryJobs(keyfetch);
                                if (logDocumentVO == null)
                                {
                                    logDocumentVO = new LogDocumentVO();
                                    logDocumentVO.DocumentDate = DateTime.Now;
                                    logDocumentVO.DocumentKey = keyfetch;
                                    logDocumentVO.JobId = _filterProcessor.TorrelioJob.id;
                                    logDocumentVO.PendingStatus = LogDocumentPendingStatusEnum.Finalized;
                                    _filterProcessor.LogDocumentService.InsertLogDocument(logDocumentVO, true, LogDocumentStatusEnum.SendPendency);
                                }
                                // _filterProcessor.LogDocID is overwritten for each downloadNFe
                                // item, so after the loop it holds the ID of the last such item in
                                // list order.
                                _filterProcessor.LogDocID = logDocumentVO.DocumentId;
                                especific.LogDocId = logDocumentVO.DocumentId;
                            }
                        });

                        // Call that will insert all process in batch to avoid several database acess
                        _filterProcessor.ProcessService.AddProcess(_filterProcessor.ProcessID, eformsProcessList); 

                        // Runs only after the batch insert, and only when
                        // ValidatePreviousDocumentKey asked for it. The stored filter process is
                        // reloaded, given the current in-memory OriginalDocument and saved back.
                        if (updateOriginalDocument)
                        {
                            // Atualiza original document do processo original(Entry Filter), pois existe fluxo que tenta pegar por ele
                            NewProcessVO originalFilterEntryDocument = _filterProcessor.ProcessService.GetProcessWithoutLogDocument(_filterProcessor.ProcessID);
                            originalFilterEntryDocument.OriginalDocument = _filterProcessor.OriginalDocument;
                            _filterProcessor.ProcessService.SetProcessData(originalFilterEntryDocument);
                        }

                        // Follow-up work for event items runs after AddProcess, over the same
                        // objects that were passed to it.
                        foreach(NewProcessVO item in eformsProcessList)
                        {
                            if (EventsHelper.IsEventProcessType(item.ProcessorType))
                            {
                                // Called with false here, unlike the rejection paths in the
                                // validators, which pass true.
                                VerifyEventProcessLogDocIdAndStatus(item, false);

                                #region OK-EVENT - Verificando necessidade de realizar o envio de ciência a emissão para notas fiscais

                                // CTe event types listed here never trigger the automatic
                                // knowledge event below.
                                var skipEventTypes = new[] { ProcessorEnum.CTeCCeEvent,  ProcessorEnum.CTeCancEvent,  ProcessorEnum.CTeMultimodalEvent, 
                                                             ProcessorEnum.CTeServiceDeliveryInDisagreementEvent, ProcessorEnum.CTeDeliveryReceiptEvent,
                                                             ProcessorEnum.CTeCancDeliveryReceiptEvent,  ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEvent,
                                                             ProcessorEnum.CTeInsuccessEvent, ProcessorEnum.CTeCancelInsuccessEvent };

                                // In this class, GetNewProcessStatus returns Waiting or Aborted
                                // only for NFe confirm or unknown-operation events that have a
                                // connection. Items in either status, unless of a skipped CTe
                                // type, get a knowledge event process. It is built from the first
                                // CNPJ tag in the document and the item's connection cast to
                                // NfeConnectionVO.
                                if (item.Status.IsEqualsAny(NewProcessStatus.Waiting,NewProcessStatus.Aborted) && !item.ProcessorType.IsEqualsAny(skipEventTypes))
                                {
                                    var doc = new XmlManipulation().TagSeek(item.Document, "CNPJ");
                                    EventsHelper.CreateOperationKnowledgeEventProcess(item.LogDocId, (TorrelioEntryJobVO)_filterProcessor.TorrelioJob, doc, item.DocumentKey, (NfeConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(item.ConnectionID));
                                }

                                #endregion

                                #region Inserindo mensagem de criação do arquivo de origem no diario de bordo - OPERATION TYPE

                                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                {
                                    // In the central ambient the original file is parsed again for
                                    // each event item. When it has a non-empty protocoloEnvio
                                    // element, that value is written into the item's log as an
                                    // informative message.
                                    XDocument docOrigin = XDocument.Parse(_filterProcessor.OriginalDocument);
                                    string protKey = docOrigin.FindElement("protocoloEnvio")?.Value;
                                    if (!string.IsNullOrEmpty(protKey))
                                        MessagesManager.InsertLogMessage(item.ProcessID, item.LogDocId, Messages.RealizadaRequisicaoEnvioEventoProtocolo, StatusMessages.Informativo, string.Format(Messages.RealizadaRequisicaoEnvioEventoProtocolo.GetDescription(), protKey));
                                }

                                #endregion

                            }
                        }
                    }
                    else
                    {
                        _filterProcessor.ProcessService.SetProcessStatus(_filterProcessor.ProcessID, NewProcessStatus.Processed);
                    }

                    _log.DebugFormat("Criados {0} processos para o arquivo: {1} - processo {2}", processCount, _filterProcessor.InputFileName, _filterProcessor.ProcessID);
                    _log.DebugFormat("Final do processamento do arquivo {0} - processo {1} - Job: {2}", _filterProcessor.InputFileName, _filterProcessor.ProcessID, _filterProcessor.TorrelioJob.jobName);
                }
                catch (Exception ex)
                {
                    // Any exception from the item loop, the batch insert or the follow-ups marks
                    // the filter process as Error. It is then rethrown wrapped in FilterException.
                    _filterProcessor.ProcessService.SetProcessStatus(_filterProcessor.ProcessID, NewProcessStatus.Error);

                    throw new FilterException("Erro na execução do filtro", ex);
                }
            }
        }

        /// <summary>
        /// Processa um arquivo ped-print
        /// </summary>
        private void ProcessInputPedPrint()
        {
            // Retorno do método de processamento será as chaves para impressão, separados por quebra de linha "CHAVE;IMPRESSORA;FORMS"
            string printKeys = ProcessPedPrint(_filterProcessor.InputFileName, false);

            // An empty result skips key handling, but EndPedPrintProcess at the end still runs.
            if (!string.IsNullOrEmpty(printKeys))
            {
                // Precisa ser encapsulado em um objeto List<>, porque não eh possivel dar um Distinct no array direto
                var keys = new List<string>(printKeys.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None));

                // Executa o distinct para nao repetir chaves
                var distinctKeys = keys.Distinct();

                // Lines are split on both CRLF and LF, and empty lines are kept. Distinct compares
                // whole lines, so "K;P1" and "K;P2" both remain and are processed in order for the
                // same key K.
                foreach (var key in distinctKeys)
                {
                    // Each line has the form "key;printer;forms", with the last two parts
                    // optional. "K;P1" gives printerKey "P1" and formsKey null, while a bare "K"
                    // leaves both null.
                    var properties = key.Split(';');

                    var docKey = properties[0];
                    var printerKey = properties.Count() > 1 ? properties[1] : null;
                    var formsKey = properties.Count() > 2 ? properties[2] : null;

                    // Looks for an existing EntryFormsNFeSend process for the key. When one is
                    // found it is updated rather than duplicated.
                    var process = _filterProcessor.ProcessService.GetProcess(docKey, ProcessorEnum.EntryFormsNFeSend);

                    // The job is assumed to be a TorrelioEntryNFeJobVO, and any other job type
                    // throws InvalidCastException here. If no printer matches the key, the job's
                    // default printer is used.
                    int printerId = _printerService.GetPrinterByPrinterKey(printerKey)?.id ?? ((TorrelioEntryNFeJobVO)_filterProcessor.TorrelioJob).XMLConfig.PrinterId;

                    // Esse método trata quando veio a string do forms, caso não venha retorna o padrão do Job
                    int? formsConnectionId = GetFormsConnection(formsKey);
                    // A forms connection matched by address wins. Otherwise the job's configured
                    // FormsConnectionId is used, which also requires the job to be a
                    // TorrelioEntryNFeJobVO.
                    var activeFormsID = formsConnectionId.HasValue ? formsConnectionId.GetValueOrDefault() : ((TorrelioEntryNFeJobVO)_filterProcessor.TorrelioJob).XMLConfig.FormsConnectionId;

                    // Zero means neither the printer key nor the job supplied a printer. The key
                    // is skipped with only a debug log, and the same applies to a zero forms ID
                    // below.
                    if (printerId == 0)
                    {
                        _log.DebugFormat("Erro processando a chave {0}. Impressora não informada", docKey);
                        continue;
                    }

                    if (activeFormsID == 0)
                    {
                        _log.DebugFormat("Erro processando a chave {0}. Saída forms não informada", docKey);
                        continue;
                    }

                    // Without an output process, one is built from the key's EntryProcNFe process,
                    // reusing its log document, process data and document key. If that process is
                    // also missing, the key is skipped.
                    if (process == null)
                    {
                        // Se não existir o processo de saída será criado com base no processo de ProcNFe
                        var procNFeProcess = _filterProcessor.ProcessService.GetProcess(docKey, ProcessorEnum.EntryProcNFe);

                        if (procNFeProcess == null)
                        {
                            _log.DebugFormat("Erro processando a chave {0}. Processo de entrada de ProcNFe não encontrado na base de processamento", docKey);
                            continue;
                        }

                        process = new NewProcessVO
                        {
                            JobID = _filterProcessor.TorrelioJob.id,
                            LogDocId = procNFeProcess.LogDocId,
                            ConnectionID = activeFormsID,
                            PrinterID = printerId,
                            ProcessDataID = procNFeProcess.ProcessDataID,
                            DocumentKey = procNFeProcess.DocumentKey,
                            ProcessorType = ProcessorEnum.EntryFormsNFeSend
                        };

                        _filterProcessor.ProcessService.AddProcess(process);
                    }
                    else
                    {
                        // Resetting the status to NotProcessed, together with the new printer and
                        // forms connection, lets the existing output process run again.
                        process.Status = NewProcessStatus.NotProcessed;
                        process.PrinterID = printerId;
                        process.ConnectionID = activeFormsID;

                        _filterProcessor.ProcessService.UpdateEntryFormsSendProcess(process);
                    }
                }
            }

            // Called once per ped-print file, whatever happened to the individual keys.
            EndPedPrintProcess(_filterProcessor.InputFileName);
        }

        /// <summary>
        /// Wraps the address in an ePrintServerAddress element and asks the connection manager for
        /// the forms connection whose extra options match it. A null or blank address, or no match,
        /// returns null so the caller falls back to the job default.
        /// </summary>
        private int? GetFormsConnection(string formsServerAddress)
        {
            FormConnectionVO formsConnection = null;

            if (!string.IsNullOrWhiteSpace(formsServerAddress))
            {
                var jobExtraOptions = $"<ePrintServerAddress>{formsServerAddress}</ePrintServerAddress>";
                formsConnection = OutputConnectionManager.Instance.GetFormsConnectionByExtraDoc(jobExtraOptions);
            }

            return formsConnection?.id;
        }
        /// <summary>
        /// Outside the central ambient, checks the issuer CNPJ taken from the document key against
        /// the license for the product matching the send type, as of the current time. In the
        /// central ambient every document passes. A false result means the matching integration
        /// process has already been created, and the caller skips the item.
        /// </summary>
        private bool IsLicenseValid(NewProcessVO process, ProcessorEnum eventProcessType)
        {
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // NFe is only the starting value. The caller invokes this method only for NFeSend,
                // CTeSend and MDFeSend items, and each of those sets its own product code.
                ProductCode productCode = ProductCode.NFe;
                switch (process.ProcessorType)
                {
                    case ProcessorEnum.NFeSend: productCode = ProductCode.NFe; break;
                    case ProcessorEnum.CTeSend: productCode = ProductCode.CTe; break;
                    case ProcessorEnum.MDFeSend: productCode = ProductCode.MDFe; break;
                }

                string cnpj = uUtil.GetCNPJFromDocumentKey(process.DocumentKey);
                int cnpjStatus = LicenseManager.Instance.ValidateCnpj(cnpj, productCode, DateTime.Now);

                // NotRegisteredCNPJ and ProductNotRegistered report code 110, ExpiredLicense and
                // SendStatisticExpired report code 56. Any other status lets the document through.
                switch ((CnpjStatusEnum)cnpjStatus)
                {
                    case CnpjStatusEnum.NotRegisteredCNPJ: //CNPJ não encontrado.
                    case CnpjStatusEnum.ProductNotRegistered: //CNPJ desabilitado.
                        {
                            CreateCode110IntegrationProcessor(process, eventProcessType);
                            return false;
                        }
                    case CnpjStatusEnum.ExpiredLicense: //CNPJ expirado.
                    case CnpjStatusEnum.SendStatisticExpired: // CNPJ sem autorização para consultar o documento.
                        {
                            CreateCode56IntegrationProcessor(process, eventProcessType);
                            return false;
                        }
                }
            }

            return true;
        }
        /// <summary>
        /// Compares the job's configured ambient with the event's tpAmb. On a mismatch it finishes
        /// the log document as Rejected and queues an EntryERPIntegrationReject process whose
        /// document is replaced by a rejection XML.
        /// </summary>
        private bool ValidateAmbient(NewProcessVO process, string eXml)
        {
            // Job kinds not named in the switch keep 1, so their documents must carry tpAmb 1 to
            // pass.
            int ambientKind = 1;
            switch ((TorrelioJobType)((TorrelioEntryJobVO)_filterProcessor.TorrelioJob).kind)
            {
                case TorrelioJobType.NFe:
                    ambientKind = ((TorrelioEntryNFeJobVO)_filterProcessor.TorrelioJob).XMLConfig.AmbientKind;
                    break;
                case TorrelioJobType.CTe:
                    ambientKind = ((TorrelioEntryCTeJobVO)_filterProcessor.TorrelioJob).XMLConfig.AmbientKind;
                    break;
                case TorrelioJobType.CTeOS:
                    ambientKind = ((TorrelioEntryCTeOSJobVO)_filterProcessor.TorrelioJob).XMLConfig.AmbientKind;
                    break;
            }

            // Se o filtro estiver configurado para aceitar o documento de qualquer ambiente o mesmo passa sem validá-lo
            if (ambientKind == 0)
                return true;

            string tpAmb = XDocument.Parse(uUtil.RemoveNamespaceFromXml(eXml)).FindElement("tpAmb").ValueOrDefault();
            // This is a string comparison of the configured number with the tag text: a job set to
            // 2 rejects a document with tpAmb "1". The XML is parsed only after its namespaces are
            // removed.
            if (ambientKind.ToString() != tpAmb)
            {
                _log.DebugFormat("Tipo de ambiente do documento {0} - chave {1} difere do ambiente cadastrado no job {2}. O documento será rejeitado", _filterProcessor.InputFileName, process.DocumentKey, _filterProcessor.TorrelioJob.jobName);

                // A log document that exists only in memory is inserted first, so the Finalized
                // status and the Rejected message below have a DocumentId to attach to. If neither
                // an ID nor an object exists, those two steps are skipped.
                if (process.LogDocId < 1 && process.LogDoc != null)
                {
                    _filterProcessor.LogDocumentService.InsertLogDocument(process.LogDoc, true, LogDocumentStatusEnum.SendPendency);
                    process.LogDocId = process.LogDoc.DocumentId;
                }

                if (process.LogDocId > 0)
                {
                    _filterProcessor.LogDocumentService.SetDocumentStatus(process.LogDocId, LogDocumentPendingStatusEnum.Finalized);
                    MessagesManager.InsertLogMessageAndStatus(_filterProcessID, process.LogDocId, LogDocumentStatusEnum.Rejected, Messages.AmbienteNaoAutorizado, StatusMessages.Erro);
                }

                // process.Document is replaced by the rejection XML before the integration process
                // is created from the same object.
                process.Document = HelperXml.GetEntryDocumentRejectionXml(_filterProcessor.InputFileName, process.DocumentKey, RejectMessages.AmbientKindNotAutorized);
                ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, ProcessorEnum.EntryERPIntegrationReject, NewProcessStatus.NotProcessed);

                return false;
            }

            return true;
        }
        /// <summary>
        /// Handles a distDFeInt request in a CTeOS job. It normalises the XML, validates it against
        /// the versioned schema, then creates or updates the job's manual consult item for the
        /// requesting CNPJ and enqueues a consult processor. It returns false only when the job's
        /// ambient rejects the request; a schema failure or a missing connection still return true,
        /// which the caller counts as handled.
        /// </summary>
        public bool ProcessPedDFeCTeOS(string eXml, IParser parser)
        {
            int ambientKind = ((TorrelioEntryCTeOSJobVO)_filterProcessor.TorrelioJob).XMLConfig.AmbientKind;
            XDocument doc = XDocument.Parse(eXml);
            string tpAmb = doc.FindElement("tpAmb").ValueOrDefault();
            // An ambient of 0 accepts any tpAmb. Otherwise the configured number must equal the
            // tag text exactly.
            if (ambientKind != 0 && ambientKind.ToString() != tpAmb)
            {
                this._log.DebugFormat("Tipo de ambiente do documento DFe {0} difere do ambiente cadastrado no job {1}. O documento DFe será descartado", _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);
                return false;
            }

            // ValidateFile registers the schema under the root element's namespace, so a request
            // without any xmlns gets the CTe default namespace before validation.
            if (!eXml.Contains("xmlns")) doc.Root.SetDefaultXmlNamespace("http://www.portalfiscal.inf.br/cte");
            if (eXml.Contains("distNSU"))
            {
                // NSU values are left-padded with zeros to 15 digits, so "123" becomes
                // "000000000000123". distNSU is checked first; consNSU is padded only when distNSU
                // is absent.
                var distnsu = doc.FindElement("distNSU").FindChild("ultNSU");
                distnsu.SetValue(distnsu.Value.PadLeft(15, '0'));
            }
            else if (eXml.Contains("consNSU"))
            {
                var consNSU = doc.FindElement("consNSU").FindChild("NSU");
                consNSU.SetValue(consNSU.Value.PadLeft(15, '0'));
            }

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // In the central ambient these two elements are removed before both validation and
                // deserialisation.
                doc.FindElement("nomeArquivo")?.Remove();
                doc.FindElement("codigoRastreamento")?.Remove();
            }

            Version = doc.FindElement("distDFeInt").Attribute("versao").Value;
            // The version's dots are removed for the folder name, so versao "1.00" gives folder
            // 100 and file distDFeInt_v1.00.xsd.
            SchemaPath = $"{RegConfig.Instance.EntryDocumentsFolder}\\schemas\\cte\\{Version.Replace(".", "")}\\distDFeInt_v{Version}.xsd";

            if (ValidateFile(doc, SchemaPath))
            {
                var job = parser.TorrelioJob as TorrelioEntryCTeOSJobVO;

                // Deserialised from a namespace-free copy of the adjusted document, so the padded
                // NSU and the removed central elements carry over into xmlClass.
                var xmlClass = (ConsDistDFeVO)CoreUtil.Deserialize(uUtil.RemoveNamespaceFromXml(doc.ToString()), typeof(ConsDistDFeVO));

                var connection = job.CTeDfeConnection;

                // A job without a DFe connection drops the request but still returns true.
                if (connection == null)
                {
                    this._log.DebugFormat("Conexão de consulta não encontrada. A consulta será descartada.");
                    return true;
                }
                // Verifica se não existe consulta para o nsu
                var item = (DFeConsultVO)_consultService.GetEntryManualConsultObjectbyJobAndCNPJ(job, xmlClass.CNPJ, WSConsultKindEnum.WSDFeConsult);

                // At most one manual consult item is used per job and CNPJ. An existing item is
                // reused and overwritten, and a new one is inserted only when none was found.
                bool create = false;
                if (item == null)
                {
                    create = true;
                    // Vai substituir a conexão que veio no XML
                    item = new DFeConsultVO();
                    item.CnpjDest = xmlClass.CNPJ;
                    item.LastConsultation = DateTime.Now;
                    item.JobId = job.id;
                }

                item.ConnectionId = connection.id;
                item.ConsultItem = xmlClass;
                item.ManualConsult = true;
                item.Nsu = DFeHelper.GetNSUManualConsult(xmlClass); // No caso de uma consulta manual, o NSU é o pressent no XML de entrada
                item.ProcessDataId = _filterProcessor.ProcessDataID;
                if (create)
                    _consultService.InsertDestManualConsultItem(item);

                CTeOSDFeConsultManager.Instance.CreateAndEnqueueNewDFeConsultProcessor(item, job, connection, _filterProcessor.InputFileName);
            }

            return true;
        }
        /// <summary>
        /// Same flow as the CTeOS variant, but for NFe jobs, with a different connection choice and
        /// extra ERP handling in the central ambient.
        /// </summary>
        public bool ProcessPedDFeNFe(string eXml, IParser parser)
        {
            int ambientKind = ((TorrelioEntryNFeJobVO)_filterProcessor.TorrelioJob).XMLConfig.AmbientKind;
            var xmlDoc = XDocument.Parse(eXml);
            string tpAmb = xmlDoc.FindElement("tpAmb").ValueOrDefault();
            if (ambientKind != 0 && ambientKind.ToString() != tpAmb)
            {
                this._log.DebugFormat("Tipo de ambiente do documento DFe {0} difere do ambiente cadastrado no job {1}. O documento DFe será descartado", _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);
                return false;
            }

            if (!eXml.Contains("xmlns")) xmlDoc.Root.SetDefaultXmlNamespace("http://www.portalfiscal.inf.br/nfe");
            if (eXml.Contains("distNSU"))
            {
                var distnsu = xmlDoc.FindElement("distNSU").FindChild("ultNSU");
                distnsu.SetValue(distnsu.Value.PadLeft(15, '0'));
            }
            else if (eXml.Contains("consNSU"))
            {
                var consNSU = xmlDoc.FindElement("consNSU").FindChild("NSU");
                consNSU.SetValue(consNSU.Value.PadLeft(15, '0'));
            }

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                xmlDoc.FindElement("nomeArquivo")?.Remove();
                xmlDoc.FindElement("codigoRastreamento")?.Remove();
            }

            Version = xmlDoc.FindElement("distDFeInt").Attribute("versao").Value;
            SchemaPath = $"{RegConfig.Instance.EntryDocumentsFolder}\\schemas\\nfe\\{Version.Replace(".", "")}\\distDFeInt_v{Version}.xsd";

            if (ValidateFile(xmlDoc, SchemaPath))
            {
                var job = parser.TorrelioJob as TorrelioEntryNFeJobVO;

                var xmlClass = (ConsDistDFeVO)CoreUtil.Deserialize(uUtil.RemoveNamespaceFromXml(xmlDoc.ToString()), typeof(ConsDistDFeVO));

                // A job event connection whose ambientType matches tpAmb is preferred. Otherwise
                // the first connection registered for UF code "91" and that tpAmb is used.
                NfeConnectionVO connection = job.EventConnections.Find(conn => conn.ambientType.ToString() == xmlClass.tpAmb);

                if (connection == null)
                    connection = this._outputConService.FindAllNfeConnectionsByUF("91", xmlClass.tpAmb).FirstOrDefault();

                if (connection == null)
                {
                    this._log.DebugFormat("Conexão com AMBIENTE NACIONAL com tipo de emissão {0} não encontrada. A consulta será descartada.", xmlClass.tpAmb);
                    return true;
                }


                // Verifica se não existe consulta para o nsu
                var item = (DFeConsultVO)_consultService.GetEntryManualConsultObjectbyJobAndCNPJ(job, xmlClass.CNPJ, WSConsultKindEnum.WSDFeConsult);

                bool create = false;
                if (item == null)
                {
                    create = true;
                    // Vai substituir a conexão que veio no XML
                    item = new DFeConsultVO();
                    item.CnpjDest = xmlClass.CNPJ;
                    item.LastConsultation = DateTime.Now;
                    item.JobId = job.id;
                }

                // Verificação de consulta pelo ERP realizada pelo usuário, setando o controle transacional
                bool erpConsult = GeneralSettings.Instance.CentralConfig.IsCentralAmbient && eXml.Contains("<ultNSU") ? true : false;
                // ERPConsult is set only for the literal text <ERP>true</ERP> and only in the
                // central ambient; any other spelling leaves it false. The erpConsult flag just
                // above is true in the central ambient whenever the request carries an ultNSU
                // element.
                item.ERPConsult = GeneralSettings.Instance.CentralConfig.IsCentralAmbient && eXml.Contains("<ERP>true</ERP>") ? true : false;

                item.ConnectionId = connection.id;
                item.ConsultItem = xmlClass;
                item.ManualConsult = true;
                // For an ERP request, a stored item whose Nsu is above 0 keeps it, so a stored 500
                // stays 500. A new item whose Nsu is not above 0, or a non-ERP request, takes the
                // NSU from the XML.
                item.Nsu = erpConsult && item.Nsu > 0 ? item.Nsu : DFeHelper.GetNSUManualConsult(xmlClass);
                item.ProcessDataId = _filterProcessor.ProcessDataID;
                // The job's UtilizeManualDfe flag is copied on every call, so an existing item
                // follows the current job setting.
                item.UtilizeManualDfe = _filterProcessor.TorrelioJob.UtilizeManualDfe;

                if (create)
                    _consultService.InsertDestManualConsultItem(item);

                NFeDFeConsultManager.Instance.CreateAndEnqueueNewDFeConsultProcessor(item, job, connection, this._filterProcessor.InputFileName);
            }

            return true;
        }
        /// <summary>
        /// Same flow as ProcessPedDFeCTeOS, but for a CTe job and its CTeDfeConnection, and
        /// enqueued on the CTe consult manager.
        /// </summary>
        public bool ProcessPedDFeCTe(string eXml, IParser parser)
        {
            int ambientKind = ((TorrelioEntryCTeJobVO)_filterProcessor.TorrelioJob).XMLConfig.AmbientKind;
            XDocument doc = XDocument.Parse(eXml);

            string tpAmb = doc.FindElement("tpAmb").ValueOrDefault();
            if (ambientKind != 0 && ambientKind.ToString() != tpAmb)
            {
                this._log.DebugFormat("Tipo de ambiente do documento DFe {0} difere do ambiente cadastrado no job {1}. O documento DFe será descartado", _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);
                return false;
            }

            if (!eXml.Contains("xmlns")) doc.Root.SetDefaultXmlNamespace("http://www.portalfiscal.inf.br/cte");
            if (eXml.Contains("distNSU"))
            {
                var distnsu = doc.FindElement("distNSU").FindChild("ultNSU");
                distnsu.SetValue(distnsu.Value.PadLeft(15, '0'));
            }
            else if (eXml.Contains("consNSU"))
            {
                var consNSU = doc.FindElement("consNSU").FindChild("NSU");
                consNSU.SetValue(consNSU.Value.PadLeft(15, '0'));
            }

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                doc.FindElement("nomeArquivo")?.Remove();
                doc.FindElement("codigoRastreamento")?.Remove();
            }

            Version = doc.FindElement("distDFeInt").Attribute("versao").Value;
            SchemaPath = $"{RegConfig.Instance.EntryDocumentsFolder}\\schemas\\cte\\{Version.Replace(".", "")}\\distDFeInt_v{Version}.xsd";

            if (ValidateFile(doc, SchemaPath))
            {
                var job = parser.TorrelioJob as TorrelioEntryCTeJobVO;

                var xmlClass = (ConsDistDFeVO)CoreUtil.Deserialize(uUtil.RemoveNamespaceFromXml(doc.ToString()), typeof(ConsDistDFeVO));

                var connection = job.CTeDfeConnection;

                if (connection == null)
                {
                    this._log.DebugFormat("Conexão de consulta não encontrada. A consulta será descartada.");
                    return true;
                }
                // Verifica se não existe consulta para o nsu
                var item = (DFeConsultVO)_consultService.GetEntryManualConsultObjectbyJobAndCNPJ(job, xmlClass.CNPJ, WSConsultKindEnum.WSDFeConsult);

                bool create = false;
                if (item == null)
                {
                    create = true;
                    // Vai substituir a conexão que veio no XML
                    item = new DFeConsultVO();
                    item.CnpjDest = xmlClass.CNPJ;
                    item.LastConsultation = DateTime.Now;
                    item.JobId = job.id;
                }

                item.ConnectionId = connection.id;
                item.ConsultItem = xmlClass;
                item.ManualConsult = true;
                item.Nsu = DFeHelper.GetNSUManualConsult(xmlClass); // No caso de uma consulta manual, o NSU é o pressent no XML de entrada
                item.ProcessDataId = _filterProcessor.ProcessDataID;
                if (create)
                    _consultService.InsertDestManualConsultItem(item);

                CTeDFeConsultManager.Instance.CreateAndEnqueueNewDFeConsultProcessor(item, job, connection, _filterProcessor.InputFileName);
            }

            return true;
        }
        /// <summary>
        /// MDFe counterpart, called from ProcessFilter only in the central ambient. It has the same
        /// ambient check, NSU padding and element removal. It then goes straight to deserialisation
        /// without ValidateFile, so any request that passes the ambient check and finds a
        /// connection is enqueued.
        /// </summary>
        public bool ProcessPedDFeMDFe(string eXml, IParser parser)
        {
            int ambientKind = ((TorrelioEntryMDFeJobVO)_filterProcessor.TorrelioJob).XMLConfig.AmbientKind;
            XDocument doc = XDocument.Parse(eXml);

            string tpAmb = doc.FindElement("tpAmb").ValueOrDefault();
            if (ambientKind != 0 && ambientKind.ToString() != tpAmb)
            {
                this._log.DebugFormat("Tipo de ambiente do documento DFe {0} difere do ambiente cadastrado no job {1}. O documento DFe será descartado", _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.Name);
                return false;
            }

            if (!eXml.Contains("xmlns")) doc.Root.SetDefaultXmlNamespace("http://www.portalfiscal.inf.br/mdfe");
            if (eXml.Contains("distNSU"))
            {
                var distnsu = doc.FindElement("distNSU").FindChild("ultNSU");
                distnsu.SetValue(distnsu.Value.PadLeft(15, '0'));
            }
            else if (eXml.Contains("consNSU"))
            {
                var consNSU = doc.FindElement("consNSU").FindChild("NSU");
                consNSU.SetValue(consNSU.Value.PadLeft(15, '0'));
            }

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                doc.FindElement("nomeArquivo")?.Remove();
                doc.FindElement("codigoRastreamento")?.Remove();
            }

            Version = doc.FindElement("distDFeInt").Attribute("versao").Value;
            SchemaPath = $"{RegConfig.Instance.EntryDocumentsFolder}\\schemas\\fe\\{Version.Replace(".", "")}\\distDFeInt_v{Version}.xsd";

            var job = parser.TorrelioJob as TorrelioEntryMDFeJobVO;

            var xmlClass = (ConsDistDFeVO)CoreUtil.Deserialize(uUtil.RemoveNamespaceFromXml(doc.ToString()), typeof(ConsDistDFeVO));

            MdfeConnectionVO connection = job.MDFeDfeConnection;

            // When the job has no MDFe DFe connection, falls back to the first MDFe connection
            // registered under UF code "91" for the request's tpAmb.
            if (connection == null)
                connection = this._outputConService.FindAllMdfeConnectionsByUF("91", xmlClass.tpAmb).FirstOrDefault();

            if (connection == null)
            {
                this._log.DebugFormat("Conexão com AMBIENTE NACIONAL com tipo de emissão {0} não encontrada. A consulta será descartada.", xmlClass.tpAmb);
                return true;
            }
            // Verifica se não existe consulta para o nsu
            var item = (DFeConsultVO)_consultService.GetEntryManualConsultObjectbyJobAndCNPJ(job, xmlClass.CNPJ, WSConsultKindEnum.WSDFeConsult);

            bool create = false;
            if (item == null)
            {
                create = true;
                // Vai substituir a conexão que veio no XML
                item = new DFeConsultVO();
                item.CnpjDest = xmlClass.CNPJ;
                item.LastConsultation = DateTime.Now;
                item.JobId = job.id;
            }

            // Verificação de consulta pelo ERP realizada pelo usuário, setando o controle transacional
            bool erpConsult = GeneralSettings.Instance.CentralConfig.IsCentralAmbient && eXml.Contains("<ultNSU") ? true : false;
            item.ERPConsult = GeneralSettings.Instance.CentralConfig.IsCentralAmbient && eXml.Contains("<ERP>true</ERP>") ? true : false;

            item.ConnectionId = connection.id;
            item.ConsultItem = xmlClass;
            item.ManualConsult = true;
            // As in ProcessPedDFeNFe, an ERP request in the central ambient keeps a stored NSU
            // above 0. Otherwise the NSU comes from the XML.
            item.Nsu = erpConsult && item.Nsu > 0 ? item.Nsu : DFeHelper.GetNSUManualConsult(xmlClass);
            item.ProcessDataId = _filterProcessor.ProcessDataID;
            if (create)
                _consultService.InsertDestManualConsultItem(item);

            MDFeDFeConsultManager.Instance.CreateAndEnqueueNewDFeConsultProcessor(item, job, connection, _filterProcessor.InputFileName);

            return true;
        }

        /// <summary>
        /// From the TXT, XML or any other format given, it generates the eXml.
        /// The eXml is a standard xml that eForms uses to process every type of document.
        /// </summary>
        /// <param name="eXmlList">List of converted documents </param>
        private void ConvertData(out List<string> eXmlList, out IParser parserOut)
        {
            // The parser is chosen from the file extension and the job. If there is no parser, the
            // process is marked as Error and FilterException is thrown before anything is parsed.
            IParser parser = GetParser(Path.GetExtension(_filterProcessor.InputFileName), _filterProcessor.TorrelioJob);

            eXmlList = null;

            if (parser == null)
            {
                _filterProcessor.ProcessService.SetProcessStatus(_filterProcessor.ProcessID, NewProcessStatus.Error);
                var msg = $"Erro obtendo parser para o documento: {_filterProcessor.InputFileName} - Job: {_filterProcessor.TorrelioJob.jobName}";
                _log.ErrorFormat(msg);
                throw new FilterException(msg);
            }

            try
            {
                // These three properties are assigned before Parser() is called, and the converted
                // documents are then taken from xmlData.
                parser.TorrelioJob = _filterProcessor.TorrelioJob;
                parser.Document = _filterProcessor.OriginalDocument;
                parser.DocumentPath = _filterProcessor.InputFileName.ToLower();
                
                parser.Parser();
                
                eXmlList = parser.xmlData;

                // An empty result marks the process as Error. For a TXTParser, each conversion
                // error's description is appended to the message.
                if (eXmlList.Count == 0)
                {
                    _filterProcessor.ProcessService.SetProcessStatus(_filterProcessor.ProcessID, NewProcessStatus.Error);
                    var msg = new StringBuilder(string.Format("Erro na conversão do documento: {0}", _filterProcessor.InputFileName));

                    if (parser is TXTParser)
                    {
                        foreach (var error in ((TXTParser)parser).ConversionErrors)
                            msg.AppendLine(string.Format("Detalhes: {0}", error.Description));
                    }

                    _log.Error(msg.ToString());
                    throw new FilterException(msg.ToString());
                }
            }
            catch (Exception ex)
            {
                // The FilterException thrown above for an empty result is caught here too, so it
                // is logged again and rewrapped with the generic conversion message. Status is set
                // to Error again unless the exception is an EFormsException. ped-evt files also
                // get an IntegrationEventRule35 integration process.
                if (!(ex is EFormsException)) _filterProcessor.ProcessService.SetProcessStatus(_filterProcessor.ProcessID, NewProcessStatus.Error);

                if (_filterProcessor.InputFileName.ToLower().Contains("ped-evt"))
                    ERPManager.CreateIntegrationProcess(_filterProcessor, ProcessorEnum.IntegrationEventRule35, NewProcessStatus.NotProcessed);

                var msg = string.Format("Erro conversão do documento: {0}", _filterProcessor.InputFileName);
                _log.Error(msg, ex);
                throw new FilterException(msg, ex);
            }
            finally
            {
                // Assigned in finally so parserOut is set on every exit from the try, including
                // the normal one that ProcessFilter relies on.
                parserOut = parser;
            }
        }
        /// <summary>
        /// Rejects the whole file on the first bad item. A malformed XML, or a 44-character key
        /// whose character at index 34 is outside the set allowed for the job kind, marks the
        /// process as Error and throws FilterException. Keys of other lengths, and job kinds
        /// outside the switch such as CTeOS, skip the character check. Example: in a CTe job a key
        /// with '3' at index 34 is rejected, while '7' passes.
        /// </summary>
        private void CheckFileContent(List<String> eXmlList, IParser parser)
        {
            foreach (var eXml in eXmlList)
            {
                // Fazer a busca do tipo de emissão
                if (!HelperXml.CheckWellFormedness(eXml))
                {
                    var msg = $"XML mal formado. Arquivo: {_filterProcessor.InputFileName} - Job: {_filterProcessor.TorrelioJob.jobName}";
                    _log.Error(msg);

                    _filterProcessor.ProcessService.SetProcessStatus(_filterProcessor.ProcessID, NewProcessStatus.Error);
                    throw new FilterException(msg);
                }
                else
                {

                    // The identifying register's value, stripped of its key prefix, is the
                    // document key. tpEmis holds the whole key here, and only its character at
                    // index 34 is tested.
                    Register register = HelperXml.GetIdentifyRegister(eXml);

                    var tpEmis = register.Value.RemoveDocumentKeyPrefix();

                    if (tpEmis.Length == 44)
                    {
                        switch ((TorrelioJobType)parser.TorrelioJob.kind)
                        {
                            case TorrelioJobType.MDFe:
                                if (!tpEmis.Substring(34, 1).IsEqualsAny("1", "2"))
                                {
                                    string msg = string.Format("Tipo de emissão não permitido: {0}. Arquivo: {1} - Job: {2}", tpEmis.Substring(34, 1), _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);
                                    _log.Error(msg);

                                    _filterProcessor.ProcessService.SetProcessStatus(_filterProcessor.ProcessID, NewProcessStatus.Error);
                                    throw new FilterException(msg);
                                }
                                break;
                            case TorrelioJobType.NFe:
                                if (!tpEmis.Substring(34, 1).IsEqualsAny("1", "2", "3", "4", "5", "6", "7"))
                                {
                                    string msg = string.Format("Tipo de emissão não permitido: {0}. Arquivo: {1} - Job: {2}", tpEmis.Substring(34, 1), _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);
                                    _log.Error(msg);

                                    _filterProcessor.ProcessService.SetProcessStatus(_filterProcessor.ProcessID, NewProcessStatus.Error);
                                    throw new FilterException(msg);
                                }
                                break;
                            case TorrelioJobType.CTe:
                                if (!tpEmis.Substring(34, 1).IsEqualsAny("1", "2", "5", "7", "8"))
                                {
                                    string msg = string.Format("Tipo de emissão não permitido: {0}. Arquivo: {1} - Job: {2}", tpEmis.Substring(34, 1), _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);
                                    _log.Error(msg);

                                    _filterProcessor.ProcessService.SetProcessStatus(_filterProcessor.ProcessID, NewProcessStatus.Error);
                                    throw new FilterException(msg);
                                }
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For entry jobs, fills the ultNSU of consNFeDest requests that lack one with the last NSU
        /// stored for the job and the request's CNPJ. The list strings are edited in place. The
        /// method returns as soon as it meets a consNFeDest request whose ultNSU is already filled.
        /// </summary>
        private void CheckFileUltNSU(List<string> eXmlList, IParser parser)
        {
            if (parser.TorrelioJob is TorrelioEntryJobVO)
            {
                var consultService = (IEntryDestConsultService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EntryDestConsultService);

                for (int i = 0; i < eXmlList.Count; i++)
                {
                    if (eXmlList[i].Contains("consNFeDest"))
                    {
                        var checkNSU = new XmlManipulation().TagSeek(eXmlList[i], "ultNSU");

                        if (!string.IsNullOrWhiteSpace(checkNSU))
                            return;

                        var cnpj = new XmlManipulation().TagSeek(eXmlList[i], "CNPJ");
                        // With a stored NSU of 1500 the element becomes <ultNSU>1500</ultNSU>. An
                        // empty <ultNSU></ultNSU> is replaced; otherwise the element is inserted
                        // just before </consNFeDest>.
                        long nsu = consultService.GetUltSNUbyJobAndCNPJ(parser.TorrelioJob, cnpj);
                        int posicao = eXmlList[i].IndexOf("</consNFeDest>");
                        var xmlultSNU = $"<ultNSU>{nsu}</ultNSU>";

                        if (eXmlList[i].IndexOf("<ultNSU></ultNSU>") > -1)
                            eXmlList[i] = eXmlList[i].Replace("<ultNSU></ultNSU>", xmlultSNU);
                        else
                            eXmlList[i] = eXmlList[i].Insert(posicao, xmlultSNU);
                    }
                }
            }
        }
        /// <summary>
        /// When the DFe setting ConvertFilePedDownToPedDFe is on, each downloadNFe item of an entry
        /// job is turned into a Ped-DFe file and removed from eXmlList, so no process is created
        /// for it here.
        /// </summary>
        private void CheckConversionFilePedDown(List<string> eXmlList, IParser parser)
        {
            // Iterating over a copy lets the loop remove items from eXmlList without disturbing
            // its index. List.Remove deletes the first string equal to the item.
            List<string> eXmlListCopy = new List<string>();
            eXmlListCopy.AddRange(eXmlList);

            if (parser.TorrelioJob is TorrelioEntryJobVO)
            {
                for (int i = 0; i < eXmlListCopy.Count; i++)
                {
                    string xmlProc = eXmlListCopy[i];

                    if (xmlProc.Contains("downloadNFe"))
                    {
                        if (GeneralSettings.Instance.DFeConfig.ConvertFilePedDownToPedDFe)
                        {
                            _log.DebugFormat("O arquivo {0} será descartado e criado um arquivo Ped-DFe para processamento.", _filterProcessor.InputFileName);

                            EventsHelper.GenerateFilePedDFe(xmlProc, (TorrelioEntryJobVO)parser.TorrelioJob);

                            // Remove o elemento da lista que irá processar apenas a conversão quando arquivo eh do tipo PedDown
                            eXmlList.Remove(xmlProc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only NFe confirm and unknown-operation events with a connection can get a status other
        /// than NotProcessed. If a process of the same event type is already Waiting for the log
        /// document, the new one is Aborted. Otherwise it is Waiting when the document has neither
        /// the EntryAuthorized status nor a pending or received knowledge event, and the job
        /// enables automatic knowledge for negatives.
        /// </summary>
        protected override NewProcessStatus GetNewProcessStatus(NewProcessVO process, OutputConnectionVO connection)
        {
            if (connection != null)
            {
                if (process.EventType.IsEqualsAny(EventEnum.NFeOperationConfirm, EventEnum.NFeOperationUnknown))
                {
                    if ((process.LogDocId > 0) && (_filterProcessor.ProcessService.HasProcess(process.LogDocId, EventsHelper.GetEventProcessorTypeByEventType(process.EventType), NewProcessStatus.Waiting)))
                    {
                        return NewProcessStatus.Aborted;
                    }

                    NfeConnectionVO nfeConnection = (NfeConnectionVO)connection;
                    string requestingEvent = EventsHelper.GetTpEventoCode(EventEnum.NFeOperationKnowledge);

                    // Both lookups need a saved log document. With a LogDocId of 0 or below each
                    // is false, so such a document always counts as lacking the knowledge event.
                    bool requestingEventProcessed = process.LogDocId > 0 ? _filterProcessor.LogDocumentService.HasStatus(process.LogDocId, LogDocumentStatusEnum.EntryAuthorized) : false;
                    bool requestingEventPendingOrReceived = process.LogDocId > 0 ? _filterProcessor.EventService.HasPendingOrReceivedEvent(process.LogDocId, EventEnum.NFeOperationKnowledge, 1) : false;

                    if (!requestingEventProcessed && !requestingEventPendingOrReceived)
                    {
                        // Create a Knowledge event and wait for evento to finish
                        if (this.IsToGenerateKnowledge(_filterProcessor.TorrelioJob as TorrelioEntryNFeJobVO, process.EventType))
                        {
                            // 1) Cria uma cópia do Processo do Evento de Negação/Operação Desconhecida com Waiting e cria registro do Processamento
                            // 2) Após isto eh gerado o evento de Ciencia. Quando concluído ele ira processar o Evento de Negação/Operação Desconhecida pendente
                            return NewProcessStatus.Waiting;
                        }
                    }
                }
            }

            return NewProcessStatus.NotProcessed;
        }

        /// <summary>
        /// True only when the job enables AutomaticKnowledgeForNegatives and the event is a confirm
        /// or unknown-operation event.
        /// </summary>
        private bool IsToGenerateKnowledge(TorrelioEntryNFeJobVO entryJob, EventEnum eventType)
        {
            return entryJob.AutomaticKnowledgeForNegatives && eventType.IsEqualsAny(EventEnum.NFeOperationConfirm, EventEnum.NFeOperationUnknown);
        }

        #region Obter conexão de saída (Networks)

        /// <summary>
        /// Precondition: the job is a TorrelioEntryNFeJobVO and chNFe has at least 35 characters. A
        /// shorter key throws ArgumentOutOfRangeException from Substring.
        /// </summary>
        private NfeConnectionVO GetNFeConnection(string eXml, ProcessorEnum procType)
        {
            /*
             * A partir de agora a conexão dos eventos da NFe virão do Job que esta recebendo
             * o arquivo. Isto evitará o problema no centralzao, que como ele
             * processa arquivos de diversos CNPJ não existe uma conexão específica.
             */

            var entryJob = (TorrelioEntryNFeJobVO)_filterProcessor.TorrelioJob;

            XDocument doc = XDocument.Parse(eXml);

            string chNFe = doc.FindElement("chNFe").ValueOrDefault();
            // The emission type is the character at index 34 of the key.
            string tpEmis = chNFe.Substring(34, 1);

            NfeConnectionVO connection = null;

            switch (tpEmis)
            {
                case "6": // SVCAN
                    // For "6" and "7", the job's own contingency connection is preferred, and the
                    // connection ID from the global contingency settings is the fallback.
                    connection = entryJob.SVCANNFeConnection ?? (NfeConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCANNFeConnectionID);
                    break;

                case "7": // SVCRS
                    connection = entryJob.SVCRSNFeConnection ?? (NfeConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCRSNFeConnectionID);
                    break;

                default:
                    {
                        // Any other emission type looks up the connection by event version, the
                        // first two key digits as cUF, and tpAmb. int.Parse throws FormatException
                        // for non-numeric text, and ProcessFilter's catch turns that into an Error
                        // status.
                        string version = doc.FindElement("evento").Attribute("versao").Value;
                        string cUF = chNFe.Substring(0, 2);
                        string tpAmb = doc.FindElement("tpAmb").ValueOrDefault();

                        connection = this._outputConService.FindNfeByCabUFAmbient(version, int.Parse(cUF), int.Parse(tpAmb), procType);
                    }
                    break;
            }

            return connection;
        }

        /// <summary>
        /// Variant for events whose authority code is in cOrgao rather than in the key. Version,
        /// cOrgao and tpAmb select the connection.
        /// </summary>
        private NfeConnectionVO GetNFeConnectionWithcOrgao(string eXml, ProcessorEnum procType)
        {
            XDocument doc = XDocument.Parse(eXml);

            string version = doc.FindElement("evento").Attribute("versao").Value;
            string cOrgao = doc.FindElement("cOrgao").ValueOrDefault();
            string tpAmb = doc.FindElement("tpAmb").ValueOrDefault();

            NfeConnectionVO connection = _outputConService.FindNfeByCabUFAmbient(version, int.Parse(cOrgao), int.Parse(tpAmb), procType);
            return connection;
        }

        /// <summary>
        /// MDFe counterpart, reading the version from eventoMDFe.
        /// </summary>
        private MdfeConnectionVO GetMDFeConnectionWithcOrgao(string eXml, ProcessorEnum procType)
        {
            XDocument doc = XDocument.Parse(eXml);

            string version = doc.FindElement("eventoMDFe").Attribute("versao").Value;
            string cOrgao = doc.FindElement("cOrgao").ValueOrDefault();
            string tpAmb = doc.FindElement("tpAmb").ValueOrDefault();

            MdfeConnectionVO connection = _outputConService.FindMdfeByCabUFAmbient(version, int.Parse(cOrgao), int.Parse(tpAmb), procType);
            return connection;
        }

        /// <summary>
        /// CTe lookup by key. For "7" or "8" at index 34 of chCTe, the contingency connection comes
        /// from a CTeOS or CTe job, with the global settings as fallback. Any other value queries
        /// the connection service with the key's cUF and tpAmb, flagging events of type 110111.
        /// </summary>
        private CteConnectionVO GetCTeConnection(string eXml, string tpEvento)
        {
            XDocument doc = XDocument.Parse(eXml);

            string chCte = doc.FindElement("chCTe").ValueOrDefault();

            string tpEmis = chCte.Substring(34, 1);

            CteConnectionVO connection = null;

            switch (tpEmis)
            {
                case "7": // SVCSP
                    if (this._filterProcessor.TorrelioJob is TorrelioEntryCTeOSJobVO)
                    {
                        TorrelioEntryCTeOSJobVO cteOSJob = (TorrelioEntryCTeOSJobVO)this._filterProcessor.TorrelioJob;
                        connection = cteOSJob.SVCSPConnection ?? (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCSPConnectionID);
                    }
                    else
                    {
                        TorrelioEntryCTeJobVO cteJob = (TorrelioEntryCTeJobVO)this._filterProcessor.TorrelioJob;
                        connection = cteJob.SVCSPConnection ?? (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCSPConnectionID);
                    }
                    break;

                case "8": // SVCRS
                    if (this._filterProcessor.TorrelioJob is TorrelioEntryCTeOSJobVO)
                    {
                        TorrelioEntryCTeOSJobVO cteOSJob = (TorrelioEntryCTeOSJobVO)this._filterProcessor.TorrelioJob;
                        connection = cteOSJob.SVCRSConnection ?? (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCRSConnectionID);
                    }
                    else
                    {
                        TorrelioEntryCTeJobVO cteJob = (TorrelioEntryCTeJobVO)this._filterProcessor.TorrelioJob;
                        connection = cteJob.SVCRSConnection ?? (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCRSConnectionID);
                    }
                    break;
                default:
                    {
                        string version = doc.FindElement("eventoCTe").Attribute("versao").Value;
                        string cUF = chCte.Substring(0, 2);
                        string tpAmb = doc.FindElement("tpAmb").ValueOrDefault();
                        bool cce = tpEvento.Equals("110111");

                        if (this._filterProcessor.TorrelioJob is TorrelioEntryCTeOSJobVO)
                        {
                            TorrelioEntryCTeOSJobVO jobVO = (TorrelioEntryCTeOSJobVO)this._filterProcessor.TorrelioJob;
                            connection = this._outputConService.GetCteOSConnection(jobVO, tpAmb, version, cUF, tpAmb, cce);
                        }
                        else
                        {
                            TorrelioEntryCTeJobVO jobVO = (TorrelioEntryCTeJobVO)this._filterProcessor.TorrelioJob;
                            connection = this._outputConService.GetCteConnection(jobVO, tpAmb, version, cUF, tpAmb, cce);
                        }
                    }
                    break;
            }

            return connection;
        }

        /// <summary>
        /// By-cOrgao variant for CTe events. It passes an empty string where the by-key lookup
        /// passes tpAmb, and it adds the processor type.
        /// </summary>
        private CteConnectionVO GetCTeConnectionWithcOrgao(string eXml, string tpEvento, ProcessorEnum procType)
        {
            XDocument doc = XDocument.Parse(eXml);

            TorrelioEntryJobVO job = (TorrelioEntryJobVO)this._filterProcessor.TorrelioJob;
            string version = doc.FindElement("eventoCTe").Attribute("versao").Value;
            string cOrgao = doc.FindElement("cOrgao").ValueOrDefault();
            string tpAmb = doc.FindElement("tpAmb").ValueOrDefault();
            bool cce = tpEvento.Equals("110111");

            CteConnectionVO connection = null;
            if (job is TorrelioEntryCTeOSJobVO)
            {
                connection = this._outputConService.GetCteOSConnection(job, String.Empty, version, cOrgao, tpAmb, cce, procType);
            }
            else
            {
                connection = this._outputConService.GetCteConnection(job, String.Empty, version, cOrgao, tpAmb, cce, procType);
            }
            return connection;
        }
        #endregion


        #region Validações para eventos

        /// <summary>
        /// Valida se o processador de evento pode ser criado no job, de acordo com as opções de evento marcados no Job. 
        /// Ex: Um Job de saída poderá estar marcangdo operação Desconhecida e não Confirmada, portanto caso chegue uma operação não confirmada no arquivo, 
        /// o evento será descartado.
        /// </summary>
        private bool ValidateEventAllowed(NewProcessVO process, ProcessorEnum eventProcessType, TorrelioEntryJobVO job)
        {
            // Each if can only set the flag for its own pair of generic event type and job kind.
            // An NFe event reaching a CTe job, for example, matches none of them, so the flag
            // stays false.
            bool isEventAllowed = false;
            TorrelioJobType torrelioJobKind = (TorrelioJobType)job.kind;

            if (process.ProcessorType == ProcessorEnum.NFeEvent && torrelioJobKind == TorrelioJobType.NFe)
            {
                // Eventos permitidos de NFe
                isEventAllowed = eventProcessType.IsEqualsAny(ProcessorEnum.NFeOperationConfirmEvent, ProcessorEnum.NFeOperationKnowledgeEvent,
                    ProcessorEnum.NFeOperationNotConfirmedEvent, ProcessorEnum.NFeOperationUnknownEvent, ProcessorEnum.NFeInsuccessEvent,
                    ProcessorEnum.NFeCancelInsuccessEvent, ProcessorEnum.NFeFinancialConciliationEvent, ProcessorEnum.NFeCancelFinancialConciliationEvent,
                    ProcessorEnum.NFePresumedCreditAppropriationEvent, ProcessorEnum.NFeLossOrTheftByAcquirerEvent, ProcessorEnum.NFeDebitAcceptanceByCreditNoteEvent,
                    ProcessorEnum.NFeItemImmobilizationEvent, ProcessorEnum.NFeFuelCreditAppropriationEvent, ProcessorEnum.NFeDependentActivityCreditAppropriationEvent,
                    ProcessorEnum.NFeIBSTransferEvent, ProcessorEnum.NFeCBSTransferEvent, ProcessorEnum.NFeGenericCancellationEvent);
            }
            if (process.ProcessorType == ProcessorEnum.CTeEvent && torrelioJobKind.IsEqualsAny(TorrelioJobType.CTe, TorrelioJobType.CTeOS))
            {
                // Eventos permitidos de CTe
                isEventAllowed = eventProcessType.IsEqualsAny(ProcessorEnum.CTeServiceDeliveryInDisagreementEvent, ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEvent);
            }
            if (process.ProcessorType == ProcessorEnum.MDFeEvent && torrelioJobKind.IsEqualsAny(TorrelioJobType.MDFe))
            {
                // Eventos permitidos de MDFe
                isEventAllowed = eventProcessType.IsEqualsAny(ProcessorEnum.MDFeOperationConfirmEvent);
            }

            if (!isEventAllowed)
            {
                _log.DebugFormat("Evento de {0} do arquivo {1} será bloqueado por tipo de evento não permitido neste tipo de job. Job: {2}", eventProcessType, _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);

                // Called before the integration process and the log message, which both use
                // process.LogDocId.
                VerifyEventProcessLogDocIdAndStatus(process, true);

                ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, ProcessorEnum.IntegrationEventRule33, NewProcessStatus.NotProcessed);
                MessagesManager.InsertLogMessage(_filterProcessor.ProcessID, process.LogDocId, Messages.TipoDoEventoNaoPermitido, StatusMessages.Erro);

                return false;
            }
            return true;
        }
        /// <summary>
        /// Rejects an event when no output connection was found. It logs the version, tpAmb, cOrgao
        /// and emission type that were searched for, and creates an IntegrationEventRule3 process.
        /// </summary>
        private bool ValidateOutputConnection(OutputConnectionVO connection, NewProcessVO process, string xml)
        {
            /* Realiza checagem se foi encontrada saida */
            XDocument doc = XDocument.Parse(xml);

            // The key is chosen in the order chCTe, chMDFe, chNFe, by plain text search of the
            // XML.
            string documentKey = xml.Contains("chCTe") ? doc.FindElement("chCTe").ValueOrDefault() : xml.Contains("chMDFe") ? doc.FindElement("chMDFe").ValueOrDefault() : doc.FindElement("chNFe").ValueOrDefault();

            if (connection == null)
            {
                string version = xml.Contains("chCTe") ? doc.FindElement("eventoCTe").Attribute("versao").Value : xml.Contains("chMDFe") ? doc.FindElement("eventoMDFe").Attribute("versao").Value : doc.FindElement("evento").Attribute("versao").Value;
                string tpAmb = doc.FindElement("tpAmb").ValueOrDefault();
                string tpEmis = documentKey.Substring(34, 1);
                string cOrgao = doc.FindElement("cOrgao").ValueOrDefault(); // Órgão ou UF

                _log.DebugFormat("O Arquivo {0} com a chave {1} processado no job {2} será bloqueado, pois não foi possível localizar uma conexão de saída cadastrada com os seguintes dados: Versão: {3}, Tipo de ambiente: {4}, cOrgão: {5}, Tipo de emissão: {6}.", _filterProcessor.InputFileName, documentKey, _filterProcessor.TorrelioJob.jobName, version, tpAmb, cOrgao, tpEmis);

                VerifyEventProcessLogDocIdAndStatus(process, true);

                ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, ProcessorEnum.IntegrationEventRule3, NewProcessStatus.NotProcessed);
                MessagesManager.InsertLogMessage(_filterProcessor.ProcessID, process.LogDocId, Messages.CadastroDeConexaoDeSaidaInexistente, StatusMessages.Erro);

                return false;
            }
            else
            {
                _log.DebugFormat("O Arquivo {0} com a chave {1} será processado no job {2} com conexão de saída: {3}", _filterProcessor.InputFileName, documentKey, _filterProcessor.TorrelioJob.jobName, connection.name);

                return true;
            }
        }
        /// <summary>
        /// Checks the event ID in the decompressed document for the three generic event types;
        /// other processor types always pass. An invalid ID saves the process at once with Error
        /// status and LogDocId -1, writes a filter log entry and creates an IntegrationEventRule32
        /// process. The item is then kept out of the batch.
        /// </summary>
        private bool ValidateEventID(NewProcessVO process)
        {
            bool isValidEventId = true;

            switch (process.ProcessorType)
            {
                case ProcessorEnum.NFeEvent: isValidEventId = EventsHelper.IsValidNFeEventID(process.DocumentDeCompressed); break;
                case ProcessorEnum.CTeEvent: isValidEventId = EventsHelper.IsValidCTeEventID(process.DocumentDeCompressed); break;
                case ProcessorEnum.MDFeEvent: isValidEventId = EventsHelper.IsValidMDFeEventID(process.DocumentDeCompressed); break;
            }

            if (!isValidEventId)
            {
                _log.DebugFormat("Arquivo {0} será bloqueado porque o ID do evento está inválido. Job: {1}", _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);

                process.LogDocId = -1;
                process.Status = NewProcessStatus.Error;
                // A CTeEvent is stored as CTeServiceDeliveryInDisagreementEvent, while NFe and
                // MDFe events keep their generic type.
                process.ProcessorType = process.ProcessorType == ProcessorEnum.CTeEvent ? ProcessorEnum.CTeServiceDeliveryInDisagreementEvent : process.ProcessorType;
                _filterProcessor.ProcessService.AddProcess(process);

                Register register = HelperXml.GetIdentifyRegister(process.DocumentDeCompressed);
                var realKey = register.Value.RemoveDocumentKeyPrefix();

                LogFilterDocumentVO logFilter = new LogFilterDocumentVO
                {
                    Jobid = process.JobID,
                    Process = process,
                    ProcessId = process.ProcessID,
                    FileName = _filterProcessor.InputFileName,
                    DocumentNumber = !string.IsNullOrWhiteSpace(realKey) ? System.Convert.ToInt32(DocKeyHelper.GetDocumentNumberFromDocumentKey(realKey)) : (int?)null,
                    Serie = !string.IsNullOrWhiteSpace(realKey) ? System.Convert.ToInt16(DocKeyHelper.GetSerieFromDocumentKey(realKey)) : (short?)null,
                    FilterDate = DateTime.Now,
                    Message = "ID do evento inválido"

                };

                _filterProcessor.LogDocumentService.InsertLogFilterMessage(logFilter, _filterProcessor.TorrelioJob.kind);
                ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, ProcessorEnum.IntegrationEventRule32, NewProcessStatus.NotProcessed);

                return false;
            }

            return true;
        }
        /// <summary>
        /// Detects an event the ERP sent again, which requires a saved log document and a pending
        /// or received event of the same type and sequence number. It then logs a message and
        /// creates an IntegrationEventRule16 process when the NFe job's IntegrateManifestResend is
        /// on, or IntegrationEventRule15 otherwise. Both branches return false.
        /// </summary>
        private bool ValidateResendEvent(NewProcessVO process)
        {
            if (process.LogDocId > 0 && _filterProcessor.EventService.HasPendingOrReceivedEvent(process.LogDocId, process.EventType, process.EventSequentialNumber))
            {
                _log.DebugFormat("Evento de {0} reenviado pelo ERP: Documento: {1} - Sequencial: {2}", process.EventType, process.DocumentKey, process.EventSequentialNumber);

                MessagesManager.InsertLogMessage(_filterProcessor.ProcessID, process.LogDocId, Messages.EventoReenviadoPeloERP, StatusMessages.Erro, MessageType.Document);

                // Tratamento para cenários em que a manifestação de ciência é enviada por outro meio e também pelo
                // Portal da Fazenda; se a ciência for enviada e em seguida a confirmação da operação, haverá problema
                // por conta da Fazenda não permitir ciência após uma confirmação.
                if (_filterProcessor.TorrelioJob is TorrelioEntryNFeJobVO && ((TorrelioEntryNFeJobVO)_filterProcessor.TorrelioJob).IntegrateManifestResend)
                {
                    ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, ProcessorEnum.IntegrationEventRule16, NewProcessStatus.NotProcessed);
                    return false;
                }
                else
                {
                    ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, ProcessorEnum.IntegrationEventRule15, NewProcessStatus.NotProcessed);
                    return false;
                }
            }

            return true;
        }

        #endregion


        #region Validações para Consultas

        /// <summary>
        /// tpConsulta 9 and 10 are always accepted, while 11 and 12 are accepted only in the
        /// central ambient. For example, 11 outside the central ambient creates an
        /// EntryERPIntegrationRejectRule37 process and returns false.
        /// </summary>
        private bool ValidateConsultType(NewProcessVO process)
        {
            string tpConsulta = new XmlManipulation().TagSeek(process.DocumentDeCompressed, "tpConsulta");
            bool validation = tpConsulta.IsEqualsAny("9", "10") || (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && tpConsulta.IsEqualsAny("11", "12"));

            if (!validation)
            {
                _log.DebugFormat("Arquivo de consulta {0} do documento {1} possui tipo de consulta inválido: {2}", _filterProcessor.InputFileName, process.DocumentKey, tpConsulta);

                ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, ProcessorEnum.EntryERPIntegrationRejectRule37, NewProcessStatus.NotProcessed);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Cria objeto e salva na tabela tb_sefaz_status_consult. Somente para consultas CTe e NFe
        /// </summary>
        /// <param name="newProcessVO"></param>
        private void ProcessSefazStatusConsult(NewProcessVO newProcessVO)
        {
            // The CNPJ is taken from the job name and split into its string, base, order and
            // check-digit parts for the row.
            CNPJCPFAlfanumerico cnpj = HelperXml.GetParamsCNPJAlfa(_filterProcessor.TorrelioJob.GetCnpjFromJobName);

            // Cria objeto e salva na tabela tb_sefaz_status_consult
            SefazStatusConsultVO consult = new SefazStatusConsultVO
            {
                KindFilial = (short)_filterProcessor.TorrelioJob.kind,
                DocumentKey = newProcessVO.DocumentKey,
                RetXml = null,
                FileName = newProcessVO.FileName,
                Tracking = newProcessVO.Tracking,
                Status = SefazStatusConsultEnum.Pending,
                CNPJStr = cnpj.CnpjStr,
                CNPJBase = cnpj.CnpjBase,
                CNPJOrdem = cnpj.CnpjOrdem,
                CNPJDV = (int?)cnpj.CnpjDv
            };

            // The row starts as Pending with no RetXml. Within this class, the certificate failure
            // branch in ProcessFilter is what later sets it to Finished.
            _filterProcessor.ProcessService.InsertSefazStatusConsult(consult);
        }

        #endregion

        #region Funções Utilitárias

        /// <summary>
        /// Validates an XDocument against the XSD at schemaPath and returns false instead of
        /// throwing. The schema is added under the root element's namespace, which is why the
        /// ProcessPedDFe* methods set a default namespace first.
        /// </summary>
        private bool ValidateFile(XDocument xml, string schemaPath)
        {
            FileItem file = new FileItem();

            file.FileName = _processorVO.InputFileName;
            file.Origin = OriginKindEnum.FileSystem;
            file.XmlContent = xml.ToString();
            file.SchemaPath = schemaPath;
            file.RejectReason = RejectMessages.InvalidSchema;

            try
            {
                // Carrega os parâmetros do documento
                _log.DebugFormat("Iniciando validação do arquivo: {0} ", _processorVO.InputFileName);
                // LoadValues reads the document parameters into the FileItem. A failure here, or
                // while loading the schema, reaches the outer catch.
                file.LoadValues();

                XmlSchemaSet schemaSet = new XmlSchemaSet();
                schemaSet.Add(xml.Root.Name.Namespace.ToString(), schemaPath);

                try
                {
                    XDocument original = null;

                    // In the central ambient, the ERP element of a distDFeInt document is removed
                    // from xml before validation. A parsed copy taken beforehand is held in
                    // original.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && xml.ElementExists("distDFeInt") && xml.ElementExists("ERP"))
                    {
                        original = XDocument.Parse(xml.ToString());
                        xml.FindElement("ERP").Remove();
                    }

                    // With no event handler, Validate throws on the first schema error, which the
                    // inner catch logs and turns into false.
                    xml.Validate(schemaSet, null);

                    if (original != null)
                        xml = original;

                    _log.DebugFormat("Documento {0} com schema válido", file.FileName);
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Documento {0} com Schema Inválido. Detalhes: {1}", file.FileName, HelperXml.FormatExceptionMsg(ex));
                    return false;
                }
                finally
                {
                    schemaSet = null;
                }

                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro validando o documento {0} Detalhes: {1}", file.FileName, HelperXml.FormatExceptionMsg(ex));
                return false;
            }
        }

        // Overrider criado para não processar erro do filtro de entrada como Filterexception
        public override void Recovery(Exception ex)
        {
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Fixed processor name for this type.
        /// </summary>
        public override string Name
        {
            get { return "EntryFilterProcessor"; }
        }

        #endregion
    }

    #endregion
}
