/*
 * Party record with an optional nested address. Identification and contact values are plain
 * strings that default to empty.
 */
using JalvaTec.eForms.DataServices.XmlData;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300
{
    public class CTeOS_300_infCTe_toma_VO : XmlDataBaseClass
    {
        public CTeOS_300_infCTe_toma_enderToma_VO enderToma;
        public string CNPJ = string.Empty;
        public string CPF = string.Empty;
        public string IE = string.Empty;
        public string xNome = string.Empty;
        public string xFant = string.Empty;
        public string fone = string.Empty;
        public string email = string.Empty;
        /// <summary>
        /// These are ordinary public fields; with no XmlIgnore here, default serialization writes
        /// them as elements alongside CNPJ and CPF.
        /// </summary>
        public string CNPJ_COLD = string.Empty;
        public string CPF_COLD = string.Empty;
    }

    public class CTeOS_300_infCTe_toma_enderToma_VO : XmlDataBaseClass
    {
        public string xLgr = string.Empty;
        public string nro = string.Empty;
        public string xCpl = string.Empty;
        public string xBairro = string.Empty;
        public string cMun = string.Empty;
        public string xMun = string.Empty;
        public string CEP = string.Empty;
        public string UF = string.Empty;
        public string cPais = string.Empty;
        public string xPais = string.Empty;

        /// <summary>
        /// These fields follow the standard address parts and are likewise written as child
        /// elements. Nothing here fills them from xLgr, nro or the other parts.
        /// </summary>
        public string endereco = string.Empty;
        public string enderecoLogradouro = string.Empty;
    }
}
