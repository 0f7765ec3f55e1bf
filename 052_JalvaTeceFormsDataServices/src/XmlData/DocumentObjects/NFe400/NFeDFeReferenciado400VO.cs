using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    /// <summary>
    /// Both fields start empty rather than null, so an unfilled instance still yields empty
    /// elements when serialized.
    /// </summary>
    public class NFeDFeReferenciado400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Chave de acesso do documento referenciado.
        /// </summary>
        public string chaveAcesso = string.Empty;

        /// <summary>
        /// Numero do item do documento ao qual sera refereciado.
        /// </summary>
        public string nItem = string.Empty;
    }
}
