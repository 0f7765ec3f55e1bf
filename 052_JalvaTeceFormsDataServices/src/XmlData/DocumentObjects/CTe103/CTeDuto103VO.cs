/*
 * Carries a single vTar string, written as a same-named element that is empty when never set.
 */
using log4net;
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeDuto103VO: XmlDataBaseClass
    {
        public string vTar = String.Empty;
    }
}
