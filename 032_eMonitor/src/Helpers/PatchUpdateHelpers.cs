/*
 * Decides whether a newer signed patch is available for this installation and shows it to the user
 * as a notification and a browser cookie. PatchUpdateChecker reads update settings from a
 * parameters table row and downloads a JSON catalog of patches, cached per URL for 30 minutes. It
 * compares numeric versions with the patch version stored in the registry and keeps only entries
 * whose RSA signature verifies against the configured public key. NotificationAlertHelper turns
 * the result into a synthetic notification and hides it once the user dismisses that version in
 * session. It also writes an alert cookie that combines the patch with stored unread
 * notifications, and any failure in the check yields no update rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.Mvc;
using System.Xml;
using Newtonsoft.Json;
using Microsoft.Win32;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Provider;
using JalvaTec.Util.Manager;
using System.Xml.Serialization;
using eMonitor.Models.UserNotification;

namespace eMonitor.Helpers
{
    public static class NotificationAlertHelper
    {
        /// <summary>
        /// Id given to the patch notification so it can be told apart from stored notifications.
        /// The list overload of SetAlertCookie looks for this value to choose the "update" cookie
        /// value.
        /// </summary>
        public const long SyntheticUpdateNotificationId = -1;
        /// <summary>
        /// The cookie is written with HttpOnly false, so client script can read its value of
        /// "false", "true" or "update".
        /// </summary>
        public const string AlertCookieName = "eFormsMonitornotificationAlert";

        /// <summary>
        /// True when a pending update exists and its version differs, ignoring case, from the one
        /// dismissed in this session. For example, dismissed "105" with available "106" shows the
        /// notification again.
        /// </summary>
        public static bool HasPendingPatchNotification(HttpContextBase context)
        {
            PatchUpdateInfo pendingUpdate = PatchUpdateChecker.GetPendingUpdate();
            if (pendingUpdate == null || string.IsNullOrWhiteSpace(pendingUpdate.AvailableVersion))
                return false;

            string dismissedVersion = GetDismissedVersion(context);
            return !string.Equals(dismissedVersion, pendingUpdate.AvailableVersion, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds the unread (Status 0) patch notification under the same conditions as
        /// HasPendingPatchNotification, or returns null. A blank installed version is replaced by
        /// fixed text in the message.
        /// </summary>
        public static UserNotificationModel CreatePatchNotification(HttpContextBase context)
        {
            PatchUpdateInfo pendingUpdate = PatchUpdateChecker.GetPendingUpdate();
            if (pendingUpdate == null || string.IsNullOrWhiteSpace(pendingUpdate.AvailableVersion))
                return null;

            string dismissedVersion = GetDismissedVersion(context);
            if (string.Equals(dismissedVersion, pendingUpdate.AvailableVersion, StringComparison.OrdinalIgnoreCase))
                return null;

            string installedVersion = string.IsNullOrWhiteSpace(pendingUpdate.InstalledVersion) ? "nenhum patch instalado" : pendingUpdate.InstalledVersion;

            return new UserNotificationModel
            {
                Id = SyntheticUpdateNotificationId,
                Title = "Atualização disponível",
                Message = string.Format(
                    "Existe um novo patch para atualizar. Patch disponível: {0}. Patch atual: {1}. Utilize o Connector Settings para aplicar a atualização.",
                    pendingUpdate.AvailableVersion,
                    installedVersion),
                link = string.Empty,
                CreateDate = DateTime.Now,
                Status = 0
            };
        }

        /// <summary>
        /// Records the version available right now as dismissed. Without a session nothing is
        /// stored, so the notification keeps showing.
        /// </summary>
        public static void DismissPatchNotification(HttpContextBase context)
        {
            PatchUpdateInfo pendingUpdate = PatchUpdateChecker.GetPendingUpdate();
            if (pendingUpdate == null || string.IsNullOrWhiteSpace(pendingUpdate.AvailableVersion))
                return;

            if (context != null && context.Session != null)
            {
                context.Session[SessionKeys.UpdateNotificationDismissedVersion] = pendingUpdate.AvailableVersion;
            }
        }

        /// <summary>
        /// Recomputes the alert cookie from both sources for a plain HttpContext. A pending patch
        /// forces the "update" value even when stored notifications are also unread.
        /// </summary>
        public static void RefreshAlertCookie(HttpContext context)
        {
            if (context == null || context.Response == null)
                return;

            HttpContextWrapper wrapper = new HttpContextWrapper(context);
            bool hasPatchNotification = HasPendingPatchNotification(wrapper);
            bool hasStoredUnreadNotification = HasUnreadStoredNotifications(context);

            SetAlertCookie(new HttpResponseWrapper(context.Response), hasStoredUnreadNotification || hasPatchNotification, hasPatchNotification);
        }

        /// <summary>
        /// Chooses the value by priority: isUpdateAlert gives "update" whatever hasAlert is, then
        /// hasAlert gives "true", and otherwise the value is "false".
        /// </summary>
        public static void SetAlertCookie(HttpResponseBase response, bool hasAlert, bool isUpdateAlert = false)
        {
            if (response == null)
                return;

            string cookieValue = "false";
            if (isUpdateAlert)
            {
                cookieValue = "update";
            }
            else if (hasAlert)
            {
                cookieValue = "true";
            }

            HttpCookie cookie = new HttpCookie(AlertCookieName)
            {
                HttpOnly = false,
                Value = cookieValue
            };
            response.Cookies.Add(cookie);
        }

        /// <summary>
        /// Any Status 0 item raises the alert, and a Status 0 item carrying the synthetic id makes
        /// it an update alert. A null list writes "false".
        /// </summary>
        public static void SetAlertCookie(HttpResponseBase response, IEnumerable<UserNotificationModel> notifications)
        {
            if (notifications == null)
            {
                SetAlertCookie(response, false, false);
                return;
            }

            bool hasPatchUpdateAlert = notifications.Any(x => x.Id == SyntheticUpdateNotificationId && x.Status == 0);
            bool hasAnyAlert = notifications.Any(x => x.Status == 0);

            SetAlertCookie(response, hasAnyAlert, hasPatchUpdateAlert);
        }

        /// <summary>
        /// Returns null when there is no session or nothing has been dismissed; null never equals a
        /// non-blank available version.
        /// </summary>
        private static string GetDismissedVersion(HttpContextBase context)
        {
            if (context == null || context.Session == null)
                return null;

            object dismissedVersion = context.Session[SessionKeys.UpdateNotificationDismissedVersion];
            return dismissedVersion == null ? null : dismissedVersion.ToString();
        }

        /// <summary>
        /// Uses the session's cached notification list when present. Otherwise it loads the user's
        /// notifications for this module from the service and stores them in session, so later
        /// calls reuse them. Any exception counts as no unread notifications.
        /// </summary>
        private static bool HasUnreadStoredNotifications(HttpContext context)
        {
            try
            {
                if (context == null || context.Session == null || context.Session[SessionKeys.CurrentUser] == null)
                    return false;

                var notifications = context.Session[SessionKeys.UserNotifications] as IEnumerable<JalvaTec.eForms.VO.UserNotification.UserNotificationVO>;
                if (notifications == null)
                {
                    var currentUser = context.Session[SessionKeys.CurrentUser] as JalvaTec.eForms.Services.Business.User.UserEntityDTO;
                    if (currentUser == null)
                        return false;

                    var userNotificationService = (JalvaTec.eForms.Services.Business.UserNotification.IUserNotificationService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.UserNotificationService);
                    notifications = userNotificationService.GetAll(JalvaTec.eForms.VO.UserNotification.NotificationReceiverKindEnum.User, currentUser.Id, JalvaTec.eForms.VO.UserNotification.NotificationModuleEnum.eMonitor);
                    context.Session[SessionKeys.UserNotifications] = notifications;
                }

                return notifications != null && notifications.Any(x => x.Status == JalvaTec.eForms.VO.UserNotification.NotificationStatusEnum.Created);
            }
            catch
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Result of a successful check. InstalledVersion is empty when no patch is registered.
    /// </summary>
    public class PatchUpdateInfo
    {
        public string InstalledVersion { get; set; }
        public string AvailableVersion { get; set; }
    }

    /// <summary>
    /// One catalog item deserialized from the downloaded JSON. URL, hash and signature each have a
    /// plain and an Informix variant, and the check uses the set that matches the database
    /// provider.
    /// </summary>
    internal class PatchCatalogEntry
    {
        public string Version { get; set; }
        public string Url { get; set; }
        public string UrlInformix { get; set; }
        public string Sha256 { get; set; }
        public string Sha256Informix { get; set; }
        public string Signature { get; set; }
        public string SignatureInformix { get; set; }
    }

    public static class PatchUpdateChecker
    {
        private const string ConnectorSubKey = @"\Connector";
        private const string RegPatch = "Patch_TORRELIO_e-Forms_Connector";
        private const string CacheKeyPrefix = "eMonitor.PatchUpdate.Catalog.";
        /// <summary>
        /// Value of the TYPE column that selects the settings row in TBPARAMETERS.
        /// </summary>
        private const int AutomaticUpdateParameterType = 101;
        /// <summary>
        /// Absolute lifetime of a cached catalog, so a changed catalog is seen at most 30 minutes
        /// late.
        /// </summary>
        private static readonly TimeSpan CacheDuration = TimeSpan.FromMinutes(30);

        /// <summary>
        /// Returns null unless the settings are enabled, name both a catalog URL and a public key,
        /// and at least one catalog entry passes every filter. For example, installed 104 with
        /// catalog entries 103, 105 and an unsigned 106 gives 105.
        /// </summary>
        public static PatchUpdateInfo GetPendingUpdate()
        {
            try
            {
                PatchUpdateSettingsConfig settings = LoadSettings();
                if (settings == null || !settings.Enabled)
                    return null;

                string versionJsonUrl = settings.GetVersionJsonUrl();
                string publicKeyPem = settings.GetPublicKeyPem();

                if (string.IsNullOrWhiteSpace(versionJsonUrl) || string.IsNullOrWhiteSpace(publicKeyPem))
                    return null;

                IList<PatchCatalogEntry> catalog = DownloadCatalog(versionJsonUrl, settings.GetCatalogTimeoutMs());
                if (catalog == null || catalog.Count == 0)
                    return null;

                // A missing or non-numeric installed version parses to 0, so any entry with a
                // positive numeric version is a candidate.
                string installedPatch = GetInstalledPatchVersion();
                long installedPatchValue = ParsePatch(installedPatch);
                bool informix = IsInformixProvider();

                PatchCatalogEntry latest = catalog
                    .Where(item => item != null && !string.IsNullOrWhiteSpace(item.Version) && !string.IsNullOrWhiteSpace(GetDownloadUrl(item, informix)))
                    .Where(item => ParsePatch(item.Version) > installedPatchValue)
                    .Where(item => PatchUpdateSignature.IsEntrySigned(item, informix, publicKeyPem))
                    .OrderByDescending(item => ParsePatch(item.Version))
                    .FirstOrDefault();

                if (latest == null)
                    return null;

                return new PatchUpdateInfo
                {
                    InstalledVersion = installedPatch ?? string.Empty,
                    AvailableVersion = latest.Version
                };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the patch value under HKLM at the domain's virtual path plus the Connector subkey.
        /// A missing key, a missing value or a read error gives an empty string.
        /// </summary>
        public static string GetInstalledPatchVersion()
        {
            try
            {
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + ConnectorSubKey, false);
                if (regKey == null)
                    return string.Empty;

                object patch = regKey.GetValue(RegPatch, string.Empty);
                return patch == null ? string.Empty : patch.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A missing provider, a missing or null row, or any error returns a disabled default,
        /// which makes GetPendingUpdate return null.
        /// </summary>
        private static PatchUpdateSettingsConfig LoadSettings()
        {
            try
            {
                IProvider provider = DatabaseContext.Instance.Provider;
                if (provider == null)
                    return PatchUpdateSettingsConfig.CreateDefault(false);

                using (IDbConnection connection = provider.CreateConnection())
                {
                    provider.OpenConnection(connection);
                    using (IDbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = " + AutomaticUpdateParameterType.ToString();
                        object value = command.ExecuteScalar();
                        if (value == null || value == DBNull.Value)
                            return PatchUpdateSettingsConfig.CreateDefault(false);

                        return PatchUpdateSettingsConfig.Parse(value.ToString());
                    }
                }
            }
            catch
            {
                return PatchUpdateSettingsConfig.CreateDefault(false);
            }
        }

        /// <summary>
        /// Only successfully parsed catalogs are cached, one per URL. Blank responses and failures
        /// return an empty list without caching, so the next call downloads again.
        /// </summary>
        private static IList<PatchCatalogEntry> DownloadCatalog(string catalogUrl, int timeoutMs)
        {
            try
            {
                string cacheKey = CacheKeyPrefix + catalogUrl;
                if (HttpRuntime.Cache != null)
                {
                    IList<PatchCatalogEntry> cached = HttpRuntime.Cache[cacheKey] as IList<PatchCatalogEntry>;
                    if (cached != null)
                        return cached;
                }

                // Called before each download so that TLS 1.2 is allowed even if the process
                // default leaves it out.
                EnableTls12();
                using (TimedWebClient client = new TimedWebClient { Timeout = timeoutMs })
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers.Add(HttpRequestHeader.UserAgent, "JalvaTec.eForms.eMonitor");

                    string json = client.DownloadString(catalogUrl);
                    if (string.IsNullOrWhiteSpace(json))
                        return new List<PatchCatalogEntry>();

                    IList<PatchCatalogEntry> parsed = JsonConvert.DeserializeObject<List<PatchCatalogEntry>>(json) ?? new List<PatchCatalogEntry>();
                    if (HttpRuntime.Cache != null)
                    {
                        HttpRuntime.Cache.Insert(
                            cacheKey,
                            parsed,
                            null,
                            DateTime.UtcNow.Add(CacheDuration),
                            Cache.NoSlidingExpiration);
                    }

                    return parsed;
                }
            }
            catch
            {
                return new List<PatchCatalogEntry>();
            }
        }

        private static string GetDownloadUrl(PatchCatalogEntry entry, bool informix)
        {
            if (entry == null)
                return string.Empty;

            return informix ? entry.UrlInformix : entry.Url;
        }

        private static bool IsInformixProvider()
        {
            try
            {
                return DatabaseContext.Instance != null && DatabaseContext.Instance.Provider is ConnectorInformixProvider;
            }
            catch
            {
                return false;
            }
        }

        private static void EnableTls12()
        {
            try
            {
                // OR-ing adds TLS 1.2 to the protocols already enabled instead of replacing them.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Versions compare as whole integers. Text such as "1.2" or a blank string parses to 0,
        /// which passes the newer-than-installed filter only when the installed value is negative.
        /// </summary>
        private static long ParsePatch(string version)
        {
            long parsed;
            if (long.TryParse(version, out parsed))
                return parsed;

            return 0L;
        }

        /// <summary>
        /// WebClient has no timeout setting, so the request it creates gets the connect Timeout
        /// and, for HTTP, the ReadWriteTimeout that applies while the body is read.
        /// </summary>
        private class TimedWebClient : WebClient
        {
            public int Timeout { get; set; }

            protected override WebRequest GetWebRequest(Uri address)
            {
                WebRequest request = base.GetWebRequest(address);
                request.Timeout = Timeout;

                HttpWebRequest httpRequest = request as HttpWebRequest;
                if (httpRequest != null)
                    httpRequest.ReadWriteTimeout = Timeout;

                return request;
            }
        }
    }

    /// <summary>
    /// Settings stored in the parameters row, optionally encrypted. The row holds a JSON object, an
    /// XML document with root UpdateSettings, or a bare yes/no word.
    /// </summary>
    [XmlRoot("UpdateSettings")]
    public class PatchUpdateSettingsConfig
    {
        /// <summary>
        /// 30 seconds for the catalog and 10 minutes for downloads. ApplyDefaults uses these in
        /// place of zero or negative values.
        /// </summary>
        public const int DefaultCatalogTimeoutMs = 30000;
        public const int DefaultDownloadTimeoutMs = 600000;

        public bool Enabled { get; set; }
        public string VersionJsonUrl { get; set; }
        public int CatalogTimeoutMs { get; set; }
        public int DownloadTimeoutMs { get; set; }
        public PatchUpdateSignatureSettings Signature { get; set; }

        public static PatchUpdateSettingsConfig CreateDefault(bool enabled)
        {
            return new PatchUpdateSettingsConfig
            {
                Enabled = enabled
            };
        }

        /// <summary>
        /// Decrypts when possible and strips surrounding quotes, then accepts a bare true/false
        /// word or a JSON or XML document; anything else is returned disabled. For example, the
        /// stored value 'sim' becomes sim and gives Enabled with no URL, so GetPendingUpdate finds
        /// no update.
        /// </summary>
        public static PatchUpdateSettingsConfig Parse(string storedValue)
        {
            if (string.IsNullOrWhiteSpace(storedValue))
                return CreateDefault(false);

            string normalized = DecryptIfPossible(storedValue.Trim());
            if (string.IsNullOrWhiteSpace(normalized))
                return CreateDefault(false);

            PatchUpdateSettingsConfig parsed = null;
            string trimmed = normalized.Trim().Trim('\'', '"');

            // Flag words are checked before structure, so a bare "1" enables the feature without a
            // URL or key.
            if (IsTrueValue(trimmed))
                return CreateDefault(true);

            if (IsFalseValue(trimmed))
                return CreateDefault(false);

            if (trimmed.StartsWith("{", StringComparison.Ordinal))
                parsed = ParseJson(trimmed);
            else if (trimmed.StartsWith("<", StringComparison.Ordinal))
                parsed = ParseXml(trimmed);

            if (parsed == null)
                return CreateDefault(false);

            parsed.ApplyDefaults();
            return parsed;
        }

        public string GetVersionJsonUrl()
        {
            return string.IsNullOrWhiteSpace(VersionJsonUrl) ? string.Empty : VersionJsonUrl.Trim();
        }

        public int GetCatalogTimeoutMs()
        {
            return CatalogTimeoutMs > 0 ? CatalogTimeoutMs : DefaultCatalogTimeoutMs;
        }

        public string GetPublicKeyPem()
        {
            if (Signature == null || string.IsNullOrWhiteSpace(Signature.PublicKeyPem))
                return string.Empty;

            return Signature.PublicKeyPem;
        }

        private void ApplyDefaults()
        {
            if (CatalogTimeoutMs <= 0)
                CatalogTimeoutMs = DefaultCatalogTimeoutMs;

            if (DownloadTimeoutMs <= 0)
                DownloadTimeoutMs = DefaultDownloadTimeoutMs;
        }

        /// <summary>
        /// Falls back to the input when decryption throws or yields blank text, so plain-text
        /// settings are accepted too.
        /// </summary>
        private static string DecryptIfPossible(string value)
        {
            try
            {
                string decrypted = JalvaTec.Security.Cryptography.Decrypt(JalvaTec.Security.Cryptography.DefaultKey, value);
                if (!string.IsNullOrWhiteSpace(decrypted))
                    return decrypted;
            }
            catch
            {
            }

            return value;
        }

        /// <summary>
        /// Tries the text as given, then a repaired copy. The first successful deserialization
        /// wins, and null means neither parsed.
        /// </summary>
        private static PatchUpdateSettingsConfig ParseJson(string json)
        {
            foreach (string candidate in GetJsonParseCandidates(json))
            {
                try
                {
                    return JsonConvert.DeserializeObject<PatchUpdateSettingsConfig>(candidate);
                }
                catch
                {
                }
            }

            return null;
        }

        private static IEnumerable<string> GetJsonParseCandidates(string json)
        {
            yield return json;

            string repaired = RepairUnclosedJson(json);
            if (!string.Equals(repaired, json, StringComparison.Ordinal))
                yield return repaired;
        }

        /// <summary>
        /// Counts braces and brackets outside string literals, honouring backslash escapes, then
        /// appends the missing closers, all brackets first and then braces. For example,
        /// {"Enabled":true,"Signature":{"PublicKeyPem":"k" ends with an object balance of 2 and
        /// gets }} appended. An unterminated string or a surplus closer leaves the text unchanged.
        /// </summary>
        private static string RepairUnclosedJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
                return json;

            int objectBalance = 0;
            int arrayBalance = 0;
            bool inString = false;
            bool escaping = false;

            for (int i = 0; i < json.Length; i++)
            {
                char current = json[i];

                if (inString)
                {
                    if (escaping)
                        escaping = false;
                    else if (current == '\\')
                        escaping = true;
                    else if (current == '"')
                        inString = false;

                    continue;
                }

                if (current == '"')
                    inString = true;
                else if (current == '{')
                    objectBalance++;
                else if (current == '}')
                    objectBalance--;
                else if (current == '[')
                    arrayBalance++;
                else if (current == ']')
                    arrayBalance--;
            }

            if (inString || objectBalance < 0 || arrayBalance < 0)
                return json;

            StringBuilder repaired = new StringBuilder(json);
            for (int i = 0; i < arrayBalance; i++)
                repaired.Append(']');

            for (int i = 0; i < objectBalance; i++)
                repaired.Append('}');

            return repaired.ToString();
        }

        /// <summary>
        /// Deserializes with DTD processing prohibited and no resolver, so no external entities are
        /// fetched. Any error gives null.
        /// </summary>
        private static PatchUpdateSettingsConfig ParseXml(string xml)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(PatchUpdateSettingsConfig));
                XmlReaderSettings readerSettings = new XmlReaderSettings
                {
                    DtdProcessing = DtdProcessing.Prohibit,
                    XmlResolver = null
                };
                using (System.IO.StringReader reader = new System.IO.StringReader(xml))
                using (XmlReader xmlReader = XmlReader.Create(reader, readerSettings))
                {
                    return serializer.Deserialize(xmlReader) as PatchUpdateSettingsConfig;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Comparisons ignore case and run after Parse has trimmed quotes and whitespace.
        /// </summary>
        private static bool IsTrueValue(string value)
        {
            return value.Equals("1", StringComparison.OrdinalIgnoreCase)
                || value.Equals("true", StringComparison.OrdinalIgnoreCase)
                || value.Equals("s", StringComparison.OrdinalIgnoreCase)
                || value.Equals("sim", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsFalseValue(string value)
        {
            return value.Equals("0", StringComparison.OrdinalIgnoreCase)
                || value.Equals("false", StringComparison.OrdinalIgnoreCase)
                || value.Equals("n", StringComparison.OrdinalIgnoreCase)
                || value.Equals("nao", StringComparison.OrdinalIgnoreCase)
                || value.Equals("não", StringComparison.OrdinalIgnoreCase);
        }
    }

    public class PatchUpdateSignatureSettings
    {
        /// <summary>
        /// PEM text of the RSA public key that catalog entry signatures are verified against.
        /// </summary>
        public string PublicKeyPem { get; set; }
    }

    internal static class PatchUpdateSignature
    {
        /// <summary>
        /// The provider-specific URL, hash and signature must all be present, and the hash must be
        /// 64 hex digits. The signed text is the version, URL and lowercased hash, each trimmed and
        /// joined by "|". For example, version " 105 " with hash "AB…" gives "105|&lt;url&gt;|ab…".
        /// </summary>
        public static bool IsEntrySigned(PatchCatalogEntry update, bool informix, string publicKeyPem)
        {
            if (update == null || string.IsNullOrWhiteSpace(publicKeyPem))
                return false;

            string downloadUrl = informix ? update.UrlInformix : update.Url;
            string hash = informix ? update.Sha256Informix : update.Sha256;
            string signature = informix ? update.SignatureInformix : update.Signature;

            if (string.IsNullOrWhiteSpace(downloadUrl) || string.IsNullOrWhiteSpace(hash) || string.IsNullOrWhiteSpace(signature))
                return false;

            if (!IsHexSha256(hash))
                return false;

            string canonicalPayload =
                Normalize(update.Version) + "|" +
                Normalize(downloadUrl) + "|" +
                Normalize(hash).ToLowerInvariant();

            return VerifySignature(canonicalPayload, signature, publicKeyPem);
        }

        /// <summary>
        /// Verifies an RSA PKCS#1 v1.5 signature over the UTF-8 payload using SHA-256. Bad base64,
        /// a bad key or a mismatch all return false.
        /// </summary>
        private static bool VerifySignature(string canonicalPayload, string signatureBase64, string publicKeyPem)
        {
            try
            {
                byte[] signature = Convert.FromBase64String((signatureBase64 ?? string.Empty).Trim());
                byte[] data = Encoding.UTF8.GetBytes(canonicalPayload ?? string.Empty);

                using (RSACryptoServiceProvider rsa = CreateRsaFromPublicPem(publicKeyPem))
                {
                    return rsa.VerifyData(data, CryptoConfig.MapNameToOID("SHA256"), signature);
                }
            }
            catch
            {
                return false;
            }
        }

        private static bool IsHexSha256(string value)
        {
            if (string.IsNullOrWhiteSpace(value) || value.Trim().Length != 64)
                return false;

            string normalized = value.Trim();
            for (int i = 0; i < normalized.Length; i++)
            {
                char c = normalized[i];
                bool valid = (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
                if (!valid)
                    return false;
            }

            return true;
        }

        private static string Normalize(string value)
        {
            return (value ?? string.Empty).Trim();
        }

        /// <summary>
        /// Strips the PEM armour and line breaks, base64-decodes the DER body and imports only the
        /// modulus and exponent.
        /// </summary>
        private static RSACryptoServiceProvider CreateRsaFromPublicPem(string pem)
        {
            string base64 = pem
                .Replace("-----BEGIN PUBLIC KEY-----", string.Empty)
                .Replace("-----END PUBLIC KEY-----", string.Empty)
                .Replace("\r", string.Empty)
                .Replace("\n", string.Empty)
                .Trim();

            byte[] spki = Convert.FromBase64String(base64);
            byte[] modulus;
            byte[] exponent;

            DecodeX509SubjectPublicKeyInfo(spki, out modulus, out exponent);

            RSAParameters rsaParameters = new RSAParameters
            {
                Modulus = modulus,
                Exponent = exponent
            };

            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(rsaParameters);
            return rsa;
        }

        /// <summary>
        /// Walks the DER layout SEQUENCE { AlgorithmIdentifier, BIT STRING { SEQUENCE { modulus
        /// INTEGER, exponent INTEGER } } }. The algorithm identifier is skipped by its length
        /// without being read.
        /// </summary>
        private static void DecodeX509SubjectPublicKeyInfo(byte[] spki, out byte[] modulus, out byte[] exponent)
        {
            int offset = 0;
            ExpectTag(spki, ref offset, 0x30);
            // The outer length is read only to move the offset past it.
            ReadLength(spki, ref offset);

            ExpectTag(spki, ref offset, 0x30);
            int algorithmLength = ReadLength(spki, ref offset);
            offset += algorithmLength;

            ExpectTag(spki, ref offset, 0x03);
            int bitStringLength = ReadLength(spki, ref offset);
            if (bitStringLength < 1)
                throw new CryptographicException("BIT STRING invalido.");

            offset++; // unused bits

            ExpectTag(spki, ref offset, 0x30);
            ReadLength(spki, ref offset);

            ExpectTag(spki, ref offset, 0x02);
            modulus = ReadIntegerBytes(spki, ref offset);

            ExpectTag(spki, ref offset, 0x02);
            exponent = ReadIntegerBytes(spki, ref offset);
        }

        private static void ExpectTag(byte[] data, ref int offset, byte tag)
        {
            if (offset >= data.Length || data[offset] != tag)
                throw new CryptographicException("ASN.1 invalido.");

            offset++;
        }

        /// <summary>
        /// The short form returns the byte itself. The long form reads up to four following bytes
        /// big-endian, so 0x82 0x01 0x0F gives 271.
        /// </summary>
        private static int ReadLength(byte[] data, ref int offset)
        {
            if (offset >= data.Length)
                throw new CryptographicException("ASN.1 incompleto.");

            int first = data[offset++];
            if ((first & 0x80) == 0)
                return first;

            int lengthBytes = first & 0x7F;
            if (lengthBytes == 0 || lengthBytes > 4 || (offset + lengthBytes) > data.Length)
                throw new CryptographicException("ASN.1 length inválido.");

            int length = 0;
            for (int i = 0; i < lengthBytes; i++)
                length = (length << 8) | data[offset++];

            return length;
        }

        /// <summary>
        /// Drops one leading zero byte, which DER adds to keep a positive integer's top bit clear,
        /// so a 257-byte modulus becomes 256 bytes. The offset still advances by the full encoded
        /// length.
        /// </summary>
        private static byte[] ReadIntegerBytes(byte[] data, ref int offset)
        {
            int length = ReadLength(data, ref offset);
            if (length < 1 || offset + length > data.Length)
                throw new CryptographicException("ASN.1 incompleto.");

            int valueOffset = offset;
            int valueLength = length;
            if (valueLength > 1 && data[valueOffset] == 0x00)
            {
                valueOffset++;
                valueLength--;
            }

            byte[] result = new byte[valueLength];
            Buffer.BlockCopy(data, valueOffset, result, 0, valueLength);
            offset += length;
            return result;
        }
    }
}
