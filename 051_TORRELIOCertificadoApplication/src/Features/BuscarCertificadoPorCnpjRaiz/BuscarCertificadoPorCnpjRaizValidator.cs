/*
 * Only requires CnpjRaizEmpresa to be non-empty; unlike the full-CNPJ validator, it does not check
 * the value's format.
 */
using FluentValidation;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificadoPorCnpjRaiz
{
    public class BuscarCertificadoPorCnpjRaizValidator : AbstractValidator<BuscarCertificadoPorCnpjRaizCommand>
    {
        public BuscarCertificadoPorCnpjRaizValidator()
        {
            RuleFor(x => x.CnpjRaizEmpresa).NotEmpty()
                .WithMessage("O campo CnpjRaizEmpresa é obrigatório");
        }
    }
}
