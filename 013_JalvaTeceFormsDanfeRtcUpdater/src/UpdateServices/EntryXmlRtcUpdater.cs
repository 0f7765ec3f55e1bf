/*
 * Takes one ENTRY job's XML, points each known form field at the RTC form file chosen for its
 * layout and page, and resets the item-count fields to the configured or overridden values.
 * ApplyRtcPaths parses the document, runs UpdatePath over eight form tags and UpdateQty over four
 * count tags, then serialises the result. Both helpers edit the same XElement in place and add to
 * the changed counter. Forms kept as simplified, or with no target path that can be resolved, are
 * counted as skipped rather than changed. Malformed XML makes XDocument.Parse throw, and the
 * exception reaches the caller.
 */
using System;
using System.IO;
using System.Xml.Linq;
using JalvaTec.eForms.DanfeRtcUpdater.Core;

namespace JalvaTec.eForms.DanfeRtcUpdater.UpdateServices
{
    public static class EntryXmlRtcUpdater
    {
        public static string ApplyRtcPaths(
            string entryXml,
            UpdaterConfig config,
            string formsFolder,
            int? overridePage1Items,
            int? overridePage2Items,
            out int updatedFields,
            out int skippedFields,
            FormLayoutKind? forceLayout = null)
        {
            updatedFields = 0;
            skippedFields = 0;
            if (string.IsNullOrWhiteSpace(entryXml)) return entryXml;

            // Whitespace is kept on load and formatting is disabled on save, so the untouched
            // parts of the XML come back as they were.
            var doc = XDocument.Parse(entryXml, LoadOptions.PreserveWhitespace);
            // Fields are looked for under a "fields" child of the root. When there is no such
            // child, the root's own children are searched.
            var fields = doc.Root?.Element("fields") ?? doc.Root;
            if (fields == null) return entryXml;

            updatedFields = UpdatePath(fields, "Formulary1", config, formsFolder, FormPageKind.Page1, ref skippedFields, false, forceLayout);
            updatedFields += UpdatePath(fields, "Formulary2", config, formsFolder, FormPageKind.Page2, ref skippedFields, false, forceLayout);
            updatedFields += UpdatePath(fields, "FormularyLandscape1", config, formsFolder, FormPageKind.Page1, ref skippedFields, true, forceLayout);
            updatedFields += UpdatePath(fields, "FormularyLandscape2", config, formsFolder, FormPageKind.Page2, ref skippedFields, true, forceLayout);
            updatedFields += UpdatePath(fields, "PortraitWithoutDELIVERYORWithdraw1", config, formsFolder, FormPageKind.Page1, ref skippedFields, false, forceLayout);
            updatedFields += UpdatePath(fields, "PortraitWithoutDELIVERYORWithdraw2", config, formsFolder, FormPageKind.Page2, ref skippedFields, false, forceLayout);
            updatedFields += UpdatePath(fields, "LandscapeWithoutDELIVERYORWithdraw1", config, formsFolder, FormPageKind.Page1, ref skippedFields, true, forceLayout);
            updatedFields += UpdatePath(fields, "LandscapeWithoutDELIVERYORWithdraw2", config, formsFolder, FormPageKind.Page2, ref skippedFields, true, forceLayout);

            // The portrait count tags use Landscape only when the job is forced to Landscape. The
            // landscape count tags below always use Landscape.
            var layout = forceLayout == FormLayoutKind.Landscape ? FormLayoutKind.Landscape : FormLayoutKind.Portrait;
            UpdateQty(fields, "QtyItemsFormulary1", config, layout, FormPageKind.Page1, overridePage1Items, ref updatedFields);
            UpdateQty(fields, "QtyItemsFormulary2", config, layout, FormPageKind.Page2, overridePage2Items, ref updatedFields);
            UpdateQty(fields, "QtyItemsFormularyLandscape1", config, FormLayoutKind.Landscape, FormPageKind.Page1, overridePage1Items, ref updatedFields);
            UpdateQty(fields, "QtyItemsFormularyLandscape2", config, FormLayoutKind.Landscape, FormPageKind.Page2, overridePage2Items, ref updatedFields);

            using (var sw = new StringWriter(new System.Text.StringBuilder()))
            {
                doc.Save(sw, SaveOptions.DisableFormatting);
                return sw.ToString();
            }
        }

        private static int UpdatePath(XElement fields, string name, UpdaterConfig config, string formsFolder,
            FormPageKind page, ref int skipped, bool forceLandscape, FormLayoutKind? forceLayout)
        {
            var el = fields.Element(name);
            if (el == null) return 0;
            var value = (el.Value ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(value)) return 0;

            FormLayoutKind layout;
            // Example: tag FormularyLandscape1 with forceLayout Portrait gives Landscape, because
            // landscape tags override the forced value. Tag Formulary1 with the same forced value
            // gives Portrait.
            if (forceLayout.HasValue && (forceLayout.Value == FormLayoutKind.Landscape || forceLayout.Value == FormLayoutKind.Portrait))
            {
                layout = forceLandscape ? FormLayoutKind.Landscape : forceLayout.Value;
            }
            else
            {
                layout = forceLandscape
                    ? FormLayoutKind.Landscape
                    : FormNameClassifier.ClassifyLayout(value);
            }

            if (layout == FormLayoutKind.PreserveSimplified)
            {
                skipped++;
                return 0;
            }

            // The page is reclassified from the form name only for portrait tags that have no
            // forced layout. The tag's own page is passed as 1 for Page2 and 0 otherwise.
            if (!forceLandscape && !forceLayout.HasValue)
                page = FormNameClassifier.ClassifyPage(value, page == FormPageKind.Page2 ? 1 : 0);

            var target = FormsPathHelper.BuildTargetPath(value, formsFolder, config.ResolveTargetFileName(layout, page));
            if (string.IsNullOrWhiteSpace(target))
            {
                skipped++;
                return 0;
            }

            // A path that is already the target, ignoring case, returns 0 and is not counted as
            // skipped.
            if (string.Equals(value, target, StringComparison.OrdinalIgnoreCase))
                return 0;

            el.Value = target;
            return 1;
        }

        private static void UpdateQty(XElement fields, string name, UpdaterConfig config,
            FormLayoutKind layout, FormPageKind page, int? overrideItems, ref int updated)
        {
            var el = fields.Element(name);
            if (el == null) return;
            var value = (el.Value ?? string.Empty).Trim();
            // Empty or "0" counts are left alone. Example: a value of "20" with an override of 25
            // is set to "25" and adds one to the count. With no override, the configured count for
            // that layout and page is used.
            if (string.IsNullOrEmpty(value) || value == "0") return;
            var expected = (overrideItems ?? config.ResolveNumberItems(layout, page)).ToString();
            if (string.Equals(value, expected, StringComparison.Ordinal)) return;
            el.Value = expected;
            updated++;
        }
    }
}
