/*
 * FluentValidation validator for the credential-fetch command; it declares no rules, so every
 * request passes.
 */
using FluentValidation;

namespace TORRELIO.Certificado.Application.Features.Hsm.ObterCredencias
{
    public class SalvarCertificadoHsmValidator : AbstractValidator<ObterCredenciasHsmCommand>
    {
        public SalvarCertificadoHsmValidator()
        {
        }
    }
}
