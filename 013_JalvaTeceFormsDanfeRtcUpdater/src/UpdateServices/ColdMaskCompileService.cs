/*
 * Writes RTC PDF files into the Cold mask storage of each Cold connection linked to the processed
 * jobs, and undoes those writes from a rollback manifest. Compile and RefreshExistingRtcMasks both
 * load the linked Cold records and list each Cold's mask names once. They then send every write
 * through WriteRtcMask, which inserts, updates or skips one mask and records each change in the
 * manifest, with an optional binary backup. RollbackColdMasks later walks that manifest in list
 * order: it deletes inserted masks and writes backup bytes back over updated ones. The mask-name
 * list handed to WriteRtcMask is shared for one Cold and grows on insert, so later targets in the
 * same pass see masks that were just added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Core;
using JalvaTec.eForms.DanfeRtcUpdater.Data;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.UpdateServices
{
    /// <summary>
    /// Holds only the execution context. Every method builds its own repositories, so an instance
    /// keeps no state between calls.
    /// </summary>
    public sealed class ColdMaskCompileService
    {
        private readonly UpdateExecutionContext _ctx;

        public ColdMaskCompileService(UpdateExecutionContext ctx)
        {
            _ctx = ctx;
        }

        /// <summary>
        /// Returns the number of masks inserted or updated; unchanged, skipped and failed writes
        /// are not counted. With hints, each hint chooses its own PDF and target name. Without
        /// hints, every configured RtcFiles entry present in formsFolder is written. An exception
        /// for one Cold goes to result.Errors, and the loop moves on to the next Cold.
        /// </summary>
        public int Compile(string formsFolder, string backupFolder, RollbackManifest manifest,
            UpdateResult result, ISet<long> linkedColdIds,
            IList<ColdMaskFormHint> formHints = null,
            bool preserveBusinessFormNames = false)
        {
            // A null or empty set returns 0 before any database access.
            if (linkedColdIds == null || linkedColdIds.Count == 0)
            {
                _ctx.Logger.Info("Nenhum Cold vinculado aos jobs processados — compilação de máscaras Cold omitida.");
                return 0;
            }

            // The log puts the requested id count next to the number of records actually returned,
            // so ids that yield no record show up as a gap between the two.
            var colds = new ColdConnectionRepository(_ctx.Connection).GetByIds(linkedColdIds);
            _ctx.Logger.Info("Cold vinculados aos jobs: " + linkedColdIds.Count
                             + " | Cold com connection utilizável: " + colds.Count
                             + " | Ids: " + string.Join(",", linkedColdIds.OrderBy(x => x)));
            // A record with Compiled false is still processed; it only produces a warning.
            foreach (var nonCompiled in colds.Where(c => !c.Compiled))
                _ctx.Logger.Warn("Cold Id=" + nonCompiled.Id + " está com COMPILED≠1 no TBCOLDCONNECTION — compilando máscaras mesmo assim (vinculado ao job).");
            if (colds.Count == 0)
            {
                _ctx.Logger.Info("Nenhum Cold vinculado com DATABASECONNECTION utilizável — máscaras não alteradas.");
                return 0;
            }

            int masksCompiled = 0;
            var coldMaskRepo = new ColdMaskRepository();
            var rtcTargets = _ctx.Config.RtcFiles;
            // A non-empty hint list replaces the RtcFiles loop for every Cold, because the hint
            // branch ends with continue.
            bool hasHints = formHints != null && formHints.Count > 0;

            foreach (var cold in colds)
            {
                // A Cold with a blank DatabaseConnection is skipped silently: it is not counted or
                // reported.
                if (string.IsNullOrWhiteSpace(cold.DatabaseConnection))
                    continue;

                try
                {
                    var names = coldMaskRepo.ListMaskNames(cold);
                    // Case-insensitive set of target names already attempted for this Cold.
                    // Example: two hints that both resolve to target X lead to a single write of
                    // X. A name stays marked even when the safety check rejects it or the write
                    // fails, so it is never retried in this pass.
                    var handled = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                    if (hasHints)
                    {
                        foreach (var hint in formHints)
                        {
                            // Null hints and hints with a blank OriginalFormName are dropped.
                            if (hint == null || string.IsNullOrWhiteSpace(hint.OriginalFormName))
                                continue;

                            string fileName;
                            string pdfPath;
                            string targetName;
                            string[] legacyAlsoSkip;

                            if (preserveBusinessFormNames)
                            {
                                // Explicit hint fields win; otherwise the mapper derives the name
                                // from OriginalFormName.
                                targetName = !string.IsNullOrWhiteSpace(hint.TargetMaskName)
                                    ? hint.TargetMaskName
                                    : ColdMaskNameMapper.ToRtcMaskName(hint.OriginalFormName);
                                fileName = !string.IsNullOrWhiteSpace(hint.TargetFileName)
                                    ? hint.TargetFileName
                                    : ColdMaskNameMapper.ToRtcFileName(hint.OriginalFormName);
                                // If either the name or the file still ends up blank, the hint is
                                // dropped.
                                if (string.IsNullOrWhiteSpace(targetName) || string.IsNullOrWhiteSpace(fileName))
                                    continue;
                                var targetFolder = !string.IsNullOrWhiteSpace(hint.FormsDirectory)
                                    ? hint.FormsDirectory
                                    : formsFolder;
                                pdfPath = Path.Combine(targetFolder, fileName);
                                // No job form names are passed to IsSafeRtcMaskTarget in this
                                // mode.
                                legacyAlsoSkip = null;
                            }
                            else
                            {
                                // The file name comes from configuration by Layout and Page, and
                                // the PDF is always read from formsFolder.
                                fileName = _ctx.Config.ResolveTargetFileName(hint.Layout, hint.Page);
                                if (string.IsNullOrWhiteSpace(fileName))
                                    continue;
                                pdfPath = Path.Combine(formsFolder, fileName);
                                targetName = ColdMaskNameMapper.ResolveTargetFromFormName(hint.OriginalFormName, fileName);
                                // Both the hint's form name and the job's form name go to
                                // IsSafeRtcMaskTarget. When it returns false, the target is
                                // skipped with a warning.
                                legacyAlsoSkip = new[] { hint.OriginalFormName, hint.JobOriginalFormName };
                            }

                            // A missing PDF skips the whole hint, including the file-derived
                            // target below.
                            if (!File.Exists(pdfPath))
                            {
                                _ctx.Logger.Warn("PDF RTC ausente para máscara Cold (" + hint.OriginalFormName + "): " + pdfPath);
                                continue;
                            }

                            // The bytes are read once and reused for both possible targets of this
                            // hint.
                            var hintPdfBytes = File.ReadAllBytes(pdfPath);

                            if (!string.IsNullOrWhiteSpace(targetName) && handled.Add(targetName))
                            {
                                // Only logs, in the non-preserving mode, a found source mask that
                                // differs from the target and stays untouched.
                                if (!preserveBusinessFormNames)
                                    LogPreservedLegacyMask(cold, ColdMaskNameMapper.FindSourceMaskNameForForm(names,
                                            hint.OriginalFormName, targetName, fileName, hint.JobOriginalFormName), targetName);

                                if (ColdMaskNameMapper.IsSafeRtcMaskTarget(targetName, legacyAlsoSkip, rtcTargets))
                                {
                                    if (IsWritten(WriteRtcMask(coldMaskRepo, cold, names,
                                            targetName, hintPdfBytes, backupFolder, manifest, true)))
                                        masksCompiled++;
                                }
                                else
                                    _ctx.Logger.Warn("Mascara Cold ignorada: nome-alvo " + targetName
                                                     + " coincide com formulario legado do job (Cold "
                                                     + cold.Id + "). Mascaras legadas nao sao alteradas.");
                            }
                            // A second target derived from the RTC file name gets the same bytes
                            // unless that name was already handled. For example, when the safety
                            // check rejects targetName, the file-derived name can still be
                            // written.
                            if (!preserveBusinessFormNames)
                            {
                                var targetFromFile = ColdMaskNameMapper.TargetNameFromRtcFile(fileName);
                                if (!string.IsNullOrWhiteSpace(targetFromFile) && handled.Add(targetFromFile) &&
                                    IsWritten(WriteRtcMask(coldMaskRepo, cold, names,
                                    targetFromFile, hintPdfBytes, backupFolder, manifest, true)))
                                    masksCompiled++;
                            }
                        }
                        // Skips the RtcFiles loop, since the hints already covered this Cold.
                        continue;
                    }

                    // Fallback path with no hints: each configured RTC file that exists in
                    // formsFolder maps to one mask name.
                    foreach (var target in rtcTargets)
                    {
                        var pdfPath = Path.Combine(formsFolder, target);
                        if (!File.Exists(pdfPath))
                            continue;

                        var maskName = ColdMaskNameMapper.TargetNameFromRtcFile(target);
                        // Blank names and names already handled for this Cold are skipped.
                        if (string.IsNullOrWhiteSpace(maskName) || !handled.Add(maskName))
                            continue;

                        LogPreservedLegacyMask(cold, ColdMaskNameMapper.FindSourceMaskName(names, target), maskName);
                        if (IsWritten(WriteRtcMask(coldMaskRepo, cold, names,
                                maskName, File.ReadAllBytes(pdfPath), backupFolder, manifest, true)))
                            masksCompiled++;
                    }
                }
                catch (Exception ex)
                {
                    // The error is appended first and then logged through Last(), so the log and
                    // the result hold the same text.
                    result.Errors.Add("Cold Id=" + cold.Id + ": " + ex.Message);
                    _ctx.Logger.Error(result.Errors.Last(), ex);
                }
            }

            return masksCompiled;
        }

        /// <summary>
        /// Recompila máscaras RTC <b>já existentes</b> no Cold a partir dos PDFs RTC
        /// via <c>UpdateMaskFile</c>, preservando o nome.
        /// Não insere máscara nova.
        /// </summary>
        public int RefreshExistingRtcMasks(string formsFolder, string backupFolder, RollbackManifest manifest,
            UpdateResult result, ISet<long> linkedColdIds, bool dryRun)
        {
            if (linkedColdIds == null || linkedColdIds.Count == 0)
            {
                _ctx.Logger.Info("Nenhum Cold vinculado aos jobs — recompilação de máscaras RTC omitida.");
                return 0;
            }

            var rtcTargets = _ctx.Config.RtcFiles;
            var colds = new ColdConnectionRepository(_ctx.Connection).GetByIds(linkedColdIds);
            var coldMaskRepo = new ColdMaskRepository();
            int recompiled = 0;

            foreach (var cold in colds)
            {
                if (string.IsNullOrWhiteSpace(cold.DatabaseConnection))
                    continue;

                try
                {
                    var names = coldMaskRepo.ListMaskNames(cold);
                    // The plan pairs an existing mask name (Key) with an RTC file name (Value). An
                    // empty plan means this Cold is logged and skipped.
                    var plan = ColdMaskNameMapper.PlanExistingRtcMaskRefresh(names, rtcTargets);
                    if (plan.Count == 0)
                    {
                        _ctx.Logger.Info("Cold " + cold.Id + ": nenhuma máscara RTC existente para recompilar.");
                        continue;
                    }

                    foreach (var pair in plan)
                    {
                        var maskName = pair.Key;
                        // A null formsFolder becomes empty, so Path.Combine returns the file name
                        // alone.
                        var pdfPath = Path.Combine(formsFolder ?? string.Empty, pair.Value);
                        if (!File.Exists(pdfPath))
                        {
                            _ctx.Logger.Warn("PDF RTC ausente para recompilar máscara Cold " + maskName + ": " + pdfPath);
                            continue;
                        }

                        // In a dry run the count means "would recompile". Nothing is read, written
                        // or added to the manifest.
                        if (dryRun)
                        {
                            _ctx.Logger.Info("[DRY-RUN] Recompilar máscara Cold existente " + maskName + " (Cold " + cold.Id + ") com " + pdfPath);
                            recompiled++;
                            continue;
                        }

                        // allowInsert is false, so a planned name that is not among the mask names
                        // returns Unchanged and is not counted.
                        if (IsWritten(WriteRtcMask(coldMaskRepo, cold, names,
                                maskName, File.ReadAllBytes(pdfPath), backupFolder, manifest, false)))
                            recompiled++;
                    }
                }
                catch (Exception ex)
                {
                    // Failures here become warnings, while Compile records them as errors.
                    var msg = "Cold Id=" + cold.Id + ": máscaras RTC não recompiladas — " + ex.Message;
                    result.Warnings.Add(msg);
                    _ctx.Logger.Warn(msg);
                }
            }

            return recompiled;
        }

        /// <summary>
        /// Failed and Unchanged both count as not written.
        /// </summary>
        private static bool IsWritten(MaskWriteOutcome outcome)
        {
            return outcome == MaskWriteOutcome.Updated || outcome == MaskWriteOutcome.Inserted;
        }

        /// <summary>
        /// Chooses insert, update or no-op for one target in one Cold. names is the caller's list
        /// for that Cold and is changed on insert. allowInsert false turns a missing mask into
        /// Unchanged.
        /// </summary>
        private MaskWriteOutcome WriteRtcMask(ColdMaskRepository coldMaskRepo, ColdConnectionInfo cold, List<string> names,
            string targetName, byte[] pdfBytes, string backupFolder, RollbackManifest manifest, bool allowInsert)
        {
            // Names without the RTC token are never written. This keeps legacy masks untouched
            // whichever caller asks.
            if (!ColdMaskNameMapper.HasRtcToken(targetName))
            {
                _ctx.Logger.Warn("Mascara Cold ignorada: nome-alvo sem token RTC (" + targetName
                                 + ", Cold " + cold.Id + "). Mascaras legadas nao sao alteradas.");
                return MaskWriteOutcome.Failed;
            }

            // The match ignores case. exact keeps the stored spelling, which is used for every
            // later repository call and manifest entry.
            var exact = names.Find(n => string.Equals(n, targetName, StringComparison.OrdinalIgnoreCase));
            if (exact == null)
            {
                if (!allowInsert)
                    return MaskWriteOutcome.Unchanged;

                // The mask description is built from the configured NtVersion.
                if (!coldMaskRepo.InsertMaskFile(cold, targetName, pdfBytes,
                        "DANFE RTC NT " + _ctx.Config.NtVersion))
                {
                    _ctx.Logger.Warn("Falha ao inserir mascara Cold " + targetName + " (Cold " + cold.Id + ")");
                    return MaskWriteOutcome.Failed;
                }

                // Adding the name means a later target with the same name in this Cold takes the
                // update path. The manifest entry has no backup file, and rollback deletes the
                // mask.
                names.Add(targetName);
                AddManifestItem(manifest, cold, targetName, null, "inserted");
                _ctx.Logger.Info("Mascara Cold adicionada (existentes preservadas): " + targetName
                                 + " (Cold " + cold.Id + ")");
                return MaskWriteOutcome.Inserted;
            }

            var existingBytes = coldMaskRepo.GetMaskFile(cold, exact);
            // Length is compared first, so SequenceEqual runs only on equal-length arrays. Null
            // stored bytes count as changed and lead to an update without a backup.
            if (existingBytes != null && existingBytes.Length == pdfBytes.Length &&
                existingBytes.SequenceEqual(pdfBytes))
            {
                _ctx.Logger.Info("Mascara Cold RTC ja esta com o PDF atual (sem alteracao): " + exact
                                 + " (Cold " + cold.Id + ")");
                return MaskWriteOutcome.Unchanged;
            }

            string backupFileName = null;
            // A backup needs existing bytes, a manifest and a folder. Without them the update
            // still runs, and any manifest entry has a null BackupFileName, so rollback has no
            // bytes to write back.
            if (existingBytes != null && manifest != null && !string.IsNullOrWhiteSpace(backupFolder))
            {
                // Example: Cold 7 and mask "A/B" give "cold_7_A_B.bin".
                backupFileName = "cold_" + cold.Id + "_" + SanitizeFileToken(exact) + ".bin";
                // The backup is written before the update, so a failed update leaves a backup file
                // with no manifest entry.
                File.WriteAllBytes(Path.Combine(backupFolder, backupFileName), existingBytes);
            }

            if (!coldMaskRepo.UpdateMaskFile(cold, exact, pdfBytes))
            {
                _ctx.Logger.Warn("Falha ao atualizar mascara Cold " + exact + " (Cold " + cold.Id + ")");
                return MaskWriteOutcome.Failed;
            }

            AddManifestItem(manifest, cold, exact, backupFileName, "updated");
            _ctx.Logger.Info("Mascara Cold RTC atualizada (recompilada): " + exact + " (Cold " + cold.Id + ")");
            return MaskWriteOutcome.Updated;
        }

        /// <summary>
        /// A null manifest records nothing. PreviousMaskName is always null here, so these entries
        /// never take the "renamed" rollback branch.
        /// </summary>
        private static void AddManifestItem(RollbackManifest manifest, ColdConnectionInfo cold,
            string maskName, string backupFileName, string action)
        {
            if (manifest == null)
                return;
            manifest.ColdMasks.Add(new ColdMaskBackupItem
            {
                ColdConnectionId = cold.Id,
                MaskName = maskName,
                PreviousMaskName = null,
                BackupFileName = backupFileName,
                Action = action
            });
        }

        /// <summary>
        /// Logs only when a legacy name exists, differs from the target ignoring case, and has no
        /// RTC token.
        /// </summary>
        private void LogPreservedLegacyMask(ColdConnectionInfo cold, string legacyName, string targetName)
        {
            if (string.IsNullOrWhiteSpace(legacyName) ||
                string.Equals(legacyName, targetName, StringComparison.OrdinalIgnoreCase) ||
                ColdMaskNameMapper.HasRtcToken(legacyName))
                return;
            _ctx.Logger.Info("Mascara Cold legada preservada (sem alteracao): " + legacyName
                             + " | nova mascara RTC: " + targetName + " (Cold " + cold.Id + ")");
        }

        /// <summary>
        /// Joins the message onto one line and trims it. Messages over 240 characters are cut: a
        /// 300-character message becomes 240 characters plus "...". A null exception or blank
        /// message gives a fixed placeholder.
        /// </summary>
        private static string FirstExceptionLine(Exception ex)
        {
            if (ex == null || string.IsNullOrWhiteSpace(ex.Message))
                return "erro desconhecido";
            var line = ex.Message.Replace("\r\n", " ").Replace("\n", " ").Trim();
            if (line.Length > 240)
                line = line.Substring(0, 240) + "...";
            return line;
        }

        /// <summary>
        /// Walks the exception and each inner exception. It returns true when any message contains,
        /// ignoring case, one of several child-record or reference-constraint markers in English or
        /// Portuguese. The bare "REFERENCE constraint" marker counts only when "DELETE" is also
        /// present.
        /// </summary>
        internal static bool IsChildRecordIntegrityException(Exception ex)
        {
            for (var current = ex; current != null; current = current.InnerException)
            {
                var msg = current.Message ?? string.Empty;
                if (msg.IndexOf("ORA-02292", StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
                if (msg.IndexOf("registro filho", StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
                if (msg.IndexOf("child record", StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
                if (msg.IndexOf("conflicted with the REFERENCE constraint", StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
                if (msg.IndexOf("REFERENCE constraint", StringComparison.OrdinalIgnoreCase) >= 0 &&
                    msg.IndexOf("DELETE", StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
                if (msg.IndexOf("integridade", StringComparison.OrdinalIgnoreCase) >= 0 &&
                    msg.IndexOf("filho", StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Each restored entry, and each one blocked only by a child-record constraint, adds one to
        /// result.ColdMasksUpdated. Other failures add an error and processing goes on with the
        /// next entry.
        /// </summary>
        public void RollbackColdMasks(string coldFolder, RollbackManifest manifest, UpdateResult result)
        {
            if (manifest?.ColdMasks == null || manifest.ColdMasks.Count == 0)
                return;
            // A missing folder adds one error and stops, even for "inserted" entries that need no
            // backup file.
            if (string.IsNullOrWhiteSpace(coldFolder) || !Directory.Exists(coldFolder))
            {
                result.Errors.Add("Rollback Cold: pasta de backup não encontrada (esperado em "
                                  + _ctx.Config.ResolveBackupRoot() + " ou Backup legado).");
                _ctx.Logger.Error(result.Errors.Last(), null);
                return;
            }

            // All Cold records are loaded and keyed by Id. Entries whose Cold id is not found are
            // skipped without a message.
            var colds = new ColdConnectionRepository(_ctx.Connection).GetAll().ToDictionary(c => c.Id);
            var coldMaskRepo = new ColdMaskRepository();
            foreach (var item in manifest.ColdMasks)
            {
                if (!colds.TryGetValue(item.ColdConnectionId, out var cold))
                    continue;
                try
                {
                    if (string.Equals(item.Action, "inserted", StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            coldMaskRepo.DeleteMask(cold, item.MaskName);
                            result.ColdMasksUpdated++;
                            _ctx.Logger.Info("Rollback Cold: removida máscara inserida " + item.MaskName);
                        }
                        catch (Exception delEx)
                        {
                            // Only child-record failures are tolerated and still counted. Any
                            // other exception goes to the outer catch as an error.
                            if (!IsChildRecordIntegrityException(delEx))
                                throw;
                            _ctx.Logger.Warn("Rollback Cold: não foi possível remover " + item.MaskName
                                             + " (FK/registro filho: " + FirstExceptionLine(delEx)
                                             + "). Máscara RTC permanece no Cold; PDF/job já restaurados.");
                            result.ColdMasksUpdated++;
                        }
                        continue;
                    }

                    // An entry that is not "inserted" and has no backup name ends with no action
                    // and no message.
                    byte[] bytes = null;
                    if (!string.IsNullOrWhiteSpace(item.BackupFileName))
                    {
                        var path = Path.Combine(coldFolder, item.BackupFileName);
                        if (File.Exists(path))
                            bytes = File.ReadAllBytes(path);
                        else
                        {
                            // A listed but missing backup file adds an error and skips the entry.
                            result.Errors.Add("Rollback Cold " + item.MaskName + ": arquivo de backup ausente ("
                                              + item.BackupFileName + ").");
                            _ctx.Logger.Error(result.Errors.Last(), null);
                            continue;
                        }
                    }

                    // The rename branch needs both a previous name and backup bytes.
                    if (string.Equals(item.Action, "renamed", StringComparison.OrdinalIgnoreCase)
                        && !string.IsNullOrWhiteSpace(item.PreviousMaskName)
                        && bytes != null)
                    {
                        try
                        {
                            coldMaskRepo.RenameAndCompileMask(cold, item.MaskName, item.PreviousMaskName, bytes);
                            result.ColdMasksUpdated++;
                            _ctx.Logger.Info("Rollback Cold: " + item.MaskName + " → " + item.PreviousMaskName);
                        }
                        catch (Exception renEx)
                        {
                            // When the rename is blocked by a child-record constraint, the backup
                            // bytes are written under both the previous and the current name. The
                            // exception is rethrown only if both writes fail.
                            if (!IsChildRecordIntegrityException(renEx))
                                throw;
                            var restoredLegacy = coldMaskRepo.UpdateMaskFile(cold, item.PreviousMaskName, bytes);
                            var restoredRtc = coldMaskRepo.UpdateMaskFile(cold, item.MaskName, bytes);
                            if (!restoredLegacy && !restoredRtc)
                                throw;
                            _ctx.Logger.Warn("Rollback Cold: rename " + item.MaskName + " → " + item.PreviousMaskName
                                             + " bloqueado por FK (" + FirstExceptionLine(renEx)
                                             + "). PDF restaurado sem renomear.");
                            result.ColdMasksUpdated++;
                        }
                    }
                    else if (bytes != null)
                    {
                        // A failed update is recorded as an error and the entry is not counted
                        // as restored.
                        if (!coldMaskRepo.UpdateMaskFile(cold, item.MaskName, bytes))
                        {
                            result.Errors.Add("Rollback Cold " + item.MaskName + ": falha ao restaurar máscara.");
                            _ctx.Logger.Error(result.Errors.Last(), null);
                            continue;
                        }
                        result.ColdMasksUpdated++;
                        _ctx.Logger.Info("Rollback Cold: restaurado " + item.MaskName);
                    }
                    else if (!string.IsNullOrWhiteSpace(item.BackupFileName))
                    {
                        result.Errors.Add("Rollback Cold " + item.MaskName + ": binário de backup não lido.");
                        _ctx.Logger.Error(result.Errors.Last(), null);
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception in an entry is recorded with its message, and the next
                    // entry is processed.
                    result.Errors.Add("Rollback Cold " + item.MaskName + ": " + ex.Message);
                    _ctx.Logger.Error(result.Errors.Last(), ex);
                }
            }
        }

        /// <summary>
        /// Each invalid file-name character becomes "_", so "A//B" gives "A__B". A blank name gives
        /// "mask".
        /// </summary>
        private static string SanitizeFileToken(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return "mask";
            return string.Join("_", name.Split(Path.GetInvalidFileNameChars()));
        }

        /// <summary>
        /// Only Updated and Inserted count as written in IsWritten.
        /// </summary>
        private enum MaskWriteOutcome
        {
            Failed = 0,
            Unchanged = 1,
            Updated = 2,
            Inserted = 3
        }
    }
}
