/*
 * Maps the company-certificate entity to tables, choosing one of two mappings from the provider
 * name given to the constructor. When that name contains "Oracle", it uses an upper-case table,
 * fixes every column's type and name, and adds a foreign key to the certificate entity. Any other
 * provider gets the "certificadodigital" schema, with column types left to that provider's
 * conventions. In both branches CnpjEmpresaObj is left out of the model, so only the CNPJ string,
 * base, order and DV values are stored.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;
using System;

namespace TORRELIO.Certificado.Infra.Data.CertificadoEmpresa;

public class CertificadoEmpresaConfiguration : IEntityTypeConfiguration<CertificadoEmpresaVo>
{
    private readonly string _provider;

    public CertificadoEmpresaConfiguration(string provider) => _provider = provider;

    public void Configure(EntityTypeBuilder<CertificadoEmpresaVo> builder)
    {
        builder.Ignore(c => c.CnpjEmpresaObj);

        // Contains is case-sensitive and matches anywhere in the name, so only a provider name
        // carrying "Oracle" with that capitalization takes this branch; every other name falls to
        // the else branch.
        if (_provider.Contains("Oracle"))
        {
            builder.ToTable("CERTIFICADOEMPRESA");

            builder.HasKey(c => c.Id);

            builder.Property(c => c.Id)
                .HasColumnType("NUMBER(19)")
                .HasColumnName("ID")
                .ValueGeneratedOnAdd()
                .IsRequired();

            builder.Property(c => c.IdCertificado)
                .HasColumnType("RAW(16)")
                .HasColumnName("IDCERTIFICADO")
                .IsRequired();

            builder.Property(c => c.CnpjEmpresaStr)
                .HasColumnType("VARCHAR2(14)")
                .HasColumnName("CNPJEMPRESASTR");

            builder.Property(c => c.CnpjEmpresaBase)
                .HasColumnType("NUMBER(19)")
                .HasColumnName("CNPJEMPRESABASE");

            builder.Property(c => c.CnpjEmpresaOrdem)
                .HasColumnType("NUMBER(10)")
                .HasColumnName("CNPJEMPRESAORDEM");

            builder.Property(c => c.CnpjEmpresaDV)
                .HasColumnType("NUMBER(3)")
                .HasColumnName("CNPJEMPRESADV");

            // Restrict makes deleting a certificate that still has company rows fail instead of
            // cascading to them.
            builder.HasOne<CertificadoVo>()
                .WithMany()
                .HasForeignKey(c => c.IdCertificado)
                .HasConstraintName("FK_CERT_EMP_CERT")
                .OnDelete(DeleteBehavior.Restrict);
        }
        else
        {
            // No foreign key is declared on this path, so these rows are not tied to the
            // certificate table in the model.
            builder.ToTable("CertificadoEmpresa", "certificadodigital");
            builder.HasKey(c => c.Id);

            builder.Property(c => c.Id)
                .HasColumnName("Id")
                .IsRequired();

            builder.Property(c => c.IdCertificado);
            builder.Property(c => c.CnpjEmpresaStr);
            builder.Property(c => c.CnpjEmpresaBase);
            builder.Property(c => c.CnpjEmpresaOrdem);
            builder.Property(c => c.CnpjEmpresaDV);
        }
    }
}
