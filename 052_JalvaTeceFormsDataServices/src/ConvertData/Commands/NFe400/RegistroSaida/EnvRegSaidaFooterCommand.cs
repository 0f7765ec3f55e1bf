/*
 * Appends the closing envRegSaida tag to the shared StringBuilder and ignores its input line. It
 * must run after EnvRegSaidaHeaderCommand, which writes the XML declaration and the matching
 * opening tag.
 */
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.RegistroSaida
{
    public class EnvRegSaidaFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public EnvRegSaidaFooterCommand(string data) : base(data)
        {
            /* Intentionally Blank */
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</envRegSaida>");
        }
    }
}
