/*
 * Turns a received XML text into the ERP's TXT layout. The text is cut so it starts at its first
 * tag and is passed through uUtil.RemoveNamespaceFromXml. GetXmlToTxtKind then picks an engine
 * kind from plain substring tests and from the versao attribute that GetVersion finds, and the
 * engine built for that kind does the conversion. No XML parser takes part in choosing the kind.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt;
using JalvaTec.Util;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// The TXT layout given back to the ERP: the document is converted by the XML-to-TXT engine
    /// of its kind and version (DataServices).
    /// </summary>
    public static partial class HelperXml
    {
        /// <summary>
        /// Converts a document, cancellation, event, DFe or recipient-consult answer to the TXT
        /// layout (semicolon-separated records).
        /// </summary>
        public static string ConvertXmlToTxt(this string xml)
        {
            // Cleaning comes first so that the kind tests and the engine both work on the same
            // text, which starts at its first tag.
            xml = uUtil.RemoveNamespaceFromXml(RemoveByteOrderMarks(xml));
            AbstractTransformXmlToTxt converter = new AbstractTransformXmlToTxtCreator().Create(GetXmlToTxtKind(xml));
            return converter.ConvertXmlToTxt(xml);
        }

        /// <summary>
        /// The tests run in order and the first match wins, so a text holding both
        /// &lt;retDistDFeInt and &lt;evento is treated as a DFe answer, and a text that matches
        /// none of the earlier tests falls through to NFe.
        /// </summary>
        private static AbstractTransformXmlToTxtEnum GetXmlToTxtKind(string xml)
        {
            if (xml.Contains("<retDistDFeInt")) return AbstractTransformXmlToTxtEnum.ConvertDFe;
            if (xml.Contains("<retConsNFeDest")) return AbstractTransformXmlToTxtEnum.ConvertDestConsult;

            if (xml.Contains("<cancCTe") || xml.Contains("<procCancCTe"))
            {
                // A version other than those listed, or no version at all, gives the 2.00 engine.
                switch (GetVersion(xml, "infCanc"))
                {
                    case "1.03": return AbstractTransformXmlToTxtEnum.ConvertCancCTe103;
                    case "1.04": return AbstractTransformXmlToTxtEnum.ConvertCancCTe104;
                    case "3.00": return AbstractTransformXmlToTxtEnum.ConvertCancCTe300;
                    case "4.00": return AbstractTransformXmlToTxtEnum.ConvertCancCTe400;
                    default: return AbstractTransformXmlToTxtEnum.ConvertCancCTe200;
                }
            }
            if (xml.Contains("<cancNFe") || xml.Contains("<procCancNFe"))
                return GetVersion(xml, "infCanc") == "1.10" ? AbstractTransformXmlToTxtEnum.ConvertCancNFe110 : AbstractTransformXmlToTxtEnum.ConvertCancNFe200;

            // An event text is told apart by the key element it holds: chCTe first, then chMDFe,
            // otherwise NFe.
            if (xml.Contains("<evento") || xml.Contains("<detEvento") || xml.Contains("<procEvento"))
            {
                if (xml.Contains("<chCTe")) return AbstractTransformXmlToTxtEnum.ConvertEventCTe;
                if (xml.Contains("<chMDFe")) return AbstractTransformXmlToTxtEnum.ConvertEventMDFe;
                return AbstractTransformXmlToTxtEnum.ConvertEventNFe;
            }

            if (xml.Contains("<infMDFe"))
                return GetVersion(xml, "infMDFe") == "1.00" ? AbstractTransformXmlToTxtEnum.ConvertMDFe100 : AbstractTransformXmlToTxtEnum.ConvertMDFe300;

            if (xml.Contains("<infCte"))
            {
                string version = GetVersion(xml, "infCte");
                // CTeSimp and CTeOS are tested before the version switch: CTeSimp takes the 4.00
                // engine whatever its version, and CTeOS takes the 3.00 engine only for "3.00".
                if (xml.Contains("<CTeSimp")) return AbstractTransformXmlToTxtEnum.ConvertCTeSimp400;
                if (xml.Contains("<CTeOS")) return version == "3.00" ? AbstractTransformXmlToTxtEnum.ConvertCTeOS300 : AbstractTransformXmlToTxtEnum.ConvertCTeOS400;
                switch (version)
                {
                    case "1.03": return AbstractTransformXmlToTxtEnum.ConvertCTe103;
                    case "1.04": return AbstractTransformXmlToTxtEnum.ConvertCTe104;
                    case "2.00": return AbstractTransformXmlToTxtEnum.ConvertCTe200;
                    case "3.00": return AbstractTransformXmlToTxtEnum.ConvertCTe300;
                    default: return AbstractTransformXmlToTxtEnum.ConvertCTe400;
                }
            }

            // An unknown or missing version gives the 4.00 engine.
            switch (GetVersion(xml, "infNFe"))
            {
                case "1.10": return AbstractTransformXmlToTxtEnum.ConvertNFe110;
                case "2.00": return AbstractTransformXmlToTxtEnum.ConvertNFe200;
                case "3.10": return AbstractTransformXmlToTxtEnum.ConvertNFe310;
                default: return AbstractTransformXmlToTxtEnum.ConvertNFe400;
            }
        }

        /// <summary>
        /// The versao attribute of the first element of that name (else of the root).
        /// </summary>
        private static string GetVersion(string xml, string element)
        {
            // Example: for <infNFe versao="4.00" Id=...>, pos is the '<' of infNFe, attr is the
            // 'v' of versao=, quote is the '"' at attr+7, and the text from attr+8 up to the next
            // such quote is 4.00. When the element is absent the scan starts at position 0, so the
            // first versao= in the text is read; either quote sign works.
            int pos = xml.IndexOf("<" + element, System.StringComparison.Ordinal);
            if (pos == -1) pos = 0;
            int attr = xml.IndexOf("versao=", pos, System.StringComparison.Ordinal);
            if (attr == -1 || attr + 8 >= xml.Length) return string.Empty;
            char quote = xml[attr + 7];
            int end = xml.IndexOf(quote, attr + 8);
            return end == -1 ? string.Empty : xml.Substring(attr + 8, end - attr - 8);
        }
    }
}
