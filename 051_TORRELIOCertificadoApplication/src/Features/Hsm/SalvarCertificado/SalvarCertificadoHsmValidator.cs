/*
 * FluentValidation validator for the HSM certificate-save command; it declares no rules, so every
 * request passes.
 */
using FluentValidation;

namespace TORRELIO.Certificado.Application.Features.Hsm.SalvarCertificado
{
    public class SalvarCertificadoHsmValidator : AbstractValidator<SalvarCertificadoHsmCommand>
    {
        public SalvarCertificadoHsmValidator()
        {
        }
    }
}
