/*
 * Event data for an emitted CTe, passed to InternalizarCTeEmissaoEvento. The client credentials
 * travel on the object, but JsonIgnore keeps them out of Newtonsoft JSON output.
 */
using Newtonsoft.Json;
using System;

namespace TORRELIO.PowerBI.CTe.Sdk.Api.Features.Envios.CTeEmissao
{
    public class InternalizarCTeEmissaoEvento
    {
        public string ChaveDocumento { get; set; }
        public string Documento { get; set; }
        public DateTime DataEmissao { get; set; }
        public int TpEvento { get; set; }
        [JsonIgnore]
        public string ClientId { get; set; }
        [JsonIgnore]
        public string ClientSecret { get; set; }
    }
}
