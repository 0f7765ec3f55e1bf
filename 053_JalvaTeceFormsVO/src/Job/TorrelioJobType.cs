using System.ComponentModel;

namespace JalvaTec.eForms.VO.Job
{
    /// <summary>
    /// Enum do tipo do trabalho de impressão
    /// </summary>
    public enum TorrelioJobType
    {
        /// <summary>
        /// Values 0..7 are contiguous, then 8 is skipped and the Entry document kinds run 9..12.
        /// </summary>
        [Description("Forms")]
        Forms = 0,

        [Description("NF-e")]
        NFe = 1,

        [Description("DPS")]
        DPS = 2,

        [Description("FPS")]
        FPS = 3,

        [Description("CT-e")]
        CTe = 4,

        [Description("Filter")]
        Filter = 5,

        [Description("Entry")]
        Entry = 6,

        /// <summary>
        /// MDF-e
        /// </summary>
        [Description("MDF-e")]
        MDFe = 7,

        /// <summary>
        /// Entry MDF-e
        /// </summary>
        [Description("Entry MDF-e")]
        EntryMDFe = 9,

        /// <summary>
        /// Entry NF-e
        /// </summary>
        [Description("Entry NF-e")]
        EntryNFe = 10,

        /// <summary>
        /// Entry CT-e
        /// </summary>
        [Description("Entry CT-e")]
        EntryCTe = 11,

        /// <summary>
        /// Entry CT-e OS
        /// </summary>
        [Description("Entry CT-e OS")]
        EntryCTeOS = 12,
        // Kinds the eMonitor screens read; their stored KIND values are not known from the code.
        Product = 13,
        Service = 14,
        Invoice = 15,
        OCR = 16,
        Contingency = 17,
        ProductBranch = 18,
        ServiceBranch = 19,
        CteBranch = 20,
        NfseBranch = 21,
        POSIntegrador = 22,
        Event = 23,
        TorrelioNestJob = 24,
        ImportadorSAT = 25,
        ImportadorSPED = 26,
        ImportadorNFCOM = 27,
        ImportadorBPETSS = 28,
        ConsultDFe = 29,
        ReceiveMGVAN = 30,
        NF5_SERVICES_LOW_VOLUME = 31,
        NF6_SERVICES_HIGH_VOLUME = 32,
        NF8_STATEMENT_ACCOUNT_NEGOT = 33,
        // CT-e OS issuing kind the job DAOs read beside NFe and CTe; its stored KIND value is not known from the code.
        [Description("CT-e OS")]
        CTeOS = 34,
        // Kinds the 069 job, log-document, statistics and B2B queries read; no member above means them, and their stored KIND values are not known from the code.
        POST_EVENT = 35,
        PRE_EVENT = 36,
        PULL_EVENT = 37,
        SEVENTEEN = 38,
        BatchImporter = 39,
        RetrievedDocument = 40,
        Confirmation = 41,
        SendEntryDestNegativeManifestation = 42,
        SendEntryDestConfirmation = 43,
        SEFAZ = 44,
        RFB = 45,
        CCe = 46,
        CTE_ANUL = 47,
        CTE_MULTIMODAL = 48,
        Archive = 49,
        Pdf = 50,
        ALL = 51,
        Map = 52,
        EntryIntegrationXML = 53,
        EntryIntegrationDB = 54,
        ReceiveEmail = 55,
        EntryConfigurationIntegration = 56,
        Writer = 57,
        PrintManager = 58,
        Integration = 59,
        Ccg = 60,
        TorrelioPdf = 61,
        // Kinds the process manager screen (066) tells apart; their stored KIND values are not known from the code.
        Tombamento = 62,
        ConciliadorContribuinte = 63,
        NfeMultijob = 64,
        CteMultijob = 65

    }
}
