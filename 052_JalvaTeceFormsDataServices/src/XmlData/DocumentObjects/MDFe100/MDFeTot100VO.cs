/*
 * Totals stored as eight strings; nothing in these classes derives them from the document lists,
 * so they hold whatever is assigned and default to empty.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeTot100VO : XmlDataBaseClass
    {
        public string qCTe = String.Empty;
        public string qCT = String.Empty;
        public string qNFe = String.Empty;
        public string qNF = String.Empty;
        public string qMDFe = String.Empty;
        public string vCarga = String.Empty;
        public string cUnid = String.Empty;
        public string qCarga = String.Empty;
    }
}
