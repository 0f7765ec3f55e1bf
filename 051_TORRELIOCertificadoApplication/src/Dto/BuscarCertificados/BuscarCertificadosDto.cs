/*
 * Shapes a certificate listing: BuscarCertificadosDto wraps a list of CertificadoDto, each with
 * its expiry date, four alert dates, secrets and the companies it is linked to, while
 * CertificadoEmpresaDto pairs one certificate Id with one company CNPJ.
 */
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Application.Dto.BuscarCertificados;

[ExcludeFromCodeCoverage]
public class BuscarCertificadosDto
{
    public List<CertificadoDto> Certificados { get; set; }
}

[ExcludeFromCodeCoverage]
public class CertificadoDto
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
    /// <summary>
    /// Company CNPJs linked to this certificate, held as plain strings.
    /// </summary>
    public List<string> EmpresasVinculadas { get; set; }
}

[ExcludeFromCodeCoverage]
public class CertificadoEmpresaDto
{
    public Guid IdCertificado { get; set; }
    public string CnpjEmpresa { get; set; }
}
