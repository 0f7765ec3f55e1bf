/*
 * Closes the abatimento element that NFePixInfAgendAbatimentoHeaderCommand opens and fills with
 * valor and modalidade. This command does not read its own data line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFePixInfAgendAbatimentoFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePixInfAgendAbatimentoFooterCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</abatimento>");
        }
    }
}
