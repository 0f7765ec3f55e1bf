using System.Security.Cryptography;
using System.Text;
using Dinamo.Hsm;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.Certificado.Sdk.Consulta.Exceptions;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Assinaturas.Hsm
{
    /// <summary>
    /// Signing inside the HSM with its read-only credentials; the private key never leaves it.
    /// </summary>
    public static class AssinaturaHsm
    {
        /// <summary>
        /// filtro is "namespace|tag|id" for one element, or "''" for the whole document.
        /// </summary>
        public static string AssinarHsm(string documento, string chaveSenha, string chaveCertificado, string filtro, CredenciasHsmDto credenciais)
        {
            var cliente = Conectar(credenciais);
            try
            {
                var assinado = cliente.SignXML(chaveSenha, DinamoClient.HASH_ALG.ALG_SHA1, chaveCertificado, documento, filtro);
                return Encoding.UTF8.GetString(assinado);
            }
            finally
            {
                cliente.Disconnect();
            }
        }

        /// <summary>
        /// The HSM signs the SHA-1 hash of the value; the raw signature is returned.
        /// </summary>
        public static byte[] GerarHashHsm(byte[] valor, string chaveSenha, CredenciasHsmDto credenciais)
        {
            var cliente = Conectar(credenciais);
            try
            {
                using (var sha1 = SHA1.Create())
                {
                    return cliente.SignHash(chaveSenha, DinamoClient.HASH_ALG.ALG_SHA1, sha1.ComputeHash(valor));
                }
            }
            finally
            {
                cliente.Disconnect();
            }
        }

        private static DinamoClient Conectar(CredenciasHsmDto credenciais)
        {
            if (credenciais == null)
            {
                throw new CredenciaisHsmException("Não foi possível obter as credenciais do HSM na api de certificados.");
            }

            var cliente = new DinamoClient();
            cliente.Connect(credenciais.Endereco, credenciais.UsuarioLeitura, credenciais.SenhaLeitura);
            return cliente;
        }
    }
}
