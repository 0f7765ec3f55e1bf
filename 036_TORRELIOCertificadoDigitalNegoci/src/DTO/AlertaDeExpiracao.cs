/*
 * Pairs a day count before expiry with the date it falls on.
 */
using System;

namespace TORRELIO.CertificadoDigital.Negocio.DTO
{
    public class AlertaDeExpiracao
    {
        public int Dias { get; set; }
        public DateTime Data { get; set; }
    }
}
