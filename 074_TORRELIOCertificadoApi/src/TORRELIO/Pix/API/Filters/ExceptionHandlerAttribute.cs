/*
 * Turns any unhandled action exception into a JSON response with status 500. The payload is built
 * by ExceptionPayload.New from the exception and that code.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using TORRELIO.Certificado.Api.Exceptions;
using TORRELIO.Space.Base.Domain.Exceptions;

namespace TORRELIO.Pix.API.Filters;

[ExcludeFromCodeCoverage]
public class ExceptionHandlerAttribute : ExceptionFilterAttribute
{
    public override void OnException(ExceptionContext context)
    {
        HttpStatusCode statusCode = HttpStatusCode.InternalServerError;

        // Every exception gets status 500. For an int-backed enum, GetHashCode returns the
        // underlying value, so this yields 500.
        context.HttpContext.Response.StatusCode = statusCode.GetHashCode();
        context.Result = new JsonResult(ExceptionPayload.New(context.Exception, statusCode.GetHashCode()));
    }
}
