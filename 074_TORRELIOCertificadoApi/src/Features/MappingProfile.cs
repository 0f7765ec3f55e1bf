/*
 * Declares every DTO-to-view-model conversion the API uses. Each CreateMap pairs an application
 * DTO with an API view model, and AutoMapper matches properties by name. No custom member rules
 * are set, so a property must have the same name on both sides to be copied. The profile runs once
 * when AutoMapper builds its configuration.
 */
using AutoMapper;

namespace TORRELIO.Certificado.Api.Features;

public class MappingProfile : Profile
{
    public MappingProfile()
    {
        CreateMap<Application.Dto.BuscarCertificados.BuscarCertificadosDto, Compartilhados.BuscarCertificados.BuscarCertificadosViewModel>();
        CreateMap<Application.Dto.BuscarCertificados.CertificadoDto, Compartilhados.BuscarCertificados.CertificadoViewModel>();

        CreateMap<Application.Dto.BuscarCertificadosExpirando.BuscarCertificadosExpirandoDto, Compartilhados.BuscarCertificadosExpirando.BuscarCertificadosExpirandoViewModel>();
        CreateMap<Application.Dto.BuscarCertificadosExpirando.CertificadoExpirandoDto, Compartilhados.BuscarCertificadosExpirando.CertificadoExpirandoViewModel>();

        // BuscarCertificadoPorCnpjDto maps to two targets, this view model and the Raiz one on the
        // next map. Callers choose the shape by the destination type they request.
        CreateMap<Application.Dto.BuscarCertificadoPorCnpj.BuscarCertificadoPorCnpjDto, Compartilhados.BuscarCertificadoPorCnpj.BuscarCertificadoPorCnpjViewModel>();
        
        CreateMap<Application.Dto.BuscarCertificadoPorCnpj.BuscarCertificadoPorCnpjDto, Compartilhados.BuscarCertificadoPorCnpjRaiz.BuscarCertificadoPorCnpjRaizViewModel>();
            
        // A second source type also maps to BuscarCertificadoPorCnpjViewModel, so changing a
        // property affects both maps.
        CreateMap<Application.Dto.BuscarCertificadoPorCnpjCertificado.BuscarCertificadoPorCnpjCertificadoDto, Compartilhados.BuscarCertificadoPorCnpj.BuscarCertificadoPorCnpjViewModel>();

        CreateMap<Application.Dto.Hsm.ObterCredencias.ObterCredenciasHsmDto, Compartilhados.BuscarCredenciaisHsm.BuscarCredenciaisHsmViewModel>();

        CreateMap<Application.Dto.SalvarCertificado.SalvarCertificadoDto, Compartilhados.SalvarCertificado.SalvarCertificadoViewModel>();

        CreateMap<Application.Dto.VincularCertificadoEmpresa.VincularCertificadoEmpresaDto, Compartilhados.VincularCertificadoEmpresa.VincularCertificadoEmpresaViewModel>();
    }
}
