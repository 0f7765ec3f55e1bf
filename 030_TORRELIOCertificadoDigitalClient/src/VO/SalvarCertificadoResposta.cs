/*
 * Result of saving a certificate: its id, the outcome state, whether the save was an update, its
 * names and its CNPJ.
 */
namespace TORRELIO.CertificadoDigital.Cliente.VO
{
    using System;

    public class SalvarCertificadoResposta
    {
        public Guid Id { get; set; }

        public EstadoSalvamentoEnum Estado { get; set; }

        public bool Atualizacao { get; set; }

        public string Nome { get; set; }

        public string NomeAmigavel { get; set; }

        public long Cnpj { get; set; }
    }

    /// <summary>
    /// Save outcomes; Sucesso is the first member, so it is the enum's default value, 0.
    /// </summary>
    public enum EstadoSalvamentoEnum
    {
        Sucesso,
        CertificadoEnviadoExpirado,
        SenhaDiferentedoCertificado,
        CadeiaDeBytesInvalida
    }
}
