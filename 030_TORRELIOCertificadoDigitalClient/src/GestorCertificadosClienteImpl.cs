/*
 * Serves as a client-side facade over certificate services resolved from the service provider. It
 * looks up X509 certificates by CNPJ, GUID or name, keeps them in a shared IMemoryCache for a
 * configured number of seconds, and uses them to sign XML documents, sign SOAP messages and
 * generate hashes. Lookups go through BuscarCertificadoX509, which checks the cache and calls a
 * loader delegate on a miss or an invalid entry. It binds HSM-held keys through the store service
 * and caches the result only when it carries a private key. Listing, saving and deactivating are
 * handed straight to their services, and most public operations log their start and rethrow
 * failures as a plain Exception carrying the original message.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Caching.Memory;
using TORRELIO.CertificadoDigital.Cliente.VO;
using TORRELIO.CertificadoDigital.Store;
using TORRELIO.CertificadoDigital.Store.VO;
using TORRELIO.MicroServico.Base.Logs;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.DependencyInjection;

namespace TORRELIO.CertificadoDigital.Cliente
{
    /// <summary>
    /// Built by the factory registered in Inicializacao as a singleton, so one instance and its
    /// cache lifetime serve the whole provider.
    /// </summary>
    internal class GestorCertificadosClienteImpl : IGestorCertificadosCliente
    {
        /// <summary>
        /// Lifetime in seconds for every cache entry this class creates, applied as an absolute
        /// expiration counted from insertion; with 0 an entry expires the moment it is stored.
        /// </summary>
        private readonly int _tempoPermanenciaEmSegundos;
        /// <summary>
        /// Every collaborator, including the cache itself, is resolved from this provider at call
        /// time rather than held in fields.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// All log calls use ?. so a null logger only silences logging.
        /// </summary>
        private INDDLog _log;

        public GestorCertificadosClienteImpl(IServiceProvider serviceProvider, int tempoPermanenciaEmSegundos)
        {
            _tempoPermanenciaEmSegundos = tempoPermanenciaEmSegundos;
            _serviceProvider = serviceProvider;
            // IGestorLog must be registered, since the result is dereferenced with no null check
            // and a missing service fails construction.
            var gestorLog = _serviceProvider.GetService<IGestorLog>();
            _log = gestorLog.GetLogger<INDDLog>();


            // Compact(1.0) asks the concrete MemoryCache to evict all of its entries, so the
            // instance starts from an empty cache; an IMemoryCache of any other type is left
            // untouched.
            if (_serviceProvider.GetService<IMemoryCache>() is MemoryCache cache)
                cache.Compact(1.0);
        }

        /// <summary>
        /// Busca um certificado pelo cnpj
        /// </summary>

        #region BUSCAR CERTIFICADOS DIGITAIS

        public CertificadoCache BuscarCertificadoPorCnpj(long cnpj)
        {
            try
            {
                _log?.Debug("Inicio da busca de certificado por CNPJ");
                // The delegate defers the service call, so the loader runs only on a cache miss or
                // when the cached entry is invalid.
                var certificado = BuscarCertificadoX509(cnpj, delegate () { return CarregarCertificadoPorCnpj(cnpj); });
                // A null first result leads to one more identical cache-then-load attempt before
                // the method gives up.
                if (certificado == null && (cnpj.ToString().Length >= 5 || cnpj.ToString().Length <= 8)){
                    certificado = BuscarCertificadoX509(cnpj, delegate () { return CarregarCertificadoPorCnpj(cnpj); });
                }
                else if (certificado == null)
                {
                    _log?.Debug($"certificado por CNPJ raiz com formato inválido. CNPJ {cnpj}");
                }
                // May be null when neither attempt finds a certificate; no exception is raised for
                // "not found".
                return certificado;
            }
            catch (Exception ex)
            {
                _log?.Error("Erro na busca do certificado por cnpj " + ex.Message);
                // The rethrown exception keeps only the message text; the original exception type
                // and stack trace are not carried along.
                throw new Exception(ex.Message);
            }
        }

        public CertificadoCache BuscarCertificadoPorCnpjNoStore(long cnpj)
        {
            try
            {
                // Bypasses the memory cache entirely and asks the store service directly on every
                // call.
                var certificado = _serviceProvider.GetService<IBuscarCertificadoDigitalX509Store>().BuscarCertificadoPorCnpj(cnpj);
                if (certificado != null)
                {
                    // Only Certificado is copied into a fresh wrapper; the other CertificadoCache
                    // properties keep their defaults.
                    return new CertificadoCache()
                    {
                        Certificado = certificado.Certificado
                    };
                }

                // A store miss yields null rather than an exception.
                return null;
            }
            catch (Exception ex)
            {
                _log?.Error("Erro na busca do certificado por cnpj " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public List<byte[]> BuscarCadeiasCertificadoras(long cnpj, string nome)
        {
            try
            {
                _log?.Debug("Inicio da busca de certificado por CNPJ");
                // The cache key joins the prefix, the CNPJ digits and the name with no separator:
                // CNPJ 123 and name "abc" give "cadeias_123abc".
                return BuscarCadeiasCertificadoras("cadeias_" + cnpj.ToString() + nome, delegate () { return CarregarCadeiasCertificadoras(cnpj, nome); });
            }
            catch (Exception ex)
            {
                _log?.Error("Erro na busca do certificado por cnpj " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public CertificadoCache BuscarCertificadoPorId(Guid id)
        {
            try
            {
                _log?.Debug("Inicio da busca de certificado por id");
                return BuscarCertificadoX509(id, delegate () { return CarregarCertificadoPorId(id); });
            }
            catch (Exception ex)
            {
                _log?.Error("Erro na busca do certificado por id " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public CertificadoCache BuscarCertificadoPorIdOuCnpjOuNome(string identificadorCertificado)
        {
            // Parsing is tried in order long, then Guid, then name. "12345678000190" takes the
            // CNPJ path, a hyphenated GUID fails long parsing and takes the id path, and any other
            // text is treated as a name. A name made only of digits takes the CNPJ path instead.
            if (long.TryParse(identificadorCertificado, out long cnpj))
            {
                return BuscarCertificadoPorCnpj(cnpj);
            }

            if (Guid.TryParse(identificadorCertificado, out var id))
            {
                return BuscarCertificadoPorId(id);
            }

            return BuscarCertificadoPorNome(identificadorCertificado);
        }

        public CertificadoCache BuscarCertificadoPorNome(string nome)
        {
            try
            {
                _log?.Debug("Inicio da busca de certificado por nome");
                return BuscarCertificadoX509(nome, delegate () { return CarregarCertificadoPorNome(nome); });
            }
            catch (Exception ex)
            {
                _log?.Error("Erro na busca do certificado por nome " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region BUSCAR TODOS DADOS CERTIFICADO DIGITAL

        public IEnumerable<CertificadoVO> BuscarTodosCertificados(List<long> cnpjs, List<string> nomes)
        {
            try
            {
                _log?.Debug("Inicio da busca de todos os certificados com filtro");
                return _serviceProvider.GetService<IBuscarTodosCertificados>().BuscarTodosCertificados(cnpjs, nomes);
            }
            catch (Exception ex)
            {
                _log?.Error("Erro na busca de todos os certificados com filtro " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public IEnumerable<CertificadoVO> BuscarTodosCertificados(long cnpj)
        {
            try
            {
                _log?.Debug("Inicio da busca de todos os certificados com filtro CNPJ");
                return _serviceProvider.GetService<IBuscarTodosCertificados>().BuscarTodosCertificados(cnpj);
            }
            catch (Exception ex)
            {
                _log?.Error("Erro na busca de todos os certificados com filtro CNPJ " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public IEnumerable<CertificadoVO> BuscarTodosCertificados()
        {
            try
            {
                _log?.Debug("Inicio da busca de todos os certificados");
                return _serviceProvider.GetService<IBuscarTodosCertificados>().BuscarTodosCertificados();
            }
            catch (Exception ex)
            {
                // Prefers the inner exception's message when there is one, so a wrapped service
                // error surfaces its own text.
                var mensagem = ex.InnerException?.Message ?? ex.Message;
                _log?.Error("Erro na busca de todos os certificados " + mensagem);
                throw new Exception(mensagem);
            }
        }

        #endregion

        #region SALVAR CERTIFICADO DIGITAL

        public SalvarCertificadoResposta SalvarCertificado(byte[] arquivoPfx, string senha, bool cnpjCompleto)
        {
            try
            {
                _log?.Debug("Inicio da inserção do certificado");
                return _serviceProvider.GetService<ISalvarCertificado>().SalvarCertificado(arquivoPfx, senha, cnpjCompleto);
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao inserir um certificado " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public SalvarCertificadoResposta SalvarCertificadoECadeiasCertificadoras(byte[] arquivoPfx, string senha, bool cnpjCompleto)
        {
            try
            {
                _log?.Debug("Inicio da inserção do certificado");
                return _serviceProvider.GetService<ISalvaCertificadoECadeiasCertificadoras>().SalvarCertificadoECadeiasCertificadoras(arquivoPfx, senha, cnpjCompleto);
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao inserir um certificado " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region DESATIVAR CERTIFICADO DIGITAL

        public void DesativarCertificadoPorCnpj(long cnpj)
        {
            try
            {
                _log?.Debug("Inicio da desativação do certificado por CNPJ");
                // The CNPJ is left-padded with zeros to 14 characters before it reaches the
                // service: 1234567000190 becomes "01234567000190", and longer values pass
                // unchanged.
                _serviceProvider.GetService<IDesativarCertificado>().DesativarCertificadoPorCnpj(cnpj.ToString().PadLeft(14, '0'));
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao desativar o certificado por CNPJ " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public void DesativarCertificadoPorNome(string nome)
        {
            try
            {
                _log?.Debug("Inicio da desativação do certificado por nome");
                _serviceProvider.GetService<IDesativarCertificado>().DesativarCertificadoPorNome(nome);
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao desativar o certificado por nome " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region VALIDAR CONEXAO API

        //FUNCIONALIDADE PARA QUE A LIB POSSA VALIZAR SE EXISTE CONEXÃO COM A API
        public bool ValidarConexaoApi()
        {
            // There is no try/catch or logging here, so service exceptions reach the caller with
            // their original type.
            return _serviceProvider.GetService<IValidarConexaoApi>().ValidarConexaoApi();
        }

        #endregion

        #region ASSINAR DOCUMENTO

        public string AssinarDocumento(long cnpj, string xmlDocumento, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null)
        {
            try
            {

                _log?.Debug("Inicio da busca de certificado por cnpj para gerar assinatura");
                // A null lookup result is not checked here; dereferencing it throws and lands in
                // the catch below.
                var certificado = BuscarCertificadoX509(cnpj, delegate () { return CarregarCertificadoPorCnpj(cnpj); });
                // A certificate that is expired, or within two hours of expiry, skips signing and
                // falls through to return the text "Certificado Expirado" instead of throwing.
                if (!CertificadoExpirado(certificado.Certificado.NotAfter))
                {
                    ConfiguracaoHsmVO configuracaoHsm = null;
                    // HSM configuration is fetched only for certificates that carry a key
                    // reference; otherwise null is passed to the signer.
                    if (!string.IsNullOrWhiteSpace(certificado.ChaveCertificado))
                    {
                        _log?.Debug("Inicio da busca de configurações do Hsm");
                        configuracaoHsm = BuscarConfiguracaoHsm(delegate () { return CarregarConfiguracaoHsm(); });
                    }
                    _log?.Debug("Inicio da geração da assinatura");
                    return _serviceProvider.GetService<IGerarAssinatura>().AssinarDocumento(certificado, configuracaoHsm, xmlDocumento, tagParaAssinar, atributoReferencia, depoisDaTag);
                }

            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao tentar gerar a assinatura do documento por cnpj. " + ex.Message);

                // On any failure the CNPJ-keyed entry is evicted, so the next call reloads from
                // the service instead of reusing the cached certificate.
                var cache = _serviceProvider.GetService<IMemoryCache>();
                if (cache.TryGetValue(cnpj, out var _))
                {
                    _log?.Debug($"Certificado {cnpj} será removido do cache devido à exceção {ex.Message}");

                    cache.Remove(cnpj);
                }

                throw new Exception(ex.Message);
            }
            // Callers must compare the returned string against this text to tell expiry apart from
            // a produced signature.
            return "Certificado Expirado";
        }

        public string AssinarDocumento(string nome, string xmlDocumento, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null)
        {
            try
            {
                _log?.Debug("Inicio da busca de certificado por nome para gerar assinatura");
                // Unlike the CNPJ overload, a failure here leaves the name-keyed cache entry in
                // place.
                var certificado = BuscarCertificadoX509(nome, delegate () { return CarregarCertificadoPorNome(nome); });
                if (!CertificadoExpirado(certificado.Certificado.NotAfter))
                {
                    ConfiguracaoHsmVO configuracaoHsm = null;
                    if (!string.IsNullOrWhiteSpace(certificado.ChaveCertificado))
                    {
                        _log?.Debug("Inicio da busca de configurações do Hsm");
                        configuracaoHsm = BuscarConfiguracaoHsm(delegate () { return CarregarConfiguracaoHsm(); });
                    }
                    _log?.Debug("Inicio da geração da assinatura");
                    return _serviceProvider.GetService<IGerarAssinatura>().AssinarDocumento(certificado, configuracaoHsm, xmlDocumento, tagParaAssinar, atributoReferencia, depoisDaTag);
                }
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao tentar gerar a assinatura do documento por nome. " + ex.Message);
                throw new Exception(ex.Message);
            }
            return "Certificado Expirado";
        }

        public string AssinarDocumento(Guid id, string xmlDocumento, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null)
        {

            try
            {
                _log?.Debug("Inicio da busca de certificado por id para gerar assinatura");
                // A failure here also leaves the Guid-keyed cache entry in place.
                var certificado = BuscarCertificadoX509(id, delegate () { return CarregarCertificadoPorId(id); });
                if (!CertificadoExpirado(certificado.Certificado.NotAfter))
                {
                    ConfiguracaoHsmVO configuracaoHsm = null;
                    if (!string.IsNullOrWhiteSpace(certificado.ChaveCertificado))
                    {
                        _log?.Debug("Inicio da busca de configurações do Hsm");
                        configuracaoHsm = BuscarConfiguracaoHsm(delegate () { return CarregarConfiguracaoHsm(); });
                    }
                    _log?.Debug("Inicio da geração da assinatura");
                    return _serviceProvider.GetService<IGerarAssinatura>().AssinarDocumento(certificado, configuracaoHsm, xmlDocumento, tagParaAssinar, atributoReferencia, depoisDaTag);
                }
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao tentar gerar a assinatura do documento por id. " + ex.Message);
                throw new Exception(ex.Message);
            }
            return "Certificado Expirado";
        }

        public string AssinarDocumentoPorIdOuCnpjOuNome(string identificadorCertificado, string xmlDocumento, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null)
        {
            // Uses the same long, Guid, name order as BuscarCertificadoPorIdOuCnpjOuNome, so
            // digit-only names are routed as CNPJs.
            if (long.TryParse(identificadorCertificado, out long cnpj))
            {
                return AssinarDocumento(cnpj, xmlDocumento, tagParaAssinar, atributoReferencia, depoisDaTag);
            }

            if (Guid.TryParse(identificadorCertificado, out var id))
            {
                return AssinarDocumento(id, xmlDocumento, tagParaAssinar, atributoReferencia, depoisDaTag);
            }

            return AssinarDocumento(identificadorCertificado, xmlDocumento, tagParaAssinar, atributoReferencia, depoisDaTag);
        }

        /// <summary>
        /// Counts a certificate as expired when it is already past NotAfter or has two hours or
        /// less remaining. For example, NotAfter 14:00 and now 12:30 leaves 1.5 hours, so the
        /// method returns true. Both sides are compared in local time through DateTime.Now.
        /// </summary>
        private bool CertificadoExpirado(DateTime notAfter)
        {
            if (DateTime.Now > notAfter) return true;
            if ((notAfter - DateTime.Now).TotalHours <= 2) return true;

            return false;
        }

        #endregion

        #region ASSINAR SOAP

        public string AssinarSoap(long cnpj, string mensagemXml)
        {
            try
            {

                _log?.Debug("Inicio da busca de certificado por cnpj para gerar assinatura de soap");
                var certificado = BuscarCertificadoX509(cnpj, delegate () { return CarregarCertificadoPorCnpj(cnpj); });
                _log?.Debug("Inicio da geração da assinatura do soap");
                // There is no two-hour expiry check here, unlike AssinarDocumento. Only the cache
                // validity rule applies, so a certificate close to expiry still signs SOAP
                // messages.
                return _serviceProvider.GetService<IGerarAssinatura>().AssinarSoap(certificado.Certificado, mensagemXml);
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao tentar gerar a assinatura do soap por cnpj. " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public string AssinarSoap(Guid id, string mensagemXml)
        {

            try
            {
                _log?.Debug("Inicio da busca de certificado por id para gerar assinatura de soap");
                var certificado = BuscarCertificadoX509(id, delegate () { return CarregarCertificadoPorId(id); });
                _log?.Debug("Inicio da geração da assinatura do soap");
                return _serviceProvider.GetService<IGerarAssinatura>().AssinarSoap(certificado.Certificado, mensagemXml);
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao tentar gerar a assinatura do soap por id. " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public string AssinarSoap(string nome, string mensagemXml)
        {
            try
            {
                _log?.Debug("Inicio da busca de certificado por nome para gerar assinatura de soap");
                var certificado = BuscarCertificadoX509(nome, delegate () { return CarregarCertificadoPorNome(nome); });
                _log?.Debug("Inicio da geração da assinatura do soap");
                return _serviceProvider.GetService<IGerarAssinatura>().AssinarSoap(certificado.Certificado, mensagemXml);
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao tentar gerar a assinatura do soap por nome. " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public string AssinarSoapPorIdOuCnpjOuNome(string identificadorCertificado, string mensagemXml)
        {
            long cnpj = 0;
            // Same dispatch order as the other PorIdOuCnpjOuNome methods: long first, then Guid,
            // and the raw string as a name last.
            if (long.TryParse(identificadorCertificado, out cnpj))
            {
                return AssinarSoap(cnpj, mensagemXml);
            }

            if (Guid.TryParse(identificadorCertificado, out var id))
            {
                return AssinarSoap(id, mensagemXml);
            }

            return AssinarSoap(identificadorCertificado, mensagemXml);
        }

        #endregion

        #region GERAR HASH

        public string GerarHash(long cnpj, string valor)
        {
            try
            {

                _log?.Debug("Inicio da busca de certificado por cnpj para gerar hash");
                var certificado = BuscarCertificadoX509(cnpj, delegate () { return CarregarCertificadoPorCnpj(cnpj); });
                _log?.Debug("Inicio da geração do hash");
                // As with SOAP signing, only the cache validity rule guards the certificate; the
                // two-hour margin is not applied.
                return _serviceProvider.GetService<IGerarHash>().GerarHash(certificado.Certificado, valor);
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao tentar gerar o hash por cnpj. " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public string GerarHash(Guid id, string valor)
        {

            try
            {
                _log?.Debug("Inicio da busca de certificado por id para gerar hash");
                var certificado = BuscarCertificadoX509(id, delegate () { return CarregarCertificadoPorId(id); });
                _log?.Debug("Inicio da geração do hash");
                return _serviceProvider.GetService<IGerarHash>().GerarHash(certificado.Certificado, valor);
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao tentar gerar o hash por id. " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public string GerarHash(string nome, string valor)
        {
            try
            {
                _log?.Debug("Inicio da busca de certificado por nome para gerar hash");
                var certificado = BuscarCertificadoX509(nome, delegate () { return CarregarCertificadoPorNome(nome); });
                _log?.Debug("Inicio da geração do hash");
                return _serviceProvider.GetService<IGerarHash>().GerarHash(certificado.Certificado, valor);
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao tentar gerar o hash por nome. " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public string GerarHashPorIdOuCnpjOuNome(string identificadorCertificado, string valor)
        {
            long cnpj = 0;
            // A numeric identifier always takes the CNPJ path, even when a name of the same digits
            // exists.
            if (long.TryParse(identificadorCertificado, out cnpj))
            {
                return GerarHash(cnpj, valor);
            }

            if (Guid.TryParse(identificadorCertificado, out var id))
            {
                return GerarHash(id, valor);
            }

            return GerarHash(identificadorCertificado, valor);
        }

        #endregion

        #region BUSCAR

        /// <summary>
        /// Cache-aside for chain lists: a hit returns the cached list as stored, and a miss calls
        /// the loader and stores any non-null result.
        /// </summary>
        private List<byte[]> BuscarCadeiasCertificadoras<T>(T chaveBusca, Func<List<byte[]>> acaoCarga)
        {
            try
            {
                _log?.Debug("Inicio da inserção da cadeia");
                var cache = _serviceProvider.GetService<IMemoryCache>();

                _log?.Debug("Verificando cache local");
                cache.TryGetValue(chaveBusca, out List<byte[]> cadeia);
                if (cadeia != null)
                {
                    return cadeia;
                }

                _log?.Debug("Chamando ação de busca na API");
                cadeia = acaoCarga.Invoke();
                // Null results are not cached, so a missing chain is requested from the service
                // again on every call.
                if (cadeia == null)
                {
                    return null;
                }

                _log?.Debug("Adicionando cadeia encontrado no cache");
                using (var cacheEntry = cache.CreateEntry(chaveBusca))
                {
                    cacheEntry.Value = cadeia;
                    // With absolute expiration, the entry drops after the configured seconds no
                    // matter how often it is read.
                    cacheEntry.AbsoluteExpiration = new DateTimeOffset(DateTime.Now.AddSeconds(_tempoPermanenciaEmSegundos));
                }

                _log?.Debug("Retornando certificado válido");
                return cadeia;
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao inserir um certificado " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Shared by every certificate lookup. The type parameter lets long, Guid and string keys
        /// sit side by side in one IMemoryCache; keys of different types never match, so CNPJ 5 and
        /// name "5" are separate entries.
        /// </summary>
        private CertificadoCache BuscarCertificadoX509<T>(T chaveBusca, Func<CertificadoCache> acaoCarga)
        {
            try
            {
                _log?.Debug("Inicio da inserção do certificado");
                var cache = _serviceProvider.GetService<IMemoryCache>();

                _log?.Debug("Verificando cache local");
                cache.TryGetValue(chaveBusca, out CertificadoCache certificadoCache);

                _log?.Debug("Verificando se certificado do cache esta inválido");
                // An entry is reloaded when it is missing, past NotAfter or lacks a private key.
                if (CertificadoEstaInvalido(certificadoCache?.Certificado))
                {
                    if (certificadoCache?.Certificado == null)
                    {
                        _log?.Debug("Certificado não localizado no cache.");
                    }
                    else
                    {
                        _log?.Debug("Certificado do cache está inválido.");
                    }

                    certificadoCache = acaoCarga.Invoke();
                    if (certificadoCache == null)
                    {
                        // A null from the loader propagates as null, and nothing is cached.
                        return null;
                    }

                    // A key reference means the private key is held by the HSM, not inside the
                    // loaded certificate.
                    if (!string.IsNullOrEmpty(certificadoCache.ChaveCertificado))
                    {
                        _log?.Debug("Associoando certificado ao HSM");

                        // O Certificado não pode estar em memória sem associar com o Hsm
                        certificadoCache = new CertificadoCache()
                        {
                            Id = certificadoCache.Id,
                            Certificado = new X509Certificate2(certificadoCache.Certificado.RawData),
                            ChaveCertificado = certificadoCache.ChaveCertificado,
                            ChaveSenha = certificadoCache.ChaveSenha,
                        };

                        if (!string.IsNullOrEmpty(certificadoCache?.ChaveCertificado))
                        {
                            // The certificate was rebuilt from RawData, which holds only the
                            // public part. The store then binds it to the HSM key named by
                            // ChaveCertificado and ChaveSenha, and its returned certificate
                            // replaces the rebuilt one.
                            var associarCertificadoHsm = _serviceProvider.GetService<IAssociarCertificadoDigitalX509Store>();
                            certificadoCache.Certificado = associarCertificadoHsm.AssociarCertificado(
                                certificadoCache.Certificado,
                                certificadoCache.ChaveCertificado,
                                certificadoCache.ChaveSenha
                            );
                        }
                    }

                    try
                    {
                        // Only certificates with a private key are cached. A keyless one is still
                        // returned, and CertificadoEstaInvalido would reject it from the cache
                        // anyway, so it is reloaded on each call.
                        if (!certificadoCache.Certificado.HasPrivateKey)
                        {
                            _log?.DebugFormat("Certificado {0} não possui PrivateKey, não será adicionado no cache", certificadoCache.Certificado.FriendlyName);
                        }
                        else
                        {
                            _log?.Debug("Adicionando certificado encontrado no cache");
                            using (var cacheEntry = cache.CreateEntry(chaveBusca))
                            {
                                cacheEntry.Value = certificadoCache;
                                // With 300 seconds configured, the entry is dropped five minutes
                                // after insertion regardless of use.
                                cacheEntry.AbsoluteExpiration = new DateTimeOffset(DateTime.Now.AddSeconds(_tempoPermanenciaEmSegundos));
                            }
                        }
                    }
                    catch (System.Security.Cryptography.CryptographicException)
                    {
                        // If checking the key throws a CryptographicException, the certificate is
                        // treated as keyless: it is returned but not cached.
                        _log?.DebugFormat("Certificado {0} não possui PrivateKey, não será adicionado no cache", certificadoCache.Certificado.FriendlyName);
                    }

                }
                else
                {
                    _log?.Debug("A busca no cache retornou um certificado válido");
                }

                _log?.Debug("Retornando certificado válido");
                // This is either the valid cached entry or the freshly loaded one, which may lack
                // a private key.
                return certificadoCache;
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao inserir um certificado " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        private CertificadoCache CarregarCertificadoPorCnpj(long cnpj)
        {
            // The loaders below resolve their service on each call and cache nothing themselves;
            // the Buscar helpers add the caching when these are passed as delegates.
            return _serviceProvider.GetService<IBuscarCertificadoDigitalX509>().BuscarCertificadoPorCnpj(cnpj);
        }
        private List<byte[]> CarregarCadeiasCertificadoras(long cnpj, string nome)
        {
            return _serviceProvider.GetService<IBuscarCadeiasCertificadoras>().BuscarCadeiasCertificadorasPorCNPJENome(cnpj, nome);
        }
        private CertificadoCache CarregarCertificadoPorNome(string nome)
        {
            return _serviceProvider.GetService<IBuscarCertificadoDigitalX509>().BuscarCertificadoPorNome(nome);
        }

        private CertificadoCache CarregarCertificadoPorId(Guid id)
        {
            return _serviceProvider.GetService<IBuscarCertificadoDigitalX509>().BuscarCertificadoPorId(id);
        }

        /// <summary>
        /// Null, expired (NotAfter at or before now, without the two-hour margin of
        /// CertificadoExpirado) or keyless certificates all count as invalid.
        /// </summary>
        private bool CertificadoEstaInvalido(X509Certificate2 certificado)
        {
            if (certificado == null) return true;
            if (certificado?.NotAfter <= DateTime.Now) return true;
            if (certificado?.HasPrivateKey == false) return true;

            return false;
        }

        private ConfiguracaoHsmVO BuscarConfiguracaoHsm(Func<ConfiguracaoHsmVO> acaoCarga)
        {
            try
            {
                _log?.Debug("Inicio da busca da configuração do Hsm");
                var cache = _serviceProvider.GetService<IMemoryCache>();

                _log?.Debug("Verificando cache local");
                // A single fixed key holds the HSM configuration shared by all certificates.
                cache.TryGetValue("ConfiguracaoHsm", out ConfiguracaoHsmVO configuracaoHsm);
                if (configuracaoHsm == null)
                {
                    // The loaded value is stored even when null, but a null value reads back as
                    // missing, so it is loaded again on the next call.
                    configuracaoHsm = acaoCarga.Invoke();
                    _log?.Debug("Adicionando configuracao encontrado no cache");
                    using (var cacheEntry = cache.CreateEntry("ConfiguracaoHsm"))
                    {
                        cacheEntry.Value = configuracaoHsm;
                        cacheEntry.AbsoluteExpiration = new DateTimeOffset(DateTime.Now.AddSeconds(_tempoPermanenciaEmSegundos));
                    }
                }

                return configuracaoHsm;
            }
            catch (Exception ex)
            {
                _log?.Error("Erro ao buscar configuração do Hsm " + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        private ConfiguracaoHsmVO CarregarConfiguracaoHsm()
        {
            return _serviceProvider.GetService<IBuscarConfiguracaoHsm>().BuscarConfiguracaoHsm();
        }
        #endregion
    }
}
