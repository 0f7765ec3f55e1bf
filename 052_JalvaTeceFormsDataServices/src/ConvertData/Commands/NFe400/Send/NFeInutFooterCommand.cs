using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Classe Command para a Tag inutNFe - Fim
	/// </summary>
	public class NFeInutFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		/// <summary>
		///     Construtor da classe NFeInutFooterCommand
		/// </summary>
		/// <param name="data"> Parametros usados na criação da tag </param>
		public NFeInutFooterCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			// Closes the inutNFe root that the header command opens along with the XML
			// declaration.
			sb.Append("</inutNFe>");
		}
	}
}
