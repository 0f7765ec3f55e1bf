/*
 * Consults SEFAZ about the outcome of a CTe batch already sent and acts on the answer.
 * ConsultRetReceipt asks the receipt-return service for a receipt number and returns the raw reply
 * with its cStat. RejectProcessors marks every document of the batch as rejected in one
 * transaction. When the receipt return cannot be relied on, ConsultStatusForUnstableRetRecept
 * consults each document on its own and takes the found ones out of _cteProcessor's IdentifyList
 * and DicProcessors. UpdateLotRemovingOldProcess then rewrites the batch for the documents that
 * are left, and ForceToProcessDocumentsToFakeReturn passes the found ones to ProcessReturn with a
 * built return XML.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor.StatusHandlers;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.TORRELIOConnection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.SefazCommunication;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Connection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Json;
using JalvaTec.eForms.New.Core.Util;
using NHibernate;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.CTeServices.RetRecepcaoCTe;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public partial class CTeReceiveProcessor : AbstractReceiveProcessor
    {
        /// <summary>
        /// Each of the three texts is compressed as UTF-8 into its compressed field, while the
        /// source texts are left in place; a null or empty source sets the compressed field to
        /// null, so an old compressed value never stays behind.
        /// </summary>
        private void CompressProcessDataXmls(ProcessVO fdfProcess)
        {
            fdfProcess.ProcessData.CompressedDocumentLegacy = !string.IsNullOrEmpty(fdfProcess.ProcessData.DocumentLegacy) ? Core.Util.CompressionHelper.Compress(fdfProcess.ProcessData.DocumentLegacy, Encoding.UTF8) : null;
            fdfProcess.ProcessData.CompressedExtraDoc = !string.IsNullOrEmpty(fdfProcess.ProcessData.ExtraDoc) ? Core.Util.CompressionHelper.Compress(fdfProcess.ProcessData.ExtraDoc, Encoding.UTF8) : null;
            fdfProcess.ProcessData.CompressedRetXml = !string.IsNullOrEmpty(fdfProcess.ProcessData.RetXml) ? Core.Util.CompressionHelper.Compress(fdfProcess.ProcessData.RetXml, Encoding.UTF8) : null;
        }

        /// <summary>
        /// With EPEC sync on and cStat 641, the integration is created only when the stored count
        /// of 641 rejections equals NumberOfAttemptsEPEC + 1. For example, with 3 attempts it fires
        /// on the fourth rejection and not before or after. For any other cStat, or with the
        /// setting off, the integration is always created.
        /// </summary>
        private void CreateRejectionIntegration(int cstat, IProcessor recProcessor)
        {
            if (GeneralSettingsCache.AutomaticReprocessingConfig.XmlObject.SyncPendingEPEC && cstat == 641)
            {
                var rejectionCount = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.GetRejectedStatusCount(recProcessor.ProcessorData.LogDocID, 641));

                // The test is equality, not greater-or-equal, so counts below or past attempts + 1
                // create nothing, and the final message and status are written once.
                if (rejectionCount == GeneralSettingsCache.AutomaticReprocessingConfig.XmlObject.NumberOfAttemptsEPEC + 1)
                {
                    _log.DebugFormat("Tentativas de sincronização do EPEC esgotadas para a chave " + recProcessor.ProcessorData.DocumentKey);

                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, MessageKindEnum.Geral, StatusMessages.Erro, JalvaTec.eFormsMessages.Messages.TentativasPendenciaEPECEsgotadas.GetHashCode()));
                    // The EPECRejected status is recorded with the same cStat after the error
                    // message and before the integration.
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, cstat, LogDocumentStatusEnum.EPECRejected));

                    _integrationHelper.CreateIntegrationProcessHQL(recProcessor.ProcessorData, ProcessorEnum.WsNfeReceipt, recProcessor.ProcessorData.ProcessDataID, recProcessor.ProcessorData.LogDocID, recProcessor.ProcessorData.RegistryProcessID);
                }
            }
            else
            {
                _integrationHelper.CreateIntegrationProcessHQL(recProcessor.ProcessorData, ProcessorEnum.WsNfeReceipt, recProcessor.ProcessorData.ProcessDataID, recProcessor.ProcessorData.LogDocID, recProcessor.ProcessorData.RegistryProcessID);
            }
        }

        private string ConsultDocument(string chcte, IProcessor recProcessor)
        {
            var xmlAutorizado = string.Empty;

            // Verifica se a consulta será feita no doc search ou direto na SEFAZ.
            if (GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseEformsDocSearch)
            {
                // The key is stored on the shared _cteProcessor before the document-search call,
                // replacing the key of any earlier consultation.
                _cteProcessor.DocumentKey = chcte;

                // The loop has no attempt limit: it keeps polling every 500 ms until the document
                // search returns a non-empty answer, and leaves early only when the answer carries
                // cStat 000, which is raised as JalvaTec.eForms.VO.SEFAZConsultException with the xMotivo text.
                while (string.IsNullOrEmpty(xmlAutorizado))
                {
                    xmlAutorizado = WSCTeManager.GetAutXmlFromDocSearch(recProcessor.ProcessorData as ProcessorDTO, false, false, true);

                    // The null check comes first because the document search can return null, and
                    // a null answer also keeps the loop polling.
                    if (xmlAutorizado != null && xmlAutorizado.Contains("<cStat>000</cStat>"))
                    {
                        var motivo = XDocument.Parse(xmlAutorizado).FindElement("xMotivo").ValueOrDefault();
                        xmlAutorizado = string.Empty;
                        throw new JalvaTec.eForms.VO.SEFAZConsultException(motivo);
                    }

                    Thread.Sleep(500);
                }
            }
            else
            {
                // When this path throws JalvaTec.eForms.VO.SEFAZConsultException, the result stays empty, and the
                // caller treats that as a failed consultation.
                try
                {
                    xmlAutorizado = WSCTeManager.GetAutXml(chcte, recProcessor, _cteConnection);
                }
                catch (JalvaTec.eForms.VO.SEFAZConsultException) { }
            }

            return xmlAutorizado;
        }

        /// <summary>
        /// For every key in IdentifyList it queues a Rejected status and an error message whose
        /// text is built from cStat and the returned XML, and it creates the integration on the
        /// same transaction manager. After that it sets the batch to Error and runs everything
        /// queued as one transaction.
        /// </summary>
        public override void RejectProcessors(int cstat, string strRecRecepcao)
        {
            // The XML documents of all processors are filled before the message text and the
            // integrations are built from them.
            _xmlHelperCTe.FillXmlDocuments(_cteProcessor.DicProcessors.Values.ToList());

            var transactionManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObjectFromContext("Receive", "TransactionMethodsManager");
            var msgDescription = _xmlHelperCTe.GetDynamicMessage(cstat, "", strRecRecepcao);

            _cteProcessor.IdentifyList.ForEach(delegate (string id)
            {
                var rejectedData = _cteProcessor.DicProcessors[id].ProcessorData;
                transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(rejectedData.ProcessID, rejectedData.LogDocID, cstat, LogDocumentStatusEnum.Rejected));
                transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(rejectedData.ProcessID, rejectedData.LogDocID, MessageKindEnum.CTe, StatusMessages.Erro, cstat, msgDescription, MessageType.Geral));
                _integrationHelper.CreateIntegrationProcessHQL(rejectedData, ProcessorEnum.WsNfeReceipt, processDataId: rejectedData.ProcessDataID, logDocumentId: rejectedData.LogDocID, registryProcessId: rejectedData.RegistryProcessID, transactionMethodsManager: transactionManager);
                //[1.12.32.004] Remove o ProcessID da lista, erro apresentado nos retornos tardiros
                _batch.ProcessIdList = string.Join(",", (_batch.ProcessIdList ?? string.Empty).Split(',').Where(processId => processId.Trim() != rejectedData.ProcessID.ToString()));
            });

            _batch.BatchStatus = BatchStatusEnum.Error;

            // Only the BatchStatus and ProcessIdList columns are written, and this happens inside
            // the same transaction as the document statuses.
            transactionManager.AddMethod(() => _databaseFacade.InvokeSingleMethod(() => _servicesPool.BatchService.UpdateById(_batch, _batch.GetPropertyInfo(() => _batch.BatchStatus), _batch.GetPropertyInfo(() => _batch.ProcessIdList))));
            _databaseFacade.InvokeTransactionMethods(transactionManager);

            // The count logged is DicProcessors.Count, which can differ from the number of keys
            // rejected from IdentifyList.
            _log.DebugFormat("Rejeitados os {0} documento(s) do lote: {1}. XmlRetornado {2}", _cteProcessor.DicProcessors.Count, _cteProcessor.LotID, strRecRecepcao);
        }

        /// <summary>
        /// It builds the consReciCTe request from the receipt number, the environment and the
        /// connection's version, and it sends the request with the job's certificate. Any exception
        /// in the try, including a failed parse, ends in the catch, which returns cStat 999 so the
        /// caller sees the failure as a value and not as an exception.
        /// </summary>
        private SefazWsReturnVO ConsultRetReceipt(string nRec, string tpAmb)
        {
            var getReceiveXml = WSCTeManager.GetConsReciCTeXml(nRec, tpAmb, _cteConnection.CabVersionRegress);
            var sefazReturn = new SefazWsReturnVO();

            try
            {
                var wsLog = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.WSParams);
                wsLog.DebugFormat("Parâmetros passado ao WS RetRecepcao " +
                        "- DADOS: {0}", getReceiveXml);

                var stateControlCode = _cteProcessor.IdentifyList[0].RemoveDocumentKeyPrefix().Substring(0, 2);

                // The service client is disposed right after the one call, and the reply timestamp
                // is taken as soon as it returns.
                using (CteRetRecepcao objRetRecepcao = WSCTeManager.GetRetRecepcao(_cteConnection, (_cteProcessor.TorrelioJob as TorrelioEletronicJobVO).CertficateName))
                {
                    sefazReturn.SefazReturn = objRetRecepcao.cteRetRecepcao(_xmlHelperCTe.GetXmlNode(getReceiveXml, "consReciCTe")).OuterXml;
                    sefazReturn.SefazReturnDatetime = DateTime.Now;
                }

                wsLog.DebugFormat("Retorno SEFAZ " +
                        "- RETORNO: {0}", sefazReturn.SefazReturn);

                var xDoc = XDocument.Parse(sefazReturn.SefazReturn);
                // If the cStat text is not a valid integer, int.Parse throws and the catch sets
                // cStat to 999, even though SefazReturn already holds the reply.
                sefazReturn.cstat = int.Parse(xDoc.FindElement("cStat").ValueOrDefault());

            }
            catch (Exception ex)
            {
                // On failure, every document in IdentifyList has its pending status set to
                // Finalized, each in a separate database call and not in one transaction.
                _cteProcessor.IdentifyList.ForEach((x) => _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(_cteProcessor.DicProcessors[x].ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized)));
                _cteProcessor.LastLogEntry = DateTime.Now;
                _log.ErrorFormat("Erro consultando resultado de processamento do lote {0} na URL {1}. Detalhes: {2}", _cteProcessor.LotID, _cteConnection.cteRegress, ExceptionHelper.FormatExceptionMsg(ex));
                sefazReturn.cstat = 999;
                sefazReturn.SefazReturnDatetime = DateTime.Now;
            }

            return sefazReturn;
        }

        /// <summary>
        /// Only answers with cStat 100 or 110, or 217 or 613 when rejectNotFound is true, take a
        /// document out of IdentifyList and DicProcessors for processing with a built return. The
        /// return value comes from ForceToProcessDocumentsToFakeReturn, and it is true only when no
        /// documents remain in the original batch.
        /// </summary>
        private bool ConsultStatusForUnstableRetRecept(bool rejectNotFound)
        {
            var documentsToFakeReturn = new List<object>();
            var oldProcessCount = _cteProcessor.DicProcessors.Count;
            var consultWithProblems = false;

            _cteProcessor.IdentifyList.RemoveAll(delegate (string documentKey)
            {
                // After the first empty answer, every later key is kept without being consulted at
                // all.
                if (consultWithProblems)
                    return false;

                var recProcessor = _cteProcessor.DicProcessors[documentKey];
                dynamic rimproDocStructure = new ExpandoObject();
                // On the document-search path this call can keep polling without end, and a
                // SEFAZConsultException it throws leaves RemoveAll and this method with nothing
                // persisted.
                var xmlAutorizado = ConsultDocument(documentKey, recProcessor);

                if (!string.IsNullOrEmpty(xmlAutorizado))
                {
                    var statusAutorizado = XDocument.Parse(xmlAutorizado).FindElement("cStat").ValueOrDefault();

                    if (statusAutorizado.IsIn("100", "110") || (statusAutorizado.IsIn("217", "613") & rejectNotFound))
                    {
                        rimproDocStructure.DocumentKey = documentKey;
                        rimproDocStructure.Processor = _cteProcessor.DicProcessors[documentKey];
                        rimproDocStructure.XmlConsult = xmlAutorizado;

                        _cteProcessor.DicProcessors.Remove(documentKey);
                        documentsToFakeReturn.Add(rimproDocStructure);

                        return true;
                    }
                }
                else
                {
                    // The key whose consultation came back empty is also kept in the batch.
                    consultWithProblems = true;
                }

                return false;
            });

            // This runs after RemoveAll, so the count taken before the loop shows whether anything
            // was removed.
            UpdateLotRemovingOldProcess(oldProcessCount);
            return ForceToProcessDocumentsToFakeReturn(documentsToFakeReturn);
        }

        /// <summary>
        /// An empty list returns false. If documents are still left in _cteProcessor, the found
        /// ones are moved to a new batch marked Error and processed under its lot id, and false is
        /// returned. If none are left, they are processed under the current batch id and true is
        /// returned.
        /// </summary>
        private bool ForceToProcessDocumentsToFakeReturn(List<dynamic> documentsToFakeReturn)
        {
            if (documentsToFakeReturn.Count > 0)
            {
                // Monta o XML fake que será enviado ao retRecepção.
                var retConsReciFake = CreateRetConsReciFake(documentsToFakeReturn);

                // Cria o dicionário de processadores para envio.
                IDictionary<string, IProcessor> dicProcessors = documentsToFakeReturn.ToDictionary(x => (string)x.DocumentKey, x => (IProcessor)x.Processor);

                // Cria o novo lote para ser associado
                var batchFake = _batch;

                if (_cteProcessor.DicProcessors.Values.Count > 0)
                {
                    var processors = dicProcessors.Values.ToList();
                    IBatchToSendDTO batchDTO = _batchHelper.CreateBatch(ref processors, _cteConnection, (TorrelioCteJobVO)_cteProcessor.TorrelioJob);

                    batchFake = new BatchVO();
                    batchFake.Id = Convert.ToInt64(batchDTO.LotID);
                    batchFake.BatchStatus = BatchStatusEnum.Error;

                    // Only the BatchStatus column of the new batch is updated.
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.BatchService.UpdateById(batchFake, batchFake.GetPropertyInfo(() => batchFake.BatchStatus)));

                    ProcessReturn(retConsReciFake, dicProcessors, dicProcessors.Keys.ToList(), batchDTO.LotID, true);
                    return false;
                }
                else
                {
                    ProcessReturn(retConsReciFake, dicProcessors, dicProcessors.Keys.ToList(), _batch.Id.ToString(), true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The batch is rewritten only when DicProcessors shrank and is not empty. For example,
        /// with 5 processors and 2 found, the batch becomes RetReceptionDeferred and lists the 3
        /// remaining process IDs. When none remain, the batch is left as it is for the current-id
        /// path.
        /// </summary>
        private void UpdateLotRemovingOldProcess(int oldProcessCount)
        {
            if (_cteProcessor.DicProcessors.Count != oldProcessCount)
            {
                if (_cteProcessor.DicProcessors.Values.Count > 0)
                {
                    _batch.BatchStatus = BatchStatusEnum.RetReceptionDeferred;
                    _batch.ProcessIDListLong = _cteProcessor.DicProcessors.Values.Select(x => x.ProcessorData.ProcessID).ToList();

                    // ProcessIDListLong is set on the line above, and the update persists the
                    // BatchStatus and ProcessIdList columns.
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.BatchService.UpdateById(_batch, _batch.GetPropertyInfo(() => _batch.BatchStatus), _batch.GetPropertyInfo(() => _batch.ProcessIdList)));
                }
            }
        }

        /// <summary>
        ///     Cria o ajuste de pedido do processo original.
        /// </summary>
        protected ProcessVO GetAdjustOriginalProcess(TorrelioJobVO job, string key)
        {
            var orignalProcess = new ProcessVO();
            // The process data is created with the compression type from the job's config.
            orignalProcess.ProcessData = new ProcessDataVO(job.JobConfigXmlObject.Fields.EncodeCompressType);
            orignalProcess.StartDate = DateTime.Now;
            orignalProcess.Connection = job.TorrelioLinkComponent.OutputConnection;
            // The adjustment request carries the document key and asks for the final status to be
            // integrated.
            orignalProcess.ProcessData.DocumentLegacy = $"<ajustar><chave>{key}</chave><integrarStatusFinal>1</integrarStatusFinal></ajustar>";
            orignalProcess.ProcessData.ProcessFileName = "Automatic-ped-ajuste.xml";
            orignalProcess.Job = job;
            orignalProcess.JobId = job.Id;
            orignalProcess.Kind = ProcessorEnum.WsNfeReceiveSync;
            // The process is returned in Waiting status with no ID, and nothing is saved here.
            orignalProcess.ProcessStatus = ProcessStatusEnum.Waiting;

            return orignalProcess;
        }
    }
}
