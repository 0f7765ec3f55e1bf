/*
 * Polls in a loop for EPEC processes still waiting for synchronization and sends each one back to
 * its job's executor for reprocessing. Each pass walks every TORRELIO job of the default executor
 * managers. For each job it loads the pending processes and their data, and marks them
 * InProcessing. It then builds a specific processor through CreateSpecificProcessor, wraps it in a
 * Spring-created IProcessor and queues it with InstanceManager. Nothing runs unless
 * SyncPendingEPEC is enabled.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Util.Log;
using System;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.EPECPendingSync
{
    /// <summary>
    /// Runs as a thread manager; Start does not return while the EPEC sync setting is on.
    /// </summary>
    public class EPECPendingSyncManager : IThreadManager
    {
        #region [Campos]

        /// <summary>
        /// Every service call from _pool goes through this facade; _xmlHelper and _processorHelper
        /// are used only while building the processor.
        /// </summary>
        private IDatabaseAccessFacade _databaseAccessFacade = default;
        private IProcessorHelper _processorHelper = default;
        private IXmlHelper _xmlHelper = default;
        private IServicesPool _pool = default;

        #endregion [Campos]

        #region [Métodos Públicos]

        public void Start()
        {
            var _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            _log.Debug("Inicializando thread de verificação dos documentos EPEC pendentes de sincronização.");

            // When the setting is off the method skips the loop, logs its end line and returns, so
            // the final log line is reached only in that case.
            if (GeneralSettingsCache.AutomaticReprocessingConfig.XmlObject.SyncPendingEPEC)
            {
                while (true)
                {
                    try
                    {
                        _log.Debug("Verificando documentos EPEC pendentes de sincronização...");

                        // Jobs from all default executor managers are flattened into one sequence,
                        // so each pass covers every executor.
                        foreach (var job in OutCacheManager.DefaultExecutorsManagers.Values.SelectMany(x => x.TORRELIOJobs))
                        {
                            // The pending query is limited by the configured interval between
                            // attempts and the maximum number of attempts.
                            var listProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetEPECPendingSyncProcess(job.Id, GeneralSettingsCache.AutomaticReprocessingConfig.XmlObject.TimeBetweenAttemptsEPEC, GeneralSettingsCache.AutomaticReprocessingConfig.XmlObject.NumberOfAttemptsEPEC));
                            _log.DebugFormat("Foram encontrados {0} processos de EPEC pendente de sincronização para o JobId {1}.", listProcess.Count, job.Id);

                            foreach (var process in listProcess)
                            {
                                // ProcessData is loaded on its own because CreateSpecificProcessor
                                // reads its XML, file name and ids and would fail on a process
                                // without it.
                                process.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(process.ProcessDataId));

                                // Only ProcessStatus is written back, and this happens before the
                                // processor is queued, so the process is already marked InProcessing
                                // when it is reprocessed.
                                process.ProcessStatus = JalvaTec.eForms.New.Core.Business.Model.Enum.ProcessStatusEnum.InProcessing;
                                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));

                                var processor = CreateSpecificProcessor(process, job);
                                // The Spring object name is chosen from the process kind and the
                                // job, and the specific processor is passed as its constructor
                                // argument.
                                var processorManager = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(process.Kind, job), new object[] { processor });
                                // The cast assumes every job here is an TorrelioEletronicJobVO. A
                                // failed cast is caught below and ends the pass for the remaining
                                // jobs and processes.
                                InstanceManager.AddProcess(((TorrelioEletronicJobVO)job).Executor, processorManager);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        _log.DebugFormat("Erro durante a verificação dos documentos EPEC pendentes de sincronização. Detalhes: {0}", ExceptionHelper.FormatExceptionMsg(e));
                    }

                    // The five-minute pause runs after every pass, whether it succeeded or ended
                    // in the catch above.
                    Thread.Sleep(TimeSpan.FromMinutes(5));
                }
            }

            _log.Debug("Finalizando thread de verificação dos documentos EPEC pendentes de sincronização.");
        }

        /// <summary>
        /// Copies the stored XML, ids and job settings into a ProcessorDTO and asks the processor
        /// helper for the processor matching the process kind.
        /// </summary>
        private IProcessorDTO CreateSpecificProcessor(ProcessVO baseProcess, TorrelioJobVO job)
        {
            var config = new ProcessorDTO();
            config.eAutXml = baseProcess.ProcessData.RetXml;

            config.eXml = baseProcess.ProcessData.DocumentLegacy;
            config.ExtraDoc = baseProcess.ProcessData.ExtraDoc;
            // The character replacement must run before DocumentNumber is read, because the number
            // is taken from the cleaned eXml and not from DocumentLegacy.
            config.eXml = _xmlHelper.ReplaceCharactersInXML(config.eXml);
            config.OutputConnection = job.TorrelioLinkComponent.OutputConnection;

            config.ProcessID = baseProcess.Id;
            config.ProcessDataID = baseProcess.ProcessData.Id;
            config.DocumentKey = baseProcess.LogDocument.DocumentKey;
            config.DocumentNumber = _xmlHelper.GetIdentifyRegister(config.eXml, true).Value;
            config.TorrelioJob = job;

            config.InputFileName = baseProcess.ProcessData.ProcessFileName;
            config.RegistryProcessID = baseProcess.RegistryProcess.Id;
            config.LogDocID = baseProcess.LogDocument.Id;

            // When no printer is attached, PrinterId stays at its ProcessorDTO default.
            if (baseProcess.Printer != null)
                config.PrinterId = baseProcess.Printer.Id;
            return _processorHelper.GetSpecificProcessor(baseProcess.Kind, config, null, -1);
        }
        #endregion [Métodos Públicos]
    }
}
