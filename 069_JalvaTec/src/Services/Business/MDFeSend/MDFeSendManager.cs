/*
 * Sends an MDF-e lot synchronously to SEFAZ and turns the returned status code into per-document
 * outcomes. SendLot is the entry point. It loads the documents, calls the reception service, then
 * picks one of four routes: strip schema-invalid documents and resend, hold the lot for a pending
 * retry on tolerated codes, reject the whole lot, or hand each document to ProcessReturn.
 * ProcessReturn reads the protocol, resolves denial and duplicate cases by querying SEFAZ, and
 * records the final status. For authorized documents it also queues print and file-output
 * processors. Database changes are collected as DAOMethodInvocationItem entries and run together
 * through InvokeDAOMethods. SendLot must set the shared connection and processorVO fields before
 * the service and return helpers read them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using log4net;
using JalvaTec.eForms.SEFAZ.WebReferences.MDFeRecepcaoSinc;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using Oblato.Parser;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.eFormsMessages;
using System;
using System.Xml.Linq;
using JalvaTec.Services.Parser.TXT;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Log;
using JalvaTec.Util;
using JalvaTec.Services.Business.LogDocument;

namespace JalvaTec.Services.Business.MDFeSend {
	public class MDFeSendManager {
		/// <summary>
		/// Replaced by the caller's connection on every SendLot call. GetRecepcaoSinc and the
		/// unstable-connection bookkeeping read it from here rather than from a parameter.
		/// </summary>
		private MdfeConnectionVO connection = new MdfeConnectionVO();
		/// <summary>
		/// Holds the first processor's data from the current SendLot call. ProcessReturn also
		/// writes the lot's MDFe element and authorization XML into it, so it carries state from
		/// one document to the next.
		/// </summary>
		private MDFeProcessorVO processorVO = new MDFeProcessorVO();
		private ILog log = LogFactory.Instance.GetLogger(LogFactory.SendLog);
		/// <summary>
		/// Set to the current time whenever a failed send adds the connection to the unstable list.
		/// </summary>
		protected DateTime _unstableConnectionStart;
		/// <summary>
		/// Holds the text built from the latest lot-level return. The reject paths and
		/// FinalizaDocumentoPorTempo pass it as the message for the Rejected status.
		/// </summary>
		private string _msgDescription = string.Empty;
		/// <summary>
		/// Starts false and is only read in FinalizaDocumentoPorTempo. While it is false, a
		/// timed-out document is also marked Finalized.
		/// </summary>
		private bool _continueProcess = false;

		/// <summary>
		/// Rebuilds the processor list in IdentifyList order by looking each key up in
		/// DicProcessors, then resends the stored lot XML. isContingency is always passed as true,
		/// so the 678 retry loop and the pending-lot branch in the main overload never run for this
		/// path.
		/// </summary>
		public bool SendLot(MDFeProcessorVO mdfeProcessor, MdfeConnectionVO conn) {
			var processors = new List<IProcessor>();
			mdfeProcessor.IdentifyList.ForEach(key => {
				processors.Add(mdfeProcessor.DicProcessors[key]);
			});
			return SendLot(mdfeProcessor.eLotXml, processors, conn, true, mdfeProcessor.LotID, mdfeProcessor.LotDate);
		}

        /// <summary>
        /// Returns true when the lot was resolved, either rejected as a whole or handed to
        /// ProcessReturn, or when FinalizaDocumentoPorTempo reports a document that reached the
        /// time limit. Returns false when a tolerated code leaves the lot for a later retry.
        /// processors must not be empty, because element 0 supplies the shared job and processor
        /// data.
        /// </summary>
        public bool SendLot(string xmlLot, List<IProcessor> processors, MdfeConnectionVO conn, bool isContingency, string lotId, DateTime lotDate) {
			// This local shadows the field of the same name. It is copied into the field two lines
			// below so the helper methods see the same instance.
			var processorVO = (MDFeProcessorVO)processors[0].ProcessorData;
			var mdfejob = (TorrelioMDFeJobVO)processorVO.TorrelioJob;

			// Collects every database change of this send so that each stage flushes them in one
			// InvokeDAOMethods call.
			var sameTransactionMethods = new List<DAOMethodInvocationItem>();

			var success = false;
            this.processorVO = processorVO;
            this.connection = conn;

			// Caso a chamada do método não tenha informado o XML, criar o lote a partir da lista de documentos
            if (string.IsNullOrEmpty(xmlLot)) {
                // When xmlLot is empty, lotId must already hold a numeric id, because long.Parse
                // runs before the idLote lookup below could supply it.
                xmlLot = HelperXml.GetLotXml(long.Parse(lotId), LotStatus.Created, processorVO.TorrelioJob);
			}

			//recupera o id do lote caso ele nao tenha sido passado como parametro
			var xmlManipulation = new XmlManipulation();
			if (string.IsNullOrEmpty(lotId)) {
				// Reads the id from the lot's idLote tag when the caller passed none.
				lotId = xmlManipulation.TagSeek(xmlLot, "idLote");
			}

			// cstat keeps its last parsed value if an exception occurs. The catch block uses it to
			// decide whether to report a missing SEFAZ answer (999) or a send failure.
			var cstat = 0;
			long nRec = 0;
			var strGetRetEnvLoteResult = string.Empty;

            try {
	            // Logs the start of sending for each document. It also loads eXml (and ExtraDoc
	            // when present) from the stored process when the processor was created without the
	            // document text, because later stages read eXml for statistics and schema checks.
	            processors.ForEach(processor => {
		            if (!processorVO.IsContingency)
			            MessagesManager.InsertLogMessage(processor, Messages.ENVIANDO_DOCUMENTO_PARA_SEFAZ, StatusMessages.Informativo);

		            MessagesManager.InsertLogMessage(processor, Messages.ENVIANDO_DOCUMENTO_PARA_UNIDADE_DE_ANALISE, StatusMessages.Informativo);

		            if (string.IsNullOrEmpty(processor.ProcessorData.eXml)) {
			            var processStructure = processor.ProcessorData.ProcessService.GetProcess(processor.ProcessorData.ProcessID);
			            processor.ProcessorData.eXml = processStructure.Document;
			            if(!string.IsNullOrEmpty(processStructure.ExtraDoc))
				            processor.ProcessorData.ExtraDoc = processStructure.ExtraDoc;
		            }
	            });
	            // Envia lote de forma síncrona para a SEFAZ
	            log.Debug($"Enviando o lote síncrono com id {lotId} e documento id {processorVO.LogDocID}, na conexão {conn.MdfeSynchronous}");

	            // This network call is the point where a failure moves control to the catch block,
	            // which marks the connection unstable.
	            strGetRetEnvLoteResult = this.GetRecepcaoSinc(xmlLot);

	            log.DebugFormat("recepção OK do lote: ID = {0} - processo: {1} - Xml recebido: {2}", lotId,
		            processorVO.ProcessID, strGetRetEnvLoteResult);

	            // A successful round trip lifts any unstable mark on this connection, certificate
	            // and emission type.
	            UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(this.connection.id,
		            mdfejob.CertName, processorVO.TpEmis, false);

	            //Verifica o retorno da SEFAZ
	            var xDocReturn = XDocument.Parse(strGetRetEnvLoteResult);
	            // If the return has no cStat element, int.Parse receives null and throws. The
	            // catch block then handles the lot with cstat still 0.
	            cstat = int.Parse(xDocReturn.FindElement("cStat")?.Value);
	            _msgDescription = HelperXml.GetDynamicMessage(new MDFeSendFactory(), cstat, "",
		            strGetRetEnvLoteResult, false);

	            // nRec stays 0 unless the return carries an nRec tag. FinalizaDocumentoPorTempo
	            // records it on the documents only when it is above zero.
	            if (strGetRetEnvLoteResult.IndexOf("<nRec>", StringComparison.InvariantCultureIgnoreCase) > -1)
		            long.TryParse(xDocReturn.FindElement("nRec")?.Value, out nRec);

	            // For these four codes, each document is checked against the local schemas.
	            // ValidSchemaXML drops the invalid ones from both xmlLot and processors. Only when
	            // at least one valid document remains is the trimmed lot sent again and the new
	            // cStat read. Otherwise the original code continues to the checks below.
	            if (cstat == 243 || cstat == 215 || cstat == 225 || cstat == 580)
		            if (ValidSchemaXML(ref xmlLot, lotId, cstat, processors, connection,
			                sameTransactionMethods)) {
			            // retira os documentos com erro de schema do lote
			            strGetRetEnvLoteResult = GetRecepcaoSinc(xmlLot);
			            log.DebugFormat("recepção OK do lote: ID = {0} - processo: {1} - Xml recebido: {2}",
				            lotId, processorVO.ProcessID, strGetRetEnvLoteResult);
			            // The resend's cStat replaces the first one, so all later branches act on
			            // the answer to the trimmed lot.
			            cstat = int.Parse(xmlManipulation.TagSeek(strGetRetEnvLoteResult, "cStat"));
		            }


	            // For tolerated codes, the documents first get a chance to finish by elapsed time.
	            // Each one still open is then marked Rejected and reported as queued to be sent again.
	            if (SendManager.cStatsMDFe.Contains(cstat)) {
		            // Counts the resends made while SEFAZ keeps answering 678. The loop below
		            // stops after three.
		            var enumerator = 0;
		            log.DebugFormat("CSTAT tolerado");
		            // The flag tells FinalizaDocumentoPorTempo whether to skip its own pending-lot
		            // process. Example: for a non-contingency call with cstat 108 and
		            // IsContingency false, true is passed and the pending lot is created below
		            // instead. For cstat 678, IsContingency itself is passed, so a normal lot may
		            // get its pending process inside the method.
		            FinalizaDocumentoPorTempo(xmlLot, ref processors, connection, processorVO.IsContingency || (!isContingency && !(cstat == 678)), lotId, lotDate,
			            sameTransactionMethods, ref success, cstat, nRec, strGetRetEnvLoteResult);

		            processors.ForEach(processor => {
			            MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Rejected,
				            MessageFactoryType.MDFe, StatusMessages.Critical, cstat,
				            sameTransactionMethods);
			            MessagesManager.InsertLogMessage(processor, Messages.COLOCANDO_DOCUMENTO_NA_FILA_DE_ENVIO,
				            StatusMessages.Informativo);
		            });

		            // A 999 on a synchronous-service job adds an explicit note that no SEFAZ
		            // return was received, besides the queued message.
		            if(cstat == 999 && processorVO.TorrelioJob.UseSyncWS)
						processors.ForEach(processor => MessagesManager.InsertLogMessage(processor, Messages.ERRO_AO_RECEBER_RETORNO_DA_SEFAZ, StatusMessages.Critical));
					
		            // Codes other than 678 on a non-contingency call go to a pending-lot process
		            // that resends later. 678 goes to the immediate retry loop instead.
		            if (!isContingency && !(cstat == 678)) {
			            // Documents already finished by time have left processors; with none
			            // left there is nothing to hand over.
			            if (processors.Count > 0)
				            SendManager.CreateMDFeSendPendingLotProcess(xmlLot, lotId, processors, cstat, processorVO,
					            connection.MdfeReceipt, lotDate, sameTransactionMethods);
		            }
		            else
		            {
			            // Resends up to three times, 500 ms apart, while the answer stays 678.
			            // Example: 678, 678, 100 ends with cstat 100, which falls through to the
			            // success branch below.
			            while (!isContingency && (cstat == 678) && enumerator < 3)
			            {
				            Thread.Sleep(500);

				            log.DebugFormat("enviando o lote: ID = {0} - processo: {1}", lotId,
					            processorVO.ProcessID);

				            strGetRetEnvLoteResult = GetRecepcaoSinc(xmlLot);

				            log.DebugFormat("recepção OK do lote: ID = {0} - processo: {1} - Xml recebido: {2}", lotId,
					            processorVO.ProcessID, strGetRetEnvLoteResult);

				            cstat = int.Parse(xmlManipulation.TagSeek(strGetRetEnvLoteResult, "cStat"));
							_msgDescription = HelperXml.GetDynamicMessage(new MDFeSendFactory(), cstat, "",
				            strGetRetEnvLoteResult, false);

				            // A 678 answer to the first or second resend is logged as Rejected
				            // with the SEFAZ message. A 678 answer to the third resend is not
				            // logged here, because it falls through to the reject branch below.
				            if (cstat == 678 && enumerator < 2)
					            processors.ForEach(processor => MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Rejected,
						            MessageFactoryType.Cstat, StatusMessages.Critical, cstat, sameTransactionMethods, _msgDescription));

				            enumerator++;
			            }
		            }
		            // Flushes the Rejected and queue messages gathered for the tolerated code.
		            processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);

		            // Ends the send when a tolerated code other than 678 remains, leaving the
		            // documents to the pending lot. A code that has moved out of the tolerated
		            // set, or a final 678, goes on to the checks below.
		            if (cstat != 678 && SendManager.cStatsMDFe.Contains(cstat))
			            return false;
	            }

				//Caso dé reject
	            if (cstat > 200 && !cstat.IsEqualsAny(204)) {
					log.DebugFormat("lote rejeitado: ID = {0} - processo: {1} - CSTAT: {2}", lotId,
		            processorVO.ProcessID, cstat);

		            // Queues, for each document, the full rejection: process Error, Rejected log
		            // status, Finalized pending status, an ERP rejected-integration process and a
		            // Rejected statistics entry. All of them are written in the single flush
		            // below.
		            processors.ForEach(new Action<IProcessor>(processor => {

						// Marks the send process as Error so it is not picked up again as pending
						// work.
						sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
			            processor.ProcessorData.ProcessID, NewProcessStatus.Error));
						
						// Stores the SEFAZ message for this code in the document log with the
						// Rejected status.
						MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Rejected,
							MessageFactoryType.MDFe, StatusMessages.Critical, cstat, sameTransactionMethods, _msgDescription);

					    // Finalizing the pending status takes the document out of the send queue.
					    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
			            processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));

				        // Cria processo de integração para o ERP
				        ERPManager.CreateIntegrationProcess(processor.ProcessorData,
				            ProcessorEnum.IntegrationSendRejected,
				            sameTransactionMethods, NewProcessStatus.NotProcessed);
				        
						// Cria estatísticas para o documento rejeitado
						log.DebugFormat("Criando estatísticas para o documento: {0} - lote: {1}",
				            processor.ProcessorData.DocumentKey, lotId);
				        // The -1 passed as the last argument matches every other statistics call
				        // in this class.
				        var documentStatistics = new StatisticsItemVO(processor.ProcessorData.eXml,
				            processor.ProcessorData.DocumentKey, StatisticsStatus.Rejected, false,
				            StatisticsDocumentType.Saida, processor.ProcessorData.TorrelioJob,
				            connection.AmbientType, -1);
				        // Queued like the other changes so the statistics row is written in the
				        // same flush as the status changes.
				        sameTransactionMethods.Add(new DAOMethodInvocationItem(
				            DAOMethod.InsertOrUpdateStatisticsItem, documentStatistics));
				        
			        }));

		            // The lot is stored with the SEFAZ return and the Error status in the same
		            // transaction as the document changes.
		            SendManager.AddUpdateLotMethod(strGetRetEnvLoteResult, lotId, LotStatus.Error,
			            sameTransactionMethods, processorVO.TorrelioJob.GetEncodingCompressType);

					// Runs every change queued for the rejected documents in one call.
					processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
		            success = true;
	            }
				else {
						//Caso dê sucesso
						SendManager.UpdateLot(strGetRetEnvLoteResult, lotId, LotStatus.Sent,
						processorVO.TorrelioJob.GetEncodingCompressType);

					// The lot was marked Sent just above, and is marked Received inside each
					// ProcessReturn call. Each document is resolved and flushed on its own, so a
					// failure while handling one document leaves the earlier documents committed.
					processors.ForEach(processor => {
						ProcessReturn(strGetRetEnvLoteResult, processor, lotId, conn);
					});

	            // Flushes whatever earlier stages queued but did not flush themselves.
	            processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
					success = true;
				}
			}
            catch (Exception ex)
            {
                // Any failure in the send or in return handling ends up here.
                this.log.ErrorFormat("Erro enviando o lote: ID = {0} - processo: {1} - Detalhes: {2}",
	                lotId, processorVO.ProcessID, HelperXml.FormatExceptionMsg(ex));
                // For synchronous-service jobs, a critical message is added to each document.
                // cstat 999 means SEFAZ answered without a usable return; any other value means
                // the send itself failed.
                processors.ForEach(processor => {
	                if (processorVO.TorrelioJob.UseSyncWS) {
						// cstat is 999 here only if it was parsed from a return before the
						// exception.
						if(cstat == 999)
							MessagesManager.InsertLogMessage(processor,
								Messages.ERRO_AO_RECEBER_RETORNO_DA_SEFAZ,
								StatusMessages.Critical);
						else
							MessagesManager.InsertLogMessage(processor,
								Messages.ERRO_AO_ENVIAR_DOCUMENTO_PARA_SEFAZ,
								StatusMessages.Critical);
					}

					// With automatic contingency enabled, each document marks the connection
					// unstable for its own emission type, so other sends can switch to
					// contingency.
					if (mdfejob.AutomateContingencyDocumentsGenerationSend) {
						// A non-positive offline time is clamped to 0.
						var unstableTime = (connection.ConnectionOfflineTime > 0) ? connection.ConnectionOfflineTime : 0;
						// Called once per document, so a lot with several documents registers the
						// connection once for each document's TpEmis.
						UnstableConnectionManager.Instance.AddUnstableConnection(this.connection.id, unstableTime,
							mdfejob.CertName, processor.ProcessorData.TpEmis, false);
						log.Debug($"Adicionando a conexão de id {this.connection.id} e job {mdfejob.Name} na lista de conexões instáveis.");
						// Records when the connection was last marked unstable.
						this._unstableConnectionStart = DateTime.Now;
					}
                });

				// Finishes documents that have waited 20 minutes or more. For a non-contingency
				// lot, the others go to a pending-lot process unless a document was finalized.
				FinalizaDocumentoPorTempo(xmlLot, ref processors, connection, processorVO.IsContingency, lotId, lotDate,
					sameTransactionMethods, ref success, cstat, nRec, strGetRetEnvLoteResult);
				// Flushes the messages and status changes queued during the failure handling.
				processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
            }

			// false when a tolerated code or an exception left the lot for later, unless a
			// document timed out.
			return success;
        }


        /// <summary>
        /// Handles documents whose send ended without a final answer. A document queued 20 minutes
        /// or more is looked up at the authority; if no final status is found, it is finalized as
        /// rejected with code 37; either way it then leaves processors. Younger documents are left
        /// for the pending-lot process. Changes to cstat stay inside this method.
        /// </summary>
        private void FinalizaDocumentoPorTempo(string xmlLot, ref List<IProcessor> processors, MdfeConnectionVO connection, bool isContingency,
							string lotId, DateTime lotDate, List<DAOMethodInvocationItem> sameTransactionMethods, ref bool success, int cstat, long nRec, 
							string strRetorno) {
	        // Starts from the caller's value and becomes true once any document reaches the limit,
	        // whether it was found at SEFAZ or finalized.
	        var successProcess = success;
	        var docFinalized = false;
	        var mdfeJob = (TorrelioMDFeJobVO)processorVO.TorrelioJob;
	        // Documents are collected here and removed after the loop, because List.ForEach throws
	        // if the list changes while it iterates.
	        var reachedLimit = new List<IProcessor>();
	        processors.ForEach(new Action<IProcessor>(processor => {
		        MessagesManager.InsertLogMessage(processor, Messages.TEMPO_LIMITE_DE_CONSULTA_EXCEDIDO, StatusMessages.Informativo);
		        // Measured from when the document entered the send queue. Example: queued at 10:00
		        // and checked at 10:25 gives 25 minutes, which is at least 20, so SEFAZ is
		        // queried. Queued at 10:12 gives 13 minutes, so the document stays for the pending
		        // lot.
		        var timeToCheckLimit = DateTime.Now.Subtract(processor.ProcessorData.StartDateInSendQueue);
		        var timeToCheck = 20; //20 minutos
				log.DebugFormat("#### Envio Tempo do Documento {0} é {1}", processor.ProcessorData.DocumentKey, timeToCheckLimit.TotalMinutes);

		        if (timeToCheckLimit.TotalMinutes >= timeToCheck) {
			        log.DebugFormat("Consultando documento {0} que está pendentes de envio (MDFe)",
				        processor.ProcessorData.DocumentKey);
			        // A true result means SEFAZ already holds a final status (100 or 110) and
			        // ProcessReturn has recorded it. Nothing is finalized here in that case.
			        if (ConsultStatusForUnstableRecept(processor.ProcessorData.DocumentKey, processor, lotId,
				        connection))
				        log.DebugFormat("Encontrados o status final do documento {0} (MDFe)",
					        processor.ProcessorData.DocumentKey);
			        else {
				        log.DebugFormat("Finalizando documento {0} por tempo limite (MDFe)",
					        processor.ProcessorData.DocumentKey);
					        // cstat is a value parameter, so the 37 only selects the message for
					        // this document and is not seen by the caller.
					        cstat = 37;
					        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
						        processor.ProcessorData.ProcessID, NewProcessStatus.Error));
				            
							MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Rejected,
				            MessageFactoryType.MDFe, StatusMessages.Critical, cstat, sameTransactionMethods, _msgDescription);

					        // While _continueProcess is false, which is its initial value, the
					        // timed-out document also leaves the send queue.
					        if (!_continueProcess)
						        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
							        processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
				            
							// The receipt number is saved only when the lot return carried a
							// positive nRec.
							if (nRec > 0) 
								sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentNRec,
							        processor.ProcessorData.LogDocID, nRec));
				            
							// The lot is stored as Error along with the return text passed in.
							SendManager.AddUpdateLotMethod(strRetorno, lotId, LotStatus.Error,
					            sameTransactionMethods, processorVO.TorrelioJob.GetEncodingCompressType);

							// Flushes inside the loop, so each timed-out document is committed
							// before the next one is checked.
							processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);

							// This integration item is queued after the flush, so it is written by
							// the caller's later InvokeDAOMethods call. It is skipped in the
							// central environment.
							if(!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
								ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendRejected,
							sameTransactionMethods);

					        // Records that at least one document was finalized by time, which
					        // suppresses the pending-lot process below.
					        docFinalized = true;
			        }

			        // Reaching the limit counts as a handled document whether SEFAZ had it or it
			        // was finalized.
			        successProcess = true;
			        reachedLimit.Add(processor);
			        // Reaching the limit also lifts the unstable mark for this connection,
			        // certificate and emission type.
			        UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(this.connection.id,
				        mdfeJob.CertName, processor.ProcessorData.TpEmis, false);
		        }
	        }));
	        // The list object is shared with the caller, so the caller sees the shortened list.
	        // This is why SendLot checks processors.Count before creating its own pending lot.
	        processors.RemoveAll(reachedLimit.Contains);

	        log.DebugFormat("Lote Id (MDFe): {0}, Contingência: {1}", lotId, isContingency);
	        // One finalized document is enough to skip the pending-lot process for the whole lot.
	        // Contingency lots never get one here, nor lots whose caller creates it (isContingency
	        // is passed as true for those), nor a lot with no document left.
	        if (!isContingency && !docFinalized && processors.Count > 0)
		        SendManager.CreateMDFeSendPendingLotProcess(xmlLot, lotId, processors, 0, processorVO,
			        connection.MdfeReceipt, lotDate, sameTransactionMethods);

			// The caller's success flag changes only when some document reached the limit.
			success = successProcess;
        }

        /// <summary>
        /// Returns true only when SEFAZ reports code 100 or 110 for the key and ProcessReturn has
        /// recorded that result. An empty answer, any other code or any exception gives false.
        /// </summary>
        private bool ConsultStatusForUnstableRecept(string documentKey, IProcessor processor, string lotId, MdfeConnectionVO connection) {
			try {
				log.ErrorFormat("Consultando documento MDFe com a chave - {0}",
						documentKey
					);
				// Passes the connection given to this method. ConsultDocument falls back to the
				// processor's output connection only when it is null.
				var xmlRetEnv = this.ConsultDocument(documentKey, processor, connection);
				if (!string.IsNullOrEmpty(xmlRetEnv)) {
					var cStatRetEnv = XDocument.Parse(xmlRetEnv).FindElement("cStat").ValueOrDefault();
					// 100 and 110 are the codes ProcessReturn treats as authorized and denied, so
					// only a final answer is handed to it.
					if (cStatRetEnv.IsIn("100", "110")) {
						// The namespace is removed before ProcessReturn, whose fallback branch
						// reads cStat through the MDF-e namespace.
						xmlRetEnv = uUtil.RemoveNamespaceFromXml(xmlRetEnv);
						this.ProcessReturn(xmlRetEnv, processor, lotId, connection);
						return true;
					}
				}
			}
			catch (Exception ex) {
				log.ErrorFormat("Erro consultando documento MDFe com a chave - {0} - Exception - {1}",
						documentKey,
						ex.StackTrace
						);
			}

			return false;
        }

        /// <summary>
        /// Resolves one document from a SEFAZ return, which is either a lot reception answer or a
        /// query result. It reads the code and protocol, checks missing protocols and duplicates
        /// with SEFAZ, and records Authorized, Forbidden or Rejected. On authorization it also
        /// creates print and file-output processes. Its own batch of changes is flushed here, and
        /// the lot is marked Received.
        /// </summary>
        private void ProcessReturn(string sefazReturn, IProcessor processor, string lotId, MdfeConnectionVO connection) {
	        IDictionary<ProcessorVO, NewProcessVO> processes = new Dictionary<ProcessorVO, NewProcessVO>();
	        var cteDenied = false;

	        XNamespace ns = "http://www.portalfiscal.inf.br/mdfe";

	        int cstat;
	        string mdfekey;
	        string motivo;

	        // Rebuilds the stored lot XML so the document's MDFe element can be found below for
	        // the authorized eXml.
	        var docResponse = HelperXml.GetLotXml(long.Parse(lotId), LotStatus.Sent, processor.ProcessorData.TorrelioJob);

				// Loads the XML documents for this processor into the shared processorVO before
				// its fields are read below.
				HelperXml.FillXmlDocuments(processorVO, new List<IProcessor> { processor });

	        var sameTransactionMethods = new List<DAOMethodInvocationItem>();

	        var xMdfeRetEnv = XDocument.Parse(sefazReturn);

	        // The infProt search uses local names, so it works whether or not the return keeps its
	        // namespace.
	        var protMdfe = xMdfeRetEnv.Root.Descendants().Where(p => p.Name.LocalName == "infProt").FirstOrDefault();
	        var lotMdfeElements = XDocument.Parse(docResponse).Root.Descendants().Where(p => p.Name.LocalName == "MDFe").ToList();
	        // Picks the MDFe whose infMDFe Id ends with the document key without its prefix.
	        // Example: an Id of "MDFe3519…" matches key "3519…". If no element matches, the first
	        // MDFe in the lot is used.
	        var mdfe = lotMdfeElements.FirstOrDefault(p => (p.FindChild("infMDFe")?.FindAttribute("Id")?.ValueOrDefault() ?? string.Empty).EndsWith(processor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix()))
		        ?? lotMdfeElements.FirstOrDefault();

	        // With a protocol, the code, key and reason come from infProt. Without one, the code
	        // and reason come from the return root, read through the MDF-e namespace, and the key
	        // comes from the lot element's Id.
	        if (protMdfe != null) {
		        cstat = int.Parse(protMdfe.FindChild("cStat").Value);
		        mdfekey = protMdfe.FindChild("chMDFe")?.ValueOrDefault();
		        motivo = protMdfe.FindChild("xMotivo").Value;
	        }
	        else {
		        cstat = Convert.ToInt32(xMdfeRetEnv.Root.Element(ns + "cStat").Value);
		        // Removing "MDFe" turns the Id attribute into the bare document key used by the
		        // later SEFAZ queries.
		        mdfekey = mdfe.Descendants(ns + "infMDFe").First().Attribute("Id").Value.Replace("MDFe", "");
		        motivo = xMdfeRetEnv.Root.Element(ns + "xMotivo").Value;
	        }

	        var recvKey = "MDFe" + mdfekey.RemoveDocumentKeyPrefix();

			// A return with code 100 or 150 but no nProt anywhere is treated as a missing
			// protocol. The code becomes 999 below so the duplicate check runs.
			var hasDenyPatternError = !xMdfeRetEnv.ElementExists("nProt") && (cstat == 100 || cstat == 150);
	        // Non-digit characters are removed before the protocol number is parsed.
	        var numberProtocol = hasDenyPatternError ? null : protMdfe?.FindChild("nProt")?.Value?.OnlyNumerics();

	        // Stays 0 when the protocol is missing or not numeric, which is what the denial test
	        // below looks for.
	        long nProt = 0;
	        if(!string.IsNullOrWhiteSpace(numberProtocol))
				long.TryParse(numberProtocol, out nProt);
			// Codes 110, 301, 302 and 303 without a protocol number start a new query before the
			// document is recorded as denied.
			var denied = nProt == 0 && cstat.IsEqualsAny(110, 301, 302, 303);
			// The message is built from the original code. The 999 override below changes only
			// cstat and motivo, not this text.
			var msgCode = HelperXml.GetDynamicMessage(new NFeSendFactory(), cstat, motivo, null);
			
			if (hasDenyPatternError) {
				motivo = "Protocolo não retornado pela SEFAZ";
				cstat = 999;
			}

	        // Holds the lot's MDFe element, which becomes processorVO.eXml when the document is
	        // authorized.
	        string docIsqlChilText = mdfe.ToString();

	        // The status history is read before any change below, so an Authorized entry from an
	        // earlier run blocks the duplicate handling.
	        var statusList = processorVO.LogDocumentService.FindAllLogDocumentStatusEnum(processor.ProcessorData.LogDocID);

	        // Starts as the infProt element of the return. The denial and duplicate queries may
	        // replace it with the query answer.
	        var xmlAut = protMdfe?.ToString(SaveOptions.DisableFormatting);

			if(denied) {
				// The GetHashCode of the message enum is passed as its numeric code.
				MessagesManager.InsertLogMessage(processor, MessageFactoryType.NFe, StatusMessages.Critical, Messages.CONSULTANDO_DOCUMENTO_EM_SEFAZ_APOS_DENEGACAO.GetHashCode());
				log.DebugFormat("Documento Denegado com protocolo não retornado pela SEFAZ, consultando status do documento " + mdfekey);
				// Queries SEFAZ by key. If the query still shows a denial code with no protocol,
				// cstat becomes 42. Otherwise the queried code and reason are used, and an empty
				// answer turns the code into 999.
				var autInfo = this.ConsultDocument(mdfekey, processor, connection);
				if(!string.IsNullOrWhiteSpace(autInfo)) {
					var AutDocument = XDocument.Parse(autInfo);
					long.TryParse(AutDocument.FindElement("nProt")?.ValueOrDefault(), out var AutProtNum);
					int.TryParse(AutDocument.FindElement("cStat")?.ValueOrDefault(), out var AutStat);
					// Example: a query answer with cStat 301 and no nProt sets cstat 42, which
					// falls through to the Rejected branch below.
					if (AutProtNum == 0 && AutStat.IsEqualsAny(110, 301, 302, 303)) {
						// The fixed text here replaces the message looked up from the code.
						cstat = 42;
						msgCode = "Documento Denegado com protocolo não retornado pela SEFAZ";
					}
					else {
						// A queried code such as 100 lets the authorized branch below run with the
						// query answer as the authorization XML.
						cstat = AutStat;
						msgCode = HelperXml.GetDynamicMessage(new NFeSendFactory(), cstat, AutDocument.FindElement("xMotivo").ValueOrDefault(), null);
					}
					xmlAut = autInfo;
				}
				else {
					cstat = 999;
					msgCode = "Rejeição: Erro não catalogado";
				}
			}

			// 204 and 999 both mean the document may already exist at SEFAZ. A document whose
			// history already has Authorized keeps its current code and goes straight to the
			// branches below.
			if (cstat == 204 || cstat == 999) {

                    if (!(statusList.Contains(LogDocumentStatusEnum.Authorized))) {

                        // The document is first recorded as Duplicated, and an ERP
                        // duplicated-integration process is queued. If the query below finds a
                        // matching authorization, the code switches to 100 or 150.
                        MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Duplicated, MessageFactoryType.MDFe, StatusMessages.Informativo, cstat, sameTransactionMethods, msgCode);

                        // Cria processo de integração para o ERP
                        ERPManager.CreateIntegrationProcess(processor.ProcessorData,
                            ProcessorEnum.IntegrationSendDuplicated,
                            sameTransactionMethods, NewProcessStatus.NotProcessed);

                        // An empty answer, which happens when the query raised
                        // SEFAZConsultException, goes to the error messages further down.
                        var autInfo = this.ConsultDocument(mdfekey, processor, connection);

                        var AutDocument = string.IsNullOrEmpty(autInfo) ? null : XDocument.Parse(autInfo);

                        // The checks below search the query answer as raw text for exact cStat
                        // tags.
                        if (!string.IsNullOrEmpty(autInfo)) {
                            // Requires the tag after position 0.
                            if (autInfo.IndexOf("<cStat>100</cStat>") > 0
                                || autInfo.IndexOf("<cStat>150</cStat>") > 0) {
                                // Vai ser necessário selecionar o processo com o doc inteiro
                                NewProcessVO retProcess = null;
                                // The authorization counts only if one of this document's stored
                                // send processes has the same signature digest as SEFAZ's digVal.
                                // Otherwise a different version of the document was authorized.
                                var processes2 = processorVO.ProcessService.GetProcessList(
                                processor.ProcessorData.LogDocID, ProcessorEnum.MDFeSend);
                                var digestValue = AutDocument.FindElement("digVal").ValueOrDefault();
                                // The first stored process with a matching digest wins. The
                                // processor then takes its ids and document, so the authorization
                                // is recorded against that process.
                                foreach (var process2 in processes2) {
                                    var tmpXDoc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(process2.Document));
                                    var docDigestValue = tmpXDoc.FindElement("DigestValue").ValueOrDefault();
                                    // Both digests come from ValueOrDefault, so two missing values
                                    // also compare equal.
                                    if (docDigestValue == digestValue) {
                                        if (autInfo.IndexOf("<cStat>100</cStat>") > 0) cstat = 100;
                                        else if (autInfo.IndexOf("<cStat>150</cStat>") > 0) cstat = 150;
                                        msgCode = null;
                                        // msgCode is cleared so the default message for 100 or 150
                                        // is used, and the authorization XML is rebuilt from the
                                        // query answer.
                                        xmlAut = HelperXml.GetRetReceptionPattern(autInfo);
                                        retProcess = process2;
                                        processor.ProcessorData.ProcessID = retProcess.ProcessID;
                                        processor.ProcessorData.ProcessDataID = retProcess.ProcessDataID;
                                        processor.ProcessorData.RegistryProcessID = retProcess.RegistryProcessID;
                                        processor.ProcessorData.eXml = process2.Document;
                                        break;
                                    }
                                }

                                // In the central environment, a missing process finalizes the
                                // document as Rejected. Elsewhere only a debug line is written and
                                // the document keeps code 204 or 999, so it reaches the Rejected
                                // branch below.
                                if (retProcess == null) {
                                    log.DebugFormat("Rejeição: {0}", MessageFactory.Geral.GetMessage(Messages.PROCESSO_NAO_FOI_LOCALIZADO_NO_BANCO_DE_DADOS.GetHashCode()));
                                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
                                        MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Rejected,
						                        MessageFactoryType.MDFe, StatusMessages.Informativo, cstat, sameTransactionMethods,
						                        MessageFactory.Geral.GetMessage(Messages.PROCESSO_NAO_FOI_LOCALIZADO_NO_BANCO_DE_DADOS.GetHashCode()));
                                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
						                        processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                                    }
                                }
                            }
                            else if (autInfo.IndexOf("<cStat>999</cStat>") < 0) {
                                // Any query code other than 100, 150 or 999 is logged as an
                                // informative message; cstat is unchanged.
                                MessagesManager.AddLogMessage(processor, MessageFactoryType.MDFe,
                                    StatusMessages.Informativo,
                                    int.Parse(AutDocument.FindElement("cStat").ValueOrDefault()), sameTransactionMethods);
                            }
                        }
                        else {
							// With no query answer, the message depends on whether this is the
							// central environment.
							if(GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
								MessagesManager.AddLogMessage(processor, Messages.ERRO_CONSULTAR_DOCUMENTO_DUP_CENTRAL,
									StatusMessages.Critical, sameTransactionMethods);
							else
								MessagesManager.AddLogMessage(processor, Messages.NAO_FOI_POSSIVEL_VERIFICAR_SE_O_PROCESSO_EH_AUTORIZADO,
									StatusMessages.Critical, sameTransactionMethods);
						}
                        // Pauses briefly before leaving the duplicate handling.
                        Thread.Sleep(10);
                    }
                }

            // Codes 100 and 150 both count as authorized. The log below labels 150 as authorized
            // outside the deadline.
            var isAutorized = cstat.IsEqualsAny(100, 150);

            if (isAutorized) {

                // Caso o documento tenha sido registrado com sucesso
                log.DebugFormat("Documento: {0} - lote: {1} - {2}", mdfekey, lotId,
                    cstat.Equals(100) ? "AUTORIZADO" : "AUTORIZADO FORA DO PRAZO");

                // The authorization XML is stored on the processor and on the process record
                // before the process is marked Processed.
                processor.ProcessorData.eAutXml = xmlAut;
                // The process is read again so that a process adopted in the duplicate search
                // above is the one updated.
                var process = processorVO.ProcessService.GetProcess(processor.ProcessorData.ProcessID);
                process.AutXml = processor.ProcessorData.eAutXml;
                process.Status = NewProcessStatus.Processed;

                // Queued with the other changes rather than written at once.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, process));

                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Authorized,
                    MessageFactoryType.MDFe, StatusMessages.Informativo, cstat, sameTransactionMethods, msgCode);

                // These assignments go to the shared processorVO. The B2B process below reads
                // processorVO.eXml, which is now the lot's MDFe element for this document.
                processorVO.eXml = docIsqlChilText;
                processorVO.eAutXml = xmlAut;
                processor.ProcessorData.eAutXml = xmlAut;

				// B2B, ERP integration, the print-block checks and statistics run only outside the
				// central environment.
				if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
					B2BHelper.CreateB2BProcess(processorVO.eXml, processor.ProcessorData.AddDataXml, process, false, sameTransactionMethods, log);

					ERPManager.CreateIntegrationProcess(processor.ProcessorData,
					ProcessorEnum.IntegrationSendFromSendProcessRetXml, sameTransactionMethods);

					if (!String.IsNullOrEmpty(process.ExtraDoc)) {
						// BloquearImpressao in the process's extra document records
						// PrintBlockedByERP at once, outside the batch, and stops the print
						// process below.
						if (process.ExtraDoc.Contains("<BloquearImpressao")) {
							MessagesManager.InsertLogMessageAndStatus(
								process.ProcessID,
								process.LogDocId,
								LogDocumentStatusEnum.PrintBlockedByERP,
								Messages.DOCUMENTO_COM_IMPRESSAO_BLOQUEADA_PELO_ERP,
								StatusMessages.Informativo
								);
							cteDenied = true;
							log.DebugFormat("O documento {0} não será impresso pois possui a tag BloquearImpressao nos dados adicionais", process.DocumentKey);
						}
						// NaoImprimirDocumento in the additional data also stops printing, but it
						// is only checked when ExtraDoc is not empty.
						if (processor.ProcessorData.AddDataXml.InvariantContains("<NaoImprimirDocumento")) {
							cteDenied = true;
						}
					}

					// Cria estatísticas para o documento autorizado
					log.DebugFormat("Criando estatísticas para o documento: {0} - lote: {1}", processor.ProcessorData.DocumentKey, lotId);
					// Counts the document as authorized in the statistics, with the same -1
					// argument as the other statistics calls.
					var documentStatistics = new StatisticsItemVO(processor.ProcessorData.eXml, processor.ProcessorData.DocumentKey,
						StatisticsStatus.Authorized, false, StatisticsDocumentType.Saida, processor.ProcessorData.TorrelioJob,
						connection.AmbientType, -1);
					sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, documentStatistics));
				}

            } else if (cstat.IsEqualsAny(110, 301, 302, 303)) {

                // Caso o documento tenha sido negado.
                log.DebugFormat("Documento: {0} - lote: {1} - DENEGADO", mdfekey, lotId);

                // Denied documents keep their authorization XML and are marked Processed. Unlike
                // the authorized branch, SetProcess writes at once instead of being queued.
                var process = processorVO.ProcessService.GetProcess(processor.ProcessorData.ProcessID);
                processor.ProcessorData.eAutXml = xmlAut;
                process.AutXml = processor.ProcessorData.eAutXml;
                process.Status = NewProcessStatus.Processed;
                // This write happens before the rest of this document's batch is flushed.
                processorVO.ProcessService.SetProcess(process);

                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Forbidden,
                    MessageFactoryType.MDFe, StatusMessages.Informativo, cstat, sameTransactionMethods, msgCode);
            } else {

                // Caso o documento tenha sido rejeitado.
                log.DebugFormat("Documento: {0} - lote: {1} - REJEITADO", mdfekey, lotId);
                // Any remaining code, including 204 or 999 that did not resolve to an
                // authorization, ends here as Rejected.
                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Rejected,
                    MessageFactoryType.MDFe, StatusMessages.Informativo, cstat, sameTransactionMethods, msgCode);
				
				// As in the authorized branch, ERP integration and statistics are skipped in the
				// central environment.
				if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
					// Cria processo de integração para o ERP
					ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendRejected,
					sameTransactionMethods, NewProcessStatus.NotProcessed);

					// Cria estatísticas para o documento rejeitado
					log.DebugFormat("Criando estatísticas para o documento: {0} - lote: {1}", processor.ProcessorData.DocumentKey, lotId);
					var documentStatistics = new StatisticsItemVO(processor.ProcessorData.eXml, processor.ProcessorData.DocumentKey,
						StatisticsStatus.Rejected, false, StatisticsDocumentType.Saida, processor.ProcessorData.TorrelioJob,
						connection.AmbientType, -1);
					sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, documentStatistics));
				}
            }
            // Receives the final code so the process can be checked for automatic reprocessing.
            HelperXml.VerifyProcessForAutoReprocess(processor.ProcessorData.ProcessID,
                cstat, processor.ProcessorData.LogDocID, false, log, processorVO.TorrelioJob.kind);

            // Every outcome finalizes the pending status, so the document leaves the send queue.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));

            // An empty string is passed for the return text when the lot is marked Received.
            SendManager.AddUpdateLotMethod(string.Empty, lotId, LotStatus.Received,
                sameTransactionMethods, processorVO.TorrelioJob.GetEncodingCompressType);

            // Commits this document's status changes before any print or file process is created.
            processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // Libera memória dos xmls dos processadores
            if (processorVO.DicProcessors != null)
                HelperXml.FreeMemory(new List<IProcessor>(processorVO.DicProcessors.Values));

            // Output processes are created only for authorized documents whose job has a link
            // group with at least one component.
            if (cstat.IsEqualsAny(100,150)) {
                // A link component that is not a group, or an empty group, creates no output.
                if (processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO &&
                    ((TORRELIOLinkGroupVO)processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0) {
                    var dir = string.Empty;
                    var dirCold = string.Empty;
                    // dir and dirCold are passed by ref and shared by all components of the group.
                    foreach (var component in ((TORRELIOLinkGroupVO)processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent) {
                        switch (component.OutputConnection.ConnectionType) {
                            case OutputConnectionType.Form:

                                log.DebugFormat("Criando processo de impressão do documento: {0} - lote: {1}", mdfekey, lotId);
                                // Printing is skipped if the document was already printed in
                                // contingency or printing was blocked above.
                                if (!statusList.Contains(LogDocumentStatusEnum.PrintedInMDFeContingency) && !cteDenied) {
                                    // An output connection chosen from the document's additional
                                    // data takes priority over the component's own connection.
                                    var MDFeConn = OutputConnectionManager.Instance.GetFormsConnectionByExtraDoc(processor.ProcessorData.AddDataXml)
                                        ?? component.OutputConnection as OutputConnection.FormConnectionVO;

                                    if (MDFeConn.Print) {
                                        // The last argument is true when the document's emission
                                        // type is "2".
                                        var formsProcessor = ReceiveManager.GetFormsProcessorVO(processor, MDFeConn, ref dir, true, processor.ProcessorData.TpEmis.Equals("2"));

                                        if (formsProcessor != null) {
                                            var process = ReceiveManager.GetNewProcessVO(MDFeConn,
                                                ProcessorEnum.FormsSend, processor);

                                            // The new process reuses the send process's id.
                                            process.ProcessID = processor.ProcessorData.ProcessID;
                                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess,
                                                process));

                                            // Links each processor object to the process saved for
                                            // it, so the ids can be copied back after the flush
                                            // below.
                                            processes[formsProcessor] = process;
                                        }
                                    }
                                }
                                break;
                            case OutputConnectionType.File:
                                // A File component always creates a cold output process. The Print
                                // and block checks apply only to forms.
                                var coldProcessor = ReceiveManager.GetColdProcessorVO(processor, component.OutputConnection, ref dirCold, false);
                                var proc = ReceiveManager.GetNewProcessVO(component.OutputConnection,
                                    ProcessorEnum.ColdSend, processor);

                                proc.ProcessID = processor.ProcessorData.ProcessID;
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, proc));

                                processes[coldProcessor] = proc;
                                break;
                        }
                    }
                }
                // The output processes must be saved before their ids are copied to the processor
                // objects.
                processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                // Copies the stored ids onto each processor object, creates the processor of the
                // saved type and queues it: forms go to the forms lot manager and everything else
                // to the cold queue.
                foreach (var process in processes.Keys) {
                    process.ProcessID = processes[process].ProcessID;
                    process.ProcessDataID = processes[process].ProcessDataID;
                    var processorType = processes[process].ProcessorType;
                    var proc = ProcessorFactory.Instance.CreateProcessor(processorType, process);

                    if (process is FormsProcessorVO)
                        FormsLotManager.Instance.EnqueueProcessor(proc);
                    else
                        processor.ProcessorData.QueueManager.ColdQueue.Enqueue(proc);
                }
            }
        }

		/// <summary>
		/// Returns an empty string when the query raises SEFAZConsultException. Any other exception
		/// reaches the caller.
		/// </summary>
		private string ConsultDocument(string chmdfe, IProcessor processor, MdfeConnectionVO connection = null) {

			var autXml = string.Empty;
			try {
						// Without an explicit connection, the shared processorVO's output
						// connection is cast to an MDF-e connection.
						autXml = WSMDFeManager.GetAutXml(chmdfe, processor,
							connection ?? (MdfeConnectionVO)processorVO?.OutputConnection);
						// Waits 200 ms after each successful query before returning.
						Thread.Sleep(200);
				
			} catch (SEFAZConsultException) { }
			// Callers treat an empty result as no answer from SEFAZ.
			return autXml;
		}

		/// <summary>
		/// Sends the lot XML to the synchronous reception service and returns the raw answer. It
		/// uses the connection and the certificate of the shared processorVO's job, so SendLot must
		/// have set both fields first.
		/// </summary>
		private string GetRecepcaoSinc(string xmlLot) {
			string result;

			// The service stub is disposed as soon as the answer is read.
			using (var stub = WSMDFeManager.GetRecepcaoSinc(connection, processorVO.TorrelioJob.CertName)) {
				result = WSMDFeManager.ReturnSynchronous(stub, xmlLot);
			}

			return result;
		}

        /// <summary>
        /// Checks each document of the lot against the local MDF-e schemas. The valid ones stay:
        /// xmlLot is rewritten without the invalid fragments, the lot record keeps only their
        /// process ids, and the method returns true. Invalid documents are finalized as SchemaFail.
        /// If none stay, the lot becomes Received, processors is emptied and the method returns
        /// false. An exception rejects every processor.
        /// </summary>
        private bool ValidSchemaXML(ref string lotXml, string lotID, int cstat, List<IProcessor> processors, MdfeConnectionVO connection,
						List<DAOMethodInvocationItem> sameTransactionMethods) {

            // Gets the same send logger as the class field.
            var log = LogFactory.Instance.GetLogger(LogFactory.SendLog);
            try {
                log.DebugFormat("Validando schema do lote ID {0} com {1} documentos", lotID, processors.Count);
                var sendProcessors = new List<IProcessor>();
                // Invalid fragments are removed from this copy. lotXml itself stays unchanged for
                // position lookups until the end.
                var xmlTemp = lotXml;

				// The schema folder is named after the synchronous header version.
				string mdfePath = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + connection.CabSynchronous;
				// The header schema comes from the subfolder that sorts last by name. The modal
				// schemas below are read straight from the version folder.
				string last = Directory.GetDirectories(mdfePath).OrderByDescending(x => x).FirstOrDefault();

				string cabXml = last + @"\mdfe_v" + connection.CabSynchronous + ".xsd";


				string targetNameSpace = @"http://www.portalfiscal.inf.br/mdfe";

				XmlManipulation xml = new XmlManipulation();
				XmlManipulation lot = new XmlManipulation(); ;
				lot.XmlTargetName = targetNameSpace;
				lot.UrlPath = cabXml;
				var mdfes = new List<int>();
				// Records where each "<MDFe " opening tag starts, so each document's element can
				// be located by position.
				var mdfeIndex = lotXml.IndexOf("<MDFe ");
				while (mdfeIndex > -1) {
					mdfes.Add(mdfeIndex);
					mdfeIndex = lotXml.IndexOf("<MDFe ", mdfeIndex + 1);
				}
                // For each document, a standalone MDFe string is built from its opening tag, its
                // infMDFe element and the Signature that follows the key. It is validated first
                // against the header schema and then against the schema of its modal.
                foreach(var processor in processors) {
						string docKey = processor.ProcessorData.DocumentKey;
						// Only the first occurrence of the key in the lot is used.
						int keyIndex = lotXml.IndexOf(docKey);
						int prevIndex = 0;
						// Keeps the last MDFe start before the key. Example: starts at 40 and 900
						// with the key at 950 give 900. If no start comes before the key, 0 is
						// kept.
						foreach(var mdfe in mdfes) {
							if (mdfe >= keyIndex) {
								break;
							} else {
								prevIndex = mdfe;
							}
						}
						// The length reaches the first '>' after the start, so the substring is
						// exactly the MDFe opening tag with its attributes.
						var mdfeIndexEnd = (lotXml.IndexOf(">", prevIndex) - prevIndex) + 1;
						var mdfestr = lotXml.Substring(prevIndex, mdfeIndexEnd);
						// Appends the infMDFe element whose Id attribute equals the document key.
						mdfestr += xml.SelectTag(lotXml, "infMDFe", "Id", docKey);
				        // The Signature is the first one after the key, which follows that
				        // document's infMDFe.
				        var signatureIndex = lotXml.IndexOf("<Signature", keyIndex);
				        var signatureIndexEnd = lotXml.IndexOf("</Signature>", keyIndex);
				        // The length adds 12, the number of characters in "</Signature>", so the
				        // closing tag is included.
				        var sig = lotXml.Substring(signatureIndex, (signatureIndexEnd + 12) - signatureIndex);
                        mdfestr += sig + "</MDFe>";
						// Only a document that passes the header schema goes on to the modal
						// check. A failure at either level finalizes it as SchemaFail.
						if (lot.IsValidSchema(mdfestr)) {
							var mdfeXml = new XmlManipulation(mdfestr);
							// The infModal content is taken with its attributes and validated
							// against its own schema.
							var modalStr = mdfeXml.TagSeekWithAttribute(mdfestr, "infModal");
							modalStr = modalStr.Trim();
							var modal = mdfeXml.TagSeek(mdfestr, "modal");
							XmlManipulation modalManip = new XmlManipulation();
							modalManip.XmlTargetName = "http://www.portalfiscal.inf.br/mdfe";
							var isValid = false;
							// Modal codes 01 to 04 select the rodo, aereo, aquav and ferrov
							// schemas.
							switch (modal) {
								case "01":
									string modalRodo = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + connection.CabSynchronous + @"\mdfeModalRodoviario_v" + connection.CabSynchronous + ".xsd";
									modalManip.UrlPath = modalRodo;
									// The extracted modal element has no namespace of its own, so
									// the MDF-e namespace is added to its root before validation.
									modalStr = modalStr.Replace("<rodo", "<rodo xmlns=\"" + modalManip.XmlTargetName + "\"");
									break;
								case "02":
									string modalAereo = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + connection.CabSynchronous + @"\mdfeModalAereo_v" + connection.CabSynchronous + ".xsd";
									modalManip.UrlPath = modalAereo;
									modalStr = modalStr.Replace("<aereo", "<aereo xmlns=\"" + modalManip.XmlTargetName + "\"");
									break;
								case "03":
									string modalAquav = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + connection.CabSynchronous + @"\mdfeModalAquaviario_v" + connection.CabSynchronous + ".xsd";
									modalManip.UrlPath = modalAquav;
									modalStr = modalStr.Replace("<aquav", "<aquav xmlns=\"" + modalManip.XmlTargetName + "\"");
									break;
								case "04":
									string modalFerrov = RegConfig.Instance.ConnectorFolder + @"\schemas\mdfe\" + connection.CabSynchronous + @"\mdfeModalFerroviario_v" + connection.CabSynchronous + ".xsd";
									modalManip.UrlPath = modalFerrov;
									modalStr = modalStr.Replace("<ferrov", "<ferrov xmlns=\"" + modalManip.XmlTargetName + "\"");
									break;
							}

							// For a modal code outside 01 to 04, no schema path is set before this
							// check.
							isValid = modalManip.IsValidSchema(modalStr);

							if (isValid) {
								log.DebugFormat("lote ID {0} documento {1} com schema válido", lotID, docKey);
								sendProcessors.Add(processor);
							} else {
								log.DebugFormat("lote ID {0} documento {1} schema inválido", lotID, docKey);
								// Removes the fragment from the lot copy.
								xmlTemp = xmlTemp.Replace(mdfestr, "");
								MessagesManager.AddLogMessageAndStatus(processor,
									LogDocumentStatusEnum.SchemaFail,
									MessageFactoryType.NFe,
									Messages.INVALID_DOCUMENT_XML_SCHEMA,
									StatusMessages.Critical,
									cstat,
									sameTransactionMethods
										);
								MessagesManager.AddLogMessage(processor, MessageFactoryType.MDFe,
										StatusMessages.Critical, cstat, sameTransactionMethods);

								// Queues the schema-fail ERP integration and, for some TXT jobs, a
								// conversion-errors integration.
								CreateERPIntegrationProcessForSchemaFail(docKey, processor, sameTransactionMethods);

                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
									processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                            }
						} else {
							log.DebugFormat("lote ID {0} documento {1} schema inválido", lotID, docKey);
							xmlTemp = xmlTemp.Replace(mdfestr, "");
							MessagesManager.AddLogMessageAndStatus(processor,
								LogDocumentStatusEnum.SchemaFail,
								MessageFactoryType.MDFe,
								Messages.INVALID_DOCUMENT_XML_SCHEMA,
								StatusMessages.Critical,
								cstat,
								sameTransactionMethods
									);
							MessagesManager.AddLogMessage(processor, MessageFactoryType.MDFe, StatusMessages.Critical,
									cstat, sameTransactionMethods);
							
							CreateERPIntegrationProcessForSchemaFail(docKey, processor, sameTransactionMethods);

                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
								processor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
						}
					}
                // With at least one valid document, only those processors remain and the lot
                // record is rewritten as Created with their process ids. The trimmed XML is handed
                // back for the resend.
                if (sendProcessors.Count > 0) {
						// Shrinks the caller's list in place.
						processors.RemoveAll(proc => !sendProcessors.Contains(proc));
						List<long> processIDList = new List<long>();
						sendProcessors.ForEach(pro => {
							processIDList.Add(pro.ProcessorData.ProcessID);
						});
						// The lot id must fit in an int for this record.
						LotVO newLot = new LotVO();
						newLot.Status = LotStatus.Created;
						newLot.Lotid = Convert.ToInt32(lotID);
						newLot.ListProcessID = processIDList;
						sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLot, newLot));
						processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    log.DebugFormat("Enviando novo lote ID {0} com {1} documentos", lotID, sendProcessors.Count);
                    // lotXml is passed by ref, so the caller resends the trimmed lot.
                    lotXml = xmlTemp;
                    return true;
                }
                else {
						// With no valid documents, the lot is closed as Received. Emptying
						// processors leaves nothing for the caller's later loops to process.
						sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLotStatus, Convert.ToInt64(lotID), LotStatus.Received));
						processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
						processors.Clear();
                    log.DebugFormat("Todos os documentos do lote ID {0} estavam com falha de schema", lotID);
                    return false;
                }
            }
            catch (Exception ex) {
                log.DebugFormat("Erro validando schema do lote ID {0} Detalhes: {1}", lotID, HelperXml.FormatExceptionMsg(ex));
                // Any exception during validation marks every processor in the list Rejected and
                // the lot Received.
                this.RejectProcessors(cstat, log, processors, lotID, sameTransactionMethods);
                return false;
            }
        }
        
        /// <summary>
        /// Always queues the schema-fail ERP integration. For jobs with file integration and
        /// GenerateErrorIntegrationOnSchemaFail set, it may also queue a conversion-errors
        /// integration, as described below.
        /// </summary>
        private void CreateERPIntegrationProcessForSchemaFail(string documentKey, IProcessor processor, List<DAOMethodInvocationItem> sameTransactionMethods) {
	        
			// Cria processo de integração para o ERP
			ERPManager.CreateIntegrationProcess(processor.ProcessorData,
				ProcessorEnum.IntegrationSendSchemaFail,
				sameTransactionMethods, NewProcessStatus.NotProcessed);
				
			// Cria processo de integração para o ERP para conteúdo de origem inválido somente para TXT
			if(!string.IsNullOrEmpty(((TORRELIOEletronicJobVO)processor.ProcessorData.TorrelioJob).FileIntegration) &&
			   ((TORRELIOEletronicJobVO)processor.ProcessorData.TorrelioJob).GenerateErrorIntegrationOnSchemaFail) {
				// Errors in this optional step are only logged, so the schema-fail integration
				// above is still queued.
				try {
					// Reads the registry process, which holds the original input file and its
					// name.
					var process = processor.ProcessorData.ProcessService.GetProcessWithoutLogDocument(processor.ProcessorData.RegistryProcessID);
					// Only processes whose input file name ends in .txt are re-parsed.
					if(process != null && process.InputFileName.ToLower().EndsWith(".txt")) {
						// The parser re-runs the TXT conversion on the original input with send
						// validation turned on.
						var parser = new TXTParser();
						parser.TorrelioJob = processor.ProcessorData.TorrelioJob;
						parser.Document = process.OriginalDocument;
						parser.DocumentPath = process.InputFileName.ToLower();
						parser.ValidateSendDocuments = true;
						// Conversor adiciona tag de finalização do arquivo TXT quando há conteúdo
						if(!string.IsNullOrEmpty(processor.ProcessorData.TorrelioJob.FileFinalTag))
							if(process.OriginalDocument.TrimEnd().EndsWith(processor.ProcessorData.TorrelioJob.FileFinalTag))
								parser.Document = process.OriginalDocument.Remove(process.OriginalDocument.LastIndexOf(processor.ProcessorData.TorrelioJob.FileFinalTag));
						// Runs on the original text, minus any trailing file-final tag. Remove
						// cuts from the tag's last occurrence to the end.
						parser.Parser();
						// When the re-run yields no XML document, the conversion-errors
						// integration is queued as well.
						if(parser.xmlData.Count == 0) {
							log.DebugFormat("Criando processo de integração de erros do documento: {0}", documentKey);
							ERPManager.CreateIntegrationProcess(processor.ProcessorData,
								ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema,
								sameTransactionMethods, NewProcessStatus.NotProcessed);
						}
						// Flushes the shared batch, including the items queued by the caller so
						// far.
						processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
					}
				} catch(Exception e) {
					// The whole exception is formatted into the log, and processing goes on.
					log.ErrorFormat("Erro criando processo de integração de erros do documento: {0} - Detalhes: {1}",
						documentKey, HelperXml.FormatExceptionMsg(e));
				}
			}
        }

        /// <summary>
        /// Marks every processor Rejected with the given code and queues an ERP
        /// rejected-integration process for each. It then sets the lot to Received and flushes the
        /// batch. The process status and the pending status are not changed here.
        /// </summary>
        private void RejectProcessors(int cstat, ILog log, List<IProcessor> processors, string lotID, List<DAOMethodInvocationItem> sameTransactionMethods) {
            foreach (var processor in processors)
            {
                   MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.Rejected,
				   MessageFactoryType.MDFe, StatusMessages.Critical, cstat, sameTransactionMethods);

                   // Cria processo de integração para o ERP
                   ERPManager.CreateIntegrationProcess(processor.ProcessorData,
                       ProcessorEnum.IntegrationSendRejected,
                   sameTransactionMethods);
            }
            log.DebugFormat("rejeitados os {0} documento(s) do lote: {1}", processors.Count, lotID);
			// Converts the lot id to a long here. The rewritten lot record in ValidSchemaXML uses
			// an int instead.
			sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLotStatus, Convert.ToInt64(lotID), LotStatus.Received));
			processorVO.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }
	}
}
