/*
 * One disp entry with CNPJForn, CNPJPg and nCompra strings; MDFeValePed100VO collects these as
 * repeated disp elements.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeDisp100VO : XmlDataBaseClass
    {
        public string CNPJForn =  String.Empty;
        public string CNPJPg =  String.Empty;
        public string nCompra =  String.Empty;
    }
}
