/*
 * Runs the background worker that sends pending RECOPI requests for this instance's active NF-e
 * jobs to the configured web service and records each outcome. Start launches Execute on a task,
 * and Stop clears _isAlive and blocks until Execute sets _stopped on its way out. Execute first
 * resets rows left in processing, then loops: it gathers NF-e job ids from the out-job cache,
 * fetches up to 20 requests for them, marks each one InProcess and sends it with up to three
 * attempts. It then parses the reply into Processed, Rejected or Error, saves the row, and passes
 * the reply or an error XML to the job's ERP file integration.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.Recopi
{
    public class RecopiSendManager
    {
        #region Atributos

        private log4net.ILog _log;
        private log4net.ILog _logWS;
        /// <summary>
        /// _isAlive is the run flag that the loop polls; _stopped is set only by Execute when it
        /// exits, and Stop waits on it.
        /// </summary>
        private bool _isAlive;
        private bool _stopped;
        /// <summary>
        /// Batch size for each database fetch, fixed at 20 in the constructor; the pacing at the
        /// end of each batch also compares against it.
        /// </summary>
        private int _documentQuantity;
        private IProcessService _processService;
        private ITorrelioJobService _jobService;

        #endregion

        #region Construtores

        public RecopiSendManager()
        {
            _log = LogFactory.Instance.GetLogger(LogFactory.RecopiSendManager);
            _logWS = LogFactory.Instance.GetLogger(LogFactory.WSParams);
            _processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
            _jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            this._documentQuantity = 20;
        }

        #endregion

        public void Start()
        {
            // A second Start while the worker is running does nothing.
            if (_isAlive) return;

            _log.Debug("Iniciando o Gerenciador de Requisições RECOPI");

            _isAlive = true;
            // _stopped is reset before the task starts, so a Stop issued right after Start waits
            // for this run to finish.
            _stopped = false;

            Task.Factory.StartNew(Execute);

            _log.Debug("Gerenciador de retornos do Datacenter inicializado");
        }

        public void Stop()
        {
            if (!_isAlive) return;
            // Blocks the caller, polling every 200 ms, until Execute exits. If the worker is
            // inside a 60 s retry pause, a 30 s no-job pause or a send call, Stop waits that out.
            _isAlive = false;
            while (!_stopped) System.Threading.Thread.Sleep(200);

            _log.Debug("Gerenciador de Requisições RECOPI finalizado");
        }

        private void Execute()
        {
            try
            {
                // Recupera os registros RECOPI que ficaram com o status de 'Em Processamento' em casos de quedas do serviço
                _processService.ResetRecopiInProcessRegisters();
            }
            catch (Exception e)
            {
                _log.Error("Ocorreu um erro ao executar a recuperação de falhas dos registros RECOPI com o estado de 'Em Processamento'. Detalhes: " + e);
                _log.Error("Finalizando a Thread de envios do RECOPI.");
                // Both flags are set on this early exit, so a later Stop returns at once and Start
                // can launch the worker again.
                _isAlive = false;
                _stopped = true;
                return;
            }

            // The loop also ends when the hosting manager instance stops, and in that case it
            // still reaches the _stopped assignment.
            while (_isAlive && JalvaTec.Services.Manager.Manager.InstanceIsAlive)
            {
                try
                {
                    // Recupero somente os jobs que são de NF-e ativos atribuídos a instancia
                    var idsJobs = OutCacheManager.Instance.GetAllOutJobs().Where(job => job is TorrelioNfeJobVO).Select(x => x.id).ToList();

                    if (!idsJobs.Any())
                    {
                        // trava temporariamente o processamento em caso da instância não possuir job de NF-e
                        _log.Debug("O Gerenciador de Requisições RECOPI está pausado, não foi encontrado nenhum job NF-e vinculado à instância.");
                        // With no NF-e job there is nothing to query for, so the loop idles for 30
                        // s before checking the cache again.
                        Thread.Sleep(30000);
                        continue;
                    }

                    // Fetches at most _documentQuantity rows, restricted to the job ids collected
                    // just above.
                    List<RecopiVO> listRequests = _processService.FindRecopiRequestsToProcess(this._documentQuantity, idsJobs);
                    if (listRequests.Count > 0)
                    {
                        _log.Debug($"Iniciando o processamento de {listRequests.Count} requisições RECOPI");
                        foreach (RecopiVO request in listRequests)
                        {
                            request.Status = RecopiStatusEnum.InProcess;
                            // InProcess is saved before the send, so a crash mid-request leaves
                            // the row in that state for the reset at the next startup.
                            _processService.UpdateRecopiStatus(request.Id, RecopiStatusEnum.InProcess);

                            TorrelioNfeJobVO job = null;
                            try
                            {
                                _log.Debug($"Processamento do registro RECOPI (IdInterno {request.InternalId})");
                                _log.Debug($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Buscando Job: Id - {request.JobId}");
                                // Convert.ToInt32 throws on a JobId beyond int range, and a null
                                // job makes the next line throw. Both land in the catch below,
                                // which marks the request Error with ProcessError.
                                job = (TorrelioNfeJobVO)_jobService.FindTorrelioJobByCode(Convert.ToInt32(request.JobId));
                                NfeConnectionVO connection = (NfeConnectionVO)job.TORRELIOLinkComponent.OutputConnection;

                                if (string.IsNullOrWhiteSpace(connection.NfeRecopi))
                                {
                                    GenerateMissingWebServiceAddressError(request, job, connection);
                                    // continue skips the shared save and integration further down,
                                    // because the helper has already saved the row and built the
                                    // error integration.
                                    continue;
                                }

                                int attempts = 0;
                                string responseWS = null;
                                // Allows three attempts with a 60 s pause after each of the first
                                // two failures and no pause after the third, so a dead endpoint
                                // delays this request by about two minutes. After the third
                                // failure the status becomes Error, and the loop ends because
                                // attempts has reached 3.
                                while (attempts < 3)
                                {
                                    try
                                    {
                                        attempts++;
                                        _log.Debug($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Tentativa {attempts} de envio pedido de autorização para o WebService '{connection.NfeRecopi}'");
                                        responseWS = WSNFeManager.CallRecopi(connection, job.CertName, request.RequestXml);
                                        _logWS.Debug($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Retorno para o envio pedido de autorização: \r\n" + responseWS);
                                        break;
                                    }
                                    catch (Exception error)
                                    {
                                        _log.Error($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Erro ao enviar o pedido de autorização - Detalhes: {error}");
                                        if (attempts < 3)
                                        {
                                            _log.Error($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Será feita uma nova tentativa de envio do pedido da autorização");
                                            Thread.Sleep(60 * 1000);
                                        }
                                        else
                                        {
                                            _log.Error($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Tentativas de envio do pedido da autorização esgotadas. Finalizando o processo com erro.");
                                            request.Status = RecopiStatusEnum.Error;
                                            request.CstatError = RecopiErrorEnum.SendExhaustedAttempts.GetHashCode();
                                            request.ErrorDescription = uUtil.GetEnumDescription(RecopiErrorEnum.SendExhaustedAttempts);
                                        }
                                    }
                                }



                                // The status can be Error here only from exhausted attempts;
                                // otherwise the loop left through break after a call that returned
                                // normally.
                                if (request.Status != RecopiStatusEnum.Error)
                                {
                                    // Retirar o <br /> caso exista e ainda não tenha sido retirio pela WS
                                    responseWS = responseWS.Replace("&lt;br /&gt;", "");

                                    request.RetXml = responseWS;
                                    RecopiDTO dto = CoreUtil.Deserialize<RecopiDTO>(responseWS);

                                    // Only the first Solicitacao in the reply is read; a reply
                                    // with no entries makes this index throw, which marks the
                                    // request Error with ProcessError.
                                    var controlCode = dto.Requests[0].ControlCode;
                                    // A control code of "0" counts as no code, so the request is
                                    // treated as rejected.
                                    if (!string.IsNullOrWhiteSpace(controlCode) && controlCode != "0")
                                    {
                                        _log.Debug($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Código de controle obtido com sucesso");
                                        request.Nprot = dto.Requests[0].ControlCode;
                                        request.Status = RecopiStatusEnum.Processed;
                                    }
                                    else
                                    {
                                        _log.Debug($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Não foi possível obter o código de controle");

                                        var generalErrorStatus = dto.GeneralErrorStatus != null ? dto.GeneralErrorStatus.Value.ToString() : null;
                                        var generalErrorMessage = dto.GeneralErrorDescription;
                                        var specificErrorStatus = dto.Requests[0].ErrorStatus != null ? dto.Requests[0].ErrorStatus.ToString() : null;
                                        var specificErrorMessage = dto.Requests[0].ErrorDescription;

                                        if (!string.IsNullOrWhiteSpace(generalErrorStatus) && generalErrorStatus != "0")
                                        {
                                            _log.Debug($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Erro geral: {generalErrorStatus} - Mensagem: {generalErrorMessage}");
                                            request.CstatError = Convert.ToInt32(generalErrorStatus);
                                            request.ErrorDescription = generalErrorMessage;
                                        }

                                        // The specific error is applied after the general one, so
                                        // it wins when both are non-zero: a general status of 10
                                        // and a specific status of 25 leave CstatError at 25 with
                                        // the specific message. If neither is set, the request is
                                        // still Rejected and CstatError keeps whatever value it
                                        // already had.
                                        if (!string.IsNullOrWhiteSpace(specificErrorStatus) && specificErrorStatus != "0")
                                        {
                                            _log.Debug($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Erro específico: {specificErrorStatus} - Mensagem: {specificErrorMessage}");
                                            request.CstatError = Convert.ToInt32(specificErrorStatus);
                                            request.ErrorDescription = specificErrorMessage;
                                        }

                                        request.Status = RecopiStatusEnum.Rejected;
                                    }
                                }
                            }
                            catch (Exception error)
                            {
                                // Any failure in the job lookup, the connection cast, reply
                                // parsing or the code conversion ends here and marks the request
                                // Error with the ProcessError code.
                                _log.Error($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Erro ao processar a requisição - Detalhes: {error}");

                                request.CstatError = RecopiErrorEnum.ProcessError.GetHashCode();
                                request.ErrorDescription = uUtil.GetEnumDescription(RecopiErrorEnum.ProcessError);
                                request.Status = RecopiStatusEnum.Error;
                            }

                            // The row is saved before integration. Error requests then get an
                            // error XML rebuilt from the stored request, while Processed and
                            // Rejected ones pass the raw reply.
                            _processService.UpdateRecopiRequest(request);

                            // Integrando a PED
                            if (request.Status == RecopiStatusEnum.Error)
                            {
                                this.CreateDirectPedRecopiIntegrationError(request, job);
                            }
                            else
                            {
                                this.CreateDirectPedRecopiIntegration(request, job);
                            }

                            _log.Debug($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Final do processamento");
                        }
                        // A full batch suggests more rows are waiting, so the next fetch comes
                        // after 50 ms; a partial batch waits 500 ms.
                        if (listRequests.Count == _documentQuantity) System.Threading.Thread.Sleep(50);// já existem outras threads aguardando
                        else System.Threading.Thread.Sleep(500);
                    }
                    else
                    {
                        // An empty fetch waits 2 s before polling again.
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                catch (Exception error)
                {
                    // Covers failures in the cache read, the fetch or the status update; the loop
                    // keeps running after a 2 s pause instead of ending the worker.
                    _log.Error("Erro durante o processamento das requisições pendentes de RECOPI - Detalhes: " + error);
                    System.Threading.Thread.Sleep(2000);
                }
            }
            _stopped = true;
        }

        /// <summary>
        /// Metodo auxiliar para gerar o erro de processamento indicando que o endereço do WebService do RECOPI não está cadastrado
        /// </summary>
        private void GenerateMissingWebServiceAddressError(RecopiVO request, TorrelioNfeJobVO job, NfeConnectionVO connection)
        {
            // Marks the request Error with WebserviceNotConfiguredError, sends the error
            // integration, then saves the row; the caller moves on to the next request.
            _log.Error($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Endereço do WebService do RECOPI não cadastrado na conexão '{((ConnectionVO)connection).id} - {((ConnectionVO)connection).name}'");
            request.Status = RecopiStatusEnum.Error;
            request.CstatError = RecopiErrorEnum.WebserviceNotConfiguredError.GetHashCode();
            request.ErrorDescription = uUtil.GetEnumDescription(RecopiErrorEnum.WebserviceNotConfiguredError);

            CreateDirectPedRecopiIntegrationError(request, job);
            _processService.UpdateRecopiRequest(request); // gravando o status do processo
        }

        /// <summary>
        /// Metodo auxiliar para gerar a integração direta na PED
        /// para os casos de sucesso
        /// </summary>
        private void CreateDirectPedRecopiIntegration(RecopiVO request, TorrelioNfeJobVO job)
        {
            // job stays null when the lookup failed before assignment, and then nothing is
            // integrated.
            if (job == null)
            {
                _log.Error($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Job {request.JobId} não encontrado, não será realizada integração");
                return;
            }

            // Integration happens only when the job has a file integration configured and an
            // integration id above 0.
            if (job.FileIntegration != null && job.Integration.Id > 0)
            {
                _log.Debug($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Gerando integração do retorno do WebService");
                Integrate(request.RetXml, job);
            }
        }

        /// <summary>
        /// Metodo auxiliar para gerar a integração direta na PED
        /// para a geração dos erros em processamento
        /// </summary>
        private void CreateDirectPedRecopiIntegrationError(RecopiVO request, TorrelioNfeJobVO job)
        {
            if (job == null)
            {
                _log.Error($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Job {request.JobId} não encontrado, não será realizada integração");
                return;
            }

            if (job.FileIntegration != null && job.Integration.Id > 0)
            {
                _log.Debug($"Processamento do registro RECOPI (IdInterno {request.InternalId}): Gerando integração de erros em processamento");

                RecopiDTO dto = CoreUtil.Deserialize<RecopiDTO>(request.RequestXml); // Reconvertendo a requisição para manter todas informações
                // The integrated error XML is the original request with ErroGeralStatus and
                // ErroGeralDescricao taken from the row, so the ERP receives the same RecopiDTO
                // shape as a service reply.
                dto.GeneralErrorStatus = request.CstatError;
                dto.GeneralErrorDescription = request.ErrorDescription;
                string xmlErrors = CoreUtil.Serialize(dto, null);

                Integrate(xmlErrors, job);
            }
        }

        private void Integrate(string xml, TorrelioNfeJobVO job)
        {
            // Every RECOPI integration, success or error, goes through this call with ReturnRecopi
            // and the job's integration id.
            ERPManager.Integrate(job, job.FileIntegration, xml, ERPCall.ReturnRecopi, job.Integration.Id, _log);
        }
    }
}
