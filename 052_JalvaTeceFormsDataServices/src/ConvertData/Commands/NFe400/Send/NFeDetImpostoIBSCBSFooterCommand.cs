/*
 * Closes an IBSCBS element by appending </IBSCBS> to the shared builder. The constructor's data
 * goes to the base class, and Execute does not read it.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIBSCBSFooterCommand: AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIBSCBSFooterCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            sb.Append("</IBSCBS>");
        }
    }
}
