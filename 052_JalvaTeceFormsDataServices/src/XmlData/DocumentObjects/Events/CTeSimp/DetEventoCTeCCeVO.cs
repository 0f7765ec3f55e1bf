/*
 * Defines the detEvento body for a correction letter. DetEventoCTeCCeVO nests CTeEventoCCeVO,
 * which holds a fixed description, a list of infCorrecaoCCeCTe entries and a fixed
 * conditions-of-use text. Each entry names a changed group, a field and the new value.
 */
using System;
using System.Collections;
using JalvaTec.eForms.DataServices.XmlData.Builder;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFeSimp;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTeSimp
{
	public class DetEventoCTeCCeVO : CTeDetEventoVO
	{

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe")]
        public string versao;

        [XmlElement("evCCeCTe", Order = 0)]
        public CTeEventoCCeVO evCCeCTe;
	}

	public class CTeEventoCCeVO
	{
		/// <summary>
		/// The default text is 17 characters, counting ç and ã once each, so it exactly meets
		/// MaxLenght 17.
		/// </summary>
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 17, TagName = "descEvento", Order = 2, Optional = false)]
		public string descEvento = "Carta de Correção";
		/// <summary>
		/// Each correction is a separate infCorrecao element, written in list order. An empty list
		/// writes none, and an item that is not an infCorrecaoCCeCTe makes serialization throw.
		/// </summary>
		[XmlElement(ElementName = "infCorrecao", Type = typeof(infCorrecaoCCeCTe))]
		public ArrayList infCorrecao = new ArrayList();
		/// <summary>
		/// This field has no ValidateInfo. With no Order given, XmlSerializer writes it after the
		/// infCorrecao elements because it is declared after them.
		/// </summary>
		[XmlElement("xCondUso")]
		public string xCondUso = "A Carta de Correcao e disciplinada pelo Art. 58-B do CONVENIO/SINIEF 06/89: Fica permitida a utilizacao de carta de correcao, para regularizacao de erro ocorrido na emissao de documentos fiscais relativos a prestacao de servico de transporte, desde que o erro nao esteja relacionado com: I - as variaveis que determinam o valor do imposto tais como: base de calculo, aliquota, diferenca de preco, quantidade, valor da prestacao;II - a correcao de dados cadastrais que implique mudanca do emitente, tomador, remetente ou do destinatario;III - a data de emissao ou de saida.";
	}

	public class infCorrecaoCCeCTe
	{
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// The three required fields come first in ValidateInfo Order, 1 to 3, after the ignored
        /// Line at 0.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "grupoAlterado", Order = 1, Optional = false)]
		public string grupoAlterado;
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 20, TagName = "campoAlterado", Order = 2, Optional = false)]
		public string campoAlterado;
		[ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 500, TagName = "valorAlterado", Order = 3, Optional = false)]
		public string valorAlterado;
        /// <summary>
        /// Declares an int range of 1 to 99, but the field itself is a string, so the number is
        /// held and written as text. It is optional, so it may be left null and omitted.
        /// </summary>
        [ValidateInfo(DataType = typeof(int), MinLenght = 1, MaxLenght = 99, TagName = "nroItemAlterado", Order = 4, Optional = true, MinValue = 1, MaxValue = 99)]
        public string nroItemAlterado;
    }
}
