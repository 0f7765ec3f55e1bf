/*
 * Names of the session entries the Cold web app stores, used as keys with Helper and
 * SessionHelper.
 */
namespace JalvaTec.eForms.eColdWeb.Helpers
{
    public class SessionKeys
    {
        /// <summary>
        /// Helper.GetCurrentUser reads this key to cache the user record.
        /// </summary>
        public static readonly string CurrentUser = "CurrentUser";
        /// <summary>
        /// Unlike the readonly keys, these fields can be assigned, so a change anywhere alters the
        /// key every reader uses.
        /// </summary>
        public static string Coldconnectionkey = "ColdConnections";
        public static string ColdPermissions = "ColdPermissions";
        public static string HaveGroup = "HaveGroup";
        public static string DownloadItems = "DownloadItems";
        public static string Metadatakey = "Metadata";
        public static string SelectedMetadataKey = "SelectedMetadata";
        public static string SelectedAssocieteKey = "SelectedAssociete";
        public static string UserPermissionFilter = "UserPermissionFilter";
        public static string UserGroupString = "UserGroupString";
        public static readonly string AllSelectedRows = "AllSelectedRows";
        public static readonly string QueryArguments = "QueryArguments";
        public static readonly string XmlDisplayComplete = "XmlDisplayComplete";

        public static readonly string AllowDownloadBi = "AllowDownloadBi";
        public static readonly string AllowMail = "AllowMail";
        public static readonly string AllowCSV = "AllowCSV";
        public static readonly string AllowDownloadCold = "AllowDownloadCold";
        public static readonly string AllowRequests = "AllowRequests";
        public static readonly string AllowReport = "AllowReport";

        public static readonly string ColdIdKey = "ColdIdKey";

        /// <summary>
        /// Holds the same text as the literal key Helper.GetCurrentUsername reads, so the two must
        /// stay equal.
        /// </summary>
        public static readonly string ColdUser = "ColdUser";
        public static readonly string EnviromentName = "EnviromentName";



    }
}
