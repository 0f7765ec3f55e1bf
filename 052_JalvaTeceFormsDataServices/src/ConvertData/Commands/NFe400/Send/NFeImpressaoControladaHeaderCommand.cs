using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Class Command for ImpressaoControlada open Tag
	/// </summary>
	public class NFeImpressaoControladaHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		/// <summary>
		///     NFeImpressaoControladaHeaderCommand construct
		/// </summary>
		/// <param name="data">Parameters for creating Tag</param>
		public NFeImpressaoControladaHeaderCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			// Opens the block that the footer command closes; nothing is read from the line.
			sb.Append("<impressaoControlada>");
		}
	}
}
