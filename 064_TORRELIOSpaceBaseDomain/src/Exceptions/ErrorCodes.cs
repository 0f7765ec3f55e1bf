/*
 * Error codes that mostly match HTTP status numbers, plus 901 and 902 outside that range. Some
 * names share a value, such as BadRequest and Status400BadRequest.
 */
namespace TORRELIO.Space.Base.Domain.Exceptions
{
    public enum ErrorCodes
    {
        BadRequest = 400,
        Unauthorized = 401,
        Forbidden = 403,
        NotFound = 404,
        Timeout = 408,
        AlreadyExists = 409,
        NotAllowed = 405,
        InvalidObject = 422,
        Unhandled = 500,
        ServiceUnavailable = 503,
        RequestInProcess = 901,
        SynchronousRequestInProcess = 902,
        PaymentRequired = 402,
        /// <summary>
        /// CampoInvalido equals InvalidObject (422), so converting 422 to a name may give either
        /// one.
        /// </summary>
        CampoInvalido = 422,
        Status400BadRequest = 400,
        InternalServer = 500
    }
}
