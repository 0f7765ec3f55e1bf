/*
 * Handles an abort request for a CTe document by deciding whether the matching log document may
 * still be aborted. It loads the process and its data, fills in the XML and document key when the
 * caller left them empty, and looks up the log document by job and key. If the emission type and
 * current status allow it, it records an abort message and an AbortRequested status. The process
 * is then marked Processed whatever the outcome. Only after that is the log document id passed to
 * the abort requests manager taken from the Spring context.
 */
using System.Linq.Expressions;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;


namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public class CTeAbortProcessor : AbstractAbortProcessor
    {
        public CTeAbortProcessor(ProcessorDTO processorVO) : base(processorVO)
        {

        }

        public override void Abort()
        {
            // The cast throws InvalidCastException if the base class was given any other
            // ProcessorDTO type.
            var processor = (CTeProcessorDTO)_processorDTO;
            
            var process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(processor.ProcessID));
            // ProcessData has to be loaded here because the XML fallback below reads
            // DocumentLegacy from it.
            process.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(process.ProcessDataId));

            // XML supplied by the caller takes precedence; the stored legacy document is used only
            // when eXml is null or empty.
            if (string.IsNullOrEmpty(processor.eXml))
                processor.eXml = process.ProcessData.DocumentLegacy;

            XDocument doc = XDocument.Parse(processor.eXml);

            // The key must be set before the lookup below and before IsCTe_Normal_SVC_EPEC, which
            // both read it.
            if (string.IsNullOrEmpty(processor.DocumentKey))
                processor.DocumentKey = doc.FindElement("chave").ValueOrDefault();

            var logDocumentVO = _databaseFacade.InvokeSingleMethod(()
                => _servicesPool.LogDocumentService.FindLogDocumentByKey(processor.TorrelioJob.Id, processor.DocumentKey));

            // Becomes true only in the final branch, where logDocumentVO is known to be non-null,
            // so the queuing step at the end can use its Id.
            bool insertAbortSolicitation = false;

            // An unknown key is only logged; the process is still finalized below.
            if (logDocumentVO == null)
            {
                _log.DebugFormat("Documento {0} não encontrado na base do Connector", processor.DocumentKey);
            }
            else
            {
                string tpEmiss = string.Empty;

                if (IsCTe_Normal_SVC_EPEC(processor, out tpEmiss))
                {
                    // The checks run in order and the first match wins. A SendPending document is
                    // refused only if it already carries an InsertedInALot status; without that
                    // status it falls through to the abort branch.
                    if (logDocumentVO.DocumentStatus == (int)LogDocumentPendingStatusEnum.Finalized)
                    {
                        _log.DebugFormat("Documento {0} não pode ser abortado, pois já está finalizado na TBLOGDOCUMENT", processor.DocumentKey);
                    }
                    else if ((logDocumentVO.DocumentStatus == (int)LogDocumentPendingStatusEnum.SendPending) &&
                             _databaseFacade.InvokeSingleMethod(() =>
                                 _servicesPool.LogDocumentStatusService.HasStatus(logDocumentVO.Id,
                                     LogDocumentStatusEnum.InsertedInALot)))
                    {
                        _log.DebugFormat("Documento {0} não pode ser abortado, pois está pendente de envio mas já foi adicionado a um lote anteriormente", processor.DocumentKey);
                    }
                    else if (tpEmiss == "4" && logDocumentVO.DocumentStatus == (int)LogDocumentPendingStatusEnum.ReceivePending)
                    {
                        _log.DebugFormat("Documento {0} não pode ser abortado, pois tem tpEmis EPEC e está pendente de retorno", processor.DocumentKey);
                    }
                    else
                    {
                        _log.DebugFormat("Inserindo mensagem e status de solicitação de Abort pelo ERP para Documento {0} - LOGDOCID {1}", processor.DocumentKey, logDocumentVO.Id);

                        // The message and status are written against the record found by key, the
                        // one the abort request is queued for below.
                        var logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.LoadById(logDocumentVO.Id));

                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Sucesso, Messages.AbortSolicitado.GetHashCode(), null, MessageType.Geral)); // Abort solicitado pelo ERP
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, null, LogDocumentStatusEnum.AbortRequested));

                        insertAbortSolicitation = true;
                    }
                }
                else
                {
                    _log.DebugFormat("Documento {0} não pode ser abortado, pois possui tpEmis {1}", processor.DocumentKey, tpEmiss);
                }
            }

            _log.DebugFormat("Finalizando processo ID {0} de abort CTe para o documento {1}", processor.ProcessID, processor.DocumentKey);

            // Every path reaches this point, so a refused or unknown document still closes the
            // process as Processed.
            process.ProcessStatus = ProcessStatusEnum.Processed;

            // Only the ProcessStatus property is sent to UpdateById.
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));

            // Processar primeira execução de insert de abort para evitar problemas de lock na TBLOGMESSAGE por conta da concorrencia do job
            if (insertAbortSolicitation)
            {
                IAbortRequestsManager t = (IAbortRequestsManager)SpringContextManager.Instance.GetObject("AbortRequestsManager");
                t.AddAbortRequest(logDocumentVO.Id);
            }
        }

        /// <summary>
        /// Returns true when the emission type is "1", "4", "7" or "8". The type is the single
        /// character at index 34 of the key after RemoveDocumentKeyPrefix. The stripped key
        /// therefore needs at least 35 characters, or Substring throws ArgumentOutOfRangeException.
        /// The extracted character is returned through tpEmis even when the result is false, so the
        /// caller can log it.
        /// </summary>
        private bool IsCTe_Normal_SVC_EPEC(CTeProcessorDTO processvo, out string tpEmis)
        {
            tpEmis = processvo.DocumentKey.RemoveDocumentKeyPrefix().Substring(34, 1);

            return tpEmis.IsEqualsAny("1", "4", "7", "8");
        }


    }
}
