/*
 * Runs queued consult processes for entry fiscal documents (NF-e, CT-e and MDF-e). Process lets a
 * run start only once every 30 seconds; ProcessConsult then reads the request XML, and its
 * tpConsulta chooses one of two paths: a lookup in the local processing database (9) or a
 * web-service status query (10 to 12) with up to three attempts. The answer becomes ERP
 * integration XML, log messages and statuses, and follow-up processes. In the central ambient it
 * can also repair a failed reception process through UpdateDocumentWithConsultRet,
 * HandleProtReturn, VerifyAndHandleProt and the NFe/CTe update methods, which queue work in two
 * instance lists that FinalizeProcess flushes.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.SefazStatusConsult;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Queue-driven processor built around one ProcessorVO passed to the constructor. The same
    /// instance can be put back on the queue and run again, and its fields carry state from
    /// ProcessConsult into the prot-handling helpers.
    /// </summary>
    public class EntryConsultProcessor : JalvaTec.Services.Business.Processor.Core.AbstractProcessor, JalvaTec.Services.Business.Processor.Core.IProcessor
    {
        /// <summary>
        /// Same object as _processorVO, cast in Process just before ProcessConsult runs. Every
        /// helper below reads it, so none of them may be called before that cast has happened.
        /// </summary>
        private EntryProcessorVO _entryProcessorVO;
        /// <summary>
        /// Connection used by the last query that returned, stored in ProcessConsult.
        /// CTeUpdateProcess and NFeUpdateProcess cast it to read ambientType, so it must hold the
        /// connection type that matches the document.
        /// </summary>
        private OutputConnectionVO _connection;
        /// <summary>
        /// Repository file writes queued by VerifyAndHandleProt, CTeUpdateProcess and
        /// NFeUpdateProcess. Nothing is written until FinalizeProcess passes this list to
        /// Repository.WriteFiles.
        /// </summary>
        private List<JalvaTec.Services.Business.Process.MethodInvocationItem> _writeRepositoryFilesMethods =
            new List<JalvaTec.Services.Business.Process.MethodInvocationItem>();

        /// <summary>
        /// DAO calls queued by the prot-handling helpers and run in one InvokeDAOMethods call in
        /// FinalizeProcess. This list is separate from the local list built in ProcessConsult,
        /// which is flushed at the end of that method.
        /// </summary>
        private List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem> _sameTransactionMethods =
            new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();

        /// <summary>
        /// Logger of the factory's Consult category. Every diagnostic in this class is written at
        /// debug level.
        /// </summary>
        private ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.Consult);

        /// <summary>
        /// Hands the processor data to the base class. No field is set here, so _entryProcessorVO
        /// stays null until Process runs.
        /// </summary>
        public EntryConsultProcessor(JalvaTec.Services.Business.Processor.Core.ProcessorVO processorVO) : base(processorVO)
        {
        }

        /// <summary>
        /// Entry point called by the queue. The consult runs only when more than 30 seconds have
        /// passed since LastExecution. For example, a last run 12 s ago makes the processor sleep
        /// 10 ms and go to the back of the queue, while a last run 31 s ago refreshes the timestamp
        /// and starts the consult.
        /// </summary>
        public void Process()
        {
            try
            {
                // Uses local clock time, so the gap is measured against DateTime.Now on both
                // sides.
                var totalSeconds = DateTime.Now.Subtract(_processorVO.LastExecution).TotalSeconds;
                if (totalSeconds > 30)
                {
                    // The timestamp is set before the consult, so the 30-second window also
                    // applies after a run that throws or re-enqueues itself.
                    _processorVO.LastExecution = DateTime.Now;
                    _entryProcessorVO = (EntryProcessorVO)_processorVO;

                    ProcessConsult();
                }
                else
                {
                    // The short pause slows re-polling when this processor is the only item in the
                    // queue.
                    Thread.Sleep(10);
                    _processorVO.QueueManager.Enqueue(this);
                }
            }
            catch (DataBaseException databaseException)
            {
                // A database failure is kept on ProcessorData and the processor goes to the head
                // of the queue, so the same process is tried again first instead of being dropped.
                ProcessorData.DBException = databaseException;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                // Any other error is wrapped with the process ID and rethrown; on this path the
                // processor is not put back on the queue.
                var exMessage = $"Erro executando processo de consulta, ProcessID {_processorVO.ProcessID}";
                throw new EntryException(exMessage, ex);
            }
        }

        /// <summary>
        /// Resolves the request XML and the document key, then dispatches on tpConsulta. Unless a
        /// branch returns early, the method ends by adding a Processed status for this process to
        /// the local list and invoking all queued DAO calls together. A tpConsulta outside 9 to 12
        /// matches no case, so only that final status update happens.
        /// </summary>
        private void ProcessConsult()
        {
            // Local DAO call list for this run. Only case 9 adds to it before the closing
            // Processed status.
            var sameTransactionMethods = new List<JalvaTec.Services.Business.Process.DAOMethodInvocationItem>();

            // Garante que o eXML indica no resultado da consulta seja o do processo de consulta e não um anterior.
            // Para 99% dos casos é o mesmo XML que chegou na criação do processo de consultas, porém existem casos em que um envento de CTe evita que o documento seja cancelado.
            if (string.IsNullOrEmpty(_processorVO.eXml))
            {
                // Only the Document of the stored process is kept; the key lookup below may read
                // from it.
                _processorVO.eXml = _processorVO.ProcessService.GetProcessWithoutLogDocument(_processorVO.ProcessID).Document;
            }

            string documentKey = _processorVO.DocumentKey;

            // With no key on the VO, the key is read from the request XML using the tag for the
            // process type (chNFe, chCTe or chMDFe), then cached so later steps and helpers see
            // it.
            if (string.IsNullOrEmpty(documentKey))
            {
                documentKey = new Oblato.Parser.XmlManipulation().TagSeek(_processorVO.eXml, CheckProcessorType(_processorVO.ProcessType));
                _processorVO.DocumentKey = documentKey;
            }

            var doc = XDocument.Parse(_processorVO.eXml);
            // The request's tpConsulta picks the branch: 9 checks only the processing database,
            // and 10, 11 and 12 query the web service.
            var tpConsulta = Convert.ToInt16(doc.FindElement("tpConsulta").ValueOrDefault());

            switch (tpConsulta)
            {
                // Processing-database lookup. Integration processes that already ended as
                // Processed or Error are re-armed by queuing a change back to NotProcessed, and
                // those in any other state are left alone. A known document with none of these
                // processes gets a new integration with reject rule 38, and an unknown document
                // gets one with reject rule 24.
                case 9:
                    //Consulta na base de processamento
                    _log.DebugFormat("Processando consulta na base de processamento para o documento {0}, processo {1}", documentKey, _processorVO.ProcessID);

                    // LogDocID above zero means the document has a log document in the processing
                    // database.
                    if (_processorVO.LogDocID > 0)
                    {
                        // Asks for the integration processes of the seven listed types that are
                        // attached to this log document.
                        var integrationProcesses = _processorVO.ProcessService.GetProcessList(_processorVO.LogDocID, ProcessorEnum.EntryERPIntegrationProc,
                                                                                    ProcessorEnum.EntryERPIntegrationProcCanc,
                                                                                    ProcessorEnum.EntryIntegrationEvent,
                                                                                    ProcessorEnum.EntryIntegrationEventAsProcCanc, ProcessorEnum.EntryCTeIntegrationEvent, ProcessorEnum.EntryCTeIntegrationEventAsProcCanc,
                                                                                    ProcessorEnum.IntegrationEventFromEventProcessRetXml);
                        if (integrationProcesses.Count > 0)
                        {
                            _log.DebugFormat("Encontrados {0} processos de integração na base de processamento para o documento {1}", integrationProcesses.Count, documentKey);

                            integrationProcesses.ForEach(integrationProcess =>
                            {
                                if (integrationProcess.Status.IsEqualsAny(NewProcessStatus.Processed, NewProcessStatus.Error))
                                {
                                    _log.DebugFormat("Alterando status do processo de {0} ID {1} do documento {2}, de '{3}' para 'Não processado'", uUtil.GetEnumDescription(integrationProcess.ProcessorType), integrationProcess.ProcessID, documentKey, uUtil.GetEnumDescription(integrationProcess.Status));
                                    // The status change is only queued here. It runs in the same
                                    // InvokeDAOMethods call as the final Processed update at the
                                    // end of the method.
                                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, integrationProcess.ProcessID, NewProcessStatus.NotProcessed));
                                }
                                else
                                {
                                    _log.DebugFormat("Encontrado processo de {0} ID {1} para o documento {2}, porém não será alterado porque está com status de '{3}'", uUtil.GetEnumDescription(integrationProcess.ProcessorType), integrationProcess.ProcessID, documentKey, uUtil.GetEnumDescription(integrationProcess.Status));
                                }
                            });
                        }
                        else
                        {
                            _log.DebugFormat("Não foram encontrados processos de integração na base de processamento para o documento {0}, consultado através do processo {1}", documentKey, _processorVO.ProcessID);
                            // The local list is passed along, so whatever the helper queues is
                            // flushed together with the other calls at the end of the method.
                            ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.EntryERPIntegrationRejectRule38, sameTransactionMethods, NewProcessStatus.NotProcessed);
                        }
                    }
                    else
                    {
                        _log.DebugFormat("Documento {0}, consultado através do processo {1} não consta na base de processamento", documentKey, _processorVO.ProcessID);
                        // Same creation as above but with reject rule 24, because there is no log
                        // document to attach the consult to.
                        ERPManager.CreateIntegrationProcess(_processorVO, ProcessorEnum.EntryERPIntegrationRejectRule24, sameTransactionMethods, NewProcessStatus.NotProcessed);
                    }
                    break;
                case 10:
                case 11:
                case 12:
                    // Cleared only by the central-ambient tpConsulta 11 branch, which skips the
                    // whole validation and integration block further down.
                    var validateRetConsult = true;
                    RetConsult retConsult = null;
                    // NFe is the default. The MDFe and CTe branches set docType before fetching a
                    // connection, so the error-10 XML built in the catch blocks carries the right
                    // type.
                    var docType = DocumentType.NFe;
                    // Hard cast outside the inner try blocks. A job of another type throws
                    // InvalidCastException, which reaches the catch at the bottom of this case.
                    TorrelioEntryJobVO torrelioJob = (TorrelioEntryJobVO)_entryProcessorVO.TorrelioJob;
                    OutputConnectionVO connection = null;

                    try
                    {
                        // Up to three queries. cStat 0, 90 and 999 count as inconclusive and start
                        // another attempt at once, with no pause; any other cStat leaves the loop.
                        // Example: 999, 999, then 100 breaks on the third try with 100; three
                        // answers of 999 leave the loop with 999, and that answer is processed as
                        // is.
                        var i = 0;
                        while (i < 3)
                        {
                            // tpEmis is the character at index 34 of the 44-digit access key once
                            // the prefix is removed (cUF 2 + AAMM 4 + CNPJ 14 + mod 2 + serie 3 +
                            // nNF 9 = 34). A shorter key throws, and the outer catch of this case
                            // logs it.
                            _entryProcessorVO.tpEmis = documentKey.RemoveDocumentKeyPrefix().Substring(34, 1);
                            _entryProcessorVO.tpAmb = doc.FindElement("tpAmb").ValueOrDefault();
                            _entryProcessorVO.versao = doc.FindElement("versao").ValueOrDefault();

                            // Without a versao element, the versao attribute of the consSit root
                            // that matches the job kind is used: 9 gives MDFe, 10 gives NFe, and
                            // 11 and 12 give CTe. Any other kind reads the versao element again.
                            if (string.IsNullOrEmpty(_entryProcessorVO.versao))
                            {
                                switch (torrelioJob.kind)
                                {
                                    case 9:
                                        _entryProcessorVO.versao = doc.FindElement("consSitMDFe").FindAttribute("versao").ValueOrDefault();
                                        break;
                                    case 10:
                                        _entryProcessorVO.versao = doc.FindElement("consSitNFe").FindAttribute("versao").ValueOrDefault();
                                        break;
                                    case 11:
                                        _entryProcessorVO.versao = doc.FindElement("consSitCTe").FindAttribute("versao").ValueOrDefault();
                                        break;
                                    case 12:
                                        _entryProcessorVO.versao = doc.FindElement("consSitCTe").FindAttribute("versao").ValueOrDefault();
                                        break;
                                    default:
                                        _entryProcessorVO.versao = doc.FindElement("versao").ValueOrDefault();
                                        break;
                                }
                            }

                            try
                            {
                                // The pending consult register is looked up by the bare key, and
                                // its FileName and Tracking are copied to the VO before any
                                // connection is chosen.
                                var pendingConsult = _entryProcessorVO.ProcessService.FindRegisterPendingConsultByKey(_entryProcessorVO.DocumentKey.RemoveDocumentKeyPrefix());
                                _entryProcessorVO.FileName = pendingConsult.FileName;
                                _entryProcessorVO.Tracking = pendingConsult.Tracking;

                                if (_processorVO.ProcessType == ProcessorEnum.NFeConsult)
                                {
                                    // For an NFe with a log document and tpEmis other than 6 or 7,
                                    // a connection is chosen only when the authorized process XML
                                    // has an emit without IE; the SVRS connection for the ambient
                                    // is then used. Otherwise connection stays null and is passed
                                    // as null to the alert check and to
                                    // GetRetConsultWithSVRSFallback.
                                    if (_processorVO.LogDocID > 0 && _entryProcessorVO.tpEmis != "6" && _entryProcessorVO.tpEmis != "7")
                                    {
                                        var authorizedProcess = _processorVO.ProcessService.GetProcess(_processorVO.LogDocID, LogDocumentStatusEnum.EntryAuthorized);
                                        if (!string.IsNullOrEmpty(authorizedProcess?.Document))
                                        {
                                            // Namespaces are removed so that the plain element
                                            // names used by FindElement match.
                                            var xmldoc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(authorizedProcess.Document));
                                            var emit = xmldoc.FindElement("emit");

                                            if (emit != null && emit.FindChild("IE") == null)
                                                connection = _entryProcessorVO.OutputConnectionService.FindNfeSVRSByAmbient(int.Parse(_entryProcessorVO.tpAmb));
                                        }
                                    }
                                    else
                                    {
                                        // Altera a UF para chave de acesso em vez de usar a informação do certificado, pois o certificado (CertName) é um certificado único, mas independente dos certitificados das filiais, então desconsiderá-lo
                                        string uf = _entryProcessorVO.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2);


                                        // The UF code comes from the key rather than the
                                        // certificate, as the comment above explains; a key
                                        // starting with 35 gives UF 35. tpAmb must be numeric, or
                                        // int.Parse throws and the generic catch below ends the
                                        // process.
                                        connection = WSEntryHelper.GetNFeConnection(_entryProcessorVO.tpEmis, _entryProcessorVO.versao, int.Parse(uf), int.Parse(_entryProcessorVO.tpAmb), _entryProcessorVO, _entryProcessorVO.DocumentKey, _log);
                                    }

                                    // A connection in the offline alert list for the job's
                                    // certificate name is not queried. The process gets an
                                    // error-10 integration, which also marks it Processed, and
                                    // returns without the closing status update of ProcessConsult.
                                    if (NFeEntryConsultAlertManager.Instance.HaveConsultInAlert(connection, _entryProcessorVO.TorrelioJob.CertName))
                                    {
                                        _log.Debug("Conexão de saída está na lista de conexões offline.");
                                        GenerateError10IntegrationAndFinalizeProcess(documentKey, docType, _processorVO.ProcessID);

                                        return;
                                    }

                                    // The cast requires the chosen connection to be an
                                    // NfeConnectionVO; a null connection passes through the cast
                                    // as null.
                                    retConsult = WSEntryHelper.GetRetConsultWithSVRSFallback(_entryProcessorVO, _log, (NfeConnectionVO)connection);
                                    docType = DocumentType.NFe;
                                }

                                else if (_processorVO.ProcessType == ProcessorEnum.MDFeConsult)
                                {
                                    // Set before the connection lookup, so an exception thrown
                                    // while finding the connection reports MDFe in the error-10
                                    // XML.
                                    docType = DocumentType.MDFe;
                                    string uf = _entryProcessorVO.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2);

                                    // The UF code is again the first two digits of the bare key.
                                    connection = WSEntryHelper.GetMDFeConnection(_entryProcessorVO, uf, false, _log);

                                    // Same offline-list check as for NFe, but against the MDF-e
                                    // alert manager.
                                    if (MDFeEntryConsultAlertManager.Instance.HaveConsultInAlert(connection, _entryProcessorVO.TorrelioJob.CertName))
                                    {
                                        _log.Debug("Conexão de saída está na lista de conexões offline.");
                                        GenerateError10IntegrationAndFinalizeProcess(documentKey, docType, _processorVO.ProcessID);

                                        return;
                                    }

                                    // The cast requires the connection returned above to be an
                                    // MdfeConnectionVO.
                                    retConsult = WSEntryHelper.GetRetConsult(_entryProcessorVO, _log, (MdfeConnectionVO)connection);
                                    docType = DocumentType.MDFe;
                                }
                                else
                                {
                                    // Every process type other than NFeConsult and MDFeConsult
                                    // takes the CT-e route.
                                    docType = DocumentType.CTe;
                                    string uf = _entryProcessorVO.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2);

                                    // Job kind 11 uses the CT-e connection, and any other kind
                                    // uses the CT-e OS connection.
                                    connection = torrelioJob.kind == 11 ?
                                        WSEntryHelper.GetCTeConnection(_entryProcessorVO, uf, false, _entryProcessorVO.DocumentKey, _log) :
                                        WSEntryHelper.GetCTeOSConnection(_entryProcessorVO, uf, false, _entryProcessorVO.DocumentKey, _log);

                                    // Same offline-list check, against the CT-e alert manager.
                                    if (CTeEntryConsultAlertManager.Instance.HaveConsultInAlert(connection, _entryProcessorVO.TorrelioJob.CertName))
                                    {
                                        _log.Debug("Conexão de saída está na lista de conexões offline.");
                                        GenerateError10IntegrationAndFinalizeProcess(documentKey, docType, _processorVO.ProcessID);

                                        return;
                                    }

                                    // The cast requires a CteConnectionVO; the two lookups above
                                    // must return that type.
                                    retConsult = WSEntryHelper.GetRetConsultCTe(_entryProcessorVO, _log, false, (CteConnectionVO)connection);
                                    docType = DocumentType.CTe;
                                }

                                // Stored only after a query returned without throwing.
                                // NFeUpdateProcess and CTeUpdateProcess read it later.
                                _connection = connection;
                            }
                            catch (SEFAZConsultException)
                            {
                                // An unavailable endpoint becomes a synthetic answer with cStat
                                // 999, which the loop treats as inconclusive and retries.
                                _log.Debug("A conexão de saída está indisponível.");
                                retConsult = new RetConsult
                                {
                                    cStat = 999
                                };
                            }
                            catch (ConnectionNotFoundException)
                            {
                                // No registered connection exists for this version, ambient, UF
                                // and emission type. The process gets an error-10 integration,
                                // plus an informative reject-rule-24 message when a log document
                                // exists, and returns.
                                _log.DebugFormat("Não foi possível localizar uma conexão de saída cadastrada com os seguintes dados: versão {0}, tpAmb {1}, UF {2} e tpEmis {3}. O documento {4} não será processado.", _entryProcessorVO.versao, _entryProcessorVO.tpAmb, documentKey.RemoveDocumentKeyPrefix().Substring(0, 2), _entryProcessorVO.tpEmis, documentKey);
                                GenerateError10IntegrationAndFinalizeProcess(documentKey, docType, _processorVO.ProcessID);

                                if (_entryProcessorVO.LogDocID > 0)
                                    MessagesManager.InsertLogMessage(_entryProcessorVO.ProcessID, _entryProcessorVO.LogDocID, JalvaTec.eFormsMessages.Messages.ERP_RejectedRule24, JalvaTec.eFormsMessages.StatusMessages.Informativo);

                                return;
                            }
                            catch (Exception)
                            {
                                // Any other failure while choosing a connection or querying ends
                                // the same way, with an error-10 integration and return.
                                GenerateError10IntegrationAndFinalizeProcess(documentKey, docType, _processorVO.ProcessID);
                                return;
                            }

                            // A null answer means the document is not yet available. The process
                            // goes to the back of the queue without a status change, and because
                            // LastExecution was just set, Process re-enqueues it until 30 seconds
                            // have passed.
                            if (retConsult == null)
                            {
                                _log.DebugFormat("O documento {0} ainda não foi processado pelo DocSearch e seu processo voltará ao final da fila.", _processorVO.DocumentKey);
                                _processorVO.QueueManager.Enqueue(this);
                                return;
                            }
                            else if (!retConsult.cStat.IsIn(0, 90, 999))
                            {
                                // A conclusive cStat ends the retry loop and keeps this answer.
                                break;
                            }

                            i++;
                        }

                        // Stays 0 unless the central tpConsulta 12 branch creates a log document.
                        // It is later used to choose how this process is reloaded.
                        long newLogDocID = 0;

                        // Central-ambient handling runs before the validation block. Case 11
                        // replaces that block entirely, case 12 adds log records first, and
                        // tpConsulta 10 does nothing here.
                        if (JalvaTec.Services.Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            switch (tpConsulta)
                            {
                                case 11:
                                    // Event-return consult: event Ids in the answer are
                                    // normalized, and the result is stored on the pending consult
                                    // register instead of being integrated.
                                    var xDocret = XDocument.Parse(retConsult.RetXml);

                                    var retEventos = xDocret.FindElements("retEvento").ToList();
                                    foreach (var retEvento in retEventos)
                                    {
                                        XElement infEvento = retEvento.FindChild("infEvento");

                                        if(infEvento.FindAttribute("Id") != null)
                                        {
                                            // An Id whose length is not 17 is rebuilt as "ID" plus
                                            // the event's nProt; a 15-character nProt gives a
                                            // 17-character Id.
                                            if (infEvento.Attribute("Id").Value.Length != 17)
                                            {
                                                string nProt = retEvento.FindChild("nProt").Value;
                                                infEvento.SetAttributeValue("Id", "ID" + nProt);
                                            }
                                        }
                                    }

                                    var retConsultFormatted = xDocret.ToString();

                                    // The register is looked up again by the bare key and gets the
                                    // normalized XML with status Finished.
                                    var eventProcessConsult = _entryProcessorVO.ProcessService.FindRegisterPendingConsultByKey(_entryProcessorVO.DocumentKey.RemoveDocumentKeyPrefix());
                                    eventProcessConsult.RetXml = retConsultFormatted;
                                    eventProcessConsult.Status = SefazStatusConsultEnum.Finished;

                                    _entryProcessorVO.ProcessService.UpdateSefazStatusConsult(eventProcessConsult);

                                    // Skipping validation means no ERP integration, alert check or
                                    // follow-up process for this consult; the case break still
                                    // reaches the final Processed update.
                                    validateRetConsult = false;
                                    break;

                                case 12:

                                    // With no log document yet, one is created already Finalized,
                                    // linked to this process and allowed for deletion, and the
                                    // process is marked Processed.
                                    if (_entryProcessorVO.LogDocID < 1)
                                    {
                                        newLogDocID = MessagesManager.InsertLogDocument(_entryProcessorVO.DocumentKey, _entryProcessorVO.DocumentNumber, _entryProcessorVO.TorrelioJob.id, LogDocumentPendingStatusEnum.Finalized);
                                        _entryProcessorVO.ProcessService.UpdateProcessLogdocid(_entryProcessorVO.ProcessID, newLogDocID);
                                        _entryProcessorVO.LogDocumentService.SetAllowDelete(newLogDocID, true);
                                        _entryProcessorVO.ProcessService.SetProcessStatus(_entryProcessorVO.ProcessID, NewProcessStatus.Processed);
                                    }
                                    // The new id is adopted so that the messages and statuses
                                    // below attach to the created log document.
                                    if (newLogDocID > 0)
                                        _entryProcessorVO.LogDocID = newLogDocID;

                                    // Records that a manual status consult was sent and what was
                                    // received, using the answer's cStat and xMotivo.
                                    MessagesManager.InsertLogMessageAndStatus(_entryProcessorVO.ProcessID, _entryProcessorVO.LogDocID, LogDocumentStatusEnum.ManualStatusConsult,
                                                                              JalvaTec.eFormsMessages.Messages.SEFAZConsult_ManualStatusConsult, JalvaTec.eFormsMessages.StatusMessages.Sent);
                                    MessagesManager.InsertLogMessage(_entryProcessorVO, JalvaTec.eFormsMessages.MessageFactoryType.CTe, JalvaTec.eFormsMessages.StatusMessages.Received, retConsult.cStat, retConsult.xMotivo);

                                    // The HasStatus checks keep a document that already has
                                    // EntryAuthorized from receiving another authorization status.
                                    if (retConsult.cStat == (int)cStats.AuthorizedOutOfDate && !_entryProcessorVO.LogDocumentService.HasStatus(_entryProcessorVO.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                                        MessagesManager.InsertLogStatus(_entryProcessorVO.ProcessID, _entryProcessorVO.LogDocID, LogDocumentStatusEnum.EntryAuthorizedOutOfDate);

                                    if (retConsult.cStat == (int)cStats.Authorized && !_entryProcessorVO.LogDocumentService.HasStatus(_entryProcessorVO.LogDocID, LogDocumentStatusEnum.EntryAuthorized))
                                        MessagesManager.InsertLogStatus(_entryProcessorVO.ProcessID, _entryProcessorVO.LogDocID, LogDocumentStatusEnum.EntryAuthorized);

                                    _entryProcessorVO.ProcessService.SetProcessStatus(_entryProcessorVO.ProcessID, NewProcessStatus.Processed);

                                    break;
                            }
                        }

                        if (validateRetConsult)
                        {
                            // A true result means the helper already produced the error-10
                            // integration and marked the process Processed.
                            if (VerifyAndInsertSEFAZConsultAlert(retConsult, connection, docType, documentKey)) return;

                            // When the answer holds the protocol element for the document type,
                            // the ERP XML is built from the whole answer; otherwise only the key,
                            // cStat and nProt are used.
                            if ((docType == DocumentType.NFe && retConsult.RetXml.Contains("protNFe"))
                                || (docType == DocumentType.CTe && retConsult.RetXml.Contains("protCTe"))
                                || (docType == DocumentType.MDFe && retConsult.RetXml.Contains("protMDFe")))
                            {
                                _entryProcessorVO.eAutXml = HelperXml.GetSendXmlERP(retConsult, documentKey, docType, _entryProcessorVO.tpAmb, _entryProcessorVO.LogDocID);
                            }
                            else
                            {
                                _entryProcessorVO.eAutXml = HelperXml.GetSendXmlERP(documentKey, retConsult.cStat, docType, _entryProcessorVO.tpAmb, _entryProcessorVO.LogDocID, retConsult.nProt);
                            }

                            NewProcessVO correctSendProcess = new NewProcessVO();
                            // A negative LogDocID or a log document created above loads the
                            // process without its log document; any other id, zero included, uses
                            // GetProcess.
                            if (_entryProcessorVO.LogDocID < 0 || newLogDocID > 0)
                                correctSendProcess = _entryProcessorVO.ProcessService.GetProcessWithoutLogDocument(_entryProcessorVO.ProcessID);
                            else
                                correctSendProcess = _entryProcessorVO.ProcessService.GetProcess(_entryProcessorVO.ProcessID);

                            // The ERP XML is stored as AutXml on this process's data.
                            correctSendProcess.AutXml = _entryProcessorVO.eAutXml;
                            _entryProcessorVO.ProcessService.SetProcessDataRetXml(correctSendProcess);

                            // For cStat 101 with events in the answer, the first event with
                            // tpEvento 110111 (the cancellation event code in the NF-e and CT-e
                            // layouts) supplies time, protocol and Id to the cancel XML. NFe reads
                            // retEvento and every other type reads retEventoCTe; with no match the
                            // three values stay empty.
                            if (retConsult.cStat == 101 && retConsult.RetXml.Contains("<retEvento"))
                            {
                                // Recomputed from the key exactly as in the retry loop.
                                string tpEmis = documentKey.RemoveDocumentKeyPrefix().Substring(34, 1);
                                var xDocRetEvento = XDocument.Parse(uUtil.RemoveNamespaceFromXml(retConsult.RetXml));
                                string dhRegEvento = string.Empty;
                                string nProtEvento = string.Empty;
                                string idEvento = string.Empty;
                                string retEventoTag = docType == DocumentType.NFe ? "retEvento" : "retEventoCTe";

                                foreach (var retEventoItem in xDocRetEvento.FindElements(retEventoTag))
                                {
                                    if (retEventoItem.FindChild("tpEvento").ValueOrDefault() == "110111")
                                    {
                                        dhRegEvento = retEventoItem.FindChild("dhRegEvento").ValueOrDefault();
                                        nProtEvento = retEventoItem.FindChild("nProt").ValueOrDefault();
                                        idEvento = retEventoItem.FindChild("infEvento").FindAttribute("Id").ValueOrDefault();
                                        break;
                                    }
                                }

                                var cancelXml = HelperXml.GetSendXmlERP(documentKey, retConsult.cStat, docType, _entryProcessorVO.tpAmb, _entryProcessorVO.LogDocID, tpEmis, nProtEvento, idEvento, dhRegEvento);
                                GenerateIntegrationWithoutProcess(cancelXml, torrelioJob);
                            }
                            else
                                GenerateIntegrationWithoutProcess(_entryProcessorVO.eAutXml, torrelioJob);

                            // The document's recorded statuses are read after integration and are
                            // also passed to UpdateDocumentWithConsultRet.
                            var docPreviousStatuses = _entryProcessorVO.LogDocumentService.FindAllLogDocumentStatusEnum(_entryProcessorVO.LogDocID);

                            // Condição que identificaria se o status no doc-search está diferente do status na base do depende.
                            if (docPreviousStatuses.IsIn(new List<LogDocumentStatusEnum> { LogDocumentStatusEnum.Cancelled, LogDocumentStatusEnum.Nullify, LogDocumentStatusEnum.Forbidden, LogDocumentStatusEnum.Rejected }))
                            {
                                _log.DebugFormat("O documento {0} está com status de Cancelado, Inutilizado, Denegado ou Rejeitado na base de processamento. O processo de consulta será abortado.", documentKey);
                            }
                            else if (_entryProcessorVO.LogDocID > 0)
                            {
                                // Event records in the answer start an event search process for
                                // the document, unless one of the same type is already
                                // InProcessing.
                                if (retConsult.RetXml.IndexOf("<procEventoCTe") > -1 || retConsult.RetXml.IndexOf("<procEventoNFe") > -1)
                                {
                                    if (docType == DocumentType.NFe)
                                    {
                                        if (!_entryProcessorVO.ProcessService.HasProcess(_entryProcessorVO.LogDocID, ProcessorEnum.EntrySearchEventsNFe, NewProcessStatus.InProcessing))
                                        {
                                            EventsHelper.CreateSearchEventsProcess(torrelioJob, _entryProcessorVO.LogDocID, retConsult.connectionId);
                                        }
                                    }
                                    else
                                    {
                                        if (!_entryProcessorVO.ProcessService.HasProcess(_entryProcessorVO.LogDocID, ProcessorEnum.EntrySearchEventsCTe, NewProcessStatus.InProcessing))
                                        {
                                            EventsHelper.CreateSearchEventsProcessCTe(torrelioJob, _entryProcessorVO.LogDocID, retConsult.connectionId);
                                        }
                                    }
                                }

                                else if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                {
                                    NewProcessVO newProcess = new NewProcessVO();
                                    newProcess.ProcessDataID = _entryProcessorVO.ProcessDataID;
                                    newProcess.ConnectionID = retConsult.connectionId;
                                    newProcess.ProcessID = _entryProcessorVO.ProcessID;
                                    newProcess.InputFileName = _entryProcessorVO.InputFileName;
                                    newProcess.JobID = _entryProcessorVO.TorrelioJob.id;
                                    newProcess.LogDocId = _entryProcessorVO.LogDocID;
                                    newProcess.ProcessorType = ProcessorEnum.EntryStatusValidation;
                                    newProcess.Status = NewProcessStatus.NotProcessed;
                                    _entryProcessorVO.ProcessService.AddProcess(newProcess);
                                }

                                // Checked independently of the event branch above. A protocol in
                                // the answer repairs the reception process that failed: the NFe
                                // one when protNFe is present, otherwise the CTe one.
                                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                {
                                    if (retConsult.RetXml.IndexOf("<protNFe") > -1 || retConsult.RetXml.IndexOf("<protCTe") > -1)
                                    {
                                        NewProcessVO sendProcess;

                                        if (retConsult.RetXml.IndexOf("<protNFe") > -1)
                                            sendProcess = _entryProcessorVO.ProcessService.GetProcess(_entryProcessorVO.LogDocID, ProcessorEnum.EntryProcNFe, LogDocumentStatusEnum.EntryFailed);
                                        else
                                            sendProcess = _entryProcessorVO.ProcessService.GetProcess(_entryProcessorVO.LogDocID, ProcessorEnum.EntryProcCTe, LogDocumentStatusEnum.EntryFailed);

                                        if (sendProcess == null)
                                        {
                                            _log.DebugFormat("Documento {0} não possui processo de recepção com falha na base de processamento", documentKey);
                                            // Returning here also skips the closing Processed
                                            // update of ProcessConsult.
                                            return;
                                        }

                                        // Passes the whole answer and the previous statuses; that
                                        // method ends by finalizing the process and log document.
                                        UpdateDocumentWithConsultRet(retConsult.RetXml, docPreviousStatuses, sendProcess);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any error in this case is logged and swallowed. The break then reaches
                        // the final Processed update, so the process is not retried.
                        _log.DebugFormat("Erro ao processar o pedido de consulta para o documento {0}. Processo {1}. Detalhes: {2} ", documentKey, _entryProcessorVO.ProcessID, HelperXml.FormatExceptionMsg(ex));
                    }

                    break;
            }
            // Closing status for this process, run in the same InvokeDAOMethods call as anything
            // case 9 queued.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, _processorVO.ProcessID, NewProcessStatus.Processed));

            _processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        /// <summary>
        /// Maps the consult type to the key tag in the request XML. Every other type returns an
        /// empty string.
        /// </summary>
        private string CheckProcessorType(ProcessorEnum processType)
        {
            switch (processType)
            {
                case ProcessorEnum.CTeConsult:
                    return "chCTe";
                case ProcessorEnum.NFeConsult:
                    return "chNFe";
                case ProcessorEnum.MDFeConsult:
                    return "chMDFe";
            }

            return "";
        }

        /// <summary>
        /// Takes the consult answer. The NFe block runs when the text contains &lt;chNFe and the
        /// CTe block when it contains &lt;chCTe, so both run if both appear. For a document already
        /// authorized, out of date or forbidden, each block picks the reception process in that
        /// status, trying EntryAuthorized, then EntryAuthorizedOutOfDate, then Forbidden, and
        /// passes it by ref to HandleProtReturn. FinalizeProcess always runs at the end, even
        /// without a protocol.
        /// </summary>
        private void UpdateDocumentWithConsultRet(string autXml, List<LogDocumentStatusEnum> statusList, NewProcessVO sendProcess)
        {
            NewProcessVO sendProcessToVerify = null;
            var docRetEvent = XDocument.Parse(autXml);

            if (autXml.IndexOf("<chNFe") > -1)
            {
                // The null-conditional makes a missing protNFe leave protRet null, so
                // HandleProtReturn is skipped.
                var protRet = docRetEvent.FindElement("protNFe")?.FindChild("infProt");

                if (statusList.Contains(LogDocumentStatusEnum.EntryAuthorized, LogDocumentStatusEnum.EntryAuthorizedOutOfDate, LogDocumentStatusEnum.Forbidden))
                {
                    sendProcessToVerify = _entryProcessorVO.ProcessService.GetProcess(_entryProcessorVO.LogDocID, ProcessorEnum.EntryProcNFe, LogDocumentStatusEnum.EntryAuthorized);
                    if (sendProcessToVerify == null) sendProcessToVerify = _entryProcessorVO.ProcessService.GetProcess(_entryProcessorVO.LogDocID, ProcessorEnum.EntryProcNFe, LogDocumentStatusEnum.EntryAuthorizedOutOfDate);
                    if (sendProcessToVerify == null) sendProcessToVerify = _entryProcessorVO.ProcessService.GetProcess(_entryProcessorVO.LogDocID, ProcessorEnum.EntryProcNFe, LogDocumentStatusEnum.Forbidden);
                }

                if (protRet != null)
                {
                    // Namespaces are stripped from the protocol so that plain FindElement names
                    // such as cStat and digVal match.
                    XDocument prot = XDocument.Parse(uUtil.RemoveNamespaceFromXml(protRet.ToString()));
                    HandleProtReturn(sendProcess, statusList, prot, ref sendProcessToVerify);
                }
            }

            if (autXml.IndexOf("<chCTe") > -1)
            {
                // Same lookup for the CT-e protocol.
                var protRet = docRetEvent.FindElement("protCTe")?.FindChild("infProt");

                if (statusList.Contains(LogDocumentStatusEnum.EntryAuthorized, LogDocumentStatusEnum.EntryAuthorizedOutOfDate, LogDocumentStatusEnum.Forbidden))
                {
                    sendProcessToVerify = _entryProcessorVO.ProcessService.GetProcess(_entryProcessorVO.LogDocID, ProcessorEnum.EntryProcCTe, LogDocumentStatusEnum.EntryAuthorized);
                    if (sendProcessToVerify == null) sendProcessToVerify = _entryProcessorVO.ProcessService.GetProcess(_entryProcessorVO.LogDocID, ProcessorEnum.EntryProcCTe, LogDocumentStatusEnum.EntryAuthorizedOutOfDate);
                    if (sendProcessToVerify == null) sendProcessToVerify = _entryProcessorVO.ProcessService.GetProcess(_entryProcessorVO.LogDocID, ProcessorEnum.EntryProcCTe, LogDocumentStatusEnum.Forbidden);
                }

                if (protRet != null)
                {
                    // Same namespace stripping as in the NFe block.
                    XDocument prot = XDocument.Parse(uUtil.RemoveNamespaceFromXml(protRet.ToString()));
                    HandleProtReturn(sendProcess, statusList, prot, ref sendProcessToVerify);
                }

            }

            // Flushes whatever HandleProtReturn queued and closes both the process and the log
            // document.
            FinalizeProcess();
        }

        /// <summary>
        /// Order matters: queued files are written first, then the queued DAO calls run, and only
        /// then are the process marked Processed and the log document set Finalized and deletable.
        /// </summary>
        private void FinalizeProcess()
        {
            JalvaTec.Services.Util.Repository.WriteFiles(_writeRepositoryFilesMethods);
            _entryProcessorVO.ProcessService.InvokeDAOMethods(_sameTransactionMethods);

            _entryProcessorVO.ProcessService.SetProcessStatus(_entryProcessorVO.ProcessID, NewProcessStatus.Processed);
            _entryProcessorVO.LogDocumentService.SetDocumentStatus(_entryProcessorVO.LogDocID, LogDocumentPendingStatusEnum.Finalized);
            _entryProcessorVO.LogDocumentService.SetAllowDelete(_entryProcessorVO.LogDocID, true);
        }

        /// <summary>
        /// A document that already has an authorized, out-of-date or forbidden status is only
        /// logged. Otherwise the NFe or CTe element of the reception XML is saved as
        /// &lt;key&gt;-entryDocumentUpdate.xml, the protocol becomes the process's AutXml, a
        /// SetProcess call is queued, and the type-specific update follows. Everything is queued
        /// for FinalizeProcess.
        /// </summary>
        private void VerifyAndHandleProt(List<LogDocumentStatusEnum> statusList, NewProcessVO correctSendProcess, XDocument prot, int cstat, XDocument xDocSendProcess)
        {
            if (statusList.Contains(LogDocumentStatusEnum.EntryAuthorized, LogDocumentStatusEnum.EntryAuthorizedOutOfDate, LogDocumentStatusEnum.Forbidden))
            {
                _log.DebugFormat("O documento {0} já está autorizado ou denegado na base de processamento.", _entryProcessorVO.DocumentKey);
            }
            else
            {
                // The document type is decided by the presence of chNFe in the protocol; anything
                // else is treated as CT-e.
                bool isNFe = prot.ElementExists("chNFe");

                var xml = isNFe ? xDocSendProcess.FindElement("NFe").ToString() : xDocSendProcess.FindElement("CTe").ToString();
                var file = _entryProcessorVO.DocumentKey + "-entryDocumentUpdate.xml";

                JalvaTec.Services.Util.Repository.AddWriteFileMethod(xml, file, _entryProcessorVO.TorrelioJob.id, _entryProcessorVO.DocumentKey, _entryProcessorVO.LogDocID, _writeRepositoryFilesMethods);

                correctSendProcess.AutXml = prot.ToString();
                _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, correctSendProcess));

                if (isNFe)
                {
                    NFeUpdateProcess(correctSendProcess, prot, cstat);
                }
                else
                {
                    CTeUpdateProcess(correctSendProcess, prot, cstat);
                }
            }
        }

        /// <summary>
        /// Queues the CT-e outcome. Authorized and AuthorizedOutOfDate record an authorized
        /// statistics item, the matching status, and the protocol as
        /// &lt;key&gt;-entryCTeDocumentUpdate-aut.xml. Any other cStat that reached here from
        /// HandleProtReturn's accepted set is recorded as Forbidden with a -den file. It needs
        /// _connection to hold a CteConnectionVO.
        /// </summary>
        private void CTeUpdateProcess(NewProcessVO correctSendProcess, XDocument prot, int cstat)
        {
            string file;

            if (cstat == (int)cStats.Authorized || cstat == (int)cStats.AuthorizedOutOfDate)
            {
                StatisticsItemVO item = new StatisticsItemVO(correctSendProcess.Document, _entryProcessorVO.DocumentKey, StatisticsStatus.Authorized, true, StatisticsDocumentType.Entrada, _entryProcessorVO.TorrelioJob, ((CteConnectionVO)_connection).ambientType);

                _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, item));

                // The exact cStat picks between EntryAuthorized and EntryAuthorizedOutOfDate; the
                // message and status are only queued in _sameTransactionMethods.
                JalvaTec.Services.Util.MessagesManager.AddLogMessageAndStatus(correctSendProcess.ProcessID, _entryProcessorVO.LogDocID, cstat == (int)cStats.Authorized ? LogDocumentStatusEnum.EntryAuthorized : LogDocumentStatusEnum.EntryAuthorizedOutOfDate,
                                                     JalvaTec.eFormsMessages.MessageFactoryType.CTe, JalvaTec.eFormsMessages.StatusMessages.Sent, cstat, _sameTransactionMethods);

                file = _entryProcessorVO.DocumentKey + "-entryCTeDocumentUpdate-aut.xml";

                JalvaTec.Services.Util.Repository.AddWriteFileMethod(prot.ToString(), file, _entryProcessorVO.TorrelioJob.id, _entryProcessorVO.DocumentKey, _entryProcessorVO.LogDocID, _writeRepositoryFilesMethods);
            }
            else
            {
                // Any non-authorized accepted cStat is logged as Forbidden.
                JalvaTec.Services.Util.MessagesManager.AddLogMessageAndStatus(correctSendProcess.ProcessID, _entryProcessorVO.LogDocID, LogDocumentStatusEnum.Forbidden,
                                                                  JalvaTec.eFormsMessages.MessageFactoryType.CTe, JalvaTec.eFormsMessages.StatusMessages.Sent, cstat, _sameTransactionMethods);

                StatisticsItemVO item = new StatisticsItemVO(correctSendProcess.Document, _entryProcessorVO.DocumentKey, StatisticsStatus.Forbidden, true, StatisticsDocumentType.Saida, _entryProcessorVO.TorrelioJob, ((CteConnectionVO)_connection).ambientType);

                _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, item));

                file = _entryProcessorVO.DocumentKey + "-entryCTeDocumentUpdate-den.xml";
                JalvaTec.Services.Util.Repository.AddWriteFileMethod(prot.ToString(), file, _entryProcessorVO.TorrelioJob.id, _entryProcessorVO.DocumentKey, _entryProcessorVO.LogDocID, _writeRepositoryFilesMethods);
            }
        }

        /// <summary>
        /// NF-e counterpart of CTeUpdateProcess with the same branching and file suffixes, using
        /// the NFe message factory and a cast of _connection to NfeConnectionVO.
        /// </summary>
        private void NFeUpdateProcess(NewProcessVO correctSendProcess, XDocument prot, int cstat)
        {
            string file;

            if (cstat == (int)cStats.Authorized || cstat == (int)cStats.AuthorizedOutOfDate)
            {
                StatisticsItemVO item = new StatisticsItemVO(correctSendProcess.Document, _entryProcessorVO.DocumentKey, StatisticsStatus.Authorized, true, StatisticsDocumentType.Entrada, _entryProcessorVO.TorrelioJob, ((NfeConnectionVO)_connection).ambientType);
                _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, item));

                // The exact cStat picks between EntryAuthorized and EntryAuthorizedOutOfDate; the
                // message and status are only queued.
                JalvaTec.Services.Util.MessagesManager.AddLogMessageAndStatus(correctSendProcess.ProcessID, _entryProcessorVO.LogDocID, cstat == (int)cStats.Authorized ? LogDocumentStatusEnum.EntryAuthorized : LogDocumentStatusEnum.EntryAuthorizedOutOfDate,
                                                                  JalvaTec.eFormsMessages.MessageFactoryType.NFe, JalvaTec.eFormsMessages.StatusMessages.Sent, cstat, _sameTransactionMethods);

                file = _entryProcessorVO.DocumentKey + "-entryNFeDocumentUpdate-aut.xml";

                JalvaTec.Services.Util.Repository.AddWriteFileMethod(prot.ToString(), file, _entryProcessorVO.TorrelioJob.id, _entryProcessorVO.DocumentKey, _entryProcessorVO.LogDocID, _writeRepositoryFilesMethods);
            }
            else
            {
                // Any non-authorized accepted cStat is logged as Forbidden.
                JalvaTec.Services.Util.MessagesManager.AddLogMessageAndStatus(correctSendProcess.ProcessID, _entryProcessorVO.LogDocID, LogDocumentStatusEnum.Forbidden,
                                                                  JalvaTec.eFormsMessages.MessageFactoryType.NFe, JalvaTec.eFormsMessages.StatusMessages.Sent, cstat, _sameTransactionMethods);

                StatisticsItemVO item = new StatisticsItemVO(correctSendProcess.Document, _entryProcessorVO.DocumentKey, StatisticsStatus.Forbidden, true, StatisticsDocumentType.Saida, _entryProcessorVO.TorrelioJob, ((NfeConnectionVO)_connection).ambientType);
                _sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, item));

                file = _entryProcessorVO.DocumentKey + "-entryNFeDocumentUpdate-den.xml";
                JalvaTec.Services.Util.Repository.AddWriteFileMethod(prot.ToString(), file, _entryProcessorVO.TorrelioJob.id, _entryProcessorVO.DocumentKey, _entryProcessorVO.LogDocID, _writeRepositoryFilesMethods);
            }
        }

        /// <summary>
        /// Only protocols with cStat 100, 110, 150 or 301 to 306 are handled; any other cStat is
        /// logged and ignored. With no reception process from the caller, the failed one is used
        /// only when the protocol's digVal is the same string as the DigestValue in its XML. A
        /// match is handed back through ref; with no match, an informative reject message (196 or
        /// 195) is queued instead.
        /// </summary>
        private void HandleProtReturn(NewProcessVO sendProcessList, List<LogDocumentStatusEnum> statusList, XDocument prot, ref NewProcessVO correctSendProcess)
        {
            var cstat = Convert.ToInt32(prot.FindElement("cStat").ValueOrDefault());

            if (cstat == 100 || cstat.IsIn(110, 150, 301, 302, 303, 304, 305, 306))
            {
                XDocument xDocSendProcess;

                // No process was found by status, so the failed reception process is checked by
                // its digest.
                if (correctSendProcess == null)
                {
                    var digVal = prot.FindElement("digVal").ValueOrDefault();
                    xDocSendProcess = XDocument.Parse(uUtil.RemoveNamespaceFromXml(sendProcessList.Document));

                    var docDigVal = xDocSendProcess.FindElement("DigestValue").ValueOrDefault();

                    if (docDigVal == digVal)
                    {
                        correctSendProcess = sendProcessList;
                    }
                }
                else
                    xDocSendProcess = XDocument.Parse(uUtil.RemoveNamespaceFromXml(correctSendProcess.Document));

                // No digest match and no process found by status: nothing is updated beyond the
                // queued message.
                if (correctSendProcess == null)
                {
                    _log.DebugFormat("Não foi encontrado na base processo de envio com o com DigestValue correspondente ao digVal da consulta para o documento {0}.", _entryProcessorVO.DocumentKey);

                    // The ElementExists check on the protocol chooses between reject rule 196 and
                    // reject rule 195.
                    if (prot.ElementExists("<chCTe"))
                        MessagesManager.AddLogMessage(this, JalvaTec.eFormsMessages.Messages.ERP_RejectedRule196, JalvaTec.eFormsMessages.StatusMessages.Informativo, _sameTransactionMethods);
                    else
                        MessagesManager.AddLogMessage(this, JalvaTec.eFormsMessages.Messages.ERP_RejectedRule195, JalvaTec.eFormsMessages.StatusMessages.Informativo, _sameTransactionMethods);
                }
                else
                {
                    // The process was found by status or by digest; the reception XML parsed above
                    // goes along to be stored.
                    VerifyAndHandleProt(statusList, correctSendProcess, prot, cstat, xDocSendProcess);
                }
            }
            else
            {
                _log.Debug("O prot retornado não estava com o status de autorizado/denegado");
            }
        }

        /// <summary>
        /// Returns true and finalizes with an error-10 integration when the answer is null, or when
        /// an NFe or CTe consult returns a cStat in that alert manager's list. The connection goes
        /// to the NFe alert manager for NFe consults and to the CTe manager for every other type.
        /// An MDFe consult with a non-null answer always returns false.
        /// </summary>
        public bool VerifyAndInsertSEFAZConsultAlert(RetConsult retConsult, OutputConnectionVO connection, DocumentType documentType, string documentKey)
        {
            if (retConsult == null || (_processorVO.ProcessType == ProcessorEnum.NFeConsult && retConsult.cStat.IsIn(NFeEntryConsultAlertManager.Instance.CStatsToAlert.ToArray()))
                || (_processorVO.ProcessType == ProcessorEnum.CTeConsult && retConsult.cStat.IsIn(CTeEntryConsultAlertManager.Instance.CStatsToAlert.ToArray())))
            {
                if (_processorVO.ProcessType == ProcessorEnum.NFeConsult)
                    NFeEntryConsultAlertManager.Instance.AddConsultToAlert(_entryProcessorVO, connection);
                else
                    CTeEntryConsultAlertManager.Instance.AddConsultToAlert(_entryProcessorVO, connection);
                
                GenerateError10IntegrationAndFinalizeProcess(documentKey, documentType, _processorVO.ProcessID);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds ERP XML with cStat 10 and a fixed error text, using the tpAmb and tpEmis last
        /// stored on the VO. It integrates that XML and marks the given process Processed directly,
        /// not through a queued list.
        /// </summary>
        private void GenerateError10IntegrationAndFinalizeProcess(string documentKey, DocumentType documentType, long processId)
        {
            TorrelioEntryJobVO torrelioJob = (TorrelioEntryJobVO)_entryProcessorVO.TorrelioJob;

            var xml = HelperXml.GetSendXmlERP(documentKey, 10, "Erro no processamento", documentType, _entryProcessorVO.tpAmb, _entryProcessorVO.tpEmis);

            GenerateIntegrationWithoutProcess(xml, torrelioJob);
            _entryProcessorVO.ProcessService.SetProcessStatus(processId, NewProcessStatus.Processed);
        }

        /// <summary>
        /// Integrates only when the job has an Integration and a non-empty FileIntegration.
        /// Otherwise the XML is dropped without any log entry.
        /// </summary>
        private void GenerateIntegrationWithoutProcess(string xml, TorrelioEntryJobVO entryJob)
        {
            if (entryJob.Integration != null && !string.IsNullOrEmpty(entryJob.FileIntegration))
            {
                JalvaTec.Services.Util.EntryDocumentsERPManager.Integrate(xml, ERPSituationNote.Send, entryJob);
            }
        }

        public void Recovery(Exception ex)
        {
        }

        /// <summary>
        /// Fixed processor name returned to callers.
        /// </summary>
        public string Name
        {
            get { return "EntryConsult"; }
        }
    }
}
