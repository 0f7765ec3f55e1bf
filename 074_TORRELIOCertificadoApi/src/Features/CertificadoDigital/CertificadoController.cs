/*
 * Exposes certificate lookups, HSM credential retrieval, certificate saving and
 * certificate-to-company linking as HTTP endpoints under api/Certificado. Every action builds or
 * receives a MediatR command and passes it to the inherited Executar. With it go a lazily built
 * message and a delegate that sends the command through _mediator. The three type arguments of
 * each call name the command, the DTO the handler returns and the view model for the response.
 * Handlers and the ValidationPipeline behaviour come from the registrations in MediatorExtensions.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using TORRELIO.Certificado.Api.Base;
using TORRELIO.Certificado.Api.Exceptions;
using TORRELIO.Certificado.Api.Features.Compartilhados.BuscarCertificados;
using TORRELIO.Certificado.Api.Features.Compartilhados.BuscarCertificadoPorCnpj;
using TORRELIO.Certificado.Api.Features.Compartilhados.BuscarCertificadoPorCnpjRaiz;
using TORRELIO.Certificado.Api.Features.Compartilhados.BuscarCredenciaisHsm;
using TORRELIO.Certificado.Api.Features.Compartilhados.BuscarCertificadosExpirando;
using TORRELIO.Certificado.Api.Features.Compartilhados.SalvarCertificado;
using TORRELIO.Certificado.Api.Features.Compartilhados.VincularCertificadoEmpresa;
using TORRELIO.Certificado.Application.Features.BuscarCertificados;
using TORRELIO.Certificado.Application.Features.BuscarCertificadoPorCnpj;
using TORRELIO.Certificado.Application.Features.BuscarCertificadoPorCnpjRaiz;
using TORRELIO.Certificado.Application.Features.BuscarCertificadoPorCnpjCertificado;
using TORRELIO.Certificado.Application.Features.BuscarCertificadosExpirando;
using TORRELIO.Certificado.Application.Features.Hsm.ObterCredencias;
using TORRELIO.Certificado.Application.Features.SalvarCertificado;
using TORRELIO.Certificado.Application.Features.VincularCertificadoEmpresa;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoExpirando;
using TORRELIO.Space.Base.Logs;

namespace TORRELIO.Certificado.Api.Features.CertificadoDigital
{
    /// <summary>
    /// The [controller] token resolves to Certificado, and each action appends its own segment. For
    /// example, GET api/Certificado/BuscarCertificadosAsync reaches the first action.
    /// </summary>
    [Route("api/[controller]")]
    public class CertificadoController : ApiControllerBase
    {
        /// <summary>
        /// The singleton IMediator from MediatorExtensions, shared by every request.
        /// </summary>
        private readonly IMediator _mediator;

        /// <summary>
        /// Created through SimpleInjector controller activation. The logger and the mapper go to
        /// ApiControllerBase, and the mapper is the singleton built in AddAutoMapper.
        /// </summary>
        public CertificadoController(IMediator mediator, ISpaceLog logger, IMapper mapper)
            : base(logger, mapper)
        {
            _mediator = mediator;
        }

        [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(BuscarCertificadosViewModel))]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ExceptionPayload))]
        [ProducesResponseType(StatusCodes.Status500InternalServerError, Type = typeof(ExceptionPayload))]
        [HttpGet("BuscarCertificadosAsync")]
        public async Task<IActionResult> BuscarCertificadosAsync()
        {
            // The command has no fields, so this lookup takes no filter from the caller.
            var command = new BuscarCertificadosCommand();

            // Nothing is sent when this line runs. The command is sent only when Executar invokes
            // the last delegate, and the message text is built only if Executar calls its factory.
            var result = await Executar<BuscarCertificadosCommand, Application.Dto.BuscarCertificados.BuscarCertificadosDto, BuscarCertificadosViewModel>(
                command,
                () => "A requisição não pode ser nula",
                () => _mediator.Send(command)
            );

            return result;
        }

        [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(BuscarCertificadoPorCnpjViewModel))]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ExceptionPayload))]
        [ProducesResponseType(StatusCodes.Status500InternalServerError, Type = typeof(ExceptionPayload))]
        [HttpGet("BuscarCertificadoPorCnpjAsync")]
        public async Task<IActionResult> BuscarCertificadoPorCnpjAsync(string cnpjEmpresa)
        {
            // cnpjEmpresa binds from the query string. When the parameter is absent it arrives as
            // null and is placed in the command unchanged.
            var command = new BuscarCertificadoPorCnpjCommand
            {
                CnpjEmpresa = cnpjEmpresa
            };

            var result = await Executar<BuscarCertificadoPorCnpjCommand, Application.Dto.BuscarCertificadoPorCnpj.BuscarCertificadoPorCnpjDto, BuscarCertificadoPorCnpjViewModel>(
                command,
                () => "A requisição não pode ser nula",
                () => _mediator.Send(command)
            );

            return result;
        }

        [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(BuscarCertificadoPorCnpjRaizViewModel))]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ExceptionPayload))]
        [ProducesResponseType(StatusCodes.Status500InternalServerError, Type = typeof(ExceptionPayload))]
        [HttpGet("BuscarCertificadoPorCnpjRaizAsync")]
        public async Task<IActionResult> BuscarCertificadoPorCnpjRaizAsync(string cnpjRaizEmpresa)
        {
            var command = new BuscarCertificadoPorCnpjRaizCommand
            {
                CnpjRaizEmpresa = cnpjRaizEmpresa
            };

            // The handler for this command returns the same BuscarCertificadoPorCnpjDto as the
            // single-CNPJ lookup, while the response type is the root-specific view model.
            var result = await Executar<BuscarCertificadoPorCnpjRaizCommand, Application.Dto.BuscarCertificadoPorCnpj.BuscarCertificadoPorCnpjDto, BuscarCertificadoPorCnpjRaizViewModel>(
                command,
                () => "A requisição não pode ser nula",
                () => _mediator.Send(command)
            );

            return result;
        }

        [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(BuscarCertificadoPorCnpjViewModel))]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ExceptionPayload))]
        [ProducesResponseType(StatusCodes.Status500InternalServerError, Type = typeof(ExceptionPayload))]
        [HttpGet("BuscarCertificadoPorCnpjCertificadoAsync")]
        public async Task<IActionResult> BuscarCertificadoPorCnpjCertificadoAsync(string cnpjCertificado)
        {
            // Has its own command and DTO, yet answers with the same
            // BuscarCertificadoPorCnpjViewModel as BuscarCertificadoPorCnpjAsync.
            var command = new BuscarCertificadoPorCnpjCertificadoCommand
            {
                CnpjCertificado = cnpjCertificado
            };

            var result = await Executar<BuscarCertificadoPorCnpjCertificadoCommand, Application.Dto.BuscarCertificadoPorCnpjCertificado.BuscarCertificadoPorCnpjCertificadoDto, BuscarCertificadoPorCnpjViewModel>(
                command,
                () => "A requisição não pode ser nula",
                () => _mediator.Send(command)
            );

            return result;
        }

        [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(BuscarCertificadoPorCnpjViewModel))]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ExceptionPayload))]
        [ProducesResponseType(StatusCodes.Status500InternalServerError, Type = typeof(ExceptionPayload))]
        [HttpGet("BuscarCredenciaisHsmAsync")]
        public async Task<IActionResult> BuscarCredenciaisHsmAsync()
        {
            // The server sets CriptografarDados to true, and the action takes no parameters, so a
            // caller cannot request these credentials without it.
            var command = new ObterCredenciasHsmCommand
            {
                CriptografarDados = true
            };

            var result = await Executar<ObterCredenciasHsmCommand, Application.Dto.Hsm.ObterCredencias.ObterCredenciasHsmDto, BuscarCredenciaisHsmViewModel>(
                command,
                () => "A requisição não pode ser nula",
                () => _mediator.Send(command)
            );

            return result;
        }

        /// <summary>
        /// The route segment is BuscarCertificadoExpirandoAsync, singular, unlike the method name,
        /// and clients must call that path.
        /// </summary>
        [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(BuscarCertificadosExpirandoViewModel))]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ExceptionPayload))]
        [ProducesResponseType(StatusCodes.Status500InternalServerError, Type = typeof(ExceptionPayload))]
        [HttpGet("BuscarCertificadoExpirandoAsync")]
        public async Task<IActionResult> BuscarCertificadosExpirandoAsync(EnumTempoExpirar filtroExpirar, bool incluirExpirados)
        {
            // filtroExpirar binds from the query by enum name or numeric value. An omitted
            // incluirExpirados stays false.
            var command = new BuscarCertificadosExpirandoCommand
            {
                FiltroExpirar = filtroExpirar,
                IncluirExpirados = incluirExpirados
            };

            var result = await Executar<BuscarCertificadosExpirandoCommand, Application.Dto.BuscarCertificadosExpirando.BuscarCertificadosExpirandoDto, BuscarCertificadosExpirandoViewModel>(
                command,
                () => "A requisição não pode ser nula",
                () => _mediator.Send(command)
            );

            return result;
        }

        [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(SalvarCertificadoViewModel))]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ExceptionPayload))]
        [ProducesResponseType(StatusCodes.Status500InternalServerError, Type = typeof(ExceptionPayload))]
        [HttpPost("SalvarCertificadoAsync")]
        public async Task<IActionResult> SalvarCertificadoAsync([FromBody] SalvarCertificadoCommand command)
        {
            // The command is read from the JSON body with the Newtonsoft settings from AddMVC, so
            // enums may be sent as names. An empty body leaves command null, and it is still
            // handed to Executar.
            var result = await Executar<SalvarCertificadoCommand, Application.Dto.SalvarCertificado.SalvarCertificadoDto, SalvarCertificadoViewModel>(
                command,
                () => "A requisição não pode ser nula",
                () => _mediator.Send(command)
            );

            return result;
        }

        [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(VincularCertificadoEmpresaViewModel))]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ExceptionPayload))]
        [ProducesResponseType(StatusCodes.Status500InternalServerError, Type = typeof(ExceptionPayload))]
        [HttpPost("VincularCertificadoEmpresaAsync")]
        public async Task<IActionResult> VincularCertificadoEmpresaAsync([FromBody] VincularCertificadoEmpresaCommand command)
        {
            // Uses the same body binding as SalvarCertificadoAsync. Any FluentValidation validator
            // for this command type also runs during model binding, separately from
            // ValidationPipeline at send time.
            var result = await Executar<VincularCertificadoEmpresaCommand, Application.Dto.VincularCertificadoEmpresa.VincularCertificadoEmpresaDto, VincularCertificadoEmpresaViewModel>(
                command,
                () => "A requisição não pode ser nula",
                () => _mediator.Send(command)
            );

            return result;
        }
    }
}
