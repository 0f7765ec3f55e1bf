using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
	/// <remarks/>
	[Serializable()]
	public class NFeDet200VO : XmlDataBaseClass
	{
		/// <remarks/>
        public NFeProduct200VO prod = new NFeProduct200VO();
        
		/// <remarks/>
        public NFeImposto200VO imposto = new NFeImposto200VO();

		/// <remarks/>
        public string infAdProd = string.Empty;
	}

	/// <remarks/>
	[Serializable()]
	public class NFeFullItem200VO : XmlDataBaseClass
	{
		/// <remarks/>
        public NFeDet200VO Item = new NFeDet200VO();

		/// <remarks/>
        public ArrayList Additionals = new ArrayList();
	}

	/// <remarks/>
	[Serializable()]
    public class NFeImposto200VO : XmlDataBaseClass
    {
		// Nota de Produto
		
		/// <remarks/>
        public NFeICMS200VO ICMS;

		/// <remarks/>
        public NFeIPI200VO IPI;

		/// <remarks/>
        public NFeII200VO II;

		// Nota de Servico

		/// <remarks/>
        public NFeISSQN200VO ISSQN;

		// Gerais

		/// <remarks/>
		public NFePis200VO PIS;

		/// <remarks/>
        public NFePISST200VO PISST;

		/// <remarks/>
        public NFeCofins200VO COFINS;

		/// <remarks/>
        public NFeCofinsST200VO COFINSST;

		/// <remarks/>
        public string vTotTrib = string.Empty;
    }

	/// <remarks/>
	[Serializable()]
    public class NFeICMS200VO : XmlDataBaseClass
    {
		/// <remarks/>
        public NFeICMS00200VO ICMS00;

		/// <remarks/>
        public NFeICMS10200VO ICMS10;

		/// <remarks/>
        public NFeICMS20200VO ICMS20;

		/// <remarks/>
        public NFeICMS30200VO ICMS30;

		/// <remarks/>
        public NFeICMS40200VO ICMS40;

		/// <remarks/>
        public NFeICMS51200VO ICMS51;

		/// <remarks/>
        public NFeICMS60200VO ICMS60;

		/// <remarks/>
        public NFeICMS70200VO ICMS70;

		/// <remarks/>
        public NFeICMS90200VO ICMS90;

		/// <remarks/>
		public NFeICMSPart200VO ICMSPart;

		/// <remarks/>
        public NFeICMSST200VO ICMSST;

		/// <remarks/>
        public NFeICMSSN101200VO ICMSSN101;

		/// <remarks/>
        public NFeICMSSN102200VO ICMSSN102;

		/// <remarks/>
        public NFeICMSSN201200VO ICMSSN201;

		/// <remarks/>
        public NFeICMSSN202200VO ICMSSN202;

		/// <remarks/>
        public NFeICMSSN500200VO ICMSSN500;

		/// <remarks/>
        public NFeICMSSN900200VO ICMSSN900;
    }

	/// <remarks/>
	[Serializable()]
    public class NFeICMS00200VO : XmlDataBaseClass
    {
		/// <remarks/>
        public string orig = string.Empty;

		/// <remarks/>
        public string CST = string.Empty;

		/// <remarks/>
        public string modBC = string.Empty;

		/// <remarks/>
        public string vBC = string.Empty;

		/// <remarks/>
        public string pICMS = string.Empty;

		/// <remarks/>
        public string vICMS = string.Empty;
    }

	/// <remarks/>
	[Serializable()]
    public class NFeICMS10200VO : XmlDataBaseClass
    {
		/// <remarks/>
        public string orig = string.Empty;

		/// <remarks/>
        public string CST = string.Empty;

		/// <remarks/>
        public string modBC = string.Empty;

		/// <remarks/>
        public string vBC = string.Empty;

		/// <remarks/>
        public string pICMS = string.Empty;

		/// <remarks/>
        public string vICMS = string.Empty;

		/// <remarks/>
        public string modBCST = string.Empty;

		/// <remarks/>
        public string pMVAST = string.Empty;

		/// <remarks/>
        public string pRedBCST = string.Empty;

		/// <remarks/>
        public string vBCST = string.Empty;

		/// <remarks/>
        public string pICMSST = string.Empty;

		/// <remarks/>
        public string vICMSST = string.Empty;
    }

	/// <remarks/>
	[Serializable()]
    public class NFeICMS20200VO : XmlDataBaseClass
    {
		/// <remarks/>
        public string orig = string.Empty;

		/// <remarks/>
        public string CST = string.Empty;

		/// <remarks/>
        public string modBC = string.Empty;

		/// <remarks/>
        public string pRedBC = string.Empty;

		/// <remarks/>
        public string vBC = string.Empty;

		/// <remarks/>
        public string pICMS = string.Empty;

		/// <remarks/>
        public string vICMS = string.Empty;
    }

	/// <remarks/>
	[Serializable()]
    public class NFeICMS30200VO : XmlDataBaseClass
    {
		/// <remarks/>
        public string orig = string.Empty;

		/// <remarks/>
        public string CST = string.Empty;

		/// <remarks/>
        public string modBCST = string.Empty;

		/// <remarks/>
        public string pMVAST = string.Empty;

		/// <remarks/>
        public string pRedBCST = string.Empty;

		/// <remarks/>
        public string vBCST = string.Empty;

		/// <remarks/>
        public string pICMSST = string.Empty;

		/// <remarks/>
        public string vICMSST = string.Empty;
    }

	/// <remarks/>
	[Serializable()]
    public class NFeICMS40200VO : XmlDataBaseClass
    {
		/// <remarks/>
        public string orig = string.Empty;

		/// <remarks/>
        public string CST = string.Empty;

		/// <remarks/>
        public string vICMS = string.Empty;

		/// <remarks/>
        public string motDesICMS = string.Empty;
    }
}
