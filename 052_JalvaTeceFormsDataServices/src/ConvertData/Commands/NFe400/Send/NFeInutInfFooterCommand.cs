/*
 * Closes the infInut element by appending its end tag, and the line's data is not read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	public class NFeInutInfFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		public NFeInutInfFooterCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			sb.Append("</infInut>");
		}
	}
}
