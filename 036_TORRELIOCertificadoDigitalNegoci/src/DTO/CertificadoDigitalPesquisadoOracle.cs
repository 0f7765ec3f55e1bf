/*
 * Carries the same fields as the search result row, except that Id is kept as plain text rather
 * than a Guid.
 */
using System;

namespace TORRELIO.CertificadoDigital.Negocio.DTO
{
    public class CertificadoDigitalPesquisadoOracle
    {
        /// <summary>
        /// No Guid conversion happens here; the text is stored exactly as given.
        /// </summary>
        public string Id { get; set; }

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
