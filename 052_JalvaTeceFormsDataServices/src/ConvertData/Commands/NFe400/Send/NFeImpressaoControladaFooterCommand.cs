using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Classe Command para a Tag impressaoControlada - Fim
	/// </summary>
	public class NFeImpressaoControladaFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		/// <summary>
		///     Construtor da classe NFeImpressaoControladaFooterCommand
		/// </summary>
		/// <param name="data"> Parametros usados na criação da tag </param>
		public NFeImpressaoControladaFooterCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			// Pairs with the header command; the campos lines handled between them supply the
			// inner tags.
			sb.Append("</impressaoControlada>");
		}
	}
}
