/*
 * Value objects for an aquav block. Twelve string fields are written as same-named elements,
 * followed by any number of flat lacre elements that each hold one nLacre.
 */
using log4net;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeAquav103VO: XmlDataBaseClass
    {
        public string vPrest = String.Empty;
        public string vAFRMM = String.Empty;
        public string nBooking = String.Empty;
        public string nCtrl = String.Empty;
        public string xNavio = String.Empty;
        public string nViag = String.Empty;
        public string direc = String.Empty;
        public string prtEmb = String.Empty;
        public string prtTrans = String.Empty;
        public string prtDest = String.Empty;
        public string tpNav = String.Empty;
        public string irin = String.Empty;

        /// <summary>
        /// Two CTeLacre103VO items become two consecutive lacre elements after irin. An item of any
        /// other type makes XmlSerializer fail when writing the object.
        /// </summary>
        [XmlElement(ElementName = "lacre", Type = typeof(CTeLacre103VO))]
        public ArrayList lacre = new ArrayList();
    }

    public class CTeLacre103VO: XmlDataBaseClass
    {
        public string nLacre = String.Empty;
    }
}
