/*
 * Holds two strings, chCte then dEmi, serialized as same-named elements in that order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using log4net;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeInfCteAnu103VO: XmlDataBaseClass
    {
        public string chCte = String.Empty;
        public string dEmi = String.Empty;
    }
}
