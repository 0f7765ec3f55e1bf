/*
 * MediatR request for the HSM connection credentials; its flag says whether the two returned
 * passwords come back encrypted.
 */
using MediatR;
using TORRELIO.Certificado.Application.Dto.Hsm.ObterCredencias;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;

namespace TORRELIO.Certificado.Application.Features.Hsm.ObterCredencias
{
    public class ObterCredenciasHsmCommand : IRequest<Result<Exception, ObterCredenciasHsmDto>>
    {
        public bool CriptografarDados { get; set; }
    }
}
