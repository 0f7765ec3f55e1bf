using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TORRELIO.PowerBI.CTe.Sdk.Api.Features.Envios.CTeRecepcao
{
    /// <summary>
    /// Classe de internalização do CTe Recepcao
    /// </summary>
    public class InternalizarCTeRecepcaoEnvio
    {
        /// <summary>
        /// Chave do Documento Fiscal.
        /// </summary>
        public string ChaveDocumento { get; set; }

        /// <summary>
        /// CNPJ dos participantes.
        /// </summary>
        public List<string> CNPJAtores { get; set; }

        /// <summary>
        /// Documento Fiscal.
        /// </summary>
        public string Documento { get; set; }

        /// <summary>
        /// Origem do Documento Fiscal.
        /// </summary>
        public int Origem { get; set; }

        /// <summary>
        /// Data da recepção do CTe.
        /// </summary>
        public DateTime DataEntrada { get; set; }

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
