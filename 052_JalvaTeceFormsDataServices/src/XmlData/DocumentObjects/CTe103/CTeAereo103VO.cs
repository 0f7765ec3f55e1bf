/*
 * Value objects that XmlSerializer maps field by field to elements of the same name. Because
 * tarifa is declared first, a non-null tarifa is written before nMinu, and a null tarifa is left
 * out.
 */
using log4net;
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeAereo103VO: XmlDataBaseClass
    {
        public CTeTarifa103VO tarifa;

        public string nMinu = String.Empty;
        public string nOCA = String.Empty;
        public string dPrev = String.Empty;
        public string xLAgEmi = String.Empty;
        public string cIATA = String.Empty;
    }

    public class CTeTarifa103VO: XmlDataBaseClass
    {
        public string trecho = String.Empty;
        public string CL = String.Empty;
        public string cTar = String.Empty;
        public string vTar = String.Empty;
    }
}
