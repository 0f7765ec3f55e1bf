using System;
using Newtonsoft.Json;

namespace TORRELIO.PowerBI.CTe.Sdk.Api.Features.Envios.CTeEmissao
{
    /// <summary>
    /// Classe de internalização do CTe Emissao
    /// </summary>
    public class InternalizarCTeEmissaoEnvio
    {
        /// <summary>
        /// Chave do Documento Fiscal.
        /// </summary>
        public string ChaveDocumento { get; set; }

        /// <summary>
        /// Documento Fiscal.
        /// </summary>
        public string Documento { get; set; }

        /// <summary>
        /// Data da emissão do CTe.
        /// </summary>
        public DateTime DataEmissao { get; set; }

        /// <summary>
        /// Id da api identity para as ediras e saneadores.
        /// </summary>
        [JsonIgnore]
        public string ClientId { get; set; }

        /// <summary>
        /// Secret da api identity para as ediras e saneadores.
        /// </summary>
        [JsonIgnore]
        public string ClientSecret { get; set; }
    }
}
