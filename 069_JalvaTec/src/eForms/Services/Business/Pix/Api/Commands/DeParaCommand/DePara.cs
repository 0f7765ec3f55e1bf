/*
 * Defines the XML shape read by DeParaDadosPix: a "pix" root holding a "dados" block with buyer,
 * item and total data, and an optional "agendamento" block with discounts, fine, interest,
 * abatement and calendar. Every leaf value is a string, so all number and date parsing happens
 * when these objects are mapped onto the Pix command objects.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Commands.DeParaCommand
{
	/// <summary>
	/// Sets the document root element name to "pix", which is what CoreUtil.Deserialize expects at
	/// the top of the input.
	/// </summary>
	[XmlRoot(ElementName = "pix")]
	public class DadosPixDeParaCommand
	{
		[XmlElement(ElementName = "dados")]
		public Dados Dados { get; set; }

		[XmlElement(ElementName = "agendamento")]
		public Agendamento Agendamento { get; set; }
	}

	/// <summary>
	/// This XmlRoot only applies when Dados itself is the root being serialized. Nested inside
	/// "pix", its element name comes from the XmlElement attribute on the parent.
	/// </summary>
	[XmlRoot(Namespace = "", IsNullable = true)]
	public class Dados
	{
		/// <summary>
		/// These properties have no attributes, so the lowercase property names are the XML element
		/// names and must match the input exactly.
		/// </summary>
		public string cnpjemissor { get; set; }
		public string caixa { get; set; }
		public string cnpjcpfcomprador { get; set; }
		public string email { get; set; }
		public string nome { get; set; }
		public string telefone { get; set; }
		public string ean { get; set; }
		public string nomeitem { get; set; }
		public string quantidade { get; set; }
		public string skuitem { get; set; }
		public string precounitario { get; set; }
		public string nrreferencia { get; set; }
		public string chavepix { get; set; }
		public string total { get; set; }
	}

	/// <summary>
	/// Each child block is optional. A block missing from the XML stays null, and the mapper skips
	/// it.
	/// </summary>
	public class Agendamento
	{
		[XmlElement(ElementName = "desconto1")]
		public Desconto1 Desconto1 { get; set; }

		[XmlElement(ElementName = "desconto2")]
		public Desconto2 Desconto2 { get; set; }

		[XmlElement(ElementName = "multa")]
		public Multa Multa { get; set; }

		[XmlElement(ElementName = "juros")]
		public Juros Juros { get; set; }

		[XmlElement(ElementName = "abatimento")]
		public Abatimento Abatimento { get; set; }

		[XmlElement(ElementName = "calendario")]
		public Calendario Calendario { get; set; }
	}

	/// <summary>
	/// Only this first discount carries a date. The mapper turns it into a dated discount entry.
	/// </summary>
	public class Desconto1
	{
		public string data { get; set; }
		public string valor { get; set; }
		public string modalidade { get; set; }
	}

	/// <summary>
	/// The second discount has no date. The mapper merges its modality and value into the first
	/// discount when both are present.
	/// </summary>
	public class Desconto2
	{
		public string valor { get; set; }
		public string modalidade { get; set; }
	}

	public class Multa
	{
		public string valor { get; set; }
		public string modalidade { get; set; }
	}

	public class Juros
	{
		public string valor { get; set; }
		public string modalidade { get; set; }
	}

	public class Abatimento
	{
		public string valor { get; set; }
		public string modalidade { get; set; }
	}

	/// <summary>
	/// Both values are strings. diasvalidade is later parsed to an int for the days after the due
	/// date.
	/// </summary>
	public class Calendario
	{
		public string diasvalidade { get; set; }
		public string datavencimento { get; set; }
	}
}
