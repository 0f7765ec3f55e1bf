namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400
{
    /// <summary>
    /// Address of the sender, shipper, receiver and recipient (TEndereco), as in the earlier layouts
    /// (CTeEndereco200VO); endereco and enderecoLogradouro are filled by the print managers.
    /// </summary>
    public class CTeEndereco400VO : XmlDataBaseClass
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
        public string endereco = string.Empty;
        public string enderecoLogradouro = string.Empty;
    }
}
