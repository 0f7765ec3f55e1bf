namespace JalvaTec.eFormsMessages
{
    public enum MessageType
    {
        Geral = 0,
        Evento = 1,
        // Names the service layer passes; their stored numbers are not known from the code.
        Outbound = 2,
        Informative = 3,
        Email = 4,
        Error = 5,
        System = 6,
        Sefaz = 7,
        Log = 8,
        Xml = 9,
        Done = 10,
        CStat = 11,
        Provider = 12,
        TORRELIO = 13,
        Processing = 14,
        ApplicationMap = 15,
        Moved = 16,
        Final = 17,
        Receipt = 18,
        InfringementOfRule = 19,
        Success = 20,
        LogDocument = 21,
        AutoMessage = 22,
        Document = 23,
        B2B = 24,
        NONE = 25,
        Both = 26,
        ApplicationError = 27,
        ReturnOfConsult = 28,
        Technical = 29,
        Inbound = 30,
        JobViolation = 31,
        NFeMDFe = 32,
        NFe = 33,
        Reject = 34,
        Business = 35,
        Custom = 36,
    }

    public enum MessageFactoryType
    {
        NFe = 0,
        CTe = 1,
        DPEC = 2,

        Geral = 3,

        ADe = 4,
        MDFe = 5,

        /// <summary>
        /// Values are explicit and 6 is skipped; renumbering changes what stored integers map to.
        /// </summary>
        CTe200 = 7,

        // Messages the eMonitor reads as CSTAT messages (no CSTAT URL for them); the stored value is not known from the code.
        Cstat = 8,
        // Names the service layer passes; their stored numbers are not known from the code.
        Processor = 9,
        NotCatalog = 10,
        Native = 11,
        Send = 12,
        T005 = 13,
        Internal = 14,
        Event = 15,
        MessageFactory = 16,
        TORRELIOSegurancaMensagem = 17,
        Business = 18,
        Certificado = 19,
        DocSearch = 20,
        ERP = 21,
        ConnectorErrorMessages = 22,
        Unknown = 23,
        NFeIntegration = 24,
        Entry = 25,
        JalvaTec = 26,
        ConnectorDefaultMessages = 27,
        DFE = 28,
        Initial = 29,
        PattanElement = 30,
        Platform = 31,
        Central = 32,
        Integration = 33,
        Service = 34,
        Translation = 35,
        aut = 36,
        autorizada_pelo_ajuste = 37,
        TORRELIO = 38,
        Failure = 39,
        EFORMS = 40,
        LocalError = 41,
        Full = 42,
        // the database input parser's messages (066's nullify tool looks a document's process up by one); value not known from the code
        DataBaseParser = 43,
    }

    public interface IMessageFactory
    {
        string GetMessage(int messageID);
    }
}
