/*
 * Validator for the expiring-certificates command with no rules, so neither FiltroExpirar nor
 * IncluirExpirados is checked here.
 */
using FluentValidation;
using TORRELIO.Space.Base.Domain.Exceptions;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificadosExpirando;

public class BuscarCertificadosExpirandoValidator : AbstractValidator<BuscarCertificadosExpirandoCommand>
{
    public BuscarCertificadosExpirandoValidator()
    {
    }
}
