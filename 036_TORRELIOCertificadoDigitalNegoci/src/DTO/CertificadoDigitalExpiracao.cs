/*
 * Holds a certificate's Id and its four alert dates; IdString reads the Id as 32 hex digits
 * without hyphens and parses text back into it.
 */
using System;

namespace TORRELIO.CertificadoDigital.Negocio.DTO
{
    public class CertificadoDigitalExpiracao
    {
        public Guid Id { get; set; }
        public string IdString { get { return Id.ToString("N"); } set { Id = new Guid(value); } }
        public DateTime Alerta7Dias { get; set; }
        public DateTime Alerta15Dias { get; set; }
        public DateTime Alerta30Dias { get; set; }
        public DateTime Alerta45Dias { get; set; }
    }
}
