/*
 * Describes a stored certificate as returned by the listing calls, including its expiry date and a
 * list of expiry alerts.
 */
namespace TORRELIO.CertificadoDigital.Cliente.VO
{
    using System;
    using System.Collections.Generic;

    public class CertificadoVO
    {
        public Guid Id { get; set; }

        public string Nome { get; set; }

        public string NomeAmigavel { get; set; }

        public DateTime DataExpiracao { get; set; }

        public List<AlertaDeExpiracao> AlertaDeExpiracao { get; set; }

        public long Cnpj { get; set; }

        /// <summary>
        /// The current state is kept as a raw int.
        /// </summary>
        public int EstadoAtual { get; set; }

        public string ChaveCertificado { get; set; }
     }

    /// <summary>
    /// One expiry alert, holding a day count and a date.
    /// </summary>
    public class AlertaDeExpiracao
    {
        public int Dias { get; set; }

        public DateTime Data { get; set; }
    }
}
