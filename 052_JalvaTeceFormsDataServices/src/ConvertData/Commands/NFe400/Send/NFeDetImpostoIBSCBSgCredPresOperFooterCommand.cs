/*
 * Appends the closing </gCredPresOper> tag that NFeDetImpostoIBSCBSgCredPresOperCommand leaves
 * open. The class is internal, so only code in this assembly can create it.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    internal class NFeDetImpostoIBSCBSgCredPresOperFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIBSCBSgCredPresOperFooterCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            sb.Append("</gCredPresOper>");
        }
    }
}
