using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe310
{
	/// <summary>
	/// Parcelas has no XmlElement attribute, so it serializes as a wrapper element that contains
	/// the items.
	/// </summary>
	public class NFeBoleto310VO : XmlDataBaseClass
	{
		public string Formulario = string.Empty;

		public ArrayList Parcelas = new ArrayList();
	}

	/// <summary>
	/// This type does not derive from XmlDataBaseClass, unlike the other data objects in these
	/// files.
	/// </summary>
	public class NFeBoletoCodigoBarra310VO
	{
		public string Campo = string.Empty;

		public string Codigo = string.Empty;

		public string Tipo = string.Empty;
	}

	public class NFeBoletoParcela310VO : XmlDataBaseClass
	{
		/// <summary>
		/// CodigoBarraCustom and Endereco are null by default and are omitted from the output until
		/// they are assigned.
		/// </summary>
		public NFeBoletoCodigoBarra310VO CodigoBarraCustom;

		public NFeEndereco310VO Endereco;

		public string CodigoBarra = string.Empty;

		public string CodigoBarraFormatado = string.Empty;

		/// <summary>
		/// Nome do Sacado
		/// </summary>
		public string RazaoSocial = string.Empty;

		/// <summary>
		/// Data da emissão da nota.
		/// </summary>
		public string DataEmissao = string.Empty;

		/// <summary>
		/// Data de processamento aos principais sistemas bancários.
		/// </summary>
		public string DataProcessamento = string.Empty;

		/// <summary>
		/// Sequencial da parcela/número do documento.
		/// </summary>
		public string NumeroDuplicata = string.Empty;

		/// <summary>
		/// Data de vencimento da  parcela.
		/// </summary>
		public string DataVencimento = string.Empty;

		/// <summary>
		/// Valor da parcela.
		/// </summary>
		public string ValorDuplicata = string.Empty;

		/// <summary>
		/// This ArrayList has no XmlElement attribute, so it is wrapped in a CamposAdicionais
		/// element, and its items need types the serializer can resolve.
		/// </summary>
		public ArrayList CamposAdicionais = new ArrayList();
	}
}
