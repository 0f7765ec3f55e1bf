/*
 * Pair of CNPJ and CPF strings, both defaulting to empty so each is written as an element even
 * when unset.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeAutXML100VO : XmlDataBaseClass
    {
        public string CNPJ =  String.Empty;
        public string CPF =  String.Empty;
    }
}
