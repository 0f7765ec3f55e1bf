/*
 * Describes one rollback snapshot (form parameters, entry job XML, COLD mask backups and job
 * dynamic field links) and stores it as manifest.json inside timestamped backup folders. Folder
 * names are a prefix plus a local yyyyMMdd_HHmmss stamp, so ordinal name order is chronological
 * order, and the search helpers treat the greatest name as the newest. LoadFromSnapshotPath
 * accepts a folder, a manifest.json or an XML config from LocalRollbackStore. It also finds the
 * backup folder that holds the .msk files named in ColdMasks, trying the backup root before a
 * Backup folder beside the executable. Every method that takes a backup root uses C:\Temp when it
 * is blank.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    [DataContract]
    public sealed class RollbackManifest
    {
        public const string UpdateFolderPrefix = "DanfeRtc_";
        public const string RefreshFolderPrefix = "DanfeRtcRefresh_";

        /// <summary>
        /// Lists start empty so callers and LocalRollbackStore.LoadFromFile can add to them without
        /// null checks.
        /// </summary>
        public RollbackManifest()
        {
            Formularies = new List<FormularyBackupItem>();
            EntryJobs = new List<EntryJobBackupItem>();
            ColdMasks = new List<ColdMaskBackupItem>();
            JobDynamicFields = new List<JobDynamicFieldBackupItem>();
        }

        [DataMember]
        public string NtVersion { get; set; }

        [DataMember]
        public string CreatedUtc { get; set; }

        [DataMember]
        public string FormsFolder { get; set; }

        [DataMember]
        public List<FormularyBackupItem> Formularies { get; set; }

        [DataMember]
        public List<EntryJobBackupItem> EntryJobs { get; set; }

        [DataMember]
        public List<ColdMaskBackupItem> ColdMasks { get; set; }

        [DataMember]
        public List<JobDynamicFieldBackupItem> JobDynamicFields { get; set; }

        /// <summary>
        /// DataContractJsonSerializer does not run the constructor, and JSON without a list member
        /// leaves that list null, so empty lists are restored after reading.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (Formularies == null)
            {
                Formularies = new List<FormularyBackupItem>();
            }

            if (EntryJobs == null)
            {
                EntryJobs = new List<EntryJobBackupItem>();
            }

            if (ColdMasks == null)
            {
                ColdMasks = new List<ColdMaskBackupItem>();
            }

            if (JobDynamicFields == null)
            {
                JobDynamicFields = new List<JobDynamicFieldBackupItem>();
            }
        }

        public static string CreateFolder(string backupRoot, string prefix = UpdateFolderPrefix)
        {
            if (string.IsNullOrWhiteSpace(backupRoot))
            {
                backupRoot = "C:\\Temp";
            }

            Directory.CreateDirectory(backupRoot);
            // The stamp has one-second resolution, so two calls within the same second return the
            // same folder, which CreateDirectory accepts without error.
            var folder = Path.Combine(backupRoot, prefix + DateTime.Now.ToString("yyyyMMdd_HHmmss"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public void Save(string folderPath)
        {
            var serializer = new DataContractJsonSerializer(typeof(RollbackManifest));
            // FileMode.Create replaces any manifest.json already in the folder; folderPath must
            // already exist.
            using (var stream = new FileStream(Path.Combine(folderPath, "manifest.json"), FileMode.Create, FileAccess.Write))
            {
                serializer.WriteObject(stream, this);
            }
        }

        public static RollbackManifest Load(string folderOrFile)
        {
            // An existing directory is read through its manifest.json; any other value is opened
            // as a file and throws if it is missing.
            var path = Directory.Exists(folderOrFile)
                ? Path.Combine(folderOrFile, "manifest.json")
                : folderOrFile;

            var serializer = new DataContractJsonSerializer(typeof(RollbackManifest));
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return (RollbackManifest)serializer.ReadObject(stream);
            }
        }

        /// <summary>
        /// Pasta de backup DanfeRtc_* mais recente com manifest.json.
        /// </summary>
        public static string FindLatestManifestFolder(string backupRoot)
        {
            if (string.IsNullOrWhiteSpace(backupRoot))
            {
                backupRoot = "C:\\Temp";
            }

            if (!Directory.Exists(backupRoot))
            {
                return null;
            }

            string best = null;
            // The pattern requires an underscore right after DanfeRtc, so DanfeRtcRefresh_ folders
            // never match, and folders without a manifest.json are skipped.
            foreach (var dir in Directory.GetDirectories(backupRoot, UpdateFolderPrefix + "*"))
            {
                if (!File.Exists(Path.Combine(dir, "manifest.json")))
                {
                    continue;
                }

                // All candidates share the same root and prefix, so the ordinal comparison is
                // decided by the stamp, and the largest name is the most recent.
                if (best == null || StringComparer.Ordinal.Compare(dir, best) > 0)
                {
                    best = dir;
                }
            }

            return best;
        }

        /// <summary>
        /// Pasta COLD (DanfeRtc_*) com os .msk de backup, no caminho configurado
        /// ou na pasta Backup sob o diretório do executável.
        /// </summary>
        public static string ResolveColdFolder(string backupRoot, string appBaseDirectory, RollbackManifest manifest)
        {
            if (string.IsNullOrWhiteSpace(backupRoot))
            {
                backupRoot = "C:\\Temp";
            }

            // Returns null when neither the backup root nor the Backup folder under
            // appBaseDirectory holds a matching folder.
            var folder = FindColdFolderForManifest(backupRoot, manifest);
            if (!string.IsNullOrWhiteSpace(folder))
            {
                return folder;
            }

            if (!string.IsNullOrWhiteSpace(appBaseDirectory))
            {
                var localBackup = Path.Combine(appBaseDirectory, "Backup");
                folder = FindColdFolderForManifest(localBackup, manifest);
                if (!string.IsNullOrWhiteSpace(folder))
                {
                    return folder;
                }
            }

            return null;
        }

        /// <summary>
        /// Falls back to the Backup folder under appBaseDirectory only when the backup root,
        /// C:\Temp if blank, has no DanfeRtc_ folder with a manifest.
        /// </summary>
        public static string FindLatestManifestFolder(string backupRoot, string appBaseDirectory)
        {
            var folder = FindLatestManifestFolder(backupRoot);
            if (!string.IsNullOrWhiteSpace(folder))
            {
                return folder;
            }

            if (string.IsNullOrWhiteSpace(appBaseDirectory))
            {
                return null;
            }

            var localBackup = Path.Combine(appBaseDirectory, "Backup");
            return FindLatestManifestFolder(localBackup);
        }

        /// <summary>
        /// Carrega o manifest de uma pasta, de um manifest.json ou de um .config local e informa a pasta COLD com os .msk de backup.
        /// </summary>
        public static RollbackManifest LoadFromSnapshotPath(string path, out string coldFolder)
        {
            // With null roots, a config file takes its backup root from the UpdaterConfig found
            // near that config.
            return LoadFromSnapshotPath(path, null, null, out coldFolder);
        }

        public static RollbackManifest LoadFromSnapshotPath(string path, string backupRoot, string appBaseDirectory, out string coldFolder)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentException("Caminho do backup não informado.", "path");
            }

            // Relative paths are resolved against the current directory, so the file name and
            // directory taken below are absolute.
            path = Path.GetFullPath(path);
            coldFolder = null;

            if (Directory.Exists(path))
            {
                // A folder is taken as the COLD folder itself and must contain manifest.json, or
                // Load throws.
                coldFolder = path;
                return Load(path);
            }

            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Arquivo de backup não encontrado.", path);
            }

            var fileName = Path.GetFileName(path);
            var directory = Path.GetDirectoryName(path) ?? string.Empty;

            if (string.Equals(fileName, "manifest.json", StringComparison.OrdinalIgnoreCase))
            {
                coldFolder = directory;
                return Load(path);
            }

            // A file counts as XML by its extension or its first line. For example, a file named
            // rollback.bak whose first line starts with <?xml is read by LocalRollbackStore.
            if (fileName.EndsWith(".config", StringComparison.OrdinalIgnoreCase) || LooksLikeXmlRollback(path))
            {
                var manifest = LocalRollbackStore.LoadFromFile(path);
                coldFolder = ResolveColdFolderNearConfig(directory, backupRoot, appBaseDirectory, manifest);
                return manifest;
            }

            // Any other file is tried as JSON first and then as the XML format; if both fail, the
            // XML loader's exception propagates.
            try
            {
                coldFolder = directory;
                return Load(path);
            }
            catch
            {
                var manifest = LocalRollbackStore.LoadFromFile(path);
                coldFolder = ResolveColdFolderNearConfig(directory, backupRoot, appBaseDirectory, manifest);
                return manifest;
            }
        }

        public static string FindColdFolderForManifest(string backupRoot, RollbackManifest manifest)
        {
            if (string.IsNullOrWhiteSpace(backupRoot))
            {
                backupRoot = "C:\\Temp";
            }

            if (!Directory.Exists(backupRoot))
            {
                return null;
            }

            // When the manifest lists no backup file names, the newest manifest folder is returned
            // instead.
            var expected = CollectBackupFileNames(manifest);
            var dirs = Directory.GetDirectories(backupRoot, UpdateFolderPrefix + "*");
            // Sorting and then reversing walks the folders newest first, so the most recent folder
            // holding every expected .msk file wins.
            Array.Sort(dirs, StringComparer.Ordinal);
            Array.Reverse(dirs);

            if (expected.Count > 0)
            {
                foreach (var dir in dirs)
                {
                    var allPresent = true;
                    foreach (var file in expected)
                    {
                        if (!File.Exists(Path.Combine(dir, file)))
                        {
                            allPresent = false;
                            break;
                        }
                    }

                    if (allPresent)
                    {
                        return dir;
                    }
                }

                // When backups are expected but no folder holds all of them, null is returned
                // rather than a partial match.
                return null;
            }

            return FindLatestManifestFolder(backupRoot);
        }

        private static List<string> CollectBackupFileNames(RollbackManifest manifest)
        {
            var names = new List<string>();
            if (manifest == null || manifest.ColdMasks == null)
            {
                return names;
            }

            foreach (var mask in manifest.ColdMasks)
            {
                if (!string.IsNullOrWhiteSpace(mask.BackupFileName))
                {
                    names.Add(mask.BackupFileName);
                }
            }

            return names;
        }

        private static string ResolveColdFolderNearConfig(string configDirectory, string backupRoot, string appBaseDirectory, RollbackManifest manifest)
        {
            // Without a base directory, the config's own folder is used, going up one level when
            // that folder is named Config, which is where LocalRollbackStore writes it.
            var baseDir = appBaseDirectory;
            if (string.IsNullOrWhiteSpace(baseDir))
            {
                baseDir = configDirectory;
                var configName = Path.GetFileName(configDirectory);
                if (string.Equals(configName, "Config", StringComparison.OrdinalIgnoreCase))
                {
                    baseDir = Path.GetDirectoryName(configDirectory) ?? configDirectory;
                }
            }

            var backup = backupRoot;
            if (string.IsNullOrWhiteSpace(backup) && !string.IsNullOrWhiteSpace(baseDir))
            {
                try
                {
                    // The backup root comes from the UpdaterConfig loaded from baseDir; if loading
                    // or resolving fails, C:\Temp is used.
                    var cfg = UpdaterConfig.Load(baseDir);
                    backup = cfg.ResolveBackupRoot();
                }
                catch
                {
                    backup = "C:\\Temp";
                }
            }

            if (string.IsNullOrWhiteSpace(backup))
            {
                backup = "C:\\Temp";
            }

            return ResolveColdFolder(backup, baseDir, manifest);
        }

        /// <summary>
        /// Looks only at the first line for an XML declaration or a PreviousParameters root; a file
        /// that cannot be read counts as not XML.
        /// </summary>
        private static bool LooksLikeXmlRollback(string path)
        {
            try
            {
                using (var reader = new StreamReader(path))
                {
                    var first = reader.ReadLine() ?? string.Empty;
                    return first.IndexOf("<?xml", StringComparison.OrdinalIgnoreCase) >= 0
                           || first.IndexOf("<PreviousParameters", StringComparison.OrdinalIgnoreCase) >= 0;
                }
            }
            catch
            {
                return false;
            }
        }
    }

    [DataContract]
    public sealed class FormularyBackupItem
    {
        [DataMember]
        public long FormularyId { get; set; }

        [DataMember]
        public long JobId { get; set; }

        [DataMember]
        public string JobName { get; set; }

        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public int? NumberItems { get; set; }

        [DataMember]
        public string ContingencyPath { get; set; }

        [DataMember]
        public int? NItemsConting { get; set; }

        [DataMember]
        public string LandscapePath { get; set; }

        [DataMember]
        public int? LandscapeNumberItems { get; set; }

        [DataMember]
        public string WithoutDeliveryOrWithdrawPath { get; set; }

        [DataMember]
        public int? WithoutDeliveryOrWithdrawItens { get; set; }

        [DataMember]
        public string WithoutDeliveryOrWithdrawPathLandscape { get; set; }

        [DataMember]
        public int? WithoutDeliveryOrWithdrawItensLandscape { get; set; }
    }

    [DataContract]
    public sealed class EntryJobBackupItem
    {
        [DataMember]
        public long JobId { get; set; }

        [DataMember]
        public string JobName { get; set; }

        [DataMember]
        public string EntryXml { get; set; }
    }

    [DataContract]
    public sealed class JobDynamicFieldBackupItem
    {
        [DataMember]
        public long JobId { get; set; }

        [DataMember]
        public string JobName { get; set; }

        [DataMember]
        public long DynamicFieldId { get; set; }
    }

    [DataContract]
    public sealed class ColdMaskBackupItem
    {
        [DataMember]
        public long ColdConnectionId { get; set; }

        [DataMember]
        public string MaskName { get; set; }

        [DataMember]
        public string PreviousMaskName { get; set; }

        [DataMember]
        public string BackupFileName { get; set; }

        [DataMember]
        public string Action { get; set; }
    }
}
