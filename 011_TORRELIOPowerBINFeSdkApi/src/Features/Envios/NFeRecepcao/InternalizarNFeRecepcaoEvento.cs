/*
 * Payload for a received-NFe event: key, actor CNPJ list, document, integer event type, origin
 * code, and entry and issue dates. CNPJAtores is null until set, and the credential properties are
 * kept out of the JSON.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.NFeRecepcao
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class InternalizarNFeRecepcaoEvento
    {
        public string ChaveDocumento { get; set; }

        public List<string> CNPJAtores { get; set; }

        public string Documento { get; set; }

        public int TpEvento { get; set; }

        public int Origem { get; set; }

        public System.DateTime DataEntrada { get; set; }

        public System.DateTime DataEmissao { get; set; }

        [JsonIgnore]
        public string ClientId { get; set; }

        [JsonIgnore]
        public string ClientSecret { get; set; }
    }
}
