/*
 * Checks for, downloads and launches connector patch installers. Settings are read once from a
 * database parameter row and cached in _settings, the installed patch number comes from the
 * registry, and the catalog is a JSON list fetched from the configured URL. GetAvailableUpdates
 * keeps the catalog entries whose numeric version is above the installed one and that have a URL
 * for the current database provider, newest first. DownloadAndExecute verifies the entry's
 * signature, downloads into a temp folder named for the version, checks the SHA-256, unpacks a zip
 * when needed and starts the installer. The Informix check decides which URL, hash and signature
 * data of an entry apply at each step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Ionic.Zip;
using log4net;
using Microsoft.Win32;
using Newtonsoft.Json;
using JalvaTec.Util.Log;
using JalvaTec.Util.Manager;

namespace JalvaTec.eForms.Connector.Settings.Update {
    public class UpdateService {
        /// <summary>
        /// Appended to the domain's virtual path to form the subkey under HKEY_LOCAL_MACHINE that
        /// holds the patch value.
        /// </summary>
        private static readonly string ConnectorSubKey = @"\Connector";
        private static readonly string RegPatch = "Patch_TORRELIO_e-Forms_Connector";
        /// <summary>
        /// Selects the TBPARAMETERS row whose PARAMETERSXML column holds the update settings.
        /// </summary>
        private static readonly int AutomaticUpdateParameterType = 101;
        private readonly ILog _log;
        /// <summary>
        /// Filled lazily by GetSettings and kept for the life of the instance. This includes the
        /// disabled default produced after a load failure, so changed settings are only picked up
        /// by a new UpdateService.
        /// </summary>
        private UpdateSettingsConfig _settings;

        public UpdateService() {
            _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        }

        /// <summary>
        /// Returns the registry value as text, or an empty string when the key or value is missing
        /// or reading fails. ParsePatch turns that empty string into 0, so any catalog version
        /// above 0 then counts as newer.
        /// </summary>
        public string GetInstalledPatchVersion() {
            try {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + ConnectorSubKey, false);
                if (key == null)
                    return string.Empty;

                object value = key.GetValue(RegPatch, string.Empty);
                return value == null ? string.Empty : value.ToString();
            }
            catch (Exception exception) {
                _log.Debug("Falha ao ler a versao de patch no registro: " + exception.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// LoadSettingsFromDatabase already absorbs database errors, so this mostly returns the
        /// cached Enabled flag. Any other failure gives false.
        /// </summary>
        public bool IsAutomaticUpdateEnabled() {
            try {
                return GetSettings().Enabled;
            }
            catch (Exception exception) {
                _log.Debug("Falha ao consultar o parametro de atualizacao automatica: " + exception.Message);
                return false;
            }
        }

        public IList<UpdateInfo> GetAvailableUpdates() {
            // DownloadCatalog logs and returns an empty list on any failure, so this method
            // returns an empty list in that case too.
            IList<UpdateInfo> catalog = DownloadCatalog();
            if (catalog == null || catalog.Count == 0)
                return new List<UpdateInfo>();

            long installedPatch = ParsePatch(GetInstalledPatchVersion());

            // Each entry needs a non-blank version and a non-blank URL for the current provider.
            // Versions compare as whole numbers: with 1203 installed and catalog versions 1205,
            // 1.3 and 1204, the 1.3 entry parses to 0 and drops out, leaving 1205 then 1204.
            return catalog
                .Where(item => item != null && !string.IsNullOrWhiteSpace(item.Version) && !string.IsNullOrWhiteSpace(GetDownloadUrl(item)))
                .Where(item => ParsePatch(item.Version) > installedPatch)
                .OrderByDescending(item => ParsePatch(item.Version))
                .ToList();
        }

        public bool IsInformix() {
            return IsInformixProvider();
        }

        /// <summary>
        /// Returns a bool instead of throwing, but uses the same provider flag and configured
        /// public key as the EnsureEntrySigned call in DownloadAndExecute.
        /// </summary>
        public bool IsPackageSigned(UpdateInfo update) {
            return UpdatePackageSignature.IsEntrySigned(update, IsInformixProvider(), GetSettings().GetPublicKeyPem());
        }

        /// <summary>
        /// Blocks for the whole download, and reportProgress may be null. Throws when the entry has
        /// no URL for the current provider, fails the signature or hash check, fails or times out
        /// while downloading, or holds no installer.
        /// </summary>
        public void DownloadAndExecute(UpdateInfo update, Action<int, string> reportProgress) {
            string downloadUrl = GetDownloadUrl(update);
            if (string.IsNullOrWhiteSpace(downloadUrl))
                throw new InvalidOperationException("A atualização selecionada não possui um endereço de download.");

            bool informix = IsInformixProvider();
            // The entry is verified before anything is downloaded, so a rejected entry causes no
            // transfer.
            UpdatePackageSignature.EnsureEntrySigned(update, informix, GetSettings().GetPublicKeyPem());

            // The hash field matches the URL chosen by GetDownloadUrl, because both follow the
            // same provider check.
            string expectedSha256 = informix ? update.Sha256Informix : update.Sha256;

            // One folder per version under the user's temp path. A retry of the same version
            // reuses the folder and writes to the same file name.
            string workFolder = Path.Combine(Path.GetTempPath(), "NDDeFormsUpdate", update.Version);
            Directory.CreateDirectory(workFolder);

            string fileName = GetFileNameFromUrl(downloadUrl);
            string downloadedPath = Path.Combine(workFolder, fileName);

            Report(reportProgress, 0, "Baixando atualizacao...");
            DownloadFile(downloadUrl, downloadedPath, reportProgress);

            Report(reportProgress, 90, "Validando assinatura do pacote...");
            try {
                // On a mismatch the downloaded file is deleted, ignoring deletion errors, and the
                // original exception is rethrown. ResolveExecutable and later runs therefore never
                // see that file.
                UpdatePackageSignature.EnsureFileMatchesHash(downloadedPath, expectedSha256);
            }
            catch {
                try {
                    if (File.Exists(downloadedPath))
                        File.Delete(downloadedPath);
                }
                catch { }
                throw;
            }

            // Runs only after the hash check, so extraction and launch act on the checked file.
            string executablePath = ResolveExecutable(downloadedPath, workFolder, reportProgress);

            Report(reportProgress, 100, "Iniciando o instalador...");
            // The installer is started without waiting for it to finish.
            StartInstaller(executablePath);
        }

        /// <summary>
        /// Empty for a null entry. Otherwise it returns UrlInformix or Url depending on the
        /// provider, and that value may itself be null or blank, which callers test.
        /// </summary>
        public string GetDownloadUrl(UpdateInfo update) {
            if (update == null)
                return string.Empty;

            if (IsInformixProvider())
                return update.UrlInformix;

            return update.Url;
        }

        /// <summary>
        /// The first call reads the database, and later calls return the cached object.
        /// </summary>
        private UpdateSettingsConfig GetSettings() {
            if (_settings != null)
                return _settings;

            _settings = LoadSettingsFromDatabase();
            return _settings;
        }

        /// <summary>
        /// A missing provider, a missing row, a NULL column or any exception yields a disabled
        /// default. Otherwise the column text goes to UpdateSettingsConfig.Parse, which handles
        /// encryption and format.
        /// </summary>
        private UpdateSettingsConfig LoadSettingsFromDatabase() {
            try {
                JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
                if (provider == null)
                    return UpdateSettingsConfig.CreateDefault(false);

                // The connection and command are disposed on every return path, including the
                // early default returns.
                using (IDbConnection connection = provider.CreateConnection(null)) {
                    provider.OpenConnection(connection);

                    using (IDbCommand command = connection.CreateCommand()) {
                        command.CommandText = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = " + AutomaticUpdateParameterType;

                        object value = command.ExecuteScalar();
                        if (value == null || value == DBNull.Value)
                            return UpdateSettingsConfig.CreateDefault(false);

                        return UpdateSettingsConfig.Parse(value.ToString());
                    }
                }
            }
            catch (Exception exception) {
                _log.Debug("Falha ao ler configuracao de atualizacao: " + exception.Message);
                return UpdateSettingsConfig.CreateDefault(false);
            }
        }

        /// <summary>
        /// The main form's selected provider is checked first. If it is unavailable, throws or
        /// isn't Informix, the type of the active DatabaseContext provider decides. An error in
        /// either step counts as not Informix.
        /// </summary>
        private static bool IsInformixProvider() {
            try {
                if (JalvaTec.Connector.Settings.Main.ConnectorMain.Instance != null &&
                    JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.MainForm != null &&
                    JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.MainForm.Provider == JalvaTec.Core.DAL.DBProviders.Informix) {
                    return true;
                }
            }
            catch { }

            try {
                return JalvaTec.Core.DAL.DatabaseContext.Instance != null &&
                       JalvaTec.Core.DAL.DatabaseContext.Instance.Provider is JalvaTec.Core.DAL.Informix.InformixProvider;
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Returns an empty list when the URL is blank, the response is blank or JSON null, or any
        /// request or parse error occurs. Errors are only logged at debug level.
        /// </summary>
        private IList<UpdateInfo> DownloadCatalog() {
            try {
                EnableTls12();

                string url = GetSettings().GetVersionJsonUrl();
                if (string.IsNullOrWhiteSpace(url))
                    return new List<UpdateInfo>();

                // Uses the catalog timeout, which is 30 seconds unless configured.
                using (WebClient client = CreateWebClient(GetSettings().GetCatalogTimeoutMs())) {
                    string response = client.DownloadString(url);
                    if (string.IsNullOrWhiteSpace(response))
                        return new List<UpdateInfo>();

                    return JsonConvert.DeserializeObject<List<UpdateInfo>>(response) ?? new List<UpdateInfo>();
                }
            }
            catch (Exception exception) {
                _log.Debug("Falha ao consultar atualizações: " + exception.Message);
                return new List<UpdateInfo>();
            }
        }

        private void DownloadFile(string url, string destinationPath, Action<int, string> reportProgress) {
            EnableTls12();

            int timeoutMs = GetSettings().GetDownloadTimeoutMs();
            using (WebClient client = CreateWebClient(timeoutMs)) {
                // The async download is used only for its progress events. The calling thread
                // blocks until the completion event fires or no progress arrives within the
                // download timeout, so this method is synchronous and must not run on the UI
                // thread if progress updates marshal to it.
                using (ManualResetEvent completed = new ManualResetEvent(false)) {
                    Exception downloadError = null;
                    // Each progress event sets this to 1 and the wait loop resets it to 0, so it
                    // records whether any progress arrived during the last interval.
                    int activity = 0;

                    client.DownloadProgressChanged += delegate (object sender, DownloadProgressChangedEventArgs args) {
                        Interlocked.Exchange(ref activity, 1);
                        Report(reportProgress, args.ProgressPercentage, "Baixando atualizacao... " + args.ProgressPercentage + "%");
                    };

                    client.DownloadFileCompleted += delegate (object sender, AsyncCompletedEventArgs args) {
                        downloadError = args.Error;
                        completed.Set();
                    };

                    client.DownloadFileAsync(new Uri(url), destinationPath);
                    // With the default 600000 ms, the loop keeps waiting as long as at least one
                    // progress event arrives in each ten-minute window. The first window with none
                    // cancels the request, waits up to another interval for the completion event,
                    // and throws a timeout.
                    while (!completed.WaitOne(timeoutMs)) {
                        if (Interlocked.Exchange(ref activity, 0) == 0) {
                            client.CancelAsync();
                            completed.WaitOne(timeoutMs);
                            throw new WebException("Tempo limite excedido ao baixar a atualizacao.", WebExceptionStatus.Timeout);
                        }
                    }

                    // An error reported by the completion event, such as a network failure, is
                    // rethrown on the calling thread.
                    if (downloadError != null)
                        throw downloadError;
                }
            }

            // A missing or zero-length file counts as a failed download even when no error was
            // reported.
            if (!File.Exists(destinationPath) || new FileInfo(destinationPath).Length == 0)
                throw new InvalidOperationException("O arquivo de atualizacao nao foi baixado corretamente.");
        }

        /// <summary>
        /// A .exe path is used as is, and a zip, detected by extension or by its first two bytes,
        /// is extracted and searched; anything else throws. A file saved under the fallback name
        /// update.bin is therefore accepted only when IsZip's byte check matches.
        /// </summary>
        private string ResolveExecutable(string downloadedPath, string workFolder, Action<int, string> reportProgress) {
            if (IsExecutable(downloadedPath))
                return downloadedPath;

            if (IsZip(downloadedPath)) {
                Report(reportProgress, 95, "Extraindo atualizacao...");

                string extractFolder = Path.Combine(workFolder, "extracted");
                // Clearing the previous extraction keeps executables left over from an earlier
                // attempt out of FindInstaller's search.
                if (Directory.Exists(extractFolder))
                    Directory.Delete(extractFolder, true);

                Directory.CreateDirectory(extractFolder);
                using (ZipFile zip = ZipFile.Read(downloadedPath)) {
                    zip.ExtractAll(extractFolder, ExtractExistingFileAction.OverwriteSilently);
                }

                string executablePath = FindInstaller(extractFolder);
                if (string.IsNullOrEmpty(executablePath))
                    throw new InvalidOperationException("Nao foi encontrado o instalador (.exe) no pacote de atualizacao.");

                return executablePath;
            }

            throw new InvalidOperationException("O arquivo de atualizacao nao e um instalador valido.");
        }

        /// <summary>
        /// Preference order: a non-uninstall exe whose name contains patch, setup, eforms or
        /// torrelio; then any non-uninstall exe; then the first exe found. The result is null only
        /// when the package holds no exe.
        /// </summary>
        private static string FindInstaller(string extractFolder) {
            // Subfolders are searched too, and "first" in the preference rules follows the order
            // GetFiles returns.
            string[] executables = Directory.GetFiles(extractFolder, "*.exe", SearchOption.AllDirectories);
            if (executables.Length == 0)
                return null;

            // With uninstall.exe, tool.exe and Setup.exe this picks Setup.exe. Without Setup.exe
            // the next rule takes tool.exe, and with only uninstall.exe the last fallback returns
            // it.
            string installer = executables.FirstOrDefault(path => {
                    string name = Path.GetFileName(path) ?? string.Empty;
                    return name.IndexOf("uninstall", StringComparison.OrdinalIgnoreCase) < 0 &&
                           (name.IndexOf("patch", StringComparison.OrdinalIgnoreCase) >= 0 ||
                            name.IndexOf("setup", StringComparison.OrdinalIgnoreCase) >= 0 ||
                            name.IndexOf("eforms", StringComparison.OrdinalIgnoreCase) >= 0 ||
                            name.IndexOf("torrelio", StringComparison.OrdinalIgnoreCase) >= 0);
                });

            if (installer == null) {
                installer = executables.FirstOrDefault(path => (Path.GetFileName(path) ?? string.Empty)
                    .IndexOf("uninstall", StringComparison.OrdinalIgnoreCase) < 0);
            }

            return installer ?? executables[0];
        }

        private static void StartInstaller(string executablePath) {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = executablePath;
            startInfo.UseShellExecute = true;
            // The working directory is the installer's own folder, so files beside it in the
            // extracted package resolve by relative path.
            startInfo.WorkingDirectory = Path.GetDirectoryName(executablePath) ?? string.Empty;

            Process.Start(startInfo);
        }

        /// <summary>
        /// TimedWebClient applies the timeout to every request it creates. The UTF-8 encoding
        /// governs how DownloadString decodes the catalog.
        /// </summary>
        private static WebClient CreateWebClient(int timeoutMs) {
            TimedWebClient client = new TimedWebClient();
            client.Timeout = timeoutMs;
            client.Encoding = System.Text.Encoding.UTF8;
            client.Headers.Add(HttpRequestHeader.UserAgent, "JalvaTec.eForms.Connector.Settings");
            return client;
        }

        private static void EnableTls12() {
            try {
                // The OR adds TLS 1.2 to the process-wide protocol set without removing protocols
                // already enabled. Failures are ignored.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            }
            catch { }
        }

        /// <summary>
        /// Takes the last segment of the URL's path without its query string, so a path of
        /// /files/pkg.zip gives pkg.zip. A URL that fails to parse or ends in a slash falls back to
        /// update.bin.
        /// </summary>
        private static string GetFileNameFromUrl(string url) {
            try {
                Uri uri = new Uri(url);
                string fileName = Path.GetFileName(uri.LocalPath);
                if (!string.IsNullOrWhiteSpace(fileName))
                    return fileName;
            }
            catch { }

            return "update.bin";
        }

        private static bool IsExecutable(string path) {
            return string.Equals(Path.GetExtension(path), ".exe", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The extension is checked first; otherwise the first two bytes are compared with a fixed
        /// signature. A file shorter than two bytes, or one that can't be read, counts as not zip.
        /// </summary>
        private static bool IsZip(string path) {
            if (string.Equals(Path.GetExtension(path), ".zip", StringComparison.OrdinalIgnoreCase))
                return true;

            try {
                using (FileStream stream = File.OpenRead(path)) {
                    byte[] signature = new byte[2];
                    if (stream.Read(signature, 0, 2) < 2)
                        return false;

                    return signature[0] == 0x50 && signature[1] == 0x4B;
                }
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Non-numeric text such as 1.3, or an empty string, becomes 0.
        /// </summary>
        private static long ParsePatch(string version) {
            long value;
            return long.TryParse(version, out value) ? value : 0;
        }

        private static void Report(Action<int, string> reportProgress, int percent, string message) {
            if (reportProgress != null)
                reportProgress(percent, message);
        }

        private class TimedWebClient : WebClient {
            public int Timeout { get; set; }

            /// <summary>
            /// Timeout limits the wait for the response. ReadWriteTimeout, set only for HTTP
            /// requests, limits each read or write on the response stream.
            /// </summary>
            protected override WebRequest GetWebRequest(Uri address) {
                WebRequest request = base.GetWebRequest(address);
                request.Timeout = this.Timeout;

                HttpWebRequest httpRequest = request as HttpWebRequest;
                if (httpRequest != null)
                    httpRequest.ReadWriteTimeout = this.Timeout;

                return request;
            }
        }
    }
}
