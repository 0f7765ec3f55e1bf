/*
 * Detail payload whose Kind is "CCe", written as detEvento. It has a versao attribute, descEvento,
 * the xCorrecao text and a fixed xCondUso text. Its ValidateInfo Order values run 0 to 3: Line,
 * versao, descEvento, xCorrecao.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class DetEventoNFeCCe : DetEvento
    {
        /// <summary>
        /// LineNumber and Line are XmlIgnore, so they carry validation data only and never appear
        /// in the XML. Each is an optional string of 1 to 7 characters.
        /// </summary>
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("versao")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEvento")]
        public string versao;

        [XmlElement("descEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
        public string descEvento;

        /// <summary>
        /// Required, from 15 to 1000 characters long.
        /// </summary>
        [XmlElement("xCorrecao")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 1000, TagName = "xCorrecao", UniqueId = "xCorrecao", Order = 3)]
        public string xCorrecao;

        /// <summary>
        /// Every new instance starts with this constant text. The field has no ValidateInfo, so it
        /// is written unchanged unless a caller or incoming XML replaces it.
        /// </summary>
        [XmlElement("xCondUso")]
        public string xCondUso = "A Carta de Correcao e disciplinada pelo paragrafo 1o-A do art. 7o do Convenio S/N, de 15 de dezembro de 1970 e pode ser utilizada para regularizacao de erro ocorrido na emissao de documento fiscal, desde que o erro nao esteja relacionado com: I - as variaveis que determinam o valor do imposto tais como: base de calculo, aliquota, diferenca de preco, quantidade, valor da operacao ou da prestacao; II - a correcao de dados cadastrais que implique mudanca do remetente ou do destinatario; III - a data de emissao ou de saida.";
        public override string Kind => "CCe";
    }
}
