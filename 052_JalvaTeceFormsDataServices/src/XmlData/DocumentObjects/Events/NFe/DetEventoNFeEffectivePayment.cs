/*
 * Holds an NFe event detail that XmlSerializer writes in the sequence set by each XmlElement
 * Order. ValidateInfo attributes name the custom checks for the version, description, issuing
 * body, author type and indQuitacao.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    /// <summary>
    /// Once any element member of an XmlSerializer class has an Order, every serialized element
    /// member needs one, so a new element field here must get its own Order value.
    /// </summary>
    public class DetEventoNFeEffectivePayment : DetEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber = null;
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line = null;

        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        /// <summary>
        /// Checked by VerifyDescEventoReform, while the cancellation detail uses VerifyDescEvento.
        /// </summary>
        [XmlElement("descEvento", Order = 1)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEventoReform")]
        public string descEvento;

        [XmlElement("cOrgaoAutor", Order = 2)]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 2, MaxLenght = 2, TagName = "cOrgaoAutor", UniqueId = "cOrgaoAutor", Order = 3, CustomVerifyAction = "VerifycOrgao")]
        public string cOrgaoAutor;

        /// <summary>
        /// Marked required in ValidateInfo. XmlElement Order values 2 to 4 place it between
        /// cOrgaoAutor and verAplic in the output.
        /// </summary>
        [XmlElement("tpAutor", Order = 3)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "tpAutor", CustomVerifyAction = "VerifyTpAutor", UniqueId = "tpAutor", Optional = false, Order = 4)]
        public string tpAutor;

        [XmlElement("verAplic", Order = 4)]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "verAplic", UniqueId = "verAplic", Order = 5)]
        public string verAplic;

        /// <summary>
        /// The last element (Order 5). It is required and goes through VerifyIndQuitacao.
        /// </summary>
        [XmlElement("indQuitacao", Order = 5)]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "indQuitacao", CustomVerifyAction = "VerifyIndQuitacao", UniqueId = "indQuitacao", Optional = false, Order = 6)]
        public string indQuitacao;

        /// <summary>
        /// A fixed tag for this variant, kept out of the XML.
        /// </summary>
        [XmlIgnore]
        public override string Kind
        {
            get { return "NFeEffectivePayment"; }
        }
    }
}
