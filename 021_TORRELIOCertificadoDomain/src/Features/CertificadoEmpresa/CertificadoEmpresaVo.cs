/*
 * Links a certificate id to a company Cnpj, which is held as a parsed Cnpj and exposed as a string
 * and as separate parts.
 */
using System.Diagnostics.CodeAnalysis;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Domain.TiposDados;

namespace TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;

[ExcludeFromCodeCoverage]
public class CertificadoEmpresaVo : Entity
{
    public Guid IdCertificado { get; set; }
    public Cnpj? CnpjEmpresaObj { get; set; }

    public string? CnpjEmpresaStr
    {
        get => CnpjEmpresaObj?.ToString();
        // A string that fails Cnpj.TryParse clears CnpjEmpresaObj, so the Base, Ordem and DV
        // properties then read null.
        set => CnpjEmpresaObj = Cnpj.TryParse(value, out var cnpj) ? cnpj : null;
    }

    /// <summary>
    /// The setters discard their input, so these values always come from CnpjEmpresaObj.
    /// </summary>
    public long? CnpjEmpresaBase { get => CnpjEmpresaObj?.Base; private set { } }
    public int? CnpjEmpresaOrdem { get => CnpjEmpresaObj?.Ordem; private set { } }
    public byte? CnpjEmpresaDV { get => CnpjEmpresaObj?.DV; private set { } }
}
