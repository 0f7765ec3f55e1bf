/*
 * MediatR request for a certificate looked up by a company's root CNPJ, replying with the same
 * Result and DTO as the full-CNPJ request.
 */
using TORRELIO.Certificado.Application.Dto.BuscarCertificadoPorCnpj;
using TORRELIO.Space.Base.Domain.SharedKernel;
using MediatR;
using System.ComponentModel.DataAnnotations;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificadoPorCnpjRaiz
{
    public class BuscarCertificadoPorCnpjRaizCommand : IRequest<Result<Exception, BuscarCertificadoPorCnpjDto>>
    {
        [Required]
        public string CnpjRaizEmpresa { get; set; }
    }
}
