/*
 * Closes the vPrest element opened by CTeOSInfCTeVPrestHeaderCommand; it reads no fields from its
 * line and appends only the closing tag.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
	public class CTeOSInfCTeVPrestFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		public CTeOSInfCTeVPrestFooterCommand(string data) : base(data) { }

		public void Execute(StringBuilder sb)
		{
			sb.Append("</vPrest>");
		}
	}
}
