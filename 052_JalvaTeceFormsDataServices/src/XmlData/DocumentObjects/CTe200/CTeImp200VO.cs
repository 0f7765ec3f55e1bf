/*
 * Tax block holding a CTeICMS200VO container and two strings.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200
{
	public class CTeImp200VO : XmlDataBaseClass
	{
		public CTeICMS200VO ICMS;
		public CTeICMSUFFimVO ICMSUFFim;
		public string vTotTrib = string.Empty;
		public string infAdFisco = string.Empty;
	}

	/// <summary>
	/// Seven alternative references, all starting null. Only the assigned ones are serialized.
	/// </summary>
	public class CTeICMS200VO : XmlDataBaseClass
	{
		public CTeICMS00200VO ICMS00;
		public CTeICMS20200VO ICMS20;
		public CTeICMS45200VO ICMS45;
		public CTeICMS60200VO ICMS60;
		public CTeICMS90200VO ICMS90;
		public CTeICMSOutraUF200VO ICMSOutraUF;
		public CTeICMSSN200VO ICMSSN;
	}
}
