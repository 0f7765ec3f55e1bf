/*
 * Runs cancellation and inutilization processors that are taken from a shared queue manager.
 * Process allows one attempt per minute, based on LastExecution, and calls the subclass's
 * CancelOrInut. It puts the processor back on CanInuQueue while the work is unfinished, too early
 * or failed. CreateColdAuthProcess builds a cold-distribution DTO from a send process, stores a
 * ProcessVO and records the pair in a dictionary. EnqueueColdProcess later turns each recorded
 * pair into a queued processor and empties the dictionary, so it must run after the create calls.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract class AbstractCancelOrInutProcessor : AbstractProcessor, ICancelOrInutProcessor
    {
        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.CancelOrInut);
        /// <summary>
        /// Starts as null and is dereferenced by CreateColdAuthProcess, so it must be assigned
        /// before that method is called.
        /// </summary>
        protected IProcessorHelper _processorHelper = null;

        public AbstractCancelOrInutProcessor(ProcessorDTO processor) : base(processor)
        {
        }

        /// <summary>
        ///  método que enfileira os processos de envio cold.
        /// </summary>
        /// <param name="coldProcessDic"></param>
        public void EnqueueColdProcess(IDictionary<IProcessorDTO, ProcessVO> coldProcessDic)
        {
            foreach (IProcessorDTO processDTO in coldProcessDic.Keys)
            {
                // The stored process Id is copied onto the DTO before the processor is built from
                // it, so the processor carries that identity.
                processDTO.ProcessID = coldProcessDic[processDTO].Id;
                // The processor is resolved by a name derived from ProcessType and TorrelioJob,
                // with the DTO passed as its constructor argument.
                IProcessor coldCanInut = (IProcessor)SpringContextManager.Instance
                                                                         .GetObject(SpringObjectsConstants.GetProcessorNameByType(processDTO.ProcessType, processDTO.TorrelioJob), new object[] { processDTO });

                processDTO.QueueManager.ColdQueue.Enqueue(coldCanInut);
            }

            // Clearing happens after the loop, because removing keys during enumeration would
            // throw; it also stops a later call from queuing the same processes again.
            coldProcessDic.Clear();
        }


        public void CreateColdAuthProcess(string autXml, ColdConnectionVO connectionCold, IDictionary<IProcessorDTO, ProcessVO> coldProcessDic, ProcessVO sendProcess)
        {
            ProcessorDTO processorDTO = (ProcessorDTO)_processorHelper.GetProcessorDTO(this);

            processorDTO.eAutXml = autXml;
            processorDTO.eXml = sendProcess.ProcessData.DocumentLegacy;
            // An empty ExtraDoc becomes null, so only real content is passed on.
            processorDTO.ExtraDoc = (!String.IsNullOrEmpty(sendProcess.ProcessData.ExtraDoc)) ? sendProcess.ProcessData.ExtraDoc : null;
            processorDTO.InputFileName = sendProcess.ProcessData.ProcessFileName;
            processorDTO.RegistryProcessID = sendProcess.RegistryProcess.Id;
            processorDTO.ProcessDataID = sendProcess.ProcessData.Id;


            string legacyDocument = null;

            ColdProcessorDTO coldProcessorDTO = (ColdProcessorDTO)_processorHelper.GetColdProcessorDTO(processorDTO, connectionCold, ref legacyDocument, false, false);

            ProcessVO coldProcess = _processorHelper.GetProcessVO(connectionCold, ProcessorEnum.AumDistrib, coldProcessorDTO);

            // The indexer overwrites an existing entry for the same DTO instead of throwing.
            coldProcessDic[coldProcessorDTO] = coldProcess;

            // If this call throws, the entry added to coldProcessDic above remains.
            _databaseFacade.InvokeSingleMethod<ProcessVO>(() => _servicesPool.ProcessService.Create(coldProcess));
        }


        public override void Process()
        {
            try
            {

                // For example, a LastExecution 30 seconds ago gives 0.5 minutes, so the processor
                // is requeued without work; 90 seconds gives 1.5 minutes, so CancelOrInut runs.
                TimeSpan elapsedTime = DateTime.Now.Subtract(_processorDTO.LastExecution);

                if (elapsedTime.TotalMinutes > 1)
                {
                    // The time is stamped before the attempt, so a failed or unfinished attempt
                    // still waits another minute.
                    _processorDTO.LastExecution = DateTime.Now;
                    if (!CancelOrInut())
                    {
                        System.Threading.Thread.Sleep(10);
                        _processorDTO.QueueManager.CanInuQueue.Enqueue(this);
                    }
                }
                else
                {
                    System.Threading.Thread.Sleep(10);
                    _processorDTO.QueueManager.CanInuQueue.Enqueue(this);
                }
            }
            catch (JalvaTec.eForms.VO.SEFAZConsultException cex)
            {
                _log.DebugFormat("Ocorreu um erro ao contactar o Webservice. Detalhes: {0}", cex.Message);
                _processorDTO.QueueManager.CanInuQueue.Enqueue(this);
            }
            catch (DatabaseException dex)
            {
                ProcessorData.DBException = dex;
                // The stored exception stays with the processor data, and queuing on top makes
                // this processor the next one taken.
                ProcessorData.QueueManager.CanInuQueue.EnqueueOnTop(this);
            }

        }

        /// <summary>
        /// Returns true when the work is finished; false sends the processor back to the tail of
        /// CanInuQueue.
        /// </summary>
        public abstract bool CancelOrInut();


        public override void Recovery(Exception ex)
        {
            // Only EFormsException sets the process to Error; other exceptions are ignored, and a
            // failure while setting the status is only logged.
            if (ex is JalvaTec.eForms.Services.Business.Processor.Core.EFormsException)
            {
                try
                {
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(_processorDTO.ProcessID, ProcessStatusEnum.Error));
                }
                catch (Exception exception)
                {
                    _log.Error($"Erro no processo de recuperação do processo: {_processorDTO.ProcessID} - Documento: {_processorDTO.InputFileName}", exception);
                }
            }
        }

        /// <summary>
        /// Completion hooks for subclasses; nothing in this class calls them.
        /// </summary>
        public abstract void FinishProcess(int cStat);

        public abstract void FinishProcessWithErrors();
    }
}
