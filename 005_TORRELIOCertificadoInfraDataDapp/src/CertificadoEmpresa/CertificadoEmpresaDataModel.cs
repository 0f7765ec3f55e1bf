/*
 * Maps rows of the certificadoempresa table to nullable properties. The CNPJ is held both as a
 * string and as separate base, ordem and DV columns, and PredicateExtractor reads the Column names
 * to build SQL.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace TORRELIO.Certificado.Infra.Data.Dapper.CertificadoEmpresa;

[Table("certificadoempresa")]
public class CertificadoEmpresaDataModel
{
    [Column("id")]
    public string? Id { get; set; }
    [Column("idcertificado")]
    public string? IdCertificado { get; set; }
    [Column("cnpjempresastr")]
    public string? CnpjEmpresaStr { get; set; }
    [Column("cnpjempresabase")]
    public long? CnpjEmpresaBase { get; set; }
    [Column("cnpjempresaordem")]
    public int? CnpjEmpresaOrdem { get; set; }
    [Column("cnpjempresadv")]
    public byte? CnpjEmpresaDV { get; set; }
}
