/*
 * Turns an MDFe request file into request strings. It uses the same cleaning and ordered,
 * first-match suffix dispatch as the CTe and NFe parsers, plus MDFe suffixes for events,
 * adjustments and queries of documents not yet closed. Most branches pass the whole cleaned
 * document as one request. The event, abort, adjustment and default branches split it into one
 * request per element. Only DocumentPath, Document and TorrelioJob are read; the other properties
 * are just stored.
 */
using JalvaTec.eForms.VO.Job;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util;
using JalvaTec.Services.Business.TorrelioJob;

namespace JalvaTec.Services.Parser.MDFE
{
    /// <summary>
    /// Splits one MDFe request file into the requests in xmlData and picks ProcessorType from the
    /// file name. DocumentPath, Document and TorrelioJob must be set before Parser is called.
    /// </summary>
    public class MDFeParser : IParser
    {
        public string DocumentPath { get; set; }
        public string DocumentUser { get; set; }
        public string Document { get; set; }
        public string DocumentData { get; set; }
        public TorrelioJobVO TorrelioJob { get; set; }
        public List<string> xmlData { get; set; }
        public ProcessorEnum ProcessorType { get; set; }

        public void Parser()
        {
            // MDFeSend is the default and is kept only when no suffix matches.
            ProcessorType = ProcessorEnum.MDFeSend;
            XmlManipulation xMan = new XmlManipulation();
            xmlData = new List<string>();

            string doc = string.Empty;

            // The document is put in canonical form and its characters are replaced, and accents
            // are removed only if the global setting or the job's flag enables it.
            doc = xMan.MakeXmlCanonical(this.Document);
            doc = Util.HelperXml.ReplaceCharactersInXML(doc);
            if (Util.GeneralSettings.Instance.ConversionParametersConfig.RemoveSpecialAndAccentedCharEnabled || this.TorrelioJob.RemoveSpecialAndAccentedCharacters)
                doc = Util.HelperXml.RemoveSpecialAndAccentedCharactersFromXml(doc);

            // The suffix tests are substring matches on the lowercased path, checked top to
            // bottom.
            if (DocumentPath.ToLower().IndexOf("-imp.xml") > -1)
            {
                ProcessorType = ProcessorEnum.FormsSend;
                xmlData.Add(doc);
            }
            else if (DocumentPath.ToLower().IndexOf("-reimp.xml") > -1)
            {
                ProcessorType = ProcessorEnum.FormsSend;
                xmlData.Add(doc);
            }
            else if (DocumentPath.ToLower().IndexOf("-cons.xml") > -1)
            {
                ProcessorType = ProcessorEnum.MDFeConsult;
                xmlData.Add(doc);
            }
            else if (DocumentPath.ToLower().IndexOf("-ped-evt.xml") > -1)
            {
                ProcessorType = ProcessorEnum.MDFeEvent;
                // Each eventoMDFe element read becomes its own request.
                xMan.ExecuteXMLReader(doc, "eventoMDFe", "eventoMDFe", true);

                while (xMan.Read())
                {
                    xmlData.Add(xMan.XMLResult);
                }
            }
            else if (DocumentPath.ToLower().IndexOf("-ped-abort.xml") > -1)
            {
                ProcessorType = ProcessorEnum.MDFeAbort;

                xMan.ExecuteXMLReader(doc, "abort", "chave");

                // If the document contains forceAutomateType or xJust, it is sent as one request
                // from XMLBase. Otherwise, each chave read becomes its own abort element.
                if (doc.Contains("forceAutomateType") || doc.Contains("xJust")) xmlData.Add(xMan.XMLBase);
                else
                {
                    while (xMan.Read())
                    {
                        xmlData.Add($"<abort><chave>{xMan.XMLResult}</chave></abort>");
                    }
                }
            }
            else if (DocumentPath.ToLower().IndexOf("-ped-ajuste.xml") > -1)
            {
                ProcessorType = ProcessorEnum.MDFeAdjust;
                XDocument request = XDocument.Parse(doc);
                // integrarStatusFinal is read once and copied into every adjustment request.
                string integrarStatusFinal = request.FindElement("integrarStatusFinal").ValueOrDefault();
                IEnumerable<XElement> chaves = request.FindElements("chave");
                // Blank chave elements are skipped. For example, keys A, blank and B with
                // integrarStatusFinal S give two requests:
                // <ajustar><chave>A</chave><integrarStatusFinal>S</integrarStatusFinal></ajustar>
                // and the same for B.
                foreach (var chave in chaves.Where(x => !string.IsNullOrWhiteSpace(x.ValueOrDefault())))
                {
                    var ajuste = new System.Text.StringBuilder();
                    ajuste.AppendFormat("<ajustar><chave>{0}</chave>", chave.ValueOrDefault());
                    if (!string.IsNullOrEmpty(integrarStatusFinal))
                    {
                        ajuste.AppendFormat("<integrarStatusFinal>{0}</integrarStatusFinal>", integrarStatusFinal);
                    }
                    ajuste.Append("</ajustar>");
                    xmlData.Add(ajuste.ToString());
                }
            }
            else if (DocumentPath.ToLower().IndexOf("-ped-consnaoenc.xml") > -1)
            {
                ProcessorType = ProcessorEnum.MDFeConsultDocNotClosed;

                // Puts the service text into its accented spelling, which the input or the earlier
                // accent-removal step may have lacked.
                if(doc.Contains("<xServ>CONSULTAR NAO ENCERRADOS</xServ>")) doc = doc.Replace("<xServ>CONSULTAR NAO ENCERRADOS</xServ>", "<xServ>CONSULTAR NÃO ENCERRADOS</xServ>");

                xmlData.Add(doc);
            }
            else
            {
                xMan.ExecuteXMLReader(doc, "MDFe", "MDFe", true);

                // Trim runs before the closing tag is added, so trailing whitespace in the version
                // text stays out of the element.
                string VersionProc = $"<verProc>JalvaTec MDFe {Util.RegConfig.Instance.VersionThirdLevel}".Trim() + "</verProc>";

                while (xMan.Read())
                {
                    string newDoc = xMan.XMLResult;
                    // Outside the central ambient, every split document must contain verProc, or
                    // IndexOf returns -1 and Substring throws.
                    if (!Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        int indx1 = newDoc.IndexOf(@"<verProc>");
                        // Adding 10, the length of </verProc>, makes the span cover the whole
                        // element, opening tag through closing tag.
                        int indx2 = newDoc.IndexOf(@"</verProc>") + 10;
                        string replaceString = newDoc.Substring(indx1, indx2 - indx1);
                        // Replace swaps every occurrence of the exact old element text.
                        newDoc = newDoc.Replace(replaceString, VersionProc);
                    }

                    xmlData.Add(newDoc);
                }
            }
        }
    }
}
