/*
 * Reads a certificate file from the Dinamo HSM by its key id. It fetches read-only credentials
 * asynchronously, connects, checks that the id exists, and only then reads it. It returns the
 * bytes, or null when the id is absent. The client is disconnected on every path, including
 * failures before the connection is made.
 */
using Dinamo.Hsm;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.Certificado.Sdk.Consulta.Features.Hsm.ObterCredencias;
using TORRELIO.MicroServico.Base.Logs;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Hsm.AssociarCertificado
{
    /// <summary>
    /// Características do certificado buscar do Hsm
    /// </summary>
    [ExcludeFromCodeCoverage]
#pragma warning disable S107 // Methods should not have too many parameters
    public class BuscarCertificadoPorChaveHsmImpl : IBuscarCertificadoPorChaveHsm
    {
        private readonly INDDLog _logger;
        private readonly IObterCredenciaisHsm _credenciais;
        public BuscarCertificadoPorChaveHsmImpl(
            IGestorLog logger,
            IObterCredenciaisHsm credenciais)
        {
            _logger = logger.GetLogger("SdkConsultaCertificado");
            _credenciais = credenciais;

        }

        /// <summary>
        /// Buscar certificado pela chave
        /// </summary>
        public async Task<byte[]> BuscarCertificado(CertificadoSdk certificadoSdk)
        {
            DinamoClient client = new DinamoClient();
            byte[] certificado = null;
            try
            {
                _logger?.Debug("Conectando no Hsm");

                // Credentials are fetched on each call, so every lookup opens its own connection.
                CredenciasHsmDto credenciaisHsm = await _credenciais.ObterCredenciaisHsm().ConfigureAwait(false);
                
                client.Connect(credenciaisHsm.Endereco, credenciaisHsm.UsuarioLeitura, credenciaisHsm.SenhaLeitura);
               
                _logger?.Debug("Consultando certificado no Hsm");
                // The same ChaveCertificado value is the identifier checked and the file read.
                if (client.IsKeyExist(certificadoSdk.ChaveCertificado))
                {
                    certificado = client.ReadFile(certificadoSdk.ChaveCertificado);
                }


                _logger?.Debug("Conexão no Hsm realizada com sucesso");

            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown, so a caller gets null only for a missing key.
                _logger?.Error($"Ocorreu um erro ao buscar o certificado no HSM: " + ex.Message + " - " + ex.StackTrace);
                throw;
            }
            finally
            {
                // Runs after success, after a missing key and after an error, so no connection is
                // left open.
                client.Disconnect();
            }
            return certificado;
        }
    }
}
