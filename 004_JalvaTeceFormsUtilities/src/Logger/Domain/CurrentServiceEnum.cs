/*
 * Numbers services and tools with explicit integer values, so reordering the members keeps each
 * number.
 */
namespace JalvaTec.eForms.Utilities.Logger.Domain
{
    public enum CurrentServiceEnum
    {
        ConnectorService = 1,
        EntryDocumentsService = 2,
        ColdService = 3,
        ERPPrintService = 4,
        DPECService = 5,
        ConnectorSettings = 6,
        MessagesService = 7,
        ImportData = 8,
        B2BService = 9,
        SelderixSellersService = 10,
        XmlImportService = 11,
        ColdRequestDistributorService = 12,
        ColdFileGeneratorService = 13,
        Tool = 14,
        ImpressionControlService = 15,
        FormsService = 16,
        /// <summary>
        /// No member has 17, so casting 17 to this enum gives an unnamed value.
        /// </summary>
        eMonitor = 18,
        EPECService = 19,
        ConnectorServices = 20,
        DFeService = 21,
        UpdateDatabase = 22
    }
}
