/*
 * Payload for an issued-NFe event: key, document, issue date and an integer event type; the
 * credential properties are JsonIgnore and are excluded from the serialized JSON.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.NFeEmissao
{
    using Newtonsoft.Json;

    public class InternalizarNFeEmissaoEvento
    {
        public string ChaveDocumento { get; set; }

        public string Documento { get; set; }

        public System.DateTime DataEmissao { get; set; }

        public int TpEvento { get; set; }

        [JsonIgnore]
        public string ClientId { get; set; }

        [JsonIgnore]
        public string ClientSecret { get; set; }
    }
}
