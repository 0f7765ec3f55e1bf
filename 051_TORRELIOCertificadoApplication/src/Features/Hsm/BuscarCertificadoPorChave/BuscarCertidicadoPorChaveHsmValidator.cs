/*
 * Validator for the HSM certificate-by-key command with no rules; the command's Required
 * attributes are not checked by it.
 */
using FluentValidation;
using TORRELIO.Space.Base.Domain.Exceptions;

namespace TORRELIO.Certificado.Application.Features.Hsm.BuscarCertificadoPorChave;

public class BuscarCertidicadoPorChaveHsmValidator : AbstractValidator<BuscarCertificadoPorChaveHsmCommand>
{
    public BuscarCertidicadoPorChaveHsmValidator()
    {
    }
}
