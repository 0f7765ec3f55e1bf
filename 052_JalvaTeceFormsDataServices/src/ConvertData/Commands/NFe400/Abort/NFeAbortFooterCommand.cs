/*
 * Closes the abort element by appending its end tag to the shared builder, so it must run after
 * the header and chave commands.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Abort
{
    public class NFeAbortFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeAbortFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</abort>");
        }
    }
}
