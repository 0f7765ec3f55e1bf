namespace JalvaTec.eForms.New.CTeServices
{
    /// <summary>
    /// SEFAZ cStat codes the CT-e receive processor tests a receipt consult against (the same codes the batch
    /// processor reads as numbers: 103/105 still pending, 104 processed, 106 not found, 215/225/580 schema,
    /// 108/109/114 service down, above 200 a rejection).
    /// </summary>
    public enum CTeStatus
    {
        /// <summary>Set by the processor itself when the wait for a return times out.</summary>
        NOT_RECEIVED = 37,
        WAITING_REQUEST = 103,
        LOT_PROCESSED = 104,
        LOT_PROCESSING = 105,
        LOT_NOT_FOUND = 106,
        CONNECTION_FAILURE_SVAN_SVFAN_SVRS = 108,
        CONNECTION_FAILURE_SVC = 109,
        WS_NOT_FOUND = 114,
        /// <summary>Upper bound of the non-rejection codes: a cStat above it is a rejection.</summary>
        APPROVED = 200,
        XML_SCHEMA_ERROR = 215,
        XML_VS_SCHEMA_ERROR = 225,
        INVALID_BRAZILIAN_TAX_CODE = 580
    }

    /// <summary>cStat codes of a CT-e nullify (inutilização) return.</summary>
    public static class CteStatusCodes
    {
        /// <summary>Inutilização de número homologado.</summary>
        public const int CSTAT102 = 102;
        /// <summary>Uma parte dos números já está inutilizada.</summary>
        public const int CSTAT256 = 256;
        /// <summary>Já existe pedido de inutilização com a mesma faixa.</summary>
        public const int CSTAT682 = 682;
    }

    /// <summary>cStat codes of a CT-e event return (EPEC).</summary>
    public enum TpStat
    {
        /// <summary>Evento registrado e vinculado ao CT-e.</summary>
        Sucess = 135,
        /// <summary>Evento registrado, mas não vinculado ao CT-e.</summary>
        SucesswihrejeicaotagforaArrayCTe = 136
    }

    /// <summary>cStat codes of a CT-e correction letter (CC-e) event return.</summary>
    public enum LoteRetCTe
    {
        CCE_EVENT_OK = 135,
        /// <summary>Rejeição: duplicidade de evento.</summary>
        CCE_EVENT_ALREADY_REGISTRED = 631
    }

    /// <summary>Tags of the SEFAZ returns the event processors read, by name.</summary>
    public enum SefazTags
    {
        cStat,
        xMotivo,
        infEvento,
        nProt
    }
}
