namespace JalvaTec.eForms.Services.Business.EntryDestManifestation
{
    /// <summary>
    /// VO para controle de documentos para geração de manifestações negativas
    /// @since 14/07/2020
    /// </summary>
    public class LogDocForNegativeManifVO
    {
        public long LogDocID { get; set; }

        public long ProcessID { get; set; }

        /// <summary>
        /// The stored document XML. It must contain infNFe, tpAmb and infProt for the manager to
        /// process it.
        /// </summary>
        public string DocumentLegacy { get; set; }

        // 29/09/2020 - Identifica a conexão de origem do documento ou do arquivo - [835-129]
        public int ConnectionId { get; set; }
    }
}
