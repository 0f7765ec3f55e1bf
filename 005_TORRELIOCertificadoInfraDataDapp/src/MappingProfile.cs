/*
 * Converts rows read through Dapper into domain value objects and back, using AutoMapper maps that
 * are registered when the profile is built. Certificate ids are text in the data model and a Guid
 * in the domain. The active flag is a short in the data model and a bool in the domain. On read
 * only the CNPJ string is carried, and its base, order and check-digit parts are not filled; on
 * write all four are copied from the value object. Company-certificate links are mapped here only
 * from data model to value object.
 */
using System;

using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;
using TORRELIO.Certificado.Infra.Data.Dapper.CertificadoDigital;
using TORRELIO.Certificado.Infra.Data.Dapper.CertificadoEmpresa;

using AutoMapper;

namespace TORRELIO.Certificado.Infra.Data.Dapper
{
    /// <summary>
    /// AutoMapper profile whose maps take effect once the profile is added to a mapper
    /// configuration.
    /// </summary>
    public class MappingProfile : Profile
    {
        /// <summary>
        /// Registers each map in the constructor. An Ativo of 1 reads as true, and 0 or 2 read as
        /// false; writing false stores 0. A certificate Id of "
        /// 3f2504e0-4f89-11d3-9a0c-0305e82c3301 " is trimmed before Guid.Parse, and a null or
        /// malformed certificate Id makes the mapping fail. For company links, a blank Id or
        /// IdCertificado becomes 0 or Guid.Empty instead of failing, and " 42 " becomes 42. Members
        /// not named in the reverse certificate map are filled by AutoMapper's matching by name.
        /// </summary>
        public MappingProfile()
        {
            // CertificadoDataModel → CertificadoVo
            CreateMap<CertificadoDataModel, CertificadoVo>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => Guid.Parse(src.Id.Trim())))
                .ForMember(dest => dest.Ativo, opt => opt.MapFrom(src => src.Ativo == 1))
                .ForMember(dest => dest.Certificado, opt => opt.MapFrom(src => src.Certificado))
                .ForMember(dest => dest.Senha, opt => opt.MapFrom(src => src.Senha))
                .ForMember(dest => dest.NomeAmigavel, opt => opt.MapFrom(src => src.NomeAmigavel))
                .ForMember(dest => dest.DataExpiracao, opt => opt.MapFrom(src => src.DataExpiracao))
                .ForMember(dest => dest.Alerta7Dias, opt => opt.MapFrom(src => src.Alerta7Dias))
                .ForMember(dest => dest.Alerta15Dias, opt => opt.MapFrom(src => src.Alerta15Dias))
                .ForMember(dest => dest.Alerta30Dias, opt => opt.MapFrom(src => src.Alerta30Dias))
                .ForMember(dest => dest.Alerta45Dias, opt => opt.MapFrom(src => src.Alerta45Dias))
                .ForMember(dest => dest.DataAlteracao, opt => opt.MapFrom(src => src.DataAlteracao))
                .ForMember(dest => dest.CnpjStr, opt => opt.MapFrom(src => src.CnpjStr))
                .ForMember(dest => dest.CnpjBase, opt => opt.Ignore())
                .ForMember(dest => dest.CnpjOrdem, opt => opt.Ignore())
                .ForMember(dest => dest.CnpjDV, opt => opt.Ignore())
                .ForMember(dest => dest.ChaveCertificado, opt => opt.MapFrom(src => src.ChaveCertificado))
                .ForMember(dest => dest.ChaveSenha, opt => opt.MapFrom(src => src.ChaveSenha))
                .ForMember(dest => dest.NumeroSerie, opt => opt.MapFrom(src => src.NumeroSerie))
                .ForMember(dest => dest.Nome, opt => opt.MapFrom(src => src.Nome));

            // CertificadoVo → CertificadoDataModel
            CreateMap<CertificadoVo, CertificadoDataModel>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Id.ToString()))
                .ForMember(dest => dest.Ativo, opt => opt.MapFrom(src => src.Ativo ? (short)1 : (short)0))
                .ForMember(dest => dest.CnpjStr, opt => opt.MapFrom(src => src.CnpjStr))
                .ForMember(dest => dest.CnpjBase, opt => opt.MapFrom(src => src.CnpjBase))
                .ForMember(dest => dest.CnpjOrdem, opt => opt.MapFrom(src => src.CnpjOrdem))
                .ForMember(dest => dest.CnpjDV, opt => opt.MapFrom(src => src.CnpjDV));

            // ─── CertificadoEmpresaDataModel → CertificadoEmpresaVo ───
            CreateMap<CertificadoEmpresaDataModel, CertificadoEmpresaVo>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src =>
                    string.IsNullOrWhiteSpace(src.Id) ? 0L : long.Parse(src.Id.Trim())))
                .ForMember(dest => dest.IdCertificado, opt => opt.MapFrom(src =>
                    string.IsNullOrWhiteSpace(src.IdCertificado) ? Guid.Empty : Guid.Parse(src.IdCertificado.Trim())))
                .ForMember(dest => dest.CnpjEmpresaStr, opt => opt.MapFrom(src =>
                    src.CnpjEmpresaStr))
                .ForMember(dest => dest.CnpjEmpresaBase, opt => opt.Ignore())
                .ForMember(dest => dest.CnpjEmpresaOrdem, opt => opt.Ignore())
                .ForMember(dest => dest.CnpjEmpresaDV, opt => opt.Ignore());
        }
    }
}
