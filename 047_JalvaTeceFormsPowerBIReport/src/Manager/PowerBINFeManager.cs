/*
 * Runs background polling loops that move NFe records from database queues through the NFe
 * processor. Start launches named threads for emission and reception and, when CFF is enabled, two
 * more for the financial reconciliation queues; every loop shares the _emExecucao flag that Stop
 * clears. Each cycle fetches a batch through the PowerBI service and puts Documento records ahead
 * of events. It hands each record to a per-item task that calls the matching NFeProcessor method
 * and files its Id as success or failure, awaits all tasks, then deletes only the successful Ids
 * and sleeps five seconds.
 */
using JalvaTec.eForms.PowerBIReport.Domain.NFe;
using JalvaTec.eForms.PowerBIReport.Domain.Shared;
using JalvaTec.eForms.PowerBIReport.Processor.NFe;
using JalvaTec.eForms.PowerBIReport.Service;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ConfigManager = JalvaTec.eForms.PowerBIReport.Domain.Shared.ConfigManager;

namespace JalvaTec.eForms.PowerBIReport.Manager
{
    public class PowerBINFeManager
    {
        private log4net.ILog _log;
        private IPowerBIService _powerBIService;
        private NFeProcessor _nfeProcessor;
        private ConfigManager _configManager;
        /// <summary>
        /// Loop condition read by all four polling methods. Start sets it true and Stop sets it
        /// false, and it is only checked at the top of each cycle.
        /// </summary>
        private bool _emExecucao;        

        public PowerBINFeManager(log4net.ILog log,
            ConfigManager configManager,
            NFeProcessor nfeProcessor)
        {
            _log = log;

            // The service is built here instead of being passed in, so each manager gets its own
            // PowerBIServiceImpl; only the log, config and processor come from the caller.
            _powerBIService = new PowerBIServiceImpl();


            _nfeProcessor = nfeProcessor;

            _configManager = configManager;

        }

        /// <summary>
        /// existCff decides whether the two CFF reconciliation loops are added, so two or four
        /// threads run in total.
        /// </summary>
        public void Start(bool existCff)
        {
            _log.Debug("Iniciando threads de processamento NFe");

            _emExecucao = true;

            var threads = new List<Thread>
            {
                CriarThread("PBI_NFE_E", () => ThreadNFeEmissao()),
                CriarThread("PBI_NFE_R", () => ThreadNFeRecepcao())
            };

            if(existCff)
            {
                threads.Add(CriarThread("CFF_NFE_E", () => ThreadNFeCFFEmissao()));
                threads.Add(CriarThread("CFF_NFE_R", () => ThreadNFeCFFRecepcao()));
            }
            else
            {
                _log.Info("Conciliação financeira não habilitada");
            }

            // Every thread is created before any is started, and none is joined, so Start returns
            // right after launching them.
            threads.ForEach(thread => thread.Start());
        }

        /// <summary>
        /// Polling loop for the emission queue; batch size comes from MaximoDocumentosPorConsulta
        /// and concurrency from ParalelismoEnvioAPI. An exception from fetching, ordering or
        /// deleting is logged, and the loop carries on after the sleep.
        /// </summary>
        private async void ThreadNFeEmissao()
        {
            while (_emExecucao)
            {
                try
                {
                    _log.Debug("NFe Emissão - Buscando registros na base para o processamento");
                    var docs = _powerBIService.GetAllNFeEmissionPowerBI(_configManager.MaximoDocumentosPorConsulta);
                    _log.Debug(string.Format("NFe Emissão - Quantidade de registros capturados: {0}", docs.Count()));

                    // Both lists are created fresh each cycle, so Ids from one batch never reach
                    // the next batch's delete.
                    var registrosComSucesso = new List<long>();
                    var registrosComFalha = new List<long>();

                    if (docs.Any())
                    {
                        // OrderBy on a bool key puts false before true and is stable, so Documento
                        // records move to the front and each group keeps its fetched order; for
                        // example [Evento A, Documento B, Evento C] becomes [B, A, C].
                        docs = docs.OrderBy(doc => doc.DocumentType != DocumentTypeEnum.Documento).ToList();

                        var tasks = new List<Task>();

                        // Each iteration only calls the async method and keeps the returned Task.
                        // The list is shared by the parallel partitions, hence the lock around
                        // Add.
                        Parallel.ForEach(docs, new ParallelOptions { MaxDegreeOfParallelism = _configManager.ParalelismoEnvioAPI }, nfe =>
                        {
                            var task = TaskProcessarNFeEmissao(nfe, registrosComSucesso, registrosComFalha);
                            lock (tasks)
                                tasks.Add(task);
                        });
                        try
                        {
                            var tasksFiltradas = tasks.Where(t => t != null);
                            // An exception thrown by any task is caught here, so the Ids already
                            // recorded as successful are still deleted below.
                            await Task.WhenAll(tasksFiltradas);
                        }
                        catch { }

                        // Only successful Ids are removed from the queue; failed records, and
                        // those whose task threw, are not deleted.
                        if (registrosComSucesso.Any())
                        {
                            _powerBIService.DeleteNFeEmissionPowerBI(registrosComSucesso);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    _log.Error("Ocorreu um erro durante o processamento da Thread NFe Emissao. Detalhes: {0}", ex);
                }

                // Pauses five seconds after every cycle, including empty batches and cycles that
                // ended in an error.
                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// Same cycle as ThreadNFeEmissao, with the same batch size and concurrency settings, but
        /// it reads and deletes the reception queue and calls the reception processor methods.
        /// </summary>
        private async void ThreadNFeRecepcao()
        {
            while (_emExecucao)
            {
                try
                {
                    _log.Debug("NFe Recepção - Buscando registros na base para o processamento");
                    var docs = _powerBIService.GetAllNFeReceptionPowerBI(_configManager.MaximoDocumentosPorConsulta);
                    _log.Debug(string.Format("NFe Recepção - Quantidade de registros capturados: {0}", docs.Count()));

                    var registrosComSucesso = new List<long>();
                    var registrosComFalha = new List<long>();

                    if (docs.Any())
                    {
                        // Same Documento-first ordering as the emission loop, keyed on
                        // DocumentType.
                        docs = docs.OrderBy(doc => doc.DocumentType != DocumentTypeEnum.Documento).ToList();

                        var tasks = new List<Task>();

                        Parallel.ForEach(docs, new ParallelOptions { MaxDegreeOfParallelism = _configManager.ParalelismoEnvioAPI }, nfe =>
                        {
                            var task = TaskProcessarNFeRecepcao(nfe, registrosComSucesso, registrosComFalha);
                            lock (tasks)
                                tasks.Add(task);
                        });
                        try
                        {
                            var tasksFiltradas = tasks.Where(t => t != null);
                            await Task.WhenAll(tasksFiltradas);
                        }
                        catch { }

                        if (registrosComSucesso.Any())
                        {
                            _powerBIService.DeleteNFeReceptionPowerBI(registrosComSucesso);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    _log.Error("Ocorreu um erro durante o processamento da Thread NFe Recepção. Detalhes: {0}", ex);
                }

                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// Calls ProcessarNFeEmissao for Documento records and ProcessarNFeEmissaoEvento for every
        /// other type, then files the Id by the Sucesso flag of the result.
        /// </summary>
        private async Task TaskProcessarNFeEmissao(NFeEmissionPowerBI nfe, List<long> registrosComSucesso, List<long> registrosComFalha)
        {
            var resposta = nfe.DocumentType == DocumentTypeEnum.Documento ? await _nfeProcessor.ProcessarNFeEmissao(nfe) 
                : await _nfeProcessor.ProcessarNFeEmissaoEvento(nfe);
            // One lock object, registrosComSucesso, guards both lists, because tasks from the same
            // batch can finish at the same time.
            lock (registrosComSucesso)
            {
                if (resposta.Sucesso)
                    registrosComSucesso.Add(nfe.Id);
                else
                    registrosComFalha.Add(nfe.Id);
            }
        }

        /// <summary>
        /// Reception counterpart of TaskProcessarNFeEmissao: Documento goes to
        /// ProcessarNFeRecepcao, any other type to ProcessarNFeRecepcaoEvento.
        /// </summary>
        private async Task TaskProcessarNFeRecepcao(NFeReceptionPowerBI nfe, List<long> registrosComSucesso, List<long> registrosComFalha)
        {
            var resposta = nfe.DocumentType == DocumentTypeEnum.Documento ? await _nfeProcessor.ProcessarNFeRecepcao(nfe)
                : await _nfeProcessor.ProcessarNFeRecepcaoEvento(nfe);
            lock (registrosComSucesso)
            {
                if (resposta.Sucesso)
                    registrosComSucesso.Add(nfe.Id);
                else
                    registrosComFalha.Add(nfe.Id);
            }
        }

        /// <summary>
        /// Reconciliation loop for emitted NFe. Unlike the other three loops, it takes its batch
        /// size from MaxDocsConsultaImportacao and its concurrency from
        /// ParalelismoEnvioApiImportacao.
        /// </summary>
        private async void ThreadNFeCFFEmissao()
        {
            while (_emExecucao)
            {
                try
                {
                    _log.Debug("NFe Emissão CFF - Buscando registros na base para o processamento para conciliação financeira");
                    var docs = _powerBIService.GetAllNFeEmissionCFF(_configManager.MaxDocsConsultaImportacao);
                    _log.Debug(string.Format("NFe Emissão CFF - Quantidade de registros capturados: {0}", docs.Count()));

                    var registrosComSucesso = new List<long>();
                    var registrosComFalha = new List<long>();

                    if (docs.Any())
                    {
                        // CFF records expose DocType instead of DocumentType; the Documento-first
                        // rule is the same.
                        docs = docs.OrderBy(doc => doc.DocType != DocumentTypeEnum.Documento).ToList();

                        var tasks = new List<Task>();

                        Parallel.ForEach(docs, new ParallelOptions { MaxDegreeOfParallelism = _configManager.ParalelismoEnvioApiImportacao }, nfeCff =>
                        {
                            var task = TaskProcessarNFeEmissaoCFF(nfeCff, registrosComSucesso, registrosComFalha);
                            lock (tasks)
                                tasks.Add(task);
                        });
                        try
                        {
                            var tasksFiltradas = tasks.Where(t => t != null);
                            await Task.WhenAll(tasksFiltradas);
                        }
                        catch { }

                        if (registrosComSucesso.Any())
                        {
                            // Successful Ids are deleted from the CFF emission queue, not from the
                            // PowerBI emission queue.
                            _powerBIService.DeleteNFeEmissionCFF(registrosComSucesso);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    _log.Error("Ocorreu um erro durante o processamento da Thread NFe Emissao. Detalhes: {0}", ex);
                }

                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// Routes Documento records to ProcessarNFeEmissaoCFF and every other type to
        /// ProcessarNFeEmissaoEventoCFF, then files the Id by Sucesso under the shared lock.
        /// </summary>
        private async Task TaskProcessarNFeEmissaoCFF(NFeEmissionCFF nfe, List<long> registrosComSucesso, List<long> registrosComFalha)
        {
            var resposta = nfe.DocType == DocumentTypeEnum.Documento ? await _nfeProcessor.ProcessarNFeEmissaoCFF(nfe)
                : await _nfeProcessor.ProcessarNFeEmissaoEventoCFF(nfe);
            lock (registrosComSucesso)
            {
                if (resposta.Sucesso)
                    registrosComSucesso.Add(nfe.Id);
                else
                    registrosComFalha.Add(nfe.Id);
            }
        }

        /// <summary>
        /// Reconciliation loop for received NFe. It uses the same MaximoDocumentosPorConsulta and
        /// ParalelismoEnvioAPI settings as the PowerBI loops, not the import settings that the CFF
        /// emission loop reads.
        /// </summary>
        private async void ThreadNFeCFFRecepcao()
        {
            while (_emExecucao)
            {
                try
                {
                    _log.Debug("NFe Recepção CFF - Buscando registros na base para o processamento");
                    var docs = _powerBIService.GetAllNFeReceptionCFF(_configManager.MaximoDocumentosPorConsulta);
                    _log.Debug(string.Format("NFe Recepção CFF - Quantidade de registros capturados: {0}", docs.Count()));

                    var registrosComSucesso = new List<long>();
                    var registrosComFalha = new List<long>();

                    if (docs.Any())
                    {
                        docs = docs.OrderBy(doc => doc.DocType != DocumentTypeEnum.Documento).ToList();

                        var tasks = new List<Task>();

                        Parallel.ForEach(docs, new ParallelOptions { MaxDegreeOfParallelism = _configManager.ParalelismoEnvioAPI }, nfe =>
                        {
                            var task = TaskProcessarNFeRecepcaoCFF(nfe, registrosComSucesso, registrosComFalha);
                            lock (tasks)
                                tasks.Add(task);
                        });
                        try
                        {
                            var tasksFiltradas = tasks.Where(t => t != null);
                            await Task.WhenAll(tasksFiltradas);
                        }
                        catch { }

                        if (registrosComSucesso.Any())
                        {
                            // Successful Ids are deleted from the CFF reception queue.
                            _powerBIService.DeleteNFeReceptionCFF(registrosComSucesso);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    _log.Error("Ocorreu um erro durante o processamento da Thread NFe Recepção. Detalhes: {0}", ex);
                }

                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// Routes Documento records to ProcessarNFeRecepcaoCFF and every other type to
        /// ProcessarNFeRecepcaoEventoCFF, then files the Id by Sucesso.
        /// </summary>
        private async Task TaskProcessarNFeRecepcaoCFF(NFeReceptionCFF nfe, List<long> registrosComSucesso, List<long> registrosComFalha)
        {
            var resposta = nfe.DocType == DocumentTypeEnum.Documento ? await _nfeProcessor.ProcessarNFeRecepcaoCFF(nfe)
                : await _nfeProcessor.ProcessarNFeRecepcaoEventoCFF(nfe);
            lock (registrosComSucesso)
            {
                if (resposta.Sucesso)
                    registrosComSucesso.Add(nfe.Id);
                else
                    registrosComFalha.Add(nfe.Id);
            }
        }

        /// <summary>
        /// Wraps the delegate in an unstarted Thread with the given name, so each loop's thread can
        /// be told apart; Start is responsible for starting it.
        /// </summary>
        private Thread CriarThread(string name, ThreadStart metodo)
        {
            return new Thread(metodo)
            {
                Name = name
            };
        }

        /// <summary>
        /// Only clears the flag and does not wait. Each loop notices it at its next check, after
        /// finishing the current batch and its five-second sleep.
        /// </summary>
        public void Stop()
        {
            _emExecucao = false;
        }
    }
}
