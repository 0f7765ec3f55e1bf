/*
 * Looks up the active certificate of one full CNPJ through MediatR. The validator checks the CNPJ
 * with the Cnpj type, and the handler splits it into base, order and check digits, queries the
 * repository and maps the record to the DTO. When PFX bytes are stored, it opens them as an X509
 * certificate to fill the encrypted fields. Failures, including exceptions, come back as the
 * Exception side of Result.
 */
using FluentValidation;
using MediatR;
using TORRELIO.Certificado.Application.Dto.BuscarCertificadoPorCnpjCertificado;
using TORRELIO.Space.Base.Domain.TiposDados;
using TORRELIO.Space.Base.Domain.SharedKernel;
using AutoMapper;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Space.Base.Logs;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using TORRELIO.MicroServico.Base.Criptografia;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificadoPorCnpjCertificado;

public class BuscarCertificadoPorCnpjCertificadoCommand
    : IRequest<Result<Exception, BuscarCertificadoPorCnpjCertificadoDto>>
{
    [Required]
    public string CnpjCertificado { get; set; }
}

public class BuscarCertificadoPorCnpjCertificadoValidator : AbstractValidator<BuscarCertificadoPorCnpjCertificadoCommand>
{
    public BuscarCertificadoPorCnpjCertificadoValidator()
    {
        // Validity is whatever the Cnpj constructor accepts; any exception it throws becomes one
        // validation failure.
        RuleFor(x => x.CnpjCertificado).Custom((valor, context) =>
        {
            try
            {
                _ = new Cnpj(valor);
            }
            catch
            {
                context.AddFailure("O campo Cnpj deve possuir um valor válido");
            }
        });
    }
}

public class BuscarCertificadoPorCnpjCertificadoHandler :
    IRequestHandler<BuscarCertificadoPorCnpjCertificadoCommand, Result<Exception, BuscarCertificadoPorCnpjCertificadoDto>>
{
    private readonly ISpaceLog _logger;
    private readonly ICertificadoRepository _repositorioCertificado;
    private readonly ICriptografiaAES _criptografiaAES;
    private readonly IMapper _mapper;

    public BuscarCertificadoPorCnpjCertificadoHandler(ISpaceLog logger, ICertificadoRepository repositorioCertificado, ICriptografiaAES criptografiaAES, IMapper mapper)
    {
        _logger = logger;
        _repositorioCertificado = repositorioCertificado;
        _criptografiaAES = criptografiaAES;
        _mapper = mapper;
    }

    public async Task<Result<Exception, BuscarCertificadoPorCnpjCertificadoDto>> Handle(BuscarCertificadoPorCnpjCertificadoCommand request, CancellationToken cancellationToken)
    {
        try
        {
            _logger?.Informacao($"Buscando certificado pelo Cnpj {request.CnpjCertificado} ");

            //Monta Cnpj
            Cnpj cnpj = new(request.CnpjCertificado);

            //Busca do Certificado no Database
            var certificadoDigitalBanco = await _repositorioCertificado.BuscarAsync(x => x.CnpjBase == cnpj.Base && x.CnpjOrdem == cnpj.Ordem && x.CnpjDV == cnpj.DV && x.Ativo);
            // Only an active record with the same base, order and check digits counts; a null
            // success means none matched.
            if (certificadoDigitalBanco.IsFailure)
                return new BusinessException(message: $"Ocorreu um erro ao buscar o certificado pelo Cnpj {request.CnpjCertificado} no banco de dados: {certificadoDigitalBanco.Failure}");

            if (certificadoDigitalBanco.Success == null)
                return new NotFoundException("Certificado no banco");

            // The mapper takes Cnpj from CnpjStr and leaves CertificadoCriptografado null, so that
            // field is set only below.
            var certificado = _mapper.Map<BuscarCertificadoPorCnpjCertificadoDto>(certificadoDigitalBanco.Success);


            if (PxfExistenteNoBanco(certificado))
                certificado = CriarCertificadoX509(certificado);

            _logger?.Informacao($"Busca de certificado pelo Cnpj {request.CnpjCertificado} finalizada com sucesso");

            return certificado;
        }
        catch (Exception ex)
        {
            // An invalid CNPJ or a PFX that opens in neither format ends here, logged with its
            // stack trace.
            _logger?.Erro($"Ocorreu um erro na busca dos certificados: {ex.Message} - {ex.StackTrace}");
            return new BusinessException(message: $"Ocorreu um erro na busca dos certificados: {ex.Message}");
        }
    }

    /// <summary>
    /// Opens the stored PFX in one of two formats and normalizes the output: Senha leaves
    /// AES-encrypted, and both Base64 fields hold AES-encrypted data. Requires a non-empty
    /// Certificado.
    /// </summary>
    private BuscarCertificadoPorCnpjCertificadoDto CriarCertificadoX509(BuscarCertificadoPorCnpjCertificadoDto certificado)
    {
        X509Certificate2 certX509;
        try
        {
            // First format: PFX bytes and password both AES-encrypted; EphemeralKeySet keeps the
            // private key in memory, not in a key store.
            certX509 = new X509Certificate2(_criptografiaAES.DecryptBytes(certificado.Certificado), _criptografiaAES.DecryptString(certificado.Senha),
            X509KeyStorageFlags.EphemeralKeySet);

            // The stored bytes are already AES-encrypted, so Base64 alone is enough.
            certificado.CertificadoCriptografado = Convert.ToBase64String(certificado.Certificado);
        }
        catch (Exception ex)
        {
            // Fallback for any failure above: plain PFX bytes with a password in
            // CriptografiaPadrao form; if this also throws, Handle catches it.
            certX509 = new X509Certificate2(certificado.Certificado, CriptografiaPadrao.Descriptografar(certificado.Senha),
            X509KeyStorageFlags.EphemeralKeySet);

            certificado.CertificadoCriptografado = Convert.ToBase64String(_criptografiaAES.EncryptBytes(certificado.Certificado));
            // Callers get the same AES password format from both branches; Certificado itself
            // keeps the plain bytes.
            certificado.Senha = _criptografiaAES.EncryptString(CriptografiaPadrao.Descriptografar(certificado.Senha));

        }
        // X509ContentType.Cert exports only the public certificate, leaving out the private key.
        var cert = certX509.Export(X509ContentType.Cert);
        certificado.CertificadoSemChavePrivadaCriptografado = Convert.ToBase64String(_criptografiaAES.EncryptBytes(cert));

        return certificado;
    }

    //Verifica se o PFX está salvo no banco para virar um CertificadoX509
    private bool PxfExistenteNoBanco(BuscarCertificadoPorCnpjCertificadoDto certificado)
    {
        // Null and zero-length arrays both count as absent, so both return false.
        if ((certificado.Certificado?.Length ?? 0) == 0)
            return false;

        return true;
    }
}
