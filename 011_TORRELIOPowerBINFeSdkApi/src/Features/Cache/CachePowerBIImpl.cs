/*
 * Keeps per-CNPJ identity token records in an in-memory cache for the token generator, which reads
 * them with BuscaEmCache and writes them back with AdicionaEmCache after requesting a new token.
 * Entries expire after a configured number of minutes, normalised by CalcularArmazenamentoCache. A
 * lookup that misses and a lookup that throws both return null, so callers treat any read failure
 * as a miss.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Cache
{
    using System;
    using Microsoft.Extensions.Caching.Memory;
    using TORRELIO.MicroServico.Base.Logs;
    using TORRELIO.PowerBI.NFe.Sdk.Api.Configuracoes;
    using TORRELIO.PowerBI.NFe.Sdk.Api.Dto.Identity;

    public class CachePowerBIImpl : ICachePowerBI
    {
        private readonly INDDLog _logger;
        private readonly IMemoryCache _cache;
        private readonly ConfiguracaoSdkPowerBINFe _configuracoes;

        public CachePowerBIImpl(IGestorLog logger, IMemoryCache cache, ConfiguracaoSdkPowerBINFe configuracoes)
        {
            _logger = logger.GetLogger("SdkPowerBIApi");
            _cache = cache;
            _configuracoes = configuracoes;

            // Compacting a MemoryCache by 1.0 evicts every entry, so whatever the injected cache
            // held is cleared each time this class is constructed; other IMemoryCache
            // implementations are left as they are.
            if (_cache is MemoryCache memoryCache)
            {
                memoryCache.Compact(1.0);
            }
        }

        public IdentityCache BuscaEmCache(string cnpjEmpresa)
        {
            try
            {
                _logger?.Debug($"Buscando dados powerbi do cnpj {cnpjEmpresa} no cache");
                // The CNPJ string itself is the key, so writing the same CNPJ again replaces the
                // earlier record.
                _cache.TryGetValue(cnpjEmpresa, out IdentityCache identityPowerBi);

                if (identityPowerBi == null)
                {
                    _logger?.Debug($"Configuracoes do identity para PowerBI do cnpj {cnpjEmpresa} não encontrado no cache");
                    return null;
                }

                _logger?.Debug($"Configuracoes do identity para PowerBI do cnpj {cnpjEmpresa} valido no cache");
                return identityPowerBi;
            }
            catch (Exception)
            {
                _logger?.Error("Erro ao obter o configuracoes do identity para PowerBI no cache.");
                return null;
            }
        }

        public void AdicionaEmCache(string cnpjEmpresa, IdentityCache identityPowerBi)
        {
            try
            {
                _logger?.Debug($"Adicionando configuracoes do identity para PowerBI com o cnpj {cnpjEmpresa} no cache");

                var tempoArmazenamentoCacheMin = _configuracoes.ArmazenamentoCacheEmMinutos;
                // Example: a configured 0 becomes 50 minutes, 5 becomes 10, and 30 stays 30.
                tempoArmazenamentoCacheMin = this.CalcularArmazenamentoCache(tempoArmazenamentoCacheMin);

                // The entry is committed to the cache when it is disposed at the end of the using
                // block, after its value and expiration have been set.
                using (var entry = _cache.CreateEntry(cnpjEmpresa))
                {
                    entry.Value = identityPowerBi;
                    // This lifetime is independent of the record's TokenExpire; the token code
                    // still checks TokenExpire on every hit.
                    entry.AbsoluteExpiration = new DateTimeOffset(DateTime.Now.AddMinutes(tempoArmazenamentoCacheMin));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Zero, which is also the value when the setting is absent, maps to 50; any value below
        /// 10, negatives included, is raised to 10.
        /// </summary>
        private int CalcularArmazenamentoCache(int tempoArmazenamentoCacheMin)
        {
            if (tempoArmazenamentoCacheMin == default(int))
            {
                return 50;
            }

            if (tempoArmazenamentoCacheMin < 10)
            {
                return 10;
            }

            return tempoArmazenamentoCacheMin;
        }
    }
}
