/*
 * Writes only the closing juros tag, which closes the element opened by the interest header
 * command. The data line is ignored.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFePixInfAgendJurosFooterCommand
    /// </summary>
    public class NFePixInfAgendJurosFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePixInfAgendJurosFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Must follow the juros header command, which opens this element.
            sb.Append(@"</juros>");
        }

    }
}
