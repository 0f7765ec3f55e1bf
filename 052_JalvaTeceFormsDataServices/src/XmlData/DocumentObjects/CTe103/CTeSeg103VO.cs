/*
 * Five strings, respSeg through vMerc, written as same-named elements in declared order. Each one
 * left as String.Empty appears as an empty element.
 */
using log4net;
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeSeg103VO: XmlDataBaseClass
    {
        public string respSeg = String.Empty;
        public string xSeg = String.Empty;
        public string nApol = String.Empty;
        public string nAver = String.Empty;
        public string vMerc = String.Empty;
    }
}
