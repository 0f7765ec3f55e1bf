/*
 * Converts NFe, MDFe, CTe or CTeOS XML into an XmlData string through a conversion engine chosen
 * by document version. Each string overload deserializes a parameters object from configuration
 * XML, applies the key, the flag and the document, links the formulary tree and passes the object
 * on. The parameters overload cleans the raw string, parses it into XmlDocument, runs the engine
 * and then post-processes parameters.XmlData. All calls share the static logger, which SetLogger
 * has to set beforehand.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.Engines.CTe;
using JalvaTec.eForms.DataServices.XmlData.Engines.CTeOS;
using JalvaTec.eForms.DataServices.XmlData.Engines.CTeSimp;
using JalvaTec.eForms.DataServices.XmlData.Engines.MDFe;
using JalvaTec.eForms.DataServices.XmlData.Engines.NFe;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using System;
using System.IO;
using System.Linq;

namespace JalvaTec.eForms.DataServices.XmlData
{
    /// <summary>
    /// Keeps no state except the logger; each call mutates the parameters object it receives (Xml,
    /// XmlDocument, XmlData) as it goes.
    /// </summary>
    public class XmlDataService
    {
        /// <summary>
        /// Passed into every engine built here; null until SetLogger runs.
        /// </summary>
        private static log4net.ILog _log;
        public static bool HasLog => _log != null;

        /// <summary>
        /// Reads versao from eventoNFe if the raw text mentions that name, otherwise from infNFe,
        /// and maps it to an engine; 1.10 and 2.00 share one engine, and NFe engines receive only
        /// the logger.
        /// </summary>
        private static Engines.AbstractConvertXmlToXmlDataEngine GetNFeEngine(NFeXmlDataParameters parameters)
        {
            Engines.AbstractConvertXmlToXmlDataEngine engine = null;

            string version = string.Empty;

            // This is a substring test on the whole text, so the name appearing anywhere, even
            // inside a value, selects the event branch.
            if (parameters.Xml.IndexOf("eventoNFe") > -1)
            {
                version = parameters.XmlDocument.FindElement("eventoNFe", true).FindAttribute("versao").ValueOrDefault();
            }
            else
            {
                version = parameters.XmlDocument.FindElement("infNFe", true).FindAttribute("versao").ValueOrDefault();
            }
            switch (version)
            {
                case "1.10":
                case "2.00":
                    engine = new ConversionEngineNFe200(_log);
                    break;
                case "3.10":
                    engine = new ConversionEngineNFe310(_log);
                    break;
                case "4.00":
                    engine = new ConversionEngineNFe400(_log);
                    break;
            }

            // Callers run Execute on this without checking, so an unlisted version gives null, the
            // call throws, and the caller's catch leaves the result empty.
            return engine;

        }

        /// <summary>
        /// Uses the same selection with eventoMDFe or infMDFe; only 1.00 and 3.00 yield an engine,
        /// and MDFe engines take the code flag before the logger.
        /// </summary>
        private static Engines.AbstractConvertXmlToXmlDataEngine GetMDFeEngine(MDFeXmlDataParameters parameters)
        {
            Engines.AbstractConvertXmlToXmlDataEngine engine = null;

            string version = string.Empty;

            if (parameters.Xml.IndexOf("eventoMDFe") > -1)
            {
                version = parameters.XmlDocument.FindElement("eventoMDFe", true).FindAttribute("versao").ValueOrDefault();
            }
            else
            {
                version = parameters.XmlDocument.FindElement("infMDFe", true).FindAttribute("versao").ValueOrDefault();
            }
            switch (version)
            {
                case "1.00":
                    engine = new ConversionEngineMDFe100(parameters.ConvertCodesToString,_log);
                    break;
                case "3.00":
                    engine = new ConversionEngineMDFe300(parameters.ConvertCodesToString,_log);
                    break;
            }

            return engine;
        }
        /// <summary>
        /// Returns the 4.00 engine for every input; no version is read.
        /// </summary>
        private static Engines.AbstractConvertXmlToXmlDataEngine GetCTeOSEngine(CTeOSXmlDataParameters parameters)
        {
            return new ConversionEngineCTeOS400(_log, parameters.ConvertCodesToString);

        }

        /// <summary>
        /// Takes the version from eventoCTe or infCte; only for 4.00 does a CTeSimp element switch
        /// to ConversionEngineCTeSimp400. Example: versao 3.00 with a CTeSimp element still gets
        /// ConversionEngineCTe300.
        /// </summary>
        private static Engines.AbstractConvertXmlToXmlDataEngine GetCTeEngine(CTeXmlDataParameters parameters)
        {
            Engines.AbstractConvertXmlToXmlDataEngine engine = null;

            string version = string.Empty;
            bool CteSimp = false;

            if (parameters.Xml.IndexOf("eventoCTe") > -1)
            {
                version = parameters.XmlDocument.FindElement("eventoCTe", true).FindAttribute("versao").ValueOrDefault();
            }
            else
            {
                version = parameters.XmlDocument.FindElement("infCte", true).FindAttribute("versao").ValueOrDefault();
            }
            CteSimp = parameters.XmlDocument.FindElement("CTeSimp", true) != null;
            switch (version)
            {
                case "1.03":
                    engine = new ConversionEngineCTe103(_log, parameters.ConvertCodesToString);
                    break;
                case "1.04":
                    engine = new ConversionEngineCTe104(_log, parameters.ConvertCodesToString);
                    break;
                case "2.00":
                    engine = new ConversionEngineCTe200(_log, parameters.ConvertCodesToString);
                    break;
                case "3.00":
                    engine = new ConversionEngineCTe300(_log, parameters.ConvertCodesToString);
                    break;
                case "4.00":
                    if (!CteSimp)
                    {
                        engine = new ConversionEngineCTe400(_log, parameters.ConvertCodesToString);
                    }
                    else
                    {
                        engine = new ConversionEngineCTeSimp400(_log, parameters.ConvertCodesToString);
                    }
                    break;
            }

            return engine;
        }

        /// <summary>
        /// Must run before any GetXmlData call, because those log through _log with no null check,
        /// even inside their catch blocks.
        /// </summary>
        public static void SetLogger(log4net.ILog log)
        {
            _log = log;
        }

        /// <summary>
        /// The order matters: text rewrites act on the string before parsing, the two NFe-only
        /// updates edit the parsed document and write it back, and then the engine runs. Any
        /// exception is logged at debug level and the method returns normally.
        /// </summary>
        public static string GetXmlDataNFe(NFeXmlDataParameters parameters)
        {
            string XmlData = string.Empty;
            string fileName = Path.GetFileName(parameters.FilePath);
            try
            {
                _log.DebugFormat("criando xmlData NFe para o documento {0} do arquivo {1} com engine (Principal NFe)", parameters.DocumentKey, fileName);

                if (parameters.Xml.Contains("<![CDATA["))
                {
                    parameters.Xml = parameters.Xml.RemoveSpecialCaractersCDATA();
                }

                // Namespaces and ds prefixes are removed from the string before parsing, so the
                // XmlDocument built below contains the rewritten text.
                parameters.Xml = parameters.Xml.RemoveNamespaceFromXml();

                parameters.Xml = parameters.Xml.RemoveTagPrefixWithDS();

                // Skipped when the break characters are blank or whitespace.
                if (!string.IsNullOrWhiteSpace(parameters.InfAdicInfCplLineBreakerCharacters))
                {
                    parameters.Xml = parameters.Xml.AddLineBreakerForInfCpl(parameters.InfAdicInfCplLineBreakerCharacters);
                }

                parameters.XmlDocument = System.Xml.Linq.XDocument.Parse(parameters.Xml);
                // These two calls need the parsed document, and each one regenerates
                // parameters.Xml from it. UpdateInfCpl sees the infCpl CDATA removal that
                // UpdateInfAdProd makes.
                UpdateInfAdProd(parameters);
                UpdateInfCpl(parameters);

                // The result is read back from parameters.XmlData after Execute, not taken from a
                // return value.
                GetNFeEngine(parameters).Execute(parameters);

                XmlData = parameters.XmlData;

                XmlData = XmlData.ReplaceCharactersInXML();

                // An NFe result must contain the text .0</attribute> somewhere; otherwise it is
                // logged as an error and discarded. No other document type makes this check.
                if (!XmlData.Contains(".0</attribute>"))
                {
                    _log.ErrorFormat("não foi possível gerar o xmlData NFe para o documento {0} do arquivo {1}", parameters.DocumentKey, fileName);
                    XmlData = string.Empty;
                }
                else
                {
                    _log.DebugFormat("xmlData NFe criado para o documento {0} do arquivo {1}", parameters.DocumentKey, fileName);
                }
            }
            catch (Exception ex)
            {
                // If the failure comes after XmlData was assigned, for example inside
                // ReplaceCharactersInXML, the unprocessed engine output is returned rather than an
                // empty string.
                _log.DebugFormat("erro criando xmlData NFe para o documento {0} do arquivo {1}. Detalhes: {2}", parameters.DocumentKey, fileName, ex.FormatExceptionMsg());
            }

            return XmlData;
        }

        /// <summary>
        /// Runs the NFe pipeline without the infAdProd and infCpl updates and without the output
        /// check, so whatever the engine produces is returned.
        /// </summary>
        public static string GetXmlDataMDFe(MDFeXmlDataParameters parameters)
        {
            var XmlData = string.Empty;
            var fileName = Path.GetFileName(parameters.FilePath);
            try
            {
                _log.DebugFormat("criando xmlData MDFe para o documento {0} do arquivo {1} com engine (Principal MDFe)", parameters.DocumentKey, fileName);
                if (parameters.Xml.Contains("<![CDATA["))
                {
                    parameters.Xml = parameters.Xml.RemoveSpecialCaractersCDATA();
                }
                parameters.Xml = parameters.Xml.RemoveNamespaceFromXml();
                parameters.Xml = parameters.Xml.RemoveTagPrefixWithDS();
                if (!string.IsNullOrWhiteSpace(parameters.InfAdicInfCplLineBreakerCharacters))
                {
                    parameters.Xml = parameters.Xml.AddLineBreakerForInfCpl(parameters.InfAdicInfCplLineBreakerCharacters);
                }
                parameters.XmlDocument = System.Xml.Linq.XDocument.Parse(parameters.Xml);
                GetMDFeEngine(parameters).Execute(parameters);
                XmlData = parameters.XmlData;
                XmlData = XmlData.ReplaceCharactersInXML();
                _log.DebugFormat("xmlData MDFe criado para o documento {0} do arquivo {1}", parameters.DocumentKey, fileName);
            }
            catch (Exception ex)
            {
                _log.DebugFormat("erro criando xmlData MDFe para o documento {0} do arquivo {1}. Detalhes: {2}", parameters.DocumentKey, fileName, ex.FormatExceptionMsg());
            }
            return XmlData;
        }

        /// <summary>
        /// Runs the same pipeline with no line-break step, and the engine is always the 4.00 one.
        /// </summary>
        public static string GetXmlDataCTeOS(CTeOSXmlDataParameters parameters)
        {
            string XmlData = string.Empty;
            string fileName = Path.GetFileName(parameters.FilePath);
            try
            {
                _log.DebugFormat("criando xmlData CTeOS para o documento {0} do arquivo {1} com engine (CTeOS Principal)", parameters.DocumentKey, fileName);
                if (parameters.Xml.Contains("<![CDATA["))
                {
                    parameters.Xml = parameters.Xml.RemoveSpecialCaractersCDATA();
                }
                parameters.Xml = parameters.Xml.RemoveNamespaceFromXml();
                parameters.Xml = parameters.Xml.RemoveTagPrefixWithDS();
                parameters.XmlDocument = System.Xml.Linq.XDocument.Parse(parameters.Xml);
                GetCTeOSEngine(parameters).Execute(parameters);
                XmlData = parameters.XmlData;
                XmlData = XmlData.ReplaceCharactersInXML();
                _log.DebugFormat("xmlData CTeOS criado para o documento {0} do arquivo {1}", parameters.DocumentKey, fileName);
            }
            catch (Exception ex)
            {
                _log.DebugFormat("erro criando xmlData CTeOS para o documento {0} do arquivo {1}. Detalhes: {2}", parameters.DocumentKey, fileName, ex.FormatExceptionMsg());
            }
            return XmlData;
        }

        /// <summary>
        /// Takes its break characters from InfCteComplxObsLineBreakerCharacters and applies
        /// AddLineBreakerForInfCteComplxObs; otherwise it matches the MDFe pipeline.
        /// </summary>
        public static string GetXmlDataCTe(CTeXmlDataParameters parameters)
        {
            var XmlData = string.Empty;
            var fileName = Path.GetFileName(parameters.FilePath);
            try
            {
                _log.DebugFormat("criando xmlData CTe para o documento {0} do arquivo {1} com engine (CTe Principal)", parameters.DocumentKey, fileName);
                if (parameters.Xml.Contains("<![CDATA["))
                {
                    parameters.Xml = parameters.Xml.RemoveSpecialCaractersCDATA();
                }
                parameters.Xml = parameters.Xml.RemoveNamespaceFromXml();
                parameters.Xml = parameters.Xml.RemoveTagPrefixWithDS();
                if (!string.IsNullOrWhiteSpace(parameters.InfCteComplxObsLineBreakerCharacters))
                {
                    parameters.Xml = parameters.Xml.AddLineBreakerForInfCteComplxObs(parameters.InfCteComplxObsLineBreakerCharacters);
                }
                parameters.XmlDocument = System.Xml.Linq.XDocument.Parse(parameters.Xml);
                GetCTeEngine(parameters).Execute(parameters);
                XmlData = parameters.XmlData;
                XmlData = XmlData.ReplaceCharactersInXML();
                _log.DebugFormat("xmlData CTe criado para o documento {0} do arquivo {1}", parameters.DocumentKey, fileName);
            }
            catch (Exception ex)
            {
                _log.DebugFormat("erro criando xmlData CTe para o documento {0} do arquivo {1}. Detalhes: {2}", parameters.DocumentKey, fileName, ex.FormatExceptionMsg());
            }
            return XmlData;
        }

        /// <summary>
        /// The arguments override DocumentKey and ConvertCodesToString. When needSeparateDoc is
        /// false, fileName and documentXml are ignored, and the file path and document stay as
        /// deserialized.
        /// </summary>
        public static string GetXmlDataCTe(string convertConfigXml, string docKey, string documentXml, string fileName,
            bool convertCodesToString, bool needSeparateDoc = true)
        {
            // The cast throws if the deserializer returns another type, and nothing in this
            // overload catches it, so the exception reaches the caller.
            var parameters = (CTeXmlDataParameters)convertConfigXml.DeserializeXmlDataParameters(typeof(CTeXmlDataParameters));

            parameters.DocumentKey = docKey;

            parameters.ConvertCodesToString = convertCodesToString;

            if (needSeparateDoc)
            {
                parameters.FilePath = fileName;
                parameters.SetDocumentAndExtraDoc(documentXml);
            }

            // Sets ParentFormulary links inside each top-level subtree before conversion; the
            // top-level entries themselves get no parent here.
            foreach (FormularyDefault formulary in parameters.Formulary)
            {
                AdjustFormulary(formulary);
            }

            return GetXmlDataCTe(parameters);
        }

        /// <summary>
        /// Follows the same steps as the CTe overload, but ends in the NFe pipeline.
        /// </summary>
        public static string GetXmlDataNFe(string convertConfigXml, string docKey, string documentXml, string fileName,
            bool convertCodesToString, bool needSeparateDoc = true)
        {
            var parameters = (NFeXmlDataParameters)convertConfigXml.DeserializeXmlDataParameters(typeof(NFeXmlDataParameters));

            parameters.DocumentKey = docKey;

            parameters.ConvertCodesToString = convertCodesToString;

            if (needSeparateDoc)
            {
                parameters.FilePath = fileName;
                parameters.SetDocumentAndExtraDoc(documentXml);
            }

            foreach (FormularyDefault formulary in parameters.Formulary)
            {
                AdjustFormulary(formulary);
            }

            return GetXmlDataNFe(parameters);
        }

        /// <summary>
        /// Follows the same steps as the CTe overload, but ends in the MDFe pipeline.
        /// </summary>
        public static string GetXmlDataMDFe(string convertConfigXml, string docKey, string documentXml, string fileName,
            bool convertCodesToString, bool needSeparateDoc = true)
        {
            var parameters = (MDFeXmlDataParameters)convertConfigXml.DeserializeXmlDataParameters(typeof(MDFeXmlDataParameters));

            parameters.DocumentKey = docKey;

            parameters.ConvertCodesToString = convertCodesToString;

            if (needSeparateDoc)
            {
                parameters.FilePath = fileName;
                parameters.SetDocumentAndExtraDoc(documentXml);
            }

            foreach (FormularyDefault formulary in parameters.Formulary)
            {
                AdjustFormulary(formulary);
            }

            return GetXmlDataMDFe(parameters);
        }

        /// <summary>
        /// Takes no document or file-name argument, so the document XML and file path can come only
        /// from convertConfigXml.
        /// </summary>
        public static string GetXmlDataCTeOS(string convertConfigXml, string docKey, bool convertCodesToString)
        {

            var parameters = (CTeOSXmlDataParameters)convertConfigXml.DeserializeXmlDataParameters(typeof(CTeOSXmlDataParameters));

            parameters.DocumentKey = docKey;

            parameters.ConvertCodesToString = convertCodesToString;


            foreach (FormularyDefault formulary in parameters.Formulary)
            {
                AdjustFormulary(formulary);
            }

            return GetXmlDataCTeOS(parameters);
        }

        /// <summary>
        /// Walks the tree depth-first and points each child's ParentFormulary at the formulary
        /// whose list holds it. Example: A holding B holding C gives B → A and C → B, while A keeps
        /// its previous value.
        /// </summary>
        private static void AdjustFormulary(FormularyDefault formulary)
        {
            foreach (var frm in formulary.Formularies)
            {
                frm.ParentFormulary = formulary;
                AdjustFormulary(frm);
            }
        }

        /// <summary>
        /// Runs two passes over the parsed document, each turned on by its own flag; after each
        /// pass that runs, convert.Xml is regenerated from XmlDocument so the string and the
        /// document match.
        /// </summary>
        private static void UpdateInfAdProd(NFeXmlDataParameters convert)
        {
            if (convert.ReplicateNfciToInfAdProd)
            {
                foreach (var det in convert.XmlDocument.FindElements("det"))
                {
                    var nfci = det.FindChild("nFCI").ValueOrDefault();
                    var infAdProd = det.FindChild("infAdProd");

                    // Only a non-blank nFCI adds text. Example: nFCI ABC with infAdProd "Lote 1"
                    // gives "Lote 1 FCI:ABC"; with no infAdProd, a new "FCI:ABC" element is added
                    // as the last child of det.
                    if (!string.IsNullOrWhiteSpace(nfci))
                    {
                        if (infAdProd == null)
                        {
                            det.Add(new System.Xml.Linq.XElement("infAdProd", "FCI:" + nfci));
                        }
                        else
                        {
                            infAdProd.Value = infAdProd.Value + " FCI:" + nfci;
                        }
                    }
                }

                convert.Xml = convert.XmlDocument.ToString();
            }

            // Strips literal CDATA markers from the text of infAdProd in each det and of infCpl in
            // each infAdic.
            if (convert.RemoveCDATAInfAdProd)
            {
                foreach (var det in convert.XmlDocument.FindElements("det"))
                {
                    var infAdProd = det.FindChild("infAdProd");
                    var infAdProdValue = infAdProd.ValueOrDefault();

                    if (!string.IsNullOrWhiteSpace(infAdProdValue))
                    {
                        if (infAdProdValue.IndexOf("<![CDATA[") > -1)
                        {
                            var indexStart = infAdProdValue.IndexOf("<![CDATA[");
                            // This is a length, not an end index: it runs from the first <![CDATA[
                            // through the first ]]>. Example: in "a <![CDATA[x]]> b", start is 2
                            // and ]]> is at 12, so the length is 12 + 3 - 2 = 13, "<![CDATA[x]]>"
                            // is removed, and "a  b" remains with both spaces.
                            var indexEnd = infAdProdValue.IndexOf("]]>") + 3 - indexStart;

                            var removeString = infAdProdValue.Substring(indexStart, indexEnd);

                            // Replace removes every identical copy of that piece, but a second,
                            // different CDATA block in the same value survives.
                            infAdProd.Value = infAdProdValue.Replace(removeString, string.Empty).Trim();
                        }
                    }
                }

                // Applies the same removal to infCpl, changing the text that UpdateInfCpl later
                // prefixes or extends.
                foreach (var infAdic in convert.XmlDocument.FindElements("infAdic"))
                {
                    var infCpl = infAdic.FindChild("infCpl");
                    var infCplValue = infCpl.ValueOrDefault();

                    if (!string.IsNullOrWhiteSpace(infCplValue))
                    {
                        if (infCplValue.IndexOf("<![CDATA[") > -1)
                        {
                            var indexStart = infCplValue.IndexOf("<![CDATA[");
                            var indexEnd = infCplValue.IndexOf("]]>") + 3 - indexStart;

                            var removeString = infCplValue.Substring(indexStart, indexEnd);

                            infCpl.Value = infCplValue.Replace(removeString, string.Empty).Trim();
                        }
                    }
                }

                convert.Xml = convert.XmlDocument.ToString();
            }
        }

        /// <summary>
        /// Makes two flag-driven edits to infCpl, the portal note first and then the FCP totals,
        /// and writes the document back to convert.Xml.
        /// </summary>
        private static void UpdateInfCpl(NFeXmlDataParameters convert)
        {
            // Prefixes an existing infCpl, adds one under infAdic, or, if there is no infAdic,
            // adds infAdic with infCpl under infNFe; when infNFe is also missing, nothing is
            // added.
            if (convert.PrintPortal)
            {
                var infAdic = convert.XmlDocument.FindElement("infAdic");
                if (infAdic != null)
                {
                    var infCpl = infAdic.FindChild("infCpl");
                    if (infCpl != null)
                    {
                        infCpl.Value = "DANFE impresso pelo portal - " + infCpl.Value;
                    }
                    else
                    {
                        infAdic.Add(new System.Xml.Linq.XElement("infCpl", "DANFE impresso pelo portal"));
                    }
                }
                else
                {
                    var infNFe = convert.XmlDocument.FindElement("infNFe");
                    infNFe?.Add(new System.Xml.Linq.XElement("infAdic", new System.Xml.Linq.XElement("infCpl", "DANFE impresso pelo portal")));
                }

                convert.Xml = convert.XmlDocument.ToString();
            }

            // Builds one sentence from vICMSDeson, vFCP and vFCPST in ICMSTot, using 0,00 for any
            // that is missing or blank and turning dots into commas. Example: vFCP 12.50 with the
            // other two absent gives R$ 0,00, R$ 12,50 and R$ 0,00.
            if (convert.AddFCPInfCpl)
            {
                var icmsTot = convert.XmlDocument.FindElement("ICMSTot");
                var xVICMSDeson = icmsTot?.FindChild("vICMSDeson")?.Value ?? null;
                var xvFCP = icmsTot?.FindChild("vFCP")?.Value ?? null;
                var xvFCPST = icmsTot?.FindChild("vFCPST")?.Value ?? null;

                if (string.IsNullOrWhiteSpace(xVICMSDeson))
                {
                    xVICMSDeson = "0,00";
                }
                if (string.IsNullOrWhiteSpace(xvFCP))
                {
                    xvFCP = "0,00";
                }
                if (string.IsNullOrWhiteSpace(xvFCPST))
                {
                    xvFCPST = "0,00";
                }
                
                var argFCPInfCpl = "Valor do ICMS de desoneração: R$ " + xVICMSDeson.Replace(".",",") + " " +
                                   "Valor Total do FCP (Fundo de Combate à Pobreza): R$ " + xvFCP.Replace(".", ",") + " " +
                                   "Valor Total do FCP(Fundo de Combate à Pobreza) retido por Substituição Tributária: R$ " + xvFCPST.Replace(".", ",");
                var infAdic = convert.XmlDocument.FindElement("infAdic");

                if (infAdic != null)
                {
                    var infCpl = infAdic.FindChild("infCpl");
                    // An infCpl that already contains FCP anywhere is left unchanged. With
                    // PrintPortal also on, an infCpl of "Obs" becomes "DANFE impresso pelo portal
                    // - Obs - Valor do ICMS de desoneração: ...".
                    if (infCpl != null && !infCpl.Value.Contains("FCP"))
                    {
                        infCpl.Value = infCpl.Value + " - " + argFCPInfCpl;
                    }
                    else if (infCpl == null)
                    {
                        infAdic.Add(new System.Xml.Linq.XElement("infCpl", argFCPInfCpl));
                    }

                    convert.Xml = convert.XmlDocument.ToString();
                }
                else
                {
                    // Creates infAdic under infNFe here; convert.Xml is rewritten even when infNFe
                    // was not found and nothing changed.
                    var infNFe = convert.XmlDocument.FindElement("infNFe");
                    infNFe?.Add(new System.Xml.Linq.XElement("infAdic", new System.Xml.Linq.XElement("infCpl", argFCPInfCpl)));
                    convert.Xml = convert.XmlDocument.ToString();
                }
            }
        }
    }
}
