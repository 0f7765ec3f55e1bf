/*
 * The lacContQt list is declared between nCont and dPrev, so its repeated lacContQt elements are
 * written between those two fields.
 */
using log4net;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeContQt103VO: XmlDataBaseClass
    {
        public string nCont = String.Empty;

        [XmlElement(ElementName = "lacContQt", Type = typeof(CTeLacContQt103VO))]
        public ArrayList lacContQt = new ArrayList();

        public string dPrev = String.Empty;
    }
}
