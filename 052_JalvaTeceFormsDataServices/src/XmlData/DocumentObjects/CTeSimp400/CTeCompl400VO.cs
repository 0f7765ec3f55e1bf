/*
 * Value objects for a compl block: an optional fluxo child, three strings, then flat ObsCont and
 * ObsFisco lists whose items carry xCampo as an attribute and xTexto as an element. The remaining
 * classes are small holders around a tpPer or tpHor string, some with extra dProg, dIni, dFim,
 * hProg, hIni or hFim fields.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeSimp400
{
     public class CTeCompl400VO : XmlDataBaseClass
     {
         public CTeFluxo400VO fluxo;
         public string xCaracAd = string.Empty;
         public string xCaracSer = string.Empty;
         public string xObs = string.Empty;
         /// <summary>
         /// All ObsCont elements are written before any ObsFisco element. An item whose xCampo is
         /// String.Empty still carries an empty xCampo attribute.
         /// </summary>
         [XmlElement(ElementName="ObsCont",Type=typeof(CTeObsCont400VO))]
         public ArrayList ObsCont = new ArrayList();
         [XmlElement(ElementName="ObsFisco",Type=typeof(CTeObsFisco400VO))]
         public ArrayList ObsFisco = new ArrayList();
    }

    public class CTeFluxo400VO: XmlDataBaseClass
    {
        public string xOrig = String.Empty;
        /// <summary>
        /// Declared between xOrig and xDest, so the pass elements are written between those two, in
        /// list order.
        /// </summary>
        [XmlElement("pass", Type = typeof(CTePass400VO))]
        public ArrayList pass = new ArrayList();
        public string xDest = String.Empty;
        public string xRota = String.Empty;
    }

    public class CTePass400VO : XmlDataBaseClass
    {
        public string xPass = String.Empty;
    }

    public class CTeObsCont400VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName="xCampo")]
        public string xCampo = String.Empty;
        public string xTexto = String.Empty;
    }

    public class CTeObsFisco400VO : XmlDataBaseClass
    {
        [XmlAttribute(AttributeName="xCampo")]
        public string xCampo = String.Empty;
        public string xTexto = String.Empty;
    }

    public class CTeSemData400VO : XmlDataBaseClass
    {

        public string tpPer = String.Empty;

    }

    public class CTeComData400VO : XmlDataBaseClass
    {

        public string tpPer = String.Empty;
        public string dProg = String.Empty;

    }
    /// <summary>
    /// dIni precedes dFim in the output, and both follow tpPer.
    /// </summary>
    public class CTeNoPeriodo400VO : XmlDataBaseClass
    {

        public string tpPer = String.Empty;

        public string dIni = String.Empty;
        public string dFim = String.Empty;


    }
    public class CTeSemHora400VO : XmlDataBaseClass
    {

        public string tpHor = String.Empty;

    }

    public class CTeComHora400VO : XmlDataBaseClass
    {

        public string tpHor = String.Empty;
        public string hProg = String.Empty;

    }

    /// <summary>
    /// hIni is written before hFim, and both follow tpHor.
    /// </summary>
    public class CTeNoInter400VO : XmlDataBaseClass
    {
        public string tpHor = String.Empty;
        public string hIni = String.Empty;
        public string hFim = String.Empty;

    }
}
