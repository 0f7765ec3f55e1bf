/*
 * Payload for importing one document: the key, the actor CNPJs, the document type, the content and
 * the file name. ClientId and ClientSecret are marked JsonIgnore, so Newtonsoft serialization
 * leaves them out of the body.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.ImportarNFe
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class ImportarNFeEnvio
    {
        public string ChaveDocumento { get; set; }

        public List<string> CnpjAtores { get; set; } = new List<string>();

        public TipoDocumentoEnum TipoDeFilial { get; set; }

        public string Documento { get; set; }

        public string NomeArquivo { get; set; }

        [JsonIgnore]
        public string ClientId { get; set; }

        [JsonIgnore]
        public string ClientSecret { get; set; }
    }
}
