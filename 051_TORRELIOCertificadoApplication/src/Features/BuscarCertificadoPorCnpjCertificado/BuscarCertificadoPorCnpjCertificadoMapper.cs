/*
 * Defines the AutoMapper profile from CertificadoVo to the full-CNPJ DTO.
 */
using AutoMapper;
using TORRELIO.Certificado.Application.Dto.BuscarCertificadoPorCnpjCertificado;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificadoPorCnpjCertificado;

public class BuscarCertificadoPorCnpjCertificadoMapper : Profile
{
    public BuscarCertificadoPorCnpjCertificadoMapper()
    {
        // Cnpj comes from CnpjStr and CertificadoCriptografado stays unmapped; the other
        // properties are copied by matching name.
        CreateMap<CertificadoVo, BuscarCertificadoPorCnpjCertificadoDto>()
            .ForMember(dest => dest.Cnpj, opt => opt.MapFrom(src => src.CnpjStr))
            .ForMember(x => x.CertificadoCriptografado, opt => opt.Ignore());
    }
}
