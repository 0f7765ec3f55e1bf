/*
 * Sets up AutoMapper maps from the certificate and certificate-company value objects to their
 * query DTOs. The maps take the CNPJ from the string form on the source.
 */
using AutoMapper;
using TORRELIO.Certificado.Application.Dto.BuscarCertificados;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;

namespace TORRELIO.Certificado.Application.Features;

public class MappingProfile : Profile{
    /// <summary>
    /// EmpresasVinculadas is ignored, so mapping a CertificadoVo leaves that list at whatever the
    /// destination DTO already holds.
    /// </summary>
    public MappingProfile(){
        // Mapeamento Certificado
        CreateMap<CertificadoVo, CertificadoDto>()
            .ForMember(dest => dest.Cnpj, opt => opt.MapFrom(src => src.CnpjStr))
            .ForMember(dest => dest.EmpresasVinculadas, opt => opt.Ignore());

        // Mapeamento Certificado Empresa 
        CreateMap<CertificadoEmpresaVo, CertificadoEmpresaDto>()
            .ForMember(dest => dest.CnpjEmpresa, opt => opt.MapFrom(src => src.CnpjEmpresaStr));
    }
}
