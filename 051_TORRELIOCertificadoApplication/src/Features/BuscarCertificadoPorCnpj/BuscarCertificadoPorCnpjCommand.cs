/*
 * MediatR request asking for the active certificate linked to one full company CNPJ; the reply is
 * a Result carrying either an exception or the certificate DTO.
 */
using TORRELIO.Certificado.Application.Dto.BuscarCertificadoPorCnpj;
using TORRELIO.Space.Base.Domain.SharedKernel;
using MediatR;
using System.ComponentModel.DataAnnotations;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificadoPorCnpj
{
    public class BuscarCertificadoPorCnpjCommand : IRequest<Result<Exception, BuscarCertificadoPorCnpjDto>>
    {
        [Required]
        public string CnpjEmpresa { get; set; }
    }
}
