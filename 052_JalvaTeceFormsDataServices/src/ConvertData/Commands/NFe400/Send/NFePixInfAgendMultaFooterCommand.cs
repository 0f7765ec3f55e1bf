/*
 * Writes only the closing multa tag, which closes the element opened by the penalty header
 * command. The data line is ignored.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFePixInfAgendMultaFooterCommand
    /// </summary>
    public class NFePixInfAgendMultaFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePixInfAgendMultaFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Has to run after the multa header command, which opens this element.
            sb.Append(@"</multa>");
        }

    }
}
