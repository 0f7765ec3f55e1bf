/*
 * Keeps each company's IdentityCache in an IMemoryCache keyed by CNPJ, so stored credentials and
 * token can be reused across calls. BuscaEmCache reads the entry and returns null on a miss or on
 * any exception. AdicionaEmCache writes the entry with an absolute expiry built from the
 * configured minutes after CalcularArmazenamentoCache adjusts them, and silently drops any
 * exception.
 */
using Microsoft.Extensions.Caching.Memory;
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.PowerBI.CTe.Sdk.Api.Configuracoes;
using TORRELIO.PowerBI.CTe.Sdk.Api.Dto.Identity;
using System;

namespace TORRELIO.PowerBI.CTe.Sdk.Api.Features.Cache
{
    public class CachePowerBIImpl : ICachePowerBI
    {
        private readonly INDDLog _logger;
        private readonly IMemoryCache _cache;
        private readonly ConfiguracaoSdkPowerBICTe _configuracoes;

        public CachePowerBIImpl(IGestorLog logger, IMemoryCache cache, ConfiguracaoSdkPowerBICTe configuracoes)
        {
            _logger = logger.GetLogger("SdkPowerBIApiCTe");
            _cache = cache;
            _configuracoes = configuracoes;
            MemoryCache memoryCache = _cache as MemoryCache;
            // When the injected cache is a MemoryCache, Compact(1.0) evicts all of its current
            // entries each time an instance is built; other IMemoryCache implementations skip this
            // step.
            memoryCache?.Compact(1.0);
        }

        public IdentityCache BuscaEmCache(string cnpjEmpresa)
        {
            try
            {
                _logger?.Debug($"Buscando dados PowerBI CTe do cnpj {cnpjEmpresa} no cache");

                _cache.TryGetValue(cnpjEmpresa, out IdentityCache cachedIdentityPowerBi);
                if (cachedIdentityPowerBi == null)
                {
                    _logger?.Debug($"Configuracoes do identity para PowerBI CTe do cnpj {cnpjEmpresa} não encontrado no cache");
                    return null;
                }

                _logger?.Debug($"Configuracoes do identity para PowerBI CTe do cnpj {cnpjEmpresa} valido no cache");
                return cachedIdentityPowerBi;
            }
            catch (Exception)
            {
                _logger?.Error($"Erro ao obter o configuracoes do identity para PowerBI no cache.");
                return null;
            }
        }

        public void AdicionaEmCache(string cnpjEmpresa, IdentityCache identityPowerBi)
        {
            try
            {
                _logger?.Debug($"Adicionando configuracoes do identity para PowerBI CTe com o cnpj {cnpjEmpresa} no cache");

                int tempoArmazenamentoCache = _configuracoes.ArmazenamentoCacheEmMinutos;
                tempoArmazenamentoCache = CalcularArmazenamentoCache(tempoArmazenamentoCache);

                // A MemoryCache entry is committed only when it is disposed at the end of the
                // using block; writing the same CNPJ again replaces the earlier entry.
                using (var cachedEntry = _cache.CreateEntry(cnpjEmpresa))
                {
                    cachedEntry.Value = identityPowerBi;
                    // The expiry is absolute from local now, so with the default 50 minutes the
                    // entry is removed 50 minutes after insertion, however often it is read.
                    cachedEntry.AbsoluteExpiration = new DateTimeOffset(DateTime.Now.AddMinutes(tempoArmazenamentoCache));
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Clamps the configured minutes: 0 gives 50, any other value below 10, including negatives
        /// such as -3 or small values such as 5, gives 10, and 10 or more is kept, so 30 stays 30.
        /// </summary>
        private int CalcularArmazenamentoCache(int tempoArmazenamentoCacheMin)
        {
            if (tempoArmazenamentoCacheMin == 0)
                return 50;
            if (tempoArmazenamentoCacheMin < 10)
                return 10;

            return tempoArmazenamentoCacheMin;
        }
    }
}
