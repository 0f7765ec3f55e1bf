/*
 * Groups four optional subgroups under one holder, each a small set of string values. A subgroup
 * left null is omitted on serialization, so only the ones assigned appear.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFegCBSMonoAdRem400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Null until assigned; setting only gMonoReten or gMonoRet leaves this element out.
        /// </summary>
        public NFegCBSMonoAdRem_gMonoPadrao400VO gMonoPadrao;
        public NFegCBSMonoAdRem_gMonoReten400VO gMonoReten;
        public NFegCBSMonoAdRem_gMonoRet400VO gMonoRet;
        public NFegCBSMonoAdRem_gpBioDiferenca400VO gpBioDiferenca;
    }

    public class NFegCBSMonoAdRem_gMonoPadrao400VO : XmlDataBaseClass
    {
        public string qBCMono = string.Empty;
        public string adRemCBS = string.Empty;
        public string vCBSMono = string.Empty;
    }

    /// <summary>
    /// Uses its own field names, qBCMonoReten and adRemCBSReten, so it is not interchangeable with
    /// gMonoPadrao.
    /// </summary>
    public class NFegCBSMonoAdRem_gMonoReten400VO : XmlDataBaseClass
    {
        public string qBCMonoReten = string.Empty;
        public string adRemCBSReten = string.Empty;
        public string vCBSMonoReten = string.Empty;
    }

    public class NFegCBSMonoAdRem_gMonoRet400VO : XmlDataBaseClass
    {
        public string vCBSMonoRet = string.Empty;
    }

    public class NFegCBSMonoAdRem_gpBioDiferenca400VO : XmlDataBaseClass
    {
        public string qBCBioComb = string.Empty;
        public string vCBSDiferenca = string.Empty;
    }
}
