/*
 * Rail modal data: a single trem element plus repeated vag elements, one per MDFeVag100VO item in
 * the list.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeFerrov100VO : XmlDataBaseClass
    {
        /// <summary>
        /// Has no initializer, so trem stays null and is omitted from output until assigned.
        /// </summary>
        public MDFeTrem100VO trem;

        [XmlElement(ElementName = "vag", Type = typeof(MDFeVag100VO))]
        public ArrayList vag = new ArrayList();

    }

    public class MDFeTrem100VO : XmlDataBaseClass
    {
        public string xPref =  String.Empty;
        public string dhTrem =  String.Empty;
        public string xOri =  String.Empty;
        public string xDest =  String.Empty;
        public string qVag =  String.Empty;
    }
}
