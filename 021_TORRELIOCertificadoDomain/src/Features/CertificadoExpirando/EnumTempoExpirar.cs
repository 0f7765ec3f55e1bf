/*
 * Lists expiry lookahead windows whose underlying values are the day counts 1, 10, 20, 30 and 45.
 */
using System.ComponentModel;

namespace TORRELIO.Certificado.Domain.Features.CertificadoExpirando;

public enum EnumTempoExpirar
{
    [Description("Filtro para 1 dias")]
    D1 = 1,

    [Description("Filtro para 10 dias")]
    D10 = 10,

    [Description("Filtro para 20 dias")]
    D20 = 20,

    [Description("Filtro para 30 dias")]
    D30 = 30,

    [Description("Filtro para 45 dias")]
    D45 = 45,

}
