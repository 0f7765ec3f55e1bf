/*
 * Transport unit tree: each MDFeInfUnidTransp100VO holds repeated lacUnidTransp and infUnidCarga
 * elements, and each infUnidCarga holds repeated lacUnidCarga elements; the two lac classes share
 * one nLacre field but are separate types bound to separate element names.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeInfUnidTransp100VO : XmlDataBaseClass
    {
        public string tpUnidTransp =  String.Empty;

        public string idUnidTransp =  String.Empty;

        /// <summary>
        /// Like every list here, the ArrayList starts empty and takes only the mapped type, here
        /// MDFeLacUnidTransp100VO, as items.
        /// </summary>
        [XmlElement(ElementName = "lacUnidTransp", Type = typeof(MDFeLacUnidTransp100VO))]
        public ArrayList lacUnidTransp = new ArrayList();

        [XmlElement(ElementName = "infUnidCarga", Type = typeof(MDFeInfUnidCarga100VO))]
        public ArrayList infUnidCarga = new ArrayList();

        public string qtdRat =  String.Empty;
    }

    public class MDFeLacUnidTransp100VO : XmlDataBaseClass
    {
        public string nLacre =  String.Empty;
    }

    public class MDFeInfUnidCarga100VO : XmlDataBaseClass
    {
        public string tpUnidCarga =  String.Empty;

        public string idUnidCarga =  String.Empty;

        [XmlElement(ElementName = "lacUnidCarga", Type = typeof(MDFeLacUnidCarga100VO))]
        public ArrayList lacUnidCarga = new ArrayList();

        public string qtdRat =  String.Empty;
    }

    public class MDFeLacUnidCarga100VO : XmlDataBaseClass
    {
        public string nLacre =  String.Empty;
    }
}
