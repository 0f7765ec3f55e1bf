/*
 * Seven strings serialized as same-named elements, except q103VOlTipo, which XmlElement maps to
 * qVolTipo for both writing and reading.
 */
using log4net;
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTePeri103VO: XmlDataBaseClass
    {
        public string nONU = String.Empty;
        public string xNomeAE = String.Empty;
        public string xClaRisco = String.Empty;
        public string grEmb = String.Empty;
        public string qTotProd = String.Empty;
        [XmlElement("qVolTipo")]
        public string q103VOlTipo = String.Empty;
        public string pontoFulgor = String.Empty;
    }
}
