/*
 * Creates the certificadodigital schema and its Certificado and CertificadoEmpresa tables, adding
 * the NumeroSerie index to a Certificado table that lacks it. Up calls one step per object, and
 * each step first checks whether its object already exists, so a database that already has some of
 * them only gets the rest. Every step returns the migration wrapped in a Result, which Up
 * discards.
 */
using System;
using TORRELIO.Space.Base.Domain.SharedKernel;

namespace TORRELIO.Certificado.Migracoes.V1000;

[FluentMigrator.Migration(2023010000001)]
public class Migracao2022010000001 : FluentMigrator.Migration
{
	public override void Up()
	{
		// The schema comes first because every table below is created inside it.
		CriarSchema(this);
		CriarTabela_Certificado(this);
		CriarTabela_IndiceCertificado(this);
		CriarTabela_CertificadoEmpresa(this);
	}

	/// <summary>
	/// Rolling back this version makes no change, so the schema and tables stay.
	/// </summary>
	public override void Down()
	{
	}

	private static Result<Exception, FluentMigrator.Migration> CriarSchema(FluentMigrator.Migration migration)
	{
		if (!migration.Schema.Schema("certificadodigital").Exists())
		{
			migration.Create.Schema("certificadodigital");
		}

		return migration;
	}

	/// <summary>
	/// The Certificado table with the columns the EF and Dapper mappings read; the index on
	/// NumeroSerie comes with it (the step below adds it to a table made before).
	/// </summary>
	private static Result<Exception, FluentMigrator.Migration> CriarTabela_Certificado(FluentMigrator.Migration migration)
	{
		// DataExpiracao and the four alert dates are not nullable, so every insert must supply
		// them.
		if (!migration.Schema.Schema("certificadodigital").Table("Certificado").Exists())
		{
			migration
				.Create.Table("Certificado")
				.InSchema("certificadodigital")
				.WithColumn("Id").AsGuid().NotNullable().PrimaryKey()
				.WithColumn("Certificado").AsBinary(int.MaxValue).Nullable()
				.WithColumn("Nome").AsString(200).Nullable()
				.WithColumn("NomeAmigavel").AsString(500).Nullable()
				.WithColumn("Senha").AsString(500).Nullable()
				.WithColumn("DataExpiracao").AsDateTime().NotNullable()
				.WithColumn("Alerta7Dias").AsDateTime().NotNullable()
				.WithColumn("Alerta15Dias").AsDateTime().NotNullable()
				.WithColumn("Alerta30Dias").AsDateTime().NotNullable()
				.WithColumn("Alerta45Dias").AsDateTime().NotNullable()
				.WithColumn("DataAlteracao").AsDateTime().Nullable()
				.WithColumn("Ativo").AsBoolean().NotNullable()
				.WithColumn("CnpjStr").AsString(14).Nullable()
				.WithColumn("CnpjBase").AsInt64().Nullable()
				.WithColumn("CnpjOrdem").AsInt32().Nullable()
				.WithColumn("CnpjDV").AsByte().Nullable()
				.WithColumn("ChaveCertificado").AsString(50).Nullable()
				.WithColumn("ChaveSenha").AsString(50).Nullable()
				.WithColumn("NumeroSerie").AsString(100).Nullable().Indexed("IX_Certificado_NumeroSerie");
		}

		return migration;
	}

	/// <summary>
	/// The existence checks read the database before this migration's queued creates run, so on a
	/// fresh database the table check is false here and the index is not declared a second time.
	/// </summary>
	private static Result<Exception, FluentMigrator.Migration> CriarTabela_IndiceCertificado(FluentMigrator.Migration migration)
	{
		// The index is only added when the Certificado table already exists; a fresh database gets
		// it with the table in CriarTabela_Certificado.
		if (migration.Schema.Schema("certificadodigital").Table("Certificado").Exists() &&
			!migration.Schema.Schema("certificadodigital").Table("Certificado").Index("IX_Certificado_NumeroSerie").Exists())
		{
			migration.Create.Index("IX_Certificado_NumeroSerie")
				.OnTable("Certificado").InSchema("certificadodigital")
				.OnColumn("NumeroSerie");
		}

		return migration;
	}

	/// <summary>
	/// CertificadoEmpresa holds company CNPJs, as text and in numeric parts, against a certificate
	/// Id. No foreign key to Certificado is declared, so IdCertificado values are not checked
	/// against it.
	/// </summary>
	private static Result<Exception, FluentMigrator.Migration> CriarTabela_CertificadoEmpresa(FluentMigrator.Migration migration)
	{
		if (!migration.Schema.Schema("certificadodigital").Table("CertificadoEmpresa").Exists())
		{
			migration
				.Create.Table("CertificadoEmpresa")
				.InSchema("certificadodigital")
				.WithColumn("Id").AsInt64().Identity().NotNullable().PrimaryKey().WithColumnDescription("Identificador auto incremento")
				.WithColumn("IdCertificado").AsGuid().NotNullable().WithColumnDescription("Identifica se o certificado está ativo")
				.WithColumn("CnpjEmpresaStr").AsString(14).Nullable()
				.WithColumn("CnpjEmpresaBase").AsInt64().Nullable().Indexed("IX_CertificadoEmpresa_CnpjEmpresa")
				.WithColumn("CnpjEmpresaOrdem").AsInt32().Nullable()
				.WithColumn("CnpjEmpresaDV").AsByte().Nullable();
		}

		return migration;
	}
}
