/*
 * Road-modal data: a top object with optional vehicle and charter subtrees, where the vehicle
 * holds an optional owner.
 */
using JalvaTec.eForms.DataServices.XmlData;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300
{
    public class CTeOS_300_rodoOS_VO : XmlDataBaseClass
    {
        public CTeOS_300_rodoOS_veic_VO veic;
        public CTeOS_300_rodoOS_infFretamento_VO infFretamento;

        /// <summary>
        /// TAF and NroRegEstadual also appear on the owner class. The two sets are separate fields,
        /// and nothing copies one to the other.
        /// </summary>
        public string TAF = string.Empty;
        public string NroRegEstadual = string.Empty;
    }

    public class CTeOS_300_rodoOS_veic_VO : XmlDataBaseClass
    {
        /// <summary>
        /// prop stays null unless assigned, so the owner element is omitted on write.
        /// </summary>
        public CTeOS_300_rodoOS_veic_prop_VO prop;

        public string placa = string.Empty;
        public string RENAVAM = string.Empty;
        public string UF = string.Empty;
    }

    public class CTeOS_300_rodoOS_veic_prop_VO : XmlDataBaseClass
    {
        public string CPF = string.Empty;
        public string CNPJ = string.Empty;
        public string TAF = string.Empty;
        public string NroRegEstadual = string.Empty;
        public string xNome = string.Empty;
        public string IE = string.Empty;
        public string UF = string.Empty;
        public string tpProp = string.Empty;
    }

    /// <summary>
    /// Both values are plain text; dhViagem is neither parsed nor validated here.
    /// </summary>
    public class CTeOS_300_rodoOS_infFretamento_VO : XmlDataBaseClass
    {
        public string tpFretamento = string.Empty;
        public string dhViagem = string.Empty;
    }
}
