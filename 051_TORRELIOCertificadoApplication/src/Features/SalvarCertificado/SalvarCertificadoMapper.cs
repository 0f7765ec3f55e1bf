/*
 * AutoMapper profile for the certificate-saving feature; its constructor registers no mappings, so
 * it adds no conversions.
 */
using AutoMapper;
using TORRELIO.Certificado.Application.Dto.SalvarCertificado;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;

namespace TORRELIO.Certificado.Application.Features.SalvarCertificado
{
    public class SalvarCertificadoMapper : Profile
    {
        public SalvarCertificadoMapper()
        {
        }
    }
}
