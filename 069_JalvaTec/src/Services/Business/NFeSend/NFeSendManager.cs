/*
 * Sends an NF-e lot to the SEFAZ reception web service and turns the answer into stored process,
 * document and lot states. SendLot calls WSNFeManager.CallReceipt, reads cStat and chooses a path.
 * Codes 243, 215 and 225 trigger a per-document schema check and a resend. Codes listed in
 * SendManager.cStats go to the time-limit finalisation. Other codes above 200, or 114, reject
 * every document. The rest mark the lot Sent, then either run ProcessReturn for each document
 * (synchronous) or queue a reception processor (asynchronous). Most database changes are collected
 * as DAOMethodInvocationItem entries in one list and written together by InvokeDAOMethods. The
 * fields processorVO and _msgDescription are shared state: SendLot sets both, and the helpers that
 * run after it read them.
 */
#region Using

using log4net;
using HelperPowerBI = JalvaTec.eForms.PowerBIReport.Helper.HelperPowerBI;
using JalvaTec.eForms.Services.Business.SELDERIX;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.Context.NFe;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.ConciliacaoFiscalFinanceira;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.eFormsMessages;
using JalvaTec.Security;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Compression = JalvaTec.Util.Compression;
#endregion Using

namespace JalvaTec.Services.Business.NFeSend
{
    /// <summary>
    /// Classe com os métodos de uso do serviço de controle do envio.
    /// </summary>
    public class NFeSendManager
    {
        #region Private members
        /// <summary>
        /// Log para a classe.
        /// </summary>
        private ILog log = LogFactory.Instance.GetLogger(LogFactory.SendLog);

        /// <summary>
        /// Processador de NF-E utilizado no envio.
        /// </summary>
        private NFeProcessorVO processorVO = new NFeProcessorVO();

        /// <summary>
        /// Descrição personalizada para mensagens dinâmicas.
        /// </summary>
        private string _msgDescription = string.Empty;

        /// <summary>
        /// Instância de serviço de configurações
        /// </summary>
        private IConfigService _configService = (IConfigService)ServiceFactory
        .Instance
        .Factory
        .GetService(ServiceConst.Config);
        /// <summary>
        /// Variável da interação do envio do lote com controle
        /// flag para parar o loop do envio com controle
        /// true - Deve parar pois o tempo já foi passado
        /// </summary>
        private bool _continueProcess = false;

        /// <summary>
        /// Gerenciador de usuário.
        /// </summary>
        private static IUserService _userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
        /// <summary>
        /// Set to the current time each time a connection is added to UnstableConnectionManager,
        /// both in the SendManager.cStats path and in the exception path.
        /// </summary>
        protected DateTime _unstableConnectionStart;

        #endregion Private members

        #region Local Methods

        /// <summary>
        /// Método para envio do lote.
        /// Foi criada uma sobrecarga para podermos fazer envio do processo de reenvio por fora do ProcessorThread
        /// </summary>
        /// <param name="nfeProcessor"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public bool SendLot(NFeProcessorVO nfeProcessor, NfeConnectionVO conn)
        {
            // Builds the processor list in IdentifyList order, so processors[0] (used later for
            // the UF, emission type and document key) is the document named by the first key.
            List<IProcessor> processors = new List<IProcessor>();
            nfeProcessor.IdentifyList.ForEach(key => processors.Add(nfeProcessor.DicProcessors[key]));

            // This overload always passes true for isContingency. As a result, the central-ambient
            // warning block is skipped, and FinalizaDocumentoPorTempo never creates a pending-lot
            // process for these calls.
            return SendLot(nfeProcessor.eLotXml, processors, conn, nfeProcessor, true, nfeProcessor.LotID, nfeProcessor.LotDate);
    }

        /// <summary>
        /// Método para envio do lote.
        /// Foi criada uma sobrecarga para podermos fazer envio do processo de reenvio por fora do ProcessorThread
        /// </summary>
        /// <param name="xmlLot"></param>
        /// <param name="processors"></param>
        /// <param name="connection"></param>
        /// <param name="processorvo"></param>
        /// <returns></returns>
        public bool SendLot(
            string xmlLot,
            List<IProcessor> processors,
            NfeConnectionVO connection,
            ProcessorVO processorvo,
            bool isContingency,
            string lotId,
            DateTime lotDate)
        {
            // Collects the DAO calls that must be written together. It is flushed several times
            // through ProcessService.InvokeDAOMethods and can keep receiving items after a flush,
            // which a later flush then writes.
            var sameTransactionMethods = new List<DAOMethodInvocationItem>();
            bool success = false;
            // Replaces the shared field for this call. ProcessReturn, RejectDocument,
            // CreateReceiveProcess and the other helpers read processorVO instead of taking it as
            // a parameter, so it must be set before any of them run.
            this.processorVO = (NFeProcessorVO)processorvo;
            // Overwritten right after each CallReceipt. The value later handed to
            // CreateReceiveProcess is therefore the moment the last reception answer came back.
            var wsSendCallDatetime = DateTime.Now; // Usado para montar o processo de lote recebido

            #region Bloqueando for do lote nulo
            // When no lot XML is given, it is reloaded by lot id in Created status. This runs
            // before the try block, so an empty or non-numeric lotId makes Int64.Parse throw
            // straight to the caller.
            if (string.IsNullOrEmpty(xmlLot))
                xmlLot = HelperXml.GetLotXml(
                    Int64.Parse(lotId),
                    LotStatus.Created, processorVO.TorrelioJob);
            #endregion

            var manip = new XmlManipulation();

            // Without a lotId, the id is read from the lot's idLote tag.
            if (string.IsNullOrEmpty(lotId))
                lotId = manip.TagSeek(xmlLot, "idLote");

            var cstat = 0;
            var nRec = 0L;
            string strRetorno = string.Empty;

            // First guess of the mode, taken from the request alone: a lot carrying indSinc 1
            // asked for synchronous processing.
            bool syncLot = xmlLot.Contains("<indSinc>1");

            //Tratamento para essa conexão nula(a de NF-e)
            var svcConnection = OutputConnectionManager.Instance.GetNFeSVCConnection(Convert.ToInt32(processors[0].ProcessorData.TpEmis), ((TorrelioNfeJobVO)processorVO.TorrelioJob).SVCConnection) ??
                                (NfeConnectionVO)processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

            try
            {
                // For each document, writes the start, sync or async messages at once. A document
                // whose XML is empty has it reloaded from its stored process, together with
                // ExtraDoc when that is present.
                processors.ForEach(processor =>
                {
                    if (!processorVO.IsContingency)
                        MessagesManager.InsertLogMessage(processor, Messages.IniciandoEnvioLote, StatusMessages.Sucesso);

                   // status de envio em sincrono ou assincrono
                    if (syncLot)
                        MessagesManager.InsertLogMessage(processor, Messages.EnvioSincrono, StatusMessages.Sucesso);
                    else
                        MessagesManager.InsertLogMessage(processor, Messages.EnvioAssincrono, StatusMessages.Sucesso);

                    if (string.IsNullOrEmpty(processor.ProcessorData.eXml))
                    {
                        log.Debug("Nota nula antes do envio");

                        var npvo = processor.ProcessorData.ProcessService.GetProcess(processor.ProcessorData.ProcessID);
                        processor.ProcessorData.eXml = npvo.Document;

                        if (!string.IsNullOrEmpty(npvo.ExtraDoc))
                            processor.ProcessorData.ExtraDoc = npvo.ExtraDoc;
                    }
                });


                // The UF is the first two characters of the first document's key once the prefix
                // is removed. For example, a key starting "35" gives uf "35", which is passed to
                // CallReceipt as 35.
                var uf = processors[0].ProcessorData.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2);

                if (xmlLot.Contains("<indSinc>1"))
                    log.DebugFormat("Enviando o lote: ID = {0} - processo: {1} em SINCRONO", lotId, processorvo.ProcessID);
                else
                    log.DebugFormat("Enviando o lote: ID = {0} - processo: {1} em ASSINCRONO", lotId, processorvo.ProcessID);

                // In a central ambient, a lot with exactly one document gets the
                // SendingOnSynchronousWS status queued before the call.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && processors.Count == 1)
                {
                    processors.ForEach(processor =>
                    {
                        MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID,
                            processor.ProcessorData.LogDocID,
                            LogDocumentStatusEnum.SendingOnSynchronousWS,
                            sameTransactionMethods);
                    });
                }

                // Envia o lote
                strRetorno = WSNFeManager.CallReceipt(connection, processorVO.TorrelioJob.CertName, Convert.ToInt32(uf), xmlLot);
                wsSendCallDatetime = DateTime.Now;

                // The lot is treated as synchronous only when it asked for indSinc 1 and the
                // answer has no nRec. A synchronous request answered with a receipt number
                // therefore follows the asynchronous path.
                syncLot = xmlLot.Contains("<indSinc>1") && !strRetorno.Contains("<nRec>");
                // Int32.Parse throws when the answer has no cStat, which sends control to the
                // catch block.
                cstat = Int32.Parse(manip.TagSeek(strRetorno, "cStat"));

                // When the answer's cStat is 204 and the lot itself holds no protNFe, the answer
                // is normalised using the first document's key.
                if (!xmlLot.Contains("<protNFe") && cstat.IsIn(new int[] { 204 }))
                    strRetorno = uUtil.NormalizeNFeReturn(strRetorno, processors[0].ProcessorData.DocumentKey.RemoveDocumentKeyPrefix());

                // The namespace is removed, and cStat is read again because the normalised text
                // may carry a different value.
                strRetorno = strRetorno.RemoveNamespaceRet();
                cstat = Int32.Parse(manip.TagSeek(strRetorno, "cStat"));

                #region Log
                log.DebugFormat("Recepção OK do lote: ID = {0} - processo: {1} - Xml recebido: {2}", lotId, processorvo.ProcessID, strRetorno);
                #endregion Log

                //migrando o cstat para o infProt, para não confundie o suporte
                var xDoc = XDocument.Parse(strRetorno);
                // The explicit int? conversion gives null when there is no infProt or it has no
                // cStat child. It throws when that cStat text is not an integer.
                int? cStatInfProt = (int?)xDoc?.Descendants().FirstOrDefault(x => x.Name.LocalName == "infProt")?.Elements().FirstOrDefault(x => x.Name.LocalName == "cStat");
                
                // For synchronous lots whose infProt cStat is 243, 215 or 225, the top-level cStat
                // is replaced by that value. For example, an answer of 104 with infProt 225
                // becomes 225, which then enters the schema branch below.
                bool validateCstat = ValidateCstatSync(syncLot, cStatInfProt);
                if (validateCstat)
                    cstat = cStatInfProt.Value;

                // Stored in the shared field so that the rejection messages written later in this
                // call, and by RejectDocument and RejectProcessors, carry this description.
                _msgDescription = HelperXml.GetDynamicMessage(new NFeSendFactory(), cstat, "", strRetorno, validateCstat);

                #region Caso contingência off-line de EPEC atingir o tempo de espera o sistema deve sair da contingencia usando a l?gica offLine 
                // For emission types 6 or 7 answered with 114 or 582, when the job automates
                // contingency generation, this marks the connection offline for this UF in
                // SVCConnectionStatusManager.
                if (processors[0].ProcessorData.TpEmis.IsIn(new string[] { "6", "7" }) && cstat.IsIn(new int[] { 114, 582 })
                    && ((TorrelioNfeJobVO)processorVO.TorrelioJob).AutomateContingencyDocumentsGenerationSendSVC)
                {
                    SVCConnectionStatusManager.Instance.SetSVCConnectionToOffline(Convert.ToInt32(uf), connection);
                }
                #endregion

                // The receipt number is kept only when the answer contains an nRec tag, matched
                // without regard to case. Otherwise nRec stays 0, and no SetDocumentNRec item is
                // queued anywhere.
                if (strRetorno.IndexOf("<nRec>", StringComparison.InvariantCultureIgnoreCase) > -1)
                    nRec = Int64.Parse(manip.TagSeek(strRetorno, "nRec"));

                // Codes 243, 215 and 225 trigger a per-document schema check. ValidSchemaXML
                // removes the invalid documents from both processors and xmlLot, then reports
                // whether any valid document remains.
                if (cstat.IsEqualsAny(243, 215, 225))
                {
                    #region Similar ao do else
                    // xmlLot is passed by ref and comes back without the NFe blocks that failed
                    // validation. Only then is the reduced lot sent again.
                    if (ValidSchemaXML(ref xmlLot, lotId, cstat, processors, connection, nRec, sameTransactionMethods))
                    {
                        #region Log
                        log.DebugFormat("lote ID {0} novo envio após revalidar schema", lotId);
                        #endregion Log

                        // Resends the reduced lot and repeats the same parsing: namespace removal,
                        // cStat, the infProt override for synchronous lots, and nRec.
                        strRetorno = WSNFeManager.CallReceipt(connection, processorVO.TorrelioJob.CertName, Convert.ToInt32(uf), xmlLot);
                        wsSendCallDatetime = DateTime.Now;

                        #region Log
                        log.DebugFormat("Recepção OK do lote: ID = {0} - processo: {1} - Xml recebido: {2}", lotId, processorvo.ProcessID, strRetorno);
                        #endregion Log


                        strRetorno = strRetorno.RemoveNamespaceRet();
                        cstat = Int32.Parse(manip.TagSeek(strRetorno, "cStat"));
                        xDoc = XDocument.Parse(strRetorno);
                        cStatInfProt = (int?)xDoc?.Descendants().FirstOrDefault(x => x.Name.LocalName == "infProt")?.Elements().FirstOrDefault(x => x.Name.LocalName == "cStat");
                        validateCstat = ValidateCstatSync(syncLot, cStatInfProt);
                        if (ValidateCstatSync(syncLot, cStatInfProt))
                            cstat = cStatInfProt.Value;

                        if (strRetorno.IndexOf("<nRec>", StringComparison.InvariantCultureIgnoreCase) > -1)
                            nRec = Int64.Parse(manip.TagSeek(strRetorno, "nRec"));
                    }

                    // Runs even when ValidSchemaXML returned false. In that case the description
                    // is rebuilt from the original answer, while processors may now be empty.
                    _msgDescription = HelperXml.GetDynamicMessage(new NFeSendFactory(), cstat, "", strRetorno, validateCstat);
                    #endregion             Similar ao do else
                }

                // The Count check is needed because ValidSchemaXML may have cleared the list. For
                // codes in SendManager.cStats, the documents go through the time-limit
                // finalisation, which can also schedule a pending resend.
                if (processors.Count > 0 && SendManager.cStats.Contains(cstat))
                {
                    var nfejob = (TorrelioNfeJobVO)processorVO.TorrelioJob;
                    // processors and success are passed by ref. success comes back true when at
                    // least one document passed the 20-minute limit, whether a status consult
                    // resolved it or it was rejected by time.
                    FinalizaDocumentoPorTempo(xmlLot, ref processors, connection, isContingency, lotId, lotDate, sameTransactionMethods, ref success, cstat, nRec, strRetorno, syncLot);

                    if (!isContingency)
                    {
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            if (cstat == 999)
                            {
                                if (processorVO.TorrelioJob.UseSyncWS)
                                    processors.ForEach(processor => MessagesManager.InsertLogMessage(processor, Messages.InterrupçãoTemporariaWSConsCadSeAtivo, StatusMessages.Warning));
                            }
                        }
                    }

                    // Writes everything queued so far, including whatever
                    // FinalizaDocumentoPorTempo added after its own flushes.
                    processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                    // A negative or zero offline time is clamped to 0. For example, -5 gives 0 and
                    // 30 gives 30. In this path the connection is always registered as unstable,
                    // whatever EnableSefazUnstableControl says.
                    int timetonextattempt = connection.ConnectionOfflineTime > 0 ? connection.ConnectionOfflineTime : 0;
                    UnstableConnectionManager.Instance.AddUnstableConnection(connection.id, Convert.ToInt32(timetonextattempt), nfejob.CertName, "1");
                    log.Debug($"Adicionando a conexão de id {connection.id} e job {nfejob.Name} na lista de conexões instáveis.");
                    _unstableConnectionStart = DateTime.Now;

                    // Together with the next check, this returns for every code in
                    // SendManager.cStats except 656, whatever success is. A 656 falls through to
                    // the rejection or sent branches below.
                    if (cstat != 656 && SendManager.cStats.Contains(cstat) && !success)
                        return success;
                    if (cstat != 656 && SendManager.cStats.Contains(cstat) && success)
                        return success;

                }

                #region Rejeição
                // Rejection covers every code above 200 plus 114. For example, 204, or 225 when
                // still present after the retry, ends here, while 103 goes to the sent branch.
                if (cstat > 200 || cstat == 114)
                {
                    log.DebugFormat("Lote rejeitado: ID = {0} - processo: {1} - CSTAT: {2}", lotId, processorvo.ProcessID, cstat);
                    // For each document, sets the process to Error and decides which front-end
                    // record and which ERP integration to queue.
                    processors.ForEach(delegate (IProcessor processor)
                    {
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessorData.ProcessID, NewProcessStatus.Error));

                        // Becomes false only under SELDERIX with the second front-end model. Those
                        // documents get no ERP rejection integration here, and a front-end record
                        // is queued only when the cStat is configured as fixable.
                        bool addLogMessageAndStatus = true;

                        // Caso a flag UseFrontEndSecondModel esteja ativada todos os documentos que forem rejeitados terão que aparecer no frontEnd
                        // de reimprimir
                        if (RegConfig.Instance.IsSELDERIX)
                        {
                            if (GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel)
                            {
                                if (GeneralSettings.Instance.FixableCstats.Any(x => x.FixableCstat == cstat.ToString()))
                                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateFrontEndDocument, processor.ProcessorData, cstat));
                                addLogMessageAndStatus = false;
                            }
                            else
                            {
                                #region Caso o documento já tenha sido impresso deve-se aparecer no frontEnd para poder reimprimir ou cancelar
                                // Outside the second model, a document already printed in FS,
                                // DPEC, EPEC or FSDA contingency gets a front-end record, whatever
                                // its cStat.
                                bool hasPrintInFs = processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID,
                                    LogDocumentStatusEnum.PrintedInFS);
                                bool hasPrintInDPEC = processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID,
                                    LogDocumentStatusEnum.PrintedInDPEC);
                                bool hasPrintInEPEC = processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID,
                                    LogDocumentStatusEnum.PrintedInEPEC);
                                bool hasPrintInFSDA = processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID,
                                    LogDocumentStatusEnum.PrintedInFSDA);
                                if (hasPrintInFs || hasPrintInDPEC || hasPrintInEPEC || hasPrintInFSDA)
                                {
                                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateFrontEndDocument, processor.ProcessorData, cstat));
                                }
                                #endregion
                            }
                        }

                        if (addLogMessageAndStatus)
                        {
                            // A contingency document whose job waits for authorization or denial,
                            // and which is not yet EPEC-authorized, gets the awaiting variant of
                            // the rejected integration instead of the plain one.
                            if (ContingencyHelper.IsContingency(processor.ProcessorData.TpEmis, processorVO.TorrelioJob) && ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(processorVO.TorrelioJob)
                                && !processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAuthorized))
                            {
                                ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendRejectedAwaiting, sameTransactionMethods, NewProcessStatus.NotProcessed);
                            }
                            else
                            {
                                ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendRejected, sameTransactionMethods, NewProcessStatus.NotProcessed);
                            }
                        }

                        // While _continueProcess keeps its initial false, each rejected document's
                        // pending status is set to Finalized.
                        if (!_continueProcess)
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                        if (nRec > 0)
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentNRec, processor.ProcessorData.LogDocID, nRec));
                    });

                    // The lot is marked Error and stores the SEFAZ answer, using the job's
                    // compression encoding.
                    SendManager.AddUpdateLotMethod(strRetorno, lotId, LotStatus.Error, sameTransactionMethods, processorVO.TorrelioJob.GetEncodingCompressType);

                    // Adds the Rejected status with the cStat and the description held in
                    // _msgDescription to the same batch, which is then written as a whole.
                    processors.ForEach(processor => MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Rejected, MessageFactoryType.Geral, StatusMessages.Rejected, cstat, sameTransactionMethods, _msgDescription));

                    processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                    // success is true here even though every document was rejected; it signals
                    // that the lot was fully handled.
                    success = true;
                }
                #endregion Rejeição
                else
                {
                    // Records whether the parallel block below already ran ProcessReturn, so the
                    // cStat 104 fallback does not run it a second time.
                    bool processedReturn = false;

                    SendManager.AddUpdateLotMethod(strRetorno, lotId, LotStatus.Sent, sameTransactionMethods, processorVO.TorrelioJob.GetEncodingCompressType);

                    //foi passado validacao pois o lote estava sendo marcado como recebido quando o 
                    //status era diferente de 243,215
                    if (!strRetorno.Contains("<cStat>100") || !strRetorno.Contains("<cStat>150"))
                    {
                        SendManager.AddUpdateLotMethod(strRetorno, lotId, LotStatus.Sent, sameTransactionMethods, processorVO.TorrelioJob.GetEncodingCompressType);
                        // ProcessReturn later reloads this lot through HelperXml.GetLotXml with
                        // LotStatus.Sent. Flushing here stores the Sent update before that
                        // happens.
                        processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                        #region Parallel               
                        // Parallelism is capped at the machine's processor count. Only synchronous
                        // lots do work inside the loop: each document's ProcessReturn reads the
                        // same answer and shares the processorVO field.
                        ParallelOptions po = new ParallelOptions() { MaxDegreeOfParallelism = Environment.ProcessorCount };
                        //Paraleliza o método de de captura de processos e envio do protocolo para outbound
                        Parallel.ForEach(processors, po, (processor) =>
                        {
                            if (syncLot)
                            {
                                ProcessReturn(strRetorno, processor, lotId, connection);
                                processedReturn = true;
                            }
                        });
                        #endregion
                        //Caso o lote seja síncrono ele será removido aqui

                        if (syncLot)
                            processorVO.ProcessService.RemoveLot(Convert.ToInt64(lotId));

                        // Only the first document's log status is checked. When it has no
                        // Authorized, AuthorizedOutOfDate or Cancelled status and cStat is 999
                        // with UseSyncWS on, each document gets a warning whose text depends on
                        // the central ambient.
                        if (!processorVO.LogDocumentService.HasStatus(processors[0].ProcessorData.LogDocID, LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.AuthorizedOutOfDate, LogDocumentStatusEnum.Cancelled))
                        {
                            LotManager lotManager = new LotManager();
                            var processorsGetLot = new List<IProcessor>();
                            processorsGetLot.AddRange(processors);

                            if (cstat == 999)
                            {
                                if (processorVO.TorrelioJob.UseSyncWS)
                                {
                                    if (!(GeneralSettings.Instance.CentralConfig.IsCentralAmbient))
                                    {
                                        processorsGetLot.ForEach(processor => MessagesManager.InsertLogMessage(processor, Messages.InterrupçãoTemporariaWSConsCadSeAtivo, StatusMessages.Warning));
                                    }
                                    else
                                    {
                                        processorsGetLot.ForEach(processor => MessagesManager.InsertLogMessage(processor, Messages.InterrupçãoTemporariaWSConsCad, StatusMessages.Warning));
                                    }
                                }
                            }
                        }
                    }

                    // Asynchronous lots mark each document ReceivePending with a ReturnPendency
                    // status, except documents already carrying EPECPendingSync. The receipt
                    // number is stored for every document.
                    processors.ForEach(processor =>
                    {
                        List<LogDocumentStatusEnum> hasListStatus = processorVO.LogDocumentService.FindAllLogDocumentStatusEnum(processor.ProcessorData.LogDocID);

                        if (!hasListStatus.Contains(LogDocumentStatusEnum.EPECPendingSync) && !syncLot)
                        {
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.ReceivePending));

                            MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.ReturnPendency, Messages.Pendencias, StatusMessages.Sucesso, sameTransactionMethods);
                        }


                        if (nRec > 0)
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentNRec, processor.ProcessorData.LogDocID, nRec));
                    });

                    processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                    // For a synchronous lot whose answer contains cStat 104 and whose parallel
                    // block did not run ProcessReturn, the returns are processed one document at a
                    // time.
                    if (processedReturn == false && syncLot && strRetorno.Contains("<cStat>104"))
                    {
                        processors.ForEach(processor =>
                        {
                            ProcessReturn(strRetorno, processor, lotId, connection);
                        });
                    }

                    // Asynchronous lots hand their receipt to a new reception processor, which
                    // CreateReceiveProcess queues on the receive queue.
                    if (!syncLot)
                        CreateReceiveProcess(xmlLot, lotId, strRetorno, processors, cstat, processorVO, wsSendCallDatetime);

                    success = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the try block ends here, including a missing cStat, an unparsable
                // answer or an exception from the web service call.
                log.ErrorFormat("Erro enviando o lote: ID = {0} - processo: {1} - Detalhes: {2}", lotId, processorvo.ProcessID, HelperXml.FormatExceptionMsg(ex));
                WSNFeManager.VerifyTimeoutExceptionAlert(ex, "recepção", connection);

                // A missing certificate rejects and finalises each document at once with the
                // certificate message, through direct service calls rather than the batch. It
                // returns true, so the lot counts as handled.
                if (ex is MissingCertificateException)
                {
                    processors.ForEach(processor =>
                    {
                        MessagesManager.InsertLogMessageAndStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, MessageFactoryType.Certificado, StatusMessages.Rejected, ((int)Messages.CertificadoNaoEncontrado));
                        processor.ProcessorData.LogDocumentService.SetDocumentStatus(processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized);
                    });
                    success = true;
                    return success;
                }

                #region Controle de falha do SEFAZ
                // In the exception path, the connection is registered as unstable only when the
                // job enables SEFAZ unstable control, unlike the cStats path above.
                TorrelioNfeJobVO nfejob = (TorrelioNfeJobVO)processorVO.TorrelioJob;
                if (nfejob.EnableSefazUnstableControl)
                {
                    int timetonextattempt = connection.ConnectionOfflineTime > 0 ? connection.ConnectionOfflineTime : 0;
                    UnstableConnectionManager.Instance.AddUnstableConnection(connection.id, Convert.ToInt32(timetonextattempt), nfejob.CertName, "1");
                    log.Debug($"Adicionando a conexão de id {connection.id} e job {nfejob.Name} na lista de conexões instáveis.");
                    _unstableConnectionStart = DateTime.Now;
                }
                #endregion Controle de falha do SEFAZ

                // Here cstat may still be 0 and strRetorno empty when the failure happened before
                // an answer was parsed. For cstat 0, a non-contingency lot that was not finalised
                // gets a pending-lot process.
                FinalizaDocumentoPorTempo(xmlLot, ref processors, connection, isContingency, lotId, lotDate, sameTransactionMethods, ref success, cstat, nRec, strRetorno, syncLot);



                // When no document was resolved by the time limit, the lot status is set back to
                // Created.
                if (!success)
                    SendManager.AddUpdateLotMethod(strRetorno, lotId, LotStatus.Created, sameTransactionMethods, processorVO.TorrelioJob.GetEncodingCompressType);

                processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }
            return success;
        }

        /// <summary>
        /// Faz a finalização por tempo SLA do documento caso o mesmo tenha passado o limite de tempo
        /// SLA
        /// </summary>
        /// <param name="xmlLot"></param>
        /// <param name="processors"></param>
        /// <param name="connection"></param>
        /// <param name="isContingency"></param>
        /// <param name="lotId"></param>
        /// <param name="lotDate"></param>
        /// <param name="sameTransactionMethods"></param>
        /// <param name="success"></param>
        /// <param name="cstat"></param>
        /// <param name="nRec"></param>
        /// <param name="strRetorno"></param>
        /// <param name="syncLot"></param>
        private void FinalizaDocumentoPorTempo(string xmlLot, ref List<IProcessor> processors, NfeConnectionVO connection, bool isContingency, string lotId, DateTime lotDate, List<DAOMethodInvocationItem> sameTransactionMethods, ref bool success, int cstat, long nRec, string strRetorno, bool syncLot)
        {
            // The cast throws when the job is not an NFe job. Its CertName is used to remove the
            // unstable-connection entry.
            TorrelioNfeJobVO nfejob = (TorrelioNfeJobVO)processorVO.TorrelioJob;
            // Starts from the caller's value and only ever turns true, so a success that was
            // already true is kept.
            bool successProcess = success;
            bool lotFinalized = false;
            int limitMinutes = 20;
            // 37 is used as the cStat for both the dynamic message and the Rejected status of
            // documents finalised by time.
            int cstatTimeLimit = 37;
            int[] statusCanInu = new int[] { 1, 7 };
            // Documents already holding one of the statusCanInu log statuses are set apart. They
            // get no control message and no time-limit check; their presence can instead reject
            // the whole lot below.
            var nullifiedProcessors = processors.Where(p => p.ProcessorData.LogDocumentService.HasStatus(p.ProcessorData.LogDocID, statusCanInu)).ToList();

            processors.ForEach(delegate (IProcessor processor)
            {
                if (nullifiedProcessors.Contains(processor))
                {
                    log.DebugFormat("O documento {0} do lote {1} e processo {2} está inutilizado ou cancelado", processor.ProcessorData.DocumentKey, lotId, processor.ProcessorData.ProcessID);
                }
                else
                {
                    // Every remaining document gets the received-return control message on every
                    // call, before any time check.
                    InsertWSControlMessage(cstat, syncLot, processor);

                    // Measures from the moment the document entered the send queue. For example, a
                    // start 25 minutes ago gives 25, which is at least 20, so the document is
                    // handled as overdue.
                    TimeSpan timePassed = DateTime.Now.Subtract(processor.ProcessorData.StartDateInSendQueue);
                    // Emission types "4" and "5" are never finalised by time here, however long
                    // they have waited.
                    if (timePassed.TotalMinutes >= limitMinutes && !processor.ProcessorData.TpEmis.IsIn("4", "5"))
                    {
                        // Overwrites the shared description. RejectDocument below, and any later
                        // rejection in the same SendLot call, will carry the time-limit text.
                        _msgDescription = HelperXml.GetDynamicMessage(new NFeSendFactory(), cstatTimeLimit, "", "", false);

                        log.DebugFormat("Consultando documento {0} que está pendentes de envio", processor.ProcessorData.DocumentKey);
                        //verifica se há retorno do documento
                        if (ConsultStatusForUnstableRecept(processor.ProcessorData.DocumentKey, processor, lotId, connection))
                        {
                            log.DebugFormat("Encontrados o status final do documento {0} ", processor.ProcessorData.DocumentKey);
                        }
                        else
                        {
                            log.DebugFormat("Finalizando documento {0} por tempo limite", processor.ProcessorData.DocumentKey);
                            //finaliza o documento por tempo
                            RejectDocument(sameTransactionMethods, processor, cstatTimeLimit);
                            if (nRec > 0)
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentNRec, processor.ProcessorData.LogDocID, nRec));
                            SendManager.AddUpdateLotMethod(strRetorno, lotId, LotStatus.Error, sameTransactionMethods, processorVO.TorrelioJob.GetEncodingCompressType);
                            processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                            // The ERP rejection integration is added after the flush, so it is
                            // written by a later InvokeDAOMethods on the same list, for example
                            // the next document's flush or the caller's.
                            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                ERPManager.CreateIntegrationProcess(
                                    processor.ProcessorData,
                                    ProcessorEnum.IntegrationSendRejected,
                                    sameTransactionMethods,
                                    NewProcessStatus.NotProcessed);
                            lotFinalized = true;
                        }
                        // Any overdue document, whether resolved by the consult or rejected, marks
                        // the process as successful and removes the connection from the unstable
                        // list.
                        successProcess = true;
                        UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(connection.id, nfejob.CertName, "1");
                    }
                }
            });

            // When any document is already in one of the statusCanInu statuses and nothing was
            // finalised by time, every document in the lot is rejected with code 37, not only
            // those.
            if (nullifiedProcessors.Any() && !lotFinalized)
            {
                log.DebugFormat("Finalizando lote {0} com documentos cancelados/inutilizados", lotId);
                RejectCompleteLot(processors, lotId, sameTransactionMethods, strRetorno, cstatTimeLimit);
                lotFinalized = true;
            }

            log.DebugFormat("Lote Id: {0}, Síncrono: {1}, Contingência: {2}", lotId, syncLot, isContingency);

            // A pending-lot process is created only outside contingency, when the lot was not
            // finalised and the cStat is not 656. Its retry counter starts at 0.
            if (!isContingency && !lotFinalized && cstat != 656)
            {
                SendManager.CreateNFeSendPendingLotProcess(xmlLot, lotId, processors, 0,
                    processorVO, connection, lotDate, sameTransactionMethods);
            }

            success = successProcess;
        }

        /// <summary>
        /// Rejeita o lote completo
        /// </summary>
        /// <param name="processors"></param>
        /// <param name="lotId"></param>
        /// <param name="sameTransactionMethods"></param>
        private void RejectCompleteLot(List<IProcessor> processors, string lotId, List<DAOMethodInvocationItem> sameTransactionMethods, string strRetorno, int cstatTimeLimit)
        {
            // Rejects each document of the lot, marks the lot Error with the stored answer and
            // writes the batch.
            foreach (IProcessor processor in processors)
            {
                RejectDocument(sameTransactionMethods, processor, cstatTimeLimit);
            }
            SendManager.AddUpdateLotMethod(strRetorno, lotId, LotStatus.Error, sameTransactionMethods, processorVO.TorrelioJob.GetEncodingCompressType);
            processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        /// <summary>
        /// Rejeita o documento e cria as mensagens
        /// </summary>
        /// <param name="sameTransactionMethods"></param>
        /// <param name="processor"></param>
        private void RejectDocument(List<DAOMethodInvocationItem> sameTransactionMethods, IProcessor processor, int cstatTimeLimit)
        {
            // Only queues items on the given list and writes nothing. The description comes from
            // the shared _msgDescription, so it depends on what was set before the call.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessorData.ProcessID, NewProcessStatus.Error));
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
            MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Rejected, MessageFactoryType.Geral, StatusMessages.Rejected, cstatTimeLimit, sameTransactionMethods, _msgDescription);
        }

        /// <summary>
        /// Insere as mensagens de controle do WS
        /// </summary>
        /// <param name="cstat"></param>
        /// <param name="syncLot"></param>
        /// <param name="processor"></param>
        private void InsertWSControlMessage(int cstat, bool syncLot, IProcessor processor)
        {
            #region Mensagens de controle do WS
            // Synchronous lots get the received message plus one warning, chosen by whether cstat
            // is 999. Asynchronous lots get only the asynchronous received message. All of them
            // are written at once, not batched.
            if (syncLot)
            {
                MessagesManager.InsertLogMessage(processor, Messages.EncontradoXMLRetornoRecebido, StatusMessages.Sucesso);

                if (cstat == 999)
                    MessagesManager.InsertLogMessage(processor, Messages.InterrupçãoTemporariaWSConsCadSeAtivo, StatusMessages.Warning);
                else
                    MessagesManager.InsertLogMessage(processor, Messages.InterrupçãoTemporariaWSConsCad, StatusMessages.Warning);
            }
            else
                MessagesManager.InsertLogMessage(processor, Messages.EncontradoXMLRetornoRecebidoAssincrono, StatusMessages.Sucesso);
            #endregion
        }

        /// <summary>
        /// Consulta o documento e, caso autorizado ou denegado, processa o retorno
        /// </summary>
        /// <param name="documentKey"></param>
        /// <param name="processor"></param>
        /// <param name="lotId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        private bool ConsultStatusForUnstableRecept(string documentKey, IProcessor processor, string lotId, NfeConnectionVO connection)
        {
            try
            {
                // Logged at error level even on the normal path.
                log.ErrorFormat("Consultando documento com a chave - {0}", documentKey);
                // ConsultDocument returns an empty string when the consult raises
                // SEFAZConsultException, so that case falls through to false.
                string autXml = ConsultDocument(documentKey, processor, connection);

                if (!string.IsNullOrEmpty(autXml))
                {
                    // Only cStat 100 or 110 counts as a final answer. In that case the namespace
                    // is removed and ProcessReturn stores the authorised or denied state.
                    string consultCstat = XDocument.Parse(autXml).FindElement("cStat").ValueOrDefault();
                    if (consultCstat.IsIn("100", "110"))
                    {
                        autXml = autXml.RemoveNamespaceFromXml();
                        ProcessReturn(autXml, processor, lotId, connection);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other exception, including an XML parse error, is logged with its stack
                // trace and yields false, so the caller goes on to reject by time.
                log.ErrorFormat("Erro consultando documento com a chave - {0} - Exception - {1}", documentKey, ex.StackTrace);
            }

            return false;
        }

        private static bool ValidateCstatSync(bool syncLot, int? cStatInfProt)
        {
            // For example, syncLot true with infProt cStat 225 gives true, while syncLot false, or
            // a null infProt cStat, gives false.
            return syncLot && cStatInfProt.IsEqualsAny(243, 215, 225);
        }

        private bool ValidSchemaXML(ref string lotXml, string lotID, int cstat, List<IProcessor> processors, NfeConnectionVO connection, long nRec, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // Gets a logger from the same factory and log name as the class field.
            var log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.SendLog);

            try
            {
                log.DebugFormat("Validando schema do lote ID {0} com {1} documentos", lotID, processors.Count);
                var sendProcessors = new List<IProcessor>();
                // Invalid NFe blocks are removed from this copy. It replaces the caller's lot XML
                // only when at least one document is still valid.
                var backupXmlLot = lotXml;

                // For example, a CabReceipt of "4.00" points to ConnectorFolder\schemas\nfe\4.00.
                // The subfolder sorting last by name is taken, and the file nfe_v4.00.xsd is read
                // inside it.
                var schemaPath = JalvaTec.Services.Util.RegConfig.Instance.ConnectorFolder + @"\schemas\nfe\" + connection.CabReceipt;

                var schemaFilleName = $@"{Directory.GetDirectories(schemaPath).OrderByDescending(x => x).FirstOrDefault()}\nfe_v{connection.CabReceipt}.xsd";
                var serviceType = "http://www.portalfiscal.inf.br/nfe";

                var xmlLoaded = new XmlManipulation();
                var xmlPai = new XmlManipulation();
                xmlPai.XmlTargetName = serviceType;
                xmlPai.UrlPath = schemaFilleName;

                var parentFiledata = new List<int>();
                // Records the start of every "<NFe " opening tag in the lot. For example, [100,
                // 900] for two documents.
                var endOfIndexFile = lotXml.IndexOf("<NFe ");
                while (endOfIndexFile > -1)
                {
                    parentFiledata.Add(endOfIndexFile);
                    endOfIndexFile = lotXml.IndexOf("<NFe ", endOfIndexFile + 1);
                }

                foreach (var processor in processors)
                {
                    var docKey = processor.ProcessorData.DocumentKey;

                    // The first position of the document key in the lot. If the key is absent this
                    // is -1, and the signature lookup below throws, which leads to
                    // RejectProcessors.
                    var xmlData = lotXml.IndexOf(docKey);

                    var backItens = 0;
                    // Finds the last NFe start before the key. With starts [100, 900] and the key
                    // at 950, backItens is 900.
                    foreach (int index in parentFiledata)
                    {
                        if (index < xmlData)
                            backItens = index;
                        else
                            break;
                    }
                    // Keeps the whole NFe opening tag, up to and including its first ">", so its
                    // attributes are part of the fragment being validated.
                    var dataLength = lotXml.IndexOf(">", backItens) - backItens + 1;
                    var dataToValidate = lotXml.Substring(backItens, dataLength);

                    // Appends the infNFe element whose Id is the document key, as returned by
                    // SelectTag.
                    dataToValidate += xmlLoaded.SelectTag(lotXml, "infNFe", "Id", docKey);

                    var signatureIndexInit = lotXml.IndexOf("<Signature", xmlData);
                    var signatureIndexFinal = lotXml.IndexOf("</Signature>", xmlData);
                    // The Signature block is the first one after the key. The 12 added to its end
                    // index is the length of "</Signature>", so the closing tag is included.
                    var signature = lotXml.Substring(signatureIndexInit, (signatureIndexFinal + 12) - signatureIndexInit);
                    dataToValidate += signature + "</NFe>";

                    // The rebuilt fragment (opening tag, infNFe, Signature, closing tag) is
                    // checked against the XSD chosen above.
                    if (xmlPai.IsValidSchema(dataToValidate))
                    {
                        log.DebugFormat("lote ID {0} documento {1} com schema válido", lotID, docKey);
                        sendProcessors.Add(processor);
                    }
                    else
                    {
                        log.DebugFormat("lote ID {0} documento {1} schema inválido", lotID, docKey);

                        // Removal works by exact text match. A fragment that does not appear
                        // verbatim in the lot leaves the lot unchanged.
                        backupXmlLot = backupXmlLot.Replace(dataToValidate, "");

                        #region Mensagem de reotrno
                        const Messages msgCodeFalhaSchema = Messages.FalhaSchema;
                        const StatusMessages msgCodeFalhaSchemaStatus = StatusMessages.Rejected;

                        // Queues the SchemaFail status and a general message, both with the cStat
                        // returned by SEFAZ.
                        MessagesManager.AddLogMessageAndStatus(processor, 
                            LogDocumentStatusEnum.SchemaFail, MessageFactoryType.Certificado, 
                            msgCodeFalhaSchema, msgCodeFalhaSchemaStatus, cstat, sameTransactionMethods);
                        MessagesManager.AddLogMessage(processor, MessageFactoryType.Geral, 
                            msgCodeFalhaSchemaStatus, cstat, sameTransactionMethods);

                        if (RegConfig.Instance.IsSELDERIX)
                        {
                            if (GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel)
                            {
                                if (GeneralSettings.Instance.FixableCstats.Any(x => x.FixableCstat == cstat.ToString()))
                                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateFrontEndDocument, processor.ProcessorData, cstat));
                            }
                            else
                            {
                                var _hasPrintedInFs = processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID,
                                    LogDocumentStatusEnum.PrintedInFS);
                                var _hasPrintedInDPEC = processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID,
                                    LogDocumentStatusEnum.PrintedInDPEC);
                                var _hasPrintedInEPEC = processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID,
                                    LogDocumentStatusEnum.PrintedInEPEC);
                                var _hasPrintedInFSDA = processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID,
                                    LogDocumentStatusEnum.PrintedInFSDA);

                                if (_hasPrintedInFs || _hasPrintedInDPEC || _hasPrintedInEPEC || _hasPrintedInFSDA)
                                    processor.ProcessorData.SELDERIXService.InsertOrUpdateFrontEndDocument(processor.ProcessorData, cstat);

                                CreateERPIntegrationProcessForSchemaFail(processor, sameTransactionMethods);
                            }
                        }
                        else
                        {
                            CreateERPIntegrationProcessForSchemaFail(processor, sameTransactionMethods);
                        }
                        #endregion

                        // Every document that fails the schema check is finalised; its receipt
                        // number is also stored when there is one.
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                        if (nRec > 0)
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentNRec, processor.ProcessorData.LogDocID, nRec));
                    }
                }

                // With at least one valid document, the caller's processors list is narrowed to
                // the valid ones. The lot is stored again as Created with only their process ids,
                // and the reduced XML is returned through lotXml.
                if (sendProcessors.Count > 0)
                {
                    processors.RemoveAll(proc => !sendProcessors.Contains(proc));

                    List<long> processIDList = new List<long>();
                    sendProcessors.ForEach(pro => processIDList.Add(pro.ProcessorData.ProcessID));
                    var lot = new JalvaTec.Services.Business.Log.LotVO()
                    {
                        Status = LotStatus.Created,
                        Lotid = Convert.ToInt32(lotID),
                        ListProcessID = processIDList
                    };
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLot, lot));

                    processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    log.DebugFormat("Enviando novo lote ID {0} com {1} documentos", lotID, sendProcessors.Count);
                    lotXml = backupXmlLot;
                    return true;
                }

                // When no document is valid, the lot is marked Received, processors is cleared and
                // false is returned. The caller then skips the cStats block, and its rejection
                // loop finds no documents.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLotStatus, Convert.ToInt64(lotID), LotStatus.Received));

                processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                processors.Clear();
                log.DebugFormat("Todos os documentos do lote ID {0} estavam com falha de schema", lotID);
                return false;
            }
            catch (Exception ex)
            {
                log.DebugFormat("Erro validando schema do lote ID {0} Detalhes: {1}", lotID, HelperXml.FormatExceptionMsg(ex));
                // On any exception every document in processors is rejected, whatever the schema
                // result was, and the lot is marked Received.
                RejectProcessors(cstat, log, processors, lotID, sameTransactionMethods);
                return false;
            }
        }

        private void CreateERPIntegrationProcessForSchemaFail(IProcessor processor, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // A contingency document waiting for authorization or denial, and not yet
            // EPEC-authorized, gets the awaiting integration. Any other document gets the
            // schema-fail integration.
            if (ContingencyHelper.IsContingency(processor.ProcessorData.TpEmis, processor.ProcessorData.TorrelioJob) && ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(processor.ProcessorData.TorrelioJob, processor.ProcessorData.LogDocID)
                && !processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAuthorized))
            {
                ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendRejectedAwaiting, sameTransactionMethods, NewProcessStatus.NotProcessed);
            }
            else
            {
                ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendSchemaFail, sameTransactionMethods, NewProcessStatus.NotProcessed);
            }

            // An additional conversion-error integration is queued only when the job has an
            // integration file, generates errors on schema failure, and the input file name ends
            // in ".txt" (any case).
            if (!string.IsNullOrEmpty(((TORRELIOEletronicJobVO)processor.ProcessorData.TorrelioJob).FileIntegration) && 
                ((TORRELIOEletronicJobVO)processor.ProcessorData.TorrelioJob).GenerateErrorIntegrationOnSchemaFail)
            {
                if (processor.ProcessorData.InputFileName.ToLower().EndsWith(".txt"))
                {
                    ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema, sameTransactionMethods, NewProcessStatus.NotProcessed);
                }
            }
        }

        /// <summary>
        /// Rejeita todos os processadores do lote
        /// </summary>
        /// <param name="cstat"></param>
        /// <param name="log"></param>
        /// <param name="processors"></param>
        /// <param name="lotID"></param>
        /// <param name="sameTransactionMethods"></param>
        private void RejectProcessors(int cstat, ILog log, List<IProcessor> processors, string lotID, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // Each document gets the Rejected status with the shared description and a rejected
            // integration. The lot is then marked Received and the whole batch is written.
            foreach (var processor in processors)
            {
                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Rejected, MessageFactoryType.Geral, StatusMessages.Rejected, cstat, sameTransactionMethods, _msgDescription);
                ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendRejected, sameTransactionMethods, NewProcessStatus.NotProcessed);
            }

            log.DebugFormat("rejeitados os {0} documento(s) do lote: {1}", processors.Count, lotID);

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLotStatus, Convert.ToInt64(lotID), LotStatus.Received));
            processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        private void CreateReceiveProcess(string xmlLot, string loteID, string strRetorno, List<IProcessor> processors, int cstat, NFeProcessorVO processorVO, DateTime wsSendCallDatetime)
        {
            // Keyed by document key. Duplicate keys overwrite the dictionary entry but still
            // appear twice in indentifyList.
            IDictionary<string, IProcessor> dicProcessors = new Dictionary<string, IProcessor>();
            List<string> indentifyList = new List<string>();
            log.DebugFormat("Lote OK: ID = {0} - processo: {1} - CSTAT: {2}", loteID, processorVO.ProcessID, cstat);

            log.DebugFormat("criando processo de recepção do lote: ID = {0}", loteID);

            HelperXml.FreeMemory(processors);

            processors.ForEach(processor =>
            {
                // The reception processor is built from these two collections, matching the way
                // the first SendLot overload rebuilds its list from IdentifyList and
                // DicProcessors.
                dicProcessors[processor.ProcessorData.DocumentKey] = processor;
                indentifyList.Add(processor.ProcessorData.DocumentKey);
            });

            NFeProcessorVO nfeReceptionVO = new NFeProcessorVO();
            nfeReceptionVO.DicProcessors = dicProcessors;
            nfeReceptionVO.IdentifyList = indentifyList;
            // The queue manager, registry process, input file name and LogDocID all come from the
            // first document. processors must therefore not be empty here.
            nfeReceptionVO.QueueManager = processors[0].ProcessorData.QueueManager;
            nfeReceptionVO.TorrelioJob = processorVO.TorrelioJob;
            nfeReceptionVO.eReceptionXml = strRetorno;
            nfeReceptionVO.LotID = loteID;
            nfeReceptionVO.eLotXml = xmlLot;
            nfeReceptionVO.RegistryProcessID = processors[0].ProcessorData.RegistryProcessID;
            nfeReceptionVO.InputFileName = processors[0].ProcessorData.InputFileName;
            nfeReceptionVO.LogDocID = processors[0].ProcessorData.LogDocID;
            nfeReceptionVO.SchemaValidated = processorVO.SchemaValidated;
            nfeReceptionVO.WsSendCallDatetime = wsSendCallDatetime;

            // The new reception processor gets the lot XML, the receipt answer and the send time,
            // and waits on the receive queue instead of running here.
            IProcessor receptionProcessor = ProcessorFactory.Instance.CreateProcessor(ProcessorEnum.NFeReceive, nfeReceptionVO);
            processorVO.QueueManager.ReceiveQueue.Enqueue(receptionProcessor);
        }

        private void ProcessReturn(string sefazReturn, IProcessor processor, string lotId, NfeConnectionVO connection)
        {
            int cstat;
            // Reloads this lot's XML in Sent status, so the Sent update must already be stored, as
            // SendLot does before its parallel loop.
            var lotXml = HelperXml.GetLotXml(long.Parse(lotId), LotStatus.Sent, processor.ProcessorData.TorrelioJob);
            HelperXml.FillXmlDocuments(processorVO, new List<IProcessor> { processor });
            // Every DAO change for this one document is collected here and written in a single
            // InvokeDAOMethods near the end.
            List<DAOMethodInvocationItem> save = new List<DAOMethodInvocationItem>();
            // Maps each output processor VO to the stored process created for it. The ids are
            // copied back only after the batch is written.
            Dictionary<ProcessorVO, NewProcessVO> dicEnqueueProcessors = new Dictionary<ProcessorVO, NewProcessVO>();
            // Repository writes queued by AddWriteFileMethod. They run through
            // Repository.WriteFiles only after the database batch has been written.
            List<MethodInvocationItem> fileMethods = new List<MethodInvocationItem>();

            var xDoc = XDocument.Parse(sefazReturn);
            var infProt = xDoc.Root.Descendants().Where(x => x.Name.LocalName == "infProt").FirstOrDefault();
            var lotNFeElements = XDocument.Parse(lotXml).Root.Descendants().Where(x => x.Name.LocalName == "NFe").ToList();
            // Picks the NFe whose infNFe Id ends with this document's key without prefix. If none
            // matches, the first NFe in the lot is used.
            var nfeElement = lotNFeElements.FirstOrDefault(x => (x.FindChild("infNFe")?.FindAttribute("Id")?.ValueOrDefault() ?? string.Empty).EndsWith(processor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix()))
                ?? lotNFeElements.FirstOrDefault();
            string nfe = nfeElement.ToString();
            string nfeId = nfeElement.FindChild("infNFe")?.FindAttribute("Id")?.ValueOrDefault();
            // The key comes from the protocol's chNFe when present, otherwise from
            // processorVO.DocKeyWithoutPrefix. The documentKey below then always carries the "NFe"
            // prefix.
            string key = infProt?.FindChild("chNFe")?.ValueOrDefault() ?? processorVO?.DocKeyWithoutPrefix;
            string documentKey = "NFe" + key.RemoveDocumentKeyPrefix();
            // A missing or non-numeric cStat leaves cstat at 0, which ends in the rejected branch
            // unless the protocol is missing entirely.
            int.TryParse(infProt?.FindChild("cStat")?.Value, out cstat);

            // Flags an answer that reports cStat 100 or 150 but contains no nProt element
            // anywhere. Such an answer is later treated like 999.
            bool protocolNotReturned = !xDoc.ElementExists("nProt") && (cstat == 100 || cstat == 150);
            string nProtValue = !protocolNotReturned ? infProt?.FindChild("nProt")?.Value?.OnlyNumerics() : null;
            long nProt = 0;
            if (!string.IsNullOrWhiteSpace(nProtValue))
                long.TryParse(nProtValue, out nProt);
            // A cStat of 110 with no usable protocol number (nProt 0 after keeping only digits)
            // sends the document to a status consult below.
            bool forbiddenWithoutProtocol = nProt == 0 && cstat.IsEqualsAny(110);

            string xMotivo = infProt?.FindChild("xMotivo")?.Value ?? string.Empty;
            string msgDescription = HelperXml.GetDynamicMessage(new NFeSendFactory(), cstat, xMotivo, null, false);

            if (protocolNotReturned)
                cstat = 999;

            // When there is no infProt at all, the answer is handled through the 999 consult path.
            if (infProt == null)
                cstat = 999;

            LogSefazMessageToDocument(xDoc, documentKey, processor);

            // The log statuses are read once, before this method adds any. The print checks and
            // the Authorized check below use this snapshot.
            var processLogStatus = processorVO.LogDocumentService.FindAllLogDocumentStatusEnum(processor.ProcessorData.LogDocID);
            // By default the stored return is the infProt element without formatting. The consult
            // paths below can replace it.
            string retFinal = infProt?.ToString(SaveOptions.DisableFormatting) ?? string.Empty;

            if (forbiddenWithoutProtocol)
            {
                MessagesManager.InsertLogMessage(processor, MessageFactoryType.Certificado, StatusMessages.Rejected, (int)Messages.DocumentoDenegadoSemProtocolo);
                log.DebugFormat("Documento Denegado com protocolo não retornado pela SEFAZ, consultando status do documento " + key);

                string consultReturn = ConsultDocument(key, processor, connection);
                if (!string.IsNullOrWhiteSpace(consultReturn))
                {
                    var consultXml = XDocument.Parse(consultReturn);
                    long consultNProt;
                    long.TryParse(consultXml.FindElement("nProt")?.ValueOrDefault(), out consultNProt);
                    int consultCstat;
                    int.TryParse(consultXml.FindElement("cStat")?.ValueOrDefault(), out consultCstat);

                    // If the consult also shows 110 without a protocol, cstat becomes 42 with a
                    // fixed description. Otherwise the consult's own cStat and reason are used,
                    // and the consult XML becomes the stored return.
                    if (consultNProt == 0 && consultCstat.IsEqualsAny(110))
                    {
                        cstat = 42;
                        msgDescription = "Documento Denegado com protocolo não retornado pela SEFAZ";
                    }
                    else
                    {
                        cstat = consultCstat;
                        msgDescription = HelperXml.GetDynamicMessage(new NFeSendFactory(), cstat, consultXml.FindElement("xMotivo").ValueOrDefault(), null, false);
                    }

                    retFinal = consultReturn;
                }
                else
                {
                    // An empty consult answer turns the document into a 999 case with an
                    // uncatalogued-error description.
                    cstat = 999;
                    msgDescription = "Rejeição: Erro não catalogado";
                }
            }

            // For 204 or 999 on a document not yet Authorized, the Duplicated status is queued and
            // SEFAZ is asked for the document's current state.
            if (cstat == 204 || cstat == 999)
            {
                if (!processLogStatus.Contains(LogDocumentStatusEnum.Authorized))
                {
                    MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Duplicated, MessageFactoryType.Geral, StatusMessages.Sucesso, cstat, save, msgDescription);

                    String RetConsSettings = ConsultDocument(key, processor, connection);
                    var RetXML = string.IsNullOrEmpty(RetConsSettings) ? null : XDocument.Parse(RetConsSettings);

                    if (!string.IsNullOrEmpty(RetConsSettings))
                    {
                        if (RetConsSettings.IndexOf("<cStat>100</cStat>") > 0 || RetConsSettings.IndexOf("<cStat>150</cStat>") > 0)
                        {
                            NewProcessVO process = null;

                            var processList = processorVO.ProcessService.GetProcessList(processor.ProcessorData.LogDocID,
                                ProcessorEnum.NFeSend);

                            // The consult's digVal is compared with each stored NFeSend process's
                            // DigestValue to find the version that SEFAZ authorised.
                            var _digVal = RetXML.FindElement("digVal").ValueOrDefault();

                            foreach (var p in processList)
                            {
                                var _eXml = XDocument.Parse(p.Document.RemoveNamespaceFromXml());
                                var _digestValue = _eXml.FindElement("DigestValue").ValueOrDefault();

                                // On a match, cstat becomes 100 or 150 and the return is rebuilt
                                // in reception form. The processor is redirected to that process's
                                // ids and XML, so the authorised branch below updates the matching
                                // process.
                                if (_digestValue == _digVal)
                                {
                                    if (RetConsSettings.IndexOf("<cStat>100</cStat>") > 0)
                                        cstat = 100;
                                    else if (RetConsSettings.IndexOf("<cStat>150</cStat>") > 0)
                                        cstat = 150;
                                    msgDescription = null;
                                    retFinal = HelperXml.GetRetReceptionPattern(RetConsSettings);
                                    process = p;

                                    // Processo de recepção apontar para esse processo de recepção
                                    processor.ProcessorData.ProcessID = process.ProcessID;
                                    processor.ProcessorData.ProcessDataID = process.ProcessDataID;
                                    processor.ProcessorData.RegistryProcessID = process.RegistryProcessID;
                                    processor.ProcessorData.eXml = p.Document;
                                    break;
                                }
                            }

                            // When no stored version matches digVal, only a debug line is logged,
                            // and cstat stays 204 or 999.
                            if (process == null)
                            {
                                log.DebugFormat("Rejeição: {0}", MessageFactory.Geral.GetMessage((int)Messages.ConsultaDivergenteRetornada));
                            }
                        }
                        else if (RetConsSettings.IndexOf("<cStat>999</cStat>") < 0)
                        {
                            MessagesManager.AddLogMessage(processor, MessageFactoryType.Geral, StatusMessages.Sucesso, int.Parse(RetXML.FindElement("cStat").ValueOrDefault()), save);
                        }
                    }
                    else
                    {
                        // An empty consult answer is recorded as a closed-connection message whose
                        // text depends on the central ambient.
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            MessagesManager.AddLogMessage(processor, Messages.ConsultaProtocoloSincronoAtivoRetornouConexãoFechada, StatusMessages.OcorrênciasPlanejadas, save);
                        else
                        { 
                            MessagesManager.AddLogMessage(processor, Messages.ConsultaProtocoloRetornouConexãoFechada, StatusMessages.OcorrênciasPlanejadas, save);
                        }
                    }

                    Thread.Sleep(10);
                }
            }

            // Codes 100 and 150 both take the authorised path; the log line tells them apart.
            if (cstat.IsEqualsAny(100, 150)) //Autorizado
            {
                log.DebugFormat("Documento: {0} - lote: {1} - {2}", key, lotId,
                    (cstat.Equals(100) ? "AUTORIZADO" : "AUTORIZADO FORA DO PRAZO"));

                // With KeepRepository on, the NFe, the return and any ExtraDoc are queued as
                // files. For example, an nfeId of "NFeX" gives "NFeX-nfe.xml", "NFeX-aut.xml" and
                // "NFeX-extradoc.xml".
                if (GeneralSettings.Instance.GeneralSettingsConfig.KeepRepository)
                {
                    string targetName = nfeId + "-nfe.xml";
                    Repository.AddWriteFileMethod(nfe, targetName, processor.ProcessorData.TorrelioJob.id, processor.ProcessorData.DocumentKey, processor.ProcessorData.LogDocID, fileMethods);

                    targetName = nfeId + "-aut.xml";
                    Repository.AddWriteFileMethod(retFinal, targetName, processor.ProcessorData.TorrelioJob.id, processor.ProcessorData.DocumentKey, processor.ProcessorData.LogDocID, fileMethods);

                    if (!string.IsNullOrEmpty(processor.ProcessorData.ExtraDoc))
                    {
                        targetName = nfeId + "-extradoc.xml";
                        Repository.AddWriteFileMethod(processor.ProcessorData.ExtraDoc, targetName, processor.ProcessorData.TorrelioJob.id, processor.ProcessorData.DocumentKey, processor.ProcessorData.LogDocID, fileMethods);
                    }
                }

                processor.ProcessorData.eAutXml = retFinal;
                // The stored process is loaded again and given the return and Processed status,
                // and the change is queued in the batch.
                var process = processorVO.ProcessService.GetProcess(processor.ProcessorData.ProcessID);
                process.AutXml = processor.ProcessorData.eAutXml;
                process.Status = NewProcessStatus.Processed;
                save.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, process));

                FSDAPrintBlockerManager.Instance.InformComunicationsOnline(process.JobID, process);

                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Authorized, MessageFactoryType.Geral, StatusMessages.Sucesso, cstat, save, msgDescription);

                // A contingency document waiting for authorization, not yet EPEC-authorized, has
                // its awaiting integration set back to NotProcessed.
                if (ContingencyHelper.IsContingency(processor.ProcessorData.TpEmis, processor.ProcessorData.TorrelioJob) && ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(processor.ProcessorData.TorrelioJob, processor.ProcessorData.LogDocID)
                    && !processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAuthorized))
                {
                    AwaitingIntegrationManager.UpdateAwaitingIntegration(processor.ProcessorData.LogDocID, NewProcessStatus.NotProcessed, save);
                }

                ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendFromSendProcessRetXml, save, NewProcessStatus.NotProcessed);

                StatisticsItemVO statisticItem = new StatisticsItemVO(
                    processor.ProcessorData.eXml, processor.ProcessorData.DocumentKey, StatisticsStatus.Authorized, true,
                    StatisticsDocumentType.Saida, processor.ProcessorData.TorrelioJob, connection.ambientType);
                save.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statisticItem));
                // Clears the EPEC pending, blocked and attempts-completed statuses once the
                // document is authorised.
                save.Add(new DAOMethodInvocationItem(DAOMethod.RemoveLogMessageStatus, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECPendingSync));
                save.Add(new DAOMethodInvocationItem(DAOMethod.RemoveLogMessageStatus, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECBlocked));
                save.Add(new DAOMethodInvocationItem(DAOMethod.RemoveLogMessageStatus, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.CompletedEPECSyncAttempts));

                // Writes the NFe and return into the shared processorVO, which B2BHelper reads on
                // the next line.
                processorVO.eXml = nfe;
                processorVO.eAutXml = retFinal;
                processor.ProcessorData.eAutXml = retFinal;

                B2BHelper.CreateB2BProcess(processorVO.eXml, processor.ProcessorData.AddDataXml, process, false, save, log, processor.ProcessorData.TorrelioJob);

                // Output processes are created only when the job's link component is a group with
                // at least one member.
                if (processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO torrelioLinkGroup && torrelioLinkGroup.TORRELIOLinkComponent.Count > 0)
                {
                    string doc = string.Empty;
                    var noprint = false;
                    // An FSDA print block, a BloquearImpressao tag or a NaoImprimirDocumento tag
                    // in the additional data each suppress printing. Only the first two also
                    // record a status.
                    if (!FSDAPrintBlockerManager.Instance.CanPrint(processor.ProcessorData.TorrelioJob.id))
                    {
                        MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.FSDAPrintBlocked, Messages.FSDAPrintBlocked, StatusMessages.Sucesso, save);
                        noprint = true;
                    }

                    if (processor.ProcessorData.AddDataXml != null)
                    {
                        #region Bloqueio de Impressão
                        if (processor.ProcessorData.AddDataXml.InvariantContains("<BloquearImpressao"))
                        {
                            log.DebugFormat("O documento {0} não será impresso pois possui a tag BloquearImpressao nos dados adicionais", process.DocumentKey);
                            MessagesManager.InsertLogMessageAndStatus(processor, LogDocumentStatusEnum.PrintBlockedByERP, Messages.PrintBlockedByERP);
                            noprint = true;
                        }

                        if (processor.ProcessorData.AddDataXml.InvariantContains("<NaoImprimirDocumento"))
                        {
                            noprint = true;
                        }
                        #endregion
                    }

                    // Members are handled in ConnectionType order. Form and Cold are acted on, and
                    // other types are ignored.
                    foreach (var connectionVO in ((TORRELIOLinkGroupVO)processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.OrderBy(x => x.OutputConnection.ConnectionType))
                    {
                        switch (connectionVO.OutputConnection.ConnectionType)
                        {
                            case OutputConnectionType.Form:
                                // A form is printed only when the snapshot shows no earlier print
                                // of any kind (normal, FS, DPEC, EPEC, FSDA or SVC) and nothing
                                // suppressed printing.
                                if (!processLogStatus.Contains(LogDocumentStatusEnum.Printed) &&
                                    !processLogStatus.Contains(LogDocumentStatusEnum.PrintedInFS) &&
                                    !processLogStatus.Contains(LogDocumentStatusEnum.PrintedInDPEC) &&
                                    !processLogStatus.Contains(LogDocumentStatusEnum.PrintedInEPEC) &&
                                    !processLogStatus.Contains(LogDocumentStatusEnum.PrintedInFSDA) &&
                                    !processLogStatus.Contains(LogDocumentStatusEnum.PrintedInSVC) &&
                                    !noprint)
                                {
                                    // A form connection chosen by the additional data takes
                                    // precedence over the group member's connection.
                                    FormConnectionVO formConnection = OutputConnectionManager.Instance.GetFormsConnectionByExtraDoc(processor.ProcessorData.AddDataXml);
                                    if (formConnection == null)
                                        formConnection = (FormConnectionVO)connectionVO.OutputConnection;

                                    if (formConnection.Print)
                                    {
                                        var fillprocessor = ReceiveManager.GetFormsProcessorVO(processor,
                                                                                               formConnection,
                                                                                               ref doc,
                                                                                               true,
                                                                                               !processor.ProcessorData.TpEmis.IsIn("1", "4", "6", "7"));
                                        if (fillprocessor != null)
                                        {
                                            var processFormVo = ReceiveManager.GetNewProcessVO(formConnection,
                                                                                               ProcessorEnum.FormsSend,
                                                                                               processor);
                                            // A printer id above 0 taken from the filled processor
                                            // overrides the process's printer.
                                            if (fillprocessor.PrinterId > 0)
                                                processFormVo.PrinterID = fillprocessor.PrinterId;
                                            save.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, processFormVo));
                                            dicEnqueueProcessors[fillprocessor] = processFormVo;
                                        }
                                    }
                                }
                                break;

                            case OutputConnectionType.Cold:
                                // Cold outputs are always created for authorised documents, with
                                // no print checks.
                                var fillprocessorCold = ReceiveManager.GetColdProcessorVO(processor,
                                                                                       connectionVO.OutputConnection,
                                                                                       ref doc, false);
                                var processColdVO = ReceiveManager.GetNewProcessVO(connectionVO.OutputConnection,
                                                                                   ProcessorEnum.ColdSend,
                                                                                   processor);
                                save.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, processColdVO));

                                dicEnqueueProcessors[fillprocessorCold] = processColdVO;
                                break;
                            default:
                                break;
                        }
                    }
                }

                // When the job allows it, a Cold user and DEST_CNPJ permission are created for the
                // recipient CNPJ in the NFe.
                if (((TorrelioNfeJobVO)processor.ProcessorData.TorrelioJob).CreateNewColdUserAutomatic)
                    CreateColdUserAutomatic(nfe);

                if (RegConfig.Instance.IsSELDERIX)
                {
                    // Under SELDERIX, an existing front-end record is marked
                    // AuthorizedOrForbidden. Under the second model, deferred rejection
                    // integrations are switched to Processed immediately rather than through the
                    // batch.
                    if (processorVO.SELDERIXService.HasFrontEndRegister(processor.ProcessorData.TorrelioJob.id, processor.ProcessorData.DocumentKey))
                        save.Add(new DAOMethodInvocationItem(DAOMethod.SetFrontEndDocumentStatus, processor.ProcessorData.TorrelioJob.id, processor.ProcessorData.DocumentKey, SELDERIXFrontEndStatusVO.AuthorizedOrForbidden));

                    if (GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel)
                    {
                        var deferredProcesses = processorVO.ProcessService.GetProcessIdList(processor.ProcessorData.LogDocID, NewProcessStatus.Deferred, ProcessorEnum.IntegrationSendRejected, ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema);

                        if (deferredProcesses.Any())
                            deferredProcesses.ForEach(x => processorVO.ProcessService.SetProcessStatus(x, NewProcessStatus.Processed));
                    }
                }
            }
            else if (cstat.IsEqualsAny(110))
            {
                log.DebugFormat("Documento: {0} - lote: {1} - DENEGADO", key, lotId);
                var process = processorVO.ProcessService.GetProcess(processor.ProcessorData.ProcessID);
                processor.ProcessorData.eAutXml = retFinal;
                process.AutXml = processor.ProcessorData.eAutXml;
                process.Status = NewProcessStatus.Processed;
                // Unlike the authorised path, the process update is written immediately instead of
                // being queued in save.
                processorVO.ProcessService.SetProcess(process);

                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Forbidden, MessageFactoryType.Geral, StatusMessages.Sucesso, cstat, save, msgDescription);

                string targetName = nfeId + "-nfe.xml";
                Repository.AddWriteFileMethod(nfe, targetName, processor.ProcessorData.TorrelioJob.id, processor.ProcessorData.DocumentKey, processor.ProcessorData.LogDocID, fileMethods);

                if (!string.IsNullOrEmpty(processor.ProcessorData.ExtraDoc))
                {
                    targetName = nfeId + "-extradoc.xml";
                    // The ExtraDoc file is written at once here, while the NFe and denial files
                    // are queued and written after the batch.
                    Repository.WriteFile(processor.ProcessorData.ExtraDoc, targetName, processor.ProcessorData.TorrelioJob.id, processor.ProcessorData.DocumentKey, processor.ProcessorData.LogDocID);
                }

                if (processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO torrelioLinkGroup && torrelioLinkGroup.TORRELIOLinkComponent.Count > 0)
                {
                    foreach (var connectionVO in ((TORRELIOLinkGroupVO)processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                    {
                        switch (connectionVO.OutputConnection.ConnectionType)
                        {
                            case OutputConnectionType.Cold:
                                string doc = string.Empty;
                                var fillprocessorCold = ReceiveManager.GetColdProcessorVO(processor,
                                                                                       connectionVO.OutputConnection,
                                                                                       ref doc, false);
                                var processColdVO = ReceiveManager.GetNewProcessVO(connectionVO.OutputConnection,
                                                                                   ProcessorEnum.ColdSendForbidden,
                                                                                   processor);
                                save.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, processColdVO));
                                // Denied Cold outputs use ColdSendForbidden. Their processor takes
                                // the new process's data id and is flagged IsForbidden.
                                fillprocessorCold.ProcessDataID = processColdVO.ProcessDataID;
                                fillprocessorCold.IsForbidden = true;
                                dicEnqueueProcessors[fillprocessorCold] = processColdVO;
                                break;
                            default:
                                break;
                        }
                    }
                }

                // For example, an nfeId of "NFeX" stores the denial return as "NFeX-den.xml".
                targetName = nfeId + "-den.xml";
                Repository.AddWriteFileMethod(retFinal, targetName, processor.ProcessorData.TorrelioJob.id, processor.ProcessorData.DocumentKey, processor.ProcessorData.LogDocID, fileMethods);

                if (ContingencyHelper.IsContingency(processor.ProcessorData.TpEmis, processor.ProcessorData.TorrelioJob) && ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(processor.ProcessorData.TorrelioJob, processor.ProcessorData.LogDocID))
                {
                    AwaitingIntegrationManager.UpdateAwaitingIntegration(processor.ProcessorData.LogDocID, NewProcessStatus.NotProcessed, save);
                }

                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Forbidden, MessageFactoryType.Geral, StatusMessages.Sucesso, cstat, save, msgDescription);
                ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendForbidden, save, NewProcessStatus.NotProcessed);
                StatisticsItemVO statisticItem = new StatisticsItemVO(
                    processor.ProcessorData.eXml, processor.ProcessorData.DocumentKey, StatisticsStatus.Forbidden, true,
                    StatisticsDocumentType.Saida, processor.ProcessorData.TorrelioJob, connection.ambientType);
                save.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statisticItem));

                if (RegConfig.Instance.IsSELDERIX)
                {
                    if (processorVO.SELDERIXService.HasFrontEndRegister(processor.ProcessorData.TorrelioJob.id, processor.ProcessorData.DocumentKey))
                        save.Add(new DAOMethodInvocationItem(DAOMethod.SetFrontEndDocumentStatus, processor.ProcessorData.TorrelioJob.id, processor.ProcessorData.DocumentKey, SELDERIXFrontEndStatusVO.AuthorizedOrForbidden));

                    if (GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel)
                    {
                        var deferredProcesses = processorVO.ProcessService.GetProcessIdList(processor.ProcessorData.LogDocID, NewProcessStatus.Deferred, ProcessorEnum.IntegrationSendRejected, ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema);

                        if (deferredProcesses.Any())
                            deferredProcesses.ForEach(x => processorVO.ProcessService.SetProcessStatus(x, NewProcessStatus.Processed));
                    }
                }
            }
            else
            {
                // Every code other than 100, 150 and 110 counts as a rejection, including 204 and
                // the 999 cases that no consult resolved.
                log.DebugFormat("Documento: {0} - lote: {1} - REJEITADO", key, lotId);

                if (cstat == 204)
                {

                    // A 204 records the Duplicated status and a duplicated integration, after an
                    // awaiting-integration update for contingency documents.
                    MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Duplicated, cstat, save);
                    if (ContingencyHelper.IsContingency(processor.ProcessorData.TpEmis, processor.ProcessorData.TorrelioJob) && ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(processor.ProcessorData.TorrelioJob, processor.ProcessorData.LogDocID))
                    {
                        AwaitingIntegrationManager.UpdateAwaitingIntegration(processor.ProcessorData.LogDocID, NewProcessStatus.NotProcessed, save);
                    }
                    ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendDuplicated, save, NewProcessStatus.NotProcessed);
                }
                else
                {
                    // Under SELDERIX with the second model, a cStat listed as fixable creates the
                    // rejection integration as Deferred instead of NotProcessed.
                    var rejeitdStatus = NewProcessStatus.NotProcessed;

                    if (RegConfig.Instance.IsSELDERIX)
                    {
                        if (GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel && GeneralSettings.Instance.FixableCstats.Any(x => x.FixableCstat == cstat.ToString()))
                        {
                            rejeitdStatus = NewProcessStatus.Deferred;
                            log.DebugFormat("O processo de integração será criado com status de adiado pois o cStat {0} consta na lista de rejeições passíveis de correção.", cstat);
                        }
                    }

                    MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Rejected, MessageFactoryType.Geral, StatusMessages.Sucesso, cstat, save, msgDescription);
                    // Contingency documents still waiting for authorization get the awaiting
                    // rejection integration. All others go through CreateRejectionIntegration,
                    // which handles 468 separately.
                    if (ContingencyHelper.IsContingency(processor.ProcessorData.TpEmis, processor.ProcessorData.TorrelioJob) && ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(processor.ProcessorData.TorrelioJob, processor.ProcessorData.LogDocID)
                        && !processor.ProcessorData.LogDocumentService.HasStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAuthorized))
                    {
                        ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendRejectedAwaiting, save, rejeitdStatus);
                    }
                    else
                    {
                        CreateRejectionIntegration(cstat, processor, save, rejeitdStatus);
                    }
                }

                // The front-end record follows the same rules as in SendLot. Under the second
                // model it depends on the cStat being fixable; otherwise it depends on an earlier
                // contingency print in the snapshot.
                if (RegConfig.Instance.IsSELDERIX)
                {
                    // Trecho de rejeição e como as impressões serão tratadas
                    // Caso a flag UseFrontEndSecondModel esteja ativada todos os documentos que forem rejeitados terão que aparecer no frontEnd
                    // de reimprimir
                    if (GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel)
                    {
                        if (GeneralSettings.Instance.FixableCstats.Any(x => x.FixableCstat == cstat.ToString()))
                        {
                            save.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateFrontEndDocument, processor.ProcessorData, cstat));
                        }
                    }
                    else if (!GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel && processLogStatus.Contains(LogDocumentStatusEnum.PrintedInFS, LogDocumentStatusEnum.PrintedInDPEC, LogDocumentStatusEnum.PrintedInEPEC, LogDocumentStatusEnum.PrintedInFSDA))
                    {
                        save.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateFrontEndDocument, processor.ProcessorData, cstat));
                    }
                }

                // The rejection statistic uses the NFe taken from the lot and the key from the
                // answer, not the processor's own XML.
                StatisticsItemVO statisticItem = new StatisticsItemVO(
                    nfe, documentKey, StatisticsStatus.Rejected, true, StatisticsDocumentType.Saida, processor.ProcessorData.TorrelioJob, connection.ambientType);

                save.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, statisticItem));
            }

            // Every path, whatever its cStat, passes through the automatic-reprocess check.
            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessorData.ProcessID, cstat, processor.ProcessorData.LogDocID, false, log, processorVO.TorrelioJob.kind);

            // The document is finalised and the lot marked Received before the whole per-document
            // batch is written.
            save.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));

            SendManager.AddUpdateLotMethod(string.Empty, lotId, LotStatus.Received, save, processorVO.TorrelioJob.GetEncodingCompressType);

            processorVO.ProcessService.InvokeDAOMethods(save);

            // The repository files are written once the document's final state is stored.
            Repository.WriteFiles(fileMethods);

            // The stored process ids and data ids, known only after the write, are copied into
            // each output VO. Forms processors go to FormsLotManager, and all others to the Cold
            // queue.
            foreach (var keys in dicEnqueueProcessors.Keys)
            {
                keys.ProcessID = dicEnqueueProcessors[keys].ProcessID;
                keys.ProcessDataID = dicEnqueueProcessors[keys].ProcessDataID;

                var processorCreated = ProcessorFactory.Instance.CreateProcessor(dicEnqueueProcessors[keys].ProcessorType, keys);

                if (keys is FormsProcessorVO)
                    FormsLotManager.Instance.EnqueueProcessor(processorCreated);
                else
                    processorVO.QueueManager.ColdQueue.Enqueue(processorCreated);
            }

            var _torrelioJob = processor.ProcessorData.TorrelioJob as TorrelioNfeJobVO;
            if (_torrelioJob.TORRELIOSpaceDataAnalysis || _torrelioJob.TORRELIOSpaceFinancialReconciliation)
            {
                // When no return is stored, a return is built from the NFe, the final cStat and
                // the current time. The result feeds data analysis and/or fiscal-financial
                // reconciliation, as the job's flags select.
                var nfeEmission = new NFeEmissionContext()
                {
                    Job = _torrelioJob,
                    DocumentKey = processor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix(),
                    DocumentLegacy = processor.ProcessorData.eXml,
                    RetXml = !string.IsNullOrEmpty(retFinal) ? retFinal : HelperPowerBI.MontarRetornoNFe(processor.ProcessorData.eXml, cstat, DateTime.Now),
                    DocumentType = DocumentTypeEnum.Documento
                };

                if (_torrelioJob.TORRELIOSpaceDataAnalysis)
                {
                    log.DebugFormat("Iniciando processo de Análise de Dados para o documento {0}", nfeEmission.DocumentKey);
                    PowerBIManager.InsertNFeEmission(nfeEmission);
                }

                if (_torrelioJob.TORRELIOSpaceFinancialReconciliation)
                {
                    log.DebugFormat("Iniciando processo de Conciliação Fiscal-Financeira para o documento {0}", nfeEmission.DocumentKey);
                    TaxFinancialReconciliationManager.InsertNFeEmissionCFF(nfeEmission);
                }
            }
        }

        private void LogSefazMessageToDocument(
            XDocument xDoc,
            string key,
            IProcessor processor)
        {
            int cMsg = 0;
            string xMsg = xDoc.FindElement("xMsg").ValueOrDefault();
            string cMsgString = xDoc.FindElement("cMsg").ValueOrDefault();
            // A cMsg that is missing or not numeric leaves cMsg at 0, and nothing is recorded.
            if (!string.IsNullOrEmpty(cMsgString) && Int32.TryParse(cMsgString, out cMsg))
                cMsg = Int32.Parse(cMsgString);

            // A SEFAZ message is written to the document only when it has both non-blank text and
            // a positive code.
            if (!string.IsNullOrWhiteSpace(xMsg) && cMsg > 0)
            {
                log.Debug("Inserindo mensagens de interesse da SEFAZ para a chave " + key + ".");
                MessagesManager.InsertLogMessage(processor, MessageFactoryType.Certificado, StatusMessages.MensagensGoverno, MessageType.Sefaz, cMsg, xMsg);
            }
        }

        private string ConsultDocument(string chnfe, IProcessor processor, NfeConnectionVO connection = null)
        {
            string autxml = string.Empty;

            try
            {
                // Without an explicit connection, the output connection of the current processorVO
                // is used. The 200 ms pause runs only after a call that did not throw.
                autxml = WSNFeManager.GetAutXml(chnfe, processor, connection ?? (NfeConnectionVO)processorVO?.OutputConnection);
                Thread.Sleep(200);
            }
            catch (SEFAZConsultException) { }

            return autxml;
        }

        private void CompressXmls(NewProcessVO process)
        {
            var encodingToCompress = EncodingManager.GetEncodingToCompress(process.JobID);
            process.Document = string.IsNullOrEmpty(process.Document) ? null : Compression.Compress(process.Document, encodingToCompress);
            process.ExtraDoc = string.IsNullOrEmpty(process.ExtraDoc) ? null : Compression.Compress(process.ExtraDoc, encodingToCompress);
        }

        private void CreateColdUserAutomatic(string xmlNFe)
        {
            var xDoc = XDocument.Parse(xmlNFe);

            // Reads the recipient's CNPJ. An NFe without one creates no user and no permission.
            var cnpjDest = xDoc.FindElement("dest").FindChild("CNPJ").ValueOrDefault();
            if (!string.IsNullOrEmpty(cnpjDest))
            {
                // Looks up a user named after the CNPJ and inserts a new one when none exists. The
                // same user object is then used for the permissions.
                var user = _userService.FindByName(cnpjDest);

                if (user == null)
                {
                    var endUser = new EndUserVO()
                    {
                        ChangePwd = true,
                        IsAdmin = false,
                        IsMaster = false,
                        Name = cnpjDest,
                        Password = cnpjDest,
                        TabMonitor = TabMonitor.ProcessedDocuments
                    };
                    user = endUser;
                    _userService.InsertUser(endUser);
                }
                foreach (var coldConnection in GetColdConnections(processorVO.TorrelioJob))
                {
                    var metadataXDoc = XDocument.Parse(coldConnection.metadataFile);

                    // Only Cold connections whose metadata has a DEST_CNPJ search field marked
                    // allowable "True" get a permission.
                    if (metadataXDoc.FindElements("search").Any(x => x.Attribute("name").ValueOrDefault() == "DEST_CNPJ" &&
                                                                     x.Attribute("allowable").ValueOrDefault() == "True"))
                    {
                        var userColdPermissions = _userService.FindUserColdPermissions(user.ID, coldConnection.id);

                        // Pads to 14 digits and adds the mask. For example, "1234567000195"
                        // becomes "01234567000195" and then "01.234.567/0001-95".
                        var cnpjDestMask = cnpjDest.PadLeft(14, '0').Insert(2, ".").Insert(6, ".").Insert(10, "/").Insert(15, "-");
                        // A permission is inserted only when the user has no DEST_CNPJ permission
                        // containing this masked value for the connection, so repeated
                        // authorisations do not duplicate it.
                        if (!userColdPermissions.Any(x => x.FieldName == "DEST_CNPJ" && x.AllowedValues != null && x.AllowedValues.Any(y => y == cnpjDestMask)))
                        {
                            var newPermission = new ColdPermission();
                            newPermission.ConnectionID = coldConnection.id;
                            newPermission.UserComponent = user;
                            newPermission.AllowedValues = new List<string>() { cnpjDestMask };
                            newPermission.FieldName = "DEST_CNPJ";

                            _userService.InsertColdPermission(newPermission);
                        }
                    }
                }
            }
        }

        private List<ColdConnectionVO> GetColdConnections(TorrelioJobVO job)
        {
            // Returns null when the job has no link component.
            if (job.TORRELIOLinkComponent == null)
                return null;

            var coldConnections = new List<ColdConnectionVO>();
            // Collects the job's direct Cold output plus every Cold member of the group found on
            // the current processorVO's job.
            if (job.TORRELIOLinkComponent.OutputConnection is ColdConnectionVO)
            {
                coldConnections.Add((ColdConnectionVO)job.TORRELIOLinkComponent.OutputConnection);
            }

            if (this.processorVO.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO torrelioLinkGroup && torrelioLinkGroup.TORRELIOLinkComponent.Count > 0)
            {
                foreach (var connection in ((TORRELIOLinkGroupVO)this.processorVO.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    if (connection.OutputConnection.ConnectionType == OutputConnectionType.Cold)
                    {
                        coldConnections.Add(connection.OutputConnection as ColdConnectionVO);
                    }
                }
            }
            return coldConnections;
        }

        private void CreateRejectionIntegration(
            int cstat,
            IProcessor recProcessor,
            List<DAOMethodInvocationItem> sameTransactionMethods,
            NewProcessStatus processStatus = NewProcessStatus.NotProcessed)
        {
            // With EPEC sync enabled, a 468 rejection creates the rejected integration only when
            // the count of 468 rejections equals the configured attempts. For example, with 3
            // attempts, counts 2 and 4 create nothing and count 3 creates it, after an
            // attempts-exhausted warning.
            if (GeneralSettings.Instance.AutomaticReprocessingConfig.SyncPendingEPEC && cstat == 468)
            {
                int attempts = recProcessor.ProcessorData.LogDocumentService.GetRejectedStatusCount(recProcessor.ProcessorData.LogDocID, 468);
                if (attempts == GeneralSettings.Instance.AutomaticReprocessingConfig.NumberOfAttemptsEPEC)
                {
                    log.DebugFormat("Tentativas de sincronização do EPEC esgotadas para a chave " + recProcessor.ProcessorData.DocumentKey);
                    MessagesManager.InsertLogMessageAndStatus(recProcessor, LogDocumentStatusEnum.CompletedEPECSyncAttempts,
                        Messages.TentativasPendenciaEPECEsgotadas, StatusMessages.Warning);
                    ERPManager.CreateIntegrationProcess(recProcessor.ProcessorData, ProcessorEnum.IntegrationSendRejected, sameTransactionMethods, processStatus);
                }
            }
            else
            {
                // Every other case, any code other than 468 or with EPEC sync off, always creates
                // the rejected integration with the given status.
                ERPManager.CreateIntegrationProcess(recProcessor.ProcessorData, ProcessorEnum.IntegrationSendRejected, sameTransactionMethods, processStatus);
            }
        }
        #endregion Functions
    }
}
