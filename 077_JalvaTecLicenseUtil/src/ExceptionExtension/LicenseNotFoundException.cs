/*
 * Exception signalling that no valid license was found. It uses a default Portuguese message when
 * constructed without arguments.
 */
using System;

namespace JalvaTec.License.Util.ExceptionExtension;

public class LicenseNotFoundException : Exception
{
    public LicenseNotFoundException() : base("Nenhuma licença valida encontrada.") { }
    public LicenseNotFoundException(string message) : base(message) { }
    public LicenseNotFoundException(string message, Exception innerException) : base(message, innerException) { }
}
