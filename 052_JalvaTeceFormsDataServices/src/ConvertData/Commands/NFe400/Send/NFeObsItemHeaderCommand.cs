/*
 * Opens the obsItem element with nothing inside it. NFeObsItemFooterCommand closes it, and this
 * command does not read its data line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeObsItemHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeObsItemHeaderCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<obsItem>");
        }
    }
}
