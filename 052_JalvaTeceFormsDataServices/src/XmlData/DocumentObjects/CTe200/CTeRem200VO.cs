/*
 * Serializable rem record, plus the two location classes referenced by rem and dest.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeRem200VO : XmlDataBaseClass
	{
		public CTeEndereco200VO enderReme;
		/// <summary>
		/// Starts null; when assigned it is written as a locColeta element after enderReme.
		/// </summary>
		public CTeLocColeta200VO locColeta;
		public string CNPJ_COLD = string.Empty;
		public string CPF_COLD = string.Empty;
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string IE = string.Empty;
		public string xNome = string.Empty;
		public string xFant = string.Empty;
		public string fone = string.Empty;
		public string email = string.Empty;
	}

	/// <summary>
	/// Same fields as CTeLocColeta200VO but a distinct class. It is reached through
	/// CTeDest200VO.locEnt, so the two are not interchangeable in assignments.
	/// </summary>
	public class CTeEndReEnt200VO : XmlDataBaseClass
	{
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string xNome = string.Empty;
		public string xLgr = string.Empty;
		public string nro = string.Empty;
		public string xCpl = string.Empty;
		public string xBairro = string.Empty;
		public string cMun = string.Empty;
		public string xMun = string.Empty;
		public string UF = string.Empty;
	}

	/// <summary>
	/// Flat location record with no nested address; every field starts empty and is written even
	/// when unset.
	/// </summary>
	public class CTeLocColeta200VO : XmlDataBaseClass
	{
		public string CNPJ = string.Empty;
		public string CPF = string.Empty;
		public string xNome = string.Empty;
		public string xLgr = string.Empty;
		public string nro = string.Empty;
		public string xCpl = string.Empty;
		public string xBairro = string.Empty;
		public string cMun = string.Empty;
		public string xMun = string.Empty;
		public string UF = string.Empty;
	}
}
