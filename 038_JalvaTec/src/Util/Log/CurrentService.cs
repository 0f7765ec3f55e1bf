/*
 * Identifies which program or service is running; LogFactory switches on it to pick the registry
 * key and log folder, and to decide whether the license log path is updated.
 */
namespace JalvaTec.Util.Log
{
    public enum CurrentService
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
        /// No member has the value 17.
        /// </summary>
        eMonitor = 18,
        EPECService = 19,
        ConnectorServices = 20,
        DFeService = 21,
        UpdateDatabase = 22,
        TaskRunner = 23,
        PowerBIReport = 24,
        Administrator = 25,
        TIC_WayThread = 26,
    }
}
