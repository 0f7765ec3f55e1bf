/*
 * AutoMapper profile for the expiring-certificates query that maps company–certificate links and
 * certificates to their DTOs, taking CNPJs from the string forms CnpjEmpresaStr and CnpjStr. The
 * handler's ProjectTo calls rely on these maps to shape their queries.
 */
using AutoMapper;
using TORRELIO.Certificado.Application.Dto.BuscarCertificadosExpirando;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificadosExpirando
{
    public class BuscarCertificadosExpirandoMapper : Profile
    {
        public BuscarCertificadosExpirandoMapper()
        {
            CreateMap<CertificadoEmpresaVo, CertificadoEmpresaDto>()
                .ForMember(dest => dest.CnpjEmpresa, opt => opt.MapFrom(src => src.CnpjEmpresaStr));

            CreateMap<CertificadoVo, CertificadoExpirandoDto>()
                .ForMember(dest => dest.Cnpj, opt => opt.MapFrom(src => src.CnpjStr));
        }
    }
}
