/*
 * Builds the IBSCBSTot totals tree: a root with five optional groups and a vBCIBSCBS string, where
 * gIBS in turn nests separate UF and Mun subgroups. Every group reference starts null and is left
 * out until assigned, while every string starts empty. All values are text, so nothing here checks
 * or sums values across groups.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeIBSCBSTot400VO : XmlDataBaseClass
    {
        public NFeTotalgIBS400VO gIBS;
        public NFeTotalgCBS400VO gCBS;
        public NFeTotalgMono400VO gMono;
        public NFeTotagEstornoCred400VO gEstornoCred;
        public NFeTotalgTribSN400VO gTribSN;
        public string vBCIBSCBS = string.Empty;
    }

    /// <summary>
    /// gIBSUF and gIBSMun share the vDif and vDevTrib fields but end in different value fields, so
    /// they are two separate types.
    /// </summary>
    public class NFeTotalgIBS400VO : XmlDataBaseClass
    {
        public NFeTotalgIBSUF400VO gIBSUF;
        public NFeTotalgIBSMun400VO gIBSMun;
        public string vIBS = string.Empty;
        public string vCredPres = string.Empty;
        public string vCredPresCondSus = string.Empty;
    }

    public class NFeTotalgIBSUF400VO : XmlDataBaseClass
    {
        public string vDif = string.Empty;
        public string vDevTrib = string.Empty;
        public string vIBSUF = string.Empty;
    }

    public class NFeTotalgIBSMun400VO : XmlDataBaseClass
    {
        public string vDif = string.Empty;
        public string vDevTrib = string.Empty;
        public string vIBSMun = string.Empty;
    }

    /// <summary>
    /// Sits directly under the root beside gIBS, with no UF or Mun split.
    /// </summary>
    public class NFeTotalgCBS400VO : XmlDataBaseClass
    {
        public string vDif = string.Empty;
        public string vDevTrib = string.Empty;
        public string vCBS = string.Empty;
        public string vCredPres = string.Empty;
        public string vCredPresCondSus = string.Empty;
    }

    public class NFeTotalgMono400VO : XmlDataBaseClass
    {
        public string vIBSMono = string.Empty;
        public string vCBSMono = string.Empty;
        public string vIBSMonoReten = string.Empty;
        public string vCBSMonoReten = string.Empty;
        public string vIBSMonoRet = string.Empty;
        public string vCBSMonoRet = string.Empty;
    }

    public class NFeTotagEstornoCred400VO : XmlDataBaseClass
    {
        public string vIBSEstCred = string.Empty;
        public string vCBSEstCred = string.Empty;
    }

    public class NFeTotalgTribSN400VO: XmlDataBaseClass
    {
        public string vIBSSN = string.Empty;
        public string vCBSSN = string.Empty;
    }
}
