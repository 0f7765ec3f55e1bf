/*
 * Validates the CNPJ request by trying to build a Cnpj value from the input; any exception the
 * constructor throws is reported as a single invalid-CNPJ failure instead of propagating.
 */
using FluentValidation;
using TORRELIO.Space.Base.Domain.TiposDados;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificadoPorCnpj
{
    public class BuscarCertificadoPorCnpjValidator : AbstractValidator<BuscarCertificadoPorCnpjCommand>
    {
        public BuscarCertificadoPorCnpjValidator()
        {
            RuleFor(x => x.CnpjEmpresa)
                .Custom((valor, context) =>
                {
                    try
                    {
                        new Cnpj(valor);
                    }
                    catch
                    {
                        context.AddFailure($"O campo Cnpj deve possuir um valor válido");
                    }
                });
        }
    }
}
