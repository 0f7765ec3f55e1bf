/*
 * Search response carrying a certificate's raw PFX bytes, its password and the two HSM key names
 * kept for it.
 */
using System;

namespace TORRELIO.CertificadoDigital.Negocio.RNA.BuscarCertificados
{
    public class PesquisaCertificadoDigitalRespostaPfx
    {
        public Guid Id { get; set; }
        public byte[] CertificadoPfx { get; set; }
        public string Senha { get; set; }
        public string ChaveCertificado { get; set; }
        public string ChaveSenha { get; set; }
    }
}
