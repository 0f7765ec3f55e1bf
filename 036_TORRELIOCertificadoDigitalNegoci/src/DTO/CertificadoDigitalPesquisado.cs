/*
 * Search result row for one stored certificate: its identity, names, expiry date, the four alert
 * dates, CNPJ and HSM key name.
 */
using System;

namespace TORRELIO.CertificadoDigital.Negocio.DTO
{
    public class CertificadoDigitalPesquisado
    {
        public Guid Id { get; set; }

        /// <summary>
        /// Hex form of Id with no hyphens; assigning a string replaces Id through Guid's
        /// constructor, which throws on text it cannot parse.
        /// </summary>
        public string IdString { get { return Id.ToString("N"); } set { Id = new Guid(value); } }

        public string Nome { get; set; }

        public string NomeAmigavel { get; set; }

        public DateTime DataExpiracao { get; set; }

        public DateTime Alerta7Dias { get; set; }

        public DateTime Alerta15Dias { get; set; }

        public DateTime Alerta30Dias { get; set; }

        public DateTime Alerta45Dias { get; set; }

        public long Cnpj { get; set; }

        public string ChaveCertificado { get; set; }
    }
}
