/*
 * Holds one success flag mapped from SalvarCertificadoDto.
 */
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Api.Features.Compartilhados.SalvarCertificado
{
    [ExcludeFromCodeCoverage]
    public class SalvarCertificadoViewModel
    {
        public bool Sucesso { get; set; }
    }
}
