using System;

using System.Collections;

using System.Xml.Serialization;


namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
	/// <remarks/>
    [Serializable()]
	public class NFeBoleto200VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string Formulario = string.Empty;
		
		/// <remarks/>
        public ArrayList Parcelas = new ArrayList();
	}

	/// <remarks/>
    [Serializable()]
    public class NFeBoletoCodigoBarra200VO : XmlDataBaseClass
	{
		/// <remarks/>
		public string Campo = string.Empty;

		/// <remarks/>
		public string Codigo = string.Empty;

		/// <remarks/>
		public string Tipo = string.Empty;
	}

	/// <remarks/>
    [Serializable()]
    public class NFeBoletoParcela200VO : XmlDataBaseClass
	{
		/// <remarks/>
        public NFeBoletoCodigoBarra200VO CodigoBarraCustom;
        
		/// <remarks/>
        public NFeEndereco200VO Endereco;

		/// <remarks/>
        public string CodigoBarra = string.Empty;

		/// <remarks/>
        public string CodigoBarraFormatado = string.Empty;

		/// <remarks/>
		public string RazaoSocial = string.Empty;

		/// <remarks/>
		public string DataEmissao = string.Empty;

		/// <remarks/>
		public string DataProcessamento = string.Empty;

		/// <remarks/>
		public string NumeroDuplicata = string.Empty;

		/// <remarks/>
		public string DataVencimento = string.Empty;

		/// <remarks/>
		public string ValorDuplicata = string.Empty;

		/// <remarks/>
        public ArrayList CamposAdicionais = new ArrayList();
	}
}
