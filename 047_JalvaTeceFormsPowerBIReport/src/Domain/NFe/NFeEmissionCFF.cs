using JalvaTec.eForms.PowerBIReport.Domain.Shared;

namespace JalvaTec.eForms.PowerBIReport.Domain.NFe
{
    /// <summary>
    /// Contém os dados de um documento de recepção do projeto CFF
    /// </summary>
    public class NFeEmissionCFF
    {
        /// <summary>
        /// Identificador do registro do documento
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// JobId do arquivo
        /// </summary>
        public long JobId { get; set; }

        /// <summary>
        /// Chave de acesso do documento
        /// </summary>
        public string DocKey { get; set; }

        /// <summary>
        /// XMl do documento
        /// </summary>
        public string DocXml { get; set; }

        /// <summary>
        /// XMl do evento
        /// </summary>
        public string RetXml { get; set; }

        /// <summary>
        /// Tipo do documento
        /// </summary>
        public DocumentTypeEnum DocType { get; set; }

        /// <summary>
        /// Client Id para geração de Token
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Client Secret para geração de Token
        /// </summary>
        public string ClientSecret { get; set; }

        /// <summary>
        /// Data de inserção do registro
        /// </summary>
        public System.DateTime InsertDate { get; set; }
    }
}
