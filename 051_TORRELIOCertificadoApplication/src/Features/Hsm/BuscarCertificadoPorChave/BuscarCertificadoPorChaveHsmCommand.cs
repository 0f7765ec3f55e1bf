/*
 * MediatR request holding the HSM address, the user and password passed to Connect, and the key
 * name whose file BuscarCertificadoPorChaveHsmHandler reads. All four properties carry
 * DataAnnotations Required attributes.
 */
using MediatR;
using TORRELIO.Certificado.Application.Dto.Hsm.BuscarCertificadoPorChave;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;
using System.ComponentModel.DataAnnotations;

namespace TORRELIO.Certificado.Application.Features.Hsm.BuscarCertificadoPorChave;

public class BuscarCertificadoPorChaveHsmCommand : IRequest<Result<Exception, BuscarCertificadoPorChaveHsmDto>>
{
    [Required]
    public string ChaveCertificado { get; set; }

    [Required]
    public string Endereco { get; set; }

    [Required]
    public string UsuarioLeitura { get; set; }

    [Required]
    public string SenhaLeitura { get; set; }
}
