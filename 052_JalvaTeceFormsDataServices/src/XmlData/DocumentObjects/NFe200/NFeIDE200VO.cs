/*
 * Maps the ide group of NFeInfNFe200VO. All scalar fields are strings that start empty, and
 * XmlSerializer writes them in declaration order, so the repeated NFref elements fall between
 * cMunFG and tpImp. The trailing fields from dhCont onward are also plain public strings, so they
 * are written as elements too, empty or not, whenever this object is serialized.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;
   
   
    public class NFeIDE200VO : XmlDataBaseClass
    {
        public string cUF = String.Empty;
        public string cNF = String.Empty;
        public string natOp = String.Empty;
        public string indPag = String.Empty;
        public string mod = String.Empty;
        public string serie = String.Empty;
        public string nNF = String.Empty;
        public string dEmi = String.Empty;
        public string dSaiEnt = String.Empty;
        public string hSaiEnt = String.Empty;
        public string tpNF = String.Empty;
        public string cMunFG = String.Empty;
        /// <summary>
        /// Items must be NFRef200VO. Each is written as a sibling NFref element with no wrapper,
        /// and an empty list writes none.
        /// </summary>
        [XmlElement(ElementName="NFref", Type=typeof(NFRef200VO))]
        public ArrayList NFref = new ArrayList();
        public string tpImp = String.Empty;
        public string tpEmis = String.Empty;
        public string cDV = String.Empty;
        public string tpAmb = String.Empty;
        public string finNFe = String.Empty;
        public string procEmi = String.Empty;
        public string verProc = String.Empty;
        public string dhCont = String.Empty;
        public string xJust = String.Empty;
        public string nProt = String.Empty;
        public string nProtCold = String.Empty;
        public string nRegDPEC = String.Empty;
        public string nRegEPEC = String.Empty;
        public string descDocOriginal = String.Empty;
        public string msgRePrint = String.Empty;
    }
}
