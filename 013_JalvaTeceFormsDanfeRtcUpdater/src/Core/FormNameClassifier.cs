/*
 * Classifies a form's file name into a layout (portrait, landscape or simplified) and a page
 * (first or second), and decides whether a path is a candidate form. Only the file-name part is
 * examined: GetFileName strips the directory first, so folder names never influence the result.
 * All checks are case-insensitive substring or regex tests.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    public static class FormNameClassifier
    {
        /// <summary>
        /// Matches "pg", "pag", "pagina", "página" or "page" at the start of the name or after a
        /// non-alphanumeric character. Optional spaces and leading zeros may follow, then 1 or 2
        /// not followed by another digit. "Retrato_PG2" captures 2, while "Retrato_PG12" does not
        /// match.
        /// </summary>
        private static readonly Regex PageTokenRegex = new Regex(
            @"(?:^|[^a-z0-9])(?:pg|pag(?:ina)?|página|page)\s*0*([12])(?![0-9])",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

        public static FormLayoutKind ClassifyLayout(string pathOrFileName)
        {
            string fileName = GetFileName(pathOrFileName);
            if (string.IsNullOrWhiteSpace(fileName))
            {
                // A blank path defaults to Portrait.
                return FormLayoutKind.Portrait;
            }

            // "simplificado" is tested before "paisagem", so a name containing both is Simplified.
            // A name containing neither is Portrait.
            if (fileName.IndexOf("simplificado", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return FormLayoutKind.PreserveSimplified;
            }

            if (fileName.IndexOf("paisagem", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return FormLayoutKind.Landscape;
            }

            // Nome genérico ("retrato (71).pdf", etc.) segue o default do Job (TP_IMP / XML).
            return FormLayoutKind.Portrait;
        }

        public static FormPageKind ClassifyPage(string pathOrFileName, int nOrder = 0, long? parentId = null)
        {
            string fileName = GetFileName(pathOrFileName) ?? string.Empty;

            // Precedence runs: explicit page token, "(71)", "(21)", "_p2", "_p1", a positive
            // parentId, a positive nOrder, and finally Page1. For example, "retrato (71).pdf" has
            // no token and resolves to Page2.
            Match match = PageTokenRegex.Match(fileName);
            if (match.Success)
            {
                return match.Groups[1].Value == "2" ? FormPageKind.Page2 : FormPageKind.Page1;
            }

            if (ContainsAny(fileName, "(71)"))
            {
                return FormPageKind.Page2;
            }

            if (ContainsAny(fileName, "(21)"))
            {
                return FormPageKind.Page1;
            }

            if (ContainsAny(fileName, "_p2"))
            {
                return FormPageKind.Page2;
            }

            if (ContainsAny(fileName, "_p1"))
            {
                return FormPageKind.Page1;
            }

            // A child form, one with a positive parent id, counts as the second page, and this
            // check outranks nOrder.
            if (parentId.HasValue && parentId.Value > 0)
            {
                return FormPageKind.Page2;
            }

            if (nOrder > 0)
            {
                return FormPageKind.Page2;
            }

            return FormPageKind.Page1;
        }

        public static bool IsEligiblePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            string ext = Path.GetExtension(path);
            // Eligible when the extension is empty or ".pdf" in any case; ".PDF" passes and ".xml"
            // does not.
            return string.IsNullOrEmpty(ext) || ext.Equals(".pdf", StringComparison.OrdinalIgnoreCase);
        }

        private static string GetFileName(string pathOrFileName)
        {
            if (string.IsNullOrWhiteSpace(pathOrFileName))
            {
                return null;
            }

            try
            {
                return Path.GetFileName(pathOrFileName);
            }
            catch
            {
                // When Path.GetFileName throws, the raw input is used so classification still runs
                // on the whole string.
                return pathOrFileName;
            }
        }

        private static bool ContainsAny(string value, params string[] tokens)
        {
            foreach (string token in tokens)
            {
                if (value.IndexOf(token, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }
            }

            return false;
        }

    }
}
