/*
 * Appends only the closing IBSCBSTot tag, so the matching opening tag must already be in sb from
 * another command. Data is never read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTotalIBSCBSTotFooterCommand: AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeTotalIBSCBSTotFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</IBSCBSTot>");
        }
    }
}
