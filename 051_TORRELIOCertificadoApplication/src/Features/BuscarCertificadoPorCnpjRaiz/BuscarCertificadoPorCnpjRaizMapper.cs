/*
 * Defines the AutoMapper profile from CertificadoVo to the CNPJ-root DTO.
 */
using AutoMapper;
using TORRELIO.Certificado.Application.Dto.BuscarCertificadoPorCnpj;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificadoPorCnpjRaiz;

public class BuscarCertificadoPorCnpjRaizMapper : Profile
{
    public BuscarCertificadoPorCnpjRaizMapper()
    {
        // Cnpj is taken from CnpjStr and CertificadoCriptografado is left for the handler; the
        // other properties map by name.
        CreateMap<CertificadoVo, BuscarCertificadoPorCnpjDto>()
            .ForMember(dest => dest.Cnpj, opt => opt.MapFrom(src => src.CnpjStr))
            .ForMember(x => x.CertificadoCriptografado, opt => opt.Ignore());
    }
}
