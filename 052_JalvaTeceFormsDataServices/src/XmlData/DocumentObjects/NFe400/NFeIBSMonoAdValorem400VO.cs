/*
 * Four optional subgroups under one IBS holder, laid out like the CBS ad valorem holder. The
 * difference is that gMonoPadrao splits its result by UF and Mun.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFegIBSMonoAdValorem400VO : XmlDataBaseClass
    {
        public NFegIBSMonoAdValorem_gMonoPadrao400VO gMonoPadrao;
        public NFegIBSMonoAdValorem_gMonoReten400VO gMonoReten;
        public NFegIBSMonoAdValorem_gMonoRet400VO gMonoRet;
        public NFegIBSMonoAdValorem_gpBioDiferenca400VO gpBioDiferenca;
    }

    /// <summary>
    /// Holds pAliqMonoUF with vIBSMonoUF and pAliqMonoMun with vIBSMonoMun, plus a vIBSMono field.
    /// As text fields they are not checked against each other.
    /// </summary>
    public class NFegIBSMonoAdValorem_gMonoPadrao400VO : XmlDataBaseClass
    {
        public string vBCMono = string.Empty;
        public string pAliqMonoUF = string.Empty;
        public string vIBSMonoUF = string.Empty;
        public string pAliqMonoMun = string.Empty;
        public string vIBSMonoMun = string.Empty;
        public string vIBSMono = string.Empty;
    }

    /// <summary>
    /// The retained subgroup has a single pAliqMonoReten, with no UF or Mun split.
    /// </summary>
    public class NFegIBSMonoAdValorem_gMonoReten400VO : XmlDataBaseClass
    {
        public string vBCMonoReten = string.Empty;
        public string pAliqMonoReten = string.Empty;
        public string vIBSMonoReten = string.Empty;
    }

    public class NFegIBSMonoAdValorem_gMonoRet400VO : XmlDataBaseClass
    {
        public string vIBSMonoRet = string.Empty;
    }

    public class NFegIBSMonoAdValorem_gpBioDiferenca400VO : XmlDataBaseClass
    {
        public string qBCBioComb = string.Empty;
        public string vIBSDiferenca = string.Empty;
    }
}
