/*
 * Name and CPF of one condutor item, listed by MDFeVeicTracao100VO.condutor; both strings default
 * to empty.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeCondutor100VO : XmlDataBaseClass
    {
        public string xNome =  String.Empty;
        public string CPF =  String.Empty;
    }
}
