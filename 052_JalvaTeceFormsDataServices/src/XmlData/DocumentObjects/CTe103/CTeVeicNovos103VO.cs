/*
 * Six strings, chassi through vFrete, serialized in that order; CTeRoadItem103VO holds an instance
 * as its veicNovos field.
 */
using log4net;
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeVeicNovos103VO: XmlDataBaseClass
    {
        public string chassi = String.Empty;
        public string cCor = String.Empty;
        public string xCor = String.Empty;
        public string cMod = String.Empty;
        public string vUnit = String.Empty;
        public string vFrete = String.Empty;
    }
}
