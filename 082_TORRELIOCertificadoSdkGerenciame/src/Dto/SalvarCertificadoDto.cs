/*
 * JSON body posted when saving a certificate; SalvarCertificado fills the certificate and password
 * already AES-encrypted.
 */
namespace TORRELIO.Certificado.Sdk.Gerenciamento.Dto
{
    internal class SalvarCertificadoDto
    {
        public byte[] Certificado { get; set; }

        public string Senha { get; set; }

        public string CnpjEmpresa { get; set; }
    }
}
