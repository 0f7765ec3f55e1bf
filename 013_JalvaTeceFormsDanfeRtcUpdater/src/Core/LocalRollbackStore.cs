/*
 * Writes a RollbackManifest to a single XML file under a Config folder and reads such a file back
 * into a manifest. Save writes a PreviousParameters root holding the save time, forms folder and
 * NT version, followed by Formularies, EntryJobs, ColdMasks and JobDynamicFields sections.
 * LoadFromFile reads the same element and attribute names, so the two must change together.
 * Nullable counts are written as empty text and read back as null through ParseInt. LoadFromFile
 * is static so RollbackManifest can load a config from any path, not just this store's own file.
 */
using System;
using System.IO;
using System.Xml.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    /// <summary>
    /// Backup local (PreviousParameters.config) na pasta Config.
    /// </summary>
    public sealed class LocalRollbackStore
    {
        /// <summary>
        /// Full path fixed in the constructor; every instance method reads or writes only this
        /// file.
        /// </summary>
        private readonly string _filePath;

        public LocalRollbackStore(string baseDirectory, string fileName)
        {
            var configDir = Path.Combine(baseDirectory, "Config");
            // Created up front so a later Save does not fail on a missing folder; CreateDirectory
            // does nothing when the folder already exists.
            Directory.CreateDirectory(configDir);
            // Only a null name falls back to PreviousParameters.config; an empty string is passed
            // through unchanged.
            _filePath = Path.Combine(configDir, fileName ?? "PreviousParameters.config");
        }

        public string FilePath => _filePath;

        public bool Exists()
        {
            return File.Exists(_filePath);
        }

        /// <summary>
        /// Overwrites any existing file at FilePath. The manifest and its Formularies, EntryJobs
        /// and ColdMasks lists must be non-null because they are iterated without checks, while
        /// JobDynamicFields may be null.
        /// </summary>
        public void Save(RollbackManifest manifest, string formsFolder)
        {
            var root = new XElement("PreviousParameters",
                new XElement("SavedUtc", DateTime.UtcNow.ToString("o")),
                new XElement("FormsFolder", formsFolder ?? string.Empty),
                new XElement("NtVersion", manifest.NtVersion ?? string.Empty));

            var forms = new XElement("Formularies");
            foreach (var f in manifest.Formularies)
            {
                forms.Add(new XElement("Formulary",
                    new XAttribute("Id", f.FormularyId),
                    new XAttribute("JobId", f.JobId),
                    new XElement("JobName", f.JobName ?? string.Empty),
                    new XElement("Path", f.Path ?? string.Empty),
                    new XElement("NumberItems", f.NumberItems.HasValue ? f.NumberItems.Value.ToString() : string.Empty),
                    new XElement("ContingencyPath", f.ContingencyPath ?? string.Empty),
                    new XElement("NItemsConting", f.NItemsConting.HasValue ? f.NItemsConting.Value.ToString() : string.Empty),
                    new XElement("LandscapePath", f.LandscapePath ?? string.Empty),
                    new XElement("LandscapeNumberItems", f.LandscapeNumberItems.HasValue ? f.LandscapeNumberItems.Value.ToString() : string.Empty),
                    new XElement("WithoutDeliveryOrWithdrawPath", f.WithoutDeliveryOrWithdrawPath ?? string.Empty),
                    new XElement("WithoutDeliveryOrWithdrawItens", f.WithoutDeliveryOrWithdrawItens.HasValue ? f.WithoutDeliveryOrWithdrawItens.Value.ToString() : string.Empty),
                    new XElement("WithoutDeliveryOrWithdrawPathLandscape", f.WithoutDeliveryOrWithdrawPathLandscape ?? string.Empty),
                    new XElement("WithoutDeliveryOrWithdrawItensLandscape", f.WithoutDeliveryOrWithdrawItensLandscape.HasValue ? f.WithoutDeliveryOrWithdrawItensLandscape.Value.ToString() : string.Empty)));
            }

            root.Add(forms);

            var jobs = new XElement("EntryJobs");
            foreach (var j in manifest.EntryJobs)
            {
                jobs.Add(new XElement("EntryJob",
                    new XAttribute("JobId", j.JobId),
                    new XElement("JobName", j.JobName ?? string.Empty),
                    new XElement("EntryXml", new XCData(j.EntryXml ?? string.Empty))));
            }

            root.Add(jobs);

            var masks = new XElement("ColdMasks");
            foreach (var m in manifest.ColdMasks)
            {
                masks.Add(new XElement("ColdMask",
                    new XAttribute("ColdConnectionId", m.ColdConnectionId),
                    new XAttribute("MaskName", m.MaskName ?? string.Empty),
                    new XAttribute("PreviousMaskName", m.PreviousMaskName ?? string.Empty),
                    new XAttribute("BackupFileName", m.BackupFileName ?? string.Empty),
                    new XAttribute("Action", m.Action ?? string.Empty)));
            }

            root.Add(masks);

            var jobDynamicFields = new XElement("JobDynamicFields");
            if (manifest.JobDynamicFields != null)
            {
                foreach (var item in manifest.JobDynamicFields)
                {
                    // Entries with a non-positive job or field id are dropped here, and Load
                    // filters the same way, so such entries never survive a round trip.
                    if (item == null || item.JobId <= 0 || item.DynamicFieldId <= 0)
                    {
                        continue;
                    }

                    jobDynamicFields.Add(new XElement("JobDynamicField",
                        new XAttribute("JobId", item.JobId),
                        new XAttribute("DynamicFieldId", item.DynamicFieldId),
                        new XElement("JobName", item.JobName ?? string.Empty)));
                }
            }

            root.Add(jobDynamicFields);

            // XDocument.Save writes this declaration, stating UTF-8 and standalone, at the top of
            // the file.
            var doc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), root);
            doc.Save(_filePath);
        }

        public RollbackManifest Load()
        {
            return LoadFromFile(_filePath);
        }

        /// <summary>
        /// Throws FileNotFoundException for a blank or missing path and InvalidDataException when
        /// the document has no root.
        /// </summary>
        public static RollbackManifest LoadFromFile(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
            {
                throw new FileNotFoundException("Config local de rollback não encontrada.", filePath);
            }

            var root = XDocument.Load(filePath).Root;
            if (root == null)
            {
                throw new InvalidDataException("Arquivo de rollback inválido: " + filePath);
            }

            // A missing NtVersion, SavedUtc or FormsFolder element yields null, because the
            // explicit string conversion of a null XElement returns null.
            var manifest = new RollbackManifest
            {
                NtVersion = (string)root.Element("NtVersion"),
                CreatedUtc = (string)root.Element("SavedUtc"),
                FormsFolder = (string)root.Element("FormsFolder")
            };

            // An absent section leaves the list created by the RollbackManifest constructor empty.
            var forms = root.Element("Formularies");
            if (forms != null)
            {
                foreach (var f in forms.Elements("Formulary"))
                {
                    manifest.Formularies.Add(new FormularyBackupItem
                    {
                        FormularyId = (long)f.Attribute("Id"),
                        JobId = (long)f.Attribute("JobId"),
                        JobName = (string)f.Element("JobName"),
                        Path = (string)f.Element("Path"),
                        NumberItems = ParseInt((string)f.Element("NumberItems")),
                        ContingencyPath = (string)f.Element("ContingencyPath"),
                        NItemsConting = ParseInt((string)f.Element("NItemsConting")),
                        LandscapePath = (string)f.Element("LandscapePath"),
                        LandscapeNumberItems = ParseInt((string)f.Element("LandscapeNumberItems")),
                        WithoutDeliveryOrWithdrawPath = (string)f.Element("WithoutDeliveryOrWithdrawPath"),
                        WithoutDeliveryOrWithdrawItens = ParseInt((string)f.Element("WithoutDeliveryOrWithdrawItens")),
                        WithoutDeliveryOrWithdrawPathLandscape = (string)f.Element("WithoutDeliveryOrWithdrawPathLandscape"),
                        WithoutDeliveryOrWithdrawItensLandscape = ParseInt((string)f.Element("WithoutDeliveryOrWithdrawItensLandscape"))
                    });
                }
            }

            var jobs = root.Element("EntryJobs");
            if (jobs != null)
            {
                foreach (var j in jobs.Elements("EntryJob"))
                {
                    manifest.EntryJobs.Add(new EntryJobBackupItem
                    {
                        JobId = (long)j.Attribute("JobId"),
                        JobName = (string)j.Element("JobName"),
                        EntryXml = (string)j.Element("EntryXml")
                    });
                }
            }

            var masks = root.Element("ColdMasks");
            if (masks != null)
            {
                foreach (var m in masks.Elements("ColdMask"))
                {
                    manifest.ColdMasks.Add(new ColdMaskBackupItem
                    {
                        ColdConnectionId = (long)m.Attribute("ColdConnectionId"),
                        MaskName = (string)m.Attribute("MaskName"),
                        PreviousMaskName = (string)m.Attribute("PreviousMaskName"),
                        BackupFileName = (string)m.Attribute("BackupFileName"),
                        Action = (string)m.Attribute("Action")
                    });
                }
            }

            var jobDynamicFields = root.Element("JobDynamicFields");
            if (jobDynamicFields != null)
            {
                foreach (var item in jobDynamicFields.Elements("JobDynamicField"))
                {
                    // Nullable casts turn a missing attribute into 0, which the check below skips
                    // rather than throwing.
                    var jobId = (long?)item.Attribute("JobId") ?? 0;
                    var dynId = (long?)item.Attribute("DynamicFieldId") ?? 0;
                    if (jobId <= 0 || dynId <= 0)
                    {
                        continue;
                    }

                    manifest.JobDynamicFields.Add(new JobDynamicFieldBackupItem
                    {
                        JobId = jobId,
                        DynamicFieldId = dynId,
                        JobName = (string)item.Element("JobName")
                    });
                }
            }

            return manifest;
        }

        /// <summary>
        /// Returns null for blank or non-integer text. For example, "" gives null, "12" gives 12
        /// and "1.5" gives null.
        /// </summary>
        private static int? ParseInt(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            int parsed;
            return int.TryParse(value, out parsed) ? parsed : (int?)null;
        }
    }
}
