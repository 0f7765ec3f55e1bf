/*
 * Search response that carries a certificate as PFX bytes, along with its password, id and two key
 * strings.
 */
namespace TORRELIO.CertificadoDigital.Cliente.VO
{
    using System;

    public class PesquisaCertificadoDigitalRespostaPfx
    {
        public Guid Id { get; set; }
        public byte[] CertificadoPfx { get; set; }

        public string Senha { get; set; }

        public string ChaveCertificado { get; set; }
        public string ChaveSenha { get; set; }
    }
}
