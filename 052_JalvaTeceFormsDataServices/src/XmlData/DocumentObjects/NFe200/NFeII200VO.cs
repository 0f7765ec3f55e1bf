/*
 * Four-string record with vBC, vDespAdu, vII and vIOF, each written as a child element in
 * declaration order.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;

    public class NFeII200VO : XmlDataBaseClass
    {
        public string vBC = String.Empty;
        public string vDespAdu = String.Empty;
        public string vII = String.Empty;
        public string vIOF = String.Empty;
    }
}
