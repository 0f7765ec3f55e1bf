/*
 * Defines the MediatR request for saving a digital certificate and its FluentValidation validator.
 * The request carries the raw certificate bytes, its password and the company CNPJ, and its result
 * is either an Exception or a SalvarCertificadoDto. The validator requires the bytes and password
 * to be non-null. It accepts the CNPJ only if a Cnpj can be built from it.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using AutoMapper;
using FluentValidation;
using MediatR;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Logs;
using TORRELIO.MicroServico.Base.Criptografia;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Application.Dto.SalvarCertificado;
using TORRELIO.Space.Base.Domain.TiposDados;
using System.ComponentModel.DataAnnotations;

namespace TORRELIO.Certificado.Application.Features.SalvarCertificado;

public class SalvarCertificadoCommand : IRequest<Result<Exception, SalvarCertificadoDto>>
{
    /// <summary>
    /// These DataAnnotations attributes are separate from the FluentValidation rules below, which
    /// do not read them.
    /// </summary>
    [Required]
    public byte[] Certificado { get; set; }

    [Required]
    public string Senha { get; set; }

    [Required]
    public string CnpjEmpresa { get; set; }
}

public class SalvarCertificadoValidator : AbstractValidator<SalvarCertificadoCommand>
{
    public SalvarCertificadoValidator()
    {
        // NotNull lets an empty byte array through; only a missing array fails.
        RuleFor(x => x.Certificado).NotNull().WithErrorCode("Campo com valor inválido").WithMessage("O campo Certificado deve ser informado");
        RuleFor(x => x.Senha).NotNull().WithErrorCode("Campo com valor inválido").WithMessage("O campo chaveId deve ser informado");
        // Validity is defined by whether the Cnpj constructor throws, and any exception it raises
        // becomes this single failure message.
        RuleFor(x => x.CnpjEmpresa).Custom((valor, context) => { 
            try { new Cnpj(valor); }
            catch { context.AddFailure("O campo CnpjEmpresa deve possuir um valor válido"); }
        });
    }
}
