/*
 * Queues Pix charges and, on each processing pass, asks a Pix API to generate a charge for each
 * one, then records the outcome and builds an XML return. Callers queue items through
 * AddPixProcess into a locked pending list. Process moves them into a working list, retries each
 * no sooner than the configured interval, and drops items once they succeed or use up their
 * attempts. Before each API call, CallPixApi gets per-CNPJ client credentials from an integration
 * API and an access token from an identity API, and caches both in memory. Subclasses decide when
 * Process runs through StartProcess.
 */
namespace JalvaTec.Services.Business.Pix
{
    using log4net;
    using JalvaTec.eForms.Services.Business.Config;
    using JalvaTec.eForms.Services.Business.Pix;
    using JalvaTec.eForms.Services.Business.Pix.Api;
    using JalvaTec.eForms.Services.Business.Pix.Api.Commands;
    using JalvaTec.eForms.Services.Business.Pix.Api.Dto;
    using JalvaTec.eForms.Services.Business.Pix.Api.Exceptions;
    using JalvaTec.eForms.Services.Business.Pix.Api.Util.TORRELIO.CentralSolucoes.Base.DocumentoEletronicos;
    using JalvaTec.eForms.VO.Pix;
    using JalvaTec.Services.Business.Config;
    using JalvaTec.Services.DAO.Core;
    using JalvaTec.Services.Manager;
    using JalvaTec.Util.Log;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;    

    public abstract class PixManager
    {
        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.NFePixManager);
        protected DateTime _lastExecution;
        protected int _loopIntervalMinutes = 10;
        protected readonly IPixService _pixService;
        protected List<PixVO> _documents = new List<PixVO>();
        protected List<PixVO> _documentsInProcess = new List<PixVO>();
        private PixHttpClient _httpClient = new PixHttpClient();
        /// <summary>
        /// Keyed by CNPJ. An entry holds the client id, the still-encrypted secret and the latest
        /// token with its expiry, and is dropped when the integration API call fails so the next
        /// attempt fetches credentials again.
        /// </summary>
        private Dictionary<string, IdentityCache> _identityCache = new Dictionary<string, IdentityCache>();
        protected bool _isAlive;
        private IConfigService _configService;
        private ConfigPixVO _pixConfig;

        /// <summary>
        /// Subclasses implement the scheduling that drives Process; nothing in this class calls
        /// Process itself.
        /// </summary>
        public abstract void StartProcess();

        public PixManager()
        {
            _pixService = (IPixService)ServiceFactory.Instance.Factory.GetService(ServiceConst.PixService);
            _configService = (IConfigService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Config);
            // The Pix settings (attempt limit, wait between attempts, API URLs) are read once here
            // and held in _pixConfig for the life of the instance.
            _pixConfig = _configService.GetConfig<ConfigPixVO>(ParametersType.ParameterPix);
        }

        public void AddPixProcess(PixVO pix, bool newPix = false)
        {   
            // A new charge is persisted through the service before it is queued; with newPix false
            // the item is only queued in memory.
            if (newPix)
                _pixService.AddPixToProcess(pix);

            // The pending list is shared with Process through the static _lockObj, so adding items
            // and draining them in Process never happen at the same time.
            lock (_lockObj)
            {
                _documents.Add(pix);
            }
        }

        protected void Process()
        {
            if (_documents.Count > 0)
                _log.DebugFormat("Foram encontrados {0} documentos para consultar.", _documents.Count);

            // Items move into the working list under the lock and the pending list is emptied, so
            // anything added during a pass waits for the next call to Process. The working list
            // itself is read and pruned only here, outside the lock.
            lock (_lockObj)
            {
                foreach (var item in _documents)
                {
                    _documentsInProcess.Add(item);
                }

                _documents.Clear();
            }

            foreach (var pix in _documentsInProcess)
            {
                try
                {
                    // Throttles retries per item: with TimeBetweenAttempts 30 and LastExecution
                    // 10:00:00, the item is skipped until a pass after 10:00:30. LastExecution is
                    // set in CallPixApi's finally block, so the wait counts from the latest
                    // attempt, whether it failed or not.
                    if (pix.LastExecution.AddSeconds(_pixConfig.TimeBetweenAttempts) < DateTime.Now)
                    {
                        _log.DebugFormat("Processando Pix: {0}, tentativa: {1}", pix.DocumentKey, pix.ConsultCount);
                        pix.ConsultCount++;
                        
                        CallPixApi(pix);                        

                        _log.DebugFormat("Retorno Pix: {0}, tentativa: {1} - Status: {2}", pix.DocumentKey, pix.ConsultCount, pix.ProcessStatus);

                        // On success the item is flagged for removal, its XML return is built into
                        // retXml, and the record is passed to UpdatePixToProcess.
                        if (pix.ProcessStatus == PixStatusEnum.Processado)
                        {
                            pix.Remove = true;
                            MountReturn(pix);
                            _pixService.UpdatePixToProcess(pix);
                        }
                        //O Processo de emissão encerrou e nunca trocou o status
                        else if (pix.ConsultCount >= _pixConfig.NumberOfAttempts)
                        {
                            pix.ProcessStatus = PixStatusEnum.Falha;
                            pix.Remove = true;
                            MountReturn(pix);
                            _pixService.UpdatePixToProcess(pix);
                        }
                    }
                }
                catch (Exception ex)
                {
                    //O Processo de emissão encerrou e nunca trocou o status
                    if (pix.ProcessStatus != PixStatusEnum.Processado && pix.ConsultCount >= _pixConfig.NumberOfAttempts)
                    {
                        // Errors rethrown by CallPixApi land here. Once ConsultCount reaches
                        // NumberOfAttempts (for example the third failure with a limit of 3), the
                        // item is marked Falha, flagged for removal and updated. Otherwise it
                        // stays in the working list for another try on a later pass.
                        pix.ProcessStatus = PixStatusEnum.Falha;
                        pix.Remove = true;
                        MountReturn(pix);
                        _pixService.UpdatePixToProcess(pix);
                    }

                    _log.DebugFormat("Falha no processo do pix chave: {0}, Detalhe: {1}", pix.DocumentKey, ex.Message);
                }
            }

            // Flagged items are removed only after the loop, because removing from a list while
            // enumerating it with foreach would throw.
            _documentsInProcess.RemoveAll(x => x.Remove == true);
        }

        protected void MountReturn(PixVO pix)
        {
            var returnSB = new System.Text.StringBuilder("<retPix versao=\"1.00\">");
            returnSB.Append("<chave>" + pix?.DocumentKey + "</chave>");
            returnSB.Append("<IDPIX>" + pix?.IdPix + "</IDPIX>");
            returnSB.Append("<pixcopiacola>" + pix?.CopiaCola + "</pixcopiacola>");
            returnSB.Append("<qrcode>" + pix?.QrCode + "</qrcode>");
            returnSB.Append("<status>" + pix?.StatusDescription + "</status>");
            returnSB.Append("<cstat>" + string.Format("cstatCode") + "</cstat>");
            returnSB.Append("<xMotivo>" + string.Format("reason") + "</xMotivo>");
            returnSB.Append("</retPix>");
            // The result is stored on the item rather than returned, so retXml is already set when
            // Process passes the item to UpdatePixToProcess.
            pix.retXml = returnSB.ToString();
        }

        private void CallPixApi(PixVO pix)
        {
            try
            {
                // Credentials are fetched only the first time a CNPJ is seen, or after a failed
                // integration call has removed its entry. GenerateIdentityToken depends on the
                // entry existing, because it indexes the dictionary directly.
                if (!_identityCache.ContainsKey(pix.Cnpj))
                {
                    var integracoes = GenerateIdentityClientAndSecret(pix.Cnpj);
                    _identityCache.Add(pix.Cnpj, new IdentityCache
                    {
                        ClientId = integracoes.ClientIdentifier,
                        Secret = integracoes.ClientSecret,
                        Cnpj = pix.Cnpj
                    });
                }
                
                var token = GenerateIdentityToken(_identityCache[pix.Cnpj]);

                var command = DeParaDadosPix.GerarDeParaGerarPixCommand(pix.DadosPix);

                // POSTs the mapped command to UrlApiPix plus /api/gerarpix with the identity
                // token, then lets the client turn the HTTP result into a response object or an
                // exception.
                var httpResult = _httpClient.Send<GerarPixCommand>(HttpMethod.Post, _pixConfig.UrlApiPix + "/api/gerarpix", command, token);
                var response = _httpClient.ProcessPixApiResponse(httpResult, _log);

                _log.Debug($"Retorno da API... Null: {response == null} IdPix: {response?.IdPedido} CopiaCola: {response?.QrCodeTexto} QrCode: {response?.QrCodeImagem}");                

                pix.IdPix = response?.IdPedido;
                // Any call that returns without throwing marks the charge Processado, even when the
                // response is null.
                pix.ProcessStatus = PixStatusEnum.Processado;
                pix.CopiaCola = response?.QrCodeTexto;
                pix.QrCode = response?.QrCodeImagem;
                pix.StatusDescription = response != null ? response.DescricaoStatus.ToString(): null;
            }
            catch(IntegracaoHttpException ex)
            {
                // Dropping the cached entry forces new credentials on the next attempt. Every
                // exception is logged and rethrown so that Process counts the attempt as failed.
                if (_identityCache.ContainsKey(pix.Cnpj))                
                    _identityCache.Remove(pix.Cnpj);

                _log.DebugFormat("Erro na solicitação da api de integração. Erro: {0}", ex.ErrorMessage);
                throw ex;
            }
            catch (PixHttpException ex)
            {
                _log.DebugFormat("Erro na solicitação da api pix. Erro: {0}, Detalhes: {1}", ex.Message, ex.Erros);
                throw ex;
            }
            catch (IdentityHttpException ex)
            {
                _log.DebugFormat("Erro na solicitação da api identity. Erro: {0}", ex.Message);
                throw ex;
            }
            catch(Exception ex)
            {
                _log.DebugFormat("Erro na solicitação. Mensagem: {0}, StackTrace: {1}", ex.Message, ex.StackTrace);
                throw ex;
            }            
            finally
            {
                // Runs on success and on every failure, so the retry interval in Process is
                // measured from this attempt.
                pix.LastExecution = DateTime.Now;
            }
        }

        private IntegracaoApiResponseSuccess GenerateIdentityClientAndSecret(string cnpj)
        {
            try
            {
                _log.Debug("Iniciando busca api de integração para geração do clientId e Secret");
                var responseIntegration = _httpClient.Get($"{_pixConfig.UrlApiConfig}/api/Integracao/BuscarIntegracoes/{cnpj}");
                var response = _httpClient.ProcessIntegracaoApiResponse(responseIntegration);

                return response;
            }
            catch (IntegracaoHttpException ex)
            {
                // The original message is used as a format string with the CNPJ as its argument,
                // which places the CNPJ into the rethrown message.
                throw new IntegracaoHttpException(string.Format(ex.Message, cnpj));
            }
        }        

        private string GenerateIdentityToken(IdentityCache cache)
        {
            try
            {
                _log.Debug("Verificando se token existe no cache");
                var identityCache = _identityCache[cache.Cnpj];

                if (identityCache != null)
                {
                    _log.Debug("token do identity foi encontrado para o cnpj: " + cache.Cnpj);
                    // A cached token is reused as long as the current time is before its stored
                    // expiry.
                    if (DateTime.Now < cache.TokenExpire)
                    {
                        return identityCache.Token;
                    }

                    _log.Debug("token do identity está expirado para o cnpj: " + cache.Cnpj);
                }

                _log.Debug("Iniciando geração de token identity");
                // Client-credentials request for the pix-api scope. The secret stays encrypted in
                // the cache and is decrypted only while this request is built.
                var identityData = new Dictionary<string, string>
                {
                    { "grant_type", "client_credentials" },
                    { "client_id", cache.ClientId },
                    { "scope", "pix-api" },
                    { "client_secret", Criptografia.Descriptografar(cache.Secret) },
                };

                _log.Debug("Chamando api identity para geração do token");
                var responseIdentity = _httpClient.GenerateIdentityToken(_pixConfig.UrlApiIdentity, identityData);

                if (identityCache != null)
                {
                    identityCache.Token = responseIdentity.AcessToken;
                    // Expiry is set 300 seconds short of the lifetime the identity API reports: an
                    // Expire of 3600 keeps the token for 3300 seconds, so it is renewed five
                    // minutes early.
                    identityCache.TokenExpire = DateTime.Now.AddSeconds(Convert.ToInt32(responseIdentity.Expire) - 300);

                    _identityCache[cache.Cnpj] = identityCache;
                }

                _log.Debug("Api do identity retornou token com sucesso");
                return responseIdentity.AcessToken;
            }
            catch (IdentityHttpException)
            {
                throw;
            }
        }

        /// <summary>
        /// Static, so one lock is shared by all PixManager instances and subclasses and serialises
        /// every access to their pending lists.
        /// </summary>
        protected static object _lockObj = new object();
    }
}
