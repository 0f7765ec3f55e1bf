using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe310
{
	/// <summary>
	/// prod and imposto are created up front, so they can be filled in directly; impostoDevol stays
	/// null until it is assigned.
	/// </summary>
	public class NFeDet310VO : XmlDataBaseClass
	{
		public NFeImpostoDevol310VO impostoDevol;

		public NFeProduct310VO prod = new NFeProduct310VO();

		public NFeImposto310VO imposto = new NFeImposto310VO();

		/// <summary>
		/// Repasse de eventuais informações relativas ao item para o cliente
		/// final.
		/// </summary>
		public string infAdProd = string.Empty;
	}

	/// <summary>
	/// Item is created by the constructor, so a new instance always has an empty detail ready to
	/// fill.
	/// </summary>
	public class NFeFullItem310VO : XmlDataBaseClass
	{
		public NFeDet310VO Item = new NFeDet310VO();

		public ArrayList Additionals = new ArrayList();
	}
}
