using JalvaTec.eForms.PowerBIReport.Log;
using JalvaTec.eForms.PowerBIReport.Domain.CTe;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalvaTec.eForms.PowerBIReport.Service;
using JalvaTec.eForms.PowerBIReport.Domain.Shared;
using JalvaTec.eForms.PowerBIReport.Processor.CTe;
using System.Threading;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Respostas;

namespace JalvaTec.eForms.PowerBIReport.Manager
{
    // classe responsável pelo gerenciamento dos processos de integração do PowerBI para documentos do tipo CTe
    public class PowerBICTeManager
    {

        // atributo para controlar as mensagens de log
        private ILog _log;

        // atributo para o service do powerBI. Esse service faz a comunicação com o banco para buscar todas as informações
        // do powerBI e depois limpar a base
        private IPowerBIService _powerBIService;

        // atributo para o processor do cte, responsável pelo processamento desse tipo de documento
        private CTeProcessor _cteProcessor;

        // atributo para o configuration manager. Contém as configurações gerais e específicas do PowerBI
        private ConfigManager _configManager;

        /// <summary>
        /// Both loops check this flag at the top of each cycle. Clearing it lets the current cycle
        /// and its five-second sleep finish before the loop exits.
        /// </summary>
        private bool _emExecucao;

        // construtor do manager
        public PowerBICTeManager(ILog log, ConfigManager configManager, CTeProcessor cteProcessor)
        {
            _log = log;
            _powerBIService = new PowerBIServiceImpl();
            _cteProcessor = cteProcessor;
            _configManager = configManager;
        }

        // inicia os processamentos                
        public void Start()
        {
            _log.Debug($"Iniciando threads de processamento CTe");
            // Set before the threads start so that each loop enters its first iteration.
            _emExecucao = true;

            // criamos as threads
            var threads = new List<Thread>
            {
                CriarThread("PBI_CTE_E",() => ThreadCTeEmissao()), // thread para documentos de emissão
                CriarThread("PBI_CTE_R",() => ThreadCTeRecepcao()), // thread para documentos de recepção
            };

            // inicializamos todas as threads
            threads.ForEach(thread => thread.Start());
        }

        // thread para tratar documentos de emissão
        private async void ThreadCTeEmissao()
        {
            while (_emExecucao)
            {
                try
                {
                    _log.Debug($"CTe Emissão - Buscando registros na base para o processamento");

                    // buscamos os registros na base
                    var docs = _powerBIService.GetAllCTeEmissionPowerBI(_configManager.MaximoDocumentosPorConsulta);
                    // Count() and the Any() below each enumerate docs, so the fetch result should
                    // be a materialised collection, not a deferred query.
                    _log.Debug($"CTe Emissão - Quantidade de registros capturados: {docs.Count()}");

                    // criamos duas listas para controlar o sucesso e a falha
                    var registrosComSucesso = new List<long>();
                    // Failures are collected but only successes drive deletion. Failed records
                    // stay in the table and are fetched again in a later cycle, up to
                    // MaximoDocumentosPorConsulta per fetch.
                    var registrosComFalha = new List<long>();

                    // caso tenhamos algum registro
                    if (docs.Any())
                    {
                        // envia primeiro os documentos que não são de evento
                        docs = (from doc in docs
                                orderby doc.DocumentType.GetHashCode() != DocumentTypeEnum.Documento.GetHashCode()
                                select doc).ToList();

                        // listamos as tasks para o processamento
                        var tasks = new List<Task>();

                        // Sorting on "type differs from Documento" puts false first, so documents
                        // come before events in the list. Each body returns its task at the first
                        // await inside the async method, so MaxDegreeOfParallelism mainly bounds
                        // how many sends are started at once, not how many are in flight.
                        Parallel.ForEach(docs, new ParallelOptions() { MaxDegreeOfParallelism = _configManager.ParalelismoEnvioAPI }, (cte) =>
                        {
                            {
                                var task = TaskProcessarCTeEmissao(cte, registrosComSucesso, registrosComFalha);
                                // Several Parallel.ForEach workers add to the same List, which is
                                // not thread-safe, hence the lock.
                                lock (tasks)
                                    tasks.Add(task);
                            }
                        });

                        // aqui verificamos se temos processamentos
                        try
                        {
                            // filtramos somente as tasks válidas
                            var tasksFiltradas = tasks.Where(t => t != null);
                            // aguardamos as tasks que existem.
                            await Task.WhenAll(tasksFiltradas);
                        }
                        catch
                        {
                            // não faremos nada.
                        }

                        // deletamos todos os registros com sucesso no processamento
                        if (registrosComSucesso.Any())
                            _powerBIService.DeleteCTeEmissionPowerBI(registrosComSucesso);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and the loop continues, so one failed cycle does not
                    // stop the thread. The same records are fetched again after the sleep.
                    _log.Error($"Ocorreu um erro durante o processamento da Thread CTe Emissao. Detalhes: {{0}}", ex);
                }

                // aguardamos alguns segundos para reiniciar ciclo
                Thread.Sleep(5000);
            }
        }

        // thread para tratar documentos de recepção
        private async void ThreadCTeRecepcao()
        {
            // Same cycle as emission, reading and deleting reception records instead.
            while (_emExecucao)
            {
                try
                {
                    _log.Debug($"CTe Recepção - Buscando registros na base para o processamento");

                    // buscamos os registros na base
                    var docs = _powerBIService.GetAllCTeReceptionPowerBI(_configManager.MaximoDocumentosPorConsulta);
                    // Same enumeration note as for emission: docs is enumerated more than once.
                    _log.Debug($"CTe Recepção - Quantidade de registros capturados: {docs.Count()}");

                    // criamos duas listas para controlar o sucesso e a falha
                    var registrosComSucesso = new List<long>();
                    // Only successful ids are deleted. Failed reception records stay and are
                    // retried in a later cycle.
                    var registrosComFalha = new List<long>();

                    // caso tenhamos algum registro
                    if (docs.Any())
                    {
                        // envia primeiro os documentos que não são de evento
                        docs = (from doc in docs
                                orderby doc.DocumentType.GetHashCode() != DocumentTypeEnum.Documento.GetHashCode()
                                select doc).ToList();

                        // listamos as tasks para o processamento
                        var tasks = new List<Task>();

                        // Documents are ordered before events the same way. The degree of
                        // parallelism bounds task creation, as described for emission.
                        Parallel.ForEach(docs, new ParallelOptions() { MaxDegreeOfParallelism = _configManager.ParalelismoEnvioAPI }, (cte) =>
                        {
                            {
                                var task = TaskProcessarCTeRecepcao(cte, registrosComSucesso, registrosComFalha);
                                // Guarded because concurrent Parallel.ForEach workers append to
                                // this list.
                                lock (tasks)
                                    tasks.Add(task);
                            }
                        });

                        // aqui verificamos se temos processamentos
                        try
                        {
                            // filtramos somente as tasks válidas
                            var tasksFiltradas = tasks.Where(t => t != null);
                            // aguardamos as tasks que existem.
                            await Task.WhenAll(tasksFiltradas);
                        }
                        catch
                        {
                            // não faremos nada.
                        }

                        // deletamos todos os registros com sucesso no processamento
                        if (registrosComSucesso.Any())
                            // aqui fazemos a remoção na base somente
                            _powerBIService.DeleteCTeReceptionPowerBI(registrosComSucesso);
                    }
                }
                catch (Exception ex)
                {
                    // Logged and the loop continues with the next cycle after the sleep.
                    _log.Error($"Ocorreu um erro durante o processamento da Thread CTe Recepção. Detalhes: {{0}}", ex);
                }

                // aguardamos alguns segundos para reiniciar ciclo
                Thread.Sleep(5000);
            }
        }

        // método assincrono para processar o documento do tipo CTe de emissão
        private async Task TaskProcessarCTeEmissao(CTeEmissionPowerBI cte, List<long> registrosComSucesso, List<long> registrosComFalha)
        {
            // processa o documento
            RespostaPowerBISdk resposta;
            // DocumentType alone picks between the document endpoint and the event endpoint. Any
            // value other than Documento is sent as an event.
            if (cte.DocumentType == DocumentTypeEnum.Documento) // documentos
                resposta = await _cteProcessor.ProcessarCTeEmissao(cte);
            else // eventos
                resposta = await _cteProcessor.ProcessarCTeEmissaoEvento(cte);

            // primeiro verificamos se o documento teve sucesso e adicionamos na lista de documentos com sucesso
            if (resposta.Sucesso)
                lock (registrosComSucesso)
                    registrosComSucesso.Add(cte.Id);
            // caso o contrario, adicionamos na lista de documentos com falha
            else
                lock (registrosComFalha)
                    registrosComFalha.Add(cte.Id);
        }

        // método assincrono para processar o documento do tipo CTe de recepção
        private async Task TaskProcessarCTeRecepcao(CTeReceptionPowerBI cte, List<long> registrosComSucesso, List<long> registrosComFalha)
        {
            // processa o documento            
            RespostaPowerBISdk resposta;
            // Same routing as emission: anything other than Documento goes to the event endpoint.
            if (cte.DocumentType == DocumentTypeEnum.Documento) // documentos
                resposta = await _cteProcessor.ProcessarCTeRecepcao(cte);
            else // eventos
                resposta = await _cteProcessor.ProcessarCTeRecepcaoEvento(cte);

            // primeiro verificamos se o documento teve sucesso e adicionamos na lista de documentos com sucesso
            if (resposta.Sucesso)
                lock (registrosComSucesso)
                    registrosComSucesso.Add(cte.Id);
            // caso o contrario, adicionamos na lista de documentos com falha
            else
                lock (registrosComFalha)
                    registrosComFalha.Add(cte.Id);
        }

        // método para criar uma thread de processamento
        private Thread CriarThread(string name, ThreadStart metodo)
        {
            // IsBackground is left at its default of false, so these threads keep the process
            // alive until their loops end after Stop.
            var thread = new Thread(metodo);
            thread.Name = name;

            return thread;
        }

        // método para parar os processamentos
        public void Stop()
        {
            // This only clears the flag and does not wait for the threads. A cycle already in
            // progress still sends, deletes and sleeps before its loop exits.
            _emExecucao = false;
        }

    }
}
