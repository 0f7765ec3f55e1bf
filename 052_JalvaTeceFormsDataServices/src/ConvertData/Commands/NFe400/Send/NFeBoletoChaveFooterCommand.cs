/*
 * Appends only the closing chaves tag, matching NFeBoletoChaveHeaderCommand; the constructor's
 * data is not read.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeBoletoChaveFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeBoletoChaveFooterCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</chaves>");
        }
    }
}
