using System;
using System.Collections.Generic;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Util;
using Oblato.Parser;

namespace JalvaTec.Services.Parser.XML
{
    /// <summary>
    /// Splits one request file of an entry job (NFe, CTe, CTeOS or MDFe received documents) into the requests in
    /// xmlData, in the way of the NFe/CTe/MDFe parsers: event files ("-ped-evt.xml") give one item per event,
    /// consult files ("-cons.xml") one consult, anything else (DFe queries, ped-down, proc documents) the whole
    /// document, which the entry filter then sorts by its content.
    /// </summary>
    public class EntryXMLParser : IParser
    {
        public string DocumentPath { get; set; }
        public string DocumentUser { get; set; }
        public string Document { get; set; }
        public string DocumentData { get; set; }
        public TorrelioJobVO TorrelioJob { get; set; }
        public List<string> xmlData { get; set; } = new List<string>();
        public ProcessorEnum ProcessorType { get; set; }

        public void Parser()
        {
            XmlManipulation xMan = new XmlManipulation();
            xmlData = new List<string>();

            string doc = xMan.MakeXmlCanonical(this.Document);
            doc = HelperXml.ReplaceCharactersInXML(doc);
            if (GeneralSettings.Instance.ConversionParametersConfig.RemoveSpecialAndAccentedCharEnabled || this.TorrelioJob.RemoveSpecialAndAccentedCharacters)
                doc = HelperXml.RemoveSpecialAndAccentedCharactersFromXml(doc);

            // The document family follows the entry job: CTe and CTeOS jobs read CTe requests.
            bool isCTe = TorrelioJob is TorrelioEntryCTeJobVO || TorrelioJob is TorrelioEntryCTeOSJobVO;
            bool isMDFe = TorrelioJob is TorrelioEntryMDFeJobVO;

            string path = (DocumentPath ?? string.Empty).ToLower();
            if (path.IndexOf("-ped-evt.xml") > -1)
            {
                ProcessorType = isCTe ? ProcessorEnum.CTeEvent : isMDFe ? ProcessorEnum.MDFeEvent : ProcessorEnum.NFeEvent;
                string eventTag = isCTe ? "eventoCTe" : isMDFe ? "eventoMDFe" : "evento";
                xMan.ExecuteXMLReader(doc, eventTag, eventTag, true);

                while (xMan.Read())
                {
                    xmlData.Add(xMan.XMLResult);
                }
            }
            else if (path.IndexOf("-cons.xml") > -1)
            {
                ProcessorType = isCTe ? ProcessorEnum.CTeConsult : isMDFe ? ProcessorEnum.MDFeConsult : ProcessorEnum.NFeConsult;
                xmlData.Add(doc);
            }
            else
            {
                ProcessorType = isCTe ? ProcessorEnum.EntryProcCTe : isMDFe ? ProcessorEnum.EntryProcMDFe : ProcessorEnum.EntryProcNFe;
                xmlData.Add(doc);
            }
        }
    }
}
