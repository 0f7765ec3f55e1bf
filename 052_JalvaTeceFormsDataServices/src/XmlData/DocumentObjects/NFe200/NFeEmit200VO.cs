/*
 * Maps the emit group of NFeInfNFe200VO: nine string elements, then the nested address.
 * XmlSerializer writes the address as enderEmit after CRT and leaves it out while the field is
 * null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeEmit200VO : XmlDataBaseClass
    {
        public string CNPJ = String.Empty;
        public string CPF = String.Empty;
        public string xNome = String.Empty;
        public string xFant = String.Empty;
        public string IE = String.Empty;
        public string IEST = String.Empty;
        public string IM = String.Empty;
        public string CNAE = String.Empty;
        public string CRT = String.Empty;
        public NFeEndereco200VO enderEmit;
    }
}
