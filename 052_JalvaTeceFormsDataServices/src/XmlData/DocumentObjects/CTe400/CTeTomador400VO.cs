/*
 * Plain print-data holders whose public string fields are filled and written by field name, each
 * starting empty.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400
{
	/// <summary>
	/// Print data of the service taker and of the pick-up/delivery places, flattened for the forms;
	/// the same fields as in the 3.00 print data (CTeTomador300VO.cs).
	/// </summary>
	public class CTeTomador400VO : XmlDataBaseClass
	{
		/// <summary>
		/// With no XmlElement attribute, the field name is both the element ProcessType reads and
		/// the "group.xNome" key Attributes maps, so renaming a field breaks both.
		/// </summary>
		public string xNome = string.Empty;
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string CNPJ_COLD = string.Empty;
		public string CPF_COLD = string.Empty;
		public string IE = string.Empty;
		public string xFant = string.Empty;
		public string fone = string.Empty;

		/// <summary>
		/// Both start empty; when written through ProcessGenerateType, an empty string produces no
		/// register.
		/// </summary>
		public string endereco = string.Empty;
		public string enderecoLogradouro = string.Empty;

		public string xMun = string.Empty;
		public string UF = string.Empty;
		public string CEP = string.Empty;
		public string xPais = string.Empty;
		public string xBairro = string.Empty;
		public string nro = string.Empty;
		public string xLgr = string.Empty;
	}

	/// <summary>
	/// Same empty-string rule as above; any field for which ProcessType finds no element keeps its
	/// empty default.
	/// </summary>
	public class CTeLocRetExpedOrLocEntReceb400VO : XmlDataBaseClass
	{
		public string titulo = string.Empty;
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string IE = string.Empty;
		public string xNome = string.Empty;
		public string fone = string.Empty;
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
