/*
 * Carries the active certificate found by full CNPJ; AutoMapper fills it from CertificadoVo, then
 * CriarCertificadoX509 may replace Senha and the two Base64 fields when PFX bytes exist.
 */
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Application.Dto.BuscarCertificadoPorCnpjCertificado;

[ExcludeFromCodeCoverage]
public class BuscarCertificadoPorCnpjCertificadoDto
{
    public Guid Id { get; set; }
    public byte[] Certificado { get; set; }
    /// <summary>
    /// Ignored by the mapper, so only CriarCertificadoX509 sets it, as Base64 of the AES-encrypted
    /// PFX.
    /// </summary>
    public string CertificadoCriptografado { get; set; }
    public string CertificadoSemChavePrivadaCriptografado { get; set; }
    public string Senha { get; set; }
    public string NomeAmigavel { get; set; }
    public string Nome { get; set; }
    public DateTime DataExpiracao { get; set; }
    public DateTime? DataAlteracao { get; set; }
    public bool Ativo { get; set; }
    public string Cnpj { get; set; }
    public string ChaveCertificado { get; set; }
    public string ChaveSenha { get; set; }
    public string NumeroSerie { get; set; }
}
