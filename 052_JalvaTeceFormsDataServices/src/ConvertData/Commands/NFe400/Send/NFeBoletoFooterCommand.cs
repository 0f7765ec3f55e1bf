/*
 * Appends only the closing boleto tag, matching NFeBoletoHeaderCommand; the constructor's data is
 * not read.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeBoletoFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeBoletoFooterCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</boleto>");
        }
    }
}
