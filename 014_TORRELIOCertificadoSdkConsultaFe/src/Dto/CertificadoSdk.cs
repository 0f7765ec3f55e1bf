using System;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;

namespace TORRELIO.Certificado.Sdk.Consulta.Dto
{
    /// <summary>
    /// Certificate as the certificate API returns it for a CNPJ (same fields as its
    /// BuscarCertificadoPorCnpj view model), plus the X509 built from it and where it came from.
    /// </summary>
    public class CertificadoSdk
    {
        public Guid Id { get; set; }
        public string CertificadoCriptografado { get; set; }
        public string CertificadoSemChavePrivadaCriptografado { get; set; }
        public string Senha { get; set; }
        public string Cnpj { get; set; }
        public string NomeAmigavel { get; set; }
        public string Nome { get; set; }
        public DateTime DataExpiracao { get; set; }
        public DateTime? DataAlteracao { get; set; }
        public bool Ativo { get; set; }
        public string ChaveCertificado { get; set; }
        public string ChaveSenha { get; set; }
        public string CertificadoOrigem { get; set; }

        [JsonIgnore]
        public X509Certificate2 CertificadoX509 { get; set; }
    }
}
