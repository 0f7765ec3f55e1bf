using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFegPgtoVinc400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Each entry is written as its own repeated gPgto element with no wrapping list element,
        /// and on read every gPgto child is added to this list. Items of another type cannot be
        /// serialized here.
        /// </summary>
        [XmlElement(ElementName = "gPgto", Type = typeof(NFegPgtogPgtoVinc400VO))]
        public ArrayList gPgto = new ArrayList();
    }

    /// <summary>
    /// nPag and idTransacao are written as XML attributes of gPgto, while the remaining fields
    /// become child elements.
    /// </summary>
    public class NFegPgtogPgtoVinc400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Numero de pagamento
        /// </summary>
        [XmlAttribute(AttributeName = "nPag")]
        public string nPag = string.Empty;

        /// <summary>
        /// Identificador de integração do pagamento, para futuras implementações
        /// </summary>
        [XmlAttribute(AttributeName = "idTransacao")]
        public string idTransacao = string.Empty;

        /// <summary>
        /// Meio pagamento vinculado
        /// </summary>
        public string tpMeioPgto = string.Empty;

        /// <summary>
        /// CNPJ do recebedor
        /// </summary>
        public string CNPJReceb = string.Empty;

        /// <summary>
        /// CNPJ da Base do Pagamento do Arranajo
        /// </summary>
        public string CNPJBasePSP = string.Empty;
    }
}
