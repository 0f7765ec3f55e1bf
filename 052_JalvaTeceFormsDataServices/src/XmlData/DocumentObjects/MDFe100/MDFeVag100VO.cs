/*
 * One vag entry with serie, nVag, nSeq and TU, collected by MDFeFerrov100VO.vag as repeated vag
 * elements; all fields default to empty.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeVag100VO : XmlDataBaseClass
    {
        public string serie = String.Empty;
        public string nVag = String.Empty;
        public string nSeq = String.Empty;
        public string TU = String.Empty;
    }
}
