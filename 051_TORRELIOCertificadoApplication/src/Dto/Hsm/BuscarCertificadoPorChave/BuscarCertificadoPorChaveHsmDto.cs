/*
 * Wraps the raw certificate bytes read from the HSM by key.
 */
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Application.Dto.Hsm.BuscarCertificadoPorChave;

[ExcludeFromCodeCoverage]
public class BuscarCertificadoPorChaveHsmDto
{
    public byte[] Certificado { get; set; }
}
