/*
 * Three string fields, xNEmp, xPed and xCont, each written as a same-named child element.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeCompra400VO : XmlDataBaseClass
    {
        public string xNEmp = string.Empty;
        public string xPed = string.Empty;
        public string xCont = string.Empty;
    }
}
