/*
 * Signs XML documents and produces hashes with a company's digital certificate, either locally
 * with the looked-up X509 certificate or remotely in an HSM. Each public operation first resolves
 * the certificate through IConsultarCertificado, by a given certificate's CNPJ, by a company CNPJ,
 * or by both. A failed lookup becomes an error response; otherwise
 * IGerenciadorCertificado.UtilizaHsm picks the path, except for SOAP signing, which always runs
 * locally. The HSM path builds a reference filter, prepends an XML declaration, signs with freshly
 * fetched credentials, strips the declaration and, for the legacy NFS-e product, moves Signature
 * after the signed tag. Each async operation turns exceptions into failed response objects, and
 * each has a blocking Sync twin.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml.Linq;
using Dinamo.Hsm;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using TORRELIO.Certificado.Sdk.Consulta.Compartilhados;
using TORRELIO.Certificado.Sdk.Consulta.Configuracoes;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.ComAtributo;
using TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.Hash;
using TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.Hsm;
using TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.SemAtributo;
using TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.Soap;
using TORRELIO.Certificado.Sdk.Consulta.Features.Consultas;
using TORRELIO.Certificado.Sdk.Consulta.Features.Hsm.ObterCredencias;
using TORRELIO.Certificado.Sdk.Consulta.Features.Respostas;
using TORRELIO.MicroServico.Base.Extensoes;
using TORRELIO.MicroServico.Base.Logs;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas
{
    /// <summary>
    /// Public signing and hash operations, grouped by how the certificate is identified: an
    /// X509Certificate2 whose CNPJ is read with PegarCnpj, a company CNPJ, or a company CNPJ plus a
    /// certificate CNPJ. The overloads differ mainly in which lookup they call; the branching after
    /// the lookup is shared.
    /// </summary>
    public class AssinarDocumentoImpl : IAssinarDocumento
    {
        /// <summary>
        /// Every call goes through ?., so a null logger only suppresses logging and never throws.
        /// </summary>
        private readonly INDDLog _logger;
        /// <summary>
        /// Each overload picks one of its queries; the result supplies Sucesso, Erro and
        /// RespostaSdk, which carries the X509 certificate and the HSM key references.
        /// </summary>
        private readonly IConsultarCertificado _sdkConsultaCertificado;
        private readonly IMontarRespostaCertificado _resposta;
        /// <summary>
        /// Credentials are fetched again on every HSM signature or hash; nothing from this
        /// dependency is cached in this class.
        /// </summary>
        private readonly IObterCredenciaisHsm _credenciaisHsm;
        /// <summary>
        /// Read only for TipoProduto, which turns on the Signature relocation for the legacy NFS-e
        /// product.
        /// </summary>
        private readonly ConfiguracaoSdkConsulta _configuracao;
        /// <summary>
        /// Decides, per looked-up certificate, whether the HSM path is taken.
        /// </summary>
        private readonly IGerenciadorCertificado _gerenciadorCertificado;

        /// <summary>
        /// Exact declaration text prepended before HSM signing and removed afterwards; removal
        /// matches this text literally, so a declaration with other quoting, spacing or casing
        /// stays in the output.
        /// </summary>
        private const string _codificacaoUTF8 = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";

        public AssinarDocumentoImpl(
            IGestorLog logger
            , IConsultarCertificado sdkConsultaCertificado
            , IMontarRespostaCertificado resposta
            , IObterCredenciaisHsm credenciaisHsm
            , ConfiguracaoSdkConsulta configuracao
            , IGerenciadorCertificado gerenciadorCertificado
        )
        {
            // The logger is resolved once under a fixed name, so every log line from this class
            // shares that category.
            _logger = logger.GetLogger("SdkAssinaturaCertificado");
            _sdkConsultaCertificado = sdkConsultaCertificado;
            _resposta = resposta;
            _credenciaisHsm = credenciaisHsm;
            this._configuracao = configuracao;
            this._gerenciadorCertificado = gerenciadorCertificado;
        }

        /// <summary>
        /// Looks up the certificate by the CNPJ carried in the given certificate through
        /// ConsultarCertificadoSemHsmPorCnpjCertificado, then signs the element named
        /// tagParaAssinar referenced by its atributoReferencia attribute. The passed certificate is
        /// only used to find the CNPJ; signing uses the looked-up RespostaSdk.
        /// </summary>
        public async Task<RespostaAssinaturaSdk> AssinarDocumentoComAtributo(X509Certificate2 certificado, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null)
        {
            try
            {
                _logger?.Info("Assinando documento com atributo");

                // A failure to read the CNPJ throws into the catch below and comes back as an
                // error response.
                var cnpjCertificado = certificado.PegarCnpj();

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoSemHsmPorCnpjCertificado(cnpjCertificado)
                    .ConfigureAwait(false);

                // A failed lookup ends here with its Erro wrapped in the signature error message;
                // nothing is signed.
                if (!respostaCertificado.Sucesso)
                {
                    return _resposta.MontarRetornoAssinaturaErro(
                        $"Ocorreu um erro na assinatura com atributo: {respostaCertificado.Erro}");
                }

                var documentoAssinado = string.Empty;

                // AssinarDocumentoHsm catches its own exceptions and reports through Sucesso, so
                // its Erro is passed on as is, without the prefix used for lookup errors.
                if (_gerenciadorCertificado.UtilizaHsm(respostaCertificado.RespostaSdk))
                {
                    // depoisDaTag is not forwarded on this path; only the local signer receives
                    // it.
                    var repostaHsm = await AssinarDocumentoHsm(respostaCertificado, xml, tagParaAssinar, atributoReferencia)
                                                        .ConfigureAwait(false);

                    if (!repostaHsm.Sucesso)
                    {
                        return _resposta.MontarRetornoAssinaturaErro(repostaHsm.Erro);
                    }

                    documentoAssinado = repostaHsm.DocumentoAssinado;
                }
                else
                {
                    // Local branch signs in process with the looked-up X509 certificate and passes
                    // depoisDaTag through.
                    documentoAssinado = AssinaturaComAtributo.AssinarDocumentoComAtributo(respostaCertificado.RespostaSdk.CertificadoX509, xml, tagParaAssinar, atributoReferencia, depoisDaTag);
                }

                _logger?.Info("Assinatura do documento com atributo finalizada com sucesso");

                return _resposta.MontarRetornoAssinatura(documentoAssinado);
            }
            catch (Exception ex)
            {
                // The stack trace goes only to the log; the caller gets just the message.
                _logger?.Error($"Ocorreu um erro na assinatura com atributo: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoAssinaturaErro($"Ocorreu um erro na assinatura com atributo: {ex.Message}");
            }
        }

        public RespostaAssinaturaSdk AssinarDocumentoComAtributoSync(X509Certificate2 certificado, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null)
        {
            // Task.Run starts the async method on the thread pool, where no synchronization
            // context is captured, so blocking on GetResult does not wait for a continuation that
            // needs the caller's thread. Exceptions are already turned into error responses inside
            // the async method.
            return Task.Run(() => AssinarDocumentoComAtributo(certificado, xml, tagParaAssinar, atributoReferencia, depoisDaTag)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Same flow as the certificate overload, but the lookup is by company CNPJ through
        /// ConsultarCertificadoSemHsmPorCnpj.
        /// </summary>
        public async Task<RespostaAssinaturaSdk> AssinarDocumentoComAtributo(string cnpjEmpresa, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null)
        {
            try
            {
                _logger?.Info("Assinando documento com atributo");

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoSemHsmPorCnpj(cnpjEmpresa)
                    .ConfigureAwait(false);

                if (!respostaCertificado.Sucesso)
                {
                    return _resposta.MontarRetornoAssinaturaErro(
                        $"Ocorreu um erro na assinatura com atributo: {respostaCertificado.Erro}");
                }

                var documentoAssinado = string.Empty;

                if (_gerenciadorCertificado.UtilizaHsm(respostaCertificado.RespostaSdk))
                {
                    var repostaHsm = await AssinarDocumentoHsm(respostaCertificado, xml, tagParaAssinar, atributoReferencia)
                                                        .ConfigureAwait(false);

                    if (!repostaHsm.Sucesso)
                    {
                        return _resposta.MontarRetornoAssinaturaErro(repostaHsm.Erro);
                    }

                    documentoAssinado = repostaHsm.DocumentoAssinado;
                }
                else
                {
                    documentoAssinado = AssinaturaComAtributo.AssinarDocumentoComAtributo(respostaCertificado.RespostaSdk.CertificadoX509, xml, tagParaAssinar, atributoReferencia, depoisDaTag);
                }

                _logger?.Info("Assinatura do documento com atributo finalizada com sucesso");

                return _resposta.MontarRetornoAssinatura(documentoAssinado);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na assinatura com atributo: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoAssinaturaErro($"Ocorreu um erro na assinatura com atributo: {ex.Message}");
            }
        }

        /// <summary>
        /// Blocking form of the company CNPJ overload, run on the thread pool for the same reason
        /// as above.
        /// </summary>
        public RespostaAssinaturaSdk AssinarDocumentoComAtributoSync(string cnpjEmpresa, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null)
        {
            return Task.Run(() => AssinarDocumentoComAtributo(cnpjEmpresa, xml, tagParaAssinar, atributoReferencia, depoisDaTag)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Looks up by company and certificate CNPJ through ConsultarCertificadoApiComStore.
        /// </summary>
        public async Task<RespostaAssinaturaSdk> AssinarDocumentoComAtributo(string cnpjEmpresa, string cnpjCertificado, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null)
        {
            try
            {
                var documentoAssinado = string.Empty;

                _logger?.Info("Assinando documento com atributo");

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoApiComStore(cnpjEmpresa, cnpjCertificado)
                    .ConfigureAwait(false);

                // The success check is written the other way round here, with the error return
                // after this block, but the outcomes match the overloads above.
                if (respostaCertificado.Sucesso)
                {
                    if (_gerenciadorCertificado.UtilizaHsm(respostaCertificado.RespostaSdk))
                    {
                        var repostaHsm = await AssinarDocumentoHsm(respostaCertificado, xml, tagParaAssinar, atributoReferencia)
                                                                                .ConfigureAwait(false);

                        if (!repostaHsm.Sucesso)
                        {
                            return _resposta.MontarRetornoAssinaturaErro(repostaHsm.Erro);
                        }

                        documentoAssinado = repostaHsm.DocumentoAssinado;
                    }
                    else
                    {
                        documentoAssinado = AssinaturaComAtributo.AssinarDocumentoComAtributo(respostaCertificado.RespostaSdk.CertificadoX509, xml, tagParaAssinar, atributoReferencia, depoisDaTag);
                    }

                    _logger?.Info("Assinatura do documento com atributo finalizada com sucesso");

                    return _resposta.MontarRetornoAssinatura(documentoAssinado);
                }

                return _resposta.MontarRetornoAssinaturaErro(
                    $"Ocorreu um erro na assinatura com atributo: {respostaCertificado.Erro}");
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na assinatura com atributo: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoAssinaturaErro($"Ocorreu um erro na assinatura com atributo: {ex.Message}");
            }
        }

        /// <summary>
        /// Blocking form of the company-plus-certificate overload.
        /// </summary>
        public RespostaAssinaturaSdk AssinarDocumentoComAtributoSync(string cnpjEmpresa, string cnpjCertificado, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null)
        {
            return Task.Run(() => AssinarDocumentoComAtributo(cnpjEmpresa, cnpjCertificado, xml, tagParaAssinar, atributoReferencia, depoisDaTag)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Blocking form of the custom-algorithm overload.
        /// </summary>
        public RespostaAssinaturaSdk AssinarDocumentoComAtributoAlgoritmoCustomizadoSync(string cnpjEmpresa, string cnpjCertificado, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null)
        {
            return Task.Run(() => AssinarDocumentoComAtributoAlgoritmoCustomizado(cnpjEmpresa, cnpjCertificado, xml, tagParaAssinar, atributoReferencia, depoisDaTag)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Differs from the company-plus-certificate overload only on the local branch. The HSM
        /// branch ignores the custom algorithms and signs exactly as the other attribute overloads
        /// do.
        /// </summary>
        public async Task<RespostaAssinaturaSdk> AssinarDocumentoComAtributoAlgoritmoCustomizado(string cnpjEmpresa, string cnpjCertificado, string xml, string tagParaAssinar, string atributoReferencia, string depoisDaTag = null)
        {
            try
            {
                _logger?.Info("Assinando documento com atributo");

                var respostaCertificado = await _sdkConsultaCertificado
                   .ConsultarCertificadoApiComStore(cnpjEmpresa, cnpjCertificado)
                   .ConfigureAwait(false);

                if (!respostaCertificado.Sucesso)
                {
                    return _resposta.MontarRetornoAssinaturaErro(
                        $"Ocorreu um erro na assinatura com atributo: {respostaCertificado.Erro}");
                }

                var documentoAssinado = string.Empty;

                if (_gerenciadorCertificado.UtilizaHsm(respostaCertificado.RespostaSdk))
                {
                    var repostaHsm = await AssinarDocumentoHsm(respostaCertificado, xml, tagParaAssinar, atributoReferencia)
                                                        .ConfigureAwait(false);

                    if (!repostaHsm.Sucesso)
                    {
                        return _resposta.MontarRetornoAssinaturaErro(repostaHsm.Erro);
                    }

                    documentoAssinado = repostaHsm.DocumentoAssinado;
                }
                else
                {
                    // Both trailing arguments are the W3C Exclusive XML Canonicalization
                    // identifier; which algorithm parameters they fill is decided by
                    // AssinaturaComAtributo.
                    documentoAssinado = AssinaturaComAtributo.AssinarDocumentoComAtributoAlgoritmoCustomizado(
                        respostaCertificado.RespostaSdk.CertificadoX509, xml, tagParaAssinar, atributoReferencia, depoisDaTag,
                        "http://www.w3.org/2001/10/xml-exc-c14n#", "http://www.w3.org/2001/10/xml-exc-c14n#");
                }

                _logger?.Info("Assinatura do documento com atributo finalizada com sucesso");

                return _resposta.MontarRetornoAssinatura(documentoAssinado);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na assinatura com atributo: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoAssinaturaErro($"Ocorreu um erro na assinatura com atributo: {ex.Message}");
            }
        }

        /// <summary>
        /// Signs without a reference attribute, and tagParaAssinar may be null. The lookup matches
        /// the certificate overload of the attribute signer.
        /// </summary>
        public async Task<RespostaAssinaturaSdk> AssinarDocumentoSemAtributo(X509Certificate2 certificado, string xml, string tagParaAssinar = null)
        {
            try
            {
                _logger?.Info("Assinando documento sem atributo");

                var cnpjCertificado = certificado.PegarCnpj();

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoSemHsmPorCnpjCertificado(cnpjCertificado)
                    .ConfigureAwait(false);

                if (!respostaCertificado.Sucesso)
                {
                    return _resposta.MontarRetornoAssinaturaErro(
                        $"Ocorreu um erro na assinatura sem atributo: {respostaCertificado.Erro}");
                }

                var documentoAssinado = string.Empty;

                if (_gerenciadorCertificado.UtilizaHsm(respostaCertificado.RespostaSdk))
                {

                    // atributoReferencia stays null, so the HSM filter is always '' here even when
                    // a tag is given; the tag still drives the Signature relocation for the legacy
                    // NFS-e product.
                    var repostaHsm = await AssinarDocumentoHsm(respostaCertificado, xml, tagParaAssinar)
                                                        .ConfigureAwait(false);

                    if (!repostaHsm.Sucesso)
                    {
                        return _resposta.MontarRetornoAssinaturaErro(repostaHsm.Erro);
                    }

                    documentoAssinado = repostaHsm.DocumentoAssinado;
                }
                else
                {
                    // The local signer receives the tag as given, null included.
                    documentoAssinado = AssinaturaSemAtributo.AssinarDocumentoSemAtributo(respostaCertificado.RespostaSdk.CertificadoX509, xml, tagParaAssinar);
                }

                _logger?.Info("Assinatura do documento sem atributo finalizada com sucesso");

                return _resposta.MontarRetornoAssinatura(documentoAssinado);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na assinatura sem atributo: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoAssinaturaErro($"Ocorreu um erro na assinatura sem atributo: {ex.Message}");
            }
        }

        public RespostaAssinaturaSdk AssinarDocumentoSemAtributoSync(X509Certificate2 certificado, string xml, string tagParaAssinar = null)
        {
            return Task.Run(() => AssinarDocumentoSemAtributo(certificado, xml, tagParaAssinar)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Company CNPJ variant, using ConsultarCertificadoSemHsmPorCnpj.
        /// </summary>
        public async Task<RespostaAssinaturaSdk> AssinarDocumentoSemAtributo(string cnpjEmpresa, string xml, string tagParaAssinar = null)
        {
            try
            {
                _logger?.Info("Assinando documento sem atributo");

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoSemHsmPorCnpj(cnpjEmpresa)
                    .ConfigureAwait(false);

                if (!respostaCertificado.Sucesso)
                {
                    return _resposta.MontarRetornoAssinaturaErro(
                        $"Ocorreu um erro na assinatura sem atributo: {respostaCertificado.Erro}");
                }

                var documentoAssinado = string.Empty;

                if (_gerenciadorCertificado.UtilizaHsm(respostaCertificado.RespostaSdk))
                {
                    var repostaHsm = await AssinarDocumentoHsm(respostaCertificado, xml, tagParaAssinar)
                                                        .ConfigureAwait(false);

                    if (!repostaHsm.Sucesso)
                    {
                        return _resposta.MontarRetornoAssinaturaErro(repostaHsm.Erro);
                    }

                    documentoAssinado = repostaHsm.DocumentoAssinado;
                }
                else
                {
                    documentoAssinado = AssinaturaSemAtributo.AssinarDocumentoSemAtributo(respostaCertificado.RespostaSdk.CertificadoX509, xml, tagParaAssinar);
                }

                _logger?.Info("Assinatura do documento sem atributo finalizada com sucesso");

                return _resposta.MontarRetornoAssinatura(documentoAssinado);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na assinatura sem atributo: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoAssinaturaErro($"Ocorreu um erro na assinatura sem atributo: {ex.Message}");
            }
        }

        public RespostaAssinaturaSdk AssinarDocumentoSemAtributoSync(string cnpjEmpresa, string xml, string tagParaAssinar = null)
        {
            return Task.Run(() => AssinarDocumentoSemAtributo(cnpjEmpresa, xml, tagParaAssinar)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Company-plus-certificate variant through ConsultarCertificadoApiComStore, with the
        /// success check inverted as in the attribute overload.
        /// </summary>
        public async Task<RespostaAssinaturaSdk> AssinarDocumentoSemAtributo(string cnpjEmpresa, string cnpjCertificado, string xml, string tagParaAssinar = null)
        {
            try
            {
                _logger?.Info("Assinando documento sem atributo");

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoApiComStore(cnpjEmpresa, cnpjCertificado)
                    .ConfigureAwait(false);

                if (respostaCertificado.Sucesso)
                {
                    var documentoAssinado = string.Empty;

                    if (_gerenciadorCertificado.UtilizaHsm(respostaCertificado.RespostaSdk))
                    {
                        var repostaHsm = await AssinarDocumentoHsm(respostaCertificado, xml, tagParaAssinar)
                                                                                .ConfigureAwait(false);

                        if (!repostaHsm.Sucesso)
                        {
                            return _resposta.MontarRetornoAssinaturaErro(repostaHsm.Erro);
                        }

                        documentoAssinado = repostaHsm.DocumentoAssinado;
                    }
                    else
                    {
                        documentoAssinado = AssinaturaSemAtributo.AssinarDocumentoSemAtributo(respostaCertificado.RespostaSdk.CertificadoX509, xml, tagParaAssinar);
                    }

                    _logger?.Info("Assinatura do documento sem atributo finalizada com sucesso");

                    return _resposta.MontarRetornoAssinatura(documentoAssinado);
                }

                return _resposta.MontarRetornoAssinaturaErro(
                    $"Ocorreu um erro na assinatura sem atributo: {respostaCertificado.Erro}");
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na assinatura sem atributo: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoAssinaturaErro($"Ocorreu um erro na assinatura sem atributo: {ex.Message}");
            }
        }

        /// <summary>
        /// Blocking form of the company-plus-certificate unsigned-attribute overload.
        /// </summary>
        public RespostaAssinaturaSdk AssinarDocumentoSemAtributoSync(string cnpjEmpresa, string cnpjCertificado, string xml, string tagParaAssinar = null)
        {
            return Task.Run(() => AssinarDocumentoSemAtributo(cnpjEmpresa, cnpjCertificado, xml, tagParaAssinar)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The NFCom overload takes no tag. On the HSM path that gives the filter '' and skips the
        /// Signature relocation; locally a dedicated AssinarDocumentoNFComSemAtributo does the
        /// signing.
        /// </summary>
        public async Task<RespostaAssinaturaSdk> AssinarDocumentoNFComSemAtributo(string cnpjEmpresa, string xml)
        {
            try
            {
                _logger?.Info("Assinando documento sem atributo");

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoSemHsmPorCnpj(cnpjEmpresa)
                    .ConfigureAwait(false);

                if (!respostaCertificado.Sucesso)
                {
                    return _resposta.MontarRetornoAssinaturaErro(
                        $"Ocorreu um erro na assinatura sem atributo: {respostaCertificado.Erro}");
                }

                var documentoAssinado = string.Empty;

                if (_gerenciadorCertificado.UtilizaHsm(respostaCertificado.RespostaSdk))
                {
                    var repostaHsm = await AssinarDocumentoHsm(respostaCertificado, xml)
                                                        .ConfigureAwait(false);

                    if (!repostaHsm.Sucesso)
                    {
                        return _resposta.MontarRetornoAssinaturaErro(repostaHsm.Erro);
                    }

                    documentoAssinado = repostaHsm.DocumentoAssinado;
                }
                else
                {
                    documentoAssinado = AssinaturaSemAtributo.AssinarDocumentoNFComSemAtributo(respostaCertificado.RespostaSdk.CertificadoX509, xml);
                }

                _logger?.Info("Assinatura do documento sem atributo finalizada com sucesso");

                return _resposta.MontarRetornoAssinatura(documentoAssinado);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na assinatura sem atributo: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoAssinaturaErro($"Ocorreu um erro na assinatura sem atributo: {ex.Message}");
            }
        }

        public RespostaAssinaturaSdk AssinarDocumentoNFComSemAtributoSync(string cnpjEmpresa, string xml)
        {
            return Task.Run(() => AssinarDocumentoNFComSemAtributo(cnpjEmpresa, xml)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// SOAP signing never calls UtilizaHsm: it always signs locally with
        /// RespostaSdk.CertificadoX509. The certificate is resolved through
        /// ConsultarCertificadoComStorePorCnpjCertificado, a different query from the one the
        /// attribute overloads use.
        /// </summary>
        public async Task<RespostaAssinaturaSdk> AssinarDocumentoSoap(X509Certificate2 certificado, string xml)
        {
            try
            {
                _logger?.Info("Assinando documento no padrão Soap");

                var cnpjCertificado = certificado.PegarCnpj();

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoComStorePorCnpjCertificado(cnpjCertificado)
                    .ConfigureAwait(false);

                if (!respostaCertificado.Sucesso)
                {
                    return _resposta.MontarRetornoAssinaturaErro(
                        $"Ocorreu um erro na assinatura Soap: {respostaCertificado.Erro}");
                }

                var documentoAssinado = AssinaturaSoap.AssinarSoap(respostaCertificado.RespostaSdk.CertificadoX509, xml);

                _logger?.Info("Assinatura do documento no padrão Soap finalizada com sucesso");

                return _resposta.MontarRetornoAssinatura(documentoAssinado);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na assinatura Soap: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoAssinaturaErro($"Ocorreu um erro na assinatura Soap: {ex.Message}");
            }
        }

        public RespostaAssinaturaSdk AssinarDocumentoSoapSync(X509Certificate2 certificado, string xml)
        {
            return Task.Run(() => AssinarDocumentoSoap(certificado, xml)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// This company CNPJ lookup uses ConsultarCertificadoPorCnpj, not the SemHsm query of the
        /// other company CNPJ overloads.
        /// </summary>
        public async Task<RespostaAssinaturaSdk> AssinarDocumentoSoap(string cnpjEmpresa, string xml)
        {
            try
            {
                _logger?.Info("Assinando documento no padrão Soap");

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoPorCnpj(cnpjEmpresa)
                    .ConfigureAwait(false);

                if (!respostaCertificado.Sucesso)
                {
                    return _resposta.MontarRetornoAssinaturaErro(
                        $"Ocorreu um erro na assinatura Soap: {respostaCertificado.Erro}");
                }

                var documentoAssinado = AssinaturaSoap.AssinarSoap(respostaCertificado.RespostaSdk.CertificadoX509, xml);

                _logger?.Info("Assinatura do documento no padrão Soap finalizada com sucesso");

                return _resposta.MontarRetornoAssinatura(documentoAssinado);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na assinatura Soap: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoAssinaturaErro($"Ocorreu um erro na assinatura Soap: {ex.Message}");
            }
        }

        public RespostaAssinaturaSdk AssinarDocumentoSoapSync(string cnpjEmpresa, string xml)
        {
            return Task.Run(() => AssinarDocumentoSoap(cnpjEmpresa, xml)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Company-plus-certificate variant; the lookup matches the other two-CNPJ overloads.
        /// </summary>
        public async Task<RespostaAssinaturaSdk> AssinarDocumentoSoap(string cnpjEmpresa, string cnpjCertificado, string xml)
        {
            try
            {
                _logger?.Info("Assinando documento no padrão Soap");

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoApiComStore(cnpjEmpresa, cnpjCertificado)
                    .ConfigureAwait(false);

                if (!respostaCertificado.Sucesso)
                {
                    return _resposta.MontarRetornoAssinaturaErro(
                        $"Ocorreu um erro na assinatura Soap: {respostaCertificado.Erro}");
                }

                var documentoAssinado = AssinaturaSoap.AssinarSoap(respostaCertificado.RespostaSdk.CertificadoX509, xml);

                _logger?.Info("Assinatura do documento no padrão Soap finalizada com sucesso");

                return _resposta.MontarRetornoAssinatura(documentoAssinado);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na assinatura Soap: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoAssinaturaErro($"Ocorreu um erro na assinatura Soap: {ex.Message}");
            }
        }

        public RespostaAssinaturaSdk AssinarDocumentoSoapSync(string cnpjEmpresa, string cnpjCertificado, string xml)
        {
            return Task.Run(() => AssinarDocumentoSoap(cnpjEmpresa, cnpjCertificado, xml)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the text. On the HSM path the result is the Base64 of the
        /// bytes the HSM returns; locally it is whatever string GeracaoHash.GerarHash returns. For
        /// the text abc, the bytes hashed are 61 62 63 on either path.
        /// </summary>
        public async Task<RespostaHashSdk> GerarHash(X509Certificate2 certificado, string valor)
        {
            try
            {
                _logger?.Info("Gerando hash para o valor informado");

                var cnpjCertificado = certificado.PegarCnpj();

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoSemHsmPorCnpjCertificado(cnpjCertificado)
                    .ConfigureAwait(false);

                if (!respostaCertificado.Sucesso)
                {
                    return _resposta.MontarRetornoHashErro(
                        $"Ocorreu um erro na geração do hash: {respostaCertificado.Erro}");
                }

                var valorHash = string.Empty;

                if (_gerenciadorCertificado.UtilizaHsm(respostaCertificado.RespostaSdk))
                {
                    // The text is encoded as UTF-8, so every character is kept in the hashed
                    // bytes.
                    var respostaHsm = await GerarHashHsm(respostaCertificado, System.Text.Encoding.UTF8.GetBytes(valor))
                                                        .ConfigureAwait(false);

                    if (!respostaHsm.Sucesso)
                    {
                        return _resposta.MontarRetornoHashErro(respostaHsm.Erro);
                    }

                    valorHash = respostaHsm.ValorHash;
                }
                else
                {
                    // The local branch encodes the text the same way as the HSM branch, so both
                    // paths hash identical bytes.
                    valorHash = GeracaoHash.GerarHash(respostaCertificado.RespostaSdk.CertificadoX509, System.Text.Encoding.UTF8.GetBytes(valor));
                }

                _logger?.Info("Geração do Hash para o valor informado finalizada com sucesso");

                return _resposta.MontarRetornoHash(valorHash);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na geração do hash: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoHashErro($"Ocorreu um erro na geração do hash para o valor informado: {ex.Message}");
            }
        }

        public RespostaHashSdk GerarHashSync(X509Certificate2 certificado, string valor)
        {
            return Task.Run(() => GerarHash(certificado, valor)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The bytes are hashed as given, with no encoding step; the lookup is the same as in the
        /// text overload.
        /// </summary>
        public async Task<RespostaHashSdk> GerarHash(X509Certificate2 certificado, byte[] valor)
        {
            try
            {
                _logger?.Info("Gerando hash para o valor informado");

                var cnpjCertificado = certificado.PegarCnpj();

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoSemHsmPorCnpjCertificado(cnpjCertificado)
                    .ConfigureAwait(false);

                if (!respostaCertificado.Sucesso)
                {
                    return _resposta.MontarRetornoHashErro(
                        $"Ocorreu um erro na geração do hash: {respostaCertificado.Erro}");
                }

                var valorHash = string.Empty;

                if (_gerenciadorCertificado.UtilizaHsm(respostaCertificado.RespostaSdk))
                {
                    var respostaHsm = await GerarHashHsm(respostaCertificado, valor)
                                                         .ConfigureAwait(false);

                    if (!respostaHsm.Sucesso)
                    {
                        return _resposta.MontarRetornoHashErro(respostaHsm.Erro);
                    }

                    valorHash = respostaHsm.ValorHash;
                }
                else
                {
                    valorHash = GeracaoHash.GerarHash(respostaCertificado.RespostaSdk.CertificadoX509, valor);
                }

                _logger?.Info("Geração do Hash para o valor informado finalizada com sucesso");

                return _resposta.MontarRetornoHash(valorHash);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na geração do hash: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoHashErro($"Ocorreu um erro na geração do hash para o valor informado: {ex.Message}");
            }
        }

        public RespostaHashSdk GerarHashSync(X509Certificate2 certificado, byte[] valor)
        {
            return Task.Run(() => GerarHash(certificado, valor)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Company CNPJ text variant; the lookup uses ConsultarCertificadoSemHsmPorCnpj.
        /// </summary>
        public async Task<RespostaHashSdk> GerarHash(string cnpjEmpresa, string valor)
        {
            try
            {
                _logger?.Info("Gerando hash para o valor informado");

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoSemHsmPorCnpj(cnpjEmpresa)
                    .ConfigureAwait(false);

                if (!respostaCertificado.Sucesso)
                {
                    return _resposta.MontarRetornoHashErro(
                        $"Ocorreu um erro na geração do hash: {respostaCertificado.Erro}");
                }

                var valorHash = string.Empty;

                if (_gerenciadorCertificado.UtilizaHsm(respostaCertificado.RespostaSdk))
                {
                    var respostaHsm = await GerarHashHsm(respostaCertificado, System.Text.Encoding.UTF8.GetBytes(valor))
                                                         .ConfigureAwait(false);

                    if (!respostaHsm.Sucesso)
                    {
                        return _resposta.MontarRetornoHashErro(respostaHsm.Erro);
                    }

                    valorHash = respostaHsm.ValorHash;
                }
                else
                {
                    valorHash = GeracaoHash.GerarHash(respostaCertificado.RespostaSdk.CertificadoX509, System.Text.Encoding.UTF8.GetBytes(valor));
                }

                _logger?.Info("Geração do Hash para o valor informado finalizada com sucesso");

                return _resposta.MontarRetornoHash(valorHash);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na geração do hash: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoHashErro($"Ocorreu um erro na geração do hash para o valor informado: {ex.Message}");
            }
        }

        public RespostaHashSdk GerarHashSync(string cnpjEmpresa, string valor)
        {
            return Task.Run(() => GerarHash(cnpjEmpresa, valor)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Company CNPJ byte variant.
        /// </summary>
        public async Task<RespostaHashSdk> GerarHash(string cnpjEmpresa, byte[] valor)
        {
            try
            {
                _logger?.Info("Gerando hash para o valor informado");

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoSemHsmPorCnpj(cnpjEmpresa)
                    .ConfigureAwait(false);

                if (!respostaCertificado.Sucesso)
                {
                    return _resposta.MontarRetornoHashErro(
                        $"Ocorreu um erro na geração do hash: {respostaCertificado.Erro}");
                }

                var valorHash = string.Empty;

                if (_gerenciadorCertificado.UtilizaHsm(respostaCertificado.RespostaSdk))
                {
                    var respostaHsm = await GerarHashHsm(respostaCertificado, valor);

                    if (!respostaHsm.Sucesso)
                    {
                        return _resposta.MontarRetornoHashErro(respostaHsm.Erro);
                    }

                    valorHash = respostaHsm.ValorHash;
                }
                else
                {
                    valorHash = GeracaoHash.GerarHash(respostaCertificado.RespostaSdk.CertificadoX509, valor);
                }

                _logger?.Info("Geração do Hash para o valor informado finalizada com sucesso");

                return _resposta.MontarRetornoHash(valorHash);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na geração do hash: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoHashErro($"Ocorreu um erro na geração do hash para o valor informado: {ex.Message}");
            }
        }

        public RespostaHashSdk GerarHashSync(string cnpjEmpresa, byte[] valor)
        {
            return Task.Run(() => GerarHash(cnpjEmpresa, valor)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Company-plus-certificate hashing exists only in a byte[] form; the lookup uses
        /// ConsultarCertificadoApiComStore.
        /// </summary>
        public async Task<RespostaHashSdk> GerarHash(string cnpjEmpresa, string cnpjCertificado, byte[] valor)
        {
            try
            {
                _logger?.Info("Gerando hash para o valor informado");

                var respostaCertificado = await _sdkConsultaCertificado
                    .ConsultarCertificadoApiComStore(cnpjEmpresa, cnpjCertificado)
                    .ConfigureAwait(false);

                if (!respostaCertificado.Sucesso)
                {
                    return _resposta.MontarRetornoHashErro(
                        $"Ocorreu um erro na geração do hash: {respostaCertificado.Erro}");
                }

                var valorHash = string.Empty;

                if (_gerenciadorCertificado.UtilizaHsm(respostaCertificado.RespostaSdk))
                {
                    var respostaHsm = await GerarHashHsm(respostaCertificado, valor)
                                                    .ConfigureAwait(false);

                    if (!respostaHsm.Sucesso)
                    {
                        return _resposta.MontarRetornoHashErro(respostaHsm.Erro);
                    }

                    valorHash = respostaHsm.ValorHash;
                }
                else
                {
                    valorHash = GeracaoHash.GerarHash(respostaCertificado.RespostaSdk.CertificadoX509, valor);
                }

                _logger?.Info("Geração do Hash para o valor informado finalizada com sucesso");

                return _resposta.MontarRetornoHash(valorHash);
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na geração do hash: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoHashErro($"Ocorreu um erro na geração do hash para o valor informado: {ex.Message}");
            }
        }

        public RespostaHashSdk GerarHashSync(string cnpjEmpresa, string cnpjCertificado, byte[] valor)
        {
            return Task.Run(() => GerarHash(cnpjEmpresa, cnpjCertificado, valor)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Signs through the HSM in a fixed order: build the filter and re-serialize the XML, fetch
        /// credentials, prepend the declaration, sign with ChaveSenha and ChaveCertificado, strip
        /// the declaration, then relocate Signature for the legacy NFS-e product. When the named
        /// tag does not exist, it returns the input xml through the same builder used for signed
        /// results, without signing it.
        /// </summary>
        private async Task<RespostaAssinaturaSdk> AssinarDocumentoHsm(RespostaCertificadoSdk certificado, string xml, string tagParaAssinar = null, string atributoReferencia = null)
        {
            try
            {
                _logger?.Info("Assinando documento via hsm");

                var filtro = string.Empty;

                // Parsing happens before credentials are fetched, so malformed XML fails without
                // calling the credential source; the parse exception lands in the generic catch.
                var documento = MontarDocumentoEFiltroAssinatura(xml, ref filtro, tagParaAssinar, atributoReferencia);

                // This value is set only when tag and attribute are both given and no element with
                // that name is found.
                if (filtro == "INVALIDO")
                {
                    return _resposta.MontarRetornoAssinatura(xml); ;
                }

                var credenciais = await _credenciaisHsm.ObterCredenciaisHsm()
                                                       .ConfigureAwait(false);

                // XDocument.ToString omits the XML declaration, so it is added back here before
                // the document goes to the HSM signer.
                documento = MontarDocumento(documento);

                var documentoAssinado = AssinaturaHsm.AssinarHsm(
                    documento,
                    certificado.RespostaSdk.ChaveSenha,
                    certificado.RespostaSdk.ChaveCertificado,
                    filtro,
                    credenciais);

                // Removes the declaration added above; this applies only if the signer's output
                // contains it exactly as in _codificacaoUTF8.
                documentoAssinado = ReposicionarTagSignature(documentoAssinado);

                // Runs after the declaration is removed, on the signed text.
                documentoAssinado = CorrigirLocalTagAssinaturaParaNFSe(documentoAssinado, tagParaAssinar);

                _logger?.Info("Assinatura via hsm finalizada com sucesso");

                return _resposta.MontarRetornoAssinatura(documentoAssinado);
            }
            catch (DinamoException ex)
            {
                _logger?.Error($"Ocorreu um erro na assinatura via hsm: {ex.Message} - {ex.StackTrace} - {xml}");

                return _resposta.MontarRetornoAssinaturaErro(
                    $"ERRO_HSM - Ocorreu um erro na assinatura via hsm");
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na assinatura via hsm: {ex.Message} - {ex.StackTrace} - {xml}");

                return _resposta.MontarRetornoAssinaturaErro(
                    $"Ocorreu um erro na assinatura via hsm - {ex.Message}");
            }
        }

        /// <summary>
        /// Fetches credentials, then asks the HSM for a hash over the bytes, passing ChaveSenha and
        /// the credentials. The returned bytes become Base64 text; for example, the three bytes 01
        /// 02 03 become AQID.
        /// </summary>
        private async Task<RespostaHashSdk> GerarHashHsm(RespostaCertificadoSdk certificado, byte[] valor)
        {
            try
            {
                _logger?.Info("Gerando hash via hsm");

                var credenciais = await _credenciaisHsm.ObterCredenciaisHsm()
                                          .ConfigureAwait(false);

                var hashGerado = AssinaturaHsm.GerarHashHsm(valor, certificado.RespostaSdk.ChaveSenha, credenciais);

                _logger?.Info("Hash via hsm gerado com sucesso");

                return _resposta.MontarRetornoHash(Convert.ToBase64String(hashGerado));
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na geração do Hash via hsm: {ex.Message} - {ex.StackTrace}");

                return _resposta.MontarRetornoHashErro($"Ocorreu um erro na geração do Hash via hsm: {ex.Message}");
            }
        }


        /// <summary>
        /// Parses the XML and returns it re-serialized without indentation and without its
        /// declaration, setting filtro through ref. With a tag and an attribute, the filter is
        /// namespace|tag|attribute value. For example, an element InfNfse in namespace urn:x with
        /// Id="A1", called with tag InfNfse and attribute Id, gives urn:x|InfNfse|A1.
        /// </summary>
        private string MontarDocumentoEFiltroAssinatura(string xmlDocumento, ref string filtro, string tagParaAssinar = null, string atributoReferencia = null)
        {
            var xml = XDocument.Parse(xmlDocumento);

            // Both names are required; with only one, the else branch applies and no element
            // lookup occurs.
            if (!string.IsNullOrEmpty(tagParaAssinar) && !string.IsNullOrEmpty(atributoReferencia))
            {
                var tagAssinatura = xml.FindElementByName(tagParaAssinar);

                if (tagAssinatura == null)
                {
                    filtro = "INVALIDO";

                    return xml.ToString(SaveOptions.DisableFormatting);
                }

                // A missing attribute leaves the last field empty, as in urn:x|InfNfse|.
                var idInfNFSe = tagAssinatura?.FindAttributeByName(atributoReferencia)?.Value;

                // An element with no namespace gives an empty first field, as in |InfNfse|A1.
                var namespaceTagAssinatura = tagAssinatura?.Name?.Namespace?.ToString();

                // The middle field is the caller's tagParaAssinar string, not the element name as
                // written in the document.
                filtro = $"{namespaceTagAssinatura}|{tagParaAssinar}|{idInfNFSe}";

                _logger?.Debug($"Filtro assinatura via hsm montado com sucesso: {filtro}");
            }
            else
            {
                // The literal two single quotes, used whenever tag or attribute is missing.
                filtro = "''";
            }

            return xml.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Removes every exact occurrence of _codificacaoUTF8 from the text; no element is moved
        /// here. Being internal static, it needs no instance.
        /// </summary>
        internal static string ReposicionarTagSignature(string documentoAssinado)
        {
            return documentoAssinado.Replace(_codificacaoUTF8, string.Empty);
        }

        /// <summary>
        /// Prepends the declaration and Environment.NewLine, which is CRLF on Windows and LF
        /// elsewhere; removing the declaration later leaves any line break that follows it.
        /// </summary>
        internal static string MontarDocumento(string documentoAssinado)
        {
            return $"{_codificacaoUTF8}{Environment.NewLine}{documentoAssinado}";
        }

        /// <summary>
        /// Moves the Signature element so that it follows the signed element, for the legacy NFS-e
        /// product only. It compares the sibling after the target with Signature, and if they
        /// differ, it relocates the Signature found among the root's top-level children.
        /// </summary>
        private string CorrigirLocalTagAssinaturaParaNFSe(string documentoAssinado, string tagParaAssinar = null)
        {
            var nomeTagAssinatura = "Signature";

            // Runs only for the legacy NFS-e product type with a non-empty tag; otherwise the
            // signed text is returned untouched and unparsed.
            if (!string.IsNullOrEmpty(tagParaAssinar) && _configuracao.TipoProduto == TipoProduto.LegadoNFSe)
            {
                var xml = XDocument.Parse(documentoAssinado);

                try
                {
                    var elementoEncontrado = xml.FindElementByName(tagParaAssinar);

                    // Only the element right after the target among its siblings is checked; if it
                    // is already Signature, nothing moves.
                    var tagAssinatura = elementoEncontrado?.ElementsAfterSelf()?.FirstOrDefault();

                    if (tagAssinatura?.Name?.LocalName != nomeTagAssinatura)
                    {
                        _logger?.Debug($"Corrigindo local da assinatura para ficar após a tag {tagParaAssinar}");

                        // The search starts at the root's first child and looks only at its
                        // following siblings, so a Signature nested deeper or sitting as the first
                        // child is not found. The null result then makes the next step throw, and
                        // the empty catch absorbs it.
                        var assinatura = (XElement)xml.Root.FirstNode;

                        assinatura = assinatura?.ElementsAfterSelf()?.FirstOrDefault(x => x.Name.LocalName == nomeTagAssinatura);

                        // Remove comes before AddAfterSelf because adding an element that still
                        // has a parent would copy it. For <Rps><InfRps/><X/><Signature/></Rps>
                        // with tag InfRps, the result is <Rps><InfRps/><Signature/><X/></Rps>.
                        assinatura.Remove();

                        elementoEncontrado.AddAfterSelf(assinatura);
                    }
                }
                catch (Exception)
                {
                }

                // Also reached after a swallowed exception, in which case the parsed document is
                // returned without the move, serialized without indentation.
                return xml.ToString(SaveOptions.DisableFormatting);
            }

            // Other product types and calls without a tag keep the signer's output exactly.
            return documentoAssinado;
        }
    }
}
