/*
 * Result of saving a certificate to the HSM, reduced to a success flag.
 */
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Application.Dto.Hsm.SalvarCertificado;

[ExcludeFromCodeCoverage]
public class SalvarCertificadoHsmDto
{
    public bool Sucesso { get; set; }
}
