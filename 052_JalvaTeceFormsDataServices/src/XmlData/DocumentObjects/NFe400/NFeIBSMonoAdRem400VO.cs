/*
 * Same four-subgroup layout as the CBS ad rem holder, with IBS field names. Each subgroup is null
 * until assigned, and only the assigned ones are serialized.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFegIBSMonoAdRem400VO : XmlDataBaseClass
    {
        public NFegIBSMonoAdRem_gMonoPadrao400VO gMonoPadrao;
        public NFegIBSMonoAdRem_gMonoReten400VO gMonoReten;
        public NFegIBSMonoAdRem_gMonoRet400VO gMonoRet;
        public NFegIBSMonoAdRem_gpBioDiferenca400VO gpBioDiferenca;
    }

    /// <summary>
    /// adRemIBS here and adRemCBS in the CBS class are separate fields on separate types, so IBS
    /// and CBS values are filled independently.
    /// </summary>
    public class NFegIBSMonoAdRem_gMonoPadrao400VO : XmlDataBaseClass
    {
        public string qBCMono = string.Empty;
        public string adRemIBS = string.Empty;
        public string vIBSMono = string.Empty;
    }

    public class NFegIBSMonoAdRem_gMonoReten400VO : XmlDataBaseClass
    {
        public string qBCMonoReten = string.Empty;
        public string adRemIBSReten = string.Empty;
        public string vIBSMonoReten = string.Empty;
    }

    public class NFegIBSMonoAdRem_gMonoRet400VO : XmlDataBaseClass
    {
        public string vIBSMonoRet = string.Empty;
    }

    public class NFegIBSMonoAdRem_gpBioDiferenca400VO : XmlDataBaseClass
    {
        public string qBCBioComb = string.Empty;
        public string vIBSDiferenca = string.Empty;
    }
}
