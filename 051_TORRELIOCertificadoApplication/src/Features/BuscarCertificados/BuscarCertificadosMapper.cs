/*
 * AutoMapper profile that turns certificate and certificate-company link value objects into the
 * handler's DTOs. It takes each CNPJ from the string properties CnpjStr and CnpjEmpresaStr and
 * leaves EmpresasVinculadas for the handler to fill.
 */
using AutoMapper;
using TORRELIO.Certificado.Application.Dto.BuscarCertificados;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificados;

public class BuscarCertificadosMapper : Profile
{
    public BuscarCertificadosMapper()
    {
        CreateMap<CertificadoVo, CertificadoDto>()
        .ForMember(dest => dest.Cnpj, opt => opt.MapFrom(src => src.CnpjStr))
        .ForMember(dest => dest.EmpresasVinculadas, opt => opt.Ignore()); // Ignorar: será preenchido depois

        CreateMap<CertificadoEmpresaVo, CertificadoEmpresaDto>()
        .ForMember(dest => dest.CnpjEmpresa, opt => opt.MapFrom(src => src.CnpjEmpresaStr));
    }
}
