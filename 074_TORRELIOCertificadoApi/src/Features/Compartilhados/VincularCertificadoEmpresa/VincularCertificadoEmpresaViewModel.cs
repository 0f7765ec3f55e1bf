/*
 * Holds one success flag mapped from VincularCertificadoEmpresaDto.
 */
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Api.Features.Compartilhados.VincularCertificadoEmpresa
{
    [ExcludeFromCodeCoverage]
    public class VincularCertificadoEmpresaViewModel
    {
        public bool Sucesso { get; set; }
    }
}
