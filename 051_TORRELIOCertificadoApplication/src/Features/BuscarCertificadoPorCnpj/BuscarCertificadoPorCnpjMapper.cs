/*
 * AutoMapper profile that turns a stored CertificadoVo into the CNPJ lookup DTO, filling Cnpj from
 * CnpjStr.
 */
using AutoMapper;
using TORRELIO.Certificado.Application.Dto.BuscarCertificadoPorCnpj;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificadoPorCnpj
{
    public class BuscarCertificadoPorCnpjMapper : Profile
    {
        public BuscarCertificadoPorCnpjMapper()
        {
            // CertificadoCriptografado is ignored here because the handler fills it only after
            // opening the PFX.
            CreateMap<CertificadoVo, BuscarCertificadoPorCnpjDto>()
                .ForMember(dest => dest.Cnpj, opt => opt.MapFrom(src => src.CnpjStr))
                .ForMember(dest => dest.CertificadoCriptografado,
                            opt => opt.Ignore());
        }
    }
}
