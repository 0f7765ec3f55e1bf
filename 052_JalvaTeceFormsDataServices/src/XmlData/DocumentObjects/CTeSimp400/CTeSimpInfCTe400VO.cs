/*
 * CTeSimpInfCTe400VO holds one child object per block (ide, compl, emit, toma, infCarga and the
 * rest), an Id attribute, and flat det and autXML lists. CTeEnderecoToma400VO holds address
 * strings, including the combined endereco fields.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeSimp400
{
    public class CTeSimpInfCTe400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "ide")]
        public CTeIDE400VO ide;
        [XmlElement(ElementName = "compl")]
        public CTeCompl400VO compl;
        [XmlElement(ElementName = "emit")]
        public CTeEmit400VO emit;
        [XmlElement(ElementName = "toma")]
        public CTeToma400VO toma;
        [XmlElement(ElementName = "infCarga")]
        public CTeInfCarga400VO infCarga;
        /// <summary>
        /// infModal and cobr have no XmlElement attribute, so they use their field names as element
        /// names, which gives the same result as the attributed fields around them.
        /// </summary>
        public CTeInfModal400VO infModal;
        public CTeCobr400VO cobr;
        [XmlElement(ElementName = "infCteSub")]
        public CTeInfCteSub400VO infCteSub;
        [XmlElement(ElementName = "imp")]
        public CTeImp400VO imp;
        [XmlElement(ElementName = "pgtoVinc")]
        public CTePgtoVinc400VO pgtoVinc;
        [XmlElement(ElementName = "total")]
        public CTeTotal400VO total;
        [XmlElement(ElementName = "infRespTec")]
        public CTeInfCteInfRespTec400VO infRespTec;
        /// <summary>
        /// Written as an attribute of the element that holds this object, so its position among the
        /// fields does not affect element order.
        /// </summary>
        [XmlAttribute(AttributeName = "Id")]
        public string Id = String.Empty;
        /// <summary>
        /// det and autXML are declared last, so they come after infRespTec in the output, and all
        /// det items precede all autXML items.
        /// </summary>
        [XmlElement(ElementName = "det", Type = typeof(CTeDet400VO))]
        public ArrayList det = new ArrayList();
        [XmlElement(ElementName = "autXML", Type = typeof(CTeInfCteAutXml400VO))]
        public ArrayList autXML = new ArrayList();
    }

    public class CTeEnderecoToma400VO : XmlDataBaseClass
    {
        public string xLgr = String.Empty;
        public string nro = String.Empty;
        public string xCpl = String.Empty;
        public string xBairro = String.Empty;
        public string cMun = String.Empty;
        public string xMun = String.Empty;
        public string CEP = String.Empty;
        public string UF = String.Empty;
        public string cPais = String.Empty;
        public string xPais = String.Empty;

        /// <summary>
        /// endereco and enderecoLogradouro are serialized after xPais like any other string field.
        /// </summary>
        public string endereco = String.Empty;
        public string enderecoLogradouro = String.Empty;

    }
}
