/*
 * Closes a calendario element. It appends only the closing tag, reads nothing from its data line
 * and reports no errors, so the opening calendario tag must already be in the builder.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFePixInfAgendCalendarioFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePixInfAgendCalendarioFooterCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</calendario>");
        }
    }
}
