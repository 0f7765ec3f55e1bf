/*
 * An empty MediatR request that asks for the active certificates and is answered with either an
 * exception or a BuscarCertificadosDto.
 */
using System.ComponentModel.DataAnnotations;
using MediatR;
using TORRELIO.Certificado.Application.Dto.BuscarCertificados;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificados;

public class BuscarCertificadosCommand : IRequest<Result<Exception, BuscarCertificadosDto>>
{
}
