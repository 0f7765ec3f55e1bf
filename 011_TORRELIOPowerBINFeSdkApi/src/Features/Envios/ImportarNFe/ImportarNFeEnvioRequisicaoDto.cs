/*
 * Batch form of an import request, where one document type and one actor list are shared by many
 * XML documents; both lists start empty rather than null.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.ImportarNFe
{
    using System.Collections.Generic;

    public class ImportarNFeEnvioRequisicaoDto
    {
        public TipoDocumentoEnum TipoDeFilial { get; set; }

        public List<string> CnpjAtores { get; set; } = new List<string>();

        public List<Documento> Documentos { get; set; } = new List<Documento>();
    }
}
