/*
 * Writes only the closing agendamento tag, which ends the scheduling block opened by the matching
 * header command. The data line is never read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NfePixInfAgendFooterCommand
    /// </summary>
    public class NFePixInfAgendFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePixInfAgendFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Must run after the footers of any nested elements, such as calendario or desconto1,
            // so that the tags nest correctly.
            sb.Append(@"</agendamento>");
        }

    }
}
