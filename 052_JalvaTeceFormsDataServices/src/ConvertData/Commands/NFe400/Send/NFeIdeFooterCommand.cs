/*
 * Writes only the closing ide tag, ending the element opened by NFeIdeHeaderCommand, which never
 * closes it itself, not even on error.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeIdeFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeIdeFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</ide>");
        }
    }
}
