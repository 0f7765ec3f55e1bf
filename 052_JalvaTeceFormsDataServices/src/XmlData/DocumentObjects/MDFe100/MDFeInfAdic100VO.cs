/*
 * Two free-text strings, infAdFisco and infCpl, each defaulting to empty so both appear as
 * elements when unset.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeInfAdic100VO : XmlDataBaseClass
    {
        public string infAdFisco = String.Empty;
        public string infCpl = String.Empty;
    }
}
