/*
 * Appends only the closing ICMSSN900 tag and ignores its data, ending the element the SN900 header
 * command leaves open for the A, B and C commands to fill.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	public class NFeDetImpostoIcmsIcmsSN900FooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		public NFeDetImpostoIcmsIcmsSN900FooterCommand(string data) : base(data)
        {
        }

		public void Execute(StringBuilder sb)
		{
			sb.Append("</ICMSSN900>");
		}
    }
}
