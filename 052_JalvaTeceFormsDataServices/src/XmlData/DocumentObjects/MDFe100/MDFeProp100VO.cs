/*
 * Seven strings, CPF, CNPJ, RNTRC, xNome, IE, UF and tpProp, held as prop by both
 * MDFeVeicTracao100VO and MDFeVeicReboque100VO; each defaults to empty.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeProp100VO : XmlDataBaseClass
    {
        public string CPF =  String.Empty;
        public string CNPJ =  String.Empty;
        public string RNTRC =  String.Empty;
        public string xNome =  String.Empty;
        public string IE =  String.Empty;
        public string UF =  String.Empty;
        public string tpProp =  String.Empty;
    }
}
