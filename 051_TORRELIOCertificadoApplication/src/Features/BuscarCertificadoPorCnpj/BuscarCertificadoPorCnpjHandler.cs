/*
 * Answers the CNPJ certificate request with two lookups: first the company–certificate link
 * matched on the CNPJ's base, order and check-digit parts, then the active certificate with that
 * link's IdCertificado. Repository failures, missing rows and thrown exceptions are all returned
 * as exceptions on the failure side of the Result and are never rethrown. A found certificate is
 * mapped to the DTO. When that DTO carries PFX bytes, CriarCertificadoX509 opens the PFX, so the
 * reply holds the AES-encrypted PFX and password plus an AES-encrypted copy of the certificate
 * without its private key.
 */
using MediatR;
using TORRELIO.Certificado.Base.Configuracoes;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;
using TORRELIO.MicroServico.Base.Criptografia;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Domain.TiposDados;
using TORRELIO.Space.Base.Logs;
using System.Security.Cryptography.X509Certificates;
using AutoMapper;
using TORRELIO.Certificado.Application.Dto.BuscarCertificadoPorCnpj;
using TORRELIO.Certificado.Application.Features.BuscarCertificadoPorCnpjRaiz;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificadoPorCnpj
{
    public class BuscarCertificadoPorCnpjHandler : IRequestHandler<BuscarCertificadoPorCnpjCommand, Result<Exception, BuscarCertificadoPorCnpjDto>>
    {
        private readonly ISpaceLog _logger;
        private readonly ICertificadoRepository _repositorioCertificado;
        private readonly ICertificadoEmpresaRepository _repositorioCertificadoEmpresa;
        private readonly IMediator _mediator;
        private readonly ConfiguracoesHsm _configuracaoHsm;
        private readonly ICriptografiaAES _criptografiaAES;
        private readonly IMapper _mapper;

        public BuscarCertificadoPorCnpjHandler(ISpaceLog logger,
            ICertificadoRepository repositorioCertificado,
            ICertificadoEmpresaRepository repositorioCertificadoEmpresa,
            IMediator mediator,
            ConfiguracoesHsm configuracaoHsm,
            ICriptografiaAES criptografiaAES,
            IMapper mapper)
        {
            _logger = logger;
            _repositorioCertificado = repositorioCertificado;
            _repositorioCertificadoEmpresa = repositorioCertificadoEmpresa;
            _mediator = mediator;
            _configuracaoHsm = configuracaoHsm;
            _criptografiaAES = criptografiaAES;
            _mapper = mapper;
        }

        public async Task<Result<Exception, BuscarCertificadoPorCnpjDto>> Handle(BuscarCertificadoPorCnpjCommand request, CancellationToken cancellationToken)
        {
            try
            {
                _logger?.Informacao($"Buscando vinculo de empresa e certificado pelo Cnpj {request.CnpjEmpresa} ");

                // If the Cnpj type throws on this value, as the validator expects for invalid
                // input, the catch below turns the exception into a BadRequest failure.
                Cnpj empresaCnpj = new(request.CnpjEmpresa);

                var certificadoEmpresa = await _repositorioCertificadoEmpresa
                    .BuscarAsync(x=> x.CnpjEmpresaBase == empresaCnpj.Base && x.CnpjEmpresaOrdem == empresaCnpj.Ordem 
                                && x.CnpjEmpresaDV == empresaCnpj.DV);

                // A repository failure and an absent link are reported separately: BadRequest with
                // the repository's failure text for the first, NotFound for the second.
                if (certificadoEmpresa.IsFailure)
                    return new BusinessException(Space.Base.Domain.Exceptions.ErrorCodes.BadRequest,
                    $"Ocorreu um erro ao buscar o vinculo de empresa e certificado pelo Cnpj {request.CnpjEmpresa} no banco de dados: {certificadoEmpresa.Failure}");

                if (certificadoEmpresa.Success is null)
                    return new NotFoundException("Vinculo Certificado e Empresa no banco");

                // Only active certificates match, so a link that points to an inactive certificate
                // ends in NotFound, just like a missing row.
                var certificado = await _repositorioCertificado.BuscarAsync(x => x.Id == certificadoEmpresa.Success.IdCertificado && x.Ativo);

                if (certificado.IsFailure)
                    return new BusinessException(Space.Base.Domain.Exceptions.ErrorCodes.BadRequest, $"Ocorreu um erro ao buscar o certificado vinculado a empresa de Cnpj {request.CnpjEmpresa} no banco de dados: {certificado.Failure}");

                if (certificado.Success is null)
                    return new NotFoundException("Certificado no banco");

                BuscarCertificadoPorCnpjDto certificadoDto = _mapper.Map<BuscarCertificadoPorCnpjDto>(certificado.Success);

                // Without PFX bytes the DTO is returned as mapped, and CertificadoCriptografado
                // stays unset because the mapper ignores it.
                if (PfxExistenteNoBanco(certificadoDto))
                {
                    certificadoDto = CriarCertificadoX509(certificadoDto);
                }

                _logger?.Informacao($"Busca de certificado vinculado a empresa de Cnpj {request.CnpjEmpresa} finalizada com sucesso");

                return certificadoDto;

            }
            catch (Exception ex)
            {
                _logger?.Erro("Ocorreu um erro na busca dos certificados: " + ex.Message + " - " + ex.StackTrace);
                return new BusinessException(Space.Base.Domain.Exceptions.ErrorCodes.BadRequest, "Ocorreu um erro na busca dos certificados: " + ex.Message);
            }
        }

        /// <summary>
        /// Accepts the stored PFX in either of two encodings and always hands it back
        /// AES-encrypted. It first assumes the bytes and the password are both AES-encrypted. Any
        /// exception from that attempt, including a PFX that rejects the password, switches to
        /// reading raw bytes with a password decoded by CriptografiaPadrao. An exception in that
        /// second attempt reaches the catch in Handle.
        /// </summary>
        private BuscarCertificadoPorCnpjDto CriarCertificadoX509(BuscarCertificadoPorCnpjDto certificado)
        {
            X509Certificate2 cert;
            try
            {
                // EphemeralKeySet keeps the private key in memory instead of persisting it to a
                // key store.
                cert = new X509Certificate2(_criptografiaAES.DecryptBytes(certificado.Certificado),
                    _criptografiaAES.DecryptString(certificado.Senha),
                    X509KeyStorageFlags.EphemeralKeySet);

                // The stored bytes are already AES-encrypted, so they are only Base64-encoded, and
                // Senha stays as stored.
                certificado.CertificadoCriptografado = Convert.ToBase64String(certificado.Certificado);
            }
            catch (Exception)
            {
                cert = new X509Certificate2(certificado.Certificado,
                    CriptografiaPadrao.Descriptografar(certificado.Senha),
                    X509KeyStorageFlags.EphemeralKeySet);

                // The raw PFX and the decoded password are re-encrypted with AES, so callers get
                // the same format from both branches.
                certificado.CertificadoCriptografado = Convert.ToBase64String(_criptografiaAES.EncryptBytes(certificado.Certificado));
                certificado.Senha = _criptografiaAES.EncryptString(CriptografiaPadrao.Descriptografar(certificado.Senha));
            }

            // Exports only the certificate in DER form, without the private key; it is then
            // AES-encrypted and Base64-encoded.
            var pubKey = cert.Export(X509ContentType.Cert);
            certificado.CertificadoSemChavePrivadaCriptografado = Convert.ToBase64String(_criptografiaAES.EncryptBytes(pubKey));

            return certificado;
        }

        /// <summary>
        /// A null array and a zero-length array both count as having no PFX.
        /// </summary>
        private bool PfxExistenteNoBanco(BuscarCertificadoPorCnpjDto certificado)
        {
            if (certificado.Certificado == null || certificado.Certificado.Length == 0)
            {
                return false;
            }
            return true;
        }

        private bool VerificaCriptografiaAes(BuscarCertificadoPorCnpjDto dto, out byte[] pfx, out string senha)
        {
            try
            {
                pfx = _criptografiaAES.DecryptBytes(dto.Certificado);
                senha = _criptografiaAES.DecryptString(dto.Senha);

                return true;
            }
            catch
            {
                pfx = null;
                senha = null;
                return false;
            }
        }
    }
}
