/*
 * Service identifiers with explicit values that start at 1. Because no member is 0, a default
 * value matches none of them. No member uses 17, between FormsService at 16 and eMonitor at 18.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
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
        eMonitor = 18,
        EPECService = 19,
        ConnectorServices = 20
    }
}
