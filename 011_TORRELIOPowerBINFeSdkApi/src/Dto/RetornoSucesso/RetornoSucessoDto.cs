/*
 * Data holder pairing a numeric code with a text description; excluded from coverage.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Dto.RetornoSucesso
{
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class RetornoSucessoDto
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
