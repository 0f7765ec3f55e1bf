/*
 * Exception raised on certificate failures that carries an ErrorCodes value beside its message.
 */
using TORRELIO.Space.Base.Domain.Exceptions;

namespace TORRELIO.Certificado.Domain.Exceptions;

[Serializable]
public class CertificadoException : Exception
{
    public ErrorCodes ErrorCode { get; }

    public CertificadoException(ErrorCodes errorCode, string message) : base(message)
    {
        ErrorCode = errorCode;
    }
}
