/*
 * Data holder carrying a request identifier as a Guid; excluded from coverage.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Dto.ImportarNFe
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class RetornoSucessoImportacaoDto
    {
        public Guid RequisicaoGuid { get; set; }
    }
}
