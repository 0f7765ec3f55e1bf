/*
 * Identification block made of two optional nested groups, gCompraGov and gPagAntecipado, many
 * string fields, and NFref. NFref is a list of NFRef400VO items, each written as its own NFref
 * element. The nested groups start null and are omitted until assigned, and the strings start
 * empty.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeIDE400VO : XmlDataBaseClass
    {
        /// <summary>
        /// The attribute restates the field name, so renaming the field keeps the gCompraGov
        /// element name. gPagAntecipado has no attribute, so its element name would follow a
        /// rename.
        /// </summary>
        [XmlElement(ElementName = "gCompraGov")]
        public NFeCompraGov400VO gCompraGov;
        public NFPagAntecipado400VO gPagAntecipado;
        public string cUF = string.Empty;
        public string cNF = string.Empty;
        public string natOp = string.Empty;
        public string mod = string.Empty;
        public string serie = string.Empty;
        public string nNF = string.Empty;
        /// <summary>
        /// dhEmi and dEmi both exist, as do dhSaiEnt, dSaiEnt and hSaiEnt. All start empty, so the
        /// caller decides which are filled.
        /// </summary>
        public string dhEmi = string.Empty;
        public string dEmi = string.Empty;
        public string dhSaiEnt = string.Empty;
        public string dSaiEnt = string.Empty;
        public string hSaiEnt = string.Empty;
        public string tpNF = string.Empty;
        public string idDest = string.Empty;
        public string cMunFG = string.Empty;
        public string tpImp = string.Empty;
        public string tpEmis = string.Empty;
        public string cDV = string.Empty;
        public string tpAmb = string.Empty;
        public string finNFe = string.Empty;
        public string indFinal = string.Empty;
        public string indPres = string.Empty;
        public string procEmi = string.Empty;
        public string verProc = string.Empty;
        public string indIntermed = string.Empty;
        [XmlElement(ElementName = "NFref", Type = typeof(NFRef400VO))]
        public ArrayList NFref = new ArrayList();
        public string dhCont = string.Empty;
        public string xJust = string.Empty;
        public string cMunFGIBS = string.Empty;
        public string tpNFDebito = string.Empty;
        public string tpNFCredito = string.Empty;
        public string dPrevEntrega = string.Empty;
        public string cIndOp = string.Empty;
    }
}
