/*
 * Names of the session entries shared across the application, held as static readonly strings so
 * every reader and writer of a slot uses the same key. Most values equal their member names, but
 * DetailMessages and StatusDownloadConnect are stored under different strings. Code that reads the
 * session with a literal must use the stored string.
 */
using System.Web;

namespace eMonitor.Helpers
{
    public class SessionKeys
    {
        public SessionKeys() { }
        /// <summary>
        /// Holds the logged-in user. Notification lookup treats a missing entry as no unread
        /// notifications and reads the user's id from it.
        /// </summary>
        public static readonly string CurrentUser = "CurrentUser";
        public static readonly string RemotingPorts = "RemotingPorts";
        public static readonly string Data = "Data";
        public static readonly string Data2 = "Data2";
        public static readonly string HelperData = "HelperData";
        public static readonly string TempBuffer = "TempBuffer";
        public static readonly string Jobs = "Jobs";
        /// <summary>
        /// Stored under a name that differs from the member, so literal lookups must use the string
        /// value.
        /// </summary>
        public static readonly string DetailMessages = "ProcessedDocumentDetailMessages";
        public static readonly string JobThreads = "JobThreads";
        public static readonly string JobEventThreads = "JobEventThreads";
        public static readonly string EmailSenders = "EmailSenders";
        public static readonly string CurrentWayConnection = "CurrentWayConnection";
        public static readonly string EnableControlledPrinting = "EnableControlledPrinting";
        public static readonly string Menus = "Menus";
        public static readonly string IsWorkingOffline = "IsWorkingOffline";
        public static readonly string IsWorkingPortal = "IsWorkingPortal";
        public static readonly string ColdWebServicePrint = "ColdWebServicePrint";
        public static readonly string ChildDocuments = "ChildDocuments";
        public static readonly string ChildOpenDocuments = "ChildOpenDocuments";
        public static readonly string ChildPrintedDocuments = "ChildPrintedDocuments";
        public static readonly string Printers = "Printers";
        public static readonly string PrintServer = "PrintServer";
        public static readonly string CCeReasons = "CCeReasons";
        public static readonly string JobsByLogDocId = "JobsByLogDocId";
        public static readonly string InstancesControlIdsByPort = "InstancesControlIdsByPort";
        public static readonly string SELDERIXFrontEndStatusCorrected = "SELDERIXFrontEndStatusCorrected";
        public static readonly string SELDERIXFrontEndStatusUncorrected = "SELDERIXFrontEndStatusUncorrected";
        public static readonly string SELDERIXFrontEndStatusResent = "SELDERIXFrontEndStatusResent";
        public static readonly string SELDERIXFrontEndStatusAll = "SELDERIXFrontEndStatusAll";
        public static readonly string Rejections = "Rejections";
        public static readonly string CorrectionsDetail = "CorrectionsDetail";
        public static readonly string CurrentRejection = "CurrentRejection";
        public static readonly string UserIsMaster = "UserIsMaster";
        public static readonly string DocumentPDFConnect = "DocumentPDFConnect";
        public static readonly string RequestOfExtensionFilter = "RequestOfExtensionFilter";
        public static readonly string RequestOfExtensionCancel = "RequestOfExtensionCancel";
        public static readonly string EventList = "EventList";
        public static readonly string RequestOfExtensionList = "RequestOfExtensionList";
        public static readonly string HTMLGenerator = "HTMLGenerator";
        public static readonly string UseSecondModelFrontEnd = "UseSecondModelFrontEnd";
        public static readonly string AddCstatRejection = "AddCstatRejection";
        public static readonly string RemoveCstatRejection = "RemoveCstatRejection";
        public static readonly string FilterCorrectionDocument = "FilterCorrectionDocument";
        public static readonly string CorrectionDocumentSearchResult = "CorrectionDocumentSearchResult";
        /// <summary>
        /// The key string differs from the member name.
        /// </summary>
        public static readonly string StatusDownloadConnect = "DownloadTypeConnect";
        public static readonly string RecopiDownloadFile = "RecopiDownloadFile";
        public static readonly string RecopiInternalIdFile = "RecopiInternalIdFile";
        public static readonly string ControlledPrintingFilterModel = "ControlledPrintingFilterModel";
        public static readonly string EnviromentName = "EnviromentName";
        public static readonly string DisableRejectedDocuments = "DisableRejectedDocuments";
        public static readonly string FilterCNPJ = "FilterCNPJ";
        /// <summary>
        /// Cache of the user's stored notifications, filled on the first lookup and reused for the
        /// rest of the session.
        /// </summary>
        public static readonly string UserNotifications = "UserNotifications";
        /// <summary>
        /// Holds the patch version the user dismissed. A different available version makes the
        /// notification show again.
        /// </summary>
        public static readonly string UpdateNotificationDismissedVersion = "UpdateNotificationDismissedVersion";
    }
}
