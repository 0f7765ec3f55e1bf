/*
 * Pairs a document's XML text with its file name.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.ImportarNFe
{
    public class Documento
    {
        public string Xml { get; set; }

        public string NomeArquivo { get; set; }
    }
}
