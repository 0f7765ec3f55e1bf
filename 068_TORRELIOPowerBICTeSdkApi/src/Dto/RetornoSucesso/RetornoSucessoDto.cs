/*
 * Success reply made of a numeric code and a description; the attribute excludes it from code
 * coverage.
 */
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.PowerBI.CTe.Sdk.Api.Dto.RetornoSucesso
{
    [ExcludeFromCodeCoverage]
    public class RetornoSucessoDto
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
