/*
 * Value objects for an infCteComp entry: chave plus an optional vPresComp (a vTPrest total and
 * flat compComp components) and an optional impComp (an ICMSComp holder and infAdFisco). ICMSComp
 * offers six CST group fields, each written as its own element when not null. The code places no
 * limit on how many are set at once, so the caller's choices decide which groups appear.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using log4net;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103
{
    public class CTeInfCTeComp103VO: XmlDataBaseClass
    {
        /// <summary>
        /// vPresComp and impComp are declared before chave, so when present they are written ahead
        /// of it.
        /// </summary>
        public CTeVPresComp103VO vPresComp;
        public CTeImpComp103VO impComp;

        public string chave = String.Empty;
    }

    public class CTeVPresComp103VO: XmlDataBaseClass
    {
        public string vTPrest = String.Empty;
        /// <summary>
        /// This list has an XmlElement attribute, so XmlSerializer writes each item as a
        /// repeated flat compComp sibling, not inside a wrapper element.
        /// </summary>
        [XmlElement("compComp", typeof(CTeCompComp103VO))]
        public ArrayList compComp = new ArrayList();
    }

    public class CTeCompComp103VO: XmlDataBaseClass
    {
        public string xNome = String.Empty;
        public string vComp = String.Empty;
    }

    public class CTeImpComp103VO: XmlDataBaseClass
    {
        public CTeICMSComp103VO ICMSComp;
        public string infAdFisco = String.Empty;
    }

    /// <summary>
    /// Groups are written in declaration order, CST00 through CST90, and each null one is skipped.
    /// For example, setting only CST20 yields a single CST20 element.
    /// </summary>
    public class CTeICMSComp103VO: XmlDataBaseClass
    {
        public CTeCST00Comp103VO CST00;
        public CTeCST20Comp103VO CST20;
        public CTeCST45Comp103VO CST45;
        public CTeCST80Comp103VO CST80;
        public CTeCST81Comp103VO CST81;
        public CTeCST90Comp103VO CST90;
    }

    public class CTeCST00Comp103VO: XmlDataBaseClass
    {
        /// <summary>
        /// The CST string inside each group is written as it stands; nothing here checks that it
        /// matches the group it sits in.
        /// </summary>
        public string CST = String.Empty;
        public string vBC = String.Empty;
        public string pICMS = String.Empty;
        public string vICMS = String.Empty;
    }

    public class CTeCST20Comp103VO: XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string pRedBC = String.Empty;
        public string vBC = String.Empty;
        public string pICMS = String.Empty;
        public string vICMS = String.Empty;
    }

    public class CTeCST45Comp103VO: XmlDataBaseClass
    {
        public string CST = String.Empty;
    }

    /// <summary>
    /// Only CST80 and CST90 carry vCred, which is written after vICMS.
    /// </summary>
    public class CTeCST80Comp103VO: XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string vBC = String.Empty;
        public string pICMS = String.Empty;
        public string vICMS = String.Empty;
        public string vCred = String.Empty;
    }

    public class CTeCST81Comp103VO: XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string pRedBC = String.Empty;
        public string vBC = String.Empty;
        public string pICMS = String.Empty;
        public string vICMS = String.Empty;
    }

    public class CTeCST90Comp103VO: XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string pRedBC = String.Empty;
        public string vBC = String.Empty;
        public string pICMS = String.Empty;
        public string vICMS = String.Empty;
        public string vCred = String.Empty;
    }
}
