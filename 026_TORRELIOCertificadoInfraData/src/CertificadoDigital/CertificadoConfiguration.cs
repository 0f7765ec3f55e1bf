/*
 * Maps the certificate entity to its database table with Entity Framework Core, choosing between
 * two dialect-specific mappings from the provider text given at construction. When that text
 * contains "Oracle", the table, every column name and every column type are set explicitly, and
 * the method returns early. Otherwise a schema-qualified table is mapped, and only the Id column
 * name is set by hand. Configure depends only on the stored provider text, so one instance per
 * provider is enough.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;

namespace TORRELIO.Certificado.Infra.Data.CertificadoDigital
{

    /// <summary>
    /// EF Core calls Configure while it builds the model.
    /// </summary>
    public class CertificadoConfiguration : IEntityTypeConfiguration<CertificadoVo>
    {
        /// <summary>
        /// Read only by Configure. It is the sole input that picks the dialect.
        /// </summary>
        private readonly string _provider;

        /// <summary>
        /// The provider must not be null, because Configure calls Contains on it and would throw.
        /// </summary>
        public CertificadoConfiguration(string provider)
        {
            _provider = provider;
        }

        public void Configure(EntityTypeBuilder<CertificadoVo> builder)
        {
            // Contains is an ordinal, case-sensitive match. Any provider text with "Oracle" in it
            // matches, but "oracle" or "ORACLE" falls through to the SQL Server mapping.
            if (_provider.Contains("Oracle"))
            {
                // Mapeamento do nome da tabela (Oracle é Case-Sensitive com aspas)
                builder.ToTable("CERTIFICADO");

                //chave primária da tabela
                builder.HasKey(c => c.Id);

                // Mapeamento das colunas (Oracle DDL.sql)
                builder.Property(c => c.Id)
                    .HasColumnName("ID")
                    .HasColumnType("RAW(16)") // Guid
                    .IsRequired();

                // BLOB is given with no size, so the certificate content has no column length
                // limit here.
                builder.Property(c => c.Certificado)
                    .HasColumnName("CERTIFICADO")
                    .HasColumnType("BLOB"); // Hospedado no LargeObject do Oracle

                builder.Property(c => c.Nome)
                    .HasColumnName("NOME")
                    .HasColumnType("VARCHAR2(200)");

                builder.Property(c => c.NomeAmigavel)
                    .HasColumnName("NOMEAMIGAVEL")
                    .HasColumnType("VARCHAR2(500)");

                builder.Property(c => c.Senha)
                    .HasColumnName("SENHA")
                    .HasColumnType("VARCHAR2(100)");

                // The expiry date and the four alert dates below are forced NOT NULL. Other
                // columns without IsRequired get their nullability from the property's CLR type.
                builder.Property(c => c.DataExpiracao)
                    .HasColumnName("DATAEXPIRACAO")
                    .HasColumnType("TIMESTAMP")
                    .IsRequired();

                builder.Property(c => c.Alerta7Dias)
                    .HasColumnName("ALERTA7DIAS")
                    .HasColumnType("TIMESTAMP")
                    .IsRequired();

                builder.Property(c => c.Alerta15Dias)
                    .HasColumnName("ALERTA15DIAS")
                    .HasColumnType("TIMESTAMP")
                    .IsRequired();

                builder.Property(c => c.Alerta30Dias)
                    .HasColumnName("ALERTA30DIAS")
                    .HasColumnType("TIMESTAMP")
                    .IsRequired();

                builder.Property(c => c.Alerta45Dias)
                    .HasColumnName("ALERTA45DIAS")
                    .HasColumnType("TIMESTAMP")
                    .IsRequired();

                builder.Property(c => c.DataAlteracao)
                    .HasColumnName("DATAALTERACAO")
                    .HasColumnType("TIMESTAMP");

                builder.Property(c => c.Ativo)
                    .HasColumnName("ATIVO")
                    .HasColumnType("NUMBER(1)") // OracleBool no SDK
                    .IsRequired();

                builder.Property(c => c.ChaveCertificado)
                    .HasColumnName("CHAVECERTIFICADO")
                    .HasColumnType("VARCHAR2(50)");

                builder.Property(c => c.ChaveSenha)
                    .HasColumnName("CHAVESENHA")
                    .HasColumnType("VARCHAR2(50)");

                builder.Property(c => c.NumeroSerie)
                    .HasColumnName("NUMEROSERIE")
                    .HasColumnType("VARCHAR2(100)");

                // The CNPJ is stored twice: as 14 characters of text and split into three numeric
                // parts. NUMBER(19), NUMBER(10) and NUMBER(3) are wide enough for the long, int
                // and byte values that DesativarOutrosCertificadosAsync compares against, for
                // example a byte of 255 fits in NUMBER(3).
                builder.Property(c => c.CnpjStr)
                    .HasColumnName("CNPJSTR")
                    .HasColumnType("VARCHAR2(14)");

                builder.Property(c => c.CnpjBase)
                    .HasColumnName("CNPJBASE")
                    .HasColumnType("NUMBER(19)");

                builder.Property(c => c.CnpjOrdem)
                    .HasColumnName("CNPJORDEM")
                    .HasColumnType("NUMBER(10)");

                builder.Property(c => c.CnpjDV)
                    .HasColumnName("CNPJDV")
                    .HasColumnType("NUMBER(3)");

                // This return keeps the fallback mapping below from running as well. Without it,
                // the later ToTable and HasColumnName calls would replace the Oracle names, since
                // EF keeps the last setting.
                return;
            }

            // ==========================================
            // Fallback de Dialeto: SQL Server (Mapeamento Original)
            // ==========================================

            builder.ToTable("Certificado", "certificadodigital");
            // In this branch column names and types come from provider conventions, so each column
            // is named after its property.
            builder.HasKey(c => c.Id);

            // Id is the only column here whose name is set explicitly.
            builder.Property(c => c.Id)
                .HasColumnName("Id")
                .IsRequired();
            // Each bare Property call only registers the property as mapped and adds no
            // configuration beyond the defaults.
            builder.Property(c => c.Certificado);
            builder.Property(c => c.Nome);
            builder.Property(c => c.NomeAmigavel);
            builder.Property(c => c.Senha);
            builder.Property(c => c.DataExpiracao);
            builder.Property(c => c.Alerta7Dias);
            builder.Property(c => c.Alerta15Dias);
            builder.Property(c => c.Alerta30Dias);
            builder.Property(c => c.Alerta45Dias);
            builder.Property(c => c.DataAlteracao);
            builder.Property(c => c.Ativo);
            builder.Property(c => c.CnpjStr);
            builder.Property(c => c.CnpjBase);
            builder.Property(c => c.CnpjOrdem);
            builder.Property(c => c.CnpjDV);
            builder.Property(c => c.ChaveCertificado);
            builder.Property(c => c.ChaveSenha);
            builder.Property(c => c.NumeroSerie);
        }
    }
}
