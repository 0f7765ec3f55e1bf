/*
 * Value objects for a rodo block. CTeRodo103VO holds optional CTRB and valePed groups, three
 * strings, then four flat lists of occ, veic, lacRodo and moto entries. Nested entries follow the
 * same pattern: occ with an optional emiOcc, valePed with a disp list, and veic with an optional
 * prop. XmlSerializer writes the lists after the strings, in the order the lists are declared.
 */
using log4net;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeRodo103VO: XmlDataBaseClass
    {
        /// <summary>
        /// CTRB and valePed are declared before RNTRC, so when not null they open the rodo
        /// element's content.
        /// </summary>
        public CTeCTRB103VO CTRB;
        public CTeValePed103VO valePed;

        public string RNTRC = String.Empty;
        public string dPrev = String.Empty;
        public string lota = String.Empty;

        /// <summary>
        /// The four lists are written one after another in this order. For example, one occ and two
        /// veic entries give occ, veic, veic, then any lacRodo and moto elements.
        /// </summary>
        [XmlElement(ElementName = "occ", Type = typeof(CTeOcc103VO))]
        public ArrayList occ = new ArrayList();

        [XmlElement(ElementName = "veic", Type = typeof(CTeVeic103VO))]
        public ArrayList veic = new ArrayList();

        [XmlElement(ElementName = "lacRodo", Type = typeof(CTeLacRodo103VO))]
        public ArrayList lacRodo = new ArrayList();

        [XmlElement(ElementName = "moto", Type = typeof(CTeMoto103VO))]
        public ArrayList moto = new ArrayList();
    }

    public class CTeCTRB103VO: XmlDataBaseClass
    {
        public string serie = String.Empty;
        public string nCTRB = String.Empty;
    }

    public class CTeOcc103VO: XmlDataBaseClass
    {
        /// <summary>
        /// When present, emiOcc is written before serie, nOcc and dEmi.
        /// </summary>
        public CTeEmiOcc103VO emiOcc;

        public string serie = String.Empty;
        public string nOcc = String.Empty;
        public string dEmi = String.Empty;
    }

    public class CTeEmiOcc103VO: XmlDataBaseClass
    {
        public string CNPJ = String.Empty;
        public string cInt = String.Empty;
        public string IE = String.Empty;
        public string UF = String.Empty;
        public string fone = String.Empty;
    }

    public class CTeValePed103VO: XmlDataBaseClass
    {
        public string nroRE = String.Empty;
        public string vTValePed = String.Empty;
        public string respPg = String.Empty;
        
        /// <summary>
        /// The disp entries follow respPg, and each CTeDisp103VO item becomes one disp element with
        /// five string children.
        /// </summary>
        [XmlElement(ElementName = "disp", Type = typeof(CTeDisp103VO))]
        public ArrayList disp = new ArrayList();
    }

    public class CTeDisp103VO: XmlDataBaseClass
    {
        public string tpDisp = String.Empty;
        public string xEmp = String.Empty;
        public string dVig = String.Empty;
        public string nDisp = String.Empty;
        public string nCompC = String.Empty;
    }

    public class CTeVeic103VO: XmlDataBaseClass
    {
        /// <summary>
        /// prop leads the veic element's content and is omitted when null, while all eleven strings
        /// below are written even when empty.
        /// </summary>
        public CTeProp103VO prop;
        
        public string cInt = String.Empty;
        public string RENAVAM = String.Empty;
        public string placa = String.Empty;
        public string tara = String.Empty;
        public string capKG = String.Empty;
        public string capM3 = String.Empty;
        public string tpProp = String.Empty;
        public string tpVeic = String.Empty;
        public string tpRod = String.Empty;
        public string tpCar = String.Empty;
        public string UF = String.Empty;
    }

    public class CTeProp103VO: XmlDataBaseClass
    {
        public string CPF = String.Empty;
        public string CNPJ = String.Empty;
        public string RNTRC = String.Empty;
        public string xNome = String.Empty;
        public string IE = String.Empty;
        public string UF = String.Empty;
        public string tpProp = String.Empty;
    }

    public class CTeLacRodo103VO: XmlDataBaseClass
    {
        public string nLacre = String.Empty;
    }

    public class CTeMoto103VO: XmlDataBaseClass
    {
        public string xNome = String.Empty;
        public string CPF = String.Empty;
    }
}
