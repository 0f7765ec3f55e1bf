/*
 * Mirrors the CBS ad rem holder with the same four optional subgroups. The standard and retained
 * subgroups here carry vBC and pAliq fields instead of qBC and adRem fields.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFegCBSMonoAdValorem400VO : XmlDataBaseClass
    {
        public NFegCBSMonoAdValorem_gMonoPadrao400VO gMonoPadrao;
        public NFegCBSMonoAdValorem_gMonoReten400VO gMonoReten;
        public NFegCBSMonoAdValorem_gMonoRet400VO gMonoRet;
        public NFegCBSMonoAdValorem_gpBioDiferenca400VO gpBioDiferenca;
    }

    public class NFegCBSMonoAdValorem_gMonoPadrao400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Amounts are kept as strings, so decimal format and separators come from whoever fills
        /// them.
        /// </summary>
        public string vBCMono = string.Empty;
        public string pAliqMonoCBS = string.Empty;
        public string vCBSMono = string.Empty;
    }

    public class NFegCBSMonoAdValorem_gMonoReten400VO : XmlDataBaseClass
    {
        public string vBCMonoReten = string.Empty;
        public string pAliqMonoReten = string.Empty;
        public string vCBSMonoReten = string.Empty;
    }

    /// <summary>
    /// Same shape as NFegCBSMonoAdRem_gMonoRet400VO but a distinct type, so an instance of one
    /// cannot go into the other's field.
    /// </summary>
    public class NFegCBSMonoAdValorem_gMonoRet400VO : XmlDataBaseClass
    {
        public string vCBSMonoRet = string.Empty;
    }

    public class NFegCBSMonoAdValorem_gpBioDiferenca400VO : XmlDataBaseClass
    {
        public string qBCBioComb = string.Empty;
        public string vCBSDiferenca = string.Empty;
    }
}
