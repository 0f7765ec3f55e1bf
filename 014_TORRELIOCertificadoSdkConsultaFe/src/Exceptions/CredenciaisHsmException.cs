using System;

namespace TORRELIO.Certificado.Sdk.Consulta.Exceptions
{
    /// <summary>
    /// The HSM credentials could not be had from the certificate API.
    /// </summary>
    public class CredenciaisHsmException : Exception
    {
        public CredenciaisHsmException(string mensagem) : base(mensagem)
        {
        }
    }
}
