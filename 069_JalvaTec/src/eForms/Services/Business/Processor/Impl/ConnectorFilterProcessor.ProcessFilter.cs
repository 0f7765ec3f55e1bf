/*
 * Converts one input document into zero or more specific processes, validates each one, stores the
 * survivors and routes the processors built from them to queues. The document is read from the
 * ".filter" file or from the stored process, split into items by ConvertData and its parser, then
 * enriched. Each item becomes a NewProcessVO that passes type-specific checks: events, contingency
 * series, reprocessing of an NFe, previous key, UF, pending document and certificate signing.
 * Items that pass are persisted in one AddProcess call, PIX requests are handled, and processors
 * are built and enqueued. The processor data in _filterProcessor is overwritten per item while
 * processors are built, and ProcessorData.WaitingPendingProcess turns off most debug logging once
 * this filter has been put back in the queue.
 */
namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    using JalvaTec.eForms.Remoting;
    using JalvaTec.eForms.Services.Business.Integration;
    using JalvaTec.eForms.Services.Business.LogDocument;
    using JalvaTec.eForms.Services.Business.MDFeConsultNotClosed;
    using JalvaTec.eForms.Services.Business.Process;
    using JalvaTec.eForms.Services.Business.Processor.Core;
    using JalvaTec.eForms.Services.Business.SefazStatusConsult;
    using JalvaTec.eForms.Services.Util;
    using JalvaTec.eFormsMessages;
    using JalvaTec.Security;
    using JalvaTec.Services.Business.Processor.Core;
    using JalvaTec.Services.Business.Processor.Impl;
    using JalvaTec.Services.Business.Process;
    using JalvaTec.Services.Business.LogDocument;
    using JalvaTec.Services.Business.TorrelioJob;
    using JalvaTec.Services.Util;
    using JalvaTec.Util;
    using Oblato.Parser;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using JalvaTec.eForms.Services.Util;
    using log4net;
    using System.Xml.Serialization;
    using System.Xml.Linq;
    using JalvaTec.eForms.VO.Connection;
    using MissingCertificateException = JalvaTec.eForms.VO.MissingCertificateException;
    using JalvaTec.eForms.Util;
    using JalvaTec.eForms.Services.Business.Processor.Impl;
    using JalvaTec.eForms.VO.Connection.OutputConnection;
    using JalvaTec.eForms.VO.Job;
    using JalvaTec.eForms.Services.Business.Events;
    using JalvaTec.eForms.Core;
    using System.Net.Http;
    using System.IO;
    using System.Threading;
    using System.Net.Http.Headers;
    using JalvaTec.eForms.Services.Business.TorrelioJob;
    using BusinessException = eForms.VO.BusinessException;
    using JalvaTec.eForms.EntryDocuments;
    using JalvaTec.eForms.Services.Business.Pix;
    using ClosedXML.Excel;

    /// <summary>
    /// Classe que implementa o conector
    /// </summary>
    public partial class ConnectorFilterProcessor : JalvaTec.Services.Business.Processor.Impl.FilterProcessor
    {
        /// <summary>
        /// Sobrecarga em cima do padrao de processamento
        /// </summary>
        protected override void ProcessFilter()
        {
            string Arquivo = _filterProcessor.InputFileName;
            // WaitingPendingProcess is set to true only when an MDFe event is re-queued further
            // down, so later passes of the same filter skip the progress logs guarded by this
            // flag.
            if (!ProcessorData.WaitingPendingProcess) _log.DebugFormat("Iniciando conversão do documento {0} - Job: {1} ", _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);
            // The working file is the input name plus ".filter". It is read only when no document
            // is loaded yet and the input is not from the database, and it is deleted near the end
            // under the same database-input condition.
            _inputFileName = Arquivo + ".filter";

            // A document already present in OriginalDocument is reused as is, so the file or
            // database read happens only on the first pass.
            if (string.IsNullOrEmpty(_filterProcessor.OriginalDocument))
            {
                if (!_filterProcessor.FromDBInput)
                {
                    // FileInfo.Length throws FileNotFoundException when the file is missing. An
                    // empty file is rejected here, before the try block, so the outer catch does
                    // not run and no integration process is created for it.
                    var ArquivoTamanho = new System.IO.FileInfo(_inputFileName).Length;
                    if (ArquivoTamanho == 0)
                    {
                        InsertLog(_filterProcessor, MessageFactory.Geral.GetMessage(Messages.E0121.GetHashCode()));
                        string mensagem = "Arquivo vazio documento: " + Arquivo;
                        _log.Error(mensagem);
                        throw new FilterException(mensagem);
                    }

                    // Form jobs are read with ReadSplFile and every other job with ReadFile, both
                    // using the job's configured encoding. The text is then decompressed before it
                    // becomes the original document.
                    var EncodeTipo = FileManagement.getEncode(_filterProcessor.TorrelioJob.EncodeType);
                    string Linhas = _filterProcessor.TorrelioJob is JalvaTec.Services.Business.TorrelioJob.TorrelioFormJobVO ? JalvaTec.Util.uIO.ReadSplFile(_inputFileName, EncodeTipo) : JalvaTec.Util.uIO.ReadFile(_inputFileName, EncodeTipo);

                    _filterProcessor.OriginalDocument = JalvaTec.Util.Compression.DeCompress(Linhas);
                }
                else
                {
                    // For database input the original document comes from the stored process found
                    // by ProcessID, not from a file.
                    _filterProcessor.OriginalDocument = _filterProcessor.ProcessService.GetProcessWithoutLogDocument(_filterProcessor.ProcessID).OriginalDocument;
                }
            }

            bool alterouProcessoOriginalParaCodigo13 = false;
            // The name check ignores case, and prefixes are removed from the document whether it
            // was read from the file or from the database.
            if (Arquivo.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
            {
                _filterProcessor.OriginalDocument = HelperXml.RemovePrefixesFromXml(_filterProcessor.OriginalDocument);
            }

            // A name containing "ped-print." anywhere, in any case, takes a separate output path
            // and skips conversion and process creation entirely.
            if (Arquivo.IndexOf("ped-print.", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                ProcessOutputPedPrint();
                return;
            }

            List<string> conteudo;
            JalvaTec.Services.Parser.IParser parser;

            // When ConvertData returns false, the method only logs and stops. Nothing is persisted
            // and the working file is left in place.
            if (!ConvertData(_filterProcessor, out conteudo, out parser))
            {
                _log.DebugFormat("Finalizando conversão do documento {0} - Job: {1} ", _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);
                _log.DebugFormat("Final do processamento do documento {0} - processo {1} - Job: {2}", _filterProcessor.InputFileName, _filterProcessor.RegistryProcessID, _filterProcessor.TorrelioJob.jobName);
                return;
            }

            // These enrichment steps run on the whole converted list before any process is
            // created, so every item already carries the extra document data, B2B recipient data,
            // additional data and autXml changes.
            CheckFileContent(conteudo, parser);
            AddExtraDocData(conteudo);
            AddAdditionlDataB2BDest(_filterProcessor.TorrelioJob, conteudo, parser);
            AddAdditionalData(_filterProcessor.TorrelioJob, conteudo, parser);
            AddAutXml(_filterProcessor.TorrelioJob, conteudo, parser);

            if (!ProcessorData.WaitingPendingProcess)
            {
                _log.DebugFormat("Finalizando conversão do documento {0} - Job: {1} ", _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);
                _log.DebugFormat("Iniciando criação dos {0} processos do documento: {1}", conteudo.Count, _filterProcessor.InputFileName);
            }

            // especificos gathers the items that pass every check, and processors is filled from
            // it only after all of them are persisted.
            var processors = new List<IProcessor>();
            var especificos = new List<NewProcessVO>();

            // tmpXml is used only to read the tpEmis tag of CTe documents after persistence.
            var tmpXml = new XmlManipulation();

            // Any exception escaping this block, including the one rethrown from the certificate
            // handler, is caught at the end, logged, turned into an IntegrationSendRule10
            // integration process and wrapped in a FilterException.
            try
            {

                // RECOPI content is accepted only for NFe jobs. For any other job the
                // BusinessException reaches the outer catch. On success, ProcessRecopi handles the
                // whole list and the method ends without creating specific processes.
                if (parser.ProcessorType == ProcessorEnum.NFERecopi)
                {
                    //Invalidando recopi em B2B e B2BPED
                    if (!(_filterProcessor.TorrelioJob is TorrelioNfeJobVO)) throw new JalvaTec.eForms.VO.BusinessException("Tipo de job não permitido para arquivos RECOPI");
                    ProcessRecopi(conteudo);
                    return;
                }
                else if (parser.ProcessorType == ProcessorEnum.NFeServiceStatus)
                {
                    if (!(_filterProcessor.TorrelioJob is TorrelioNfeJobVO))
                    {
                        throw new JalvaTec.eForms.VO.BusinessException("Tipo de filial não habilitada para consulta de status de serviço da SEFAZ.");
                    }
                    // Service status content is handled entirely by ProcessSefazServiceStatus.
                    // Only the working file is removed afterwards, and nothing else is persisted.
                    ProcessSefazServiceStatus(conteudo);

                    if (!_filterProcessor.FromDBInput)
                    {
                        if (File.Exists(_inputFileName))
                            File.Delete(_inputFileName);
                    }
                    return;
                }
                else if ((parser.ProcessorType == ProcessorEnum.NFeConsult
                    || parser.ProcessorType == ProcessorEnum.MDFeConsult)
                && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    // In the central environment, NFe and MDFe consult items containing the exact
                    // text "<tpConsulta>11</tpConsulta>" also get a SEFAZ status consult. These
                    // branches do not return, so the same items still go through the main loop
                    // below.
                    foreach (string fileContent in conteudo)
                    {
                        if (fileContent.Contains("<tpConsulta>11</tpConsulta>"))
                        {
                            ProcessSefazStatusConsult(fileContent, parser.ProcessorType);
                        }
                    }
                }
                else if (parser.ProcessorType == ProcessorEnum.MDFeConsultDocNotClosed
                && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    // Every item of a not-closed MDFe consult is registered here in the central
                    // environment, then continues into the main loop like the others.
                    foreach (string fileContent in conteudo)
                    {
                        ProcessMDFeConsultDocNotClosed(fileContent);
                    }
                }

                foreach (string conteudoArquivo in conteudo)
                {
                    // A local copy is needed because RemoveAddField changes its argument by ref,
                    // and the loop variable cannot be passed by ref.
                    string conteudoPedArquivo = conteudoArquivo;

                    if (InvalidPedAbort(conteudoPedArquivo))
                    {
                        continue;
                    }

                    if (!ProcessorData.WaitingPendingProcess) _log.DebugFormat("Criando processo específico do documento {0}", _filterProcessor.InputFileName);
                    // Additional fields are stripped only when the literal "<CampoAdicional>" tag
                    // is present.
                    if (conteudoPedArquivo.IndexOf("<CampoAdicional>") > -1)
                    {
                        uUtil.RemoveAddField(ref conteudoPedArquivo);
                    }

                    ProcessorEnum processType;
                    // For events, especific.ProcessorType holds the generic NFeEvent or MDFeEvent,
                    // while processType holds the specific event kind used by the validations. The
                    // two are reconciled just before the item is kept.
                    NewProcessVO especific = CreateSpecificProcess(conteudoPedArquivo, out processType, parser, _filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection);

                    // The filter's ExtraDoc replaces the item's value only when it is non-empty.
                    if (!string.IsNullOrEmpty(_filterProcessor.ExtraDoc))
                        especific.ExtraDoc = _filterProcessor.ExtraDoc;

                    if (especific.ProcessorType == ProcessorEnum.NFERecopi)
                    {
                        ProcessRecopi(conteudo);
                    }

                    if (!ProcessorData.WaitingPendingProcess) _log.DebugFormat("Procurando processo de B2B para os cancelamentos. Documento {0}", especific.DocumentKey);
                    // The B2B searches for cancellations and for correction letters run for every
                    // item. The debug line before the second search is the only part limited to
                    // the listed types.
                    SearchAutomaticallyB2BForCancel(especific, processType);

                    if (especific.ProcessorType.IsEqualsAny(new[]
                        {
                                ProcessorEnum.NFeEvent,ProcessorEnum.NFeCCe, ProcessorEnum.NFeSend
                        })) _log.DebugFormat("Procurando processo de B2B para a carta de correção. Documento {0}", especific.DocumentKey);

                    SearchAutomaticallyB2BForCCe(especific, processType);

                    // The date and tag adjustments below run before any check that can discard the
                    // item, so discarded items have also gone through them.
                    ChangeDocumentDate(especific);
                    GenerateDateHourOut(especific);

                    if (especific.ProcessorType.IsEqualsAny(new[]
                            {
                                ProcessorEnum.NFeSend, ProcessorEnum.MDFeSend
                            }))
                        RemovePreConfiguredTags(especific);

                    SetErpControlValue(especific);

                    // Form items whose XmlData body is empty or malformed are dropped with an
                    // error log, and the remaining items are still processed.
                    if (parser.TorrelioJob is TorrelioFormJobVO)
                    {
                        _log.Debug("Validando conteúdo do XmlData");

                        if (HelperXml.IsFormBodyEmpty(conteudoPedArquivo))
                        {
                            _log.ErrorFormat("XmlData sem conteúdo, com erro na conversão ou com formação incorreta - Será descartado - Arquivo: {0}", _processorVO.InputFileName);
                            continue;
                        }
                    }
                    if (especific.ProcessorType == ProcessorEnum.BoletoNFe)
                    {
                        if (!ValidatePedBoleto(especific))
                        {
                            continue;
                        }
                    }
                    // NFe events must pass five checks in order: allowed, already registered (the
                    // output connection is cast to NfeConnectionVO), sequence number, CNPJ and,
                    // only for delivery receipt events, content. The first failure skips the item.
                    if (especific.ProcessorType == ProcessorEnum.NFeEvent)
                    {
                        _log.DebugFormat("Validando eventos permitidos. Documento {0}", especific.DocumentKey);
                        if (!ValidateEventAllowed(especific, processType))
                        {
                            continue;
                        }
                        _log.DebugFormat("Validando evento registrado. Documento {0}", especific.DocumentKey);
                        if (!ValidateEventRegistered(
                            (NfeConnectionVO)_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection,
                            especific, processType))
                        {
                            continue;
                        }
                        _log.DebugFormat("Validando sequencial de evento. Documento {0}", especific.DocumentKey);
                        if (!ValidateEventSequentialNumber(especific, processType))
                        {
                            continue;
                        }
                        _log.DebugFormat("Validando CNPJ do evento. Documento {0}", especific.DocumentKey);
                        if (!ValidateDFeEventCNPJ(especific, processType))
                        {
                            continue;
                        }
                        if (processType.IsEqualsAny(new[]
                            {
                                ProcessorEnum.NFeDeliveryReceiptEvent
                            }) &&
                        !ValidateContentDeliveryReceiptEvent(especific))
                        {
                            continue;
                        }
                    }
                    // MDFe events are checked here only for permission and sequence. The further
                    // MDFe event check happens later and only outside the central environment.
                    if (especific.ProcessorType == ProcessorEnum.MDFeEvent)
                    {
                        if (!ValidateEventAllowed(especific, processType))
                        {
                            continue;
                        }
                        if (!ProcessorData.WaitingPendingProcess) _log.DebugFormat("Validando sequencial de evento. Documento {0}", especific.DocumentKey);

                        if (!ValidateEventSequentialNumber(especific, processType))
                        {
                            continue;
                        }
                    }

                    // Jobs with UseOnlyFormsOutput skip this whole block, including contingency,
                    // reprocessing, previous key, UF, pending document and certificate checks, so
                    // their items go straight to being kept.
                    if (!_filterProcessor.TorrelioJob.UseOnlyFormsOutput)
                    {
                        if (especific.ProcessorType.IsEqualsAny(new[]
                        {
                                ProcessorEnum.NFeSend, ProcessorEnum.CTeSend, ProcessorEnum.MDFeSend
                            }))
                        {
                            _log.DebugFormat("Validando série de contingência reservada. Documento {0}", especific.DocumentKey);
                            if (!ValidateContingencySerie(especific))
                            {
                                continue;
                            }
                        }

                        // documentoNormal becomes false when the reprocessing branch below handles
                        // the item. The previous-key validation is then skipped.
                        bool documentoNormal = true;

                        // Valida se o documento foi reprocessado e já possui autorização, evitando assim nova emissão
                        // sem a necessidade de limpar o repositório.
                        if (especific.ProcessorType == ProcessorEnum.NFeSend)
                        {
                            // The existing log document ID is taken from the item when it is
                            // positive; otherwise it is looked up by job and document key, and a
                            // result of zero or less disables the reprocessing branch.
                            var documentoId = especific.LogDocId > 0 ? especific.LogDocId : _filterProcessor.LogDocumentService.FindLogDocumentIDByKey(especific.JobID, especific.DocumentKey);

                            var documents = _filterProcessor.LogDocumentService.FindAllLogDocumentBySemanticKey(especific.JobID, especific.DocumentKey, false);
                            if (documents.Any())
                            {
                                //valida se o número da nota é igual ao da primeira autorizada. Utilizado para validar numeração duplicada.
                                var ehMesmoNumero = documents.OrderBy(x => x.DocumentId).FirstOrDefault().DocumentKey.RemoveDocumentKeyPrefix().Substring(34, 1) == especific.DocumentKey.RemoveDocumentKeyPrefix().Substring(34, 1);

                                if ((documentoId > 0 && _filterProcessor.LogDocumentService.HasRelatedDocument(documentoId)) && ehMesmoNumero)
                                {
                                    _log.DebugFormat("Validando reprocessamento do documento {0} que já foi automatizado", especific.DocumentKey);
                                    // The last ID in the parent's related-document list is the one
                                    // whose statuses decide the outcome. LastOrDefault gives 0
                                    // when the list is empty.
                                    var parentId = _filterProcessor.LogDocumentService.GetParentId(documentoId);
                                    var documentsRelationated = _filterProcessor.LogDocumentService.GetAllRelatedDocumentsByParentId(parentId);
                                    var relatedDocumentId = documentsRelationated.LastOrDefault();

                                    // The branch continues only when that related document has
                                    // none of the listed final statuses: authorized, cancelled,
                                    // forbidden, nullified or printed variants.
                                    if (!_filterProcessor.LogDocumentService.HasStatus(relatedDocumentId,
                                        LogDocumentStatusEnum.Authorized,
                                        LogDocumentStatusEnum.AuthorizedOutOfDate,
                                        LogDocumentStatusEnum.Cancelled,
                                        LogDocumentStatusEnum.CancelledOutOfDate,
                                        LogDocumentStatusEnum.Forbidden,
                                        LogDocumentStatusEnum.Nullify,
                                        LogDocumentStatusEnum.PrintedInFS,
                                        LogDocumentStatusEnum.PrintedInFSDA,
                                        LogDocumentStatusEnum.PrintedInOffline))
                                    {

                                        // The statuses of the related document are scanned in
                                        // order, and the first one of kind Rejected, SchemaFail,
                                        // EPECRejected or Duplicated with a positive CStat decides
                                        // the outcome. Statuses with CStat of zero or less are
                                        // ignored.
                                        List<LogDocumentStatusVO> statuses = _filterProcessor.LogDocumentService.FindAllLogDocumentStatusById(relatedDocumentId);
                                        foreach (LogDocumentStatusVO status in statuses)
                                        {
                                            if (status.Kind.IsEqualsAny(LogDocumentStatusEnum.Rejected,
                                                LogDocumentStatusEnum.SchemaFail,
                                                LogDocumentStatusEnum.EPECRejected, LogDocumentStatusEnum.Duplicated))
                                            {
                                                if (status.CStat <= 0)
                                                {
                                                    continue;
                                                }

                                                // A CStat of 204, 485, 573 or 999, or any
                                                // EPECAuthorized status on the document, switches
                                                // the item to the previous log document and raises
                                                // the flag that later rewrites the stored original
                                                // document in database-input mode.
                                                if (status.CStat.IsEqualsAny(204, 485, 573, 999)
                                                    ||
                                                    statuses.Any(x => x.Kind == LogDocumentStatusEnum.EPECAuthorized))
                                                {
                                                    LogDocumentVO doc = _filterProcessor.LogDocumentService.FindLogDocumentById(relatedDocumentId);
                                                    ChangeProcessByPreviousDocument(especific, doc);
                                                    alterouProcessoOriginalParaCodigo13 = true;
                                                    especific.LogDoc = doc;
                                                }
                                                else
                                                {
                                                    // Otherwise the current log document is made visible
                                                    // and every other related document is hidden. The
                                                    // log document is then re-inserted as SendPendency
                                                    // under documentoId, its aborted send and return
                                                    // statuses are removed, and the related-document
                                                    // links are deleted last.
                                                    _filterProcessor.LogDocumentService.SetHidden(documentoId, false);

                                                    foreach (long itemDocumentRelationated in documentsRelationated.Where(x =>
                                                        !x.Equals(documentoId)))
                                                    {
                                                        _filterProcessor.LogDocumentService.SetHidden(itemDocumentRelationated, true);
                                                    }

                                                    especific.LogDoc.DocumentId = documentoId;
                                                    _filterProcessor.LogDocumentService.InsertLogDocument(especific.LogDoc, true, LogDocumentStatusEnum.SendPendency);
                                                    _filterProcessor.LogDocumentService.RemoveLogMessageStatus(documentoId,
                                                        LogDocumentStatusEnum
                                                            .ReturnAborted);

                                                    _filterProcessor.LogDocumentService.RemoveLogMessageStatus(documentoId,
                                                        LogDocumentStatusEnum
                                                            .SendAborted);

                                                    _filterProcessor.LogDocumentService.DeleteAllRelatedDocumentByLogDocId(documentsRelationated);
                                                }

                                                // Whichever branch ran, only the first qualifying
                                                // status is acted on, and the normal previous-key
                                                // validation is skipped for this item.
                                                documentoNormal = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (documentoNormal)
                        {
                            // Outside the central environment, the previous-key check covers
                            // sends, cancels, consults and events. In the central environment only
                            // NFe and MDFe sends are checked. Adjust processes use their own
                            // check, whose result does not skip the item.
                            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            {
                                if (especific.ProcessorType.IsEqualsAny(new[]
                            {
                                ProcessorEnum.NFeCancel, ProcessorEnum.CTeCancel, ProcessorEnum.NFeCancelOrInut, ProcessorEnum.CTeCancelOrInut, ProcessorEnum.NFeConsult,
                                ProcessorEnum.CTeConsult, ProcessorEnum.NFeSend, ProcessorEnum.CTeSend, ProcessorEnum.MDFeSend, ProcessorEnum.MDFeConsult,
                                ProcessorEnum.NFeEvent, ProcessorEnum.MDFeEvent
                            }))
                                {
                                    if (!ProcessorData.WaitingPendingProcess) _log.DebugFormat("Validando se chave de acesso diverge da anterior. Documento {0}", especific.DocumentKey);
                                    if (!ValidatePreviousDocumentKey(especific, processType, ref alterouProcessoOriginalParaCodigo13))
                                    {
                                        continue;
                                    }
                                }
                                else if (especific.ProcessorType.IsEqualsAny(new[]
                                {
                                ProcessorEnum.NFeAdjust, ProcessorEnum.MDFeAdjust
                                }))
                                {
                                    if (!ProcessorData.WaitingPendingProcess) _log.DebugFormat("Validando se chave de acesso diverge da anterior para processo de Ajuste. Documento {0}", especific.DocumentKey);
                                    ValidatePreviousDocumentKeyForAdjust(especific);
                                }
                            }
                            else
                            {
                                if (especific.ProcessorType.IsEqualsAny(new[]
                            {
                                ProcessorEnum.NFeSend, ProcessorEnum.MDFeSend
                                }))
                                {
                                    if (!ProcessorData.WaitingPendingProcess) _log.DebugFormat("Validando se chave de acesso diverge da anterior. Documento {0}", especific.DocumentKey);
                                    
                                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && especific.ProcessorType.IsEqualsAny(new[] { ProcessorEnum.MDFeSend }))
                                    {
                                        // A central MDFe send is skipped when
                                        // VerifyIfPreviousDocumentIsProcessing reports that the
                                        // previous document is still being processed.
                                        if(VerifyIfPreviousDocumentIsProcessing(especific)) continue;
                                    }

                                    if (!ValidatePreviousDocumentKey(especific, processType, ref alterouProcessoOriginalParaCodigo13))
                                    {
                                        continue;
                                    }
                                }
                                else if (especific.ProcessorType.IsEqualsAny(new[]
                                {
                                    ProcessorEnum.NFeAdjust, ProcessorEnum.MDFeAdjust
                                }))
                                {
                                    if (!ProcessorData.WaitingPendingProcess) _log.DebugFormat("Validando se chave de acesso diverge da anterior para processo de Ajuste. Documento {0}", especific.DocumentKey);
                                    ValidatePreviousDocumentKeyForAdjust(especific);
                                }
                            }
                        }

                        // Only CTe, NFe and MDFe sends go through the UF check before sending.
                        if (especific.ProcessorType == ProcessorEnum.CTeSend || especific.ProcessorType == ProcessorEnum.NFeSend || especific.ProcessorType == ProcessorEnum.MDFeSend)
                        {
                            if (!ValidateUFBeforaSend(conteudoPedArquivo, especific))
                            {
                                continue;
                            }
                        }

                        if (especific.ProcessorType.IsEqualsAny(new[]
                            {
                                ProcessorEnum.NFeSend, ProcessorEnum.CTeSend, ProcessorEnum.MDFeSend, ProcessorEnum.NFeCancel, ProcessorEnum.CTeCancel, ProcessorEnum.NFeCancelOrInut, ProcessorEnum.CTeCancelOrInut,
                                ProcessorEnum.NFeNullify, ProcessorEnum.CTeNullify, ProcessorEnum.MDFeSend, ProcessorEnum.MDFeConsult, ProcessorEnum.MDFeAdjust, ProcessorEnum.NFeAdjust,
                                ProcessorEnum.NFeEvent, ProcessorEnum.MDFeEvent, ProcessorEnum.NFeServiceStatus
                            }))
                        {
                            if (!ProcessorData.WaitingPendingProcess && especific.ProcessorType != ProcessorEnum.NFeServiceStatus) _log.DebugFormat("Validando documento em processamento. Documento {0}", especific.DocumentKey);
                            // A failed pending-document check drops the item. An MDFe event is
                            // handled differently: it makes the whole filter wait and retry
                            // instead.
                            if (!ValidatePendingDocument(especific, processType))
                            {
                                if (especific.ProcessorType == ProcessorEnum.MDFeEvent)
                                {
                                    if (!ProcessorData.WaitingPendingProcess) _log.DebugFormat("O documento {0} está pendente de envio/retorno ou está configurado para reprocessamento automático, o evento será rempilhado na fila de filtro", especific.DocumentKey);
                                    // The waiting-in-filter status is inserted only if the
                                    // document does not have it yet, so repeated re-queues add it
                                    // once.
                                    if (!_processorVO.LogDocumentService.HasStatus(especific.LogDocId, LogDocumentStatusEnum.MDFeEventWaitingInFilter))
                                        _processorVO.LogDocumentService.InsertLogStatus(especific.LogDocId, especific.ProcessID,
                                            LogDocumentStatusEnum.MDFeEventWaitingInFilter.GetHashCode(), LogDocumentStatusEnum.MDFeEventWaitingInFilter, DateTime.Now);


                                    // When the queue reports no process, the thread sleeps 1000 ms
                                    // before this filter is re-queued. The return ends the whole
                                    // method before anything is persisted or the working file is
                                    // deleted.
                                    if (!ProcessorData.QueueManager.ExistProcess()) System.Threading.Thread.Sleep(1000);
                                    ProcessorData.WaitingPendingProcess = true;
                                    ProcessorData.QueueManager.Enqueue(this);
                                    return;
                                }
                                continue;
                            }
                        }

                        if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            if (especific.ProcessorType == ProcessorEnum.MDFeEvent)
                            {
                                _log.DebugFormat("Validando permissão de evento. Documento {0}", especific.DocumentKey);
                                // A rejected MDFe event also loses its waiting-in-filter status,
                                // so the document no longer shows it as queued.
                                if (!ValidateMDFeEvent(especific, processType))
                                {
                                    _processorVO.LogDocumentService.RemoveLogMessageStatus(especific.LogDocId, LogDocumentStatusEnum.MDFeEventWaitingInFilter);
                                    continue;
                                }
                            }
                        }

                        _log.DebugFormat("Validando informações de contingência. Documento {0}", especific.DocumentKey);
                        // Contingency tags are checked for every item that reaches here. Recipient
                        // tags are checked only for NFe sends and xNome tags only for CTe sends.
                        VerifyContingencyTags(especific);

                        if (especific.ProcessorType == ProcessorEnum.NFeSend)
                        {
                            _log.DebugFormat("Validando informação do destinatário para ambiente em Homologação. Documento {0}", especific.DocumentKey);
                            VerifyDestTags(especific);
                        }

                        if (especific.ProcessorType == ProcessorEnum.CTeSend)
                        {
                            _log.DebugFormat("Validando informação do destinatário para ambiente em Homologação. Documento {0}", especific.DocumentKey);
                            VerifyXNomeTags(especific);
                        }

                        try
                        {
                            _log.DebugFormat("Validando certificado e assinando documento. Documento {0}", especific.DocumentKey);
                            // A false result without an exception is handled per type. Not-closed
                            // MDFe consults and central NFe or MDFe consults close their pending
                            // consult record as Finished with an expired-certificate description.
                            // Every other type is rejected and gets an integration process. All of
                            // these skip the item.
                            if (!SignXMLAndValidateCertificate(especific))
                            {
                                if (especific.ProcessorType == ProcessorEnum.MDFeConsultDocNotClosed)
                                {
                                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                    {
                                        // The pending consult record is found by the filter's
                                        // registry process ID, while the SEFAZ consult record
                                        // below is found by the item's document key.
                                        MdfeConsultNotClosedVO mdfeConsultNotClosedVO = _filterProcessor.ProcessService.FindRegisterPendingConsultByRegistryProcessId(_filterProcessor.RegistryProcessID);
                                        mdfeConsultNotClosedVO.RetXml = especific.DocumentDeCompressed;
                                        mdfeConsultNotClosedVO.DescriptionError = "O Certificado está expirado";
                                        mdfeConsultNotClosedVO.Status = MdfeConsultNotClosedEnum.Finished;
                                        _filterProcessor.ProcessService.UpdateMdfeConsultNotClosed(mdfeConsultNotClosedVO);
                                    }

                                    _log.DebugFormat("Certificado expirado. Não será criado processo de integração, pois o documento '{0}' não possui chave de acesso.", _filterProcessor.InputFileName);
                                    continue;
                                }
                                else if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && especific.ProcessorType.IsEqualsAny(new[] { ProcessorEnum.NFeConsult, ProcessorEnum.MDFeConsult }))
                                {
                                    SefazStatusConsultVO sefazStatusConsultVO = _filterProcessor.ProcessService.FindRegisterPendingConsultByKey(especific.DocumentKey);
                                    sefazStatusConsultVO.RetXml = especific.DocumentDeCompressed;
                                    sefazStatusConsultVO.DescriptionError = "O Certificado está expirado";
                                    sefazStatusConsultVO.Status = SefazStatusConsultEnum.Finished;
                                    _filterProcessor.ProcessService.UpdateSefazStatusConsult(sefazStatusConsultVO);
                                    _log.DebugFormat("Certificado expirado. Não será criado processo de consulta situação documento para a chave: '{0}'", _filterProcessor.DocumentKey);
                                    continue;
                                }
                                // The rejected copy returned by RejectDocument replaces the item
                                // before the integration process is created from it.
                                especific = RejectDocument(especific);

                                _log.DebugFormat("Criando processo de integração para expiração de certificado. Documento {0}", especific.DocumentKey);
                                CreateCode27IntegrationProcessor(especific, processType);

                                if (especific.ProcessorType == ProcessorEnum.MDFeEvent) _processorVO.LogDocumentService.RemoveLogMessageStatus(especific.LogDocId, LogDocumentStatusEnum.MDFeEventWaitingInFilter);

                                continue;
                            }
                        }
                        catch (MissingCertificateException e)
                        {
                            // Missing-certificate and cryptographic errors only drop the current
                            // item; the loop continues with the next one.
                            HandleCertificateError(especific, e.Message);

                            if (especific.ProcessorType == ProcessorEnum.MDFeEvent) _processorVO.LogDocumentService.RemoveLogMessageStatus(especific.LogDocId, LogDocumentStatusEnum.MDFeEventWaitingInFilter);

                            continue;
                        }
                        catch (System.Security.Cryptography.CryptographicException e)
                        {
                            HandleCertificateError(especific, e.Message);

                            if (especific.ProcessorType == ProcessorEnum.MDFeEvent) _processorVO.LogDocumentService.RemoveLogMessageStatus(especific.LogDocId, LogDocumentStatusEnum.MDFeEventWaitingInFilter);

                            continue;
                        }
                        catch (Exception)
                        {
                            // Any other exception finalizes the item's log document. If it has no
                            // ID yet but carries a LogDoc, the document is first inserted as
                            // SendPendency and its new ID is copied back before it is finalized
                            // and marked rejected.
                            if (especific.LogDocId > 0)
                            {
                                _processorVO.LogDocumentService.SetDocumentStatus(especific.LogDocId, LogDocumentPendingStatusEnum.Finalized);
                            }
                            else if (especific.LogDocId < 1 && especific.LogDoc != null)
                            {
                                _processorVO.LogDocumentService.InsertLogDocument(especific.LogDoc, true, LogDocumentStatusEnum.SendPendency);
                                especific.LogDocId = especific.LogDoc.DocumentId;
                                _processorVO.LogDocumentService.SetDocumentStatus(especific.LogDocId, LogDocumentPendingStatusEnum.Finalized);

                                // The message type follows the key text: a key containing "NFe"
                                // uses NFe, otherwise "CTe" uses CTe, and anything else falls back
                                // to MDFe.
                                MessageFactoryType typeMessage = especific.DocumentKey.Contains("NFe") ? MessageFactoryType.NFe : especific.DocumentKey.Contains("CTe") ? MessageFactoryType.CTe : MessageFactoryType.MDFe;
                                MessagesManager.InsertLogMessageAndStatus(_filterProcessID, especific.LogDocId, LogDocumentStatusEnum.Rejected, typeMessage, StatusMessages.Informativo, 290);
                                if (especific.ProcessorType == ProcessorEnum.NFeSend) InsertPowerBIReport(especific, Messages.EXP_Conversao_Certificado_Vencido.GetHashCode());
                            }

                            // The integration type is recorded before rethrowing, and the rethrow
                            // stops every remaining item and reaches the outer catch.
                            _errorIntegrationProcessType = ProcessorEnum.IntegrationSendRule10;

                            if (especific.ProcessorType == ProcessorEnum.MDFeEvent) _processorVO.LogDocumentService.RemoveLogMessageStatus(especific.LogDocId, LogDocumentStatusEnum.MDFeEventWaitingInFilter);

                            throw;
                        }
                    }

                    // Each kept item has Document set to its decompressed content, which the CTe
                    // tpEmis lookup and the processor setup read later.
                    especific.Document = especific.DocumentDeCompressed;

                    // Events are stored under the specific event kind from CreateSpecificProcess
                    // rather than the generic event type.
                    if (especific.ProcessorType.IsEqualsAny(new[]
                        {
                        ProcessorEnum.NFeEvent, ProcessorEnum.MDFeEvent
                    })) especific.ProcessorType = processType;
                    especificos.Add(especific);
                }

                if (especificos.Count > 0)
                {
                    _log.DebugFormat("Iniciando criação de processos específicos no banco de dados.");
                    if (!_filterProcessor.FromDBInput)
                    {
                        _log.DebugFormat("Adicionando processos no banco de dados.");
                        // File input registers a new original process together with all items.
                        // Whether it is treated as an event depends only on the first item's type.
                        _filterProcessor.ProcessService.AddProcess(GetOriginalProcess(_filterProcessor, especificos[0].ProcessorType.IsEventProcessType()), especificos);
                    }
                    else
                    {
                        // Processo no banco de dados através de importação de arquivos .txt, .xml e .spl, 
                        // o documento original já existe no banco de dados e o fluxo é diferente.
                        _log.DebugFormat("Adicionando processos no banco de dados - Entrada via Banco de Dados.");
                        // Database input attaches every item to the existing registry process
                        // instead of creating an original process.
                        especificos.ForEach(especific => especific.RegistryProcessID = _filterProcessor.RegistryProcessID);
                        _filterProcessor.ProcessService.AddProcess(_filterProcessor.RegistryProcessID, especificos);

                        if (alterouProcessoOriginalParaCodigo13)
                        {
                            // When an item was switched to a previous document, the stored
                            // original process is reloaded and its OriginalDocument is replaced
                            // with the in-memory document of this filter.
                            NewProcessVO processoOriginal = _filterProcessor.ProcessService.GetProcessWithoutLogDocument(_filterProcessor.RegistryProcessID);
                            processoOriginal.OriginalDocument = _filterProcessor.OriginalDocument;
                            _filterProcessor.ProcessService.SetProcessData(processoOriginal);
                        }
                    }

                    // The loop runs over a copy because items rejected for missing PIX data are
                    // removed from especificos inside it.
                    foreach (NewProcessVO especific in especificos.ToList())
                    {
                        if (especific.ProcessorType.IsEventProcessType())
                        {
                            VerifyEventProcessLogDocIdAndStatus(especific, false);
                        }
                        else if (especific.ProcessorType == ProcessorEnum.CTeSend && especific.LogDoc != null && GetCTeConnectionCab() == "1.03")
                        {
                            var docStat = LogDocumentStatusEnum.CTeNormal;
                            if (tmpXml.TagSeek(especific.Document, "tpEmis") == "2") docStat = LogDocumentStatusEnum.CTeFS;
                            MessagesManager.InsertLogStatus(especific.ProcessID, especific.LogDocId, docStat);
                        }

                        _log.Debug($"USE PIX : {GeneralSettings.Instance.PixConfig.UsePix}");
                        // PIX handling needs PIX enabled, a type from PixProcessorTypes and a log
                        // document not finalized. An item without LogDoc passes the last test,
                        // because the null-conditional gives null and null differs from Finalized.
                        if (GeneralSettings.Instance.PixConfig.UsePix && especific.ProcessorType.IsEqualsAny(PixProcessorTypes()) && especific.LogDoc?.PendingStatus != LogDocumentPendingStatusEnum.Finalized)
                        {
                            // The match is a case-sensitive search for "pix" anywhere in ExtraDoc.
                            // A match records PixRequested and hands the data to the PIX service.
                            if (especific.ExtraDoc.Contains("pix"))
                            {
                                _log.Debug(
                                    $"Dados do PIX inseridos na fila para processamento na API.\n Process ID: {especific.ProcessID}\n Logdoc ID: {especific.LogDocId}\n Extradoc: {especific.ExtraDoc}");

                                MessagesManager.InsertLogStatus(especific.ProcessID, especific.LogDocId,
                                    LogDocumentStatusEnum.PixRequested.GetHashCode(), LogDocumentStatusEnum.PixRequested, DateTime.Now);

                                PixServiceManager.Instance.AddPixProcess(GetPixData(especific), true);
                            }
                            else if ((_filterProcessor.TorrelioJob as TorrelioNfeJobVO).BlockSendWithoutPix)
                            {
                                _log.Debug("Rejeitando documento pois está sem informações do PIX.");

                                MessagesManager.InsertLogMessageAndStatus(especific.ProcessID, especific.LogDocId,
                                    LogDocumentStatusEnum.Rejected, MessageFactoryType.NFe, StatusMessages.Erro, 45);

                                _processorVO.ProcessService.SetProcessStatus(especific.ProcessID,
                                    NewProcessStatus.Error);

                                _processorVO.LogDocumentService.SetDocumentStatus(especific.LogDocId,
                                    LogDocumentPendingStatusEnum.Finalized);

                                // The ERP payload has the form <retPix
                                // versao="1.00"><chave>KEY</chave><cstat>45</cstat><xMotivo>TEXT</xMotivo></retPix>,
                                // with the key and message text inserted unescaped.
                                StringBuilder xmlRetPixErpIntegration = new StringBuilder();
                                xmlRetPixErpIntegration.Append("<retPix versao=\"1.00\">");
                                xmlRetPixErpIntegration.Append("<chave>" + especific.DocumentKey + "</chave>");
                                xmlRetPixErpIntegration.Append("<cstat>45</cstat>");
                                xmlRetPixErpIntegration.Append("<xMotivo>" + MessageFactory.NFe.GetMessage(45) + "</xMotivo>");
                                xmlRetPixErpIntegration.Append("</retPix>");

                                ERPManager.Integrate((_filterProcessor.TorrelioJob as TorrelioNfeJobVO), (_filterProcessor.TorrelioJob as TorrelioNfeJobVO).FileIntegration, xmlRetPixErpIntegration.ToString(), ERPCall.ReturnPix, (_filterProcessor.TorrelioJob as TorrelioNfeJobVO).Integration.Id, _log);
                                especificos.Remove(especific);
                            }
                        }

                    }
                }
                else
                {
                    // With no kept items, only database input updates anything: the registry
                    // process is marked Processed. File input just logs the zero count and deletes
                    // the working file.
                    if (_filterProcessor.FromDBInput)
                    {
                        _log.DebugFormat("Alterando status do processo original para Processado. Documento {0}", _filterProcessor.InputFileName);
                        _filterProcessor.ProcessService.SetProcessStatus(_filterProcessor.RegistryProcessID, NewProcessStatus.Processed);
                    }
                }

                _log.DebugFormat("Criados {0} processos para o arquivo: {1} - processo {2}", especificos.Count, _filterProcessor.InputFileName, _filterProcessID);

                if (!_filterProcessor.FromDBInput)
                {
                    if (File.Exists(_inputFileName))
                        File.Delete(_inputFileName);
                }

                // Each item's data is copied into the shared _filterProcessor just before
                // GetSpecificProcessor receives it. The assignments must therefore stay before
                // that call, and after the loop the fields hold the last item's values.
                especificos.ForEach(especific =>
                {
                    if (especific.ProcessorType.IsEqualsAny(new[] { ProcessorEnum.NFeSend, ProcessorEnum.MDFeSend }))
                    {
                        // NFe and MDFe sends get an informative message whenever any tag path is
                        // configured.
                        if (GetTagsPaths().Count > 0)
                        {
                            MessagesManager.InsertLogMessage(especific.ProcessID, especific.LogDocId, Messages.DataEnvioUsadaNaBusca_ConvertedDocument, StatusMessages.Informativo, null);
                        }
                    }

                    _filterProcessor.eXml = especific.DocumentDeCompressed;
                    _filterProcessor.ExtraDoc = especific.ExtraDoc;
                    _filterProcessor.OutputConnection = _filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                    _filterProcessor.ProcessID = especific.ProcessID;
                    _filterProcessor.RegistryProcessID = especific.RegistryProcessID;
                    _filterProcessor.ProcessDataID = especific.ProcessDataID;
                    _filterProcessor.DocumentKey = especific.DocumentKey;
                    // The document number is always extracted with TorrelioJobType.NFe, whatever
                    // the item's type, and is then shortened by length below.
                    _filterProcessor.DocumentNumber = JalvaTec.Services.Util.HelperXml.GetIdentifyRegister(_filterProcessor.eXml, true, TorrelioJobType.NFe).Value;
                    _filterProcessor.LogDocID = especific.LogDocId;

                    // For FilterSend, an original containing "<infNFe" becomes eXml with the
                    // converted content as DocumentTxt. Any other original becomes DocumentTxt,
                    // and eXml stays the decompressed content.
                    if (especific.ProcessorType == ProcessorEnum.FilterSend)
                    {
                        string original = especific.OriginalDocument;
                        if (original.Contains("<infNFe"))
                        {
                            _filterProcessor.eXml = original;
                            _filterProcessor.DocumentTxt = especific.DocumentDeCompressed;
                        }
                        else
                        {
                            _filterProcessor.DocumentTxt = original;
                        }
                        original = string.Empty;
                    }

                    //posicao da serie que deve ser fixo
                    if (_filterProcessor.DocumentNumber.Length == 47) _filterProcessor.DocumentNumber = _filterProcessor.DocumentNumber.Substring(28, 9);
                    if (_filterProcessor.DocumentNumber.Length == 48) _filterProcessor.DocumentNumber = _filterProcessor.DocumentNumber.Substring(29, 9);//MDFe

                    ProcessorVO processorVO = JalvaTec.Services.Util.ProcessManager.GetSpecificProcessor(especific.ProcessorType, _filterProcessor);

                    // Additional tags are removed only in the central environment, after the
                    // processor data is built from _filterProcessor.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        RemoveAdditionalTagsFromXml(especific, processorVO);

                    // Event processors need the sequence number and event type, which the generic
                    // processor data does not carry.
                    if (processorVO is EventProcessorVO eventProcessorVO)
                    {
                        eventProcessorVO.EventSequentialNumber = especific.EventSequentialNumber;
                        eventProcessorVO.EventType = especific.EventType;
                    }

                    processors.Add(ProcessorFactory.Instance.CreateProcessor(especific.ProcessorType, processorVO));
                });
            }
            catch (Exception ex)
            {
                // The failure is logged on the filter and an IntegrationSendRule10 integration
                // process is created as NotProcessed before the wrapped exception is thrown.
                InsertLog(_filterProcessor, MessageFactory.Geral.GetMessage(Messages.ConvertedDocument_ProblemFilterProcess.GetHashCode()));
                _log.DebugFormat("Erro durante o processo de filtro do documento {0}", _filterProcessor.InputFileName);
                ERPManager.CreateIntegrationProcess(_filterProcessor, ProcessorEnum.IntegrationSendRule10, NewProcessStatus.NotProcessed);
                throw new JalvaTec.Services.Business.Processor.Core.FilterException("Problema na gravação dos processors", ex);
            }

            // The logged count is the number of converted items, not the number of processors
            // built.
            _log.DebugFormat("Finalizando criação de {0} processos do Processor: {1}", conteudo.Count, _filterProcessID);
            if (processors.Count > 0)
            {
                // Routing is decided by the first processor. If it is an NFe or MDFe send
                // processor, every processor in the list becomes a forms process (forms-only jobs)
                // or goes to the main queue.
                if (processors[0] is NFeSendProcessor || processors[0] is MDFeSendProcessor)
                {
                    if (_filterProcessor.TorrelioJob.UseOnlyFormsOutput)
                    {
                        foreach (IProcessor processor in processors)
                            CreateFormsProcess(processor, IsContingencyEmissionType(processor));
                    }
                    else
                    {
                        processors.ForEach(x => _filterProcessor.QueueManager.Enqueue(x));
                    }
                }
                else
                    foreach (IProcessor processor in processors)
                    {
                        // Otherwise each processor is routed by its own type: forms to the print
                        // queue, nullify and cancel processors to the cancel/nullify queue, adjust
                        // types to the adjust queue, central not-closed MDFe consults to their
                        // queue, and the rest to the main queue.
                        if (processor is FormsSendProcessor) _filterProcessor.QueueManager.PrintQueue.Enqueue(processor);
                        else if (processor is NFeNullifyProcessor || processor is NFeCancelOrInutProcessor || processor is NFeCancelProcessor)
                            _filterProcessor.QueueManager.CanInuQueue.Enqueue(processor);
                        else if (processor.ProcessorData.ProcessType.IsEqualsAny(new ProcessorEnum[] { ProcessorEnum.NFeAdjust, ProcessorEnum.MDFeAdjust }))
                            _filterProcessor.QueueManager.AdjustQueue.Enqueue(processor);
                        else if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient
                            && processor is MDFeConsultDocNotClosedProcessor)
                        {
                            _filterProcessor.QueueManager.ConsultNotClosedQueue.Enqueue(processor);
                        }
                        else
                        {
                            _filterProcessor.QueueManager.Enqueue(processor);
                        }
                    }
            }

            _log.DebugFormat("Final do processamento do documento {0} - processo {1} - Job: {2}", _filterProcessor.InputFileName, _filterProcessor.RegistryProcessID, _filterProcessor.TorrelioJob.jobName);
        }
    }
}
