/*
 * Shapes the list of expiring certificates: BuscarCertificadosExpirandoDto wraps
 * CertificadoExpirandoDto items carrying expiry, four alert dates, secrets and linked companies,
 * and CertificadoEmpresaDto pairs a certificate Id with a company CNPJ.
 */
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Application.Dto.BuscarCertificadosExpirando;

[ExcludeFromCodeCoverage]
public class BuscarCertificadosExpirandoDto
{
    public List<CertificadoExpirandoDto> CertificadosExpirando { get; set; }
}

[ExcludeFromCodeCoverage]
public class CertificadoExpirandoDto
{
    public Guid Id { get; set; }
    public byte[] Certificado { get; set; }
    public string NomeAmigavel { get; set; }
    public string Nome { get; set; }
    public string Senha { get; set; }
    public DateTime DataExpiracao { get; set; }
    public DateTime Alerta7Dias { get; set; }
    public DateTime Alerta15Dias { get; set; }
    public DateTime Alerta30Dias { get; set; }
    public DateTime Alerta45Dias { get; set; }
    public DateTime? DataAlteracao { get; set; }
    public bool Ativo { get; set; }
    public string Cnpj { get; set; }
    public string ChaveCertificado { get; set; }
    public string ChaveSenha { get; set; }
    public string NumeroSerie { get; set; }
    public List<string> EmpresasVinculadas { get; set; }
}

/// <summary>
/// Shares its name with the CertificadoEmpresaDto of the listing namespace; the two are separate
/// types, so code using both must qualify them by namespace.
/// </summary>
[ExcludeFromCodeCoverage]
public class CertificadoEmpresaDto
{
    public Guid IdCertificado { get; set; }
    public string CnpjEmpresa { get; set; }
}
