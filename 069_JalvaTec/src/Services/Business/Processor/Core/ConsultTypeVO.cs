/*
 * Lists consultation modes with fixed integer values from 0 to 12, pairing web-service and
 * process-base variants for full, events-only and integrate-status consults.
 */
namespace JalvaTec.Services.Business.Processor.Core
{
    public enum ConsultTypeVO
    {
        WebService = 0,
        ProcessBase = 1,

        WebServiceOnlyEvents = 2,
        ProcessBaseOnlyEvents = 3,

        WebServiceIntegrateStatus = 4,
        ProcessBaseIntegrateStatus = 5,


        /// <summary>
        /// Explicit numbers keep each member's integer unchanged if members are reordered or
        /// inserted.
        /// </summary>
        QueryManifestEventOnDB = 6,
        QueryManifestEventOnDBSefaz = 7,
        QueryManifestEventOnSefaz = 8,
        EntryDocumentsOnProcessDB = 9,
        ConsultEntryDocumentsStatusAndEventsOnSefaz = 10,
        ConsultAndSaveResultDocumentStatusAndEvents = 11,
        ConsultAndUpdateDatabaseForEntryDocumentStatusAndEvents = 12
    }
}
