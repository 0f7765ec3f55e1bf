using System;
using System.Linq;
using System.IO;

namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    /// <summary>
    /// Converte o nome do formulário (coluna PATH do form) no nome do mask RTC (manual e-Print).
    /// Ex.: "DAMDFE_Retrato_PG1" → "DAMDFE_RTC_Retrato_PG1" → DAMDFE_RTC_Retrato_PG1.pdf
    /// Ex.: "DAMDFE_Paisagem_PG1" → "DAMDFE_RTC_Paisagem_PG1" → DAMDFE_RTC_Paisagem_PG1.pdf
    /// </summary>
    public static class ColdMaskNameMapper
    {
        /// <summary>Nome base sem extensão e sem parentesco de páginas (ex.: "retrato (21).pdf" → "retrato").</summary>
        public static string BaseNameFromPath(string pathOrFileName)
        {
            if (string.IsNullOrWhiteSpace(pathOrFileName))
            {
                return null;
            }

            string fileName;
            try
            {
                fileName = Path.GetFileNameWithoutExtension(pathOrFileName);
            }
            catch
            {
                fileName = pathOrFileName;
            }

            if (string.IsNullOrWhiteSpace(fileName))
            {
                return null;
            }

            // The cut happens only when the parenthesis is past position 0, so "(21)" by itself
            // stays whole.
            int paren = fileName.IndexOf('(');
            if (paren > 0)
            {
                fileName = fileName.Substring(0, paren).Trim();
            }

            return string.IsNullOrWhiteSpace(fileName) ? null : fileName;
        }

        public static string TargetNameFromRtcFile(string rtcFileName)
        {
            return BaseNameFromPath(rtcFileName);
        }

        /// <summary>
        /// Evita substituir um layout padrão DANFE por outro layout padrão.
        /// Ex.: importar DAMDFE_RETRATO_PG1 sobre DAMDFE_PAISAGEM_PG1 por aproximação de código.
        /// </summary>
        public static bool IsSafeRtcMaskTarget(string targetName, System.Collections.Generic.IEnumerable<string> previousFormNames, System.Collections.Generic.IEnumerable<string> rtcFileNames)
        {
            // Only names carrying an RTC token may be targets, so a plain layout name is never
            // overwritten.
            if (!HasRtcToken(targetName))
            {
                return false;
            }

            // A target that matches an RTC PDF present on disk is accepted even if it also appears
            // among the old form names.
            if (rtcFileNames != null && rtcFileNames.Any(f => string.Equals(TargetNameFromRtcFile(f), targetName, StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }

            if (previousFormNames == null)
            {
                return true;
            }

            // Otherwise the target is rejected when it equals the base name of a previous form, so
            // one standard layout never replaces another.
            return !previousFormNames.Any(n => string.Equals(BaseNameFromPath(n), targetName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Atualiza os mask RTC já existentes na tabela manual a partir dos PDFs RTC em Forms.
        /// É o fluxo esperado quando o PRINT_TYPE do job já está como RTC, mas os mask manuais ficaram atrasados.
        /// </summary>
        public static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> PlanExistingRtcMaskRefresh(
            System.Collections.Generic.IEnumerable<string> existingMaskNames,
            System.Collections.Generic.IEnumerable<string> rtcFileNames)
        {
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> plan = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            if (existingMaskNames == null || rtcFileNames == null)
            {
                return plan;
            }

            System.Collections.Generic.List<string> existing = existingMaskNames
                .Where(n => !string.IsNullOrWhiteSpace(n))
                .ToList();
            System.Collections.Generic.HashSet<string> usedTargets = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

            foreach (string rtcFileName in rtcFileNames)
            {
                string target = TargetNameFromRtcFile(rtcFileName);
                // usedTargets makes the first RTC file win when several map to the same base name,
                // e.g. "X_RTC_PG1.pdf" and "X_RTC_PG1 (2).pdf".
                if (string.IsNullOrWhiteSpace(target) || !HasRtcToken(target) || !usedTargets.Add(target))
                {
                    continue;
                }

                // Only exact case-insensitive matches are planned; RTC files with no existing mask
                // of that name are skipped.
                string exactExisting = existing.FirstOrDefault(n => string.Equals(n, target, System.StringComparison.OrdinalIgnoreCase));
                if (exactExisting != null)
                {
                    plan.Add(new System.Collections.Generic.KeyValuePair<string, string>(exactExisting, rtcFileName));
                }
            }

            return plan;
        }

        /// <summary>
        /// Nome do mask = path do form com _RTC antes de _PG (ou após Retrato/Paisagem se já existir _RTC).
        /// Ex.: DAMDFE_RETRATO_PG1 → DAMDFE_RTC_RETRATO_PG1
        /// </summary>
        public static string InsertRtcToken(string formOrMaskName)
        {
            string name = BaseNameFromPath(formOrMaskName) ?? formOrMaskName;
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }

            if (HasRtcToken(name))
            {
                return name;
            }

            // Empty pieces are dropped, so repeated or edge underscores collapse: "__A__B" becomes
            // "A_RTC_B".
            string[] parts = name.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return name;
            }

            if (parts.Length == 1)
            {
                return parts[0] + "_RTC";
            }

            // The token always goes after the first piece, e.g. DANFE_Retrato_PG1 becomes
            // DANFE_RTC_Retrato_PG1.
            return parts[0] + "_RTC_" + string.Join("_", parts.Skip(1));
        }

        /// <summary>Nome do PDF gerado pelo RTC (sempre com sufixo .pdf).</summary>
        public static string ToRtcFileName(string pathOrFormName)
        {
            string maskName = InsertRtcToken(pathOrFormName);
            return string.IsNullOrWhiteSpace(maskName) ? null : maskName + ".pdf";
        }

        /// <summary>Nome do mask RTC na tabela manual (estilo e-Print).</summary>
        public static string ToRtcMaskName(string pathOrFormName)
        {
            return InsertRtcToken(pathOrFormName);
        }

        /// <summary>Nome já é um mask RTC da tabela.</summary>
        public static bool HasRtcToken(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }

            return name.IndexOf("_RTC_", StringComparison.OrdinalIgnoreCase) >= 0
                || name.StartsWith("RTC_", StringComparison.OrdinalIgnoreCase)
                || name.EndsWith("_RTC", StringComparison.OrdinalIgnoreCase)
                || name.IndexOf("DANFE_RTC", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Nome alvo do form/mask: preserva sufixos do nome original (_RTC, _2025_01, etc.).
        /// DAMDFE_Retrato_PG1 → DAMDFE_RTC_Retrato_PG1 (igual ao mask RTC e ao PDF; FileName = mask + ".pdf").
        /// Nomes já com _RTC mantêm-se.
        /// Quando o PATH do form é genérico (ex.: retrato), o nome do RtcFile do job identifica o layout.
        /// </summary>
        public static string ResolveTargetFromFormName(string originalFormName, string rtcFileNameForLegacy)
        {
            string original = BaseNameFromPath(originalFormName);
            if (string.IsNullOrWhiteSpace(original))
            {
                // Without a usable form name, the target falls back to the job's RTC file name,
                // which may also be null.
                return TargetNameFromRtcFile(rtcFileNameForLegacy);
            }

            if (HasRtcToken(original))
            {
                return original;
            }

            // PATH genérico (ex.: retrato.pdf) — manter @FILE_NAME do job e aplicar token RTC
            if (IsStandardDanfeLayoutName(original))
            {
                // Generic layout paths take the RTC file name first, because the path alone does
                // not say which mask the job uses.
                return TargetNameFromRtcFile(rtcFileNameForLegacy)
                    ?? InsertRtcToken(original);
            }

            return InsertRtcToken(original);
        }

        /// <summary>Mask PDLP genérico do e-Print (ex.: DAMDFE_Retrato_PG1).</summary>
        public static bool IsStandardDanfeLayoutName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }

            return name.IndexOf("retrato", StringComparison.OrdinalIgnoreCase) >= 0
                || name.IndexOf("paisagem", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>Outro mask na tabela de origem para clonar (ex.: trocar Retrato_PG2 por Paisagem_PG2).</summary>
        public static string FindSourceMaskName(System.Collections.Generic.IList<string> existingNames, string rtcFileName)
        {
            if (existingNames == null || existingNames.Count == 0 || string.IsNullOrWhiteSpace(rtcFileName))
            {
                return null;
            }

            string target = TargetNameFromRtcFile(rtcFileName);
            if (string.IsNullOrWhiteSpace(target))
            {
                return null;
            }

            string exact = existingNames.FirstOrDefault(n => string.Equals(n, target, StringComparison.OrdinalIgnoreCase));
            if (exact != null)
            {
                return exact;
            }

            string token = null;
            // Matched in this order, so a name holding both Retrato and Paisagem tokens resolves
            // to the Retrato one.
            if (rtcFileName.IndexOf("Retrato_PG1", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                token = "RETRATO_PG1";
            }
            else if (rtcFileName.IndexOf("Retrato_PG2", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                token = "RETRATO_PG2";
            }
            else if (rtcFileName.IndexOf("Paisagem_PG1", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                token = "PAISAGEM_PG1";
            }
            else if (rtcFileName.IndexOf("Paisagem_PG2", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                token = "PAISAGEM_PG2";
            }

            if (token == null)
            {
                return null;
            }

            // The loose token match skips names containing DAMDFE, so a DAMDFE mask is never
            // picked as a clone source by approximation.
            return existingNames.FirstOrDefault(n => n != null
                && n.IndexOf(token, StringComparison.OrdinalIgnoreCase) >= 0
                && n.IndexOf("DAMDFE", StringComparison.OrdinalIgnoreCase) < 0);
        }

        /// <summary>
        /// Preferência: existe mask com nome base idêntico ao form/arquivo (outro layout)?
        /// </summary>
        public static string FindSourceMaskNameForForm(System.Collections.Generic.IList<string> existingNames, string originalFormName, string targetName, string rtcFileNameForLegacy, string jobOriginalFormName = null)
        {
            if (existingNames == null || existingNames.Count == 0)
            {
                return null;
            }

            if (!string.IsNullOrWhiteSpace(targetName))
            {
                string exact = existingNames.FirstOrDefault(n => string.Equals(n, targetName, StringComparison.OrdinalIgnoreCase));
                if (exact != null)
                {
                    return exact;
                }
            }

            string[] candidates = new[] { BaseNameFromPath(originalFormName), BaseNameFromPath(jobOriginalFormName) };
            foreach (string candidate in candidates)
            {
                if (string.IsNullOrWhiteSpace(candidate))
                {
                    continue;
                }

                string sameName = existingNames.FirstOrDefault(n => string.Equals(n, candidate, StringComparison.OrdinalIgnoreCase));
                if (sameName != null)
                {
                    return sameName;
                }
            }

            // The approximate token lookup runs only when a standard Retrato/Paisagem name is
            // involved; custom names with no exact match return null.
            if (!IsStandardDanfeLayoutName(originalFormName)
                && !IsStandardDanfeLayoutName(jobOriginalFormName)
                && !IsStandardDanfeLayoutName(targetName))
            {
                return null;
            }

            return FindSourceMaskName(existingNames, rtcFileNameForLegacy);
        }
    }
}
