/*
 * Closes the element opened by NFeDetImpostoIcmsIcms60HeaderCommand by appending </ICMS60>. It
 * ignores its data, so it has to run after that header for the XML to be well formed.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms60FooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIcmsIcms60FooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</ICMS60>");
        }
    }
}
