/*
 * Air-transport modal values as plain strings; each field starts empty rather than null, so
 * XmlSerializer writes it as an empty element instead of leaving it out.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeAereo100VO : XmlDataBaseClass
    {
        public string nac = String.Empty;
        public string matr =  String.Empty;
        public string nVoo =  String.Empty;
        public string cAerEmb =  String.Empty;
        public string cAerDes =  String.Empty;
        public string dVoo =  String.Empty;
    }
}
