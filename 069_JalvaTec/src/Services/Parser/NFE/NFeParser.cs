/*
 * Turns an NFe request file into request strings. After the shared cleaning steps, the lowercased
 * path is tested against an ordered list of suffixes, and the first match chooses the processor
 * type and how the document is split. Cancel, nullify, print, query and status requests go through
 * whole. Abort, adjustment, RECOPI, event, boleto and default documents become one request per
 * element. Events and default documents also pass through a time-zone step that needs the job's
 * ERPState. Only DocumentPath, Document and TorrelioJob are read.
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
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.Services.Parser.NFE
{
    /// <summary>
    /// Splits one incoming request file into the XML requests in xmlData and picks ProcessorType
    /// from the file name. DocumentPath, Document and TorrelioJob must be set before Parser is called.
    /// </summary>
    public class NFeParser : IParser
    {
        public string DocumentUser { get; set; }
        public string DocumentData { get; set; }
        public string DocumentPath { get; set; }
        public string Document { get; set; }
        public TorrelioJobVO TorrelioJob { get; set; }
        public List<string> xmlData { get; set; }
        public ProcessorEnum ProcessorType { get; set; }

        public void Parser()
        {
            // NFeSend is the default and is kept only when no suffix matches.
            ProcessorType = ProcessorEnum.NFeSend;
            XmlManipulation xMan = new XmlManipulation();
            xmlData = new List<string>();

            string doc = string.Empty;

            // The document is put in canonical form and its characters are replaced, and accents
            // are removed only if the global setting or the job's flag enables it.
            doc = xMan.MakeXmlCanonical(this.Document);
            doc = Util.HelperXml.ReplaceCharactersInXML(doc);
            if (Util.GeneralSettings.Instance.ConversionParametersConfig.RemoveSpecialAndAccentedCharEnabled || this.TorrelioJob.RemoveSpecialAndAccentedCharacters)
                doc = Util.HelperXml.RemoveSpecialAndAccentedCharactersFromXml(doc);

            // Substring tests on the lowercased path, where the first match wins; for example,
            // a-ped-inu.xml gives NFeNullify.
            if (DocumentPath.ToLower().IndexOf("-ped-can.xml") > -1)
            {
                ProcessorType = ProcessorEnum.NFeCancel;
                xmlData.Add(doc);
            }
            else if (DocumentPath.ToLower().IndexOf("-ped-inu.xml") > -1)
            {
                ProcessorType = ProcessorEnum.NFeNullify;
                xmlData.Add(doc);
            }
            else if (DocumentPath.ToLower().IndexOf("-imp.xml") > -1)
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
                ProcessorType = ProcessorEnum.NFeConsult;
                xmlData.Add(doc);
            }
            else if (DocumentPath.ToLower().IndexOf("-ped-can-inu.xml") > -1)
            {
                ProcessorType = ProcessorEnum.NFeCancelOrInut;
                xmlData.Add(doc);
            }
            else if (DocumentPath.ToLower().IndexOf("-ped-abort.xml") > -1)
            {
                ProcessorType = ProcessorEnum.NFeAbort;

                xMan.ExecuteXMLReader(doc, "abort", "chave");

                // If the document contains forceAutomateType or xJust, it stays one request from
                // XMLBase. Otherwise, each chave read is wrapped in its own abort element.
                if (doc.Contains("forceAutomateType") || doc.Contains("xJust")) xmlData.Add(xMan.XMLBase);
                else
                {
                    while (xMan.Read())
                    {
                        xmlData.Add($"<abort><chave>{xMan.XMLResult}</chave></abort>");
                    }
                }
            }
            else if (DocumentPath.ToLower().IndexOf("-ped-recopi.xml") > -1)
            {
                ProcessorType = ProcessorEnum.NFERecopi;
                // Each Solicitacao element is wrapped in its own ListaSolicitacoes element, so
                // three solicitations give three requests.
                string template = "<ListaSolicitacoes xmlns=\"http://www.fazenda.sp.gov.br/\">{0}</ListaSolicitacoes>";
                XDocument request = XDocument.Parse(doc);
                IEnumerable<XElement> solicitations = request.FindElements("Solicitacao");
                foreach (XElement solicitation in solicitations)
                {
                    var block = string.Format(template, solicitation.ToString());
                    xmlData.Add(block);
                }
            }
            else if (DocumentPath.ToLower().IndexOf("-ped-ajuste.xml") > -1)
            {
                ProcessorType = ProcessorEnum.NFeAdjust;
                XDocument request = XDocument.Parse(doc);
                // integrarStatusFinal is read once and added to every adjustment request, but only
                // when it is non-empty.
                string integrarStatusFinal = request.FindElement("integrarStatusFinal").ValueOrDefault();
                IEnumerable<XElement> chaves = request.FindElements("chave");
                // Blank chave elements are skipped, and each remaining key becomes its own
                // <ajustar> request.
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
            else if (DocumentPath.ToLower().IndexOf("-ped-evt.xml") > -1)
            {
                ProcessorType = ProcessorEnum.NFeEvent;
                // TorrelioJob must be an TorrelioNfeJobVO here, since the as cast gives null otherwise.
                doc = DataServiceHelper.ValidateTimeZone(doc, true, (TorrelioJob as TorrelioNfeJobVO).ERPState, Util.GeneralSettings.Instance.ConversionParametersConfig.Separator);

                // envRegSaida is tested before cancRegSaida, and any other event document is split
                // on evento.
                if (doc.IndexOf("<envRegSaida") > -1)
                {
                    XDocument xDoc = XDocument.Parse(doc);
                    string versao = xDoc.FindElement("envRegSaida").FindAttribute("versao").Value;
                    string idLote = xDoc.FindElement("idLote").Value;

                    // Each regSaida element read becomes its own request.
                    xMan.ExecuteXMLReader(doc, "regSaida", "regSaida", true);

                    while (xMan.Read())
                    {
                        xmlData.Add(xMan.XMLResult);
                    }
                }
                else if (doc.IndexOf("<cancRegSaida") > -1)
                {
                    // Each cancRegSaida element read becomes its own request.
                    xMan.ExecuteXMLReader(doc, "cancRegSaida", "cancRegSaida", true);

                    while (xMan.Read())
                    {
                        xmlData.Add(xMan.XMLResult);
                    }
                }
                else
                {
                    // Each evento element read becomes its own request.
                    xMan.ExecuteXMLReader(doc, "evento", "evento", true);

                    while (xMan.Read())
                    {
                        xmlData.Add(xMan.XMLResult);
                    }
                }

            }
            else if (DocumentPath.ToLower().IndexOf("-ped-bol.xml") > -1)
            {
                ProcessorType = ProcessorEnum.BoletoNFe;
                // Each boletos element read becomes its own request.
                xMan.ExecuteXMLReader(doc, "boletos", "boletos", true);

                while (xMan.Read())
                {
                    xmlData.Add(xMan.XMLResult);
                }
            }
            else if (DocumentPath.ToLower().IndexOf("-ped-status.xml") > -1)
            {
                ProcessorType = ProcessorEnum.NFeServiceStatus;
                // A service-status request goes through as the whole cleaned document.
                xmlData.Add(doc);
            }
            else
            {
                // Same time-zone step as for events, with the same need for TorrelioJob to be an
                // TorrelioNfeJobVO.
                doc = DataServiceHelper.ValidateTimeZone(doc, true, (TorrelioJob as TorrelioNfeJobVO).ERPState, Util.GeneralSettings.Instance.ConversionParametersConfig.Separator);
                // Splitting happens after the time-zone step, so every NFe element read already
                // carries the adjusted values.
                xMan.ExecuteXMLReader(doc, "NFe", "NFe", true);

                // Trim runs before the closing tag is added, so trailing whitespace in the version
                // text stays out of the element.
                string VersionProc = $"<verProc>JalvaTec NFe {Util.RegConfig.Instance.VersionThirdLevel}".Trim() + "</verProc>";

                while (xMan.Read())
                {
                    string newDoc = xMan.XMLResult;
                    // Outside the central ambient, every split NFe must contain verProc, or
                    // IndexOf returns -1 and Substring throws.
                    if (!Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        int indx1 = newDoc.IndexOf(@"<verProc>");
                        // 10 is the length of </verProc>. For example, an opening tag at 40 and a
                        // closing tag at 60 give indx2 = 70, a 30-character span covering the
                        // whole element.
                        int indx2 = newDoc.IndexOf(@"</verProc>") + 10;
                        string replaceString = newDoc.Substring(indx1, indx2 - indx1);
                        // Replace swaps every occurrence of that exact text, not only the first.
                        newDoc = newDoc.Replace(replaceString, VersionProc);
                    }

                    xmlData.Add(newDoc);
                }
            }
        }
    }
}
