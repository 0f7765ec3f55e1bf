/*
 * Appends only the opening boleto tag, which NFeBoletoFooterCommand closes; the constructor's data
 * is not read.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeBoletoHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeBoletoHeaderCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<boleto>");
        }
    }
}
