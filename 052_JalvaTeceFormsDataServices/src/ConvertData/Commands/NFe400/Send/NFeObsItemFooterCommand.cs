/*
 * Closes the obsItem element that NFeObsItemHeaderCommand opens. It appends only the closing tag
 * and does not read its data line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeObsItemFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeObsItemFooterCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</obsItem>");
        }
    }
}
