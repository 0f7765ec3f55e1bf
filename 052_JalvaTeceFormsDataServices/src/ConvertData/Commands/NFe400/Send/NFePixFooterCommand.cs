/*
 * Closes the pix element opened by NFePixHeaderCommand. It appends only the closing tag and
 * ignores the data line it is constructed with.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    internal class NFePixFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePixFooterCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</pix>");
        }
    }
}
