/*
 * CTeIDE400VO holds the ide strings plus two optional groups, gCompraGov and gPagAntecipado. Both
 * groups are declared first, so when not null they are written before cUF. Their lists are
 * ArrayLists of plain strings, with each item written as its own refDFeAnt or chDFePagAnt element.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeSimp400
{
    public class CTeIDE400VO : XmlDataBaseClass
    {
        /// <summary>
        /// A null gCompraGov is left out entirely, and when reading it stays null unless a
        /// gCompraGov element is present.
        /// </summary>
        [XmlElement(ElementName = "gCompraGov")]
        public CTeCompraGov400V0 gCompraGov;
        [XmlElement(ElementName = "gPagAntecipado")]
        public CTePagAntecipado400V0 gPagAntecipado;

        public string cUF = string.Empty;
        public string cCT = string.Empty;
        public string CFOP = string.Empty;
        public string natOp = string.Empty;
        public string mod = string.Empty;
        public string serie = string.Empty;
        public string nCT = string.Empty;
        public string dhEmi = string.Empty;
        public string tpImp = string.Empty;
        public string tpEmis = string.Empty;
        public string cDV = string.Empty;
        public string tpAmb = string.Empty;
        public string tpCTe = string.Empty;
        public string procEmi = string.Empty;
        public string verProc = string.Empty;
        public string cMunEnv = string.Empty;
        public string xMunEnv = string.Empty;
        public string UFEnv = string.Empty;
        public string modal = string.Empty;
        public string tpServ = string.Empty;
        public string UFIni = string.Empty;
        public string UFFim = string.Empty;
        public string retira = string.Empty;
        public string xDetRetira = string.Empty;
        public string dhCont = string.Empty;
        public string xJust = string.Empty;
        /// <summary>
        /// tpPagAnt is the last ide element, after xJust.
        /// </summary>
        public string tpPagAnt = string.Empty;
    }

    public class CTeCompraGov400V0 : XmlDataBaseClass
    {
        public string tpEnteGov = string.Empty;
        public string pRedutor = string.Empty;
        public string tpOperGov = string.Empty;
        /// <summary>
        /// Each string added becomes one refDFeAnt element after tpOperGov. Adding two keys yields
        /// two sibling refDFeAnt elements, and adding a non-string item makes serialization fail.
        /// </summary>
        [XmlElement(ElementName = "refDFeAnt", Type = typeof(string))]
        public ArrayList refDFeAnt = new ArrayList();
    }

    public class CTePagAntecipado400V0 : XmlDataBaseClass
    {
        [XmlElement(ElementName = "chDFePagAnt", Type = typeof(string))]
        public ArrayList chDFePagAnt = new ArrayList();
    }
}
