/*
 * Single nLacre string, defaulting to empty so it is written as an empty element when unset.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeLacres100VO : XmlDataBaseClass
    {
        public String nLacre =  String.Empty;
    }
}
