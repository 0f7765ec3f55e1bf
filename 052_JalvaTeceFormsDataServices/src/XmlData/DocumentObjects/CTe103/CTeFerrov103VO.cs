/*
 * Object tree for a ferrov block. The top object holds an optional ferroSub child with its
 * enderFerro address, four strings, then flat DCL and detVag lists. Each DCL entry holds detVagDCL
 * entries, which carry flat lacDetVagDCL and contDCL lists; the detVag branch has the same shape
 * with lacDetVag and contVag. XmlSerializer writes each list item as its own element, named by the
 * attribute and in field order, and builds items of the declared Type when reading.
 */
using log4net;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeFerrov103VO: XmlDataBaseClass
    {
        /// <summary>
        /// Declared first, so a non-null ferroSub is written before tpTraf. When it is null the
        /// element is omitted, and reading leaves it null if the element is absent.
        /// </summary>
        public CTeFerroSub103VO ferroSub;

        public string tpTraf = String.Empty;
        public string fluxo = String.Empty;
        public string idTrem = String.Empty;
        public string vFrete = String.Empty;

        /// <summary>
        /// All DCL items are written before any detVag item. For example, one DCL and two detVag
        /// entries yield DCL, detVag, detVag after vFrete.
        /// </summary>
        [XmlElement(ElementName = "DCL", Type = typeof(CTeDCL103VO))]
        public ArrayList DCL = new ArrayList();

        [XmlElement(ElementName = "detVag", Type = typeof(CTeDetVag103VO))]
        public ArrayList detVag = new ArrayList();
    }

    public class CTeFerroSub103VO: XmlDataBaseClass
    {
        /// <summary>
        /// enderFerro precedes CNPJ in the output, and its eight address strings are written even
        /// when empty.
        /// </summary>
        public CTeEnderFerro103VO enderFerro;

        public string CNPJ = String.Empty;
        public string cInt = String.Empty;
        public string IE = String.Empty;
        public string xNome = String.Empty;
    }

    public class CTeEnderFerro103VO: XmlDataBaseClass
    {
        public string xLgr = String.Empty;
        public string nro = String.Empty;
        public string xCpl = String.Empty;
        public string xBairro = String.Empty;
        public string cMun = String.Empty;
        public string xMun = String.Empty;
        public string CEP = String.Empty;
        public string UF = String.Empty;
    }

    public class CTeDCL103VO: XmlDataBaseClass
    {
        public string serie = String.Empty;
        public string nDCL = String.Empty;
        public string dEmi = String.Empty;
        public string qVag = String.Empty;
        public string pCalc = String.Empty;
        public string vTar = String.Empty;
        public string vFrete = String.Empty;
        public string vSAcess = String.Empty;
        public string vTServ = String.Empty;
        public string idTrem = String.Empty;

        /// <summary>
        /// The detVagDCL entries land after idTrem, so they are the last content of their DCL
        /// element.
        /// </summary>
        [XmlElement(ElementName = "detVagDCL", Type = typeof(CTeDetVagDCL103VO))]
        public ArrayList detVagDCL = new ArrayList();
    }

    public class CTeDetVagDCL103VO: XmlDataBaseClass
    {
        public string nVag = String.Empty;
        public string cap = String.Empty;
        public string tpVag = String.Empty;
        public string pesoR = String.Empty;
        public string pesoBC = String.Empty;

        /// <summary>
        /// Within one detVagDCL, all lacDetVagDCL items come before the contDCL items, following
        /// field order.
        /// </summary>
        [XmlElement(ElementName = "lacDetVagDCL", Type = typeof(CTeLacDetVagDCL103VO))]
        public ArrayList lacDetVagDCL = new ArrayList();

        [XmlElement(ElementName = "contDCL", Type = typeof(CTeContDCL103VO))]
        public ArrayList contDCL = new ArrayList();
    }

    public class CTeLacDetVagDCL103VO: XmlDataBaseClass
    {
        public string nLacre = String.Empty;
    }

    public class CTeContDCL103VO: XmlDataBaseClass
    {
        public string nCont = String.Empty;
        public string dPrev = String.Empty;
    }

    /// <summary>
    /// Same field layout as CTeDetVagDCL103VO but with the lacDetVag and contVag element names. A
    /// CTeDetVagDCL103VO added to the detVag list would therefore fail to serialize.
    /// </summary>
    public class CTeDetVag103VO: XmlDataBaseClass
    {
        public string nVag = String.Empty;
        public string cap = String.Empty;
        public string tpVag = String.Empty;
        public string pesoR = String.Empty;
        public string pesoBC = String.Empty;

        [XmlElement(ElementName = "lacDetVag", Type = typeof(CTeLacDetVag103VO))]
        public ArrayList lacDetVag = new ArrayList();

        [XmlElement(ElementName = "contVag", Type = typeof(CTeContVag103VO))]
        public ArrayList contVag = new ArrayList();
    }

    public class CTeLacDetVag103VO: XmlDataBaseClass
    {
        public string nLacre = String.Empty;
    }

    public class CTeContVag103VO: XmlDataBaseClass
    {
        public string nCont = String.Empty;
        public string dPrev = String.Empty;
    }
}
