/*
 * Flat set of reference strings, chNFe, CNPJ, nNF, chCTe, nCT, serie, tpDoc and chMDFe, for one
 * original document; every field defaults to empty, so all eight are written unless set to null.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeOriginalDocument100VO : XmlDataBaseClass
    {
        public string chNFe = String.Empty;
        public string CNPJ = String.Empty;
        public string nNF = String.Empty;
        public string chCTe = String.Empty;
        public string nCT = String.Empty;
        public string serie = String.Empty;
        public string tpDoc = String.Empty;
        public string chMDFe = String.Empty;
    }
}
