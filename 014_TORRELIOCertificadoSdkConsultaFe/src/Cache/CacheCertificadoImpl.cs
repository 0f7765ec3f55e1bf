/*
 * Caches signing certificates per company CNPJ and one set of HSM credentials in a shared
 * IMemoryCache, so callers can skip the certificate API on a hit. Certificates live under their
 * CNPJ key, and credentials live under the fixed key "credenciaisHsm". Reads return null on a
 * miss, on an invalid entry or on any exception, which tells the caller to query the API again.
 * Writes never throw, and a failed write just leaves nothing cached.
 */
using Microsoft.Extensions.Caching.Memory;
using TORRELIO.Certificado.Sdk.Consulta.Configuracoes;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.MicroServico.Base.Logs;
using System;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Cache
{
    public class CacheCertificadoImpl : ICacheCertificado
    {
        private readonly INDDLog _logger;
        private readonly IMemoryCache _cache;
        private readonly ConfiguracaoSdkConsulta _configuracoes;
        public CacheCertificadoImpl(IGestorLog logger, IMemoryCache cache, ConfiguracaoSdkConsulta configuracoes)
        { 
            _logger = logger.GetLogger("SdkConsultaCertificado");
            _cache = cache;
            _configuracoes = configuracoes;

            // Compact(1.0) evicts every entry, so each new instance empties a concrete MemoryCache
            // shared with other users. Other IMemoryCache implementations are left untouched.
            if (_cache is MemoryCache memoryCache)
            {
                memoryCache.Compact(1.0);
            }
        }

        /// <summary>
        /// Returns the cached certificate only when it is present, not past DataExpiracao, and
        /// carries a private key. Otherwise it returns null.
        /// </summary>
        public CertificadoSdk BuscaEmCache(string cnpjEmpresa)
        {            
            try
            {
                _logger?.Debug($"Buscando certificado do cnpj {cnpjEmpresa} no cache");

                // The typed TryGetValue leaves the variable null both when the key is absent and
                // when the stored value is not a CertificadoSdk.
                _cache.TryGetValue(cnpjEmpresa, out CertificadoSdk certificadoCache);

                if (certificadoCache == null)
                {
                    _logger?.Debug($"Certificado do cnpj {cnpjEmpresa} não encontrado no cache");
                    return null;
                }
                                                                        
                // A DataExpiracao equal to the current local time already counts as expired.
                if(certificadoCache.DataExpiracao <= DateTime.Now)
                {
                    _logger?.Debug($"Certificado do cnpj {cnpjEmpresa} encontrado no cache, porém está vencido");
                    return null;
                }

                if (certificadoCache.CertificadoX509.PrivateKey == null || !certificadoCache.CertificadoX509.HasPrivateKey)
                {
                    _logger?.Debug($"Certificado do cnpj {cnpjEmpresa} encontrado no cache, porém está sem chave privada");
                    return null;
                }

                _logger?.Debug($"Certificado cnpj {cnpjEmpresa} valido no cache com data vencimento {certificadoCache.DataExpiracao}");

                return certificadoCache;
            }
            catch (Exception)
            {
                _logger?.Error($"Erro ao obter o certificado no cache, será consultado novamente na Api de certificado");
                return null;
            }
        }

        /// <summary>
        /// Reads the single entry written by AdicionaCredenciaisHsmEmCache under the same fixed
        /// key.
        /// </summary>
        public CredenciasHsmDto BuscaCredenciaisHsmEmCache()
        {
            try
            {
                _logger?.Debug($"Buscando credenciais do HSM com o identificador credenciaisHsm no cache");

                _cache.TryGetValue("credenciaisHsm", out CredenciasHsmDto credenciasHsm);

                if (credenciasHsm == null)
                {
                    _logger?.Debug($"Credenciais do HSM com o identificador credenciaisHsm não encontrado");
                    return null;
                }

                _logger?.Debug($"Credenciais do HSM com o identificador credenciaisHsm encontrado");
                return credenciasHsm;
            }
            catch (Exception)
            {
                _logger?.Error($"Erro ao obter as credenciais do HSM no cache, será consultado novamente na Api de certificado");
                return null;
            }
        }

        public void AdicionaEmCache(CertificadoSdk certificado, string cnpjEmpresa)
        {
            try
            {
                _logger?.Debug($"Adicionando certificado com o cnpj {cnpjEmpresa} no cache");

                var tempoArmazenamentoCacheEmMinutos = _configuracoes.ArmazenamentoCacheEmMinutos;
                // A configured 0 or -3 becomes 5 minutes, while a configured 30 stays 30.
                tempoArmazenamentoCacheEmMinutos = tempoArmazenamentoCacheEmMinutos <= 0 ? 5 : tempoArmazenamentoCacheEmMinutos;

                // A CreateEntry entry is stored only when it is disposed, at the end of this
                // scope, so Value and AbsoluteExpiration must be set before then.
                using var entry = _cache.CreateEntry(cnpjEmpresa);
                entry.Value = certificado;
                // Cache lifetime is counted from insertion and is separate from the certificate's
                // own DataExpiracao, which BuscaEmCache checks on each read.
                entry.AbsoluteExpiration = new DateTimeOffset(DateTime.Now.AddMinutes(tempoArmazenamentoCacheEmMinutos));                
            }
            catch (Exception)
            {
            }
        }

        public void AdicionaCredenciaisHsmEmCache(CredenciasHsmDto credenciaisHsm)
        {
            try
            {
                _logger?.Debug($"Adicionando credenciais do hsm com o identificados credenciaisHsm no cache");

                var tempoArmazenamentoCacheEmMinutos = _configuracoes.ArmazenamentoCacheEmMinutos;
                tempoArmazenamentoCacheEmMinutos = tempoArmazenamentoCacheEmMinutos <= 0 ? 5 : tempoArmazenamentoCacheEmMinutos;

                using var entry = _cache.CreateEntry("credenciaisHsm");
                entry.Value = credenciaisHsm;
                // Credentials expire 24 hours after insertion.
                entry.AbsoluteExpiration = new DateTimeOffset(DateTime.Now.AddHours(24));
            }
            catch (Exception)
            {
            }
        }
    }
}
