/*
 * Closes the <gIBSCBS> element that NFeDetImpostoIBSCBSgIBSCBSCommand opens and leaves open, by
 * appending </gIBSCBS>.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIBSCBSgIBSCBSFooterCommand: AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIBSCBSgIBSCBSFooterCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            sb.Append("</gIBSCBS>");
        }
    }
}
