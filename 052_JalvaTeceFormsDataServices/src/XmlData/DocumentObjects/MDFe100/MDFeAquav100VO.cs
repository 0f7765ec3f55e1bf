/*
 * Waterway modal data: scalar vessel and voyage strings plus four repeatable groups,
 * infTermCarreg, infTermDescarreg, infEmbComb and infUnidCargaVazia, each an ArrayList whose items
 * are one of the small classes below.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeAquav100VO : XmlDataBaseClass
    {
        /// <summary>
        /// Like the other strings here it defaults to empty, so an unset value still appears as an
        /// empty element unless it is set to null.
        /// </summary>
        public string CNPJAgeNav =  String.Empty;
        public string tpEmb = String.Empty;
        public string cEmbar = String.Empty;
        public string xEmbar = String.Empty;
        public string nViag = String.Empty;
        public string cPrtEmb = String.Empty;
        public string cPrtDest = String.Empty;

        /// <summary>
        /// XmlElement with Type flattens the list into repeated infTermCarreg elements with no
        /// wrapper; items of another type make serialization throw, and the list starts empty, so
        /// nothing is written until items are added.
        /// </summary>
        [XmlElement(ElementName = "infTermCarreg", Type = typeof(MDFeInfTermCarreg100VO))]
        public ArrayList infTermCarreg = new ArrayList();

        [XmlElement(ElementName = "infTermDescarreg", Type = typeof(MDFeInfTermDescarreg100VO))]
        public ArrayList infTermDescarreg = new ArrayList();

        [XmlElement(ElementName = "infEmbComb", Type = typeof(MDFeInfEmbComb100VO))]
        public ArrayList infEmbComb = new ArrayList();

        [XmlElement(ElementName = "infUnidCargaVazia", Type = typeof(MDFeInfUnidCargaVazia100VO))]
        public ArrayList infUnidCargaVazia = new ArrayList();
    }

    public class MDFeInfTermCarreg100VO : XmlDataBaseClass
    {
        public string cTermCarreg =  String.Empty;
        public string xTermCarreg =  String.Empty;
    }

    public class MDFeInfTermDescarreg100VO : XmlDataBaseClass
    {
        public string cTermDescarreg =  String.Empty;
        public string xTermDescarreg =  String.Empty;
    }

    public class MDFeInfEmbComb100VO : XmlDataBaseClass
    {
        public string cEmbComb =  String.Empty;
    }

    public class MDFeInfUnidCargaVazia100VO : XmlDataBaseClass
    {
        public string idUnidCargaVazia =  String.Empty;
        public string tpUnidCargaVazia =  String.Empty;
    }
}
