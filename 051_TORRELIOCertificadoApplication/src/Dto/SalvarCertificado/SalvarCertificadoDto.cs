/*
 * Result of saving a certificate, reduced to a single success flag.
 */
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Application.Dto.SalvarCertificado;

[ExcludeFromCodeCoverage]
public class SalvarCertificadoDto
{
    public bool Sucesso { get; set; }
}
