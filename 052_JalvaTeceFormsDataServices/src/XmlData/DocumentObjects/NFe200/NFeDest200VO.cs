/*
 * Holds the dest party record and the shared location shape used for retirada and entrega.
 * NFeDest200VO nests an NFeEndereco200VO, which is written as enderDest only when set.
 * NFeTLocal200VO is a flat string record that NFeRetirada200VO and NFeEntrega200VO extend without
 * adding anything, so the two locations serialize the same way apart from the element name
 * NFeInfNFe200VO gives each.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeDest200VO : XmlDataBaseClass
    {
        public string CNPJ = String.Empty;
        /// <summary>
        /// CNPJ and CPF both start as empty strings, so both elements are written unless the unused
        /// one is set to null.
        /// </summary>
        public string CPF = String.Empty;
        public string xNome = String.Empty;
        public string IE = String.Empty;
        public string ISUF = String.Empty;
        public string email = String.Empty;
        public NFeEndereco200VO enderDest;
    }

    public class NFeTLocal200VO : XmlDataBaseClass
    {
        public string CNPJ = String.Empty;
        public string CPF = String.Empty;
        public string xLgr = String.Empty;
        public string nro = String.Empty;
        public string xCpl = String.Empty;
        public string xBairro = String.Empty;
        public string cMun = String.Empty;
        public string xMun = String.Empty;
        public string UF = String.Empty;
    }

    public class NFeRetirada200VO : NFeTLocal200VO
    {
    }

    public class NFeEntrega200VO : NFeTLocal200VO
    {
    }
}
