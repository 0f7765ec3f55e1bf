/*
 * FluentValidation validator for the certificate search command; it declares no rules, so every
 * request passes.
 */
using FluentValidation;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificados;

public class BuscarCertificadosValidator : AbstractValidator<BuscarCertificadosCommand>
{
    public BuscarCertificadosValidator()
    {
    }
}
