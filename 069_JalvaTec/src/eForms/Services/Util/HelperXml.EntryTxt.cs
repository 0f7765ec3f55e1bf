using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Util;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// The entry jobs' own settings applied to the TXT layout of a received NF-e (lines of the
    /// NF-e XML-to-TXT engine: 3000 prod, 3090 vTotTrib, 3450 ICMSUFDest, 6600 infIntermed).
    /// </summary>
    public static partial class HelperXml
    {
        /// <summary>
        /// Drops the records the NF-e entry job says not to integrate (DontIntegrateVTotTrib,
        /// DontIntegrateNT2015003, DontIntegrateIndIntermed). Other jobs keep the text as it is.
        /// </summary>
        public static string RemoveFieldsFromIntegrationTXT(this string txt, TorrelioEntryJobVO job)
        {
            var config = (job as TorrelioEntryNFeJobVO)?.XMLConfig;
            if (config == null || string.IsNullOrEmpty(txt)) return txt;

            var removed = new List<string>();
            if (config.DontIntegrateVTotTrib) removed.Add("3090;");
            if (config.DontIntegrateNT2015003) removed.Add("3450;");
            if (config.DontIntegrateIndIntermed) removed.Add("6600;");
            if (removed.Count == 0) return txt;

            var lines = txt.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            return string.Join(Environment.NewLine, lines.Where(l => !removed.Any(l.StartsWith)));
        }

        /// <summary>
        /// With ReturnNItemOnTxtLayout on an NF-e entry job, each product line (3000) gets the
        /// nItem of its det element as a last field, in document order.
        /// </summary>
        public static string AddFieldsToIntegrationTXT(this string xml, string txt, TorrelioEntryJobVO job)
        {
            var config = (job as TorrelioEntryNFeJobVO)?.XMLConfig;
            if (config == null || !config.ReturnNItemOnTxtLayout || string.IsNullOrEmpty(txt)) return txt;

            var items = XDocument.Parse(uUtil.RemoveNamespaceFromXml(xml)).Descendants("det")
                .Select(d => (string)d.Attribute("nItem")).ToList();
            var lines = txt.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            int item = 0;
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].StartsWith("3000;") && item < items.Count)
                    lines[i] = lines[i] + ";" + items[item++];
            }
            return string.Join(Environment.NewLine, lines);
        }
    }
}
