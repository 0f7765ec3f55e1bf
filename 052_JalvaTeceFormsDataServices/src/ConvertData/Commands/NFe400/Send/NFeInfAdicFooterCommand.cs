using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Classe Command para a Tag infAdic - Fim
	/// </summary>
	public class NFeInfAdicFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		/// <summary>
		///     Construtor da classe NFeInfAdicFooterCommand
		/// </summary>
		/// <param name="data"> Parametros usados na criação da tag </param>
		public NFeInfAdicFooterCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			// Closes the infAdic element opened by the header command.
			sb.Append("</infAdic>");
		}
	}
}
