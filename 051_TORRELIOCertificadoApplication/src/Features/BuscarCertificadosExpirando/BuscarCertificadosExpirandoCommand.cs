/*
 * MediatR request answered with an exception or a BuscarCertificadosExpirandoDto. It carries two
 * settings, FiltroExpirar and IncluirExpirados, for whichever handler processes it.
 */
using MediatR;
using TORRELIO.Certificado.Domain.Features.CertificadoExpirando;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Certificado.Application.Dto.BuscarCertificadosExpirando;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificadosExpirando;

public class BuscarCertificadosExpirandoCommand : IRequest<Result<Exception, BuscarCertificadosExpirandoDto>>
{
    public EnumTempoExpirar FiltroExpirar { get; set; }
    public bool IncluirExpirados { get; set; }
}
