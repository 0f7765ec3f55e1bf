/*
 * Exception for a failed date conversion. The parameterless constructor supplies a default
 * Portuguese message, and the other constructors pass their arguments to Exception.
 */
using System;

namespace JalvaTec.License.Util.ExceptionExtension;

public class LicenseConvertDateException : Exception
{
    public LicenseConvertDateException() : base("Erro ao fazer a conversão de data.") { }
    public LicenseConvertDateException(string message) : base(message) { }
    public LicenseConvertDateException(string message, Exception innerException) : base(message, innerException) { }
}
