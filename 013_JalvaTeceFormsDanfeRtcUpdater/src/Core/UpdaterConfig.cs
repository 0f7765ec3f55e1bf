/*
 * Loads the updater's settings from an XML file and turns them into per-layout, per-page answers:
 * which PDF form file to use, where to find it, how many items it holds, and the root folder for
 * backups. Load looks in the Config subfolder first, then the base directory. If no file exists or
 * the document has no root, it uses CreateDefault. Otherwise each missing element falls back to
 * its own built-in value. The Resolve methods pick among four combinations: any layout other than
 * Landscape counts as portrait, and any page other than Page2 counts as page 1.
 */
using System.IO;
using System.Xml.Linq;

namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    public sealed class UpdaterConfig
    {
        public string NtVersion { get; set; }
        public int ParameterType { get; set; }
        public string PortraitPage1File { get; set; }
        public string PortraitPage2File { get; set; }
        public string LandscapePage1File { get; set; }
        public string LandscapePage2File { get; set; }
        public int PortraitPage1Items { get; set; }
        public int PortraitPage2Items { get; set; }
        public int LandscapePage1Items { get; set; }
        public int LandscapePage2Items { get; set; }
        /// <summary>
        /// Used whenever BackupRootPath is null, empty or whitespace, both when loading and in
        /// ResolveBackupRoot.
        /// </summary>
        public const string DefaultBackupRootPath = @"C:\Temp";
        public string BackupRootPath { get; set; }
        public string LocalRollbackConfigName { get; set; }
        public string ClientBaselineConfigName { get; set; }
        public string PreManualConfigName { get; set; }
        /// <summary>
        /// Builds a new array on every read, in the order portrait page 1, portrait page 2,
        /// landscape page 1, landscape page 2. Entries hold whatever the properties contain,
        /// including null or blank names.
        /// </summary>
        public string[] RtcFiles
        {
            get
            {
                return new[]
                {
                    PortraitPage1File,
                    PortraitPage2File,
                    LandscapePage1File,
                    LandscapePage2File
                };
            }
        }
        /// <summary>Pasta raiz dos backups. Padrão C:\Temp.</summary>
        public string ResolveBackupRoot()
        {
            // A blank setting falls back to C:\Temp, and a set one is trimmed, so "  D:\Bk  "
            // becomes "D:\Bk". Path.GetFullPath then makes a relative value absolute against the
            // process's current directory.
            var raw = string.IsNullOrWhiteSpace(BackupRootPath) ? DefaultBackupRootPath : BackupRootPath.Trim();
            return Path.GetFullPath(raw);
        }

        public static UpdaterConfig Load(string baseDirectory)
        {
            // The Config subfolder wins, so a file there hides one in the base directory.
            var path = Path.Combine(baseDirectory, "Config", "DanfeRtcUpdater.config");
            if (!File.Exists(path))
            {
                path = Path.Combine(baseDirectory, "DanfeRtcUpdater.config");
            }

            // With no file in either place, the built-in defaults are used. Malformed XML is not
            // caught here: XDocument.Load throws to the caller.
            if (!File.Exists(path))
                return CreateDefault();

            var doc = XDocument.Load(path);
            var root = doc.Root;
            if (root == null)
                return CreateDefault();

            // A missing element casts to null and takes the literal after ??. An element that is
            // present but empty gives "" for string settings, not the default. For the int
            // settings, a present element whose text is not a number makes the (int?) cast throw a
            // FormatException.
            return new UpdaterConfig
            {
                NtVersion = (string)root.Element("NtVersion") ?? "2026.010",
                ParameterType = (int?)root.Element("ParameterType") ?? 36,
                PortraitPage1File = (string)root.Element("PortraitPage1File") ?? "DANFE_RTC_Retrato_PG1.pdf",
                PortraitPage2File = (string)root.Element("PortraitPage2File") ?? "DANFE_RTC_Retrato_PG2.pdf",
                LandscapePage1File = (string)root.Element("LandscapePage1File") ?? "DANFE_RTC_Paisagem_PG1.pdf",
                LandscapePage2File = (string)root.Element("LandscapePage2File") ?? "DANFE_RTC_Paisagem_PG2.pdf",
                PortraitPage1Items = (int?)root.Element("PortraitPage1Items") ?? 3,
                PortraitPage2Items = (int?)root.Element("PortraitPage2Items") ?? 15,
                LandscapePage1Items = (int?)root.Element("LandscapePage1Items") ?? 2,
                LandscapePage2Items = (int?)root.Element("LandscapePage2Items") ?? 10,
                BackupRootPath = ResolveBackupRootFromXml(root),
                LocalRollbackConfigName = (string)root.Element("LocalRollbackConfigName") ?? "PreviousParameters.config",
                ClientBaselineConfigName = (string)root.Element("ClientBaselineConfigName") ?? "ClientBaseline.config",
                PreManualConfigName = (string)root.Element("PreManualConfigName") ?? "PreManual.config"
            };
        }

        /// <summary>
        /// Precedence is BackupRootPath first, then the BackupFolderName element, then C:\Temp.
        /// BackupFolderName is accepted only when it looks like an absolute path, so "D:\Bk" or
        /// "\\srv\bk" is kept, while "Backups" falls through to C:\Temp.
        /// </summary>
        private static string ResolveBackupRootFromXml(XElement root)
        {
            var explicitRoot = (string)root.Element("BackupRootPath");
            if (!string.IsNullOrWhiteSpace(explicitRoot))
                return explicitRoot.Trim();

            var legacyName = (string)root.Element("BackupFolderName");
            if (!string.IsNullOrWhiteSpace(legacyName))
            {
                if (legacyName.IndexOf(':') >= 0 || legacyName.StartsWith(@"\\", System.StringComparison.Ordinal))
                    return legacyName.Trim();
            }

            return DefaultBackupRootPath;
        }

        /// <summary>
        /// Tries Resources\Forms under the base directory, then the base directory itself. If
        /// neither holds the file, it throws FileNotFoundException carrying only the bare file
        /// name.
        /// </summary>
        public string ResolveSourceFile(string baseDirectory, FormLayoutKind layout, FormPageKind page)
        {
            var targetName = ResolveTargetFileName(layout, page);
            var inResources = Path.Combine(baseDirectory, "Resources", "Forms", targetName);
            if (File.Exists(inResources))
                return inResources;

            var inBase = Path.Combine(baseDirectory, targetName);
            if (File.Exists(inBase))
                return inBase;

            throw new FileNotFoundException("Formulário RTC não encontrado: " + targetName, targetName);
        }

        /// <summary>
        /// With the defaults, Portrait+Page2 gives 15 and Landscape+Page1 gives 2.
        /// </summary>
        public int ResolveNumberItems(FormLayoutKind layout, FormPageKind page)
        {
            if (layout == FormLayoutKind.Landscape)
                return page == FormPageKind.Page2 ? LandscapePage2Items : LandscapePage1Items;

            return page == FormPageKind.Page2 ? PortraitPage2Items : PortraitPage1Items;
        }

        public string ResolveTargetFileName(FormLayoutKind layout, FormPageKind page)
        {
            string fromConfig;
            if (layout == FormLayoutKind.Landscape)
                fromConfig = page == FormPageKind.Page2 ? LandscapePage2File : LandscapePage1File;
            else
                fromConfig = page == FormPageKind.Page2 ? PortraitPage2File : PortraitPage1File;

            // A blank configured name, for example from an empty XML element, falls back to the
            // same built-in names CreateDefault uses.
            if (!string.IsNullOrWhiteSpace(fromConfig))
                return fromConfig;

            // Fallback se o XML ainda não tiver *File.
            if (layout == FormLayoutKind.Landscape)
                return page == FormPageKind.Page2 ? "DANFE_RTC_Paisagem_PG2.pdf" : "DANFE_RTC_Paisagem_PG1.pdf";

            return page == FormPageKind.Page2 ? "DANFE_RTC_Retrato_PG2.pdf" : "DANFE_RTC_Retrato_PG1.pdf";
        }

        private static UpdaterConfig CreateDefault()
        {
            return new UpdaterConfig
            {
                NtVersion = "2026.010",
                ParameterType = 36,
                PortraitPage1File = "DANFE_RTC_Retrato_PG1.pdf",
                PortraitPage2File = "DANFE_RTC_Retrato_PG2.pdf",
                LandscapePage1File = "DANFE_RTC_Paisagem_PG1.pdf",
                LandscapePage2File = "DANFE_RTC_Paisagem_PG2.pdf",
                PortraitPage1Items = 3,
                PortraitPage2Items = 15,
                LandscapePage1Items = 2,
                LandscapePage2Items = 10,
                BackupRootPath = DefaultBackupRootPath,
                LocalRollbackConfigName = "PreviousParameters.config",
                ClientBaselineConfigName = "ClientBaseline.config",
                PreManualConfigName = "PreManual.config"
            };
        }
    }
}
