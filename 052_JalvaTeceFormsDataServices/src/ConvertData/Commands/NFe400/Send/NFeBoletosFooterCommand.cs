/*
 * Appends only the closing boletos tag, matching NFeBoletosHeaderCommand; the constructor's data
 * is not read.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeBoletosFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeBoletosFooterCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</boletos>");
        }
    }
}
