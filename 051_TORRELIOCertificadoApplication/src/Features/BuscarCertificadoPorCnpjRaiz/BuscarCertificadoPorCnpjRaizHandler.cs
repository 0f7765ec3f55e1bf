/*
 * Looks up the active certificate of a CNPJ root. The root is turned into a base-43 number and
 * matched against CnpjBase together with Ativo. The record is mapped to the DTO and, when PFX
 * bytes exist, opened as an X509 certificate to fill the encrypted fields. Failures come back as
 * the Exception side of Result.
 */
using AutoMapper;
using MediatR;
using TORRELIO.Certificado.Application.Dto.BuscarCertificadoPorCnpj;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;
using TORRELIO.MicroServico.Base.Criptografia;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Logs;
using TORRELIO.Certificado.Base.Configuracoes;
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificadoPorCnpjRaiz;

public class BuscarCertificadoPorCnpjRaizHandler : IRequestHandler<BuscarCertificadoPorCnpjRaizCommand, Result<Exception, BuscarCertificadoPorCnpjDto>>
{
    private readonly ISpaceLog _logger;
    private readonly ICertificadoRepository _repositorioCertificado;
    private readonly ICertificadoEmpresaRepository _repositorioCertificadoEmpresa;
    private readonly IMediator _mediator;
    private readonly ConfiguracoesHsm _configuracaoHsm;
    private readonly ICriptografiaAES _criptografiaAES;
    private readonly IMapper _mapper;

    public BuscarCertificadoPorCnpjRaizHandler(ISpaceLog logger, ICertificadoRepository repositorioCertificado, ICertificadoEmpresaRepository repositorioCertificadoEmpresa,
        IMediator mediator, ConfiguracoesHsm configuracaoHsm, ICriptografiaAES criptografiaAES, IMapper mapper)
    {
        _logger = logger;
        _repositorioCertificado = repositorioCertificado;
        _repositorioCertificadoEmpresa = repositorioCertificadoEmpresa;
        _mediator = mediator;
        _configuracaoHsm = configuracaoHsm;
        _criptografiaAES = criptografiaAES;
        _mapper = mapper;
    }

    public async Task<Result<Exception, BuscarCertificadoPorCnpjDto>> Handle(BuscarCertificadoPorCnpjRaizCommand request, CancellationToken cancellationToken)
    {
        try
        {
            _logger?.Informacao($"Buscando vinculo de empresa e certificado pelo Cnpj Raiz {request.CnpjRaizEmpresa} ");

            //Monta Cnpj Raiz
            // Letters are upper-cased as the Cnpj type stores them, so "1122233a" is the root
            // "1122233A" and not a value of 43 or more.
            var cnpjBase = AlfanumericoParaLong(request.CnpjRaizEmpresa.ToUpperInvariant().PadLeft(8, '0'));

            //Busca do Certificado no Database
            var certificadoDigitalBanco = await _repositorioCertificado.BuscarAsync(x => x.CnpjBase == cnpjBase && x.Ativo);
            // Order and check digits are not compared, so the match rests on root and Ativo alone;
            // a null success means no active certificate under that root.
            if (certificadoDigitalBanco.IsFailure)
                return new BusinessException(message: $"Ocorreu um erro ao buscar o certificado vinculado a empresa de Cnpj Raiz {request.CnpjRaizEmpresa} no banco de dados: {certificadoDigitalBanco.Failure}");

            if (certificadoDigitalBanco.Success == null)
                return new NotFoundException("Certificado no banco");

            // The mapper leaves CertificadoCriptografado unset, so it is filled only by
            // CriarCertificadoX509.
            var certificado = _mapper.Map<BuscarCertificadoPorCnpjDto>(certificadoDigitalBanco.Success);

            if (PfxExistenteNoBanco(certificado))
                certificado = CriarCertificadoX509(certificado);

            _logger?.Informacao($"Busca de certificado vinculado a empresa de Cnpj {request.CnpjRaizEmpresa} finalizada com sucesso");
            return certificado;
        }
        catch (Exception ex)
        {
            // A null root, an invalid character or an overflow in the conversion all end here, and
            // only the message is returned.
            _logger?.Erro($"Ocorreu um erro na busca dos certificados: {ex.Message} - {ex.StackTrace}");
            return new BusinessException(message: $"Ocorreu um erro na busca dos certificados: {ex.Message}");
        }
    }

    /// <summary>
    /// Opens the stored PFX either as AES-encrypted bytes and password or, on any failure, as plain
    /// bytes with a CriptografiaPadrao password; either way Senha leaves AES-encrypted and both
    /// Base64 fields hold AES-encrypted data.
    /// </summary>
    private BuscarCertificadoPorCnpjDto CriarCertificadoX509(BuscarCertificadoPorCnpjDto certificado)
    {
        X509Certificate2 certX509;
        try
        {
            certX509 = new X509Certificate2(_criptografiaAES.DecryptBytes(certificado.Certificado), _criptografiaAES.DecryptString(certificado.Senha),
            X509KeyStorageFlags.EphemeralKeySet);

            // The stored bytes are already AES-encrypted, so Base64 alone is enough.
            certificado.CertificadoCriptografado = Convert.ToBase64String(certificado.Certificado);
        }
        catch (Exception ex)
        {
            // If this fallback throws too, the exception propagates to the catch in Handle.
            certX509 = new X509Certificate2(certificado.Certificado, CriptografiaPadrao.Descriptografar(certificado.Senha),
            X509KeyStorageFlags.EphemeralKeySet);

            certificado.CertificadoCriptografado = Convert.ToBase64String(_criptografiaAES.EncryptBytes(certificado.Certificado));
            // Callers therefore receive the same AES password format from both branches.
            certificado.Senha = _criptografiaAES.EncryptString(CriptografiaPadrao.Descriptografar(certificado.Senha));
        }
        // Cert content exports only the public certificate, without the private key.
        var cert = certX509.Export(X509ContentType.Cert);
        certificado.CertificadoSemChavePrivadaCriptografado = Convert.ToBase64String(_criptografiaAES.EncryptBytes(cert));

        return certificado;
    }

    //Verifica se o PFX está salvo no banco para virar um CertificadoX509
    private bool PfxExistenteNoBanco(BuscarCertificadoPorCnpjDto certificado)
    {
        // Null and empty arrays both count as no PFX.
        if ((certificado.Certificado?.Length ?? 0) == 0)
            return false;

        return true;
    }

    /// <summary>
    /// Reads the string as base-43 digits, most significant first, using CharToValue for each.
    /// Example: "00000012" stays 0 through the zeros, then gives 1, then 1×43+2 = 45. Eight
    /// characters stay below 43^8, about 1.2e13, so checked overflow only arises for longer input.
    /// From Handle, padding turns an empty root into "00000000", which yields 0.
    /// </summary>
    private static long AlfanumericoParaLong(string valor)
    {
        if (string.IsNullOrWhiteSpace(valor))
            throw new ArgumentException("Valor inválido");

        long resultado = 0;

        for (int i = 0; i < valor.Length; i++)
        {
            int posicao = CharToValue(valor[i]);
            resultado = checked(resultado * 43 + posicao);
        }

        return resultado;
    }

    /// <summary>
    /// 'Z' gives 42, the largest accepted offset.
    /// </summary>
    private static int CharToValue(char c)
    {
        // Offset from '0', so '0'..'9' give 0..9 and 'A' gives 17; characters below '0' or with an
        // offset of 43 or more are rejected here.
        int valor = c - '0';
        if (valor < 0 || valor >= 43)
            throw new ArgumentException($"Caractere inválido para cálculo: {c}");
        return valor;
    }
}
