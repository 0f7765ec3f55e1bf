/*
 * One nLacre string; instances are the items of the lacContQt list in CTeContQt103VO.
 */
using log4net;
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeLacContQt103VO: XmlDataBaseClass
    {
        public string nLacre = String.Empty;
    }
}
