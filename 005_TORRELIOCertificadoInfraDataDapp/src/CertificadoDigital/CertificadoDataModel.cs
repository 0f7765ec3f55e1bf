/*
 * Holds one row of the certificado table, with Table and Column attributes from
 * System.ComponentModel.DataAnnotations.Schema naming the table and the column each property maps
 * to. The class has no logic, so values pass through its properties unchanged.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace TORRELIO.Certificado.Infra.Data.Dapper.CertificadoDigital
{
    [Table("certificado")]
    public class CertificadoDataModel
    {
        [Column("id")]
        public string Id { get; set; }

        /// <summary>
        /// Stored as a byte array rather than text, so the certificate content travels as raw
        /// bytes.
        /// </summary>
        [Column("certificado")]
        public byte[] Certificado { get; set; }

        [Column("senha")]
        public string Senha { get; set; }

        [Column("nomeamigavel")]
        public string NomeAmigavel { get; set; }

        [Column("dataexpiracao")]
        public DateTime DataExpiracao { get; set; }

        /// <summary>
        /// The four alert dates are non-nullable, so an instance built without them holds
        /// DateTime.MinValue rather than null, unlike DataAlteracao.
        /// </summary>
        [Column("alerta7dias")]
        public DateTime Alerta7Dias { get; set; }

        [Column("alerta15dias")]
        public DateTime Alerta15Dias { get; set; }

        [Column("alerta30dias")]
        public DateTime Alerta30Dias { get; set; }

        [Column("alerta45dias")]
        public DateTime Alerta45Dias { get; set; }

        [Column("dataalteracao")]
        public DateTime? DataAlteracao { get; set; }

        /// <summary>
        /// Typed as short rather than bool, with no default set here, so a new instance starts at
        /// 0.
        /// </summary>
        [Column("ativo")]
        public short Ativo { get; set; }

        /// <summary>
        /// The same identifier appears as text here and as three nullable numeric parts below; this
        /// class does nothing to keep them consistent.
        /// </summary>
        [Column("cnpjstr")]
        public string CnpjStr { get; set; }

        [Column("cnpjbase")]
        public long? CnpjBase { get; set; }

        [Column("cnpjordem")]
        public int? CnpjOrdem { get; set; }

        [Column("cnpjdv")]
        public byte? CnpjDV { get; set; }

        [Column("chavecertificado")]
        public string ChaveCertificado { get; set; }

        [Column("chavesenha")]
        public string ChaveSenha { get; set; }

        [Column("numeroserie")]
        public string NumeroSerie { get; set; }

        [Column("nome")]
        public string Nome { get; set; }
    }
}
