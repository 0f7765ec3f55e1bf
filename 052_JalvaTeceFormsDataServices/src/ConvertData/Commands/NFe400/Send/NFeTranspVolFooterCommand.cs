/*
 * Appends only the closing vol tag and ignores its input line. It pairs with
 * NFeTranspVolHeaderCommand, which opens vol and leaves it open, so it must run after that
 * command.
 */
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTranspVolFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {

        public NFeTranspVolFooterCommand(string data) : base(data)
        {
            /* Intentionally Blank */
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</vol>");
        }
    }
}
