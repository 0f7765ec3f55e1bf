using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Api.Exceptions;

/// <summary>The body of an error answer: the code (HTTP status or business code) and the message.</summary>
[ExcludeFromCodeCoverage]
public class ExceptionPayload
{
    public int ErrorCode { get; set; }
    public string ErrorMessage { get; set; }

    public static ExceptionPayload New(Exception exception, int errorCode) => New(exception?.Message, errorCode);

    public static ExceptionPayload New(string mensagem, int errorCode) => new ExceptionPayload
    {
        ErrorCode = errorCode,
        ErrorMessage = mensagem
    };
}
