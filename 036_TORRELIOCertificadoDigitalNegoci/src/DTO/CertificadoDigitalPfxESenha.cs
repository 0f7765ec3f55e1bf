using System;

namespace TORRELIO.CertificadoDigital.Negocio.DTO
{
    public class CertificadoDigitalPfxESenha
    {
        /// <summary>
        /// Id da entidade de certificado digital
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Text form of Id as 32 hex digits without dashes.
        /// </summary>
        public string IdString { get { return Id.ToString("N"); } set { Id = new Guid(value); } }

        /// <summary>
        /// Nome do certificado
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// Nome amigavel do certificado
        /// </summary>
        public string NomeAmigavel { get; set; }

        /// <summary>
        /// Cnpj do certificado
        /// </summary>
        public long Cnpj { get; set; }

        /// <summary>
        /// Bytes do certificado no formato pfx
        /// </summary>
        public byte[] CadeiaBytesDoCertificado { get; set; }

        /// <summary>
        /// Senha do certificado
        /// </summary>
        public string Senha { get; set; }

        /// <summary>
        /// Chave de acesso do Hsm para o certificado
        /// </summary>
        public string ChaveCertificado { get; set; }

        /// <summary>
        /// Chave de acesso do Hsm para a senha do certificado
        /// </summary>
        public string ChaveSenha { get; set; }
        
    }
}
