/*
 * Result of linking a certificate to a company, reduced to a success flag.
 */
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Application.Dto.VincularCertificadoEmpresa;

[ExcludeFromCodeCoverage]
public class VincularCertificadoEmpresaDto
{
    public bool Sucesso { get; set; }
}
