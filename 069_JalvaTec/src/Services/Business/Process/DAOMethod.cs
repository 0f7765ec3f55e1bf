/*
 * Names operations as enum members with implicit values 0 to 38 in declaration order, so inserting
 * or reordering a member changes every later number. Several names match IProcessService methods,
 * such as AddProcess, SetProcess, SetProcessStatus, SetProcessData and SetProcessDataExtraDoc.
 */
namespace JalvaTec.Services.Business.Process
{
    public enum DAOMethod
    {
        InsertLogMessageStatus,
        InsertLogMessage,
        SetDocumentStatus,
        SetAllowDelete,
        RemoveLogMessageStatus,
        SetProcessStatus,
        AddProcess,
        UpdateProcessData,
        SetProcess,
        InsertPrintControlDocument,
        DeleteParcelPrintControlDocument,
        SetLotStatus,
        SetLot,
        SetEventsLot,
        UpdateEvent,
        InsertEvent,
        InsertOrUpdateStatisticsItem,
        InsertStatisticsCancelStatus, 
        InsertStatisticsCloseStatus,
        InsertNullifyStatisticsItems,
        SetFrontEndDocumentStatus,
        InsertOrUpdateFrontEndDocument,
        InsertDownloadItem,
        SetProcessData,
        RemoveEventProcessFromLot,
        InsertDFeResult,
        InsertDFeManifestationResult,
        UpdateNSUDFeConfig,
        UpdateLastConsultDFeConfig,
        UpdateAwaitingIntegration,
        RemoveFromTBMdfeControl,
        SetProcessDataExtraDoc,
        SetDocumentNRec,
        UpdateProcess,
        UpdateEventProcess,
        InsertDFeFailure,
        UpdateDFeFailure,
        UpdateProcessStatusToUnprocessed,
        InsertDatabaseInput
    }

}
