/*
 * Appends only the closing ICMSSN500 tag and ignores its data, ending the element the SN500 header
 * command opens but does not close.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	public class NFeDetImpostoIcmsIcmsSN500FooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		public NFeDetImpostoIcmsIcmsSN500FooterCommand(string data) : base(data)
        {
        }

		public void Execute(StringBuilder sb)
		{
			sb.Append("</ICMSSN500>");
		}
    }
}
